/*
 * Defines four routable Blazor components that emit HTML fragments for quote templates: two spacer
 * blocks, one payment row, and a payment summary block that builds those rows. Callers push data
 * in through setOrder, setInvoice or setJob, which write into the shared tps object inherited from
 * PDFBase. In the two payment components, those methods then call setColorScheme, which uses
 * TemplateJsInterop to apply tps.fontStyle and tps.fontSize to elements by id. PaymentSummaryPage
 * renders one PaymentSummaryItem per invoice stage and per change order and captures each child's
 * reference, so it can later forward the order to every row. Each component creates a
 * DotNetObjectReference on its first render and releases it in Dispose or DisposeAsync.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic
{
    /// <summary>
    /// Spacer whose markup is fixed, so parameters and set methods change tps but never what it
    /// draws.
    /// </summary>
    [Route("/PDFQuoteTemplates/PageBreakPage")]
    public class PageBreakPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Nothing in this class assigns it, so the null check in DisposeAsync decides whether
        /// disposal runs.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string Logo { get; set; } = "Dear Alex";

        /// <summary>
        /// Filled by the framework's dependency injection after construction, before the lifecycle
        /// methods run.
        /// </summary>
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        //https://learn.microsoft.com/en-us/aspnet/core/blazor/javascript-interoperability/call-dotnet-from-javascript?view=aspnetcore-6.0
        private DotNetObjectReference<PageBreakPage> ObjectReference;

        /// <summary>
        /// The reference is created only when firstRender is true, so later renders do not make
        /// extra references that would each need disposing.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected override async Task OnInitializedAsync()
        {


        }
        /// <summary>
        /// Writes the order into the shared tps and returns true on every call; it has no await, so
        /// the task is already complete when returned.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }

        /// <summary>
        /// Same pattern as setOrder, for the job; nothing here re-renders or restyles the
        /// component.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }




        /// <summary>
        /// Releases the object reference like Dispose does; before the first render the reference
        /// is null and the call does nothing.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Emits three fixed markup frames with constant sequence numbers, so the output never
        /// depends on tps or parameters.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            // The innermost empty div has page-break-after:always, so when this fragment is
            // printed, whatever follows it starts on a new page.
            builder.AddMarkupContent(1, "<div class=\"count-row-container v-row-padding--vertical\" style=\"padding: 0px;background-color: transparent\" b-4exe6l0j9n><div class=\"count-row\" style=\"Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;\" b-4exe6l0j9n><div style=\"border-collapse: collapse;display: table;width: 100%;background-color: transparent;\" b-4exe6l0j9n><div class=\"count-column count-column-100\" style=\"max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;\" b-4exe6l0j9n><div style=\"width: 100% !important;\" b-4exe6l0j9n><div style=\"padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;\" b-4exe6l0j9n><table style=\"font-family:arial,helvetica,sans-serif;\" role=\"presentation\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\" border=\"0\" b-4exe6l0j9n><tbody b-4exe6l0j9n><tr b-4exe6l0j9n><td style=\"overflow-wrap:break-word;word-break:break-word;padding: 0px !important;font-family:arial,helvetica,sans-serif;\" align=\"left\" b-4exe6l0j9n><div b-4exe6l0j9n><div b-4exe6l0j9n><span b-4exe6l0j9n><div style=\"page-break-inside:avoid; page-break-after:always;\" b-4exe6l0j9n></div></span></div></div></td></tr></tbody></table></div></div></div></div></div></div>\n\n ");
            // The !important widths in this rule outweigh the inline min-width 900px and max-width
            // 320px on the count-column-100 div, giving an effective range of 320px to 950px.
            builder.AddMarkupContent(2, "<style b-4exe6l0j9n>\n      /*  td {\n            padding: 0px !important;\n        }*/\n\n        .count-column-100 {\n            min-width: 320px !important;\n            max-width: 950px !important;\n        }\n    </style>");
        }

        /// <summary>
        /// Disposes the interop wrapper first (when one exists), then the object reference; both
        /// steps are skipped when their field is null.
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

        /// <summary>
        /// The synchronous path only releases the object reference and leaves the JS wrapper alone.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }

    /// <summary>
    /// Spacer block with a #f6f7f7 background and 20px padding around an empty inner div; unlike
    /// PageBreakPage it has no page-break rule.
    /// </summary>
    [Route("/PDFQuoteTemplates/PageMiniBreakPage")]
    public class PageMiniBreakPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Not assigned within this class, so DisposeAsync skips it while it stays null.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }



        //https://learn.microsoft.com/en-us/aspnet/core/blazor/javascript-interoperability/call-dotnet-from-javascript?view=aspnetcore-6.0
        private DotNetObjectReference<PageMiniBreakPage> ObjectReference;

        /// <summary>
        /// Creates the .NET object reference once, on the first render only.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// Stores the order in tps and reports success; the fixed markup is unaffected.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }

        /// <summary>
        /// Stores the job in tps and returns true without awaiting anything.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }


        /// <summary>
        /// Releases the object reference if one was created on the first render.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }


        }

        /// <summary>
        /// Two constant markup frames, and no style block of its own.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n");
            builder.AddMarkupContent(1, "<div class=\"count-row-container v-row-padding--vertical\" style=\"padding: 20px;background-color: #f6f7f7\" b-mnnzfp3snm><div class=\"count-row\" style=\"Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;\" b-mnnzfp3snm><div style=\"border-collapse: collapse;display: table;width: 100%;background-color: transparent;\" b-mnnzfp3snm><div class=\"count-column count-column-100\" style=\"max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;\" b-mnnzfp3snm><div style=\"width: 100% !important;\" b-mnnzfp3snm><div style=\"padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;\" b-mnnzfp3snm></div></div></div></div></div></div>");
        }

        /// <summary>
        /// Disposes the interop wrapper if present, then the .NET object reference.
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

        /// <summary>
        /// Releases only the object reference; the JS wrapper is handled by DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

    /// <summary>
    /// Draws one payment row: a label span and a right-aligned amount span inside a two-column grid
    /// div whose id is titleTextCol.
    /// </summary>
    [Route("/PDFQuoteTemplates/PaymentSummaryItem")]
    public class PaymentSummaryItem : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Recreated by each setColorScheme call; DisposeAsync disposes whichever instance is
        /// current.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Parameter]
        public string Logo { get; set; } = "Dear Alex";

        /// <summary>
        /// When set, stage wins over change in BuildRenderTree.
        /// </summary>
        [Parameter]
        public MiniInvoiceEstimateStages stage { get; set; }

        /// <summary>
        /// Read only when stage is null.
        /// </summary>
        [Parameter]
        public ChangeOrderSimplified change { get; set; }

        [Parameter]
        public string PaySummary { get; set; } = "20% deposit, 30% stage 1";


        /// <summary>
        /// Written as the row div's id and used as the first font target in setColorScheme.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// Second font target, sized two above tps.fontSize; this component's own markup never
        /// writes this id.
        /// </summary>
        [Parameter]
        public string titleTextCol2 { get; set; }




        /// <summary>
        /// Supplied by dependency injection and handed to every new TemplateJsInterop.
        /// </summary>
        [Inject]
        private IJSRuntime JsRuntime { get; set; }



        //https://learn.microsoft.com/en-us/aspnet/core/blazor/javascript-interoperability/call-dotnet-from-javascript?view=aspnetcore-6.0
        private DotNetObjectReference<PaymentSummaryItem> ObjectReference;

        /// <summary>
        /// Creates the .NET object reference on the first render only.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Only defers to the base implementation.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Stores the order before restyling, so setColorScheme runs after tps is updated; the
        /// caller gets true once both font calls for each id have finished.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;

            await setColorScheme();

            return true;
        }

        /// <summary>
        /// Stores the invoice in tps, then reapplies fonts.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Stores the job in tps, then reapplies fonts.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Four sequential interop calls: font and size for titleTextCol, then font and size plus
        /// two for titleTextCol2. For example, with tps.fontSize 12 the row gets size 12 and the
        /// second target gets 14.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol2);
        }



        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Builds one grid row; the grid-template-columns 40% auto rule puts the first emitted span
        /// in the left column and the second in the right.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titleTextCol);
            builder.AddAttribute(3, "class", "quote-summary-row");
            builder.AddAttribute(4, "b-7h6cyt1scx");
            // Picks stage first, then change, and falls back to a fixed placeholder label when
            // both are null.
            if (stage != null)
            {
                // The deposit and non-deposit branches differ only in the bold class on the label;
                // they use separate sequence numbers, so the diff treats them as distinct frames.
                if (stage.Deposit)
                {
                    // Label and amount are emitted independently; a stage with only an Amount
                    // emits one span, which then falls into the 40% left grid column.
                    if (stage.Percentage.HasValue)
                    {
                        builder.OpenElement(5, "span");
                        builder.AddAttribute(6, "class", "bold");
                        builder.AddAttribute(7, "style", "width:200px");
                        builder.AddAttribute(8, "b-7h6cyt1scx");
                        builder.AddContent(9, stage.Name);
                        builder.AddContent(10, " (");
                        builder.AddContent(11, stage.Percentage.Value.ToString());
                        builder.AddContent(12, "%)");
                        builder.CloseElement();
                    }
                    if (stage.Amount.HasValue)
                    {
                        builder.OpenElement(13, "span");
                        builder.AddAttribute(14, "style", "text-align: right;");
                        builder.AddAttribute(15, "b-7h6cyt1scx");
                        // C2 formats with the current culture's currency symbol and two decimals,
                        // so 1500 becomes $1,500.00 under en-US.
                        builder.AddContent(16, stage.Amount.Value.ToString("C2", CultureInfo.CurrentCulture));
                        builder.CloseElement();
                    }
                }
                else
                {
                    if (stage.Percentage.HasValue)
                    {
                        builder.OpenElement(17, "span");
                        builder.AddAttribute(18, "style", "width:200px");
                        builder.AddAttribute(19, "b-7h6cyt1scx");
                        builder.AddContent(20, stage.Name);
                        builder.AddContent(21, " (");
                        builder.AddContent(22, stage.Percentage.Value.ToString());
                        builder.AddContent(23, "%)");
                        builder.CloseElement();
                    }
                    if (stage.Amount.HasValue)
                    {
                        builder.OpenElement(24, "span");
                        builder.AddAttribute(25, "style", "text-align: right;");
                        builder.AddAttribute(26, "b-7h6cyt1scx");
                        builder.AddContent(27, stage.Amount.Value.ToString("C2", CultureInfo.CurrentCulture));
                        builder.CloseElement();
                    }
                }
            }
            else if (change != null)
            {
                builder.OpenElement(28, "span");
                builder.AddAttribute(29, "style", "width:200px");
                builder.AddAttribute(30, "b-7h6cyt1scx");
                builder.AddContent(31, change.UserDefinedID);
                builder.CloseElement();
                builder.AddMarkupContent(32, "\n            ");
                builder.OpenElement(33, "span");
                builder.AddAttribute(34, "style", "text-align: right;");
                builder.AddAttribute(35, "b-7h6cyt1scx");
                // Gross is formatted without a HasValue check, unlike the stage amounts.
                builder.AddContent(36, change.Gross.ToString("C2", CultureInfo.CurrentCulture));
                builder.CloseElement();
            }
            else
            {
                // Shown when neither stage nor change is passed, which is the case for the single
                // design-mode row that PaymentSummaryPage renders.
                builder.AddMarkupContent(37, "<span style=\"width:200px\" b-7h6cyt1scx>Exmaple stage (100%)</span>");
            }
            // Closes the row div opened at the start of this method, after whichever branch ran.
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n\n\n\n");
            // Its quote-summary-row rule is what lays the two spans out side by side.
            builder.AddMarkupContent(39, "<style b-7h6cyt1scx>\n\n\n     .quote-summary-body {\n            margin-left: 65%;\n        }\n\n        .quote-summary {\n            color: #525d6c;\n        }\n\n    .bold {\n        font-weight: 500;\n    }\n\n        .quote-summary-rows div:nth-child(odd) {\n            background-color: #F6F7F7;\n        }\n\n        .quote-summary-rows div:nth-child(even) {\n            background-color: #EDEEF0;\n        }\n\n        .quote-summary-row {\n            display: grid;\n            grid-template-columns: 40% auto;\n           \n        }\n\n        .quote-intro {\n        \n            color: #525d6c;\n            padding: 25px 15px;\n               /* width: 925px;\n    margin: auto;*/\n        }\n\n        .quote-days {\n        \n            color: #525d6c;\n            padding: 5px 15px;\n               /* width: 925px;\n    margin: auto;*/\n        }\n    </style>");
        }

        /// <summary>
        /// Disposes the most recent interop wrapper, then the .NET object reference.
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

        /// <summary>
        /// Synchronous disposal releases only the object reference.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

    /// <summary>
    /// Payment terms block: a heading plus a list of PaymentSummaryItem rows, built either from
    /// tps.invStages and tps.changeOrders or, in design or content mode, as one placeholder row.
    /// </summary>
    [Route("/PDFQuoteTemplates/PaymentSummaryPage")]
    public class PaymentSummaryPage : PDFBase, IDisposable, IAsyncDisposable
    {
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string Logo { get; set; } = "Dear Alex";

        [Parameter]
        public string PaySummary { get; set; } = "20% deposit, 30% stage 1";

        /// <summary>
        /// Captured child reference for the design or content placeholder row; it stays null until
        /// that row has rendered and is never set outside those modes.
        /// </summary>
        public PaymentSummaryItem pitemHeader;
        /// <summary>
        /// Nullable, and compared with == true, so null behaves the same as false.
        /// </summary>
        [Parameter]
        public bool? inDesign { get; set; } = false;
        [Parameter]
        public bool? inContent { get; set; } = false;
        /// <summary>
        /// Base id; the heading's id is derived from it by appending "2", so "pay" yields "pay2".
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// Overwritten during rendering whenever a heading is emitted, so a caller's value only
        /// lasts until the next render that shows a heading.
        /// </summary>
        [Parameter]
        public string titleTextCol2 { get; set; }


        /// <summary>
        /// Filled by reference capture during rendering, keyed by StageID; a re-render writes the
        /// same key again, and two stages sharing a StageID leave only the last captured row.
        /// </summary>
        private Dictionary<int, PaymentSummaryItem> myItemPaymentComponents = new Dictionary<int, PaymentSummaryItem>();
        /// <summary>
        /// Same as the stage map but keyed by the long ChangeID of each change order.
        /// </summary>
        private Dictionary<long, PaymentSummaryItem> myItemPaymentComponentsChange = new Dictionary<long, PaymentSummaryItem>();

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        //https://learn.microsoft.com/en-us/aspnet/core/blazor/javascript-interoperability/call-dotnet-from-javascript?view=aspnetcore-6.0
        private DotNetObjectReference<PaymentSummaryPage> ObjectReference;

        /// <summary>
        /// Creates the .NET object reference on the first render only.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Forwards tps.order to every captured stage row, then every change-order row, one at a
        /// time; each child stores it and reapplies its fonts. The maps fill only during rendering,
        /// so before the first render this forwards nothing.
        /// </summary>
        public async Task doHeadComponents()
        {
            if (myItemPaymentComponents != null)
            {
                foreach (var x in myItemPaymentComponents)
                {
                    await x.Value.setOrder(tps.order);
                }
            }
            if (myItemPaymentComponentsChange != null)
            {
                foreach (var x in myItemPaymentComponentsChange)
                {
                    await x.Value.setOrder(tps.order);
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Only defers to the base implementation.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Restyles this component's own targets first, then passes the order on to the children.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            // Design or content mode has only the single captured placeholder row; in every other
            // case, the per-stage and per-change rows are updated.
            if (inDesign == true || inContent == true)
            {
                if (pitemHeader != null)
                {
                    await pitemHeader.setOrder(tps.order);
                }
            }
            else
            {
                await doHeadComponents();
            }

            return true;
        }

        /// <summary>
        /// Stores the job and restyles this component only; child rows are not told.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Both targets get fontSize plus two, so with tps.fontSize 12 both are set to 14.
        /// titleTextCol2 is the value last derived in BuildRenderTree if a heading was rendered.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol2);
        }

        /// <summary>
        /// The invoice is stored here, but children receive tps.order through setOrder, not the
        /// invoice.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;

            await setColorScheme();

            if (inDesign == true || inContent == true)
            {
                if (pitemHeader != null)
                {
                    await pitemHeader.setOrder(tps.order);
                }
            }
            else
            {
                await doHeadComponents();
            }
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
        /// Opens fourteen nested elements (layout divs, a presentation table, then the summary
        /// containers) and closes them all together near the end.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7");
            builder.AddAttribute(4, "b-t8amu9upg6");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row-itms");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(8, "b-t8amu9upg6");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(11, "b-t8amu9upg6");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "count-column count-column-100");
            builder.AddAttribute(14, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(15, "b-t8amu9upg6");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "width: 100% !important;");
            builder.AddAttribute(18, "b-t8amu9upg6");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "style", "padding: 0px 0px 36px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(21, "b-t8amu9upg6");
            builder.OpenElement(22, "table");
            builder.AddAttribute(23, "role", "presentation");
            builder.AddAttribute(24, "cellpadding", "0");
            builder.AddAttribute(25, "cellspacing", "0");
            builder.AddAttribute(26, "width", "100%");
            builder.AddAttribute(27, "border", "0");
            builder.AddAttribute(28, "b-t8amu9upg6");
            builder.OpenElement(29, "tbody");
            builder.AddAttribute(30, "b-t8amu9upg6");
            builder.OpenElement(31, "tr");
            builder.AddAttribute(32, "b-t8amu9upg6");
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(35, "align", "left");
            builder.AddAttribute(36, "b-t8amu9upg6");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "b-t8amu9upg6");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "b-t8amu9upg6");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "quote-summary quote-summary-body");
            builder.AddAttribute(43, "b-t8amu9upg6");

            // The heading appears only when at least one stage or one change order exists.
            if ((tps.invStages != null && tps.invStages.Count() > 0) || (tps.changeOrders != null && tps.changeOrders.Count() > 0))
            {
                builder.OpenElement(44, "span");
                // Setting the id during render means a later setColorScheme call targets this
                // heading's element.
                titleTextCol2 = titleTextCol + "2";
                builder.AddAttribute(45, "id", titleTextCol2);
                builder.AddAttribute(46, "style", "font-weight: bold;margin-top:15px;    margin-left: 13px;");
                builder.AddAttribute(47, "b-t8amu9upg6");
                builder.AddContent(48, "Payment Terms");
                builder.CloseElement();
            }

            // In design or content mode the heading is shown even when both lists are empty, so
            // the preview always has a title.
            if (inDesign == true || inContent == true)
            {
                builder.OpenElement(49, "span");
                titleTextCol2 = titleTextCol + "2";
                builder.AddAttribute(50, "id", titleTextCol2);
                builder.AddAttribute(51, "style", "font-weight: bold;margin-top:15px;    margin-left: 13px;");
                builder.AddAttribute(52, "b-t8amu9upg6");
                builder.AddContent(53, "Payment Terms");
                builder.CloseElement();
            }

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "quote-summary-rows");
            builder.AddAttribute(56, "b-t8amu9upg6");

            // Design or content mode renders one row with no stage or change, which shows the
            // placeholder label and uses the fixed id titleTextpaymentsHeader1.
            if (inDesign == true || inContent == true)
            {
                builder.OpenComponent<PaymentSummaryItem>(57);
                builder.AddComponentParameter(58, "tps", tps);
                builder.AddComponentParameter(59, "titleTextCol", "titleTextpaymentsHeader1");
                builder.AddComponentReferenceCapture(60, value => pitemHeader = (PaymentSummaryItem)value);
                builder.CloseComponent();
            }
            else
            {
                if (tps.invStages != null)
                {
                    // One child per stage, in the order of tps.invStages.
                    foreach (var stage in tps.invStages)
                    {
                        if (tps.invStages != null && tps.invStages.Count() > 0)
                        {
                            builder.OpenComponent<PaymentSummaryItem>(61);
                            builder.AddComponentParameter(62, "stage", stage);
                            builder.AddComponentParameter(63, "tps", tps);
                            // Each stage row gets a distinct id by prefixing its StageID, so
                            // StageID 7 yields 7titleTextpaymentsHeader1.
                            builder.AddComponentParameter(64, "titleTextCol", stage.StageID.ToString() + "titleTextpaymentsHeader1");
                            // The lambda captures the foreach variable, which is fresh on each
                            // iteration, so each captured reference lands under its own StageID.
                            builder.AddComponentReferenceCapture(65, value => myItemPaymentComponents[stage.StageID] = (PaymentSummaryItem)value);
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenElement(66, "p");
                            builder.AddAttribute(67, "id", titleTextCol);
                            builder.AddAttribute(68, "style", "margin:0px");
                            builder.AddAttribute(69, "b-t8amu9upg6");
                            builder.CloseElement();
                        }
                    }
                }
                // Change-order rows follow all stage rows inside the same rows container.
                if (tps.changeOrders != null)
                {
                    foreach (var chord in tps.changeOrders)
                    {
                        if (tps.changeOrders != null && tps.changeOrders.Count() > 0)
                        {
                            builder.OpenComponent<PaymentSummaryItem>(70);
                            builder.AddComponentParameter(71, "change", chord);
                            builder.AddComponentParameter(72, "tps", tps);
                            // ChangeID 42 gives the id 42titleTextpaymentsHeader1, keeping change
                            // rows apart from stage rows that share the same number.
                            builder.AddComponentParameter(73, "titleTextCol", chord.ChangeID.ToString() + "titleTextpaymentsHeader1");
                            // Captures each change-order row under its ChangeID so that
                            // doHeadComponents can reach it.
                            builder.AddComponentReferenceCapture(74, value => myItemPaymentComponentsChange[chord.ChangeID] = (PaymentSummaryItem)value);
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenElement(75, "p");
                            builder.AddAttribute(76, "id", titleTextCol);
                            builder.AddAttribute(77, "style", "margin:0px");
                            builder.AddAttribute(78, "b-t8amu9upg6");
                            builder.CloseElement();
                        }
                    }
                }
            }

            // These fourteen closes match, in reverse, the fourteen elements opened from the outer
            // container div down to the rows div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(79, "\n\n\n\n");
            // Styles for this block: the summary is pushed to the right with a 65% left margin,
            // and alternating row background colours are set for children of quote-summary-rows.
            builder.AddMarkupContent(80, "<style b-t8amu9upg6>\n\n\n    .quote-summary-body {\n        margin-left: 65%;\n        margin-top: 10px;\n    }\n\n    .quote-summary {\n        color: #525d6c;\n    }\n\n    .bold {\n        font-weight: 500;\n    }\n\n    .quote-summary-rows div:nth-child(odd) {\n        background-color: #F6F7F7;\n    }\n\n    .quote-summary-rows div:nth-child(even) {\n        background-color: #EDEEF0;\n    }\n\n    .quote-summary-row {\n        display: grid;\n        grid-template-columns: 40% auto;\n    }\n\n    .quote-intro {\n        color: #525d6c;\n        padding: 25px 15px;\n        /* width: 925px;\n        margin: auto;*/\n    }\n\n    .quote-days {\n        color: #525d6c;\n        padding: 5px 15px;\n        /* width: 925px;\n        margin: auto;*/\n    }\n</style>");
        }

        /// <summary>
        /// Disposes the current interop wrapper, if any, then the .NET object reference.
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

        /// <summary>
        /// Synchronous disposal releases only the object reference.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
