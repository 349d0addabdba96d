// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A menu of Items (Text, IconCss, Url, sub Items, Hidden): links (the whole entry) navigate, entries with sub-items open them.</summary>
    public class SfMenu<TValue> : ComponentBase
    {
        [Parameter] public List<TValue> Items { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public Orientation Orientation { get; set; }
        [Parameter] public bool EnableScrolling { get; set; }
        [Parameter] public bool ShowItemOnClick { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal MenuEvents<TValue> Events { get; set; }
        private readonly HashSet<object> open = new HashSet<object>();

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && Events != null) await Events.Created.InvokeAsync(null);
        }

        private static string Text(object item, string field) => DataUtil.GetValue(item, field) as string;

        private static List<TValue> SubItems(object item) => (DataUtil.GetValue(item, "Items") as IEnumerable)?.Cast<TValue>().ToList();

        private async Task ItemClicked(TValue item)
        {
            List<TValue> sub = SubItems(item);
            if (sub != null && sub.Count > 0)
            {
                if (open.Remove(item)) { StateHasChanged(); return; }
                var args = new BeforeOpenCloseMenuEventArgs<TValue> { ParentItem = item, Items = sub };
                if (Events != null) await Events.OnOpen.InvokeAsync(args);
                if (args.Cancel) return;
                open.Add(item);
                StateHasChanged();
                return;
            }
            if (Events != null) await Events.ItemSelected.InvokeAsync(new MenuEventArgs<TValue> { Item = item });
        }

        private async Task Hovered(TValue item)
        {
            // Hovering opens a sub-menu, but leaving never closes it here; Syncfusion also closes
            // a hover-opened sub-menu when the pointer moves away.
            if (ShowItemOnClick || open.Contains(item) || (SubItems(item)?.Count ?? 0) == 0) return;
            await ItemClicked(item);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfMenu<TValue>>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-menu-wrapper " + CssClass);
            b.AddAttribute(6, "style", EnableScrolling ? "overflow:auto" : null);
            RenderList(b, Items, true);
            b.CloseElement();
        }

        private void RenderList(RenderTreeBuilder b, List<TValue> items, bool top)
        {
            bool vertical = !top || Orientation == Orientation.Vertical;
            b.OpenElement(10, "ul");
            b.AddAttribute(11, "class", top ? "e-menu" : "e-menu-parent e-ul");
            b.AddAttribute(12, "role", "menu");
            b.AddAttribute(13, "style", "list-style:none;margin:0;padding:0;display:flex;flex-direction:" + (vertical ? "column" : "row"));
            foreach (TValue item in items ?? new List<TValue>())
            {
                if (DataUtil.GetValue(item, "Hidden") is bool hidden && hidden) continue;
                string url = Text(item, "Url"), icon = Text(item, "IconCss"), text = Text(item, "Text");
                b.OpenRegion(14);
                b.OpenElement(0, "li");
                b.AddAttribute(1, "class", "e-menu-item" + (open.Contains(item) ? " e-selected" : ""));
                b.AddAttribute(2, "role", "menuitem");
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ItemClicked(item)));
                b.AddEventStopPropagationAttribute(4, "onclick", true);
                b.AddAttribute(5, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, () => Hovered(item)));
                b.OpenElement(6, string.IsNullOrEmpty(url) ? "span" : "a");
                if (!string.IsNullOrEmpty(url)) { b.AddAttribute(7, "href", url); b.AddAttribute(11, "style", "display:block"); }
                if (!string.IsNullOrEmpty(icon))
                {
                    b.OpenElement(8, "span");
                    b.AddAttribute(9, "class", "e-menu-icon " + icon);
                    b.CloseElement();
                }
                b.AddContent(10, text);
                b.CloseElement();
                // Sub-items are drawn inline as a nested list inside the entry, so they push the
                // content below down; Syncfusion shows them in a floating popup.
                if (open.Contains(item)) RenderList(b, SubItems(item), false);
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
        }
    }
}
