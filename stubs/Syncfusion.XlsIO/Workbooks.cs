// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal class Workbooks : IWorkbooks
    {
        private readonly Application _application;
        private readonly List<Workbook> _open = new List<Workbook>();

        public Workbooks(Application application)
        {
            _application = application;
        }

        public IWorkbook Create(int numberOfSheets)
        {
            XLWorkbook book = new XLWorkbook();
            for (int i = 1; i <= numberOfSheets; i++)
            {
                book.AddWorksheet("Sheet" + i);
            }
            return Add(new Workbook(book, _application.DefaultVersion));
        }

        /// <summary>
        /// This stub ignores openType and accepts only .xlsx or .xls bytes, unlike XlsIO, which
        /// reads CSV and other types when ExcelOpenType asks for them.
        /// </summary>
        public IWorkbook Open(Stream stream, ExcelOpenType openType)
        {
            // The format is told from the first bytes: a zip package is .xlsx, an OLE compound file is .xls.
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            byte[] head = new byte[4];
            int read = copy.Read(head, 0, 4);
            copy.Position = 0;
            if (read == 4 && head[0] == 0x50 && head[1] == 0x4B)
            {
                return Add(new Workbook(new XLWorkbook(copy), ExcelVersion.Xlsx));
            }
            if (read == 4 && head[0] == 0xD0 && head[1] == 0xCF && head[2] == 0x11 && head[3] == 0xE0)
            {
                return Add(new Workbook(LegacyWorkbookReader.Read(copy), ExcelVersion.Excel97to2003));
            }
            throw new InvalidDataException("The stream holds neither an .xlsx nor an .xls workbook.");
        }

        private Workbook Add(Workbook workbook)
        {
            _open.Add(workbook);
            return workbook;
        }

        internal void Close()
        {
            foreach (Workbook workbook in _open)
            {
                workbook.Close();
            }
            _open.Clear();
        }
    }
}
