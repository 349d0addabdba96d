// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Side of the slider handle on which its tooltip stands.</summary>
    public enum TooltipPlacement { Before, After }
}
