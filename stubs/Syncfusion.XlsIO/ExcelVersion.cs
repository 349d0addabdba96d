// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    /// <summary>
    /// The file format a workbook is read or written in.
    /// </summary>
    public enum ExcelVersion
    {
        /// <summary>The legacy binary .xls format (read only here).</summary>
        Excel97to2003,
        /// <summary>The Open XML .xlsx format.</summary>
        Excel2016,
        /// <summary>The Open XML .xlsx format.</summary>
        Xlsx
    }
}
