// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>One accordion item: a clickable HeaderTemplate and the ContentTemplate it opens, in a padded content box.</summary>
    public class AccordionItem : ComponentBase, IDisposable
    {
        [CascadingParameter] public SfAccordion Parent { get; set; }
        [Parameter] public bool Expanded { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        internal bool IsExpanded { get; private set; }
        private bool loaded, initialised;

        protected override void OnParametersSet()
        {
            Parent?.AddItem(this);
            // Only the first Expanded value is used, so a later change to it leaves the item as it
            // is here; Syncfusion opens or closes the item when Expanded changes.
            if (!initialised) { initialised = true; IsExpanded = loaded = Expanded; }
        }

        internal void SetExpanded(bool open)
        {
            IsExpanded = open;
            if (open) loaded = true;
            InvokeAsync(StateHasChanged);
        }

        private System.Threading.Tasks.Task Clicked()
        {
            if (Parent != null) return Parent.Toggle(this);
            SetExpanded(!IsExpanded);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-acrdn-item" + (IsExpanded ? " e-selected e-active" : ""));
            b.OpenElement(2, "div");
            b.AddAttribute(3, "class", "e-acrdn-header");
            b.AddAttribute(4, "role", "button");
            b.AddAttribute(5, "aria-expanded", IsExpanded ? "true" : "false");
            b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicked));
            b.AddContent(7, HeaderTemplate);
            b.CloseElement();
            bool load = IsExpanded || loaded || Parent?.LoadOnDemand == false;
            if (load)
            {
                b.OpenElement(8, "div");
                b.AddAttribute(9, "class", "e-acrdn-panel");
                b.AddAttribute(10, "style", IsExpanded ? null : "display:none");
                b.OpenElement(11, "div");
                b.AddAttribute(12, "class", "e-acrdn-content");
                b.AddAttribute(13, "style", "padding:16px");
                b.AddContent(14, ContentTemplate);
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
        }

        public void Dispose() => Parent?.RemoveItem(this);
    }
}
