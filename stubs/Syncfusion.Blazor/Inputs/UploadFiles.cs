// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components.Forms;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>One picked file: the browser file and its details.</summary>
    public class UploadFiles
    {
        public IBrowserFile File { get; set; }
        public FileInfo FileInfo { get; set; }
    }
}
