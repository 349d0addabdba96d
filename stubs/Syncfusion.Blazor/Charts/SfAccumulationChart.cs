// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>A pie chart of its series' points (XName label, YName value), drawn as SVG with a legend table.</summary>
    public class SfAccumulationChart : ComponentBase
    {
        private static readonly string[] Palette = { "#00bdae", "#404041", "#357cd2", "#e56590", "#f8b883", "#70ad47", "#dd8abd", "#7f84e8", "#7bb4eb", "#ea7a57" };

        [Parameter] public string Background { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal List<AccumulationChartSeries> Series { get; } = new List<AccumulationChartSeries>();
        internal AccumulationChartTooltipSettings Tooltip { get; set; }
        internal AccumulationChartLegendSettings Legend { get; set; }

        internal void AddSeries(AccumulationChartSeries s)
        {
            if (!Series.Contains(s)) Series.Add(s);
            InvokeAsync(StateHasChanged);
        }

        internal void Changed() => InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfAccumulationChart>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-accumulationchart");
            b.AddAttribute(6, "style", $"background:{Background};{(Height != null ? "height:" + Height + ";" : "")}display:flex;gap:8px");
            foreach (AccumulationChartSeries s in Series)
            {
                var points = s.Points();
                double total = points.Sum(p => Math.Max(0, p.Y));
                b.OpenRegion(7);
                b.OpenElement(0, "svg");
                b.AddAttribute(1, "viewBox", "-1 -1 2 2");
                b.AddAttribute(2, "style", "height:100%;transform:rotate(-90deg)");
                double start = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    double share = total > 0 ? Math.Max(0, points[i].Y) / total : 0;
                    if (share <= 0) continue;
                    double end = start + share;
                    b.OpenElement(3, "path");
                    b.AddAttribute(4, "d", share >= 1 ? "M 1 0 A 1 1 0 1 1 -1 0 A 1 1 0 1 1 1 0 Z"
                        : $"M {Coord(Math.Cos(2 * Math.PI * start))} {Coord(Math.Sin(2 * Math.PI * start))} A 1 1 0 {(share > .5 ? 1 : 0)} 1 {Coord(Math.Cos(2 * Math.PI * end))} {Coord(Math.Sin(2 * Math.PI * end))} L 0 0 Z");
                    b.AddAttribute(5, "fill", Palette[i % Palette.Length]);
                    if (Tooltip?.Enable == true)
                    {
                        // The tooltip here is an SVG title element, which the browser shows on
                        // hover as plain text; Syncfusion instead draws its own styled tooltip box
                        // beside the slice.
                        b.OpenElement(6, "title");
                        b.AddContent(7, TooltipText(s, points[i]));
                        b.CloseElement();
                    }
                    b.CloseElement();
                    start = end;
                }
                b.CloseElement();
                if (Legend == null || Legend.Visible)
                {
                    // The legend rows here take no clicks; in Syncfusion, clicking a legend item
                    // hides or shows its point by default.
                    b.OpenElement(8, "table");
                    b.AddAttribute(9, "class", "e-legend");
                    b.AddAttribute(10, "style", Legend?.Position == LegendPosition.Left ? "order:-1" : null);
                    for (int i = 0; i < points.Count; i++)
                    {
                        b.OpenElement(11, "tr");
                        b.OpenElement(12, "td");
                        b.AddAttribute(13, "style", $"background:{Palette[i % Palette.Length]};width:12px");
                        b.CloseElement();
                        b.OpenElement(14, "td");
                        b.AddContent(15, points[i].X);
                        b.CloseElement();
                        b.OpenElement(16, "td");
                        b.AddContent(17, points[i].Y.ToString(CultureInfo.CurrentCulture));
                        b.CloseElement();
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
                b.CloseRegion();
            }
            b.CloseElement();
        }

        private static string Coord(double v) => v.ToString("0.####", CultureInfo.InvariantCulture);

        /// <summary>The tooltip Format with \${point.x}, \${point.y} and \${point.tooltip} filled in.</summary>
        private string TooltipText(AccumulationChartSeries s, AccumulationChartSeries.Point p)
        {
            string format = string.IsNullOrEmpty(Tooltip.Format) ? "${point.x} : ${point.y}" : Tooltip.Format;
            return format.Replace("${point.x}", p.X).Replace("${point.y}", p.Y.ToString(CultureInfo.CurrentCulture)).Replace("${point.tooltip}", p.Tooltip);
        }
    }
}
