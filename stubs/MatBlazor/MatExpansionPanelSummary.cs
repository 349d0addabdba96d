// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MatBlazor
{
    /// <summary>The always-shown head of a MatExpansionPanel; a click on it opens or closes the panel.</summary>
    public class MatExpansionPanelSummary : ComponentBase
    {
        [CascadingParameter] public MatExpansionPanel Panel { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-expansion-panel-summary");
            builder.AddAttribute(2, "style", "cursor:pointer;");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Panel?.ToggleAsync()));
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }
}
