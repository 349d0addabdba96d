/*
 * Builds the price input and the row action buttons of PartEdit by hand with RenderTreeBuilder
 * calls, each method writing one fragment into the builder it is given. All fragments read the
 * shared quoteitemdataValue and ordercat fields. The price boxes two-way bind
 * quoteitemdataValue.Price and call onPriceKey on change. The delete button calls deleteItem, and
 * the four take-off buttons call listViewTakeOffClicked on mouse-up. Sequence numbers restart at 0
 * in each method and must stay fixed per call site so Blazor's diff can match frames between
 * renders.
 */
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.InPlaceEditor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using System.Collections.Generic;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Builder;
using System;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;

public partial class PartEdit : IDisposable, IAsyncDisposable
{
    // Price entry box for the narrow (mobile) layout.
    private void RenderPriceBoxMobile(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col  mr-1  miniBoxmob");
        builder.AddAttribute(2, "title", "This is the price you will sell the item for");
        builder.AddAttribute(3, "id", "priceTB");
        builder.OpenComponent<SfNumericTextBox<decimal?>>(4);
        // The inputmode hint asks mobile browsers for a decimal keypad; only the mobile box sets
        // it.
        builder.AddAttribute(5, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
        builder.AddAttribute(6, "CssClass", "boxTLeft");
        // Min 0 stops negative prices; with Decimals 2 and Format "c2", a value of 12.5 shows as
        // the culture's currency with two places, e.g. $12.50 in en-US.
        builder.AddAttribute(7, "Min", (decimal?)0m);
        builder.AddAttribute(8, "Decimals", (int?)2);
        builder.AddAttribute(9, "Format", "c2");
        builder.AddAttribute(10, "Placeholder", "Price");
        // Input is enabled only while the item is in edit mode.
        builder.AddAttribute(11, "Enabled", quoteitemdataValue.isEdit);
        // Fires onPriceKey with the current item after the binding below has stored the new Price.
        builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
        // Spin buttons are hidden on mobile but shown in the wide box.
        builder.AddAttribute(13, "ShowSpinButton", false);
        builder.AddAttribute(14, "FloatLabelType", FloatLabelType.Auto);
        builder.AddAttribute(15, "Value", quoteitemdataValue.Price);
        // ValueChanged writes the edited value straight back onto the item, and ValueExpression
        // identifies that same property for form validation.
        builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
        builder.AddAttribute(17, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
        // Only the mobile box captures its component into nbut1; the wide box keeps no reference.
        builder.AddComponentReferenceCapture(18, component => nbut1 = (SfNumericTextBox<decimal?>)component);
        builder.CloseComponent();
        builder.CloseElement();
    }

    // Price entry box for the wide layout.
    private void RenderPriceBox(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mr-1  miniBox");
        builder.AddAttribute(2, "title", "This is the price you will sell the item for");
        builder.AddAttribute(3, "id", "priceTB");
        builder.OpenComponent<SfNumericTextBox<decimal?>>(4);
        builder.AddAttribute(5, "CssClass", "boxTLeft");
        builder.AddAttribute(6, "Min", (decimal?)0m);
        builder.AddAttribute(7, "Decimals", (int?)2);
        builder.AddAttribute(8, "Format", "c2");
        builder.AddAttribute(9, "Placeholder", "Price");
        builder.AddAttribute(10, "Enabled", quoteitemdataValue.isEdit);
        builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => onPriceKey(quoteitemdataValue)));
        builder.AddAttribute(12, "ShowSpinButton", true);
        builder.AddAttribute(13, "FloatLabelType", FloatLabelType.Auto);
        // ValidateDecimalOnType limits typing to the two allowed decimals, and StrictMode keeps
        // the value within Min.
        builder.AddAttribute(14, "ValidateDecimalOnType", true);
        builder.AddAttribute(15, "StrictMode", true);
        builder.AddAttribute(16, "Value", quoteitemdataValue.Price);
        builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quoteitemdataValue.Price = value));
        builder.AddAttribute(18, "ValueExpression", (Expression<Func<decimal?>>)(() => quoteitemdataValue.Price));
        builder.CloseComponent();
        builder.CloseElement();
    }

    // Button that removes the item from the estimate.
    private void RenderDeleteItemButton(RenderTreeBuilder builder)
    {
        // Deletion needs all four conditions: DeleteJobs permission, either no item being edited
        // or this item being the one in edit, a category with no jobs, and the item not being a
        // quote request (a null IsQuoteRequest counts as not). For example, if another item is
        // being edited, then isEditingItem is true and this item's isEdit is false, so the button
        // is disabled.
        bool canDelete = permMethods.Permission.DeleteJobs
            && (!isEditingItem || quoteitemdataValue.isEdit)
            && !ordercat.cathasJobs
            && quoteitemdataValue.IsQuoteRequest != true;

        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", "mr-2");
        // Passes the item, the category's grid list and its id, with false as the last argument.
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.OrderCatID, false)));
        // Suppresses the browser's default keypress action, and type "button" keeps the button
        // from submitting an enclosing form.
        builder.AddEventPreventDefaultAttribute(3, "onkeypress", true);
        builder.AddAttribute(4, "type", "button");
        builder.AddAttribute(5, "Disabled", !canDelete);
        // Child content continues the sequence numbering (7) inside its own fragment.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(7, "<i class=\"fa fa-trash fa ml-1\" style=\"font-size: x-large; color:#e4c50d !important;\" aria-hidden=\"true\" title=\"Delete this item from the estimate\"></i>")));
        builder.CloseComponent();
    }

    // "Measure" button that opens the take off.
    private void RenderMeasureButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "id", "takeoffBut");
        // A true tkoflash adds the highlightT class; all four take-off buttons share this toggle.
        builder.AddAttribute(2, "Class", tkoflash ? "highlightT mr-2" : "mr-2");
        builder.AddAttribute(3, "Raised", true);
        // Click propagation is stopped so enclosing elements don't react, while the actual action
        // runs on mouse-up and receives the mouse arguments.
        builder.AddEventStopPropagationAttribute(4, "onclick", true);
        builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
        builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
        builder.AddAttribute(7, "type", "button");
        builder.AddAttribute(8, "title", "Open the take off and start measuring");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Measure")));
        builder.CloseComponent();
    }

    // "Measure" button without an id, used in the compact row.
    private void RenderMeasureButtonCompact(RenderTreeBuilder builder)
    {
        // Same behavior as the wide Measure button, but it has no id or title and sets a fixed
        // inline width.
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", tkoflash ? "highlightT mr-2" : "mr-2");
        // The 38px width and 3px top margin match the icon buttons below so compact rows line up.
        builder.AddAttribute(2, "Style", "margin-top:3px;width: 38px;");
        builder.AddAttribute(3, "Raised", true);
        builder.AddEventStopPropagationAttribute(4, "onclick", true);
        builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
        builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
        builder.AddAttribute(7, "type", "button");
        builder.AddAttribute(8, "title", "Open the take off and start measuring");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Measure")));
        builder.CloseComponent();
    }

    // Ruler icon button that opens the take off, fixed width.
    private void RenderTakeOffIconButtonNarrow(RenderTreeBuilder builder)
    {
        // Icon-only variant with no title text; it differs from the next method only by its fixed
        // 38px width.
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", tkoflash ? "highlightT mr-2" : "mr-2");
        builder.AddAttribute(2, "Style", "margin-top:3px;width: 38px;");
        builder.AddAttribute(3, "Raised", true);
        builder.AddEventStopPropagationAttribute(4, "onclick", true);
        builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
        builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
        builder.AddAttribute(7, "type", "button");
        // Font Awesome ruler icon as raw markup, so it is rendered without escaping.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(9, "<i class=\"fa-solid fa-ruler-combined\"></i>")));
        builder.CloseComponent();
    }

    // Ruler icon button that opens the take off.
    private void RenderTakeOffIconButton(RenderTreeBuilder builder)
    {
        // Same as the narrow icon button except that it has no fixed width.
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", tkoflash ? "highlightT mr-2" : "mr-2");
        builder.AddAttribute(2, "Style", "margin-top:3px;");
        builder.AddAttribute(3, "Raised", true);
        builder.AddEventStopPropagationAttribute(4, "onclick", true);
        builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
        builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
        builder.AddAttribute(7, "type", "button");
        // Same icon markup as the narrow variant, so the two look the same apart from width.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(9, "<i class=\"fa-solid fa-ruler-combined\"></i>")));
        builder.CloseComponent();
    }
}
