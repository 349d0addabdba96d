// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>When tab contents are drawn: Dynamic only the selected one, Demand each once first selected (then kept), Init all at once.</summary>
    public enum ContentLoad
    {
        Dynamic,
        Demand,
        Init
    }
}
