// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>Content the grid shows in special cases: EmptyRecordTemplate when there are no rows.</summary>
    public class GridTemplates : GridChild
    {
        [Parameter] public RenderFragment<EmptyRecordTemplateContext> EmptyRecordTemplate { get; set; }
        /// <summary>Other attributes the markup gives (callers name the row type here as TValue="…"); not rendered.</summary>
        [Parameter(CaptureUnmatchedValues = true)] public System.Collections.Generic.Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            Parent?.Register(this);
        }
    }
}
