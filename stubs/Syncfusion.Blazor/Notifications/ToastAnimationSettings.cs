// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Holds the show and hide animations of a toast.</summary>
    public class ToastAnimationSettings : ComponentBase
    {
        [CascadingParameter] internal SfToast Toast { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal ToastShowAnimationSettings Show { get; set; }
        internal ToastHideAnimationSettings Hide { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<ToastAnimationSettings>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
        }
    }
}
