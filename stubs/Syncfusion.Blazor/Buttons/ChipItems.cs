// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Holds the ChipItem children of a chip list.</summary>
    public class ChipItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }
}
