// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.ProgressBar
{
    /// <summary>Callbacks of a progress bar (its callers attach none).</summary>
    public class ProgressBarEvents : ComponentBase
    {
    }
}
