// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System.IO;

namespace Syncfusion.XlsIO
{
    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        /// <summary>Writes the workbook to the stream as .xlsx.</summary>
        void SaveAs(Stream stream);
    }
}
