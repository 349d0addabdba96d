// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>A button of a button group, bound to Selected.</summary>
    public class ButtonGroupButton : SfBaseComponent
    {
        [CascadingParameter] private SfButtonGroup Group { get; set; }
        [Parameter] public bool Selected { get; set; }
        [Parameter] public EventCallback<bool> SelectedChanged { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized() => Group?.Add(this);

        public override void Dispose()
        {
            Group?.Remove(this);
            base.Dispose();
        }

        internal async Task SetSelected(bool value)
        {
            Selected = value;
            await SelectedChanged.InvokeAsync(value);
            // As with radio inputs, a single-selection group reports the change on the newly selected button only.
            if (value || Group?.Mode != SelectionMode.Single)
                await SfHelpers.InvokeCaptured(UnmatchedAttributes, "onchange", new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
            await RefreshAsync();
        }

        private async Task Click(MouseEventArgs e)
        {
            bool value = Group?.Mode == SelectionMode.Single ? true : !Selected;
            if (value == Selected) return;
            await SetSelected(value);
            if (value && Group != null) await Group.Selected(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddMultipleAttributes(2, SfHelpers.Splat(UnmatchedAttributes, "onchange"));
            b.AddAttribute(3, "class", SfHelpers.Css("e-btn", Selected ? "e-active" : null));
            b.AddAttribute(4, "aria-pressed", Selected ? "true" : "false");
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            b.AddContent(6, ChildContent);
            b.CloseElement();
        }
    }
}
