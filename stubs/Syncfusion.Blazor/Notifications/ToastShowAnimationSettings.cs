// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>The effect with which a toast appears.</summary>
    public class ToastShowAnimationSettings : ComponentBase
    {
        [CascadingParameter] private ToastAnimationSettings Settings { get; set; }
        [Parameter] public ToastEffect Effect { get; set; } = ToastEffect.FadeIn;

        protected override void OnParametersSet() { if (Settings != null) Settings.Show = this; }
    }
}
