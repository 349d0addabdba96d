// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal class Worksheets : IWorksheets
    {
        private readonly XLWorkbook _book;

        public Worksheets(XLWorkbook book)
        {
            _book = book;
        }

        public IWorksheet this[int index]
        {
            get { return new Worksheet(_book.Worksheet(index + 1)); }
        }

        public IWorksheet Create(string sheetName)
        {
            return new Worksheet(_book.AddWorksheet(sheetName));
        }
    }
}
