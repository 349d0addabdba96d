/*
 * Renders the rows of a quote or invoice items table as Blazor markup: one row per listed item,
 * plus optional indented rows for bundle children. BuildRenderTree reads the inherited tps state
 * to choose what to show. For an order it renders the order category; for an invoice it renders
 * the invoice category and then the change-order category. RenderItems walks the items and hands
 * each column to RenderCell, RenderStockCode or RenderDescription, and the flags on tps.thePage
 * decide which columns appear. setOrder and setInvoice store their record on tps and then run
 * setColorScheme, which sets fonts through JS interop by the same element ids the rows carry.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable

{
    [Route("/PDFQuoteTemplates/ItemEstimateItem")]
    public class ItemEstimateItem : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The two span styles differ only by a zero-radius blur filter. Each column picks one from
        /// the invoice flag and tps.isSub.
        /// </summary>
        private const string PlainStyle = "text-align: right;";
        private const string BlurStyle = "text-align: right;filter: blur(0px);";
        private const string UnitsPriceClass = "quoted-items-units-price";
        /// <summary>
        /// These are empty placeholder cells that keep later columns aligned. Their widths match
        /// the filled cells they stand in for: ref 8%, units 11%, rate 13%.
        /// </summary>
        private const string EmptyRefCell = "<div style=\"text-align: left;float:left;width:8%\" class><div class=\"bundles-items-row-column\"><span></span></div></div>";
        private const string EmptyUnitsCell = "<div style=\"text-align: right;float:right;width:11%\" class><div class=\"bundles-items-row-column\"><span></span></div></div>";
        private const string EmptyRateCell = "<div style=\"text-align: right;float:right;width:13%\" class><div class=\"bundles-items-row-column\"><span></span></div></div>";

        /// <summary>
        /// Created once on first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<ItemEstimateItem> ObjectReference;
        /// <summary>
        /// A new wrapper is assigned on every setColorScheme call, and only DisposeAsync disposes
        /// it.
        /// </summary>
        TemplateJsInterop JS { get; set; }
        [Parameter] public string index { get; set; } = "1";
        [Parameter] public string name { get; set; } = " Description text Description text Description text Description text Description text Description text Description text Description text Description text Description text Description text";
        [Parameter] public string stockc { get; set; } = "Stock Code";
        [Parameter] public string quantity { get; set; } = "2.65";
        [Parameter] public string uom { get; set; } = "lm";
        [Parameter] public string allowance { get; set; } = "yes";
        [Parameter] public string priceinc { get; set; } = "$22";
        [Inject] IJSRuntime JsRuntime { get; set; }

        [Parameter] public mibetix.shared.ModelsCore.Orders_Items_Cats cat { get; set; }
        [Parameter] public mibetix.shared.ModelsCore.Invoices_Items_Cats invcat { get; set; }
        [Parameter] public mibetix.shared.ModelsCore.Change_Orders_Cats invchange { get; set; }
        [Parameter] public EmailerTypes emailType { get; set; }

        /// <summary>
        /// Suffix appended to OrderItemID to build each row's DOM id, for example OrderItemID 42
        /// with suffix "qt" gives "42qt". Rendering and setColorScheme must build the id the same
        /// way, or the font calls miss their rows.
        /// </summary>
        [Parameter] public string titleTextCol { get; set; }
        public string titleTextCol1 { get; set; }
        public string titleTextCol2 { get; set; }
        public string titleTextCol3 { get; set; }
        public string titleTextCol4 { get; set; }
        public string titleTextCol5 { get; set; }
        public string titleTextCol6 { get; set; }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Guarded by firstRender so the component holds only one reference for its lifetime.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {


        }
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Applies tps.fontStyle and tps.fontSize to each row by id, so it only has an effect once
        /// the rows are in the DOM. It visits every top-level item and every non-null Child list,
        /// including items that RenderItems filters out or does not expand. It does not visit
        /// invchange items.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);




            if (cat != null)
            {
                // ToList makes the loop run over a copy, so the awaited JS calls do not iterate
                // the live collection.
                foreach (QuickEstimateItemSelection ordItem in cat.QuoteItemsGridData.ToList())
                {
                    var titleTextColT = ordItem.OrderItemID.ToString() + titleTextCol;
                    await JS.changeFont(tps.fontStyle, titleTextColT);
                    await JS.changeFontSize(tps.fontSize, titleTextColT);

                    if (ordItem.Child != null)
                    {
                        foreach (QuickEstimateItemSelection ordItemBun in ordItem.Child.ToList())
                        {
                            var titleTextColTB = ordItemBun.OrderItemID.ToString() + titleTextCol;
                            await JS.changeFont(tps.fontStyle, titleTextColTB);
                            await JS.changeFontSize(tps.fontSize, titleTextColTB);
                        }
                    }

                }
            }

            if (invcat != null)
            {
                foreach (QuickEstimateItemSelection ordItem in invcat.QuoteItemsGridData.ToList())
                {
                    var titleTextColT = ordItem.OrderItemID.ToString() + titleTextCol;
                    await JS.changeFont(tps.fontStyle, titleTextColT);
                    await JS.changeFontSize(tps.fontSize, titleTextColT);

                    if (ordItem.Child != null)
                    {
                        foreach (QuickEstimateItemSelection ordItemBun in ordItem.Child.ToList())
                        {
                            var titleTextColTB = ordItemBun.OrderItemID.ToString() + titleTextCol;
                            await JS.changeFont(tps.fontStyle, titleTextColTB);
                            await JS.changeFontSize(tps.fontSize, titleTextColTB);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rounds to whole inches, then splits them into feet and the remaining inches. For
        /// example, 31.8 rounds to 32, which gives 2'8". Zero, negative and NaN input all fall to
        /// the else branch and give 0'0".
        /// </summary>
        public string ToFeetInches(double inches)
        {
            if (inches > 0)
            {
                var totalInches = Math.Round(inches);
                var result = new KeyValuePair<int, double>((int)totalInches / 12, totalInches % 12);
                return $"{result.Key}'{result.Value}\"";
            }
            else
            {
                return $"{0}'{0}\"";
            }
        }
        /// <summary>
        /// Divides by 36 and rounds to two decimals, formatted with the current culture. For
        /// example, 90 gives 2.5. Input that is not positive returns "0".
        /// </summary>
        public string ToYards(double inches)
        {
            if (inches > 0)
            {
                double yards = Math.Round(inches / 36,2);
                return $"{yards}";
            }
            else
            {
                return $"0";
            }
        }
        /// <summary>
        /// Stores the invoice and reapplies fonts, but does not call StateHasChanged. It always
        /// returns true.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {

            tps.invoice = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setOrder(MiniOrder oo)
        {

            tps.order = oo;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// Unlike setOrder and setInvoice, this re-renders but does not run setColorScheme.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {

            tps.job = jj;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Releases only the object reference. The JS wrapper is left for DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Each RenderItems call opens its own region with a fixed sequence of 1, 2 or 3, so
        /// sequence numbers inside each region restart at 0 without clashing across branches.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n");
            if (!tps.isInvoice)
            {
                if (tps.order != null && cat != null && cat.QuoteItemsGridData != null)
                {
                    RenderItems(builder, 1, cat.QuoteItemsGridData, false);
                }
            }
            else
            {
                // In the invoice branch, both blocks can render, one after the other, when invcat
                // and invchange are both set. Only invoice rows get the invoice styles.
                if (tps.invoice != null && invcat != null && invcat.QuoteItemsGridData != null)
                {
                    RenderItems(builder, 2, invcat.QuoteItemsGridData, true);
                }
                if (tps.invoice != null && invchange != null && invchange.QuoteItemsGridData != null)
                {
                    RenderItems(builder, 3, invchange.QuoteItemsGridData, false);
                }
            }
        }

        /// <summary>
        /// Excludes only items whose AppearOnForm is true; items where it is null or false are
        /// listed.
        /// </summary>
        private static bool IsListed(QuickEstimateItemSelection x)
        {
            return x.AppearOnForm != true;
        }

        private void RenderItems(RenderTreeBuilder builder, int sequence, IEnumerable<QuickEstimateItemSelection> items, bool invoiceItemStyles)
        {
            builder.OpenRegion(sequence);
            foreach (QuickEstimateItemSelection ordItem in items.Where(IsListed).ToList())
            {
                RenderItemRow(builder, 0, ordItem, invoiceItemStyles);

                // Child rows appear only when the page includes bundle items and the item is a
                // bundle parent with a BundleGroup value. Children are filtered with the same rule
                // as their parents.
                if (tps.thePage != null && tps.thePage.IncludebundlleItems == true && ordItem.BundleParent == true && ordItem.BundleGroup.HasValue)
                {
                    foreach (QuickEstimateItemSelection ordItemBun in ordItem.Child.Where(IsListed).ToList())
                    {
                        RenderBundleRow(builder, 1, ordItemBun);
                    }
                }
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Each column is conditional on a page flag, except units, which falls back to an empty
        /// placeholder so the rate and PCS cells keep their positions.
        /// </summary>
        private void RenderItemRow(RenderTreeBuilder builder, int sequence, QuickEstimateItemSelection ordItem, bool invoiceItemStyles)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", ordItem.OrderItemID.ToString() + titleTextCol);
            builder.AddAttribute(2, "class", "row quoted-item-row");

            if (tps.thePage != null && tps.thePage.ShowRef == true)
            {
                // A null itemIndexs renders as an empty reference cell.
                RenderCell(builder, 3, "text-align: left;float:left;width:8%", "quoted-item-ref", null,
                    ordItem.itemIndexs == null ? "" : ordItem.itemIndexs.ToString());
            }

            RenderStockCode(builder, 4, ordItem.stockCode);

            if (tps.thePage != null && tps.thePage.ShowDescriptionLine == true)
            {
                RenderDescription(builder, 5, "flex-grow: 1;text-align: left;float:left;width:27%;padding-left:6px", ordItem, true);
            }

            if (tps.thePage != null && tps.thePage.ShowQuantities == true)
            {
                // Quantity uses PlainStyle for sub views or invoice rows and BlurStyle otherwise.
                // The units cell below uses BlurStyle only for invoice rows, and the rate cell
                // uses it only for invoice rows outside sub views.
                var quantityStyle = tps.isSub || invoiceItemStyles ? PlainStyle : BlurStyle;
                RenderCell(builder, 6, "text-align: right;float:right;width:13%", UnitsPriceClass, quantityStyle,
                    FormatQuantity(ordItem.DisplayQuantity, ordItem.UnitofMeasureID));
            }

            if (ShowsUnits())
            {
                RenderCell(builder, 7, "text-align: right;float:right;width:11%", UnitsPriceClass, invoiceItemStyles ? BlurStyle : PlainStyle,
                    UnitName(ordItem.UnitofMeasureID));
            }
            else
            {
                builder.AddMarkupContent(8, EmptyUnitsCell);
            }

            if (tps.thePage != null && tps.thePage.ShowRate == true)
            {
                var rateStyle = invoiceItemStyles && !tps.isSub ? BlurStyle : PlainStyle;
                RenderCell(builder, 9, "text-align: right;float:right;width:13%", UnitsPriceClass, rateStyle,
                    Math.Round(ordItem.totalPrice ?? decimal.Zero, 2).ToString("C2", CultureInfo.CurrentCulture));
            }

            if (tps.thePage != null && tps.thePage.IsPCS == true)
            {
                // ProvisionalSum true prints "yes"; false or null prints "no".
                RenderCell(builder, 10, "text-align: right;float:right;width:14%;padding-right: 0px;", UnitsPriceClass, null,
                    ordItem.ProvisionalSum == true ? "yes" : "no");
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Bundle child rows are indented and shaded. The ref and rate columns become empty
        /// placeholders, the description never shows a serial, and the units cell is 13% wide
        /// instead of the parent's 11%.
        /// </summary>
        private void RenderBundleRow(RenderTreeBuilder builder, int sequence, QuickEstimateItemSelection ordItemBun)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", ordItemBun.OrderItemID.ToString() + titleTextCol);
            builder.AddAttribute(2, "class", "row bundles-items-row");
            builder.AddAttribute(3, "style", "margin-left:18px;background:#f0f0f0;");

            if (tps.thePage != null && tps.thePage.ShowRef == true)
            {
                builder.AddMarkupContent(4, EmptyRefCell);
            }

            RenderStockCode(builder, 5, ordItemBun.stockCode);

            if (tps.thePage != null && tps.thePage.ShowDescriptionLine == true)
            {
                RenderDescription(builder, 6, "flex-grow: 1;text-align: left;float:left;width:27%", ordItemBun, false);
            }

            if (tps.thePage != null && tps.thePage.ShowQuantities == true)
            {
                RenderCell(builder, 7, "text-align: right;float:right;width:13%", UnitsPriceClass, tps.isSub ? PlainStyle : BlurStyle,
                    FormatQuantity(ordItemBun.DisplayQuantity, ordItemBun.UnitofMeasureID));
            }

            if (ShowsUnits())
            {
                RenderCell(builder, 8, "text-align: right;float:right;width:13%", UnitsPriceClass, PlainStyle,
                    UnitName(ordItemBun.UnitofMeasureID));
            }
            else
            {
                builder.AddMarkupContent(9, EmptyUnitsCell);
            }

            if (tps.thePage != null && tps.thePage.ShowRate == true)
            {
                builder.AddMarkupContent(10, EmptyRateCell);
            }

            if (tps.thePage != null && tps.thePage.IsPCS == true)
            {
                RenderCell(builder, 11, "text-align: right;float:right;width:14%;padding-right: 8px;", UnitsPriceClass, null,
                    ordItemBun.ProvisionalSum == true ? "yes" : "no");
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderStockCode(RenderTreeBuilder builder, int sequence, string stockCode)
        {
            // The stock code column is suppressed when descriptions show the code as a sub-line,
            // so the code does not appear twice in a row.
            if (tps.thePage != null && tps.thePage.ShowStockCode == true && tps.thePage.ShowInvDesciptionAsSub != true)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "quotes-items-code");
                builder.OpenElement(2, "span");
                builder.AddContent(3, stockCode);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseRegion();
            }
        }

        private void RenderDescription(RenderTreeBuilder builder, int sequence, string style, QuickEstimateItemSelection item, bool showSerial)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", style);
            builder.AddAttribute(2, "class");
            builder.OpenElement(3, "span");
            // Precedence is as follows. A traced item that is not a trace parent shows its serial
            // number when showSerial is set. Otherwise, if the page shows codes as a sub-line and
            // a stock code exists, the code is shown above the description. Otherwise the
            // description alone is shown. tps.thePage is dereferenced without a null check, so
            // callers only reach this with a non-null page.
            if (showSerial && item.TraceGroup.HasValue && item.TraceParent != true)
            {
                builder.AddContent(4, "Serial: ");
                builder.AddContent(5, item.SerialNumber);
            }
            else if (tps.thePage.ShowInvDesciptionAsSub == true && !string.IsNullOrEmpty(item.stockCode))
            {
                builder.AddContent(6, item.stockCode);
                // Added as markup so the line break is not escaped, while the code and description
                // go through AddContent and are HTML-encoded.
                builder.AddMarkupContent(7, " <br> ");
                builder.AddContent(8, item.Description);
            }
            else
            {
                builder.AddContent(9, item.Description);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a cell as an outer div, an inner div and a span. A null spanStyle omits the
        /// span's style attribute entirely. Content is an object, so callers pass either strings or
        /// rounded decimals.
        /// </summary>
        private static void RenderCell(RenderTreeBuilder builder, int sequence, string cellStyle, string innerClass, string spanStyle, object content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", cellStyle);
            builder.AddAttribute(2, "class");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", innerClass);
            builder.OpenElement(5, "span");
            if (spanStyle != null)
            {
                builder.AddAttribute(6, "style", spanStyle);
            }
            builder.AddContent(7, content);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Units show only when the page asks for them and at least one measure is loaded.
        /// </summary>
        private bool ShowsUnits()
        {
            return tps.thePage != null && tps._Measures != null && tps._Measures.Count > 0 && tps.thePage.ShowUnits == true;
        }

        /// <summary>
        /// Returns the first measure with a matching ID, or null when there is none.
        /// </summary>
        private MiniUOM FindMeasure(int? unitofMeasureID)
        {
            return tps._Measures.FirstOrDefault(x => x.MeasureID == unitofMeasureID);
        }

        /// <summary>
        /// A missing ID and an unmatched ID both give an empty unit name.
        /// </summary>
        private string UnitName(int? unitofMeasureID)
        {
            if (!unitofMeasureID.HasValue)
            {
                return "";
            }
            return FindMeasure(unitofMeasureID)?.Name ?? "";
        }

        /// <summary>
        /// The feet branch applies when any measure name contains "lf" and any contains "sf", and
        /// it takes priority over the yard branch. Within a branch, only an exact unit name of
        /// lf/cf/sf (or ly/cy/sy) is converted; other units fall back to three decimals. For
        /// example, 2.65 with unit "lf" becomes 31.8 inches, shown as 2'8". A quantity of 2.5 with
        /// unit "sy" becomes 90, shown as 2.5.
        /// </summary>
        private object FormatQuantity(decimal displayQuantity, int? unitofMeasureID)
        {
            if (tps != null && tps._Measures != null
                && tps._Measures.Any(x => x.Name.Contains("lf"))
                && tps._Measures.Any(x => x.Name.Contains("sf")))
            {
                var unitName = FindMeasure(unitofMeasureID)?.Name;
                if (unitName == "lf" || unitName == "cf" || unitName == "sf")
                {
                    return ToFeetInches((double)(displayQuantity * 12));
                }
                return Math.Round(displayQuantity, 3);
            }

            if (tps != null && tps._Measures != null
                && tps._Measures.Any(x => x.Name.Contains("ly"))
                && tps._Measures.Any(x => x.Name.Contains("sy")))
            {
                var unitName = FindMeasure(unitofMeasureID)?.Name;
                if (unitName == "ly" || unitName == "cy" || unitName == "sy")
                {
                    return ToYards((double)(displayQuantity * 36));
                }
                return Math.Round(displayQuantity, 3);
            }

            return Math.Round(displayQuantity, 3);
        }

        /// <summary>
        /// Disposes the JS wrapper, when one was created, and the object reference. Dispose below
        /// releases only the reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
