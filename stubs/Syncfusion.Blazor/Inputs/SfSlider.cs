// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>
    /// A slider bound to Value: one handle for a number, two handles (Type Range) for an array of two. Handles stay
    /// within Min..Max and the SliderLimits; SliderTicks label the track every LargeStep (TicksRendering may relabel
    /// them); SliderTooltip shows the value as OnTooltipChange words it; changes fire ValueChange and OnChange.
    /// </summary>
    public class SfSlider<TValue> : SfBaseComponent
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public double Min { get; set; }
        [Parameter] public double Max { get; set; } = 100;
        [Parameter] public double Step { get; set; } = 1;
        [Parameter] public SliderType Type { get; set; } = SliderType.Default;
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal SliderEvents<TValue> Events { get; set; }
        internal SliderLimits Limits { get; set; }
        internal SliderTicks Ticks { get; set; }
        internal SliderTooltip Tooltip { get; set; }
        private void Register(object part)
        {
            bool first = false;
            switch (part)
            {
                case SliderLimits l: first = Limits == null; Limits = l; break;
                case SliderTicks t: first = Ticks == null; Ticks = t; break;
                case SliderTooltip t: first = Tooltip == null; Tooltip = t; break;
            }
            if (first) _ = RefreshAsync();
        }

        private static bool IsArray => typeof(TValue).IsArray;

        private double[] Values()
        {
            if (Value is Array a) return a.Cast<object>().Select(v => SfHelpers.Convert<double>(v)).ToArray();
            return new[] { SfHelpers.Convert<double>(Value) };
        }

        private TValue FromValues(double[] v)
        {
            if (!IsArray) return SfHelpers.Convert<TValue>(v[0]);
            var element = typeof(TValue).GetElementType();
            var arr = Array.CreateInstance(element, v.Length);
            for (int i = 0; i < v.Length; i++) arr.SetValue(Convert.ChangeType(v[i], Nullable.GetUnderlyingType(element) ?? element, CultureInfo.InvariantCulture), i);
            return (TValue)(object)arr;
        }

        private double Clamp(int handle, double v)
        {
            v = Math.Min(Max, Math.Max(Min, v));
            if (Limits?.Enabled == true)
            {
                double? lo = handle == 0 ? Limits.MinStart : Limits.MaxStart, hi = handle == 0 ? Limits.MinEnd : Limits.MaxEnd;
                if (lo != null) v = Math.Max(lo.Value, v);
                if (hi != null) v = Math.Min(hi.Value, v);
            }
            return v;
        }

        private async Task Move(int handle, string text)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return;
            var v = Values();
            if (handle >= v.Length) return;
            var before = Value;
            v[handle] = Clamp(handle, d);
            if (v.Length == 2 && v[0] > v[1]) (v[0], v[1]) = (v[1], v[0]);
            Value = FromValues(v);
            await ValueChanged.InvokeAsync(Value);
            if (Events != null)
            {
                var args = new SliderChangeEventArgs<TValue> { Value = Value, PreviousValue = before };
                await Events.ValueChange.InvokeAsync(args);
                await Events.OnChange.InvokeAsync(args);
            }
        }

        // The callbacks re-render the page that holds the slider, which draws the slider again: the texts they word are
        // kept and asked again only when the value or the scale changes.
        private string tooltipOf, tooltipText, ticksOf;
        private string[] tickTexts;

        private string TooltipText()
        {
            var args = new SliderTooltipEventArgs<TValue> { Value = Value, Text = string.Join(" - ", Values().Select(v => v.ToString(Tooltip?.Format ?? "0", CultureInfo.CurrentCulture))) };
            if (args.Text == tooltipOf) return tooltipText;
            tooltipOf = args.Text;
            if (Events?.OnTooltipChange.HasDelegate == true) Events.OnTooltipChange.InvokeAsync(args);
            return tooltipText = args.Text;
        }

        private string[] TickTexts()
        {
            string scale = string.Join("|", Min, Max, Ticks.LargeStep, Ticks.Format);
            if (scale == ticksOf) return tickTexts;
            ticksOf = scale;
            var texts = new System.Collections.Generic.List<string>();
            for (double t = Min; t <= Max; t += Ticks.LargeStep)
            {
                var tick = new SliderTickEventArgs { Value = t, Text = t.ToString(Ticks.Format ?? "0", CultureInfo.CurrentCulture) };
                if (Events?.TicksRendering.HasDelegate == true) Events.TicksRendering.InvokeAsync(tick);
                texts.Add(tick.Text);
            }
            return tickTexts = texts.ToArray();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // The non-generic parts (limits, ticks, tooltip) register through a named callback; the events by type.
            b.OpenComponent<CascadingValue<Action<object>>>(0);
            b.AddAttribute(1, "Name", "SliderChild");
            b.AddAttribute(2, "Value", (Action<object>)Register);
            b.AddAttribute(3, "IsFixed", true);
            b.AddAttribute(4, "ChildContent", (RenderFragment)(c =>
            {
                c.OpenComponent<CascadingValue<SfSlider<TValue>>>(0);
                c.AddAttribute(1, "Value", this);
                c.AddAttribute(2, "IsFixed", true);
                c.AddAttribute(3, "ChildContent", ChildContent);
                c.CloseComponent();
            }));
            b.CloseComponent();
            b.OpenElement(5, "div");
            b.AddMultipleAttributes(6, UnmatchedAttributes);
            b.AddAttribute(6, "class", SfHelpers.Css("e-slider-container", Type == SliderType.MinRange ? "e-min-range" : null));
            // The tooltip is plain text drawn before or after all the inputs and is always shown,
            // unlike Syncfusion's tooltip, which is a popup placed beside the handle.
            if (Tooltip?.IsVisible == true && Tooltip.Placement == TooltipPlacement.Before) TooltipLabel(b, 7);
            var values = Values();
            // Each handle is its own native range input here, so a Range slider shows two separate
            // tracks. Syncfusion's slider draws both handles on one track and highlights the span
            // between them.
            for (int i = 0; i < (Type == SliderType.Range || IsArray ? values.Length : 1); i++)
            {
                int handle = i;
                b.OpenElement(8, "input");
                b.AddAttribute(9, "type", "range");
                b.AddAttribute(10, "class", "e-slider");
                b.AddAttribute(11, "min", Min.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(12, "max", Max.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(13, "step", Step.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(14, "value", values[i].ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(15, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Move(handle, e.Value?.ToString())));
                b.CloseElement();
            }
            if (Tooltip?.IsVisible == true && Tooltip.Placement == TooltipPlacement.After) TooltipLabel(b, 16);
            if (Ticks != null && Ticks.LargeStep > 0)
            {
                b.OpenElement(17, "div");
                b.AddAttribute(18, "class", "e-scale");
                b.AddAttribute(19, "style", "display:flex;justify-content:space-between;");
                foreach (var text in TickTexts())
                {
                    b.OpenElement(20, "span");
                    b.AddAttribute(21, "class", "e-tick");
                    b.AddContent(22, text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void TooltipLabel(RenderTreeBuilder b, int seq)
        {
            b.OpenRegion(seq);
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-slider-tooltip");
            b.AddContent(2, TooltipText());
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
