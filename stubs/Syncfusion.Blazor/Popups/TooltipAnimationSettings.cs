// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>One tooltip animation: effect, delay and duration in milliseconds.</summary>
    public class TooltipAnimationSettings
    {
        public Effect Effect { get; set; }
        public double Delay { get; set; }
        public double Duration { get; set; }
    }
}
