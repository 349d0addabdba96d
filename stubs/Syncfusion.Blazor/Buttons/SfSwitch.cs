// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>An on/off switch bound to Checked, showing OnLabel or OffLabel.</summary>
    public class SfSwitch<TChecked> : CheckBoxBase<TChecked>
    {
        [Parameter] public string OnLabel { get; set; }
        [Parameter] public string OffLabel { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override async System.Threading.Tasks.Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) await Created.InvokeAsync(null);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", SfHelpers.Css("e-switch-wrapper", IsOn ? "e-switch-active" : null, CssClass, Disabled ? "e-disabled" : null));
            Input(b, 2, "e-switch");
            var text = IsOn ? OnLabel : OffLabel;
            if (!string.IsNullOrEmpty(text))
            {
                b.OpenElement(3, "span");
                b.AddAttribute(4, "class", "e-switch-label");
                b.AddContent(5, text);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
