// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>What a check box and a switch share: a checkbox input bound to Checked (bool or bool?).</summary>
    public abstract class CheckBoxBase<TChecked> : SfBaseComponent
    {
        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TChecked>> ValueChange { get; set; }

        protected bool IsOn => SfHelpers.Convert<bool>(Checked);

        protected async Task Toggle(ChangeEventArgs e)
        {
            if (Disabled) return;
            Checked = SfHelpers.Convert<TChecked>(!IsOn);
            await CheckedChanged.InvokeAsync(Checked);
            // The ValueChange arguments get only Checked, so Event stays null here, unlike
            // Syncfusion, which also passes the mouse event of the click that changed the state.
            await ValueChange.InvokeAsync(new ChangeEventArgs<TChecked> { Checked = Checked });
            await SfHelpers.InvokeCaptured(UnmatchedAttributes, "onchange", e);
        }

        protected void Input(RenderTreeBuilder b, int seq, string css)
        {
            b.OpenRegion(seq);
            b.OpenElement(0, "input");
            b.AddMultipleAttributes(1, SfHelpers.Splat(UnmatchedAttributes, "onchange"));
            b.AddAttribute(2, "type", "checkbox");
            if (ID != null) b.AddAttribute(3, "id", ID);
            if (Name != null) b.AddAttribute(4, "name", Name);
            b.AddAttribute(5, "class", css);
            b.AddAttribute(6, "checked", IsOn);
            b.AddAttribute(7, "disabled", Disabled);
            b.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Toggle));
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
