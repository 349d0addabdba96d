// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System.IO;

namespace Syncfusion.XlsIO
{
    public interface IWorkbooks
    {
        /// <summary>A new workbook holding the given number of empty sheets (Sheet1, Sheet2, …).</summary>
        IWorkbook Create(int numberOfSheets);

        /// <summary>Reads a workbook from the stream.</summary>
        IWorkbook Open(Stream stream, ExcelOpenType openType);
    }
}
