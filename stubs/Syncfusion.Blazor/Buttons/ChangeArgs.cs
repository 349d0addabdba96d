// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Sent by a radio button when the user picks it.</summary>
    public class ChangeArgs<TChecked>
    {
        public TChecked Value { get; set; }
    }
}
