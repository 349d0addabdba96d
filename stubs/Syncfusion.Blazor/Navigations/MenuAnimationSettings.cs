// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>How a menu's sub-menus appear (Effect over Duration ms); drawn as plain HTML they simply show.</summary>
    public class MenuAnimationSettings : ComponentBase
    {
        [Parameter] public MenuEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; }
    }
}
