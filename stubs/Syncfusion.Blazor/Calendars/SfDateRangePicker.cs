// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>
    /// Picks a range: a start and an end date bound to StartDate and EndDate (Value follows the start). Once both are
    /// set, RangeSelected and ValueChange fire with the range; the clear button empties both.
    /// </summary>
    public class SfDateRangePicker<TValue> : SfBaseComponent
    {
        [Parameter] public TValue StartDate { get; set; }
        [Parameter] public EventCallback<TValue> StartDateChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> StartDateExpression { get; set; }
        [Parameter] public TValue EndDate { get; set; }
        [Parameter] public EventCallback<TValue> EndDateChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> EndDateExpression { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public bool StrictMode { get; set; }
        [Parameter] public bool AllowEdit { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal DateRangePickerEvents<TValue> Events { get; set; }

        private static string Text(TValue v) => v is DateTime d ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";

        /// <summary>Reads a box's text; a text it can't read (a half-typed year, say) leaves the date unset.</summary>
        private static TValue Read(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, out var d) ? SfHelpers.Convert<TValue>(d) : default;

        private async Task Set(bool start, string text)
        {
            var v = Read(text);
            if (start)
            {
                StartDate = v;
                await StartDateChanged.InvokeAsync(v);
                Value = v;
                await ValueChanged.InvokeAsync(v);
            }
            else
            {
                EndDate = v;
                await EndDateChanged.InvokeAsync(v);
                // Picking the end finishes the choice, as closing the pop-up does.
                if (Events != null) await Events.OnClose.InvokeAsync(new RangePopupEventArgs());
            }
            // With StrictMode an end before the start is not a range.
            if (StartDate is DateTime s && EndDate is DateTime e && (!StrictMode || e >= s)) await Selected(s, e);
        }

        private async Task Selected(DateTime s, DateTime e)
        {
            if (Events == null) return;
            var args = new RangePickerEventArgs<TValue> { StartDate = StartDate, EndDate = EndDate, DaySpan = (int)(e.Date - s.Date).TotalDays + 1 };
            await Events.RangeSelected.InvokeAsync(args);
            await Events.ValueChange.InvokeAsync(args);
        }

        /// <summary>Ends picking and fires OnClose (the browser's date inputs close their own calendars).</summary>
        public async Task Hide()
        {
            await RefreshAsync();
            if (Events != null) await Events.OnClose.InvokeAsync(new RangePopupEventArgs());
        }

        private async Task Clear()
        {
            StartDate = default; EndDate = default; Value = default;
            await StartDateChanged.InvokeAsync(default);
            await EndDateChanged.InvokeAsync(default);
            await ValueChanged.InvokeAsync(default);
            if (Events != null) await Events.ValueChange.InvokeAsync(new RangePickerEventArgs<TValue>());
        }

        private void DateInput(RenderTreeBuilder b, int seq, bool start)
        {
            b.OpenRegion(seq);
            b.OpenElement(0, "input");
            b.AddAttribute(1, "type", "date");
            b.AddAttribute(2, "class", "e-input");
            b.AddAttribute(3, "readonly", !AllowEdit);
            b.AddAttribute(4, "aria-label", (start ? "Start of " : "End of ") + Placeholder);
            b.AddAttribute(5, "value", Text(start ? StartDate : EndDate));
            b.AddAttribute(6, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Set(start, e.Value?.ToString())));
            // The text that the browser sent stands as drawn, so that a drawing of older text doesn't undo keys typed since.
            b.SetUpdatesAttributeName("value");
            b.CloseElement();
            b.CloseRegion();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfDateRangePicker<TValue>>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "span");
            b.AddMultipleAttributes(5, UnmatchedAttributes);
            b.AddAttribute(6, "class", "e-input-group e-date-range-wrapper");
            if (FloatLabelType != FloatLabelType.Never && Placeholder != null)
            {
                b.OpenElement(7, "label");
                b.AddAttribute(8, "class", "e-float-text");
                b.AddContent(9, Placeholder);
                b.CloseElement();
            }
            DateInput(b, 10, true);
            b.AddContent(11, " – ");
            DateInput(b, 12, false);
            if (ShowClearButton)
            {
                b.OpenElement(13, "span");
                b.AddAttribute(14, "class", "e-clear-icon");
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, Clear));
                b.AddContent(16, "×");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
