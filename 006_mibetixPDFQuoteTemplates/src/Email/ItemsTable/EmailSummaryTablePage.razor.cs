/*
 * Renders the items-summary block of an email as a Blazor page component, building its markup by
 * hand in BuildRenderTree and showing content only when the page settings in tps mark the email as
 * full. Inside that block a summary header child comes first, followed either by a single preview
 * item row for the designer or by one item row per order category, with each child's component
 * reference captured into a field or a dictionary. Callers push data in through setOrder,
 * setInvoice and setJob, which store it on the shared tps object and then forward it to whichever
 * children have been captured so far. Font styling is applied over JS interop, and the dispose
 * methods clear the captured rows and release the interop objects.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.Services;

namespace mibetix.PDFQuoteTemplates.Email.ItemsTable
{

    [Route("/PDFQuoteTemplates/EmailSummaryTablePage")]
    public class EmailSummaryTablePage : PDFBase, IAsyncDisposable, IDisposable
    {
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";

        [Parameter]
        public string Description { get; set; } = "Description text";

        /// <summary>
        /// Nullable: the preview branch in BuildRenderTree needs exactly false here, so null sends
        /// rendering to the per-category rows.
        /// </summary>
        [Parameter]
        public bool? generateEmail { get; set; } = false;

        /// <summary>
        /// Must be exactly true for the single preview row; false or null renders one row per order
        /// category instead.
        /// </summary>
        [Parameter]
        public bool? inEmailDesign { get; set; } = false;

        /// <summary>
        /// Drives the per-category rows; setOrder replaces the whole list and the render tree reads
        /// it at render time.
        /// </summary>
        public List<Orders_Items_Cats> _ordercats { get; set; } = new();
        public List<Invoices_Items_Cats> _invoicecats { get; set; } = new();


        /// <summary>
        /// Null until setColorScheme runs, which assigns a new wrapper on each call; DisposeAsync
        /// releases the current one.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        /// <summary>
        /// Applies the font family and then the font size from tps to the target named by
        /// titleTextCol, through a wrapper built on the injected runtime.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        /// <summary>
        /// Restyles only the header and the single preview row; the per-category rows in the
        /// dictionary are not touched here. Each reference is null until its component has rendered
        /// and been captured, hence the checks.
        /// </summary>
        public async Task setColorSchemeSubs()
        {
            if (itemSummaryHeader is not null)
            {
                await itemSummaryHeader.setColorScheme();
            }
       
            if (itemEstimateSummaryItem is not null)
            {
                await itemEstimateSummaryItem.setColorScheme();
            }
          
        }
        /// <summary>
        /// Filled by reference captures in BuildRenderTree; the preview item is captured only in
        /// design mode.
        /// </summary>
        public EmailItemSummaryHeader? itemSummaryHeader;
        public EmailItemEstimateSummaryItem? itemEstimateSummaryItem;

        /// <summary>
        /// Per-category row components keyed by OrderCatID and filled during rendering; two
        /// categories with the same ID leave only the later capture here. Both dispose methods
        /// clear it.
        /// </summary>
        private Dictionary<long, EmailItemEstimateSummaryItem> myItemEstimateSummaryItemComponents = new Dictionary<long, EmailItemEstimateSummaryItem>();

        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// Created on the first render only and disposed by each of the dispose methods.
        /// </summary>
        private DotNetObjectReference<EmailSummaryTablePage> ObjectReference;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The guard keeps a single reference for the component's lifetime rather than creating
            // one per render.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected override async Task OnInitializedAsync()
        {


        }

        protected override async Task OnParametersSetAsync()
        {



            // Lets PDFBase run its own parameter handling after this override.
            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor can diff renders consistently; the two row
        /// branches use separate ranges (37-42 and 43-49), and the loop reuses 43-49 for every
        /// category.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            // Six wrapper divs are opened here and closed after the optional table; adding or
            // removing one means adjusting the CloseElement calls near the end to match.
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", "count_rowExtra");
            builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding-bottom: 0px !important;padding: 0px;background-color: #f6f7f7");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "count-column count-column-100");
            builder.AddAttribute(12, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "width: 100% !important;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "padding: 0px 0px 16px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");

            // Without page settings, or with EmailFull not true, only the empty wrappers and the
            // style block are emitted.
            if (tps.thePage is not null && tps.thePage.EmailFull == true)
            {
                // Opens seven elements (table, tbody, tr, td and three divs), matched by the seven
                // CloseElement calls after the rows.
                builder.OpenElement(17, "table");
                builder.AddAttribute(18, "role", "presentation");
                builder.AddAttribute(19, "cellpadding", "0");
                builder.AddAttribute(20, "cellspacing", "0");
                builder.AddAttribute(21, "width", "100%");
                builder.AddAttribute(22, "border", "0");
                builder.OpenElement(23, "tbody");
                builder.OpenElement(24, "tr");
                builder.OpenElement(25, "td");
                builder.AddAttribute(26, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
                builder.AddAttribute(27, "align", "left");
                builder.OpenElement(28, "div");
                builder.OpenElement(29, "div");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "quote-summary-email");

                builder.OpenComponent<EmailItemSummaryHeader>(32);
                builder.AddComponentParameter(33, "tps", tps);
                builder.AddComponentParameter(34, "titText", "summaryEmailHeader1");
                builder.AddComponentParameter(35, "titleTextCol", "summaryEmailTextitemsHeader1");
                // The captured reference lets setOrder, setInvoice, setJob and setColorSchemeSubs
                // call the header directly.
                builder.AddComponentReferenceCapture(36, value => itemSummaryHeader = (EmailItemSummaryHeader)value);
                builder.CloseComponent();

                // Design mode shows one sample row with no category; otherwise each order category
                // gets its own row.
                if (inEmailDesign == true && generateEmail == false)
                {
                    builder.OpenElement(37, "div");
                    builder.AddAttribute(38, "class", "quote-summary-email-rows");
                    builder.OpenComponent<EmailItemEstimateSummaryItem>(39);
                    builder.AddComponentParameter(40, "tps", tps);
                    builder.AddComponentParameter(41, "titleTextCol", "summarysubEmailTextitemsHeader1");
                    builder.AddComponentReferenceCapture(42, value => itemEstimateSummaryItem = (EmailItemEstimateSummaryItem)value);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else
                {
                    // ToList copies the list, so the loop walks a snapshot of _ordercats.
                    foreach (Orders_Items_Cats itemCat in _ordercats.ToList())
                    {
                        builder.OpenElement(43, "div");
                        builder.AddAttribute(44, "class", "quote-summary-email-rows");
                        builder.OpenComponent<EmailItemEstimateSummaryItem>(45);
                        builder.AddComponentParameter(46, "cat", itemCat);
                        builder.AddComponentParameter(47, "tps", tps);
                        // Gives each row a distinct target, e.g. OrderCatID 42 yields
                        // "-42summarysubEmailTextitemsHeader1".
                        builder.AddComponentParameter(48, "titleTextCol", "-" + itemCat.OrderCatID.ToString() + "summarysubEmailTextitemsHeader1");
                        // The lambda captures this iteration's itemCat, so each row's reference is
                        // stored under its own category ID.
                        builder.AddComponentReferenceCapture(49, value => myItemEstimateSummaryItemComponents[itemCat.OrderCatID] = (EmailItemEstimateSummaryItem)value);
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(50, "\n\n\n ");
            // Inline styles for the summary; the nth-child rules alternate backgrounds among
            // sibling divs inside a rows container.
            builder.AddMarkupContent(51, "<style>\n        .quote-summary-email {\n            color: #525d6c;\n        }\n\n        .quote-summary-email-header {\n            display: flex;\n           /* grid-template-columns: 70% auto;*/\n\n            margin-right: 0px; \n    margin-left: 0px;\n            background-color: #DCDFE2;\n            font-weight: 400;\n            padding: 40px;\n        }\n\n        .quote-summary-email-rows div:nth-child(odd) {\n            background-color: #F6F7F7;\n        }\n\n        .quote-summary-email-rows div:nth-child(even) {\n            background-color: #EDEEF0;\n        }\n\n        .quote-summary-email-row {\n            display: grid;\n            grid-template-columns: 80% auto;\n      \n            padding: 14px;\n            page-break-inside: avoid;\n        }\n\n        .font-heading {\n          \n        }\n\n        .font-subheading {\n          \n        }\n\n        .font-row {\n           \n        }\n    </style>");
        }

        /// <summary>
        /// Stores the order on tps and the categories on this component and requests a re-render,
        /// then forwards the order to the captured rows, the header and the preview row, in that
        /// order; always returns true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo, List<Orders_Items_Cats> cats)
        {
            tps.order = oo;
         
            _ordercats = cats;
           
            StateHasChanged();


            // Only the rows captured so far are updated, and each call is awaited in turn.
            if (myItemEstimateSummaryItemComponents is not null)
            {
                foreach (KeyValuePair<long, EmailItemEstimateSummaryItem> s in myItemEstimateSummaryItemComponents)
                {
                   await s.Value.setOrder(tps.order);
                }
            }

            if (itemSummaryHeader is not null)
            {
                await itemSummaryHeader.setOrder(tps.order);
            }          
          
            if (itemEstimateSummaryItem is not null)
            {
                await itemEstimateSummaryItem.setOrder(tps.order);
            }

            return true;
        }

        /// <summary>
        /// Mirrors setOrder for invoices, storing the invoice on tps and forwarding it to the
        /// captured rows, the header and the preview row; always returns true.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo, List<Invoices_Items_Cats> cats)
        {
            tps.invoice = oo;

            _invoicecats = cats;

            StateHasChanged();


            if (myItemEstimateSummaryItemComponents is not null)
            {
                foreach (KeyValuePair<long, EmailItemEstimateSummaryItem> s in myItemEstimateSummaryItemComponents)
                {
                    await s.Value.setInvoice(tps.invoice);
                }
            }

            if (itemSummaryHeader is not null)
            {
                await itemSummaryHeader.setInvoice(tps.invoice);
            }

            if (itemEstimateSummaryItem is not null)
            {
                await itemEstimateSummaryItem.setInvoice(tps.invoice);
            }

            return true;
        }


        /// <summary>
        /// Unlike setOrder and setInvoice, this requests no re-render and skips the per-category
        /// rows, updating only the header and the preview row.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {

            tps.job = jj;          


            if (itemSummaryHeader is not null)
            {
                await itemSummaryHeader.setJob(tps.job);
            }

            if (itemEstimateSummaryItem is not null)
            {
                await itemEstimateSummaryItem.setJob(tps.job);
            }

            return true;
        }

        /// <summary>
        /// Releases only the object reference, leaving the dictionary and the JS wrapper as they
        /// are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    

        /// <summary>
        /// Disposes the JS wrapper if setColorScheme created one, drops the captured rows, then
        /// releases the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS is not null)
            {
                await JS.DisposeAsync();
            }
            myItemEstimateSummaryItemComponents.Clear();

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous counterpart that clears the rows and releases the object reference but does
        /// not touch the JS wrapper.
        /// </summary>
        public async void Dispose()
        {
            myItemEstimateSummaryItemComponents.Clear();

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
