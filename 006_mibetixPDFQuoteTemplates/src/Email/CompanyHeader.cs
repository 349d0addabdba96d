/*
 * Renders the top header band of an email template as a nested table layout and, when the
 * conditions hold, shows the company name inside it. Data comes through the inherited shared tps
 * object, which callers fill with setCompanyName, setAlign, setPageGenData or one of setOrder,
 * setInvoice and setJob. The last three also restyle the header already on the page through
 * JavaScript. That restyling finds elements by the DOM ids taken from titText and titleTextCol, so
 * it only reaches them after the component has rendered. DisposeAsync releases the JavaScript
 * wrapper and the .NET object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Drawing;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Email
{
    [Route("/PDFQuoteTemplates/CompanyHeader")]
    public class CompanyHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and disposed by DisposeOld, Dispose and DisposeAsync; each of
        /// those checks for null first, so disposing before any render does nothing.
        /// </summary>
        DotNetObjectReference<CompanyHeader> ObjectReference;
        /// <summary>
        /// Replaced by a new wrapper on every setColorScheme call and null until the first such
        /// call, which is why DisposeAsync checks it before disposing.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string titText { get; set; }
        [Parameter]
        public string titleTextCol { get; set; }

        [Parameter]
        public string titleText { get; set; }= "Blank";
        
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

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
        /// Only stores the name; it appears on the next render, and only when thePage is set and
        /// titText is "companyText1".
        /// </summary>
        public async Task<bool> setCompanyName(string cn)
        {
            tps.companyName = cn;
            return true;
        }
        
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// A null size leaves TitleAlign as it was.
        /// </summary>
        public async Task setAlign(int? size)
        {
            if (size.HasValue)
            {
                tps.thePage.TitleAlign = size.Value;
            }
        }
        /// <summary>
        /// Tints the header background with tps.colourStyle, then picks a text colour for contrast:
        /// the colour's luminance, weighted 0.2126 R + 0.7152 G + 0.0722 B, below 127 counts as
        /// dark and gets a lightened text colour, otherwise a darkened one.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            if(tps.colourStyle!=""&& tps.colourStyle!=null)
                await JS.changeBackgroundEmail(tps.colourStyle, titText);
            string hexColor = tps.colourStyle;
            Color color = ColorTranslator.FromHtml(hexColor);

            ColorChange whitecolor = new ColorChange();
            // Example: #336699 gives 51·0.2126 + 102·0.7152 + 153·0.0722 ≈ 10.8 + 72.9 + 11.0 =
            // 94.8, under 127, so the lightening branch runs; #FFCC00 gives about 200.1 and takes
            // the darkening branch.
            if (((color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722) < 127 ))
            {
                // Factor 0.9f asks ColorChange for a much lighter shade; the hex string it returns
                // is applied only when it is non-empty.
                Color whitecolor1 = await whitecolor.ChangeColorBrightness(color, 0.9f);
                string ss = await whitecolor.ToHtmlHexadecimal(whitecolor1);
                if (ss != "" && ss != null)
                    await JS.changeColor(ss, titleTextCol);
            }
            else
            {
                // The negative factor -0.65f asks for a darker shade, for text on a light
                // background.
                Color dd = await whitecolor.ChangeColorBrightness(color, -0.65f);
                string ss = await whitecolor.ToHtmlHexadecimal(dd);
                if (ss != "" && ss != null)
                    await JS.changeColor(ss, titleTextCol);
            }
            await JS.changeFont(tps.fontStyle, titleTextCol);
            // Title text is sized 10 above the template's base size; with fontSize 14 the span
            // gets "24px".
            await JS.changeFontSize(tps.fontSize+10, titleTextCol);
        }
        /// <summary>
        /// Each of the three record setters stores its record on the shared tps, then reapplies the
        /// colour scheme, and always returns true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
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
                ObjectReference?.Dispose();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container-email v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 24px 18px;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "count-column count-column-100");
            builder.AddAttribute(12, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "width: 100% !important;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.OpenElement(17, "table");
            builder.AddAttribute(18, "style");
            builder.AddAttribute(19, "role", "presentation");
            builder.AddAttribute(20, "cellpadding", "0");
            builder.AddAttribute(21, "cellspacing", "0");
            builder.AddAttribute(22, "width", "100%");
            builder.AddAttribute(23, "border", "0");
            builder.OpenElement(24, "tbody");
            builder.OpenElement(25, "tr");
            builder.OpenElement(26, "td");
            builder.AddAttribute(27, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(28, "align", "left");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "style", "color: #ffffff; line-height: 140%; text-align: left; word-wrap: break-word;");
            // The name paragraph appears only in the instance whose titText is "companyText1", and
            // only once page data and a company name exist; otherwise the frame renders empty.
            if (tps.thePage != null && titText == "companyText1" && tps.companyName != null)
            {
                builder.OpenElement(31, "p");
                builder.AddAttribute(32, "style", "line-height: 140%; text-align: center; margin:0px");
                builder.OpenElement(33, "span");
                builder.AddAttribute(34, "style", " line-height: 50.4px;");
                builder.OpenElement(35, "span");
                builder.AddAttribute(36, "id", titleTextCol);
                builder.AddAttribute(37, "style", "line-height: 50.4px; ");
                builder.AddContent(38, tps.companyName);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // Closes the eleven elements still open, from the inner text div out to the outer div;
            // adding or removing an element above means changing this count to match.
            for (int i = 0; i < 11; i++)
                builder.CloseElement();
        }

        /// <summary>
        /// Disposes the JavaScript module wrapper if setColorScheme ever created one, then the
        /// object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS is not null)
            {
                await JS.DisposeAsync();
            }
            
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        public async void Dispose()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        
        
    }
}
