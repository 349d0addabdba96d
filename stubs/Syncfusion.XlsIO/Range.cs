// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal class Range : IRange
    {
        private readonly IXLWorksheet _sheet;
        private readonly IXLRange _range;

        public Range(IXLWorksheet sheet, IXLRange range)
        {
            _sheet = sheet;
            _range = range;
        }

        public IRange this[int row, int column]
        {
            get { return new Range(_sheet, _sheet.Cell(row, column).AsRange()); }
        }

        public IRange this[string name]
        {
            get { return new Range(_sheet, _sheet.Range(name)); }
        }

        public string Text
        {
            get { return _range.FirstCell().GetFormattedString(); }
            set { _range.Value = value == null ? Blank.Value : value; }
        }

        public int LastRow
        {
            get { return _range.RangeAddress.LastAddress.RowNumber; }
        }

        public int LastColumn
        {
            get { return _range.RangeAddress.LastAddress.ColumnNumber; }
        }
    }
}
