/*
 * Lets NumericFieldDecimal open a numeric box whose TValue is taken from the value, callback and
 * expression passed in, instead of being written out. Each Create method opens the box at seq,
 * adds the attributes that differ by layout, then calls AddCommon, which adds the shared
 * parameters, captures the reference and closes the component. Every call therefore leaves the
 * caller's render tree balanced. The caller supplies each sequence number and keeps it fixed per
 * call site, so the diff can match the frames between renders.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;

namespace __Blazor.mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDecimal
{
    /// <summary>
    /// The numeric boxes NumericFieldDecimal's render tree opens, one method for each of its four
    /// layouts (mobile and desktop, without and with a tooltip). Each method opens an
    /// SfNumericTextBox, sets the parameters it is given at the sequence numbers it is given,
    /// binds Value two ways and captures the box.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>Mobile layout: the keypad attributes, range, decimals and bound value.</summary>
        public static void CreateSfNumericTextBox_0<TValue>(RenderTreeBuilder __builder, int seq,
            int __seq0, object id, int __seq1, object inputAttributes, int __seq2, object max, int __seq3, object min,
            int __seq4, object decimals, int __seq5, object isReadonly, int __seq6, object enabled, int __seq7, object floatLabelType,
            int __seq8, object placeholder, int __seq9, TValue value, int __seq10, EventCallback<TValue> valueChanged,
            int __seq11, Expression<Func<TValue>> valueExpression, int __seq12, RenderFragment childContent,
            int __seq13, Action<SfNumericTextBox<TValue>> capture)
        {
            // Attributes are only valid directly after the open frame or after another attribute,
            // which is why every AddAttribute comes before the reference capture in AddCommon.
            __builder.OpenComponent<SfNumericTextBox<TValue>>(seq);
            // Values go in as object and are applied by name, so a wrong type for, say, Max only
            // fails when the box sets its parameters during render.
            __builder.AddAttribute(__seq0, "ID", id);
            // InputAttributes here, in place of ShowSpinButton, is the only attribute that differs
            // from CreateSfNumericTextBox_1.
            __builder.AddAttribute(__seq1, "InputAttributes", inputAttributes);
            __builder.AddAttribute(__seq2, "Max", max);
            __builder.AddAttribute(__seq3, "Min", min);
            __builder.AddAttribute(__seq4, "Decimals", decimals);
            // The shared block starts at __seq5 because this layout spends __seq0 to __seq4 on id,
            // keypad attributes, range and decimals.
            AddCommon(__builder, __seq5, isReadonly, __seq6, enabled, __seq7, floatLabelType, __seq8, placeholder,
                __seq9, value, __seq10, valueChanged, __seq11, valueExpression, __seq12, childContent, __seq13, capture);
        }

        /// <summary>Desktop layout: the spin buttons shown, range, decimals and bound value.</summary>
        public static void CreateSfNumericTextBox_1<TValue>(RenderTreeBuilder __builder, int seq,
            int __seq0, object id, int __seq1, object showSpinButton, int __seq2, object max, int __seq3, object min,
            int __seq4, object decimals, int __seq5, object isReadonly, int __seq6, object enabled, int __seq7, object floatLabelType,
            int __seq8, object placeholder, int __seq9, TValue value, int __seq10, EventCallback<TValue> valueChanged,
            int __seq11, Expression<Func<TValue>> valueExpression, int __seq12, RenderFragment childContent,
            int __seq13, Action<SfNumericTextBox<TValue>> capture)
        {
            __builder.OpenComponent<SfNumericTextBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "ID", id);
            // Same frame order as the mobile method, with ShowSpinButton in the slot the keypad
            // attributes take there.
            __builder.AddAttribute(__seq1, "ShowSpinButton", showSpinButton);
            __builder.AddAttribute(__seq2, "Max", max);
            __builder.AddAttribute(__seq3, "Min", min);
            __builder.AddAttribute(__seq4, "Decimals", decimals);
            AddCommon(__builder, __seq5, isReadonly, __seq6, enabled, __seq7, floatLabelType, __seq8, placeholder,
                __seq9, value, __seq10, valueChanged, __seq11, valueExpression, __seq12, childContent, __seq13, capture);
        }

        /// <summary>Mobile layout under a tooltip: the keypad attributes, decimals, maximum and bound value.</summary>
        public static void CreateSfNumericTextBox_2<TValue>(RenderTreeBuilder __builder, int seq,
            int __seq0, object id, int __seq1, object inputAttributes, int __seq2, object decimals, int __seq3, object max,
            int __seq4, object isReadonly, int __seq5, object enabled, int __seq6, object floatLabelType,
            int __seq7, object placeholder, int __seq8, TValue value, int __seq9, EventCallback<TValue> valueChanged,
            int __seq10, Expression<Func<TValue>> valueExpression, int __seq11, RenderFragment childContent,
            int __seq12, Action<SfNumericTextBox<TValue>> capture)
        {
            __builder.OpenComponent<SfNumericTextBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "ID", id);
            __builder.AddAttribute(__seq1, "InputAttributes", inputAttributes);
            // In the tooltip layouts Decimals comes before Max, and no Min is ever passed.
            __builder.AddAttribute(__seq2, "Decimals", decimals);
            __builder.AddAttribute(__seq3, "Max", max);
            // The shared block starts one number earlier, at __seq4, because there is no Min
            // attribute to make room for.
            AddCommon(__builder, __seq4, isReadonly, __seq5, enabled, __seq6, floatLabelType, __seq7, placeholder,
                __seq8, value, __seq9, valueChanged, __seq10, valueExpression, __seq11, childContent, __seq12, capture);
        }

        /// <summary>Desktop layout under a tooltip: the spin buttons shown, decimals, maximum and bound value.</summary>
        public static void CreateSfNumericTextBox_3<TValue>(RenderTreeBuilder __builder, int seq,
            int __seq0, object id, int __seq1, object showSpinButton, int __seq2, object decimals, int __seq3, object max,
            int __seq4, object isReadonly, int __seq5, object enabled, int __seq6, object floatLabelType,
            int __seq7, object placeholder, int __seq8, TValue value, int __seq9, EventCallback<TValue> valueChanged,
            int __seq10, Expression<Func<TValue>> valueExpression, int __seq11, RenderFragment childContent,
            int __seq12, Action<SfNumericTextBox<TValue>> capture)
        {
            __builder.OpenComponent<SfNumericTextBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "ID", id);
            __builder.AddAttribute(__seq1, "ShowSpinButton", showSpinButton);
            __builder.AddAttribute(__seq2, "Decimals", decimals);
            __builder.AddAttribute(__seq3, "Max", max);
            AddCommon(__builder, __seq4, isReadonly, __seq5, enabled, __seq6, floatLabelType, __seq7, placeholder,
                __seq8, value, __seq9, valueChanged, __seq10, valueExpression, __seq11, childContent, __seq12, capture);
        }

        /// <summary>
        /// Adds the eight parameters that every layout shares, in a fixed order, then captures the
        /// reference and closes the box opened by the calling Create method. It must only be called
        /// while that box is still open.
        /// </summary>
        private static void AddCommon<TValue>(RenderTreeBuilder __builder,
            int seqReadonly, object isReadonly, int seqEnabled, object enabled, int seqFloat, object floatLabelType,
            int seqPlaceholder, object placeholder, int seqValue, TValue value, int seqChanged, EventCallback<TValue> valueChanged,
            int seqExpression, Expression<Func<TValue>> valueExpression, int seqContent, RenderFragment childContent,
            int seqCapture, Action<SfNumericTextBox<TValue>> capture)
        {
            __builder.AddAttribute(seqReadonly, "Readonly", isReadonly);
            __builder.AddAttribute(seqEnabled, "Enabled", enabled);
            __builder.AddAttribute(seqFloat, "FloatLabelType", floatLabelType);
            __builder.AddAttribute(seqPlaceholder, "Placeholder", placeholder);
            // Value, ValueChanged and ValueExpression together form the two-way binding: the box
            // shows value, reports edits through valueChanged, and valueExpression identifies the
            // bound member for validation.
            __builder.AddAttribute(seqValue, "Value", value);
            __builder.AddAttribute(seqChanged, "ValueChanged", valueChanged);
            __builder.AddAttribute(seqExpression, "ValueExpression", valueExpression);
            __builder.AddAttribute(seqContent, "ChildContent", childContent);
            // The capture runs once the component instance exists. The cast always holds, because
            // the frame being captured is the SfNumericTextBox<TValue> opened by the Create
            // method.
            __builder.AddComponentReferenceCapture(seqCapture, component => capture((SfNumericTextBox<TValue>)component));
            // Closing here ends the box the Create method opened, so the caller's tree continues
            // after it and must not close it again.
            __builder.CloseComponent();
        }
    }
}
