/*
 * Renders a fixed block of email-style markup whose only content is an empty div set to
 * page-break-after: always, so a page break is forced wherever the component is placed in a
 * generated document. setOrder and setJob store the order or job in the shared tps state that
 * comes from PDFBase, and they do not change the output. After the first render the component
 * creates a DotNetObjectReference to itself, which both disposal paths release.
 */
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace mibetix.PDFQuoteTemplates.Email
{
    [Route("/PDFQuoteTemplates/EmailPageBreakPage")]
    public class EmailPageBreakPage : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public string Logo { get; set; } = "Dear Alex";
        /// <summary>
        /// Stays null until the first render, so every disposal method checks for null before
        /// releasing it.
        /// </summary>
        DotNetObjectReference<EmailPageBreakPage> objectReference;
        /// <summary>
        /// Interop wrapper that DisposeAsync releases only when it is non-null.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Only stores the order in tps and returns true. Nothing is awaited, so the task is
        /// already complete when it is returned, and no re-render is requested.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }

        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }

        /// <summary>
        /// The firstRender guard creates a single reference per instance, so later renders never
        /// replace one that has not been disposed.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                objectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Emits three raw markup frames with constant sequence numbers. The markup is inserted as
        /// HTML without encoding, so it must stay well formed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            // The innermost div, with page-break-inside:avoid and page-break-after:always,
            // produces the break. The table and div layers around it repeat the row structure used
            // by the other email blocks.
            builder.AddMarkupContent(1,
                "<div class=\"count-row-container-email v-row-padding--vertical\" style=\"padding: 0px;background-color: transparent\">" +
                "<div class=\"count-row\" style=\"Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;\">" +
                "<div style=\"border-collapse: collapse;display: table;width: 100%;background-color: transparent;\">" +
                "<div class=\"count-column count-column-100\" style=\"max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;\">" +
                "<div style=\"width: 100% !important;\">" +
                "<div style=\"padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;\">" +
                "<table style=\"font-family:arial,helvetica,sans-serif;\" role=\"presentation\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\" border=\"0\">" +
                "<tbody><tr>" +
                "<td style=\"overflow-wrap:break-word;word-break:break-word;padding: 0px !important;font-family:arial,helvetica,sans-serif;\" align=\"left\">" +
                "<div><div><span><div style=\"page-break-inside:avoid; page-break-after:always;\"></div></span></div></div>" +
                "</td></tr></tbody></table></div></div></div></div></div></div>\n\n ");
            // These !important rules take precedence over the non-important inline min-width and
            // max-width on the count-column-100 column, so its width stays between 320px and
            // 950px.
            builder.AddMarkupContent(2,
                "<style>\n" +
                "        .count-column-100 {\n" +
                "            min-width: 320px !important;\n" +
                "            max-width: 950px !important;\n" +
                "        }\n" +
                "    </style>");
        }

        public async void DisposeOld()
        {
            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the interop wrapper first and then the object reference. Either one may be null
        /// if the matching step never ran.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }
        /// <summary>
        /// The synchronous path releases only the object reference.
        /// </summary>
        public async void Dispose()
        {
            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }
    }
}
