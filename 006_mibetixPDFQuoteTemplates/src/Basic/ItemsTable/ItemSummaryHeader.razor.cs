/*
 * Renders the heading bar above a quote's category totals, a single span with the fixed text
 * "Category Totals", and restyles it through JavaScript interop. setOrder, setInvoice and setJob
 * store their argument on the shared tps and call setColorScheme, which reads tps colour, font and
 * size settings and applies them to the outer div whose id is titText and to the span whose id is
 * titleTextCol. setInvoice also requests a re-render after styling.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Drawing;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{
    [Route("/PDFQuoteTemplates/ItemSummaryHeader")]
    public class ItemSummaryHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Bare attribute added to each element so that this component's scoped CSS rules match
        /// them.
        /// </summary>
        private const string ScopeId = "b-ai6sx2rvwe";

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";

        [Parameter]
        public string? titText { get; set; }

        [Parameter]
        public string? titleTextCol { get; set; }

        /// <summary>
        /// Never assigned or read within this class.
        /// </summary>
        public string? titleTextCol2 { get; set; }

        // JS
        TemplateJsInterop? JS { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;
        /// <summary>
        /// Created on the first render; the null checks in the disposal methods skip it before
        /// then.
        /// </summary>
        private DotNetObjectReference<ItemSummaryHeader> ObjectReference = default!;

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

        public async Task setColorScheme()
        {

            //----------------------
            //  Change lines (bkg)
            //----------------------
            JS = new TemplateJsInterop(JsRuntime);
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // Appends an alpha pair to the hex colour, e.g. "#1E3A5F" becomes "#1E3A5F99";
                // this header uses a different pair from the sub-header row.
                await JS.changeBackground(tps.colourStyle + "99", titText);
            }

            //----------------------
            //  Change text
            //----------------------
            Color colorToEdit = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange colorChange = new ColorChange();

            // Weighted luminance of the colour against the middle of 0-255; #1E3A5F gives about
            // 54.7 and takes this branch, while #F0F0F0 gives 240 and takes the else branch.
            if (!string.IsNullOrEmpty(tps.colourStyle) && colorToEdit.R * 0.2126 + colorToEdit.G * 0.7152 + colorToEdit.B * 0.0722 < 127)
            {
                Color newRGB = await colorChange.ChangeColorBrightness(colorToEdit, 0.9f);//For Light
                string newColor = await colorChange.ToHtmlHexadecimal(newRGB);
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                Color newRGB = await colorChange.ChangeColorBrightness(colorToEdit, -0.65f);//For Dark
                string newColor = await colorChange.ToHtmlHexadecimal(newRGB);
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                }
            }

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The heading text is set three units larger than the configured font size.
            await JS.changeFontSize(tps.fontSize + 3, titleTextCol);




        }

        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();

            return true;
        }
        /// <summary>
        /// Unlike setOrder and setJob, this also calls StateHasChanged so that the component queues
        /// a re-render after styling.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            this.StateHasChanged();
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
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// With a single fixed column, this header has no settings-driven blocks; the sequence
        /// numbers still need to stay constant and unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n        ");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "row quote-summary-header font-heading");
            builder.AddAttribute(4, ScopeId);
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "text-align: left;float:left;width:60%");
            builder.AddAttribute(7, ScopeId);
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "id", titleTextCol);
            builder.AddAttribute(10, ScopeId);
            builder.AddContent(11, "Category Totals");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Here the asynchronous path releases only the object reference, while Dispose below also
        /// disposes the interop wrapper.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Disposes JS when setColorScheme has created one, then the object reference.
        /// </summary>
        public async void Dispose()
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
    }
}
