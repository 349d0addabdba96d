// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>The dialog's opening animation (effect class and duration).</summary>
    public class DialogAnimationSettings : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public DialogEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; } = 400;

        private string shown;

        protected override void OnParametersSet()
        {
            if (Dialog == null) return;
            Dialog.Animation = this;
            if (shown != Effect + "|" + Duration) { shown = Effect + "|" + Duration; Dialog.Changed(); }
        }
    }
}
