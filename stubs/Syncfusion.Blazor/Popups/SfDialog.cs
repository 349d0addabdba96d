// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>
    /// A dialog box whose header, content and footer come from DialogTemplates / DialogButtons. It shows while Visible
    /// (bound through VisibleChanged) or after ShowAsync, hides after HideAsync or its close icon, and fires DialogEvents.
    /// Its content (DialogTemplates.Content) is rendered only while it is visible, so a hidden dialog's children don't load.
    /// A shown dialog is drawn over the whole window, above the page and above the dialogs shown before it, dark with
    /// light text (as the app's own dark panes and white headings inside dialogs expect); one taller than the window scrolls.
    /// </summary>
    public class SfDialog : SfBaseComponent
    {
        private bool visible;
        private bool? lastVisibleParameter;
        private bool created;
        private bool pendingOpened, pendingClosed;
        private double zIndex;

        // The dialogs shown now, each drawn above those shown before it in the same session (the same services).
        private static readonly List<SfDialog> shown = new();

        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public double ZIndex { get; set; } = 1000;
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        [Parameter] public bool AllowDragging { get; set; }
        [Parameter] public bool EnableResize { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Target { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal DialogEvents Events { get; set; }
        internal DialogPositionData PositionData { get; set; }
        internal DialogAnimationSettings Animation { get; set; }
        internal bool FullScreen { get; private set; }
        internal bool IsVisible => visible;

        internal void Changed() => _ = RefreshAsync();

        protected override void OnParametersSet()
        {
            // Only a new value of the Visible parameter moves the dialog; ShowAsync/HideAsync move it otherwise.
            if (lastVisibleParameter != Visible)
            {
                bool was = visible;
                lastVisibleParameter = Visible;
                visible = Visible;
                Stack();
                // Opened / Closed fire once the dialog has rendered in its new state.
                pendingOpened |= !was && visible;
                pendingClosed |= was && !visible;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && !created)
            {
                created = true;
                if (Events != null) await Events.Created.InvokeAsync(null);
            }
            if (pendingOpened)
            {
                pendingOpened = false;
                // The library raises Opened from the browser: a handler that fails there is reported in the browser's
                // console, and the circuit goes on.
                try { if (Events != null) await Events.Opened.InvokeAsync(new OpenEventArgs()); }
                catch (Exception e) { await JS.InvokeVoidAsync("console.error", e.ToString()); }
            }
            if (pendingClosed)
            {
                pendingClosed = false;
                if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs());
            }
        }

        /// <summary>Opens the dialog (full screen when asked); Opened fires once its content has rendered.</summary>
        public async Task ShowAsync(bool? isFullScreen = null)
        {
            FullScreen = isFullScreen == true;
            if (visible) return;
            visible = Visible = true;
            pendingOpened = true;
            Stack();
            await InvokeAsync(StateHasChanged);
            await VisibleChanged.InvokeAsync(true);
        }

        /// <summary>Closes the dialog unless an OnClose handler cancels, then fires Closed.</summary>
        public Task HideAsync() => Close(false);

        private async Task Close(bool interacted)
        {
            if (!visible) return;
            var before = new BeforeCloseEventArgs { IsInteracted = interacted };
            if (Events != null) await Events.OnClose.InvokeAsync(before);
            if (before.Cancel) return;
            visible = Visible = false;
            Stack();
            await RefreshAsync();
            await VisibleChanged.InvokeAsync(false);
            if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs { IsInteracted = interacted });
        }

        private async Task OverlayClick(MouseEventArgs e)
        {
            if (Events != null) await Events.OnOverlayClick.InvokeAsync(e);
        }

        /// <summary>
        /// Puts a dialog that has become visible above the dialogs shown now: its ZIndex, at least the default 1000 that
        /// lies above the page, and above every dialog shown before it; a hidden one leaves the stack. A modal one shown over
        /// another dialog (the library lifts it to the page body) lies above all drawn inside that dialog (its spinners'
        /// overlays reach 999999).
        /// </summary>
        private void Stack()
        {
            lock (shown)
            {
                shown.Remove(this);
                if (!visible) return;
                var over = shown.Where(d => d.Services == Services).Select(d => d.zIndex + 2).ToList();
                zIndex = over.Append(Math.Max(ZIndex, IsModal && over.Count > 0 ? 1000000 : 1000)).Max();
                shown.Add(this);
            }
        }

        public override void Dispose()
        {
            lock (shown) shown.Remove(this);
            base.Dispose();
        }

        // The window-wide layer that holds the overlay and the dialog, placed as PositionData says.
        private string LayerStyle()
        {
            if (!visible) return "display:none;";
            string x = PositionData?.X ?? "center", y = PositionData?.Y ?? "center";
            string across = x switch { "left" => "flex-start", "right" => "flex-end", _ => "center" };
            string down = y switch { "top" => "flex-start", "bottom" => "flex-end", _ => "center" };
            return $"position:fixed;inset:0;z-index:{zIndex.ToString(CultureInfo.InvariantCulture)};display:flex;justify-content:{across};align-items:{down};overflow:auto;pointer-events:none;";
        }

        private string Style()
        {
            // Height's default (auto) is not written, so that a CssClass may size the dialog.
            string size = FullScreen ? "width:100%;height:100%;" : $"width:{Width};{(Height == "auto" ? "" : $"height:{Height};")}max-height:100%;max-width:100%;";
            return $"position:relative;{size}display:flex;flex-direction:column;background:#424242;color:#fff;pointer-events:auto;"
                + (Animation != null && visible && !AnimationsOff ? $"animation-duration:{Animation.Duration}ms;" : "");
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-dlg-container");
            b.AddAttribute(2, "style", LayerStyle());
            if (visible && IsModal)
            {
                b.OpenElement(3, "div");
                b.AddAttribute(4, "class", "e-dlg-overlay");
                b.AddAttribute(5, "style", "position:absolute;inset:0;background:rgba(0,0,0,.3);pointer-events:auto;");
                b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OverlayClick));
                b.CloseElement();
            }
            b.OpenElement(7, "div");
            b.AddMultipleAttributes(8, UnmatchedAttributes);
            b.AddAttribute(9, "class", SfHelpers.Css("e-dialog e-popup", visible ? "e-popup-open" : "e-popup-close",
                Animation != null && !AnimationsOff ? "e-dlg-" + Animation.Effect.ToString().ToLowerInvariant() : null, CssClass));
            b.AddAttribute(10, "role", "dialog");
            b.AddAttribute(11, "style", Style());
            if (ShowCloseIcon)
            {
                b.OpenElement(12, "button");
                b.AddAttribute(13, "type", "button");
                b.AddAttribute(14, "class", "e-dlg-closeicon-btn");
                b.AddAttribute(15, "style", "position:absolute;right:8px;top:8px;z-index:1;");
                b.AddAttribute(16, "aria-label", "Close");
                b.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, () => Close(true)));
                b.AddContent(18, "×");
                b.CloseElement();
            }
            // DialogTemplates and DialogButtons render the header, content and footer where they stand.
            b.OpenComponent<CascadingValue<SfDialog>>(19);
            b.AddAttribute(20, "Value", this);
            b.AddAttribute(21, "IsFixed", true);
            b.AddAttribute(22, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }
    }
}
