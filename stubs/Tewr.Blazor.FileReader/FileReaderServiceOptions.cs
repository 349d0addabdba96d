// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
namespace Tewr.Blazor.FileReader
{
    /// <summary>Settings given to AddFileReaderService.</summary>
    public class FileReaderServiceOptions
    {
        /// <summary>
        /// True: the service imports its script (wwwroot/fileReader.js) itself on the first call that needs it.
        /// False: the host page loads that script with a script tag before the first call.
        /// </summary>
        public bool InitializeOnFirstCall { get; set; }
    }
}
