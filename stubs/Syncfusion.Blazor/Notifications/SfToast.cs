// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>
    /// Pop-up notices: each ShowAsync shows the current Title/Content (or the template, or the given model) and hides
    /// it after Timeout milliseconds (0 keeps it); the close button or HideAsync hides it sooner.
    /// </summary>
    public class SfToast : SfBaseComponent
    {
        // A toast shown without a model reads the toast's current Title/Content/CssClass as it renders, so text that
        // the caller sets just before ShowAsync shows once the caller re-renders.
        private sealed class Shown { public ToastModel Model; public int Timeout; }
        private readonly List<Shown> shown = new();

        [Parameter] public string Title { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public string Icon { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public int Timeout { get; set; } = 5000;
        [Parameter] public bool ShowCloseButton { get; set; }
        [Parameter] public bool ShowProgressBar { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal ToastPosition Position { get; set; }
        internal ToastTemplates Templates { get; set; }

        public async Task ShowAsync(ToastModel model = null)
        {
            var toast = new Shown { Model = model, Timeout = model?.TimeOut ?? Timeout };
            shown.Add(toast);
            await RefreshAsync();
            if (toast.Timeout > 0) _ = HideLater(toast);
        }

        /// <summary>Hides the toasts that are showing.</summary>
        public async Task HideAsync()
        {
            shown.Clear();
            await RefreshAsync();
        }

        private async Task HideLater(Shown toast)
        {
            await Task.Delay(toast.Timeout);
            if (shown.Remove(toast)) await RefreshAsync();
        }

        private Task Close(Shown toast)
        {
            shown.Remove(toast);
            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<SfToast>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (shown.Count == 0) return;
            // Only Position.X is read: toasts always sit at the top of the window in this stub,
            // whereas Syncfusion also places them by Position.Y.
            var x = (Position?.X ?? "Right").ToLowerInvariant();
            b.OpenElement(4, "div");
            b.AddMultipleAttributes(5, UnmatchedAttributes);
            b.AddAttribute(6, "class", "e-toast-container");
            b.AddAttribute(7, "style", "position:fixed;top:10px;z-index:10000;" + (x == "center" ? "left:50%;transform:translateX(-50%);" : x == "left" ? "left:10px;" : "right:10px;"));
            foreach (var toast in shown)
            {
                string title = toast.Model?.Title ?? Title, content = toast.Model?.Content ?? Content, css = toast.Model?.CssClass ?? CssClass;
                b.OpenElement(8, "div");
                b.SetKey(toast);
                b.AddAttribute(9, "class", SfHelpers.Css("e-toast", css));
                b.AddAttribute(10, "role", "alert");
                if (Icon != null)
                {
                    b.OpenElement(11, "span");
                    b.AddAttribute(12, "class", SfHelpers.Css("e-toast-icon", Icon));
                    b.CloseElement();
                }
                if (!string.IsNullOrEmpty(title))
                {
                    b.OpenElement(13, "div");
                    b.AddAttribute(14, "class", "e-toast-title");
                    b.AddContent(15, title);
                    b.CloseElement();
                }
                b.OpenElement(16, "div");
                b.AddAttribute(17, "class", "e-toast-content");
                if (Templates?.Template != null) b.AddContent(18, Templates.Template);
                else b.AddContent(19, content);
                b.CloseElement();
                if (ShowCloseButton)
                {
                    b.OpenElement(20, "button");
                    b.AddAttribute(21, "type", "button");
                    b.AddAttribute(22, "class", "e-toast-close-icon");
                    b.AddAttribute(23, "onclick", EventCallback.Factory.Create(this, () => Close(toast)));
                    b.AddContent(24, "×");
                    b.CloseElement();
                }
                if (ShowProgressBar && toast.Timeout > 0)
                {
                    b.OpenElement(25, "div");
                    b.AddAttribute(26, "class", "e-toast-progress");
                    b.AddAttribute(27, "style", $"animation-duration:{toast.Timeout}ms;");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
