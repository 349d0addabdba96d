// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor
{
    /// <summary>Animation names that tab and accordion settings take.</summary>
    public enum AnimationEffect { None, FadeIn, SlideLeftIn, SlideRightOut, FlipYRightIn }
}
