// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Spinner
{
    /// <summary>A busy indicator: hidden until ShowAsync, hidden again by HideAsync; shows the SpinnerTemplates template or a spinning ring, with Label below.</summary>
    public class SfSpinner : SfBaseComponent
    {
        private bool visible;

        [Parameter] public string Size { get; set; } = "36";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string ZIndex { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal SpinnerTemplates Templates { get; set; }
        internal void Changed() => _ = RefreshAsync();

        /// <summary>
        /// Visible is read-only in this stub and changes only through ShowAsync and HideAsync,
        /// whereas in Syncfusion it is a parameter that can be bound.
        /// </summary>
        public bool Visible => visible;

        public async Task ShowAsync()
        {
            visible = true;
            await RefreshAsync();
        }

        public async Task HideAsync()
        {
            visible = false;
            await RefreshAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfSpinner>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (!visible) return;
            b.OpenElement(4, "div");
            b.AddMultipleAttributes(5, UnmatchedAttributes);
            b.AddAttribute(6, "class", SfHelpers.Css("e-spinner-pane e-spin-show", CssClass));
            b.AddAttribute(7, "style", "display:flex;flex-direction:column;align-items:center;justify-content:center;" + (ZIndex != null ? $"z-index:{ZIndex};" : ""));
            if ((Templates?.Template ?? Templates?.ChildContent) != null) b.AddContent(8, Templates.Template ?? Templates.ChildContent);
            else
            {
                b.OpenElement(9, "div");
                b.AddAttribute(10, "class", "e-spinner-inner");
                // This ring has no animation, so it stands still, unlike Syncfusion's spinner,
                // which turns.
                b.AddAttribute(11, "style", $"width:{Size}px;height:{Size}px;border:4px solid #ccc;border-top-color:#333;border-radius:50%;");
                b.CloseElement();
            }
            if (!string.IsNullOrEmpty(Label))
            {
                b.OpenElement(12, "div");
                b.AddAttribute(13, "class", "e-spin-label");
                b.AddContent(14, Label);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
