/*
 * Renders the totals block of an emailed items summary. Nested layout divs hold a right-aligned
 * table of label/value rows: Sub Total, Tax and Incl. Tax, preceded by Original Invoice and
 * Original Tax when tps has change orders. The table is emitted only when tps.thePage exists with
 * EmailFull set; otherwise only the empty wrapper divs and the style block appear. Row values come
 * from tps selling and tax totals. Row ids are derived at render time from titleTextCol plus a
 * digit suffix, and setColorScheme later sets font and size on those ids through
 * TemplateJsInterop. setOrder, setInvoice and setJob store their argument on tps and then restyle.
 * Disposal mirrors the header component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Text.Json.Nodes;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;

namespace mibetix.PDFQuoteTemplates.Email.ItemsTable
{
    [Route("/PDFQuoteTemplates/EmailItemSummaryTotals")]
    public class EmailItemSummaryTotals : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Added as a bare attribute to every element and to the style tag this component renders.
        /// </summary>
        private const string ScopeId = "b-gzo8g6a2ie";

        /// <summary>
        /// Rows are a two-column grid: the label takes 40% and the value the rest. Divs under
        /// .quote-summary-email-rows alternate backgrounds by element position. Rows of class
        /// quote-summary-row do not match .quote-summary-email-row, so they get no grid layout.
        /// </summary>
        private const string SummaryStyles =
            "\n        .quote-summary-email-body {\n            margin-left: 65%;\n        }\n\n" +
            "        .quote-summary-email {\n            color: #525d6c;\n        }\n\n" +
            "        .quote-summary-email-rows div:nth-child(odd) {\n            background-color: #F6F7F7;\n        }\n\n" +
            "        .quote-summary-email-rows div:nth-child(even) {\n            background-color: #EDEEF0;\n        }\n\n" +
            "        .quote-summary-email-row {\n            display: grid;\n            grid-template-columns: 40% auto;\n           \n        }\n\n" +
            "        .bold {\n            font-weight: 500;\n        }\n\n" +
            "        @page {\n            size: a4;\n            margin: 35px;\n        }\n    ";

        /// <summary>
        /// Null until setColorScheme runs; DisposeAsync only disposes it when set.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string subTotal { get; set; } = "$0";

        [Parameter]
        public string paidTotal { get; set; } = "Needs Imp";

        [Parameter]
        public string Markup { get; set; } = "$0";

        [Parameter]
        public string Discount { get; set; } = "$0";

        [Parameter]
        public string Tax { get; set; } = "$0";

        [Parameter]
        public string totalinc { get; set; } = "$0";

        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// These ids are filled in by BuildSummaryTable as titleTextCol plus "3", "4", "5" or "7";
        /// none of them is assigned titleTextCol2 or titleTextCol6.
        /// </summary>
        public string titleTextCol2 { get; set; }

        public string titleTextCol3 { get; set; }

        public string titleTextCol4 { get; set; }

        public string titleTextCol5 { get; set; }

        public string titleTextCol6 { get; set; }

        public string titleTextCol7 { get; set; }

        public decimal markupvalue { get; set; }

        private DotNetObjectReference<EmailItemSummaryTotals> ObjectReference;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7");
            builder.AddAttribute(4, ScopeId);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(8, ScopeId);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(11, ScopeId);

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "count-column count-column-100");
            builder.AddAttribute(14, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(15, ScopeId);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "width: 100% !important;");
            builder.AddAttribute(18, ScopeId);

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "style", "padding: 0px 0px 36px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(21, ScopeId);

            // Without a page, or with EmailFull not true, no rows are rendered and the suffixed
            // ids stay null.
            if (tps.thePage != null && tps.thePage.EmailFull == true)
            {
                BuildSummaryTable(builder);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Emitted after the wrapper divs close, so the style element is a sibling of the outer
            // div rather than inside it.
            builder.AddMarkupContent(96, "\n\n\n ");
            builder.AddMarkupContent(97, "<style " + ScopeId + ">" + SummaryStyles + "</style>");
        }

        /// <summary>
        /// Opens eight elements (table, tbody, tr, td and four divs) and closes the same eight at
        /// the end. Any element added here needs a matching CloseElement.
        /// </summary>
        private void BuildSummaryTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(22, "table");
            builder.AddAttribute(23, "role", "presentation");
            builder.AddAttribute(24, "cellpadding", "0");
            builder.AddAttribute(25, "cellspacing", "0");
            builder.AddAttribute(26, "width", "100%");
            builder.AddAttribute(27, "border", "0");
            builder.AddAttribute(28, ScopeId);

            builder.OpenElement(29, "tbody");
            builder.AddAttribute(30, ScopeId);
            builder.OpenElement(31, "tr");
            builder.AddAttribute(32, ScopeId);
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(35, "align", "left");
            builder.AddAttribute(36, ScopeId);

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, ScopeId);
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, ScopeId);
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "quote-summary-email quote-summary-email-body");
            builder.AddAttribute(43, ScopeId);
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "quote-summary-email-rows");
            builder.AddAttribute(46, ScopeId);

            // The two original-amount rows appear only when at least one change order exists; an
            // empty or null list skips them.
            if (tps.changeOrders != null && tps.changeOrders.Count > 0)
            {
                // With titleTextCol "tot" the ids become "tot5" and "tot7" here, and "tot3" and
                // "tot4" below. The Sub Total row uses "tot" itself.
                titleTextCol5 = titleTextCol + "5";
                AddSummaryRow(builder, 100, titleTextCol5, "quote-summary-row", "Original Invoice:", tps.SellingTotalOriginalInvoice, false);
                builder.AddMarkupContent(110, "\n");
                titleTextCol7 = titleTextCol + "7";
                AddSummaryRow(builder, 120, titleTextCol7, "quote-summary-row", "Original Tax:", tps.SellingTotalOriginalInvoiceTax, false);
            }

            // Base sequence numbers are spaced 20 apart (100, 120, 140, 160, 180) because
            // AddSummaryRow uses offsets 0–9. The separators take the gaps at 110, 150 and 170, so
            // no two frames share a number.
            AddSummaryRow(builder, 140, titleTextCol, "quote-summary-email-row", "Sub Total:", tps.SellingTotalNoTax, false);
            builder.AddMarkupContent(150, "\n");
            titleTextCol3 = titleTextCol + "3";
            AddSummaryRow(builder, 160, titleTextCol3, "quote-summary-email-row", " Tax: ", tps.TaxTotal, false);
            builder.AddMarkupContent(170, "\n");
            titleTextCol4 = titleTextCol + "4";
            // Only the Incl. Tax value is bold; the other values get no class attribute.
            AddSummaryRow(builder, 180, titleTextCol4, "quote-summary-email-row", " Incl. Tax: ", tps.SellingTotal, true);

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence through sequence + 9. For base 140 that is 140–149, the range kept free by
        /// the caller's spacing.
        /// </summary>
        private void AddSummaryRow(RenderTreeBuilder builder, int sequence, string id, string rowClass, string label, object value, bool boldValue)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "id", id);
            builder.AddAttribute(sequence + 2, "class", rowClass);
            builder.AddAttribute(sequence + 3, ScopeId);
            // The label is inserted as raw markup, not as escaped text, so it must be valid HTML.
            builder.AddMarkupContent(sequence + 4, "<span class=\"bold\" " + ScopeId + ">" + label + "</span>\n");
            builder.OpenElement(sequence + 5, "span");
            // The class attribute is skipped when boldValue is false. Offset 6 then goes unused,
            // and the renderer matches the remaining frames by sequence.
            if (boldValue)
            {
                builder.AddAttribute(sequence + 6, "class", "bold");
            }
            builder.AddAttribute(sequence + 7, "style", "text-align: right;");
            builder.AddAttribute(sequence + 8, ScopeId);
            // The value is passed as an object and rendered through AddContent, which turns it
            // into escaped text.
            builder.AddContent(sequence + 9, value);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Sends font and size for all seven ids, including any still null because their rows were
        /// not rendered. It should therefore follow a render with EmailFull set, so the suffixed
        /// ids hold current values.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFont(tps.fontStyle, titleTextCol3);
            await JS.changeFont(tps.fontStyle, titleTextCol4);
            await JS.changeFont(tps.fontStyle, titleTextCol5);
            await JS.changeFont(tps.fontStyle, titleTextCol6);
            await JS.changeFont(tps.fontStyle, titleTextCol7);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol2);
            await JS.changeFontSize(tps.fontSize, titleTextCol3);
            await JS.changeFontSize(tps.fontSize, titleTextCol4);
            await JS.changeFontSize(tps.fontSize, titleTextCol5);
            await JS.changeFontSize(tps.fontSize, titleTextCol6);
            await JS.changeFontSize(tps.fontSize, titleTextCol7);
        }


        /// <summary>
        /// Always returns true after restyling.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }

        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            return true;
        }

        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// JS is disposed only here. The ObjectReference made on first render is released by every
        /// disposal path.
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

        public async void Dispose()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
