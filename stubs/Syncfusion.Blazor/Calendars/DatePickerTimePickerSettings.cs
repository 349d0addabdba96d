// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Lets a date picker take a time of day as well, in Format.</summary>
    public class DatePickerTimePickerSettings : ComponentBase
    {
        [CascadingParameter] private PickerBase<System.DateTime?> Picker { get; set; }
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet()
        {
            if (Picker is SfDatePicker<System.DateTime?> p && p.TimeSettings == null)
            {
                p.TimeSettings = this;
                p.Changed();
            }
        }
    }
}
