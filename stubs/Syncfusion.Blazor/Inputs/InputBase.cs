// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>What the input components share: a bound Value, a placeholder / floating label, enabled and read-only state.</summary>
    public abstract class InputBase<TValue> : SfBaseComponent
    {
        protected ElementReference InputElement;

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public Dictionary<string, object> HtmlAttributes { get; set; }

        public ValueTask FocusAsync() => InputElement.FocusAsync();

        /// <summary>Sets Value and tells the binding.</summary>
        protected async Task SetValue(TValue value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }

        /// <summary>Opens the wrapper span and, for floating labels, puts the label in it.</summary>
        protected void OpenWrapper(RenderTreeBuilder b, string css)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", SfHelpers.Css("e-input-group", css, FloatLabelType != FloatLabelType.Never ? "e-float-input" : null, Enabled ? null : "e-disabled", CssClass));
            if (Width != null) b.AddAttribute(2, "style", $"width:{Width};display:inline-block;");
            // FloatLabelType Auto and Always are drawn the same way here, with the label always
            // present in the wrapper; in Syncfusion, Auto floats the label only on focus or when
            // there is a value, while Always keeps it above the box.
            if (FloatLabelType != FloatLabelType.Never && !string.IsNullOrEmpty(Placeholder))
            {
                b.OpenElement(3, "label");
                b.AddAttribute(4, "class", "e-float-text");
                if (ID != null) b.AddAttribute(5, "for", ID);
                b.AddContent(6, Placeholder);
                b.CloseElement();
            }
        }

        /// <summary>The attributes every input element gets.</summary>
        protected void InputAttributes(RenderTreeBuilder b, params string[] handled)
        {
            b.AddMultipleAttributes(10, HtmlAttributes);
            b.AddMultipleAttributes(11, SfHelpers.Splat(UnmatchedAttributes, handled.Append("class").ToArray()));
            if (ID != null) b.AddAttribute(12, "id", ID);
            b.AddAttribute(13, "class", SfHelpers.Css("e-input", SfHelpers.ClassOf(UnmatchedAttributes)));
            b.AddAttribute(14, "placeholder", Placeholder);
            b.AddAttribute(15, "disabled", !Enabled);
            b.AddAttribute(16, "readonly", Readonly);
        }

        protected void ClearButton(RenderTreeBuilder b, int seq, Func<Task> clear)
        {
            if (!ShowClearButton || !Enabled || Readonly) return;
            b.OpenRegion(seq);
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "e-clear-icon");
            b.AddAttribute(2, "role", "button");
            b.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, clear));
            b.AddContent(4, "×");
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
