/*
 * Renders a stock selection field from hand-written render-tree code rather than markup. Depending
 * on IsBrowse, TTVisOverride and IsInvBundleItem, the input inside the tooltip is a filterable
 * stock dropdown, a read-only description box or a quick-entry text box with action buttons. An
 * optional product search dialog, an always-present loading spinner and a browse button surround
 * it. Rendering only reads fields and parameters set elsewhere in the class and wires user events
 * back to the class's handler methods. Every helper opens in its own region, so its sequence
 * numbers restart at zero. The picker header and the item rows both call PickerColumns, so the
 * header row and the item cells line up.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using System.Runtime.CompilerServices;
using static System.Net.WebRequestMethods;
using System.Runtime.InteropServices;
using Syncfusion.Blazor.Inputs;
using System.Globalization;
using System.Web;
using System.Data;
using System.Security.Cryptography;
using Recurly;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using CoreModels = mibetix.shared.ModelsCore;
using SfDropDowns = Syncfusion.Blazor.DropDowns;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class StockDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Shared inline style for the three square buttons in the quick-entry row (tick, plus and
        /// speech), so they stay the same size and keep the same vertical margins.
        /// </summary>
        private const string ActionButtonStyle = "width: 40px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;";

        /// <summary>
        /// Raw style block appended as markup at the end of every render. Among its classes,
        /// overlaybgnbr is applied to the spinner overlay in BuildRenderTree, and democontent is
        /// applied to the tooltip body in RenderTooltipContent.
        /// </summary>
        private const string FieldStyles = @"<style>
    .browseh {
        color:white !important;
        font-size: 14px !important;
        text-align: center;
        -webkit-animation: glow 1s ease-in-out infinite alternate;
        -moz-animation: glow 1s ease-in-out infinite alternate;
        animation: glow 1s ease-in-out infinite alternate;
    }

    @-webkit-keyframes glow {
        from {
            text-shadow: 0 0 0.3px #4caf50, 0 0 0.5px #4caf50, 0 0 0.7px #4caf50, 0 0 1px #4caf50, 0 0 2px #4caf50, 0 0 3px #4caf50, 0 0 4px #4caf50;
        }

        to {
            text-shadow: 0 0 0.3px #4caf50, 0 0 1px #4caf50, 0 0 1.5px #4caf50, 0 0 3px #4caf50, 0 0 4px #4caf50, 0 0 6px #4caf50, 0 0 8px #4caf50
        }
    }

    .democontentwarn {
        display: flex;
        align-items: center;
        justify-content: center;
        height: 100%;
    }

    .e-tooltip-css-highZZ {
        border: none !important;
        background-color: #03a9f48a !important;
        opacity: 1 !important;
        z-index: 1801 !important;
    }

    .infowarn {
        padding-left: 5px;
        padding-right: 5px;
    }

    .overlaybgnbr {
        background-color: #42424255 !important;
        height: 110%;
    }

    .control_wrapper {
        margin: 0 auto;
        width: 400px;
        margin-top: 40px;
    }

    @media (max-width: 900px) {
        .control-wrapper {
            width: 300px;
        }
    }
</style>";

        /// <summary>
        /// Emits, in order, the optional search dialog, the spinner, a wrapper div holding the
        /// tooltip and the browse button, and the style block. Sequence numbers are fixed literals,
        /// so a block that appears or disappears between renders keeps its numbers and the diff can
        /// match the remaining frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog exists in the tree only while canRenderBrowse is true. Once the flag
            // turns false, the component leaves the render tree entirely instead of being hidden.
            if (canRenderBrowse)
            {
                builder.OpenComponent<ProductSearchDialog>(0);
                builder.AddAttribute(1, "isInvBun", IsInvBundleItem);
                builder.AddAttribute(2, "IsBundleItem", IsBundleItem);
                // The dialog talks back only through these three delegates: one for closing, one
                // carrying the chosen MiniStock, and one carrying a bool and a string for the
                // new-stock request.
                builder.AddAttribute(3, "dialogClosed", new Action<bool>(browseClosed));
                builder.AddAttribute(4, "pickStock", new Action<MiniBrowseStock>(pickedItem));
                builder.AddAttribute(5, "newStock", new Action<bool, string>(newStocks));
                // Captures the live dialog instance so handler code can call into it after
                // rendering.
                builder.AddComponentReferenceCapture(6, value => productSearchDialog = (ProductSearchDialog)value);
                builder.CloseComponent();
            }

            // The spinner is always rendered, even when idle, so that SpinnerObj is set after the
            // first render and code can show or hide it without waiting for another render.
            builder.OpenComponent<SfSpinner>(7);
            builder.AddAttribute(8, "Size", "80");
            builder.AddAttribute(9, "ZIndex", "2001");
            builder.AddAttribute(10, "CssClass", "e-spin-overlay overlaybgnbr");
            // The spinner's visual comes from a nested template fragment that shows CubeLoader
            // instead of the default spinner graphic.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(12, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md pl-0");
            // genericTextBoxVis is concatenated straight into the CSS display value, so it must
            // hold a valid display keyword such as none or block.
            builder.AddAttribute(15, "style", "display:" + genericTextBoxVis);

            // The two branches call the same helper but in separate regions (16 and 17). Flipping
            // TTVisOverride therefore makes the diff treat the tooltip subtree as new and rebuild
            // it, rather than patching the existing one.
            if (!TTVisOverride)
            {
                builder.OpenRegion(16);
                RenderTooltip(builder, false);
                builder.CloseRegion();
            }
            else
            {
                builder.OpenRegion(17);
                RenderTooltip(builder, true);
                builder.CloseRegion();
            }

            // The browse button appears only for browse mode and only while readOn is false.
            // Clicking it runs openBrowse.
            if (IsBrowse && !readOn)
            {
                builder.OpenComponent<SfButton>(18);
                builder.AddAttribute(19, "id", "broeseBut2");
                builder.AddAttribute(20, "Disabled", readOn);
                builder.AddAttribute(21, "Content", "Browse");
                builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openBrowse));
                builder.AddAttribute(23, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(24, "type", "button");
                builder.AddAttribute(25, "CssClass", "e-link e-outline e-success");
                builder.AddAttribute(26, "IconCss", "fas fa-search fa-2x");
                builder.AddComponentReferenceCapture(27, value => browseBut = (SfButton)value);
                builder.CloseComponent();
            }

            builder.CloseElement();
            // The styles come after the wrapper div closes, so they sit as a sibling of the field
            // and not inside the hidden-able div.
            builder.AddMarkupContent(28, FieldStyles);
        }

        /// <summary>
        /// Builds the hover tooltip that wraps the field's input. The overridden flag passes
        /// TTVisOverride down so the inner helpers can vary the layout.
        /// </summary>
        private void RenderTooltip(RenderTreeBuilder builder, bool overridden)
        {
            builder.OpenComponent<SfTooltip>(0);
            // The expression reduces to TTVis or a non-empty TTContent, which are exactly the
            // cases in which RenderTooltipContent draws anything. When there is nothing to show,
            // the tooltip gets the blank style class.
            builder.AddAttribute(1, "CssClass", TTVis || !TTVis && TTContent != "" ? "e-tooltip-css" : "e-tooltipblank-css");
            builder.AddAttribute(2, "OpensOn", "Hover");
            builder.AddAttribute(3, "MouseTrail", true);
            builder.AddAttribute(4, "IsSticky", false);
            // CloseDelay and OffsetY are doubles, so the literals carry the d suffix to match the
            // component parameter types.
            builder.AddAttribute(5, "CloseDelay", 5d);
            builder.AddAttribute(6, "OffsetY", -3d);
            builder.AddAttribute(7, "Width", "300px");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TooltipTemplates>(0);
                // The tooltip body is rendered lazily through RenderTooltipContent, so it reflects
                // the field values at the time the tooltip renders.
                content.AddAttribute(1, "Content", (RenderFragment)(tip => RenderTooltipContent(tip, overridden)));
                content.CloseComponent();

                // Chooses the wrapped input. Without browse mode, it is the filterable stock
                // dropdown. With browse mode and no override, it is a read-only multiline
                // description box. With the override and a non-bundle item, it is the editable
                // quick-entry row. With the override and a bundle item, it is a read-only
                // single-line box prompting the user to browse.
                if (!IsBrowse)
                {
                    content.OpenRegion(2);
                    RenderStockPicker(content, overridden);
                    content.CloseRegion();
                }
                else if (!overridden)
                {
                    content.OpenComponent<SfTextBox>(3);
                    content.AddAttribute(4, "Placeholder", "Description");
                    content.AddAttribute(5, "Readonly", true);
                    content.AddAttribute(6, "Enabled", DescriptionDisabled);
                    content.AddAttribute(7, "Multiline", true);
                    content.AddAttribute(8, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    content.AddAttribute(9, "Value", BrowseDescription);
                    // Value, ValueChanged and ValueExpression together form the two-way binding
                    // pattern. The callback writes edits back into BrowseDescription, and the
                    // expression identifies the bound field for validation.
                    content.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BrowseDescription = value));
                    content.AddAttribute(11, "ValueExpression", (Expression<Func<string>>)(() => BrowseDescription));
                    content.CloseComponent();
                }
                else if (!IsInvBundleItem)
                {
                    content.OpenRegion(12);
                    RenderQuickEntry(content);
                    content.CloseRegion();
                }
                else
                {
                    content.OpenComponent<SfTextBox>(13);
                    content.AddAttribute(14, "Placeholder", "Click browse");
                    content.AddAttribute(15, "Readonly", true);
                    content.AddAttribute(16, "Multiline", false);
                    content.AddAttribute(17, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    content.AddAttribute(18, "Value", BrowseDescription);
                    content.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BrowseDescription = value));
                    content.AddAttribute(20, "ValueExpression", (Expression<Func<string>>)(() => BrowseDescription));
                    content.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the tooltip body. TTVis selects the full card, with the stock name heading,
        /// purchase section and content text. Otherwise a non-empty TTContent selects a text-only
        /// card. The two blocks are mutually exclusive because one needs TTVis and the other needs
        /// !TTVis.
        /// </summary>
        private void RenderTooltipContent(RenderTreeBuilder builder, bool overridden)
        {
            if (TTVis)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", "democontent");
                builder.AddAttribute(2, "class", "democontent");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "info");
                builder.OpenElement(5, "h5");
                builder.AddAttribute(6, "style", "color: #000000; margin-top: 10px");
                // Clicking the stock name heading passes TTStockID, as it stands at click time, to
                // popupLinkClicked.
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => popupLinkClicked(TTStockID)));
                builder.AddContent(8, TTStockName);
                builder.CloseElement();
                builder.AddMarkupContent(9, "<hr style='margin-top:10px'>");

                // With no quoteItemID, or with one but no override, only an empty spacer is
                // emitted; the two spacers differ just in top margin. Pricing and purchase details
                // appear only when a quote item exists and the override is on.
                if (!quoteItemID.HasValue)
                {
                    builder.AddMarkupContent(10, "<div style='margin-top: -10px'><div style='float:left;width:57%'></div></div>");
                }
                else if (!overridden)
                {
                    builder.AddMarkupContent(11, "<div style='margin-top: 10px'><div style='float:left;width:57%'></div></div>");
                }
                else
                {
                    builder.OpenRegion(12);
                    RenderPurchaseDetails(builder);
                    builder.CloseRegion();
                }

                builder.OpenElement(13, "div");
                builder.AddMarkupContent(14, "<hr>");
                builder.OpenElement(15, "p");
                builder.AddAttribute(16, "style", "margin-top:-11px");
                // The single space separates the content text from the preceding line break in the
                // inline flow.
                builder.AddContent(17, " ");
                builder.AddContent(18, TTContent);
                // Closes, in order, the paragraph, the hr wrapper, the info div and the outer
                // democontent div that were opened above.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // TTContent is compared with an empty string only, so a null TTContent still passes
            // this check and renders an empty card.
            if (!TTVis && TTContent != "")
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "id", "democontent");
                builder.AddAttribute(21, "class", "democontent");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "info");
                builder.OpenElement(24, "div");
                builder.OpenElement(25, "p");
                builder.AddAttribute(26, "style", "margin-top:-11px");
                builder.AddContent(27, " ");
                builder.AddContent(28, TTContent);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Shows pricing and purchase figures for a quote item. Each line is emitted only when its
        /// nullable value has a value, so missing figures are omitted instead of shown as zero.
        /// </summary>
        private void RenderPurchaseDetails(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "margin-top: 10px");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "float:left;width:57%");
            builder.AddMarkupContent(4, "<h6 style='margin-top:-11px'>Pricing</h6>");

            if (totalPrice.HasValue)
            {
                builder.OpenElement(5, "p");
                builder.AddAttribute(6, "style", "margin-top:-11px");
                builder.AddContent(7, "Total Price: ");
                // C2 formats as currency with two decimals in the current culture. For example,
                // 1234.5 under en-US renders as $1,234.50.
                builder.AddContent(8, totalPrice.Value.ToString("C2", CultureInfo.CurrentCulture));
                builder.CloseElement();
            }

            if (totalCost.HasValue)
            {
                builder.OpenElement(9, "p");
                builder.AddAttribute(10, "style", "margin-top:-11px");
                builder.AddContent(11, "Total Cost: ");
                builder.AddContent(12, totalCost.Value.ToString("C2", CultureInfo.CurrentCulture));
                builder.CloseElement();
            }

            builder.AddMarkupContent(13, "<h6 style='margin-top:-11px'>Purchase</h6>");

            if (TotalAmountLeftRec.HasValue)
            {
                builder.OpenElement(14, "p");
                builder.AddAttribute(15, "style", "margin-top:-11px");
                builder.AddContent(16, "Remaining to be Received: ");
                // F without a precision uses the culture's default decimal digits. Under en-US, 3
                // renders as 3.00.
                builder.AddContent(17, TotalAmountLeftRec.Value.ToString("F"));
                builder.CloseElement();
            }

            // A null GoodsFullyReceived prints neither the Yes line nor the No line.
            if (GoodsFullyReceived.HasValue)
            {
                if (GoodsFullyReceived.Value)
                {
                    builder.AddMarkupContent(18, "<p style='margin-top:-11px'>Goods Recevied: Yes</p>");
                }
                else
                {
                    builder.AddMarkupContent(19, "<p style='margin-top:-11px'>Goods Recevied: No</p>");
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the searchable stock dropdown used when the field is not in browse mode. It binds
        /// the selected StockID to CustomStockDropValue and routes selection, filtering, change and
        /// popup events to the class's handlers.
        /// </summary>
        private void RenderStockPicker(RenderTreeBuilder builder, bool overridden)
        {
            builder.OpenComponent<SfDropDowns.SfDropDownList<long?, MiniStock>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "ID", "PartsSearch");
            builder.AddAttribute(3, "Width", "calc(100%)");
            builder.AddAttribute(4, "CssClass", "e-multi-column");
            // Readonly is passed only with the override. Without it, the attribute is never
            // supplied and the dropdown keeps its own default.
            if (overridden)
            {
                builder.AddAttribute(5, "Readonly", readOn);
            }
            builder.AddAttribute(6, "Enabled", Disabled);
            builder.AddAttribute(7, "ShowClearButton", true);
            builder.AddAttribute(8, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(9, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(10, "Placeholder", genericPickerVal);
            // allowFilt decides whether the filter bar is shown. Its typed text raises the
            // Filtering event, which is routed to CCFilter.
            builder.AddAttribute(11, "AllowFiltering", allowFilt);
            builder.AddAttribute(12, "PopupHeight", "400px");
            // Items come from DataSourceObs. The Name field supplies the displayed text and
            // StockID supplies the bound value, as set in the field settings below.
            builder.AddAttribute(13, "DataSource", DataSourceObs);
            builder.AddAttribute(14, "Value", CustomStockDropValue);
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<long?>(this, value => CustomStockDropValue = value));
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<long?>>)(() => CustomStockDropValue));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDropDowns.DropDownListTemplates<MiniStock>>(0);
                content.AddAttribute(1, "NoRecordsTemplate", (RenderFragment)RenderNoRecords);
                content.AddAttribute(2, "HeaderTemplate", (RenderFragment)(header => RenderPickerHeader(header, overridden)));
                // The item template is a RenderFragment of MiniStock, so each popup row is drawn
                // by RenderPickerItem for that item. Passing !overridden here and to PickerColumns
                // in the header keeps the row columns identical to the header columns.
                content.AddAttribute(3, "ItemTemplate", (RenderFragment<MiniStock>)(item => row => RenderPickerItem(row, item, !overridden)));
                content.CloseComponent();

                content.OpenComponent<SfDropDowns.DropDownListFieldSettings>(4);
                content.AddAttribute(5, "Text", "Name");
                content.AddAttribute(6, "Value", "StockID");
                content.CloseComponent();

                content.OpenComponent<SfDropDowns.DropDownListEvents<long?, MiniStock>>(7);
                content.AddAttribute(8, "OnValueSelect", EventCallback.Factory.Create<SfDropDowns.SelectEventArgs<MiniStock>>(this, onValueSelectmu));
                content.AddAttribute(9, "Filtering", EventCallback.Factory.Create<SfDropDowns.FilteringEventArgs>(this, CCFilter));
                content.AddAttribute(10, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<long?, MiniStock>>(this, onValueChange));
                content.AddAttribute(11, "OnClose", EventCallback.Factory.Create<SfDropDowns.PopupEventArgs>(this, OnClose));
                // OnOpen is wrapped in an Action because the handler takes no event arguments.
                content.AddAttribute(12, "OnOpen", EventCallback.Factory.Create<SfDropDowns.BeforeOpenEventArgs>(this, new Action(OnOpen)));
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, value => genericAssetPicker = (SfDropDowns.SfDropDownList<long?, MiniStock>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Content shown when the dropdown has no matching items. With a stockCount of zero, it
        /// offers an Add Item button, but only when canEdit, canCreate and DescriptionDisabled are
        /// all true; otherwise it leaves an empty span. With any other count, it shows a prompt to
        /// start searching.
        /// </summary>
        private void RenderNoRecords(RenderTreeBuilder builder)
        {
            if (stockCount == 0)
            {
                builder.OpenElement(0, "span");
                if (canEdit && canCreate && DescriptionDisabled)
                {
                    builder.OpenComponent<SfButton>(1);
                    builder.AddAttribute(2, "Disabled", readOn);
                    builder.AddAttribute(3, "Content", "Add Item");
                    builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openCreateStock));
                    builder.AddAttribute(5, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                    builder.AddAttribute(6, "type", "button");
                    builder.AddAttribute(7, "CssClass", "e-link");
                    builder.AddComponentReferenceCapture(8, value => newCustBut = (SfButton)value);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(9, "<span>Start searching to find a record</span>");
            }
        }

        /// <summary>
        /// Builds the popup header: a price list filter row, a category row with a dependent
        /// sub-category, and a column title row. Each filter row routes mousedown to testac.
        /// </summary>
        private void RenderPickerHeader(RenderTreeBuilder builder, bool overridden)
        {
            // With the override, the inner column keeps its default margin. Without it, the column
            // is pulled left by the same 10px as the row.
            string columnStyle = overridden ? null : "margin-left: -10px;";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, "style", "margin-left: -10px;");
            builder.AddAttribute(3, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, testac));
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col mr-2");
            builder.AddAttribute(6, "style", columnStyle);
            builder.OpenRegion(7);
            RenderFilterList<CoreModels.StockPriceList>(builder, "Price List", _StockPriceLists, selStockPriceList,
                value => selStockPriceList = value, () => selStockPriceList, onValueChangePL, "StockPriceListID", "PriceListName");
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row");
            builder.AddAttribute(10, "style", "margin-left: -10px;");
            builder.AddAttribute(11, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, testac));
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col");
            builder.AddAttribute(14, "style", columnStyle);
            builder.OpenRegion(15);
            RenderFilterList<CoreModels.StockListCategory>(builder, "Category", _StockListCategory, selStockListCat,
                value => selStockListCat = value, () => selStockListCat, onValueChangeSLC, "StockCategoryID", "Name");
            builder.CloseRegion();
            builder.CloseElement();

            // The sub-category filter appears only after a category has been chosen. Clearing the
            // category removes the sub-category filter from the header.
            if (selStockListCat.HasValue)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "col mr-2");
                builder.OpenRegion(18);
                // The sub-category list also uses StockCategoryID as its value field, so
                // selStockListSubCat holds that id from the chosen sub-category row.
                RenderFilterList<CoreModels.StockListSubCategory>(builder, "Sub Category", _StockListSubCategory, selStockListSubCat,
                    value => selStockListSubCat = value, () => selStockListSubCat, onValueChangeSLSC, "StockCategoryID", "Name");
                builder.CloseRegion();
                builder.CloseElement();
            }
            builder.CloseElement();

            // A null column list means the page type has no column layout, and the title table is
            // skipped entirely.
            List<string> columns = PickerColumns(!overridden);
            if (columns != null)
            {
                // Builds a single header row from the column names. For example, Name and Price
                // produce one table with two th cells.
                builder.AddMarkupContent(19, "<table><tr>" + string.Concat(columns.Select(column => "<th>" + column + "</th>")) + "</tr></table>");
            }
        }

        /// <summary>
        /// Generic single-select filter dropdown shared by the three header filters. Callers pass
        /// the data, the current int? selection, a setter and expression for binding, a change
        /// handler, and the value and text field names of the item type.
        /// </summary>
        private void RenderFilterList<TItem>(RenderTreeBuilder builder, string placeholder, IEnumerable<TItem> dataSource, int? value,
            Action<int?> setValue, Expression<Func<int?>> valueExpression,
            Action<SfDropDowns.ChangeEventArgs<int?, TItem>> valueChange, string valueField, string textField)
        {
            builder.OpenComponent<SfDropDowns.SfDropDownList<int?, TItem>>(0);
            builder.AddAttribute(1, "ID", "PartsSearch");
            builder.AddAttribute(2, "EnableVirtualization", false);
            builder.AddAttribute(3, "AllowFiltering", false);
            // Filtering is off and the list is always editable, whatever readOn is, so the header
            // filters stay usable as plain pickers.
            builder.AddAttribute(4, "Readonly", false);
            builder.AddAttribute(5, "ShowClearButton", true);
            builder.AddAttribute(6, "Width", "calc(99%)");
            builder.AddAttribute(7, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(8, "Placeholder", placeholder);
            builder.AddAttribute(9, "DataSource", dataSource);
            builder.AddAttribute(10, "Value", value);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(12, "ValueExpression", valueExpression);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDropDowns.DropDownListEvents<int?, TItem>>(0);
                // Every filter reports its popup closing and opening to the same closedchild,
                // openedchild and OnCloseC handlers, so those handlers cannot tell which filter
                // fired. Only ValueChange is specific to each filter.
                content.AddAttribute(1, "Closed", EventCallback.Factory.Create<SfDropDowns.ClosedEventArgs>(this, closedchild));
                content.AddAttribute(2, "OnOpen", EventCallback.Factory.Create<SfDropDowns.BeforeOpenEventArgs>(this, openedchild));
                content.AddAttribute(3, "ValueChange", EventCallback.Factory.Create<SfDropDowns.ChangeEventArgs<int?, TItem>>(this, valueChange));
                content.AddAttribute(4, "OnClose", EventCallback.Factory.Create<SfDropDowns.PopupEventArgs>(this, OnCloseC));
                content.CloseComponent();

                content.OpenComponent<SfDropDowns.DropDownListFieldSettings>(5);
                content.AddAttribute(6, "Value", valueField);
                content.AddAttribute(7, "Text", textField);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws one popup row as a table with one cell for each column from PickerColumns. When
        /// that returns null, the row renders nothing, so the item is present in the list but has
        /// no visible content.
        /// </summary>
        private void RenderPickerItem(RenderTreeBuilder builder, MiniStock item, bool includeInvoices)
        {
            List<string> columns = PickerColumns(includeInvoices);
            if (columns == null)
            {
                return;
            }

            builder.OpenElement(0, "table");
            builder.OpenElement(1, "tbody");
            builder.OpenElement(2, "tr");
            foreach (string column in columns)
            {
                // Maps each column name to a MiniStock property. The discard arm covers Price, the
                // only other name PickerColumns can return, and shows SellingPrice.
                object value = column switch
                {
                    "Name" => item.Name,
                    "Description" => item.Description,
                    "Type" => item.StockType,
                    _ => item.SellingPrice
                };
                builder.OpenElement(3, "td");
                builder.AddContent(4, value);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Chooses the picker columns from the runtime type of pageData and the window width. Only
        /// Stock, Stock_Alternates, Activities_Items, Orders, and Sales_Invoices when
        /// includeInvoices is true produce columns; a null pageData or any other type gives null.
        /// </summary>
        private List<string> PickerColumns(bool includeInvoices)
        {
            if (pageData == null)
            {
                return null;
            }

            Type type = pageData.GetType();
            // Priced pages add a Price column. Sales_Invoices counts as priced only when
            // includeInvoices is true, which happens when the tooltip override is off.
            bool priced = type == typeof(CoreModels.Activities_Items)
                || type == typeof(CoreModels.Orders)
                || (includeInvoices && type == typeof(CoreModels.Sales_Invoices));
            bool alternate = type == typeof(CoreModels.Stock_Alternates);
            if (!priced && !alternate && type != typeof(CoreModels.Stock))
            {
                return null;
            }

            // Width bands decide which columns fit. Under 500 is narrow. Between 501 and 999 is
            // medium. Description appears only outside both bands.
            bool narrow = windowWidth < 500;
            bool medium = !narrow && windowWidth > 500 && windowWidth < 1000;

            // Worked cases: an Orders page at 1200 gives Name, Description, Type, Price. At 700 it
            // gives Name, Type, Price. At 400 it gives Name, Price. A Stock page at 1200 gives
            // Name, Description.
            var columns = new List<string> { "Name" };
            if (!narrow && !medium)
            {
                columns.Add("Description");
            }
            if (!narrow && (priced || alternate))
            {
                columns.Add("Type");
            }
            if (priced)
            {
                columns.Add("Price");
            }
            return columns;
        }

        /// <summary>
        /// Builds the editable quick-entry row: a text box bound to BrowseDescription, then at most
        /// one of a tick or plus button, then a speech button. Focus and blur on the text box go to
        /// focusBox and blurBox.
        /// </summary>
        private void RenderQuickEntry(RenderTreeBuilder builder)
        {
            // Treats both null and empty as no description. This flag decides which action button
            // is shown.
            bool noDescription = BrowseDescription == "" || BrowseDescription == null;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.OpenComponent<SfTextBox>(4);
            builder.AddAttribute(5, "Placeholder", "Type here or click browse");
            builder.AddAttribute(6, "ID", "broesetb3");
            builder.AddAttribute(7, "Readonly", false);
            builder.AddAttribute(8, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, focusBox));
            builder.AddAttribute(9, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, blurBox));
            builder.AddAttribute(10, "Multiline", false);
            builder.AddAttribute(11, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(12, "Value", BrowseDescription);
            builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BrowseDescription = value));
            builder.AddAttribute(14, "ValueExpression", (Expression<Func<string>>)(() => BrowseDescription));
            builder.CloseComponent();
            builder.CloseElement();

            // The tick button appears only while the box is empty and showTick is set. The plus
            // button appears only when text exists and TTStockID is 0. In every other case,
            // neither button appears.
            if (noDescription && showTick)
            {
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "mr-2");
                builder.OpenComponent<SfButton>(17);
                // Suppresses the browser's default handling of key presses on the button, so
                // typing near it does not trigger it. The same is done for each action button.
                builder.AddEventPreventDefaultAttribute(18, "onkeypress", true);
                builder.AddAttribute(19, "type", "button");
                builder.AddAttribute(20, "id", "addinvbut");
                builder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, checkItem));
                builder.AddAttribute(22, "CssClass", "e-success e-outline");
                builder.AddAttribute(23, "style", ActionButtonStyle);
                builder.AddAttribute(24, "ChildContent", (RenderFragment)(icon => icon.AddMarkupContent(0, "<i class=\"fa-regular fa-square-check\"></i>")));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (!noDescription && TTStockID == 0)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "mr-2");
                builder.OpenComponent<SfButton>(27);
                builder.AddEventPreventDefaultAttribute(28, "onkeypress", true);
                builder.AddAttribute(29, "type", "button");
                builder.AddAttribute(30, "id", "addinvbut");
                // The plus button stays visible but is disabled while newDis is true.
                builder.AddAttribute(31, "Disabled", newDis);
                builder.AddAttribute(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, addItem));
                builder.AddAttribute(33, "CssClass", "e-info e-outline");
                builder.AddAttribute(34, "style", ActionButtonStyle);
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(icon => icon.AddMarkupContent(0, "<i class=\"fa-regular fa-square-plus\"></i>")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The icon depends on two flags. With startedDict, it is a static microphone.
            // Otherwise it is an animated listening icon while talking, and an animated stop icon
            // when not.
            RenderFragment speechIcon = startedDict
                ? icon => icon.AddMarkupContent(0, "<i class=\"fa-duotone fa-microphone fa-xl\"></i>")
                : icon =>
                {
                    icon.OpenElement(0, "i");
                    icon.AddAttribute(1, "class", talking ? "fa-solid fa-ear-listen fa-xl fa-beat-fade" : "fa-solid fa-circle-stop fa-xl fa-beat-fade");
                    icon.AddAttribute(2, "style", "color: #ffffff;");
                    icon.CloseElement();
                };

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "mr-2");
            // The sequence number changes with startedDict (38 or 39), so toggling it makes the
            // diff replace the button with a new instance instead of updating the existing one.
            builder.OpenComponent<SfButton>(startedDict ? 38 : 39);
            // The speech button is disabled while talking is true, so startSpeech cannot be
            // triggered again until talking clears.
            builder.AddAttribute(40, "Disabled", talking);
            builder.AddAttribute(41, "CssClass", startedDict ? "e-success e-outline" : "e-success");
            builder.AddAttribute(42, "style", ActionButtonStyle);
            builder.AddEventPreventDefaultAttribute(43, "onkeypress", true);
            builder.AddAttribute(44, "type", "button");
            builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, startSpeech));
            builder.AddAttribute(46, "ChildContent", speechIcon);
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the outer row div, which holds the text box column and the button columns
            // added above.
            builder.CloseElement();
        }
    }
}
