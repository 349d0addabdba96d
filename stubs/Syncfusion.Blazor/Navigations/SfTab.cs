// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Tabs: a header bar of its TabItems' headers and the selected item's content below it.</summary>
    public class SfTab : ComponentBase
    {
        [Parameter] public string ID { get; set; }
        [Parameter] public ContentLoad LoadOn { get; set; }
        [Parameter] public OverflowMode OverflowMode { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal TabEvents Events { get; set; }
        internal List<TabItem> Items { get; } = new List<TabItem>();
        internal HashSet<TabItem> Loaded { get; } = new HashSet<TabItem>();
        private readonly List<TabItem> pendingAdded = new List<TabItem>();
        private int selected;
        private bool rendered;

        internal int Selected => selected;

        internal void AddItem(TabItem item)
        {
            if (Items.Contains(item)) return;
            Items.Add(item);
            if (rendered) pendingAdded.Add(item);
            InvokeAsync(StateHasChanged);
        }

        internal void RemoveItem(TabItem item)
        {
            if (Items.Remove(item)) InvokeAsync(StateHasChanged);
        }

        internal void ItemChanged() => InvokeAsync(StateHasChanged);

        /// <summary>Whether the item's content is drawn: always for the selected item, and for others as LoadOn says.</summary>
        internal bool ShouldRender(TabItem item) => Items.IndexOf(item) == selected || LoadOn == ContentLoad.Init || (LoadOn == ContentLoad.Demand && Loaded.Contains(item));

        public TabItem GetTabItemByIndex(int index) => index >= 0 && index < Items.Count ? Items[index] : null;

        public Task SelectAsync(int index) => Select(index, false);

        private async Task Select(int index, bool swiped)
        {
            if (index < 0 || index >= Items.Count || index == selected || Items[index].Disabled || !Items[index].Visible) return;
            var selecting = new SelectingEventArgs { SelectingIndex = index, SelectedIndex = selected, IsSwiped = swiped };
            if (Events != null) await Events.Selecting.InvokeAsync(selecting);
            if (selecting.Cancel) return;
            int previous = selected;
            selected = index;
            Loaded.Add(Items[index]);
            StateHasChanged();
            foreach (TabItem item in Items) item.Refresh();
            if (Events != null) await Events.Selected.InvokeAsync(new SelectEventArgs { SelectedIndex = index, PreviousIndex = previous, IsSwiped = swiped });
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                rendered = true;
                if (Events != null) await Events.Created.InvokeAsync(null);
            }
            if (pendingAdded.Count > 0 && Events != null)
            {
                var added = pendingAdded.ToList();
                pendingAdded.Clear();
                await Events.Adding.InvokeAsync(new AddEventArgs { AddedItems = added });
                await Events.Added.InvokeAsync(new AddEventArgs { AddedItems = added });
            }
            if (selected >= 0 && selected < Items.Count && Loaded.Add(Items[selected])) Items[selected].Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "id", ID);
            b.AddAttribute(2, "class", "e-tab");
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "e-tab-header");
            b.AddAttribute(5, "role", "tablist");
            // Any mode other than Scrollable wraps the headers onto more rows in this stub,
            // whereas Syncfusion's Popup mode moves the headers that do not fit into a drop-down
            // menu.
            b.AddAttribute(6, "style", OverflowMode == OverflowMode.Scrollable ? "display:flex;overflow-x:auto" : "display:flex;flex-wrap:wrap");
            for (int i = 0; i < Items.Count; i++)
            {
                TabItem item = Items[i];
                if (!item.Visible) continue;
                int index = i;
                b.OpenRegion(7);
                b.OpenElement(0, "button");
                b.AddAttribute(1, "type", "button");
                b.AddAttribute(2, "role", "tab");
                b.AddAttribute(3, "class", "e-toolbar-item " + (index == selected ? "e-active " : "") + (item.CssClass ?? ""));
                b.AddAttribute(4, "aria-selected", index == selected ? "true" : "false");
                b.AddAttribute(5, "disabled", item.Disabled);
                b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(index, false)));
                b.AddContent(7, item.HeaderText);
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.OpenComponent<CascadingValue<SfTab>>(8);
            b.AddAttribute(9, "Value", this);
            b.AddAttribute(10, "IsFixed", true);
            b.AddAttribute(11, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
