// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>A map layer (LayerType) holding marker settings.</summary>
    public class MapsLayer<TValue> : ComponentBase
    {
        [Parameter] public ShapeLayerType LayerType { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
    }
}
