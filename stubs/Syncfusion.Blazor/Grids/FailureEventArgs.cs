// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>A grid action failed with Error.</summary>
    public class FailureEventArgs
    {
        public Exception Error { get; set; }
    }
}
