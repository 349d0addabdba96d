// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>
    /// An editor of HTML (or Markdown) text bound to Value: the text is edited in a textarea and shown rendered in a
    /// preview; the SourceCode command switches between them, Undo/Redo walk back and forth through the edits,
    /// FullScreen fills the window. Other toolbar commands need a text selection in the page, which this editor does
    /// not have, so their buttons stand disabled. A committed edit sets Value and fires ValueChange.
    /// </summary>
    public class SfRichTextEditor : SfBaseComponent
    {
        private readonly List<string> history = new();
        private int at = -1;
        /// <summary>
        /// The editor opens in its source view in this stub, whereas Syncfusion opens in its rich
        /// view and reaches the source view through the SourceCode command.
        /// </summary>
        private bool source = true, fullScreen;
        private readonly Dictionary<string, RichTextEditorCustomToolbarItem> custom = new();
        private ElementReference area;

        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public EditorMode EditorMode { get; set; } = EditorMode.HTML;
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private RichTextEditorToolbarSettings toolbar;
        private RichTextEditorEvents events;

        internal void Attach(EditorPart part)
        {
            bool first = false;
            switch (part)
            {
                case RichTextEditorToolbarSettings t: first = toolbar == null; toolbar = t; break;
                case RichTextEditorEvents e: events = e; break;
                case RichTextEditorCustomToolbarItem c when c.Name != null: first = !custom.ContainsKey(c.Name); custom[c.Name] = c; break;
            }
            if (first) _ = RefreshAsync();
        }

        public ValueTask FocusAsync() => area.FocusAsync();

        /// <summary>Lays the editor out again (after its container was shown or resized).</summary>
        public void RefreshUI() => _ = RefreshAsync();

        private async Task Commit(string value, bool record = true)
        {
            if (value == Value) return;
            if (record)
            {
                if (history.Count == 0) { history.Add(Value); at = 0; }
                history.RemoveRange(at + 1, history.Count - (at + 1));
                history.Add(value);
                at = history.Count - 1;
            }
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (events != null) await events.ValueChange.InvokeAsync(new ChangeEventArgs { Value = value });
        }

        private bool CanRun(ToolbarCommand c) => c switch
        {
            ToolbarCommand.Undo => at > 0,
            ToolbarCommand.Redo => at >= 0 && at < history.Count - 1,
            ToolbarCommand.SourceCode or ToolbarCommand.FullScreen => true,
            _ => false
        };

        private async Task Run(ToolbarCommand c)
        {
            switch (c)
            {
                case ToolbarCommand.Undo: at--; await Commit(history[at], false); break;
                case ToolbarCommand.Redo: at++; await Commit(history[at], false); break;
                case ToolbarCommand.SourceCode: source = !source; break;
                case ToolbarCommand.FullScreen: fullScreen = !fullScreen; break;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, UnmatchedAttributes);
            if (ID != null) b.AddAttribute(2, "id", ID);
            b.AddAttribute(3, "class", SfHelpers.Css("e-richtexteditor", fullScreen ? "e-rte-full-screen" : null, Enabled ? null : "e-disabled", CssClass));
            b.AddAttribute(4, "style", fullScreen ? "position:fixed;inset:0;z-index:1000;" + SfHelpers.Light : $"width:{Width};");
            b.OpenComponent<CascadingValue<SfRichTextEditor>>(5);
            b.AddAttribute(6, "Value", this);
            b.AddAttribute(7, "IsFixed", true);
            b.AddAttribute(8, "ChildContent", ChildContent);
            b.CloseComponent();
            if (toolbar?.Enable != false && toolbar?.Items != null && !Readonly)
            {
                b.OpenElement(9, "div");
                b.AddAttribute(10, "class", "e-rte-toolbar");
                foreach (var item in toolbar.Items)
                {
                    if (item.Name != null && custom.TryGetValue(item.Name, out var c)) { b.AddContent(11, c.Template); continue; }
                    if (item.Command is ToolbarCommand.Separator or ToolbarCommand.HorizontalSeparator)
                    {
                        b.OpenElement(12, "span");
                        b.AddAttribute(13, "class", "e-separator");
                        b.CloseElement();
                        continue;
                    }
                    var command = item.Command;
                    b.OpenElement(14, "button");
                    b.AddAttribute(15, "type", "button");
                    b.AddAttribute(16, "class", "e-tbar-btn e-" + command.ToString().ToLowerInvariant());
                    b.AddAttribute(17, "title", item.TooltipText ?? command.ToString());
                    b.AddAttribute(18, "disabled", !CanRun(command) || !Enabled);
                    b.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Run(command)));
                    b.AddContent(20, command.ToString());
                    b.CloseElement();
                }
                b.CloseElement();
            }
            if (source && !Readonly)
            {
                b.OpenElement(21, "textarea");
                b.AddAttribute(22, "class", "e-rte-content e-input");
                b.AddAttribute(23, "style", $"width:100%;height:{(fullScreen ? "90vh" : Height)};");
                b.AddAttribute(24, "placeholder", Placeholder);
                b.AddAttribute(25, "disabled", !Enabled);
                b.AddAttribute(26, "value", Value);
                b.AddAttribute(27, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Commit(e.Value?.ToString())));
                b.AddAttribute(28, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => events?.Blur.InvokeAsync(null) ?? Task.CompletedTask));
                b.AddElementReferenceCapture(29, r => area = r);
                b.CloseElement();
            }
            b.OpenElement(30, "div");
            b.AddAttribute(31, "class", "e-rte-preview");
            b.AddAttribute(32, "style", source && !Readonly ? "display:none;" : $"min-height:{Height};");
            if (EditorMode == EditorMode.HTML) b.AddMarkupContent(33, Value);
            else b.AddContent(34, Value);
            b.CloseElement();
            b.CloseElement();
        }
    }
}
