// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Calendars
{
    /// <summary>A time picker.</summary>
    public class SfTimePicker<TValue> : PickerBase<TValue>
    {
        protected override (string Type, string Format) Html => ("time", "HH:mm");
    }
}
