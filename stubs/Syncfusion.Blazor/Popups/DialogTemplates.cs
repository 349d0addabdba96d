// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>The header, content and footer of a dialog, rendered in that order inside it; the content only while the dialog is visible.</summary>
    public class DialogTemplates : ComponentBase
    {
        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment Content { get; set; }
        [Parameter] public RenderFragment FooterTemplate { get; set; }
        [CascadingParameter] public SfDialog Dialog { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Padded as the library's parts are: the content starts right under a header.
            Part(b, 0, "e-dlg-header-content", "order:0;padding:18px;", Header);
            Part(b, 1, "e-dlg-content", $"order:1;overflow:auto;flex:1;position:relative;padding:{(Header != null ? "0 18px 18px" : "18px")};", Dialog == null || Dialog.IsVisible ? Content : null);
            Part(b, 2, "e-footer-content", "order:2;padding:8px;", FooterTemplate);
        }

        internal static void Part(RenderTreeBuilder b, int seq, string css, string style, RenderFragment fragment)
        {
            if (fragment == null) return;
            b.OpenRegion(seq);
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", css);
            b.AddAttribute(2, "style", style);
            b.AddContent(3, fragment);
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
