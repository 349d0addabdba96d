// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>
    /// Shows Value as text; a click (or double click, EditableOn) opens the EditorComponent's own editor with Save and
    /// Cancel buttons (ShowButtons; Enter saves with SubmitOnEnter). Saving fires EndEdit (which may cancel) and keeps
    /// the value; cancelling puts the value back to what it was when editing began.
    /// </summary>
    public class SfInPlaceEditor<TValue> : SfBaseComponent, IInPlaceEditor
    {
        private TValue original;

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public EditableType EditableOn { get; set; } = EditableType.Click;
        [Parameter] public RenderMode Mode { get; set; } = RenderMode.Popup;
        [Parameter] public bool ShowButtons { get; set; } = true;
        [Parameter] public bool SubmitOnEnter { get; set; } = true;
        /// <summary>
        /// Type is stored but never read in this stub, so the editor shown is always whatever
        /// ChildContent supplies, unlike Syncfusion, where Type chooses which kind of editor (text,
        /// numeric, date and so on) the in-place editor integrates.
        /// </summary>
        [Parameter] public InputType Type { get; set; } = InputType.Text;
        [Parameter] public RenderFragment ChildContent { get; set; }

        public bool Editing { get; private set; }

        private InPlaceEditorPopupSettings popup;
        private InPlaceEditorSaveButton save;
        private InPlaceEditorCancelButton cancel;
        private InPlaceEditorEvents<TValue> events;

        public void Attach(object part)
        {
            switch (part)
            {
                case InPlaceEditorPopupSettings p: popup = p; break;
                case InPlaceEditorSaveButton s: save = s; break;
                case InPlaceEditorCancelButton c: cancel = c; break;
                case InPlaceEditorEvents<TValue> e: events = e; break;
            }
        }

        private Task Open()
        {
            if (Editing) return Task.CompletedTask;
            original = Value;
            Editing = true;
            return Task.CompletedTask;
        }

        private async Task Save()
        {
            var args = new EndEditEventArgs { Action = "Submit" };
            if (events != null) await events.EndEdit.InvokeAsync(args);
            if (args.Cancel) return;
            Editing = false;
            await ValueChanged.InvokeAsync(Value);
            if (save != null) await save.OnClick.InvokeAsync(new MouseEventArgs());
        }

        private async Task Cancel()
        {
            var args = new EndEditEventArgs { Action = "Cancel" };
            if (events != null) await events.EndEdit.InvokeAsync(args);
            if (args.Cancel) return;
            Editing = false;
            if (!SfHelpers.Same(Value, original))
            {
                Value = original;
                await ValueChanged.InvokeAsync(original);
            }
        }

        private void Button(RenderTreeBuilder b, int seq, string css, string text, Func<Task> click)
        {
            b.OpenRegion(seq);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", SfHelpers.Css("e-btn", css));
            b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, click));
            b.AddContent(4, text);
            b.CloseElement();
            b.CloseRegion();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            if (ID != null) b.AddAttribute(2, "id", ID);
            b.AddAttribute(3, "class", SfHelpers.Css("e-inplaceeditor", Editing ? "e-editable-open" : null, "e-" + Mode.ToString().ToLowerInvariant(), CssClass));
            b.AddAttribute(4, "style", "position:relative;display:inline-block;");
            if (Editing && SubmitOnEnter)
                b.AddAttribute(5, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => e.Key == "Enter" ? Save() : Task.CompletedTask));
            if (!Editing)
            {
                b.OpenElement(6, "span");
                b.AddAttribute(7, "class", "e-editable-value");
                b.AddAttribute(8, "tabindex", "0");
                b.AddAttribute(EditableOn == EditableType.DblClick ? 9 : 10, EditableOn == EditableType.DblClick ? "ondblclick" : "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Open));
                b.AddContent(11, Value == null ? "Empty" : SfHelpers.Text(Value));
                b.CloseElement();
            }
            b.OpenElement(12, "div");
            b.AddAttribute(13, "class", Mode == RenderMode.Popup ? "e-inplaceeditor-tip" : "e-editable-elements");
            b.AddAttribute(14, "style", (Editing ? "" : "display:none;") + (Mode == RenderMode.Popup ? "position:absolute;z-index:1000;" + SfHelpers.Light : "")
                + (popup?.Width != null ? $"width:{popup.Width};" : ""));
            if (Mode == RenderMode.Popup && popup?.Title != null)
            {
                b.OpenElement(15, "div");
                b.AddAttribute(16, "class", "e-title-content");
                b.AddContent(17, popup.Title);
                b.CloseElement();
            }
            b.OpenComponent<CascadingValue<IInPlaceEditor>>(18);
            b.AddAttribute(19, "Value", this);
            b.AddAttribute(20, "IsFixed", false);
            b.AddAttribute(21, "ChildContent", ChildContent);
            b.CloseComponent();
            if (Editing && ShowButtons)
            {
                Button(b, 22, save?.CssClass, "Save", Save);
                Button(b, 23, cancel?.CssClass, "Cancel", Cancel);
            }
            b.CloseElement();
            b.CloseElement();
        }
    }
}
