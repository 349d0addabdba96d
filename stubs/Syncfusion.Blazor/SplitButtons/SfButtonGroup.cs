// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>A row of ButtonGroupButton children; in Single mode selecting one deselects the others.</summary>
    public class SfButtonGroup : SfBaseComponent
    {
        private readonly List<ButtonGroupButton> buttons = new();

        [Parameter] public SelectionMode Mode { get; set; } = SelectionMode.Single;
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal void Add(ButtonGroupButton button) { if (!buttons.Contains(button)) buttons.Add(button); }
        internal void Remove(ButtonGroupButton button) => buttons.Remove(button);

        /// <summary>A button was selected: in Single mode the others are deselected.</summary>
        internal async Task Selected(ButtonGroupButton button)
        {
            if (Mode != SelectionMode.Single) return;
            foreach (var other in buttons.ToArray())
                if (other != button && other.Selected) await other.SetSelected(false);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            b.AddAttribute(2, "class", "e-btn-group");
            b.OpenComponent<CascadingValue<SfButtonGroup>>(3);
            b.AddAttribute(4, "Value", this);
            b.AddAttribute(5, "IsFixed", true);
            b.AddAttribute(6, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
