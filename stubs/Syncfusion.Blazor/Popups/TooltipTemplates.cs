// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>Gives a tooltip rich content in place of its Content text.</summary>
    public class TooltipTemplates : ComponentBase
    {
        [CascadingParameter] private SfTooltip Tooltip { get; set; }
        [Parameter] public RenderFragment Content { get; set; }

        protected override void OnParametersSet()
        {
            if (Tooltip == null) return;
            bool first = Tooltip.Templates == null;
            Tooltip.Templates = this;
            if (first) Tooltip.Changed();
        }
    }
}
