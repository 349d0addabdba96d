// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>When the slider tooltip shows.</summary>
    public enum TooltipShowOn { Auto, Hover }
}
