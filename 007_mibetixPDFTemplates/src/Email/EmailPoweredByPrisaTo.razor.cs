/*
 * Renders a fixed attribution footer for an email layout and lets the host restyle its text
 * through JavaScript interop. A caller passes an order or job to setOrder or setJob. Each stores
 * it on the shared tps state from PDFBase and then awaits setColorScheme. That method applies
 * tps.fontStyle, and a font size two below tps.fontSize, by passing the same titleTextCol string
 * that BuildRenderTree writes as the text span's id. The dispose methods release the object
 * reference made on first render, and DisposeAsync also releases the most recent interop helper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email
{
    [Route("/PDFTemplates/EmailPoweredByPrisaTo")]
    public class EmailPoweredByPrisaTo : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render only and null until then, which is why every dispose path
        /// checks it first.
        /// </summary>
        DotNetObjectReference<EmailPoweredByPrisaTo> ObjectReference;
        /// <summary>
        /// Replaced with a new helper on each setColorScheme call, so it holds only the latest one;
        /// DisposeAsync disposes it when it is set.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";
        [Parameter]
        public string Date { get; set; } = "30/12/1981";

        /// <summary>
        /// Written as the id of the outermost div, which gives callers a handle on the whole footer
        /// block.
        /// </summary>
        [Parameter]
        public string titText { get; set; }

        /// <summary>
        /// Written as the id of the inner text span and passed as the target of both font calls in
        /// setColorScheme, so this one value pairs the markup with the interop calls.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Wraps this component for JavaScript callbacks; later renders keep this reference
                // instead of making new ones.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        protected override Task OnParametersSetAsync()
        {
            // Adds nothing of its own and defers to PDFBase.
            return base.OnParametersSetAsync();
        }

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The size sent is two below the shared size, so a tps.fontSize of 14 is sent as 12.
            await JS.changeFontSize((tps.fontSize - 2), titleTextCol);
        }

        public async Task<bool> setOrder(MiniOrder oo)
        {
            // Stores the order before restyling. The result is always true, so callers learn only
            // that the await finished.
            tps.order = oo;
            await setColorScheme();
            return true;
        }

        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Does the same release as Dispose and leaves the interop helper alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Every element below carries the b-ewn54lorbw attribute, which ties it to the
            // component's scoped stylesheet.
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container-email v-row-padding--vertical");
            // The white background and height are fixed and do not depend on tps.colourStyle,
            // because setColorScheme here changes only the font and its size.
            builder.AddAttribute(4, "style", "padding: 20px;height:76px;background-color: white");
            builder.AddAttribute(5, "b-ewn54lorbw");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "count-row");
            builder.AddAttribute(8, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(9, "b-ewn54lorbw");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(12, "b-ewn54lorbw");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "count-column count-column-100");
            builder.AddAttribute(15, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(16, "b-ewn54lorbw");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "width: 100% !important;");
            builder.AddAttribute(19, "b-ewn54lorbw");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(22, "b-ewn54lorbw");
            builder.OpenElement(23, "table");
            builder.AddAttribute(24, "role", "presentation");
            builder.AddAttribute(25, "cellpadding", "0");
            builder.AddAttribute(26, "cellspacing", "0");
            builder.AddAttribute(27, "width", "100%");
            builder.AddAttribute(28, "border", "0");
            builder.AddAttribute(29, "b-ewn54lorbw");
            builder.OpenElement(30, "tbody");
            builder.AddAttribute(31, "b-ewn54lorbw");
            builder.OpenElement(32, "tr");
            builder.AddAttribute(33, "b-ewn54lorbw");
            builder.OpenElement(34, "td");
            builder.AddAttribute(35, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px 0px;");
            builder.AddAttribute(36, "align", "left");
            builder.AddAttribute(37, "b-ewn54lorbw");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "style", "line-height: 140%; text-align: center; word-wrap: break-word;overflow-wrap:break-word;");
            builder.AddAttribute(40, "b-ewn54lorbw");
            builder.OpenElement(41, "p");
            builder.AddAttribute(42, "style", "line-height: 140%; margin:0px");
            builder.AddAttribute(43, "b-ewn54lorbw");
            builder.OpenElement(44, "span");
            builder.AddAttribute(45, "style", " line-height: 19.6px;");
            builder.AddAttribute(46, "b-ewn54lorbw");
            builder.OpenElement(47, "span");
            builder.AddAttribute(48, "id", titleTextCol);
            builder.AddAttribute(49, "style", "color: black; line-height: 19.6px;");
            builder.AddAttribute(50, "b-ewn54lorbw");
            // Fixed attribution text; no parameter or tps value feeds it.
            builder.AddContent(51, "Generated using ObnoRa.com");
            builder.CloseElement();
            builder.AddMarkupContent(52, "<br b-ewn54lorbw>");
            builder.CloseElement(); // span
            builder.CloseElement(); // p
            builder.CloseElement(); // div
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
        }

        /// <summary>
        /// Disposes the interop helper first, if setColorScheme ever ran, and then the object
        /// reference. Both are null-checked, so disposing before the first render or before any
        /// restyle simply skips that step.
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
