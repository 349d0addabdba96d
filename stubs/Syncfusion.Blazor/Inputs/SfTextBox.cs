// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>
    /// A text input (a textarea when Multiline) bound to Value: each keystroke fires Input, a committed change sets
    /// Value, tells the binding and fires ValueChange; leaving fires Blur. AddIconAsync adds icons beside the box.
    /// </summary>
    public class SfTextBox : InputBase<string>
    {
        private readonly List<(string Position, string Css, Dictionary<string, object> Events)> icons = new();
        private string typed;

        [Parameter] public bool Multiline { get; set; }
        [Parameter] public InputType Type { get; set; } = InputType.Text;
        [Parameter] public AutoComplete Autocomplete { get; set; } = AutoComplete.On;
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<InputEventArgs> Input { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<FocusOutEventArgs> Blur { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) await Created.InvokeAsync(null);
        }

        /// <summary>Adds an icon before ("prepend") or after ("append") the box, with its event handlers.</summary>
        public Task AddIconAsync(string position, string icons, Dictionary<string, object> events = null)
        {
            foreach (var css in icons.Split(','))
                this.icons.Add((position, css.Trim(), events));
            return RefreshAsync();
        }

        /// <summary>Ends editing in the box: fires Blur with the value (the browser keeps its own focus).</summary>
        public Task FocusOutAsync() => Blurred();

        private Task Blurred() => Blur.InvokeAsync(new FocusOutEventArgs { Value = Value });

        private async Task OnInput(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var before = typed ?? Value;
            typed = e.Value?.ToString();
            await Input.InvokeAsync(new InputEventArgs { Value = typed, PreviousValue = before });
            await SfHelpers.InvokeCaptured(UnmatchedAttributes, "oninput", e);
        }

        private async Task Commit(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var before = Value;
            typed = null;
            await SetValue(e.Value?.ToString());
            await ValueChange.InvokeAsync(new ChangedEventArgs { Value = Value, PreviousValue = before });
            await OnChange.InvokeAsync(e);
        }

        private async Task Clear()
        {
            await Commit(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = "" });
        }

        private void Icons(RenderTreeBuilder b, int seq, string position)
        {
            b.OpenRegion(seq);
            foreach (var icon in icons)
            {
                if (icon.Position != position) continue;
                b.OpenElement(0, "span");
                b.AddMultipleAttributes(1, icon.Events);
                b.AddAttribute(2, "class", SfHelpers.Css("e-input-group-icon", icon.Css));
                b.CloseElement();
            }
            b.CloseRegion();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-textbox");
            Icons(b, 7, "prepend");
            b.OpenElement(8, Multiline ? "textarea" : "input");
            InputAttributes(b, "oninput", "onchange");
            // Only Password changes the input type: every other InputType value renders as a plain
            // text input, unlike Syncfusion's text box, which gives the element the matching HTML
            // type.
            if (!Multiline) b.AddAttribute(17, "type", Type == InputType.Password ? "password" : "text");
            b.AddAttribute(18, "autocomplete", Autocomplete == AutoComplete.Off ? "off" : "on");
            b.AddAttribute(19, "value", Value);
            b.AddAttribute(20, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInput));
            b.AddAttribute(21, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Commit));
            b.AddAttribute(22, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, Blurred));
            b.AddElementReferenceCapture(23, r => InputElement = r);
            b.CloseElement();
            ClearButton(b, 24, Clear);
            Icons(b, 25, "append");
            b.CloseElement();
        }
    }
}
