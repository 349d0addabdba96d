// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>
    /// A number box bound to Value (int, long, decimal, double, nullable or not): shows Value in Format, reads what is
    /// typed (ignoring currency and percent signs), rounds to Decimals, keeps it within Min..Max, steps by Step with
    /// the spin buttons or IncrementAsync/DecrementAsync, and fires ValueChange, OnChange and the Blur event.
    /// </summary>
    public class SfNumericTextBox<TValue> : InputBase<TValue>
    {
        private bool hasMin, hasMax;

        [Parameter] public TValue Min { get; set; }
        [Parameter] public TValue Max { get; set; }
        [Parameter] public TValue Step { get; set; }
        [Parameter] public int? Decimals { get; set; }
        [Parameter] public string Format { get; set; } = "n2";
        [Parameter] public bool ShowSpinButton { get; set; } = true;
        [Parameter] public bool StrictMode { get; set; } = true;
        [Parameter] public bool ValidateDecimalOnType { get; set; }
        [Parameter] public Dictionary<string, object> InputAttributes { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        // Untyped: its callers hand it plain lambdas, which Razor can't type while it infers TValue.
        [Parameter] public EventCallback ValueChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }

        internal NumericTextBoxEvents<TValue> Events { get; set; }

        public override Task SetParametersAsync(ParameterView parameters)
        {
            // Min and Max bound only when given (a non-nullable TValue would otherwise bound at 0).
            hasMin = parameters.TryGetValue<TValue>(nameof(Min), out _);
            hasMax = parameters.TryGetValue<TValue>(nameof(Max), out _);
            return base.SetParametersAsync(parameters);
        }

        private static decimal? Number(object v) => v == null ? null : SfHelpers.Convert<decimal?>(v);

        private decimal StepSize => Number(Step) is decimal s && s != 0 ? s : 1;

        /// <summary>Rounds to Decimals and keeps the number within Min..Max.</summary>
        private decimal? Fit(decimal? n)
        {
            if (n == null) return null;
            var v = n.Value;
            if (Decimals != null) v = Math.Round(v, Decimals.Value, MidpointRounding.AwayFromZero);
            if (StrictMode && hasMin && Number(Min) is decimal min && v < min) v = min;
            if (StrictMode && hasMax && Number(Max) is decimal max && v > max) v = max;
            return v;
        }

        private async Task Change(decimal? n, Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var before = Value;
            var value = SfHelpers.Convert<TValue>(Fit(n));
            await SetValue(value);
            if (!SfHelpers.Same(before, value))
                await Fire(new NumericChangeEventArgs<TValue> { Value = value, PreviousValue = before });
            await OnChange.InvokeAsync(e ?? new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
            await SfHelpers.InvokeCaptured(UnmatchedAttributes, "onchange", e);
        }

        private async Task Fire(NumericChangeEventArgs<TValue> args)
        {
            await ValueChange.InvokeAsync(args);
            if (Events != null) await Events.ValueChange.InvokeAsync(args);
        }

        /// <summary>Reads typed text: digits, sign and decimal point; a percent or currency sign is ignored.</summary>
        private static decimal? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var nf = CultureInfo.CurrentCulture.NumberFormat;
            var clean = new string(text.Where(c => char.IsDigit(c) || c == '-' || nf.NumberDecimalSeparator.Contains(c)).ToArray());
            return decimal.TryParse(clean, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? d : null;
        }

        public Task IncrementAsync(decimal step = 1) => Change((Number(Value) ?? 0) + step, null);
        public Task DecrementAsync(decimal step = 1) => Change((Number(Value) ?? 0) - step, null);

        // Shown in Format while focused too: a render on focus would rewrite the box under the first keys typed.
        private string Shown()
        {
            if (Value == null) return "";
            if (string.IsNullOrEmpty(Format) || Value is not IFormattable f) return SfHelpers.Text(Value);
            return f.ToString(Format, CultureInfo.CurrentCulture);
        }

        private async Task Blurred()
        {
            if (Events != null) await Events.Blur.InvokeAsync(new NumericBlurEventArgs<TValue> { Value = Value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfNumericTextBox<TValue>>>(30);
            b.AddAttribute(31, "Value", this);
            b.AddAttribute(32, "IsFixed", true);
            b.AddAttribute(33, "ChildContent", ChildContent);
            b.CloseComponent();
            OpenWrapper(b, "e-numeric");
            b.OpenElement(7, "input");
            InputAttributes(b, "onchange", "oninput");
            b.AddMultipleAttributes(17, InputAttributes);
            b.AddAttribute(18, "type", "text");
            b.AddAttribute(19, "value", Shown());
            // The input fills the box's width (its Width, else its container's), as the library's does, not its own 20 characters.
            b.AddAttribute(20, "style", "width:100%;box-sizing:border-box;");
            b.AddAttribute(21, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, Blurred));
            b.AddAttribute(22, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Change(Parse(e.Value?.ToString()), e)));
            b.AddAttribute(23, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => SfHelpers.InvokeCaptured(UnmatchedAttributes, "oninput", e)));
            b.AddElementReferenceCapture(24, r => InputElement = r);
            b.CloseElement();
            ClearButton(b, 25, () => Change(null, null));
            if (ShowSpinButton && Enabled && !Readonly)
            {
                b.OpenElement(26, "span");
                b.AddAttribute(27, "class", "e-spin-down");
                b.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DecrementAsync(StepSize)));
                b.AddContent(29, "−");
                b.CloseElement();
                b.OpenElement(34, "span");
                b.AddAttribute(35, "class", "e-spin-up");
                b.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IncrementAsync(StepSize)));
                b.AddContent(37, "+");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
