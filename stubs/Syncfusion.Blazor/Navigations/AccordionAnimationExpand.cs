// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>The effect an accordion item opens with. Drawn as plain HTML, the content simply shows (the page's settings are kept).</summary>
    public class AccordionAnimationExpand : ComponentBase
    {
        [Parameter] public AnimationEffect Effect { get; set; }
    }
}
