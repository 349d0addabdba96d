/*
 * Renders the column-title row of a quote items table and restyles it through JavaScript interop
 * once a document is attached. BuildRenderTree emits an outer div whose id is titText and one
 * titled span for each column that the page settings in tps.thePage switch on, deriving each span
 * id from titleTextCol plus a digit. setInvoice, setOrder and setJob store their argument on the
 * shared tps and then call setColorScheme, which pushes the colour, font and size settings from
 * tps to those ids. The suffixed ids are assigned only while rendering, so styling reaches a
 * column only after a render has shown it.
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
    /// <summary>
    /// Routable component that extends PDFBase, from which the tps settings object used throughout
    /// is inherited.
    /// </summary>
    [Route("/PDFQuoteTemplates/ItemSubHeader")]
    public class ItemSubHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Added as a bare attribute to every element so that scoped CSS rules for this component
        /// match them; keep it on any element you add.
        /// </summary>
        private const string ScopeId = "b-o48lmwkel3";

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";

        /// <summary>
        /// Element id of the outer row div, which setColorScheme targets for the background change.
        /// </summary>
        [Parameter]
        public string? titText { get; set; }

        /// <summary>
        /// Base id: the first column's span uses it as is, and the other columns append a digit to
        /// it, e.g. "hdr" gives "hdr2" to "hdr7".
        /// </summary>
        [Parameter]
        public string? titleTextCol { get; set; }

        /// <summary>
        /// Set only inside BuildRenderTree when the matching column renders; until then each holds
        /// null, and once set it keeps its value even if the column is later hidden.
        /// </summary>
        public string? titleTextCol2 { get; set; }
        public string? titleTextCol3 { get; set; }
        public string? titleTextCol4 { get; set; }
        public string? titleTextCol5 { get; set; }
        public string? titleTextCol6 { get; set; }
        public string? titleTextCol7 { get; set; }

        // JS
        TemplateJsInterop? JS { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;
        /// <summary>
        /// Left null until the first render creates it; the disposal methods check for null, so
        /// disposing before any render is a no-op.
        /// </summary>
        private DotNetObjectReference<ItemSubHeader> ObjectReference = default!;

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
        /// Creates a new TemplateJsInterop on each call and stores it in JS for later disposal,
        /// then applies the background, the text colour, the font and the font size, in that order.
        /// </summary>
        public async Task setColorScheme()
        {

            //----------------------
            //  Change lines (bkg)
            //----------------------
            JS = new TemplateJsInterop(JsRuntime);
            // The background step runs only for a non-empty colourStyle; the font and size steps
            // at the end run even when no colour is set.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // Appends two hex digits, which CSS reads as the alpha channel of an eight-digit
                // hex colour, so "#1E3A5F" becomes "#1E3A5F80", a see-through fill.
                await JS.changeBackground(tps.colourStyle + "80", titText);
            }

            //----------------------
            //  Change text
            //----------------------
            Color colorToEdit = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange colorChange = new ColorChange();

            // Weighted sum of R, G and B, with the relative-luminance weights, compared with the
            // middle of the 0-255 range. For #1E3A5F: 30*0.2126 + 58*0.7152 + 95*0.0722 ≈ 6.38 +
            // 41.48 + 6.86 = 54.7, below 127, so this branch is taken.
            if (!string.IsNullOrEmpty(tps.colourStyle) && colorToEdit.R * 0.2126 + colorToEdit.G * 0.7152 + colorToEdit.B * 0.0722 < 127)
            {
                Color newRGB = await colorChange.ChangeColorBrightness(colorToEdit, 0.9f);//For Light
                string newColor = await colorChange.ToHtmlHexadecimal(newRGB);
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
                // Reached for colours whose weighted sum is 127 or more; the negative factor is
                // the only difference from the branch above.
                Color newRGB = await colorChange.ChangeColorBrightness(colorToEdit, -0.65f);//For Dark
                string newColor = await colorChange.ToHtmlHexadecimal(newRGB);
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

            // The same font and size go to all seven ids, so a column that was never rendered gets
            // a call with a null id.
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
        /// Stores the invoice on the shared tps and restyles; always returns true. setOrder and
        /// setJob follow the same pattern for their types.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();

            return true;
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

        /// <summary>
        /// Releases only the .NET object reference; JS is left untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers must stay compile-time constants, unique within this method, so that
        /// Blazor can diff the conditional columns between renders; give any new element fresh
        /// numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Written as raw markup ahead of the row div, on every render.
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "row quoted-items-subheader");
            builder.AddAttribute(4, ScopeId);

            // With no page settings, every column block is skipped and only the empty outer row
            // div is emitted.
            if (tps.thePage != null && tps.thePage.ShowRef == true)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "style", "text-align: left;float:left;width:8%");
                builder.AddAttribute(7, "class");
                builder.AddAttribute(8, ScopeId);
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "id", titleTextCol);
                builder.AddAttribute(11, ScopeId);
                builder.AddContent(12, tps.thePage.ShowRefText);
                builder.CloseElement();
                builder.CloseElement();
            }

            // The stock-code column also hides when ShowInvDesciptionAsSub is true, even if
            // ShowStockCode is on.
            if (tps.thePage != null && tps.thePage.ShowStockCode == true && tps.thePage.ShowInvDesciptionAsSub != true)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "style", "text-align: left;float:left;width:14%");
                builder.AddAttribute(15, "class");
                builder.AddAttribute(16, ScopeId);
                builder.OpenElement(17, "span");
                // The assignment inside the argument records the derived id, so setColorScheme can
                // address this span later.
                builder.AddAttribute(18, "id", titleTextCol2 = titleTextCol + "2");
                builder.AddAttribute(19, ScopeId);
                builder.AddContent(20, tps.thePage.ShowStockCodeText);
                builder.CloseElement();
                builder.CloseElement();
            }

            // This column carries the suffix 7 although it sits third; suffixes do not follow the
            // visual order.
            if (tps.thePage != null && tps.thePage.ShowDescriptionLine == true)
            {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "style", "flex-grow: 1;text-align: left;float:left;width:27%");
                builder.AddAttribute(23, "class");
                builder.AddAttribute(24, ScopeId);
                builder.OpenElement(25, "span");
                builder.AddAttribute(26, "id", titleTextCol7 = titleTextCol + "7");
                builder.AddAttribute(27, ScopeId);
                builder.AddContent(28, tps.thePage.ShowDescriptionLineText);
                builder.CloseElement();
                builder.CloseElement();
            }

            // The right-aligned columns float right and each wraps its span in an extra div with
            // the units-price class.
            if (tps.thePage != null && tps.thePage.ShowQuantities == true)
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "style", "text-align:right;float:right;width:13%");
                builder.AddAttribute(31, "class");
                builder.AddAttribute(32, ScopeId);
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "quoted-items-units-price");
                builder.AddAttribute(35, ScopeId);
                builder.OpenElement(36, "span");
                builder.AddAttribute(37, "id", titleTextCol3 = titleTextCol + "3");
                builder.AddAttribute(38, ScopeId);
                builder.AddContent(39, tps.thePage.ShowQuantitiesText);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (tps.thePage != null && tps.thePage.ShowUnits == true)
            {
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "style", "text-align: right;float:right;width:10%");
                builder.AddAttribute(42, "class");
                builder.AddAttribute(43, ScopeId);
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "quoted-items-units-price");
                builder.AddAttribute(46, ScopeId);
                builder.OpenElement(47, "span");
                builder.AddAttribute(48, "id", titleTextCol4 = titleTextCol + "4");
                builder.AddAttribute(49, ScopeId);
                builder.AddContent(50, tps.thePage.ShowUnitsText);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (tps.thePage != null && tps.thePage.ShowRate == true)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "style", "text-align: right;float:right;width:13%");
                builder.AddAttribute(53, "class");
                builder.AddAttribute(54, ScopeId);
                builder.OpenElement(55, "div");
                builder.AddAttribute(56, "class", "quoted-items-units-price");
                builder.AddAttribute(57, ScopeId);
                builder.OpenElement(58, "span");
                builder.AddAttribute(59, "id", titleTextCol5 = titleTextCol + "5");
                builder.AddAttribute(60, ScopeId);
                builder.AddContent(61, tps.thePage.ShowRateText);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The allowance column is shown by IsPCS rather than a Show flag, and it sets its
            // class before its style.
            if (tps.thePage != null && tps.thePage.IsPCS == true)
            {
                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "class");
                builder.AddAttribute(64, "style", "text-align: right;float:right;width:14%;padding-right: 0px;");
                builder.AddAttribute(65, ScopeId);
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "class", "quoted-items-units-price");
                builder.AddAttribute(68, ScopeId);
                builder.OpenElement(69, "span");
                builder.AddAttribute(70, "id", titleTextCol6 = titleTextCol + "6");
                builder.AddAttribute(71, ScopeId);
                builder.AddContent(72, tps.thePage.ShowAllowanceText);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the outer row div opened before the conditional columns.
            builder.CloseElement();
        }

        /// <summary>
        /// Disposes the interop wrapper, if setColorScheme created one, and the object reference;
        /// Dispose below releases only the reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (ObjectReference is not null)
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
