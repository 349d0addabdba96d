// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Callbacks of a date or time picker.</summary>
    public abstract class PickerEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private PickerBase<TValue> Picker { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<BlurEventArgs> Blur { get; set; }

        protected override void OnParametersSet() { if (Picker != null) Picker.Events = this; }
    }
}
