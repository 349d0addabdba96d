// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Name, size and type of a picked file.</summary>
    public class FileInfo
    {
        public string Name { get; set; }
        public long Size { get; set; }
        public string Type { get; set; }
    }
}
