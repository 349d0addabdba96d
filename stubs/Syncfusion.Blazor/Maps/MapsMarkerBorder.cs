// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>The outline (Color, Width) of the markers it is placed in.</summary>
    public class MapsMarkerBorder : ComponentBase
    {
        [CascadingParameter] public IMapsMarker Parent { get; set; }
        [Parameter] public string Color { get; set; }
        [Parameter] public double Width { get; set; }

        protected override void OnParametersSet() => Parent?.SetBorder(this);
    }
}
