/*
 * A component with an empty render tree; rendering it outputs nothing.
 */
using Microsoft.AspNetCore.Components;

namespace mibetix.MelbeVik.Pages.UsersMods
{
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
