// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Lists
{
    /// <summary>A list view item was clicked; ItemData is the item.</summary>
    public class ClickEventArgs<T>
    {
        public T ItemData { get; set; }
    }
}
