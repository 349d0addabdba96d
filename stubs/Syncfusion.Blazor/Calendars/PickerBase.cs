// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>
    /// What the date and time pickers share: the browser's own date/time input bound to Value (DateTime, DateOnly or
    /// TimeOnly, nullable or not), with a placeholder, enabled/read-only state and Blur / ValueChange events.
    /// </summary>
    public abstract class PickerBase<TValue> : InputBase<TValue>
    {
        [Parameter] public string Format { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal PickerEvents<TValue> Events { get; set; }
        internal void Changed() => _ = RefreshAsync();

        /// <summary>The HTML input type and the format of its value.</summary>
        protected abstract (string Type, string Format) Html { get; }

        private string Text()
        {
            object v = Value;
            return v switch
            {
                DateTime d => d.ToString(Html.Format, CultureInfo.InvariantCulture),
                DateOnly d => d.ToDateTime(TimeOnly.MinValue).ToString(Html.Format, CultureInfo.InvariantCulture),
                TimeOnly t => t.ToString("HH:mm", CultureInfo.InvariantCulture),
                _ => ""
            };
        }

        /// <summary>Reads the input's text into the bound type; a text it can't read leaves the value unset.</summary>
        protected static TValue Read(string text)
        {
            if (string.IsNullOrEmpty(text)) return default;
            var type = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            if (type == typeof(TimeOnly)) return TimeOnly.TryParse(text, CultureInfo.InvariantCulture, out var t) ? (TValue)(object)t : default;
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, out var d)) return default;
            if (type == typeof(DateOnly)) return (TValue)(object)DateOnly.FromDateTime(d);
            if (type == typeof(DateTimeOffset)) return (TValue)(object)new DateTimeOffset(d);
            return (TValue)(object)d;
        }

        /// <summary>False when a day-cell handler disables the picked day.</summary>
        protected virtual Task<bool> Allowed(TValue value) => Task.FromResult(true);

        private async Task Change(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var value = Read(e.Value?.ToString());
            if (!await Allowed(value)) { await RefreshAsync(); return; }
            await SetValue(value);
            if (Events != null) await Events.ValueChange.InvokeAsync(new ChangedEventArgs<TValue> { Value = value, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<PickerBase<TValue>>>(30);
            b.AddAttribute(31, "Value", this);
            b.AddAttribute(32, "IsFixed", true);
            b.AddAttribute(33, "ChildContent", ChildContent);
            b.CloseComponent();
            OpenWrapper(b, "e-date-wrapper");
            b.OpenElement(7, "input");
            InputAttributes(b);
            b.AddAttribute(17, "type", Html.Type);
            b.AddAttribute(18, "value", Text());
            b.AddAttribute(19, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Change));
            // The text that the browser sent stands as drawn, so that a drawing of older text doesn't undo keys typed since.
            b.SetUpdatesAttributeName("value");
            b.AddAttribute(20, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => Events?.Blur.InvokeAsync(new BlurEventArgs()) ?? Task.CompletedTask));
            b.AddElementReferenceCapture(21, r => InputElement = r);
            b.CloseElement();
            ClearButton(b, 22, () => Change(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = "" }));
            b.CloseElement();
        }
    }
}
