// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Shows one of its CarouselItems at a time, with previous/next buttons and, with AutoPlay, moves on every five seconds.</summary>
    public class SfCarousel : ComponentBase, IDisposable
    {
        /// <summary>
        /// Slides always change every five seconds here; Syncfusion takes this from its Interval
        /// parameter, whose default is also 5000 ms.
        /// </summary>
        private const int Interval = 5000;
        [Parameter] public bool AutoPlay { get; set; } = true;
        [Parameter] public CarouselButtonVisibility ButtonsVisibility { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal List<CarouselItem> Items { get; } = new List<CarouselItem>();
        internal int Selected { get; private set; }
        private Timer timer;

        internal void AddItem(CarouselItem item)
        {
            if (Items.Contains(item)) return;
            Items.Add(item);
            InvokeAsync(StateHasChanged);
        }

        internal void RemoveItem(CarouselItem item) => Items.Remove(item);

        protected override void OnParametersSet()
        {
            if (AutoPlay && timer == null) timer = new Timer(_ => InvokeAsync(() => Move(1)), null, Interval, Interval);
            else if (!AutoPlay && timer != null) { timer.Dispose(); timer = null; }
        }

        private void Move(int step)
        {
            if (Items.Count == 0) return;
            Selected = (Selected + step + Items.Count) % Items.Count;
            StateHasChanged();
            foreach (CarouselItem item in Items) item.Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-carousel " + CssClass);
            b.AddAttribute(2, "style", $"position:relative;overflow:hidden;{(Width != null ? "width:" + Width + ";" : "")}{(Height != null ? "height:" + Height + ";" : "")}");
            b.OpenComponent<CascadingValue<SfCarousel>>(3);
            b.AddAttribute(4, "Value", this);
            b.AddAttribute(5, "IsFixed", true);
            b.AddAttribute(6, "ChildContent", ChildContent);
            b.CloseComponent();
            // Only the previous/next buttons are drawn; Syncfusion also shows slide indicators by
            // default.
            if (ButtonsVisibility != CarouselButtonVisibility.Hidden && Items.Count > 1)
            {
                b.OpenElement(7, "button");
                b.AddAttribute(8, "type", "button");
                b.AddAttribute(9, "class", "e-previous");
                b.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Move(-1)));
                b.AddContent(11, "‹");
                b.CloseElement();
                b.OpenElement(12, "button");
                b.AddAttribute(13, "type", "button");
                b.AddAttribute(14, "class", "e-next");
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Move(1)));
                b.AddContent(16, "›");
                b.CloseElement();
            }
            b.CloseElement();
        }

        public void Dispose() => timer?.Dispose();
    }
}
