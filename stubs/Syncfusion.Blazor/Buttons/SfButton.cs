// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>A &lt;button&gt; with text or child content, an optional icon, primary/toggle styling and a click callback.</summary>
    public class SfButton : SfBaseComponent
    {
        private ElementReference element;

        [Parameter] public string Content { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public IconPosition IconPosition { get; set; } = IconPosition.Left;
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool IsToggle { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public System.Collections.Generic.Dictionary<string, object> HtmlAttributes { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        /// <summary>On for a toggle button after an odd number of clicks.</summary>
        public bool IsActive { get; private set; }

        protected virtual string BaseCss => "e-btn";

        public ValueTask FocusAsync() => element.FocusAsync();

        protected virtual async Task HandleClick(MouseEventArgs args)
        {
            if (Disabled) return;
            if (IsToggle) IsActive = !IsActive;
            await OnClick.InvokeAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddMultipleAttributes(2, HtmlAttributes);
            b.AddMultipleAttributes(3, SfHelpers.Splat(UnmatchedAttributes, "onclick", "class", "style"));
            if (ID != null) b.AddAttribute(4, "id", ID);
            b.AddAttribute(5, "class", SfHelpers.Css(BaseCss, IsPrimary ? "e-primary" : null, IsActive ? "e-active" : null, CssClass, SfHelpers.ClassOf(UnmatchedAttributes)));
            b.AddAttribute(6, "disabled", Disabled);
            b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            // The browser's dark button colours (light text on dark grey, for the app's dark pages) under any colours
            // the caller's classes or style set: its light grey default lay under the app's white text (.e-outlines).
            b.AddAttribute(13, "style", "color-scheme:dark;" + SfHelpers.StyleOf(UnmatchedAttributes));
            b.AddElementReferenceCapture(8, r => element = r);
            bool iconFirst = IconPosition == IconPosition.Left || IconPosition == IconPosition.Top;
            if (IconCss != null && iconFirst) Icon(b, 9);
            if (Content != null) b.AddContent(10, Content);
            b.AddContent(11, ChildContent);
            if (IconCss != null && !iconFirst) Icon(b, 12);
            b.CloseElement();
        }

        private void Icon(RenderTreeBuilder b, int seq)
        {
            b.OpenRegion(seq);
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", SfHelpers.Css("e-btn-icon", IconCss, "e-icon-" + IconPosition.ToString().ToLowerInvariant()));
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
