// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>How a tooltip animates when it opens and closes.</summary>
    public class AnimationModel
    {
        public TooltipAnimationSettings Open { get; set; }
        public TooltipAnimationSettings Close { get; set; }
    }
}
