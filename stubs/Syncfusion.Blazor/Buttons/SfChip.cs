// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>A row of chips (ChipItem children); with EnableDelete each chip has a delete mark that fires ChipEvents.OnDelete with its index.</summary>
    public class SfChip : SfBaseComponent
    {
        private readonly List<ChipItem> items = new();

        [Parameter] public bool EnableDelete { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal ChipEvents Events { get; set; }

        internal void Add(ChipItem item) { if (!items.Contains(item)) { items.Add(item); StateHasChanged(); } }
        internal void Remove(ChipItem item) { if (items.Remove(item)) _ = RefreshAsync(); }

        private async System.Threading.Tasks.Task Delete(int index)
        {
            // Only OnDelete fires here and the chip stays in the list, unlike Syncfusion, which
            // removes the deleted chip itself unless the handler cancels.
            if (Events != null) await Events.OnDelete.InvokeAsync(new ChipEventArgs { Index = index, Text = items[index].Text, Value = items[index].Value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfChip>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-chip-list");
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                b.OpenElement(6, "span");
                b.AddAttribute(7, "class", "e-chip");
                b.AddContent(8, items[i].Text);
                if (EnableDelete)
                {
                    b.OpenElement(9, "span");
                    b.AddAttribute(10, "class", "e-chip-delete");
                    b.AddAttribute(11, "onclick", EventCallback.Factory.Create(this, () => Delete(index)));
                    b.AddContent(12, "×");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
