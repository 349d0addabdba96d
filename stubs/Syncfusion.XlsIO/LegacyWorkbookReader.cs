// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System;
using System.IO;
using System.Text;
using ClosedXML.Excel;
using ExcelDataReader;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Copies the cell values of a legacy .xls workbook into a new workbook, sheet by sheet.
    /// </summary>
    internal static class LegacyWorkbookReader
    {
        public static XLWorkbook Read(Stream stream)
        {
            // .xls text may use Windows code pages that .NET only knows once this provider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            XLWorkbook book = new XLWorkbook();
            using (IExcelDataReader reader = ExcelReaderFactory.CreateBinaryReader(stream))
            {
                do
                {
                    IXLWorksheet sheet = book.AddWorksheet(reader.Name);
                    int row = 1;
                    while (reader.Read())
                    {
                        for (int col = 0; col < reader.FieldCount; col++)
                        {
                            object value = reader.GetValue(col);
                            if (value != null)
                            {
                                sheet.Cell(row, col + 1).Value = ToCellValue(value);
                            }
                        }
                        row++;
                    }
                }
                while (reader.NextResult());
            }
            return book;
        }

        private static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case string text:
                    return text;
                case bool flag:
                    return flag;
                case DateTime date:
                    return date;
                case TimeSpan span:
                    return span;
                case double number:
                    return number;
                default:
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
