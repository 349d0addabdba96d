// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>The body of a MatExpansionPanel: always rendered (the callers reach the components inside a closed panel
    /// by their @ref), and shown only while the panel is Expanded.</summary>
    public class MatExpansionPanelDetails : ComponentBase
    {
        [CascadingParameter] public MatExpansionPanel Panel { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-expansion-panel-details");
            if (Panel != null && !Panel.Expanded) builder.AddAttribute(2, "style", "display:none");
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }
    }
}
