// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>A map view drawn as SVG: its markers placed (Web Mercator) around the center position at the zoom factor,
    /// with zoom in/out/reset buttons when zooming is enabled.</summary>
    public class SfMaps : ComponentBase
    {
        private const double ViewSize = 400;

        [Parameter] public string Width { get; set; }
        /// <summary>
        /// AllowImageExport is never read, so no image export is offered; in Syncfusion it enables
        /// exporting the map as an image.
        /// </summary>
        [Parameter] public bool AllowImageExport { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal MapsZoomSettings Zoom { get; set; }
        internal MapsCenterPosition Center { get; set; }
        internal List<IMapsMarker> Markers { get; } = new List<IMapsMarker>();
        private double? zoom;

        internal void Changed() => InvokeAsync(StateHasChanged);

        internal void AddMarker(IMapsMarker marker)
        {
            if (!Markers.Contains(marker)) Markers.Add(marker);
            Changed();
        }

        private double ZoomFactor => zoom ?? (Zoom?.ZoomFactor > 0 ? Zoom.ZoomFactor : 1);

        private static (double X, double Y) Project(double lat, double lon, double zoomFactor)
        {
            double scale = 256 * Math.Pow(2, zoomFactor - 1);
            double sin = Math.Sin(Math.Clamp(lat, -85, 85) * Math.PI / 180);
            return ((lon + 180) / 360 * scale, (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * scale);
        }

        private static string N(double v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfMaps>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            double lat = Center?.Latitude ?? 0, lon = Center?.Longitude ?? 0;
            var center = Project(lat, lon, ZoomFactor);
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-maps");
            b.AddAttribute(6, "style", $"width:{Width ?? "100%"}");
            if (Zoom?.Enable == true)
            {
                foreach (string tool in (Zoom.Toolbars ?? new[] { "ZoomIn", "ZoomOut", "Reset" }).Where(t => t == "ZoomIn" || t == "ZoomOut" || t == "Reset"))
                {
                    b.OpenRegion(7);
                    b.OpenElement(0, "button");
                    b.AddAttribute(1, "type", "button");
                    b.AddAttribute(2, "class", "e-maps-" + tool.ToLowerInvariant());
                    b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        zoom = tool == "ZoomIn" ? ZoomFactor + 1 : tool == "ZoomOut" ? Math.Max(1, ZoomFactor - 1) : (double?)null));
                    b.AddContent(4, tool == "ZoomIn" ? "+" : tool == "ZoomOut" ? "−" : "Reset");
                    b.CloseElement();
                    b.CloseRegion();
                }
            }
            // Only the markers are drawn, on a flat background; Syncfusion also draws the layer's
            // shapes or map tiles under them.
            b.OpenElement(8, "svg");
            b.AddAttribute(9, "viewBox", $"0 0 {N(ViewSize)} {N(ViewSize)}");
            b.AddAttribute(10, "style", "width:100%;background:#eef3f7");
            foreach (IMapsMarker marker in Markers.Where(m => m.Visible))
            {
                foreach ((double Lat, double Lon) point in marker.Points())
                {
                    var p = Project(point.Lat, point.Lon, ZoomFactor);
                    double x = ViewSize / 2 + p.X - center.X, y = ViewSize / 2 + p.Y - center.Y;
                    b.OpenRegion(11);
                    b.OpenElement(0, "ellipse");
                    b.AddAttribute(1, "cx", N(x));
                    b.AddAttribute(2, "cy", N(y - marker.Height / 2));
                    b.AddAttribute(3, "rx", N(marker.Width / 2));
                    b.AddAttribute(4, "ry", N(marker.Height / 2));
                    b.AddAttribute(5, "fill", marker.Fill);
                    b.AddAttribute(6, "stroke", marker.Border?.Color);
                    b.AddAttribute(7, "stroke-width", N(marker.Border?.Width ?? 0));
                    b.OpenElement(8, "title");
                    b.AddContent(9, $"{point.Lat.ToString(CultureInfo.CurrentCulture)}, {point.Lon.ToString(CultureInfo.CurrentCulture)}");
                    b.CloseElement();
                    b.CloseElement();
                    b.CloseRegion();
                }
            }
            b.CloseElement();
            b.CloseElement();
        }
    }
}
