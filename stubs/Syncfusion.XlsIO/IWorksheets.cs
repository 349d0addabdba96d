// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    public interface IWorksheets
    {
        /// <summary>The sheet at the zero-based position.</summary>
        IWorksheet this[int index] { get; }

        /// <summary>Adds a sheet with the given name after the last one.</summary>
        IWorksheet Create(string sheetName);
    }
}
