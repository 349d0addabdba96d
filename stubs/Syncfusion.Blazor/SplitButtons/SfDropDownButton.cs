// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>
    /// A button that opens a pop-up with its Items (picking one fires ItemSelected) or its PopupContent. Clicking the
    /// button or Toggle() opens and closes it; OnOpen/OnClose may cancel. The pop-up opens over the page (in its top
    /// layer, so no parent clips or covers it), below its button and flipped to stay within the window; a click
    /// outside it, Escape or another drop-down button's pop-up opening closes it.
    /// </summary>
    public class SfDropDownButton : SfBaseComponent
    {
        private static int count;
        private readonly string key = "sf-ddb-" + Interlocked.Increment(ref count);
        private bool open, shown;
        private bool created;

        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public string Content { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool EnableRtl { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public SplitButtonIconPosition IconPosition { get; set; } = SplitButtonIconPosition.Left;
        [Parameter] public List<DropDownMenuItem> Items { get; set; }
        [Parameter] public RenderFragment PopupContent { get; set; }
        [Parameter] public string Target { get; set; }
        [Parameter] public string TooltipText { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal DropDownButtonEvents Events { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            bool opened = open && !shown;
            shown = open;
            if (opened)
            {
                // A newly drawn pop-up is shown in the page's top layer.
                await SfHelpers.ShowPopover(JS, key);
            }
            if (!firstRender || created) return;
            created = true;
            if (Events != null) await Events.Created.InvokeAsync(null);
        }

        /// <summary>
        /// The browser hid the pop-up (a click outside it, Escape, another pop-up opening): the button closes too. When
        /// OnClose cancels, the pop-up is shown again, unless another pop-up now holds the page's top layer (where one
        /// shows at a time): then the button shuts, and its next click opens it again.
        /// </summary>
        private async Task Toggled()
        {
            if (!open) return;
            bool showing = await SfHelpers.Matches(JS, key, ":popover-open") != false;
            if (open && !showing) await Toggle();
            if (!open || showing) return;
            if (!await JS.InvokeAsync<bool>("document.documentElement.matches", ":has(:popover-open)")) await SfHelpers.ShowPopover(JS, key);
            else { open = false; await RefreshAsync(); }
        }

        /// <summary>Opens the pop-up if shut, shuts it if open.</summary>
        public async Task Toggle()
        {
            var args = new BeforeOpenCloseMenuEventArgs();
            if (Events != null) await (open ? Events.OnClose : Events.OnOpen).InvokeAsync(args);
            if (args.Cancel) return;
            open = !open;
            await RefreshAsync();
        }

        private async Task Select(DropDownMenuItem item)
        {
            if (Events != null) await Events.ItemSelected.InvokeAsync(new MenuEventArgs { Item = item });
            if (open) await Toggle();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfDropDownButton>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "span");
            b.AddAttribute(5, "class", "e-dropdown-btn-wrapper");
            b.AddAttribute(6, "style", $"position:relative;display:inline-block;anchor-name:--{key};");
            b.OpenElement(7, "button");
            b.AddAttribute(8, "type", "button");
            b.AddMultipleAttributes(9, UnmatchedAttributes);
            if (ID != null) b.AddAttribute(10, "id", ID);
            b.AddAttribute(11, "class", SfHelpers.Css("e-btn e-dropdown-btn", open ? "e-active" : null, CssClass));
            if (TooltipText != null) b.AddAttribute(12, "title", TooltipText);
            if (EnableRtl) b.AddAttribute(13, "dir", "rtl");
            b.AddAttribute(14, "disabled", Disabled);
            b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
            if (IconCss != null)
            {
                b.OpenElement(16, "span");
                b.AddAttribute(17, "class", SfHelpers.Css("e-btn-icon", IconCss, "e-icon-" + IconPosition.ToString().ToLowerInvariant()));
                b.CloseElement();
            }
            b.AddContent(18, Content);
            b.OpenElement(19, "span");
            b.AddAttribute(20, "class", "e-caret");
            b.CloseElement();
            b.CloseElement();
            if (open)
            {
                b.OpenElement(21, "div");
                b.AddAttribute(22, "class", "e-dropdown-popup e-popup-open");
                b.AddAttribute(33, "id", key);
                b.AddAttribute(34, "popover", "auto");
                b.AddAttribute(35, "ontoggle", EventCallback.Factory.Create(this, Toggled));
                b.AddAttribute(23, "style", $"position-anchor:--{key};position-area:bottom span-right;position-try-fallbacks:flip-inline,flip-block,flip-block flip-inline;"
                    + "inset:auto;margin:0;border:1px solid #ccc;" + SfHelpers.Light);
                if (PopupContent != null) b.AddContent(24, PopupContent);
                else if (Items != null)
                {
                    b.OpenElement(25, "ul");
                    b.AddAttribute(36, "style", SfHelpers.PlainList);
                    foreach (var item in Items)
                    {
                        b.OpenElement(26, "li");
                        b.AddAttribute(27, "class", "e-item");
                        if (item.Id != null) b.AddAttribute(28, "id", item.Id);
                        b.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(item)));
                        if (item.IconCss != null)
                        {
                            b.OpenElement(30, "span");
                            b.AddAttribute(31, "class", SfHelpers.Css("e-menu-icon", item.IconCss));
                            b.CloseElement();
                        }
                        b.AddContent(32, item.Text);
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
