// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Calendars
{
    /// <summary>A date picker (a date-and-time picker when it holds DatePickerTimePickerSettings).</summary>
    public class SfDatePicker<TValue> : PickerBase<TValue>
    {
        internal DatePickerTimePickerSettings TimeSettings { get; set; }

        protected override (string Type, string Format) Html => TimeSettings != null ? ("datetime-local", "yyyy-MM-ddTHH:mm") : ("date", "yyyy-MM-dd");
    }
}
