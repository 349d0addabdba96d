// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>Where the dialog stands: X is left/center/right, Y is top/center/bottom.</summary>
    public class DialogPositionData : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public string X { get; set; }
        [Parameter] public string Y { get; set; }

        private string shown;

        protected override void OnParametersSet()
        {
            if (Dialog == null) return;
            Dialog.PositionData = this;
            if (shown != X + "|" + Y) { shown = X + "|" + Y; Dialog.Changed(); }
        }
    }
}
