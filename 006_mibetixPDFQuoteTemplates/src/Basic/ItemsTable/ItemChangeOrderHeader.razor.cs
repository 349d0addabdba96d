/*
 * Renders a change-order header row: the order name in a left-floated span and the date in a
 * right-floated span, inside a div whose id is titText. setOrder, setInvoice and setJob store
 * their value on tps, then call setColorScheme. That method uses JavaScript interop to tint the
 * titText background with the theme colour. It then sets the text colour of both spans to a
 * lighter or darker shade depending on how bright the theme colour is, and applies the font family
 * and size. The second span's id, titleTextCol2, is only assigned during a render, so
 * setColorScheme depends on a prior render to target the date span.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Drawing;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{
    [Route("/PDFQuoteTemplates/ItemChangeOrderHeader")]
    public class ItemChangeOrderHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<ItemChangeOrderHeader>? ObjectReference;

        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string titText { get; set; }
        [Parameter]
        public string titleTextCol { get; set; }

        [Parameter]
        public string changeOrderName { get; set; }

        [Parameter]
        public string changeOrderDate { get; set; }
        /// <summary>
        /// Not a parameter. BuildRenderTree sets it to titleTextCol plus "2" only when
        /// changeOrderDate is non-null; for example, "coTitle" becomes "coTitle2".
        /// </summary>
        public string titleTextCol2 { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";
        [Parameter]
        public string itemName { get; set; } = "Description text";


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
        /// <summary>
        /// Recreates the interop wrapper on every call. When colourStyle is null or empty, both
        /// colour branches are skipped and only the font changes apply.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // If colourStyle is a six-digit #RRGGBB value, appending "99" produces an
                // eight-digit CSS hex whose last pair is read as alpha, giving a translucent
                // background.
                await JS.changeBackground(tps.colourStyle + "99", titText);
            }

            Color color = ColorTranslator.FromHtml(tps.colourStyle);

            // Calculate the perceived brightness (common method)
            double brightness = 0.2126 * color.R + 0.7152 * color.G + 0.0722 * color.B;



            ColorChange cc = new ColorChange();

            string newColor;

            // Brightness runs from 0 to 255, so 127 is roughly the midpoint. For example,
            // RGB(100,100,100) gives 100 and takes the lighter branch with factor .9f, while white
            // gives 255 and takes the darker branch with -.65f.
            if (!string.IsNullOrEmpty(tps.colourStyle) && brightness < 127)
            {
                // Make it lighter
                Color newer = await cc.ChangeColorBrightness(color, .9f);
                newColor = await cc.ToHtmlHexadecimal(newer);

                // Both spans are recoloured only when the hex conversion yields a non-empty
                // string.
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                    await JS.changeColor(newColor, titleTextCol2);
                }

            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // Make it darker
                Color newer = await cc.ChangeColorBrightness(color, -.65f);

                newColor = await cc.ToHtmlHexadecimal(newer);
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                    await JS.changeColor(newColor, titleTextCol2);
                }


            }


            // Font family and the adjusted size go to both spans, so the name and date always
            // match.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 3, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 3, titleTextCol2);
        }

        public async Task<bool> setOrder(mibetix.shared.ModelsEx.MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// The only setter that also calls StateHasChanged, which queues a re-render after styling.
        /// </summary>
        public async Task<bool> setInvoice(mibetix.shared.ModelsEx.MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            StateHasChanged();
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n        ");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "style", "margin-top:30px");
            builder.AddAttribute(4, "class", "row quote-summary-header font-heading");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "text-align: left;float:left;width:60%");
            // When changeOrderName is null, the span and its id are omitted, leaving an empty left
            // div.
            if (changeOrderName != null)
            {
                builder.OpenElement(7, "span");
                builder.AddAttribute(8, "id", titleTextCol);
                builder.AddContent(9, changeOrderName);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(10, "\n            ");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col");
            builder.AddAttribute(13, "style", "text-align: right;float:right;width:auto;padding-right: 0px;");
            // titleTextCol2 is assigned here, so it stays null until a render has seen a non-null
            // date.
            if (changeOrderDate != null)
            {
                titleTextCol2 = titleTextCol + "2";
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "id", titleTextCol2);
                builder.AddContent(16, changeOrderDate);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Releases only the object reference; the interop wrapper is disposed in Dispose instead.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Disposes the interop wrapper, if one was created, before the object reference.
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
