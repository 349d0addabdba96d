// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Side of the slider track on which ticks stand.</summary>
    public enum Placement { Before, After }
}
