// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>A button that, once clicked, shows a spinner (ProgressButtonSpinSettings) until EndProgressAsync is called.</summary>
    public class SfProgressButton : SfBaseComponent
    {
        private bool busy;

        [Parameter] public string Content { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal ProgressButtonSpinSettings SpinSettings { get; set; }

        public Task EndProgressAsync()
        {
            busy = false;
            return RefreshAsync();
        }

        /// <summary>
        /// Here progress lasts until EndProgressAsync is called, while Syncfusion's
        /// SfProgressButton also ends it by itself once its Duration has elapsed.
        /// </summary>
        private void Click(MouseEventArgs e) => busy = true;

        private void Spinner(RenderTreeBuilder b, int seq)
        {
            if (!busy) return;
            b.OpenRegion(seq);
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "e-spinner");
            if (SpinSettings?.Width != null) b.AddAttribute(2, "style", $"width:{SpinSettings.Width}px;height:{SpinSettings.Width}px;display:inline-block;");
            if (SpinSettings?.SpinTemplate != null) b.AddContent(3, SpinSettings.SpinTemplate);
            b.CloseElement();
            b.CloseRegion();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            b.AddAttribute(2, "class", SfHelpers.Css("e-btn e-progress-btn", busy ? "e-progress-active" : null, CssClass));
            b.AddAttribute(3, "disabled", Disabled);
            b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            var at = SpinSettings?.Position ?? SpinPosition.Left;
            if (at == SpinPosition.Left) Spinner(b, 5);
            if (!(busy && at == SpinPosition.Center)) b.AddContent(6, Content);
            if (at == SpinPosition.Center) Spinner(b, 7);
            if (at == SpinPosition.Right) Spinner(b, 8);
            b.OpenComponent<CascadingValue<SfProgressButton>>(9);
            b.AddAttribute(10, "Value", this);
            b.AddAttribute(11, "IsFixed", true);
            b.AddAttribute(12, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
