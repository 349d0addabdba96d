// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>
    /// A dialog box whose header, content and footer come from DialogTemplates / DialogButtons. It shows while Visible
    /// (bound through VisibleChanged) or after ShowAsync, hides after HideAsync or its close icon, and fires DialogEvents.
    /// Its content (DialogTemplates.Content) is rendered only while it is visible, so a hidden dialog's children don't load.
    /// </summary>
    public class SfDialog : SfBaseComponent
    {
        private bool visible;
        private bool? lastVisibleParameter;
        private bool created;
        private bool pendingOpened, pendingClosed;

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
                if (Events != null) await Events.Opened.InvokeAsync(new OpenEventArgs());
            }
            if (pendingClosed)
            {
                pendingClosed = false;
                if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs());
            }
        }

        /// <summary>Opens the dialog (full screen when asked) and fires Opened.</summary>
        public async Task ShowAsync(bool? isFullScreen = null)
        {
            FullScreen = isFullScreen == true;
            if (visible) return;
            visible = Visible = true;
            await InvokeAsync(StateHasChanged);
            await VisibleChanged.InvokeAsync(true);
            if (Events != null) await Events.Opened.InvokeAsync(new OpenEventArgs());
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
            await RefreshAsync();
            await VisibleChanged.InvokeAsync(false);
            if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs { IsInteracted = interacted });
        }

        private async Task OverlayClick(MouseEventArgs e)
        {
            if (Events != null) await Events.OnOverlayClick.InvokeAsync(e);
        }

        private string Style()
        {
            string x = PositionData?.X ?? "center", y = PositionData?.Y ?? "center";
            string left = x switch { "left" => "left:0;", "right" => "right:0;", _ => "left:50%;" };
            string top = y switch { "top" => "top:0;", "bottom" => "bottom:0;", _ => "top:50%;" };
            string shift = $"transform:translate({(x is "left" or "right" ? "0" : "-50%")},{(y is "top" or "bottom" ? "0" : "-50%")});";
            string size = FullScreen ? "width:100%;height:100%;left:0;top:0;transform:none;" : $"width:{Width};height:{Height};max-height:100%;";
            return $"position:fixed;{left}{top}{shift}{size}z-index:{ZIndex};display:{(visible ? "flex" : "none")};flex-direction:column;background:#fff;"
                + (Animation != null && visible && !AnimationsOff ? $"animation-duration:{Animation.Duration}ms;" : "");
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (visible && IsModal)
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "e-dlg-overlay");
                b.AddAttribute(2, "style", $"position:fixed;inset:0;z-index:{ZIndex - 1};background:rgba(0,0,0,.3);");
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OverlayClick));
                b.CloseElement();
            }
            b.OpenElement(4, "div");
            b.AddMultipleAttributes(5, UnmatchedAttributes);
            b.AddAttribute(6, "class", SfHelpers.Css("e-dialog e-popup", visible ? "e-popup-open" : "e-popup-close",
                Animation != null && !AnimationsOff ? "e-dlg-" + Animation.Effect.ToString().ToLowerInvariant() : null, CssClass));
            b.AddAttribute(7, "role", "dialog");
            b.AddAttribute(8, "style", Style());
            if (ShowCloseIcon)
            {
                b.OpenElement(9, "button");
                b.AddAttribute(10, "type", "button");
                b.AddAttribute(11, "class", "e-dlg-closeicon-btn");
                b.AddAttribute(12, "style", "position:absolute;right:8px;top:8px;z-index:1;");
                b.AddAttribute(13, "aria-label", "Close");
                b.AddAttribute(14, "onclick", EventCallback.Factory.Create(this, () => Close(true)));
                b.AddContent(15, "×");
                b.CloseElement();
            }
            // DialogTemplates and DialogButtons render the header, content and footer where they stand.
            b.OpenComponent<CascadingValue<SfDialog>>(16);
            b.AddAttribute(17, "Value", this);
            b.AddAttribute(18, "IsFixed", true);
            b.AddAttribute(19, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
