// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A side panel that opens (Width) and closes (DockSize when docked, else hidden); IsOpen may be set from code.</summary>
    public class SfSidebar : ComponentBase
    {
        [Parameter] public string Width { get; set; } = "auto";
        [Parameter] public string DockSize { get; set; }
        [Parameter] public bool EnableDock { get; set; }
        [Parameter] public bool EnableGestures { get; set; } = true;
        [Parameter] public bool CloseOnDocumentClick { get; set; }
        [Parameter] public int ZIndex { get; set; } = 1000;
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<EventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<bool> IsOpenChanged { get; set; }

        private bool isOpen, initialised;

        /// <summary>
        /// Whether the panel is open; setting it from code opens or closes it and raises the callbacks, which (as a bound
        /// component's) still read the value as it stood before the change.
        /// </summary>
        [Parameter]
        public bool IsOpen
        {
            get => isOpen;
            set
            {
                if (isOpen == value) return;
                if (initialised) InvokeAsync(() => Changed(value));
                else isOpen = value;
            }
        }

        protected override void OnInitialized() => initialised = true;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) await Created.InvokeAsync(null);
        }

        private async Task Changed(bool value)
        {
            if (value) await OnOpen.InvokeAsync(new EventArgs());
            await IsOpenChanged.InvokeAsync(value);
            isOpen = value;
            StateHasChanged();
        }

        private Task Close() => isOpen ? Changed(false) : Task.CompletedTask;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (isOpen && CloseOnDocumentClick)
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "e-sidebar-overlay");
                b.AddAttribute(2, "style", $"position:fixed;inset:0;z-index:{ZIndex - 1}");
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                b.CloseElement();
            }
            bool shown = isOpen || EnableDock;
            string width = isOpen ? Width : DockSize;
            b.OpenElement(4, "aside");
            b.AddAttribute(5, "class", "e-sidebar " + (isOpen ? "e-open" : "e-close"));
            b.AddAttribute(6, "style", $"position:fixed;top:0;left:0;height:100%;overflow:auto;z-index:{ZIndex};width:{width};{(shown ? "" : "display:none")}");
            b.AddContent(7, ChildContent);
            b.CloseElement();
        }
    }
}
