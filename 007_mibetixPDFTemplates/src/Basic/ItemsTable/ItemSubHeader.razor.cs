/*
 * Styles the item sub-header block of a PDF template through JavaScript interop, using the colour,
 * font and size settings held in tps from PDFBase. A caller hands in an order through setOrder or
 * a job through setJob. Either one stores it on tps and then runs setColorScheme, which tints the
 * titText background, picks a lighter or darker text shade from the colour's luminance, and
 * applies that shade, the font and the size to seven column values. The first render creates a
 * DotNetObjectReference to the component, and the dispose methods release it along with the
 * interop helper.
 */
using System.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic.ItemsTable
{
    [Route("/PDFTemplates/ItemSubHeader")]
    public partial class ItemSubHeader : PDFBase, IAsyncDisposable, IDisposable
    {


        /// <summary>
        /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<ItemSubHeader>? ObjectReference;
        private TemplateJsInterop JS { get; set; } = default!;
        [Parameter]
        public string titText { get; set; } = default!;
        [Parameter]
        public string titleTextCol { get; set; } = default!;
        /// <summary>
        /// Unlike titleTextCol, the numbered column values carry no [Parameter] attribute, so
        /// Blazor does not fill them from the parent's markup.
        /// </summary>
        public string titleTextCol2 { get; set; } = default!;
        public string titleTextCol3 { get; set; } = default!;
        public string titleTextCol4 { get; set; } = default!;
        public string titleTextCol5 { get; set; } = default!;
        public string titleTextCol6 { get; set; } = default!;
        public string titleTextCol7 { get; set; } = default!;

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";


        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The firstRender guard keeps later renders from replacing the reference.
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

        /// <summary>
        /// Reads tps on every call, so colourStyle, fontStyle and fontSize must be set before it
        /// runs; setOrder and setJob call it right after storing their argument.
        /// </summary>
        public async Task setColorScheme()
        {
            // Each call puts a new interop helper in JS, and DisposeAsync disposes only the one
            // from the latest call.
            JS = new TemplateJsInterop(JsRuntime);


            // Appends two hex digits to the colour, so a six-digit value such as #336699 becomes
            // #33669980, which CSS reads as that colour at alpha 0x80, about half opacity.
            if (tps.colourStyle != "" && tps.colourStyle != null)
                await JS.changeBackground(tps.colourStyle + "80", titText);




            Color FormatColor = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            mibetix.shared.Helpers.ColorChange ColorChangeHelper = new();
            string newColor;



            // Weighted luminance decides the text shade: #336699 gives 51*0.2126 + 102*0.7152 +
            // 153*0.0722 ≈ 94.8, below 127, so the dark background gets text brightened by 0.9; a
            // light colour such as #FFFFFF scores 255 and goes to the else branch.
            if (!string.IsNullOrEmpty(tps.colourStyle) && FormatColor.R * 0.2126 + FormatColor.G * 0.7152 + FormatColor.B * 0.0722 < 127.0)
            {
                Color marger = await ColorChangeHelper.ChangeColorBrightness(FormatColor, 0.9f);
                newColor = await ColorChangeHelper.ToHtmlHexadecimal(marger);
                // The shade is sent only when the helper returns a non-empty hex string.
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                    await JS.changeColor(newColor, titleTextCol2);
                    await JS.changeColor(newColor, titleTextCol3);
                    await JS.changeColor(newColor, titleTextCol4);
                    await JS.changeColor(newColor, titleTextCol5);
                    await JS.changeColor(newColor, titleTextCol6);
                    await JS.changeColor(newColor, titleTextCol7);
                }



            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // Light backgrounds get text darkened by 0.65 instead, which keeps it readable
                // against the tint.
                Color marger = await ColorChangeHelper.ChangeColorBrightness(FormatColor, -0.65f);
                newColor = await ColorChangeHelper.ToHtmlHexadecimal(marger);
                if (newColor != "" && newColor != null)
                {
                    await JS.changeColor(newColor, titleTextCol);
                    await JS.changeColor(newColor, titleTextCol2);
                    await JS.changeColor(newColor, titleTextCol3);
                    await JS.changeColor(newColor, titleTextCol4);
                    await JS.changeColor(newColor, titleTextCol5);
                    await JS.changeColor(newColor, titleTextCol6);
                    await JS.changeColor(newColor, titleTextCol7);
                }
            }



            // Font and size go to all seven columns even when colourStyle is empty, so they do not
            // depend on the colour branches above.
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
        /// Stores the order on tps and restyles; it returns true once the restyle completes, and an
        /// exception from an interop call propagates instead.
        /// </summary>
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
        /// Disposes the interop helper left by the most recent setColorScheme call, if there is
        /// one, and then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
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

        /// <summary>
        /// Synchronous disposal releases only the object reference, not JS.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
