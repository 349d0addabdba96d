// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A menu item was chosen.</summary>
    public class MenuEventArgs<T>
    {
        public T Item { get; set; }
    }
}
