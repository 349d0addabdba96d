// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>A set of markers, one for each DataSource item at its Latitude/Longitude.</summary>
    public class MapsMarker<TValue> : ComponentBase, IMapsMarker
    {
        [CascadingParameter] public SfMaps Parent { get; set; }
        [Parameter] public IEnumerable<object> DataSource { get; set; }
        [Parameter] public bool Visible { get; set; }
        [Parameter] public double Width { get; set; } = 10;
        [Parameter] public double Height { get; set; } = 10;
        [Parameter] public string Fill { get; set; } = "#FF471A";
        /// <summary>
        /// AnimationDuration is never read, so markers appear at once; Syncfusion animates them in
        /// over this duration.
        /// </summary>
        [Parameter] public double AnimationDuration { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        public MapsMarkerBorder Border { get; private set; }

        private object lastSource;

        public void SetBorder(MapsMarkerBorder border)
        {
            if (ReferenceEquals(Border, border)) return;
            Border = border;
            Parent?.Changed();
        }

        protected override void OnParametersSet()
        {
            if (ReferenceEquals(lastSource, DataSource) && Parent != null && Parent.Markers.Contains(this)) return;
            lastSource = DataSource;
            Parent?.AddMarker(this);
        }

        public IEnumerable<(double Lat, double Lon)> Points() => (DataSource ?? Enumerable.Empty<object>())
            .Select(i => (Lat: DataUtil.GetValue(i, "Latitude"), Lon: DataUtil.GetValue(i, "Longitude")))
            .Where(p => p.Lat != null && p.Lon != null)
            .Select(p => (Convert.ToDouble(p.Lat, CultureInfo.InvariantCulture), Convert.ToDouble(p.Lon, CultureInfo.InvariantCulture)))
            .ToList();

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IMapsMarker>>(0);
            b.AddAttribute(1, "Value", (IMapsMarker)this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
        }
    }
}
