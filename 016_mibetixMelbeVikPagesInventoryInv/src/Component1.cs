/*
 * Renders one fixed block of markup that names its own package. It takes no parameters and keeps
 * no state between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace mibetix.MelbeVik.Pages.Inventory
{
    public class Component1 : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"my-component\" b-wk2gjvi0el>\n    This Blazor component is defined in the <strong b-wk2gjvi0el>mibetix.MelbeVik.Pages.Inventory</strong> package.\n</div>");
        }
    }
}
