/*
 * Styles the heading of one items-table category from the template settings in tps. setOrder or
 * setInvoice records the document and then calls setColorScheme. That method paints the titText
 * element with tps.colourStyle and derives a contrasting text colour from the colour's brightness.
 * It then sets that colour, the template font and fontSize plus 2 on the titleTextCol element.
 */
using System.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{
    /// <summary>
    /// Heading of one category in the items table (quote, invoice or change-order category), styled with the
    /// template's colour scheme like ItemSubHeader.
    /// </summary>
    public partial class ItemHeader : PDFBase, IAsyncDisposable
    {
        [Parameter] public Orders_Items_Cats cat { get; set; }
        [Parameter] public Invoices_Items_Cats invcat { get; set; }
        [Parameter] public Change_Orders_Cats invchange { get; set; }
        [Parameter] public string titText { get; set; }
        [Parameter] public string titleTextCol { get; set; }

        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        private TemplateJsInterop JS { get; set; }

        /// <summary>The given category's name; without one, the items table's own title.</summary>
        public string HeaderName => cat?.Name ?? invcat?.Name ?? invchange?.Name ?? "Items";

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            // With no colour style, only the font and size are applied and the text colour is left
            // as it was. A string that ColorTranslator.FromHtml cannot parse makes it throw.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeBackground(tps.colourStyle, titText);
                Color rgb = ColorTranslator.FromHtml(tps.colourStyle);
                ColorChange change = new ColorChange();
                // Light text on a dark background, dark text on a light one.
                float factor = rgb.R * 0.2126 + rgb.G * 0.7152 + rgb.B * 0.0722 < 127 ? 0.9f : -0.65f;
                string result = await change.ToHtmlHexadecimal(await change.ChangeColorBrightness(rgb, factor));
                if (result != "" && result != null)
                {
                    await JS.changeColor(result, titleTextCol);
                }
            }
            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The heading uses the template size plus 2, always larger than the base size set in
            // tps.fontSize.
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
        }

        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            StateHasChanged();
            await setColorScheme();
            return true;
        }

        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            StateHasChanged();
            await setColorScheme();
            return true;
        }

        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
        }
    }
}
