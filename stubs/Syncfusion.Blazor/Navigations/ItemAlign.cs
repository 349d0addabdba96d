// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Where a toolbar item sits.</summary>
    public enum ItemAlign
    {
        Left,
        Center,
        Right
    }
}
