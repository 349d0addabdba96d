/*
 * Styles the summary header of a PDF template through JavaScript interop, using the colour and
 * font settings in tps. setOrder or setJob stores its argument on tps and calls setColorScheme.
 * That method tints the titText background, chooses a lighter or darker text shade by luminance,
 * and applies the colour, the font and an enlarged font size to titleTextCol. A
 * DotNetObjectReference is created on the first render and released on disposal.
 */
using System.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic.ItemsTable
{
    [Route("/PDFTemplates/ItemSummaryHeader")]
    public partial class ItemSummaryHeader : PDFBase, IAsyncDisposable, IDisposable
    {


        private DotNetObjectReference<ItemSummaryHeader>? ObjectReference;
        private TemplateJsInterop JS { get; set; } = default!;
        [Parameter]
        public string titText { get; set; } = default!;
        [Parameter]
        public string titleTextCol { get; set; } = default!;
        /// <summary>
        /// Not a component parameter, and setColorScheme does not style it.
        /// </summary>
        public string titleTextCol2 { get; set; } = default!;

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";


        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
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
            // Each call replaces JS with a new helper, and Dispose releases the latest one.
            JS = new TemplateJsInterop(JsRuntime);

            // The two appended hex digits act as alpha on a six-digit colour: #336699 becomes
            // #33669999, alpha 0x99, about 60 percent opacity, so this tint is denser than the
            // sub-header's 80.
            if (tps.colourStyle != "" && tps.colourStyle != null)
                await JS.changeBackground(tps.colourStyle + "99", titText);



            Color FormatColor = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            mibetix.shared.Helpers.ColorChange ColorChangeHelper = new();
            string newColor;


            // Uses the same luminance split as the sub-header: a score under 127 lightens the text
            // by 0.9, and any other score darkens it by 0.65. #FFFFFF scores 255, so the darker
            // branch runs.
            if (!string.IsNullOrEmpty(tps.colourStyle) && FormatColor.R * 0.2126 + FormatColor.G * 0.7152 + FormatColor.B * 0.0722 < 127.0)
            {
                Color marger = await ColorChangeHelper.ChangeColorBrightness(FormatColor, 0.9f);
                newColor = await ColorChangeHelper.ToHtmlHexadecimal(marger);
                if (newColor != "" && newColor != null)
                    await JS.changeColor(newColor, titleTextCol);

            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                Color marger = await ColorChangeHelper.ChangeColorBrightness(FormatColor, -0.65f);
                newColor = await ColorChangeHelper.ToHtmlHexadecimal(marger);
                if (newColor != "" && newColor != null)
                    await JS.changeColor(newColor, titleTextCol);
            }


            await JS.changeFont(tps.fontStyle, titleTextCol);

            // The size is three above tps.fontSize, so a base of 10 gives the header 13.
            await JS.changeFontSize(tps.fontSize + 3, titleTextCol);
        }
        public async Task<bool> setOrder(MiniOrder oo)
        {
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


        public async void DisposeOld()
        {


            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases only the object reference; in this component Dispose disposes the JS helper.
        /// </summary>
        public async ValueTask DisposeAsync()
        {


            if (ObjectReference != null)
            {


                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Awaits the helper's asynchronous disposal before releasing the object reference.
        /// </summary>
        public async void Dispose()
        {
            if (JS is not null)
            {
                await JS.DisposeAsync();
            }
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
