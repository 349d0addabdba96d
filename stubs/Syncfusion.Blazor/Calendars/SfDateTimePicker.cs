// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Threading.Tasks;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>A date-and-time picker; a day that OnRenderDayCell disables can't be picked.</summary>
    public class SfDateTimePicker<TValue> : PickerBase<TValue>
    {
        protected override (string Type, string Format) Html => ("datetime-local", "yyyy-MM-ddTHH:mm");

        /// <summary>The calendar view on show: the browser's date-time input picks a day from a month's grid, so it is "Month".</summary>
        public string CurrentView() => "Month";

        protected override async Task<bool> Allowed(TValue value)
        {
            if (Events is not DateTimePickerEvents<TValue> ev || !ev.OnRenderDayCell.HasDelegate || value is not DateTime d) return true;
            var args = new RenderDayCellEventArgs { Date = d.Date };
            await ev.OnRenderDayCell.InvokeAsync(args);
            return !args.IsDisabled;
        }
    }
}
