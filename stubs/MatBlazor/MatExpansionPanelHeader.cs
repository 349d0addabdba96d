// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor
{
    /// <summary>The title text inside a MatExpansionPanelSummary.</summary>
    public class MatExpansionPanelHeader : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-expansion-panel-header");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
