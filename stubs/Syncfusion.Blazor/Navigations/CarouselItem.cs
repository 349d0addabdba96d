// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>One slide of a carousel; shown while it is the carousel's current one.</summary>
    public class CarouselItem : ComponentBase, IDisposable
    {
        [CascadingParameter] public SfCarousel Parent { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized() => Parent?.AddItem(this);

        internal void Refresh() => InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            bool active = Parent == null || Parent.Items.IndexOf(this) == Parent.Selected;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-carousel-item" + (active ? " e-active" : ""));
            b.AddAttribute(2, "style", active ? null : "display:none");
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }

        public void Dispose() => Parent?.RemoveItem(this);
    }
}
