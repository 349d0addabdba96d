// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A toolbar entry: a button (Text, PrefixIcon, TooltipText, OnClick) or an input drawn from Template; hidden while not Visible.</summary>
    public class ToolbarItem : SfBaseComponent
    {
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string PrefixIcon { get; set; }
        [Parameter] public string TooltipText { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public ItemType Type { get; set; }
        [Parameter] public ItemAlign Align { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public RenderFragment Template { get; set; }
        [Parameter] public EventCallback<ClickEventArgs> OnClick { get; set; }

        /// <summary>Sets one of the item's properties by name (for example "Text") and draws it again.</summary>
        public Task SetPropertyAsync(string name, object value)
        {
            var p = GetType().GetProperty(name) ?? throw new System.ArgumentException($"ToolbarItem has no property {name}.", nameof(name));
            p.SetValue(this, Syncfusion.Blazor.Data.DataUtil.ConvertTo(value, p.PropertyType));
            return RefreshAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(2, "id", Id);
            b.AddAttribute(3, "class", "e-toolbar-item" + (Disabled ? " e-overlay" : ""));
            b.AddAttribute(4, "title", TooltipText);
            string width = string.IsNullOrEmpty(Width) ? "" : "min-width:" + (char.IsDigit(Width[Width.Length - 1]) ? Width + "px" : Width) + ";";
            // A hidden item stays in the page, hidden, so that what its template holds is made once, as the real toolbar does.
            b.AddAttribute(5, "style", width + (Align == ItemAlign.Right ? "margin-left:auto;" : "") + (Visible ? "" : "display:none"));
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            if (Template != null && (Type == ItemType.Input || string.IsNullOrEmpty(Text)))
            {
                b.AddContent(6, Template);
            }
            else if (Type == ItemType.Separator)
            {
                b.AddMarkupContent(7, "<span class=\"e-separator\">|</span>");
            }
            else
            {
                b.OpenElement(8, "button");
                b.AddAttribute(9, "type", "button");
                b.AddAttribute(10, "class", "e-tbar-btn");
                b.AddAttribute(11, "disabled", Disabled);
                b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync(new ClickEventArgs { ItemData = this })));
                if (!string.IsNullOrEmpty(PrefixIcon))
                {
                    b.OpenElement(13, "span");
                    b.AddAttribute(14, "class", "e-icons " + PrefixIcon);
                    b.CloseElement();
                }
                b.AddContent(15, Text);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
