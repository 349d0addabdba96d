// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>The browser's autocomplete on a text box.</summary>
    public enum AutoComplete { On, Off }
}
