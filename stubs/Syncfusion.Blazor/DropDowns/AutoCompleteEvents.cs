// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Callbacks of an autocomplete (the same as a drop-down list's).</summary>
    public class AutoCompleteEvents<TValue, TItem> : DropDownListEvents<TValue, TItem> { }
}
