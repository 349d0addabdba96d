// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>A list box item is being drawn.</summary>
    public class BeforeItemRenderEventArgs<T>
    {
        public T Item { get; set; }
    }
}
