// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    public interface IApplication
    {
        /// <summary>The format that workbooks created from here are saved in.</summary>
        ExcelVersion DefaultVersion { get; set; }

        IWorkbooks Workbooks { get; }
    }
}
