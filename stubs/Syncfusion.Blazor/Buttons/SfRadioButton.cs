// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>A radio button of a Name group: checked when the bound Checked equals its Value; picking it sets Checked to Value.</summary>
    public class SfRadioButton<TChecked> : SfBaseComponent
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<ChangeArgs<TChecked>> ValueChange { get; set; }

        private async Task Pick(ChangeEventArgs e)
        {
            Checked = SfHelpers.Convert<TChecked>(Value);
            await CheckedChanged.InvokeAsync(Checked);
            await ValueChange.InvokeAsync(new ChangeArgs<TChecked> { Value = Checked });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", "e-radio-wrapper");
            b.OpenElement(2, "input");
            b.AddMultipleAttributes(3, UnmatchedAttributes);
            b.AddAttribute(4, "type", "radio");
            b.AddAttribute(5, "name", Name);
            b.AddAttribute(6, "value", Value);
            b.AddAttribute(7, "checked", SfHelpers.Same(Checked, Value));
            b.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Pick));
            b.CloseElement();
            if (Label != null)
            {
                b.OpenElement(9, "span");
                b.AddContent(10, Label);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
