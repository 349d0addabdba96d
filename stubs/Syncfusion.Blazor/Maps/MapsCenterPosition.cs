// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>The point the map is centred on.</summary>
    public class MapsCenterPosition : ComponentBase
    {
        [CascadingParameter] public SfMaps Parent { get; set; }
        [Parameter] public double Latitude { get; set; }
        [Parameter] public double Longitude { get; set; }

        private (double, double)? last;

        protected override void OnParametersSet()
        {
            if (Parent == null || last == (Latitude, Longitude)) return;
            last = (Latitude, Longitude);
            Parent.Center = this;
            Parent.Changed();
        }
    }
}
