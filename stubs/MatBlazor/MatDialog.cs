// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MatBlazor
{
    /// <summary>A modal box that shows its content while IsOpen; a click on the backdrop closes it (IsOpenChanged).</summary>
    public class MatDialog : ComponentBase
    {
        [Parameter] public bool IsOpen { get; set; }
        [Parameter] public EventCallback<bool> IsOpenChanged { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private async Task Close()
        {
            IsOpen = false;
            await IsOpenChanged.InvokeAsync(false);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!IsOpen) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mat-dialog-scrim");
            builder.AddAttribute(2, "style", "position:fixed;inset:0;background:rgba(0,0,0,.32);z-index:1000;");
            // In this stub a click on the backdrop always closes the dialog, unlike MatBlazor's
            // MatDialog, whose CanBeClosed parameter can keep it open.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "mat-dialog");
            builder.AddAttribute(6, "role", "dialog");
            builder.AddAttribute(7, "style", "position:fixed;top:50%;left:50%;transform:translate(-50%,-50%);background:#fff;z-index:1001;");
            builder.AddContent(8, ChildContent);
            builder.CloseElement();
        }
    }
}
