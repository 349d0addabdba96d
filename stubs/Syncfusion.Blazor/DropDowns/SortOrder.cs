// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Order in which a list box shows its items.</summary>
    public enum SortOrder { None, Ascending, Descending }
}
