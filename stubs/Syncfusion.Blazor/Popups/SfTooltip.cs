// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>
    /// Wraps its child content and shows Content (or TooltipTemplates.Content) in a pop-up when the content is
    /// hovered, clicked or focused (OpensOn), or when OpenAsync is called; it closes on leaving (after CloseDelay)
    /// unless IsSticky, or on CloseAsync. OnOpen can cancel the opening. A tip with no content shows nothing; one that isn't sticky lets the pointer through.
    /// </summary>
    public class SfTooltip : SfBaseComponent
    {
        private bool open;
        private CancellationTokenSource closing;
        private readonly string key = "sf-tip-" + System.Guid.NewGuid().ToString("N");

        [Parameter] public string ID { get; set; }
        [Parameter] public string Target { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Width { get; set; } = "auto";
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public bool IsSticky { get; set; }
        [Parameter] public bool MouseTrail { get; set; }
        [Parameter] public double OffsetY { get; set; }
        [Parameter] public string OpensOn { get; set; } = "Auto";
        [Parameter] public Position Position { get; set; } = Position.TopCenter;
        [Parameter] public bool WindowCollision { get; set; }
        [Parameter] public double CloseDelay { get; set; }
        [Parameter] public string Container { get; set; }
        [Parameter] public AnimationModel Animation { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> OnRender { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> OnCollision { get; set; }

        internal TooltipTemplates Templates { get; set; }
        internal void Changed() => _ = RefreshAsync();

        private bool Opens(string how) => OpensOn == null || OpensOn == "Auto" ? how is "Hover" or "Focus" : OpensOn.Contains(how);

        /// <summary>Opens the tooltip (the element argument is the content it wraps).</summary>
        public async Task OpenAsync(ElementReference? element = null, TooltipAnimationSettings animation = null)
        {
            closing?.Cancel();
            if (open) return;
            var args = new TooltipEventArgs { Type = "open" };
            await OnRender.InvokeAsync(args);
            await OnOpen.InvokeAsync(args);
            if (args.Cancel) return;
            open = true;
            await RefreshAsync();
            await Opened.InvokeAsync(new TooltipEventArgs { Type = "opened" });
        }

        /// <summary>Closes the tooltip.</summary>
        public async Task CloseAsync(TooltipAnimationSettings animation = null)
        {
            closing?.Cancel();
            if (!open) return;
            open = false;
            await RefreshAsync();
        }

        /// <summary>Re-renders the tooltip with its current content.</summary>
        public Task RefreshAsync() => base.RefreshAsync();

        /// <summary>The tip stands by its content through CSS anchoring, so placing it again is a re-render.</summary>
        public Task RefreshPositionAsync() => base.RefreshAsync();

        private async Task Leave()
        {
            if (IsSticky || !open) return;
            closing?.Cancel();
            closing = new CancellationTokenSource();
            var token = closing.Token;
            try { if (CloseDelay > 0) await Task.Delay((int)CloseDelay, token); } catch (TaskCanceledException) { return; }
            if (!token.IsCancellationRequested) await CloseAsync();
        }

        public override void Dispose()
        {
            closing?.Cancel();
            base.Dispose();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            if (ID != null) b.AddAttribute(2, "id", ID);
            b.AddAttribute(3, "class", "e-tooltip");
            // The wrapper leaves what it wraps laid out as it is: it only names itself as the anchor the tip is placed from.
            b.AddAttribute(4, "style", $"anchor-name:--{key};");
            if (Opens("Hover"))
            {
                b.AddAttribute(5, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenAsync()));
                b.AddAttribute(6, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, Leave));
            }
            if (Opens("Click")) b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => open ? CloseAsync() : OpenAsync()));
            if (Opens("Focus"))
            {
                b.AddAttribute(8, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, () => OpenAsync()));
                b.AddAttribute(9, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, Leave));
            }
            b.OpenComponent<CascadingValue<SfTooltip>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            if (open && (Templates?.Content != null || !string.IsNullOrEmpty(Content)))
            {
                bool below = Position == Position.BottomCenter;
                b.OpenElement(14, "div");
                b.AddAttribute(15, "role", "tooltip");
                b.AddAttribute(16, "class", SfHelpers.Css("e-tooltip-wrap e-popup-open", CssClass));
                // Fixed and anchored to the wrapper, so that no ancestor's overflow cuts the tip; it flips or shifts to stay in the window.
                b.AddAttribute(17, "style", $"position:fixed;position-anchor:--{key};position-try-fallbacks:flip-block;z-index:1000;width:{Width};height:{Height};background:#616161;color:#fff;padding:4px 8px;border-radius:4px;"
                    + (IsSticky ? "" : "pointer-events:none;")
                    + $"position-area:{(below ? "bottom" : "top")}{(Position == Position.TopLeft ? " span-right" : "")};"
                    + (below ? $"margin-top:{OffsetY}px;" : $"margin-bottom:{-OffsetY}px;"));
                if (IsSticky)
                {
                    b.OpenElement(18, "span");
                    b.AddAttribute(19, "class", "e-tooltip-close");
                    b.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseAsync()));
                    b.AddContent(21, "×");
                    b.CloseElement();
                }
                b.OpenElement(22, "div");
                b.AddAttribute(23, "class", "e-tip-content");
                if (Templates?.Content != null) b.AddContent(24, Templates.Content);
                else b.AddContent(25, Content);
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
