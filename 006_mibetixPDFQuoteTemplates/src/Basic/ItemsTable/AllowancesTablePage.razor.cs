/*
 * Renders the allowance-items section of a PDF quote: an HTML wrapper built from nested divs and a
 * one-cell presentation table, holding an ItemHeader, an ItemSubHeader and an ItemEstimateItem,
 * followed by an embedded CSS block. setOrder and setJob first store the order or job on the
 * shared tps object inherited from PDFBase. They then call setColorScheme, which applies the font
 * family and size through JavaScript interop. Finally they forward the value to the
 * ItemEstimateItem child, but only once a render has captured a reference to it. A
 * DotNetObjectReference is created on first render and released by whichever dispose method runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{
    [Route("/PDFQuoteTemplates/AllowancesTablePage")]
    public class AllowancesTablePage : PDFBase, IDisposable, IAsyncDisposable
    {
        private const string AllowanceStyles = """
            <style>
                    .quoted-allowance-items {
                        color: #525d6c;
                    }

                    .quoted-allowance-items-header {
                        display: grid;
                        grid-template-columns: 60% auto;
                        color: #525d6c;
                        background-color: #DCDFE2;

                        font-weight: bold;
                        padding: 16px;
                        page-break-inside: avoid;
                    }

                    .quoted-allowance-subheader {
                        display: grid;
                        grid-template-columns: 7% 48% 15% 10% auto;
                        background-color: #EDEEF0;

                        font-weight: bold;
                        padding: 16px;
                        page-break-inside: avoid;
                    }

                    .quoted-allowance-subheader-full {
                        display: grid;
                        grid-template-columns: 7% 26% 9% 9% 13% 12% 12% auto;
                        background-color: #EDEEF0;

                        font-weight: bold;
                        padding: 16px;
                        page-break-inside: avoid;
                    }

                    .quoted-allowance-item-row {
                        display: grid;
                        grid-template-columns: 7% 48% 15% 10% auto;
                        background-color: #F6F7F7;

                        padding: 16px;
                        page-break-inside: avoid;
                    }

                    .quoted-allowance-item-row-full {
                        display: grid;
                        grid-template-columns: 7% 26% 9% 9% 13% 12% 12% auto;
                        background-color: #F6F7F7;

                        padding: 16px;
                        page-break-inside: avoid;
                    }

                    .quoted-allowance-item-ref span {
                        font-weight: bold;
                        border-radius: 5px;
                        background-color: #EDEEF0;
                        padding: 6px;

                    }

                   /* .pc-ps-header {
                        display: grid;
                        grid-template-columns: 100%;
                        background-color: #525d6c;
                        padding: 20px 30px;
                        color: #FFFFFF;
                        font-size: 18px;
                    }

                    .quote-intro {
                        font-size: 16px;
                        color: #525d6c;
                        padding: 25px 15px;
                    }*/

                    .allowance-description-text {
                        color: #525d6c;

                        padding: 25px 10px;
                    }

                    .allowances-summary-body {
                        margin-left: 65%;
                    }

                    .allowances-summary {
                        color: #525d6c;

                    }

                    .allowances-summary-rows {
                        background-color: #EDEEF0;
                    }

                    .allowances-summary-row {
                        display: grid;
                        grid-template-columns: 50% auto;

                        font-weight: bold;
                        background-color: #EDEEF0;
                        padding: 14px;
                    }

                    .markup-text {

                    }

                    .pc-section {
                        page-break-after: always;
                    }

                    @page {
                        size: a4;
                        margin: 35px;
                    }
                </style>
            """;

        /// <summary>
        /// Created once on the first render; Dispose, DisposeAsync and DisposeOld each release it
        /// when it is non-null.
        /// </summary>
        DotNetObjectReference<AllowancesTablePage>? ObjectReference;

        /// <summary>
        /// Null until setColorScheme first runs and replaced with a new instance on each call,
        /// which is why DisposeAsync checks it before disposing.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }



        [Parameter]
        public EmailerTypes emailType { get; set; }

        /// <summary>
        /// Id of the element whose font family and size setColorScheme changes through JavaScript.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }

        [Parameter]
        public string Logo { get; set; } = "Dear Alex";
        [Parameter]
        public string Description { get; set; } = "Description text";

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the
        /// component has rendered once; setOrder and setJob check it before forwarding.
        /// </summary>
        public ItemEstimateItem itemEstimateItem;


        /// <summary>
        /// Runs only on the first render, so a single DotNetObjectReference exists for the
        /// component's lifetime.
        /// </summary>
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

        /// <summary>
        /// Stores the order in tps before restyling, then passes the same order to the estimate
        /// child if it exists; it always returns true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();

            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setOrder(oo);
            }


            return true;
        }

        /// <summary>
        /// Same flow as setOrder, but for a job: tps.job is set, fonts are reapplied, and the job
        /// is forwarded to the captured ItemEstimateItem.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();

            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setJob(jj);
            }

            return true;
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// Applies only the font family and size from tps to the titleTextCol element. It makes no
        /// colour changes, unlike the change-order header's version. Each call builds a fresh
        /// interop wrapper over the injected runtime.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);

        }
        /// <summary>
        /// Releases only the object reference and leaves the interop wrapper untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The sequence numbers are fixed literals, so Blazor's diff matches the same nodes on
        /// every render. The three child components each receive the shared tps plus fixed string
        /// keys as titText and titleTextCol, so repeated renders pass identical values.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "count-row");
            builder.AddAttribute(6, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "count-column count-column-100");
            builder.AddAttribute(11, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "width: 100% !important;");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");

            builder.OpenElement(16, "table");
            builder.AddAttribute(17, "role", "presentation");
            builder.AddAttribute(18, "cellpadding", "0");
            builder.AddAttribute(19, "cellspacing", "0");
            builder.AddAttribute(20, "width", "100%");
            builder.AddAttribute(21, "border", "0");

            builder.OpenElement(22, "tbody");
            builder.OpenElement(23, "tr");
            builder.OpenElement(24, "td");
            builder.AddAttribute(25, "style", "overflow-wrap:break-word;word-break:break-word;padding:20px 0px 50px;");
            builder.AddAttribute(26, "align", "left");

            builder.OpenElement(27, "div");
            builder.OpenElement(28, "div");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "quoted-allowance-items");

            // The header and subheader receive distinct key pairs, which keeps their styled
            // elements separate from each other and from the estimate item's key.
            builder.OpenComponent<ItemHeader>(31);
            builder.AddComponentParameter(32, "tps", tps);
            builder.AddComponentParameter(33, "titText", "allowanceitemsHeader1");
            builder.AddComponentParameter(34, "titleTextCol", "allowanceTextitemsHeader1");
            builder.CloseComponent();

            builder.AddMarkupContent(35, "\n");

            builder.OpenComponent<ItemSubHeader>(36);
            builder.AddComponentParameter(37, "tps", tps);
            builder.AddComponentParameter(38, "titText", "allowanceitemsSubHeader1");
            builder.AddComponentParameter(39, "titleTextCol", "allowanceSubTextitemsHeader1");
            builder.CloseComponent();

            builder.AddMarkupContent(40, "\n");

            // Unlike the two headers, this child is captured by reference, so setOrder and setJob
            // can later push data into it directly.
            builder.OpenComponent<ItemEstimateItem>(41);
            builder.AddComponentParameter(42, "tps", tps);
            builder.AddComponentParameter(43, "titleTextCol", "itemAllowanceEstimateItem1");
            // The capture callback runs during rendering and overwrites the field with the current
            // instance each time the component is rendered.
            builder.AddComponentReferenceCapture(44, value => itemEstimateItem = (ItemEstimateItem)value);
            builder.CloseComponent();

            // These thirteen CloseElement calls unwind the thirteen elements opened above,
            // innermost first; removing or reordering one would leave the render tree unbalanced.
            builder.CloseElement(); // div.quoted-allowance-items
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div.count-column
            builder.CloseElement(); // div
            builder.CloseElement(); // div.count-row
            builder.CloseElement(); // div.count-row-container

            builder.AddMarkupContent(45, "\n\n\n");
            // The style block is added after the closed wrapper, so it sits as a sibling of the
            // layout rather than inside the table.
            builder.AddMarkupContent(46, AllowanceStyles);
        }


        /// <summary>
        /// Disposes the interop wrapper first, if setColorScheme ever created one, then the object
        /// reference.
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
        /// The synchronous path releases only the object reference; the interop wrapper is disposed
        /// only in DisposeAsync.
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
