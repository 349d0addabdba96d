// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>The effect with which a toast goes.</summary>
    public class ToastHideAnimationSettings : ComponentBase
    {
        [CascadingParameter] private ToastAnimationSettings Settings { get; set; }
        [Parameter] public ToastEffect Effect { get; set; } = ToastEffect.FadeOut;

        protected override void OnParametersSet() { if (Settings != null) Settings.Hide = this; }
    }
}
