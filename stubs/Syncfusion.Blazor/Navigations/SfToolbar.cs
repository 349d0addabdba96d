// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A bar of buttons and inputs (its ToolbarItems).</summary>
    public class SfToolbar : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-toolbar");
            builder.AddAttribute(2, "role", "toolbar");
            builder.AddAttribute(3, "style", "display:flex;flex-wrap:wrap;align-items:center;gap:4px");
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }
}
