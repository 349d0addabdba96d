// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>One tab: its header (TabHeader in ChildContent) and its ContentTemplate, shown while it is selected.</summary>
    public class TabItem : ComponentBase, IDisposable
    {
        [CascadingParameter] public SfTab Parent { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }

        internal string HeaderText { get; private set; }
        private (bool, bool, string) lastState;

        protected override void OnParametersSet()
        {
            Parent?.AddItem(this);
            var state = (Visible, Disabled, CssClass);
            if (state != lastState) { lastState = state; Parent?.ItemChanged(); }
        }

        internal void SetHeader(string text)
        {
            if (text == HeaderText) return;
            HeaderText = text;
            Parent?.ItemChanged();
        }

        internal void Refresh() => InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<TabItem>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            bool active = Parent == null || Parent.Items.IndexOf(this) == Parent.Selected;
            if (Parent != null && !Parent.ShouldRender(this)) return;
            b.OpenElement(4, "div");
            b.AddAttribute(5, "id", ID);
            b.AddAttribute(6, "class", "e-item" + (active ? " e-active" : ""));
            b.AddAttribute(7, "role", "tabpanel");
            b.AddAttribute(8, "style", active && Visible ? null : "display:none");
            b.AddContent(9, ContentTemplate);
            b.CloseElement();
        }

        public void Dispose() => Parent?.RemoveItem(this);
    }
}
