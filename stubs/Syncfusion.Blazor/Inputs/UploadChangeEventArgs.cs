// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Files picked for upload.</summary>
    public class UploadChangeEventArgs
    {
        public List<UploadFiles> Files { get; set; } = new();
    }
}
