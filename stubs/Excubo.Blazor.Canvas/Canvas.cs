// Stand-in for the Excubo.Blazor.Canvas library (not served here): written from this project's callers.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Excubo.Blazor.Canvas
{
    /// <summary>
    /// The browser's canvas element, with the attributes the caller gives it (id, width, height, style...),
    /// for the page's own script to draw on.
    /// </summary>
    public class Canvas : ComponentBase
    {
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "canvas");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.CloseElement();
        }
    }
}
