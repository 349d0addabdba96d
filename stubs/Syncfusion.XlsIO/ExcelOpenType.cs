// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    /// <summary>
    /// How an opened stream is read.
    /// </summary>
    public enum ExcelOpenType
    {
        /// <summary>The format is told from the stream's own content (.xlsx or legacy .xls).</summary>
        Automatic
    }
}
