// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Stacked items whose headers open and close their contents (one at a time with ExpandMode Single), as wide as their parent.</summary>
    public class SfAccordion : SfBaseComponent
    {
        [Parameter] public ExpandMode ExpandMode { get; set; }
        [Parameter] public bool LoadOnDemand { get; set; } = true;
        [Parameter] public IEnumerable DataSource { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal AccordionEvents Events { get; set; }
        internal List<AccordionItem> Items { get; } = new List<AccordionItem>();

        internal void AddItem(AccordionItem item)
        {
            if (Items.Contains(item)) return;
            Items.Add(item);
        }

        internal void RemoveItem(AccordionItem item) => Items.Remove(item);

        /// <summary>Opens or closes an item, asking the events first; in Single mode opening one closes the others.</summary>
        internal async Task Toggle(AccordionItem item)
        {
            int index = Items.IndexOf(item);
            // Syncfusion also raises cancelable Expanding and Collapsing events before the change;
            // this stub raises only Expanded and Collapsed, and only after it.
            if (item.IsExpanded)
            {
                item.SetExpanded(false);
                if (Events != null) await Events.Collapsed.InvokeAsync(new CollapsedEventArgs { Item = item, Index = index });
                return;
            }
            if (ExpandMode == ExpandMode.Single)
                foreach (AccordionItem other in Items.Where(i => i != item && i.IsExpanded).ToList())
                {
                    other.SetExpanded(false);
                    if (Events != null) await Events.Collapsed.InvokeAsync(new CollapsedEventArgs { Item = other, Index = Items.IndexOf(other) });
                }
            item.SetExpanded(true);
            if (Events != null) await Events.Expanded.InvokeAsync(new ExpandedEventArgs { Item = item, Index = index });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            b.AddAttribute(2, "class", "e-accordion");
            b.AddAttribute(3, "style", "width:100%");
            b.OpenComponent<CascadingValue<SfAccordion>>(4);
            b.AddAttribute(5, "Value", this);
            b.AddAttribute(6, "IsFixed", true);
            b.AddAttribute(7, "ChildContent", ChildContent);
            b.CloseComponent();
            // Bound entries become plain header text that cannot be opened, while Syncfusion
            // builds full expandable items from DataSource.
            if (ChildContent == null && DataSource != null)
            {
                foreach (object entry in DataSource)
                {
                    b.OpenElement(8, "div");
                    b.AddAttribute(9, "class", "e-acrdn-item");
                    b.AddContent(10, System.Convert.ToString(Syncfusion.Blazor.Data.DataUtil.GetValue(entry, "Header") ?? entry));
                    b.CloseElement();
                }
            }
            b.CloseElement();
        }
    }
}
