// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>A grey placeholder block of the given size and shape, shimmering while content loads.</summary>
    public class SfSkeleton : SfBaseComponent
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public ShimmerEffect Effect { get; set; } = ShimmerEffect.Wave;
        [Parameter] public SkeletonType Shape { get; set; } = SkeletonType.Text;
        [Parameter] public string Width { get; set; }
        [Parameter] public string Height { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            b.AddAttribute(2, "class", SfHelpers.Css("e-skeleton", "e-skeleton-" + Shape.ToString().ToLowerInvariant(), "e-shimmer-" + Effect.ToString().ToLowerInvariant(), CssClass));
            b.AddAttribute(3, "style", $"width:{Width ?? "100%"};height:{Height ?? "15px"};background:#e0e0e0;" + (Shape == SkeletonType.Circle ? "border-radius:50%;" : ""));
            b.CloseElement();
        }
    }
}
