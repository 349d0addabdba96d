// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>A key pressed on a list box item; a handler sets PreventDefaultAction to keep the list box from acting on it.</summary>
    public class ListBoxKeyDownEventArgs
    {
        public bool PreventDefaultAction { get; set; }
    }
}
