// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Callbacks of a date range picker.</summary>
    public class DateRangePickerEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private SfDateRangePicker<TValue> Picker { get; set; }
        [Parameter] public EventCallback<RangePickerEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<RangePickerEventArgs<TValue>> RangeSelected { get; set; }
        [Parameter] public EventCallback<RangePopupEventArgs> OnClose { get; set; }

        protected override void OnParametersSet() { if (Picker != null) Picker.Events = this; }
    }
}
