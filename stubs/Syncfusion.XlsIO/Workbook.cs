// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal class Workbook : IWorkbook
    {
        private readonly XLWorkbook _book;
        private readonly ExcelVersion _version;

        public Workbook(XLWorkbook book, ExcelVersion version)
        {
            _book = book;
            _version = version;
            Worksheets = new Worksheets(book);
        }

        public IWorksheets Worksheets { get; }

        public void SaveAs(Stream stream)
        {
            // Here .xls books cannot be saved; Syncfusion XlsIO writes Excel97to2003 files.
            if (_version == ExcelVersion.Excel97to2003)
            {
                throw new NotSupportedException("Writing the legacy .xls format is not supported; save as .xlsx.");
            }
            _book.SaveAs(stream);
        }

        internal void Close()
        {
            _book.Dispose();
        }
    }
}
