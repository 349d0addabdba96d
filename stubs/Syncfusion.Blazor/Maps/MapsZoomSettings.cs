// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>The map's starting ZoomFactor, and whether its zoom Toolbars show (Enable).</summary>
    public class MapsZoomSettings : ComponentBase
    {
        [CascadingParameter] public SfMaps Parent { get; set; }
        [Parameter] public bool Enable { get; set; }
        [Parameter] public double ZoomFactor { get; set; } = 1;
        [Parameter] public string[] Toolbars { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent == null || ReferenceEquals(Parent.Zoom, this)) return;
            Parent.Zoom = this;
            Parent.Changed();
        }
    }
}
