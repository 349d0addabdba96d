/*
 * Renders a fixed footer strip for a PDF template page, reachable at its own route, whose one
 * visible line reads "Generated using " followed by the injected GlobalVariable's Domain.
 * BuildRenderTree builds the markup by hand as nested layout divs around a one-cell presentation
 * table, and each element carries the component's scope attribute. Callers pass an order or a job
 * through setOrder or setJob, which store it on the inherited tps state and then restyle the text
 * through JavaScript using tps.fontStyle and tps.fontSize. A .NET object reference is created on
 * first render and released by Dispose, DisposeAsync or DisposeOld.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic
{

    [Route("/PDFTemplates/PoweredByPrisaTo")]
    public class PoweredByPrisaTo : PDFBase, IDisposable, IAsyncDisposable
	{
        /// <summary>
        /// Null until the first render, so every dispose path checks it before releasing it.
        /// </summary>
        DotNetObjectReference<PoweredByPrisaTo> ObjectReference;



        /// <summary>
        /// Rebuilt from JsRuntime on every setColorScheme call, so it holds the helper made by the
        /// latest call, and that is the one DisposeAsync disposes.
        /// </summary>
        TemplateJsInterop JS { get; set; }


        /// <summary>
        /// Used as the id of the outermost container div; with a null value Blazor leaves the id
        /// attribute out.
        /// </summary>
        [Parameter]
        public string? titText { get; set; }

        /// <summary>
        /// Serves as the id of the inner text span and as the target id of the font calls in
        /// setColorScheme, which is how those calls reach this span.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        #region Injects 
        [Inject]
        GlobalVariable glob { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        #endregion


        [Parameter]
        public string Title { get; set; } = "test title";

        [Parameter]
        public string QR { get; set; } = "1234";

        [Parameter]
        public string Date { get; set; } = "30/12/1981";



        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);


            }


        }
        protected async override Task OnInitializedAsync()
        {


        }
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }



        public async Task setColorScheme()
        {
            
                 JS = new TemplateJsInterop(JsRuntime);


                // Font family comes straight from tps.fontStyle, while the size is two below
                // tps.fontSize, so a fontSize of 12 gives 10.
                await JS.changeFont(tps.fontStyle, titleTextCol);
                await JS.changeFontSize(tps.fontSize-2, titleTextCol);

        }


        /// <summary>
        /// Stores the order on the shared tps state before restyling so that setColorScheme reads
        /// the new values. It returns true once the JavaScript calls finish, and an exception from
        /// them propagates instead.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            this.tps.order = oo;
            await setColorScheme();

            return true;
        }

        /// <summary>
        /// Same flow as setOrder, but stores a job.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            this.tps.job = jj;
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


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Added to each element so that the component's isolated CSS rules match this markup.
            const string scope = "b-s8n0oypoav";

            // Sequence numbers are fixed literals, one per source position, which lets Blazor's
            // diff match elements between renders. New elements need new unique numbers.
            builder.AddMarkupContent(0, "<!doctype html>\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 20px;height:76px;background-color: white");
            builder.AddAttribute(5, scope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "count-row");
            builder.AddAttribute(8, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(9, scope);

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(12, scope);

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "count-column count-column-100");
            builder.AddAttribute(15, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(16, scope);

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "width: 100% !important;");
            builder.AddAttribute(19, scope);

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(22, scope);

            builder.OpenElement(23, "table");
            builder.AddAttribute(24, "role", "presentation");
            builder.AddAttribute(25, "cellpadding", "0");
            builder.AddAttribute(26, "cellspacing", "0");
            builder.AddAttribute(27, "width", "100%");
            builder.AddAttribute(28, "border", "0");
            builder.AddAttribute(29, scope);

            builder.OpenElement(30, "tbody");
            builder.AddAttribute(31, scope);

            builder.OpenElement(32, "tr");
            builder.AddAttribute(33, scope);

            builder.OpenElement(34, "td");
            builder.AddAttribute(35, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px 0px;");
            builder.AddAttribute(36, "align", "left");
            builder.AddAttribute(37, scope);

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "style", "line-height: 140%; text-align: center; word-wrap: break-word;overflow-wrap:break-word;");
            builder.AddAttribute(40, scope);

            builder.OpenElement(41, "p");
            builder.AddAttribute(42, "style", "line-height: 140%; margin:0px");
            builder.AddAttribute(43, scope);

            builder.OpenElement(44, "span");
            builder.AddAttribute(45, "style", " line-height: 19.6px;");
            builder.AddAttribute(46, scope);

            builder.OpenElement(47, "span");
            builder.AddAttribute(48, "id", titleTextCol);
            builder.AddAttribute(49, "style", "color: black; line-height: 19.6px;");
            builder.AddAttribute(50, scope);
            builder.AddContent(51, "Generated using ");
            // Read at render time from the injected shared object.
            builder.AddContent(52, glob.Domain);
            // Closes only the span that carries the id. The break and the remaining closes follow.
            builder.CloseElement();

            // The break lands inside the outer span, after the text span.
            builder.AddMarkupContent(53, "<br b-s8n0oypoav>");

            // span, p, div, td, tr, tbody, table and the six enclosing divs
            for (int level = 0; level < 13; level++)
            {
                // Fourteen elements were opened and one was closed above, so these 13 closes
                // return the builder to the root. Changing the nesting means changing this count.
                builder.CloseElement();
            }
        }


        public async ValueTask DisposeAsync()
        {

            // The interop helper exists only if setColorScheme ran, and the reference exists only
            // after the first render, so each is released only when present.
            if (JS != null) { await JS.DisposeAsync(); }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// This synchronous path releases only the object reference, not the interop helper.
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
