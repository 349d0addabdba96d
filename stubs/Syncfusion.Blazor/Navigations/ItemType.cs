// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>What a toolbar item is: a button, or an input drawn from its Template.</summary>
    public enum ItemType
    {
        Button,
        Input,
        Separator
    }
}
