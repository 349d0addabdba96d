// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.ProgressBar
{
    /// <summary>
    /// A bar filled to Value between Minimum and Maximum, split into SegmentCount parts when asked; it shows the
    /// percentage when ShowProgressValue, and ProgressBarLabelSettings.InnerText inside the bar.
    /// </summary>
    public class SfProgressBar : SfBaseComponent
    {
        [Parameter] public ProgressType Type { get; set; } = ProgressType.Linear;
        [Parameter] public double Value { get; set; }
        [Parameter] public double Minimum { get; set; }
        [Parameter] public double Maximum { get; set; } = 100;
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string ProgressColor { get; set; }
        [Parameter] public string TrackColor { get; set; }
        [Parameter] public double ProgressThickness { get; set; }
        [Parameter] public double TrackThickness { get; set; }
        [Parameter] public bool ShowProgressValue { get; set; }
        [Parameter] public int SegmentCount { get; set; } = 1;
        [Parameter] public CornerType CornerRadius { get; set; } = CornerType.Auto;
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal ProgressBarLabelSettings Label { get; set; }
        internal ProgressBarAnimation Animation { get; set; }
        internal void Changed() => _ = RefreshAsync();

        private static string Size(string s) => s == null ? null : double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? s + "px" : s;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            double span = Maximum - Minimum;
            double percent = span <= 0 ? 0 : Math.Clamp((Value - Minimum) / span * 100, 0, 100);
            string radius = CornerRadius == CornerType.Round ? "border-radius:999px;" : "";
            string thickness = TrackThickness > 0 ? $"{TrackThickness}px" : Size(Height) ?? "8px";
            b.OpenComponent<CascadingValue<SfProgressBar>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddMultipleAttributes(5, UnmatchedAttributes);
            // Type only adds a CSS class here, so a circular bar is still drawn as a straight
            // strip, unlike Syncfusion, which draws a ring for it.
            b.AddAttribute(6, "class", SfHelpers.Css("e-progressbar", "e-" + Type.ToString().ToLowerInvariant()));
            b.AddAttribute(7, "role", "progressbar");
            b.AddAttribute(8, "aria-valuenow", Value.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(9, "aria-valuemin", Minimum.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(10, "aria-valuemax", Maximum.ToString(CultureInfo.InvariantCulture));
            b.AddAttribute(11, "style", $"position:relative;width:{Size(Width) ?? "100%"};height:{thickness};background:{TrackColor ?? "#e0e0e0"};{radius}overflow:hidden;");
            b.OpenElement(12, "div");
            b.AddAttribute(13, "class", "e-progress");
            var anim = Animation?.Enable == true && !AnimationsOff ? $"transition:width {Animation.Duration}ms ease {Animation.Delay}ms;" : "";
            // ProgressThickness is never read in this stub, so the fill always takes the track's
            // full height, whereas Syncfusion draws the progress line at that thickness.
            b.AddAttribute(14, "style", $"width:{percent.ToString(CultureInfo.InvariantCulture)}%;height:100%;background:{ProgressColor ?? "#3f51b5"};{radius}{anim}");
            b.CloseElement();
            for (int i = 1; i < SegmentCount; i++)
            {
                b.OpenElement(15, "span");
                b.AddAttribute(16, "class", "e-segment-gap");
                b.AddAttribute(17, "style", $"position:absolute;top:0;bottom:0;width:2px;background:#fff;left:{(100.0 * i / SegmentCount).ToString(CultureInfo.InvariantCulture)}%;");
                b.CloseElement();
            }
            var text = Label?.InnerText ?? (ShowProgressValue && Label?.VisibleLabel != false ? $"{Math.Round(percent)}%" : null);
            if (text != null)
            {
                b.OpenElement(18, "span");
                b.AddAttribute(19, "class", "e-progressbar-label");
                b.AddAttribute(20, "style", "position:absolute;left:0;right:0;top:0;text-align:center;");
                b.AddContent(21, text);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
