// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Calendars
{
    public class DateTimePickerEvents<TValue> : PickerEvents<TValue>
    {
        [Parameter] public EventCallback<RenderDayCellEventArgs> OnRenderDayCell { get; set; }
    }
}
