// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>The body of a MatExpansionPanel, rendered only while the panel is Expanded.</summary>
    public class MatExpansionPanelDetails : ComponentBase
    {
        [CascadingParameter] public MatExpansionPanel Panel { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Panel != null && !Panel.Expanded) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-expansion-panel-details");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
