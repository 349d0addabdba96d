// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>The menu item the user picked.</summary>
    public class MenuEventArgs
    {
        public DropDownMenuItem Item { get; set; }
    }
}
