// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>How typed filter text matches an item's text.</summary>
    public enum FilterType { StartsWith, Contains }
}
