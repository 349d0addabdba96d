// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>A list of DataSource items (drawn by ItemTemplate or their Text field) that can be selected, filtered and
    /// reordered by dragging; ValueChange reports the selected items' values.</summary>
    public class SfListBox<TValue, TItem> : ComponentBase, IListBox
    {
        [Parameter] public string ID { get; set; }
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public bool AllowDragAndDrop { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public string FilterBarPlaceholder { get; set; }
        [Parameter] public FilterType FilterType { get; set; }
        [Parameter] public SortOrder SortOrder { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private ListBoxFieldSettings fields;
        private ListBoxTemplates<TItem> templates;
        private ListBoxEvents<TValue, TItem> events;
        private List<TItem> items = new List<TItem>();
        private readonly List<TItem> selected = new List<TItem>();
        private IEnumerable<TItem> boundSource;
        private string filterText;
        private readonly List<TItem> removed = new List<TItem>();
        private TValue value;
        private int dragIndex = -1;
        private bool created, itemsChanged;

        void IListBox.SetFields(ListBoxFieldSettings f)
        {
            string state = f.Text + "|" + f.Value + "|" + f.GroupBy;
            if (ReferenceEquals(fields, f) && state == fieldsState) return;
            fields = f;
            fieldsState = state;
            itemsChanged = true;
            // The field settings register after the list's first draw: the list is drawn again with them.
            StateHasChanged();
        }

        private string fieldsState;

        void IListBox.SetPart(object part)
        {
            if (part is ListBoxTemplates<TItem> t) templates = t;
            else if (part is ListBoxEvents<TValue, TItem> e) events = e;
        }

        protected override void OnParametersSet()
        {
            if (!ReferenceEquals(boundSource, DataSource))
            {
                boundSource = DataSource;
                items = new List<TItem>();
                removed.Clear();
            }
            Reconcile();
        }

        /// <summary>Keeps the shown order while following the source: new source items are added (sorted as SortOrder
        /// says), items gone from it or removed by RemoveItemAsync are dropped.</summary>
        private void Reconcile()
        {
            var source = (DataSource ?? Enumerable.Empty<TItem>()).Where(i => !removed.Contains(i)).ToList();
            int before = items.Count;
            items.RemoveAll(i => !source.Contains(i));
            var added = source.Where(i => !items.Contains(i)).ToList();
            // Only items new to the list are sorted, and they are appended after the existing
            // ones, so the whole list is not kept in SortOrder as it is in Syncfusion's list box.
            if (SortOrder != SortOrder.None)
            {
                added = added.OrderBy(ItemText, StringComparer.CurrentCultureIgnoreCase).ToList();
                if (SortOrder == SortOrder.Descending) added.Reverse();
            }
            items.AddRange(added);
            selected.RemoveAll(i => !items.Contains(i));
            if (added.Count > 0 || items.Count != before) itemsChanged = true;
        }

        private string ItemText(TItem item) => item is string s ? s : Convert.ToString(fields?.Text != null ? DataUtil.GetValue(item, fields.Text) : item);

        private object ItemValue(TItem item) => item is string s ? s : fields?.Value != null ? DataUtil.GetValue(item, fields.Value) : ItemText(item);

        /// <summary>The list's items in their current order (after any drag and drop).</summary>
        public IEnumerable<TItem> GetDataList() => items.ToList();

        public Task RemoveItemAsync(IEnumerable<TItem> toRemove)
        {
            foreach (TItem item in toRemove.ToList())
            {
                items.Remove(item);
                selected.Remove(item);
                removed.Add(item);
            }
            itemsChanged = true;
            return InvokeAsync(StateHasChanged);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (events == null) return;
            if (!created) { created = true; await events.Created.InvokeAsync(null); }
            if (itemsChanged)
            {
                itemsChanged = false;
                foreach (TItem item in items) await events.OnItemRender.InvokeAsync(new BeforeItemRenderEventArgs<TItem> { Item = item });
            }
        }

        private TValue BuildValue()
        {
            var values = selected.Select(ItemValue).ToList();
            Type t = typeof(TValue);
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                Array arr = Array.CreateInstance(e, values.Count);
                for (int i = 0; i < values.Count; i++) arr.SetValue(DataUtil.ConvertTo(values[i], e), i);
                return (TValue)(object)arr;
            }
            return values.Count == 0 ? default : (TValue)DataUtil.ConvertTo(values[0], t);
        }

        private async Task ItemClicked(TItem item, bool ctrl)
        {
            if (selected.Contains(item)) selected.Remove(item);
            else
            {
                if (!ctrl) selected.Clear();
                selected.Add(item);
            }
            value = BuildValue();
            if (events != null) await events.ValueChange.InvokeAsync(new ListBoxChangeEventArgs<TValue, TItem> { Value = value, Items = selected.ToList() });
        }

        private async Task Dropped(int target)
        {
            if (dragIndex < 0 || dragIndex >= items.Count || target < 0) return;
            TItem moved = items[dragIndex];
            items.RemoveAt(dragIndex);
            items.Insert(Math.Min(target, items.Count), moved);
            dragIndex = -1;
            StateHasChanged();
            if (events != null) await events.Dropped.InvokeAsync(new DropEventArgs<TItem> { Items = new List<TItem> { moved } });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            Reconcile();
            b.OpenComponent<CascadingValue<IListBox>>(0);
            b.AddAttribute(1, "Value", (IListBox)this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "id", ID);
            b.AddAttribute(6, "class", "e-listbox-container " + CssClass);
            b.AddAttribute(7, "style", Height != null ? $"height:{Height};overflow:auto" : null);
            if (AllowFiltering)
            {
                b.OpenElement(8, "input");
                b.AddAttribute(9, "class", "e-filter-parent");
                b.AddAttribute(10, "placeholder", FilterBarPlaceholder);
                b.AddAttribute(11, "value", filterText);
                b.AddAttribute(12, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => filterText = e.Value as string));
                b.CloseElement();
            }
            var shown = items.Where(i => string.IsNullOrEmpty(filterText) || DataUtil.Compare(ItemText(i), FilterType.ToString().ToLowerInvariant(), filterText, true, false)).ToList();
            if (shown.Count == 0 && templates?.NoRecordsTemplate != null) b.AddContent(13, templates.NoRecordsTemplate);
            b.OpenElement(14, "ul");
            b.AddAttribute(15, "class", "e-list-parent e-ul");
            b.AddAttribute(16, "role", "listbox");
            b.AddAttribute(18, "style", SfHelpers.PlainList);
            foreach (TItem item in shown)
            {
                int index = items.IndexOf(item);
                b.OpenRegion(17);
                b.OpenElement(0, "li");
                b.AddAttribute(1, "class", "e-list-item" + (selected.Contains(item) ? " e-selected" : ""));
                b.AddAttribute(2, "role", "option");
                b.AddAttribute(3, "aria-selected", selected.Contains(item) ? "true" : "false");
                b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => ItemClicked(item, e.CtrlKey || e.MetaKey)));
                if (AllowDragAndDrop)
                {
                    b.AddAttribute(5, "draggable", "true");
                    b.AddAttribute(6, "ondragstart", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => dragIndex = index));
                    b.AddAttribute(7, "ondrop", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => Dropped(index)));
                    b.AddEventPreventDefaultAttribute(8, "ondragover", true);
                }
                if (templates?.ItemTemplate != null) b.AddContent(9, templates.ItemTemplate(item));
                else b.AddContent(10, ItemText(item));
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }
}
