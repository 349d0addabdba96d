// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>A labelled check box bound to Checked.</summary>
    public class SfCheckBox<TChecked> : CheckBoxBase<TChecked>
    {
        [Parameter] public string Label { get; set; }
        [Parameter] public LabelPosition LabelPosition { get; set; } = LabelPosition.After;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Only a label around a native checkbox input and an optional e-label span is drawn
            // here, without the e-frame box icon Syncfusion renders.
            b.OpenElement(0, "label");
            b.AddAttribute(1, "class", SfHelpers.Css("e-checkbox-wrapper", CssClass, Disabled ? "e-disabled" : null));
            if (LabelPosition == LabelPosition.Before) Text(b, 2);
            Input(b, 3, "e-checkbox");
            if (LabelPosition == LabelPosition.After) Text(b, 4);
            b.CloseElement();
        }

        private void Text(RenderTreeBuilder b, int seq)
        {
            if (string.IsNullOrEmpty(Label)) return;
            b.OpenElement(seq, "span");
            b.AddAttribute(seq + 100, "class", "e-label");
            b.AddContent(seq + 200, Label);
            b.CloseElement();
        }
    }
}
