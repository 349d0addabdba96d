/*
 * Builds pieces of the PartEdit component's render tree by hand with RenderTreeBuilder: an
 * item-details button, a quote-request tooltip showing quote counts or a locked message, a bundle
 * "Edit Items" button, and a close-edit button in plain and themed forms. Every piece reads the
 * component's shared fields (quoteitemdataValue, ordercat, permMethods, isEditingItem, theme,
 * theme2) at render time to decide labels and disabled states. Clicks go to the component's
 * handlers with the current item and category. Sequence numbers are fixed literals so Blazor's
 * diff can match frames between renders. Any helper that takes a base sequence must be given a
 * range that no other frame uses.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using MatBlazor;
using mibetix.UIComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using RestSharp;
using Newtonsoft.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using mibetix.Global;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Data;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
  public partial class PartEdit :ComponentBase, IDisposable, IAsyncDisposable {
    // guideNot9, theme, theme2, quoteitemdataValue, ordercat, isEditingItem, permMethods, tkoflash and
    // RenderMeasureButton are declared in PartEdit.razor.cs, PartEdit.FieldsAndDisposal and PartEdit.PriceAndMeasureControls; built once there.
    private void RenderItemDetailsButton(RenderTreeBuilder builder) {
      builder.AddMarkupContent(2376, "\r\n                                                ");
      builder.OpenComponent<MatButton>(2377);
      builder.AddAttribute(2378, "Class", "mr-2 ml-2");
      // The lambda captures the component, so quoteitemdataValue and ordercat are read when the
      // click happens, not when the button is rendered.
      builder.AddAttribute(2379, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemClicked(args, quoteitemdataValue, ordercat)));
      // The details button is enabled only while this item is in edit mode.
      builder.AddAttribute(2380, "Disabled", !quoteitemdataValue.isEdit);
      // The browser's default key-press action is suppressed on the button, and type "button"
      // keeps it from submitting any enclosing HTML form.
      builder.AddEventPreventDefaultAttribute(2381, "onkeypress", true);
      builder.AddAttribute(2382, "type", "button");
      builder.AddAttribute(2383, "title", "Set a long description, tax code and supplier for this item");
      builder.AddAttribute(2384, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(2385, "<i class=\"fa fa-circle-info fa-2x\" aria-hidden=\"true\"></i>")));
      builder.CloseComponent();
      builder.AddMarkupContent(2386, "\r\n                                            ");
    }

    /// <summary>
    /// Emits a div holding one p whose text is two spaces, the count and then the label. It uses
    /// the sequence numbers sequence through sequence+7, so the caller's next literal must be at
    /// least sequence+8. For example, base 2417 leads to the caller's 2425. With count 3 and label
    /// "  submitted quotes", the paragraph reads "  3  submitted quotes".
    /// </summary>
    private void RenderQuoteCount(RenderTreeBuilder content, int sequence, string indent, string innerIndent, string marginTop, int count, string label) {
      content.OpenElement(sequence, "div");
      content.AddMarkupContent(sequence + 1, "\r\n\r\n\r\n" + innerIndent);
      content.OpenElement(sequence + 2, "p");
      content.AddAttribute(sequence + 3, "style", marginTop);
      content.AddContent(sequence + 4, "  ");
      content.AddContent(sequence + 5, count.ToString());
      content.AddContent(sequence + 6, label);
      content.CloseElement();
      content.AddMarkupContent(sequence + 7, "\r\n\r\n" + indent);
      content.CloseElement();
    }

    /// <summary>
    /// The tooltip body picks one of four branches from the item's quote-request counters. They are
    /// tested in order: no submitted quotes, any won, any lost, then otherwise. Because won is
    /// tested before lost, an item with both shows the accepted message. Below the tooltip, a
    /// themed button shows the request number.
    /// </summary>
    private void RenderQuoteRequestTooltip(RenderTreeBuilder builder) {
      builder.AddMarkupContent(2399, "\r\n                                                                                                ");
      builder.OpenComponent<TooltipTemplates>(2400);
      builder.AddAttribute(2401, "Content", (RenderFragment)(content => {
        content.AddMarkupContent(2402, "\r\n\r\n                                                                                                        ");
        content.OpenElement(2403, "div");
        content.AddAttribute(2404, "id", "democontent");
        content.AddAttribute(2405, "class", "democontent");
        content.AddMarkupContent(2406, "\r\n\r\n\r\n\r\n\r\n                                                                                                            ");
        content.OpenElement(2407, "div");
        content.AddAttribute(2408, "class", "info");
        content.AddMarkupContent(2409, "\r\n");
        // With zero submitted quotes, the request can still be opened. The counts are shown as
        // well, so this branch displays "0" submitted quotes.
        if (quoteitemdataValue.hasQRanysubmit == 0) {
          var indent = "                                                                                                                    ";
          var innerIndent = "                                                                                                                        ";
          content.AddContent(2410, indent);
          content.OpenComponent<SfButton>(2411);
          content.AddAttribute(2412, "CssClass", "mb-4");
          // Opens the quote-request popup for this item's qrID within the current category.
          content.AddAttribute(2413, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => qrpopupLinkClicked(quoteitemdataValue.qrID, ordercat)));
          content.AddAttribute(2414, "Content", "Open Request");
          content.CloseComponent();
          content.AddMarkupContent(2415, "\r\n");
          content.AddContent(2416, indent);
          // This call consumes sequences 2417 to 2424, which is why the next literal is 2425.
          RenderQuoteCount(content, 2417, indent, innerIndent, "margin-top:-11px", quoteitemdataValue.hasQRanysubmit, "  submitted quotes");
          content.AddMarkupContent(2425, "\r\n" + indent);
          // This call consumes sequences 2426 to 2433, followed by 2434.
          RenderQuoteCount(content, 2426, indent, innerIndent, "margin-top:-11px", quoteitemdataValue.hasQRanyaccept, "  accepted quotes");
          content.AddMarkupContent(2434, "\r\n");
        } else if (quoteitemdataValue.hasQRanywon > 0) {
          content.AddContent(2435, "                                                                                                                           ");
          content.AddMarkupContent(2436, "<div>\r\n\r\n\r\n                                                                                                                            <p style='margin-top:0px'>Unable to edit as a quote has already been accepted</p>\r\n\r\n                                                                                                                        </div>\r\n");
        } else if (quoteitemdataValue.hasQRanylost > 0) {
          content.AddContent(2437, "                                                                                                                            ");
          content.AddMarkupContent(2438, "<div>\r\n\r\n\r\n                                                                                                                            <p style='margin-top:0px'>Unable to edit as a quote has already been declined</p>\r\n\r\n                                                                                                                        </div>\r\n");
        } else {
          // The fallback covers submitted quotes with none won or lost. It uses a different indent
          // from the first branch, which affects only whitespace in the markup.
          var indent = "                                                                                                                        ";
          var innerIndent = "                                                                                                                            ";
          content.AddContent(2439, indent);
          // This call consumes 2440 to 2447 with a zero top margin, while the accepted line below
          // keeps the -11px margin used in the first branch.
          RenderQuoteCount(content, 2440, indent, innerIndent, "margin-top:0px", quoteitemdataValue.hasQRanysubmit, "  submitted quotes");
          content.AddMarkupContent(2448, "\r\n" + indent);
          RenderQuoteCount(content, 2449, indent, innerIndent, "margin-top:-11px", quoteitemdataValue.hasQRanyaccept, "  accepted quotes");
          content.AddMarkupContent(2457, "\r\n");
        }
        content.AddContent(2458, "                                                                                                            ");
        content.CloseElement();
        content.AddMarkupContent(2459, "\r\n                                                                                                        ");
        content.CloseElement();
        content.AddMarkupContent(2460, "\r\n\r\n\r\n                                                                                                    ");
      }));
      builder.CloseComponent();
      builder.AddMarkupContent(2461, "\r\n\r\n\r\n                                                                                                ");
      // The QR button below has no click handler; it only shows a label inside the theme provider.
      builder.OpenComponent<MatThemeProvider>(2462);
      builder.AddAttribute(2463, "Theme", theme);
      builder.AddAttribute(2464, "ChildContent", (RenderFragment)(provider => {
        provider.AddMarkupContent(2465, "\r\n                                                                                                    ");
        provider.OpenComponent<MatButton>(2466);
        provider.AddEventPreventDefaultAttribute(2467, "onkeypress", true);
        provider.AddAttribute(2468, "type", "button");
        provider.AddAttribute(2469, "ChildContent", (RenderFragment)(label => {
          // For example, a qrID of 42 renders as "QR: 42".
          label.AddContent(2470, "QR: ");
          label.AddContent(2471, quoteitemdataValue.qrID.ToString());
        }));
        provider.CloseComponent();
        provider.AddMarkupContent(2472, "\r\n                                                                                                ");
      }));
      builder.CloseComponent();
      builder.AddMarkupContent(2473, "\r\n\r\n                                                                                            ");
    }

    private void SetItemSelected(bool value) {
      quoteitemdataValue.isSelected = value;
    }

    private void RenderEditBundleItemsButton(RenderTreeBuilder builder) {
      builder.AddMarkupContent(2500, "\r\n                                        ");
      builder.OpenComponent<MatButton>(2501);
      builder.AddAttribute(2502, "Dense", false);
      builder.AddAttribute(2503, "Raised", true);
      // Opens bundle item editing for this item within the current category.
      builder.AddAttribute(2504, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listViewBundleItemClicked(quoteitemdataValue, ordercat)));
      builder.AddAttribute(2505, "Class", "mr-2 mb-1 ");
      // The button is disabled if any of these holds: the user lacks the DeleteJobs permission,
      // another item is being edited while this one is not, the category already has jobs, or the
      // item is a quote request.
      bool disabled = !permMethods.Permission.DeleteJobs
        || (isEditingItem && !quoteitemdataValue.isEdit)
        || ordercat.cathasJobs
        || quoteitemdataValue.IsQuoteRequest == true;
      builder.AddAttribute(2506, "Disabled", disabled);
      builder.AddEventPreventDefaultAttribute(2507, "onkeypress", true);
      builder.AddAttribute(2508, "type", "button");
      builder.AddAttribute(2509, "title", "Edit the items for this bundle\nApplies only to this item and this estimate");
      builder.AddAttribute(2510, "ChildContent", (RenderFragment)(content => content.AddContent(2511, "Edit Items")));
      builder.CloseComponent();
      builder.AddMarkupContent(2512, "\r\n                                    ");
    }

    private bool IsEditStateDisabled() {
      // Because && binds tighter than ||, the middle term is (isEditingItem && !isEdit). Unlike
      // the bundle button, this check uses the EditJobs permission and ignores quote requests.
      // Example: with EditJobs granted, isEditingItem true, isEdit true and cathasJobs false, the
      // result is false and the button is enabled.
      return !permMethods.Permission.EditJobs || isEditingItem && !quoteitemdataValue.isEdit || ordercat.cathasJobs;
    }

    private void RenderEditStateButton(RenderTreeBuilder builder) {
      builder.AddMarkupContent(2519, "\r\n                                                ");
      builder.OpenComponent<MatButton>(2520);
      builder.AddAttribute(2521, "ID", "CloseItem");
      builder.AddAttribute(2522, "Raised", false);
      builder.AddAttribute(2523, "Dense", true);
      builder.AddAttribute(2524, "Outlined", true);
      // The handler runs on mouseup. Click propagation is stopped on the next line, so an
      // enclosing element's click handler does not also receive the press.
      builder.AddAttribute(2525, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
      builder.AddEventStopPropagationAttribute(2526, "onclick", true);
      builder.AddEventPreventDefaultAttribute(2527, "onkeypress", true);
      builder.AddAttribute(2528, "type", "button");
      // The disabled state comes from the shared check, so this button and the themed variant stay
      // in step.
      builder.AddAttribute(2529, "Disabled", IsEditStateDisabled());
      builder.AddAttribute(2530, "title", "Close this items edit window");
      // The button text is taken from the item's editState, so the same button can show different
      // labels as that value changes.
      builder.AddAttribute(2531, "ChildContent", (RenderFragment)(content => content.AddContent(2532, quoteitemdataValue.editState)));
      builder.CloseComponent();
      builder.AddMarkupContent(2533, "\r\n                                            ");
    }

    /// <summary>
    /// This renders the same close-edit button as RenderEditStateButton, but wrapped in a provider
    /// using theme2. It also sets the attribute as lowercase "id" rather than "ID". Both variants
    /// use the element id "CloseItem", so they should not be rendered at the same time if the id is
    /// meant to be unique.
    /// </summary>
    private void RenderThemedEditStateButton(RenderTreeBuilder builder) {
      builder.AddMarkupContent(2545, "\r\n\r\n                                            ");
      builder.OpenComponent<MatThemeProvider>(2546);
      // The theme applies only to components inside this provider's child content.
      builder.AddAttribute(2547, "Theme", theme2);
      builder.AddAttribute(2548, "ChildContent", (RenderFragment)(provider => {
        provider.AddMarkupContent(2549, "\r\n                                            ");
        provider.OpenComponent<MatButton>(2550);
        provider.AddAttribute(2551, "id", "CloseItem");
        provider.AddAttribute(2552, "Raised", false);
        provider.AddAttribute(2553, "Dense", true);
        provider.AddAttribute(2554, "Outlined", true);
        provider.AddAttribute(2555, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
        provider.AddEventStopPropagationAttribute(2556, "onclick", true);
        provider.AddEventPreventDefaultAttribute(2557, "onkeypress", true);
        provider.AddAttribute(2558, "type", "button");
        provider.AddAttribute(2559, "Disabled", IsEditStateDisabled());
        provider.AddAttribute(2560, "title", "Close this items edit window");
        provider.AddAttribute(2561, "ChildContent", (RenderFragment)(content => content.AddContent(2562, quoteitemdataValue.editState)));
        provider.CloseComponent();
        provider.AddMarkupContent(2563, "\r\n                                            ");
      }));
      builder.CloseComponent();
      builder.AddMarkupContent(2564, "\r\n\r\n                                            ");
    }

    private void SetGuideNotification(object value) {
      // The cast throws InvalidCastException if value is any other type; a null value is stored as
      // null.
      guideNot9 = (GuideNotificationBasicMaterialsEdit)value;
    }

    private void DeleteCurrentItem() {
      // Passes the current item, the category's grid data and the category id to deleteItem, with
      // false as the final argument.
      deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.OrderCatID, false);
    }
  }
}
