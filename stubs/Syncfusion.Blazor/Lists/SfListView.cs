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

namespace Syncfusion.Blazor.Lists
{
    /// <summary>A list of DataSource items drawn by Template (or their Text field), under an optional header, with
    /// optional checkboxes whose checked items GetCheckedItems returns.</summary>
    public class SfListView<TValue> : ComponentBase, IListView
    {
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string HeaderTitle { get; set; }
        [Parameter] public bool ShowHeader { get; set; }
        [Parameter] public bool ShowCheckBox { get; set; }
        /// <summary>
        /// EnableVirtualization is never read, so every item is always drawn; Syncfusion's list
        /// with virtualization on draws only the items in view.
        /// </summary>
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private ListViewFieldSettings<TValue> fields;
        private ListViewTemplates<TValue> templates;
        private readonly List<TValue> checkedItems = new List<TValue>();

        void IListView.SetPart(object part)
        {
            bool first = false;
            switch (part)
            {
                case ListViewFieldSettings<TValue> f: first = fields == null; fields = f; break;
                case ListViewTemplates<TValue> t: first = templates == null; templates = t; break;
            }
            // The parts register after the list's first draw: the list is drawn again with them.
            if (first) StateHasChanged();
        }

        private string ItemText(TValue item) => Convert.ToString(fields?.Text != null ? DataUtil.GetValue(item, fields.Text) : item);

        public Task<SelectedItems<TValue>> GetCheckedItems()
        {
            var shown = (DataSource ?? Enumerable.Empty<TValue>()).ToList();
            var data = checkedItems.Where(shown.Contains).ToList();
            return Task.FromResult(new SelectedItems<TValue> { Data = data });
        }

        private void ItemClicked(TValue item)
        {
            if (ShowCheckBox && !checkedItems.Remove(item)) checkedItems.Add(item);
        }

        /// <summary>
        /// A size made only of digits gets "px", so "300" gives "width:300px;", while "50%" is kept
        /// as given.
        /// </summary>
        private static string Size(string s) => s.All(char.IsDigit) ? s + "px" : s;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IListView>>(0);
            b.AddAttribute(1, "Value", (IListView)this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-listview " + CssClass);
            b.AddAttribute(6, "style", $"{(Width != null ? "width:" + Size(Width) + ";" : "")}{(Height != null ? "height:" + Size(Height) + ";overflow:auto" : "")}");
            if (ShowHeader || templates?.HeaderTemplate != null)
            {
                b.OpenElement(7, "div");
                b.AddAttribute(8, "class", "e-list-header");
                if (templates?.HeaderTemplate != null) b.AddContent(9, templates.HeaderTemplate);
                else b.AddContent(10, HeaderTitle);
                b.CloseElement();
            }
            b.OpenElement(11, "ul");
            b.AddAttribute(12, "class", "e-list-parent e-ul");
            b.AddAttribute(14, "style", SfHelpers.PlainList);
            foreach (TValue item in DataSource ?? Enumerable.Empty<TValue>())
            {
                b.OpenRegion(13);
                b.OpenElement(0, "li");
                b.AddAttribute(1, "class", "e-list-item" + (checkedItems.Contains(item) ? " e-active" : ""));
                b.AddAttribute(2, "data-uid", fields?.Id != null ? Convert.ToString(DataUtil.GetValue(item, fields.Id)) : null);
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ItemClicked(item)));
                // An item is a positioned box: what its template places absolutely sits on the item.
                b.AddAttribute(9, "style", "position:relative");
                if (ShowCheckBox)
                {
                    b.OpenElement(4, "input");
                    b.AddAttribute(5, "type", "checkbox");
                    b.AddAttribute(6, "checked", checkedItems.Contains(item));
                    b.CloseElement();
                }
                if (templates?.Template != null) b.AddContent(7, templates.Template(item));
                else b.AddContent(8, ItemText(item));
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }
}
