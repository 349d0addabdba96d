// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>A button of a dialog's footer.</summary>
    public class DialogButton : SfBaseComponent
    {
        [Parameter] public string Content { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool IsFlat { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [Parameter] public RenderFragment ButtonTemplate { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (ButtonTemplate != null)
            {
                b.AddContent(7, ButtonTemplate);
                return;
            }
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddMultipleAttributes(2, UnmatchedAttributes);
            b.AddAttribute(3, "class", SfHelpers.Css("e-btn", IsPrimary ? "e-primary" : null, IsFlat ? "e-flat" : null, CssClass));
            b.AddAttribute(4, "disabled", Disabled);
            b.AddAttribute(5, "onclick", OnClick);
            b.AddContent(6, Content);
            b.CloseElement();
        }
    }
}
