/*
 * Renders an email footer with two blocks: a right-floated address block and a left "Contact"
 * block listing telephone, email and website. Each line shows only when its matching flag on
 * tps.thePage is true. Content comes from the shared tps object, filled by the base class and by
 * setOrder, setInvoice or setJob. Those setters then call setColorScheme, which tints the footer
 * background and, through JavaScript, sets the colour, font and size of three text elements. The
 * ids of the second and third elements are derived from titleTextCol while the tree is built, so
 * the component must render before setColorScheme can reach them. The markup ends with a style
 * block for the container class and A4 page margins.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using System.Drawing;
using mibetix.shared.Helpers;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace mibetix.PDFQuoteTemplates.Email
{
    [Route("/PDFQuoteTemplates/EmailFooterContactPage")]
    public class EmailFooterContactPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render; each Dispose method releases it when present.
        /// </summary>
        DotNetObjectReference<EmailFooterContactPage> ObjectReference;
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string titText { get; set; }
            [Parameter]
        public string titleTextCol { get; set; }
        /// <summary>
        /// Not a parameter: BuildRenderTree sets it to titleTextCol + "2", and the next property to
        /// titleTextCol + "3", so both stay null until the first render; for example "footerText"
        /// yields "footerText2" and "footerText3".
        /// </summary>
        public string titleTextCol2 { get; set; }
        public string titleTextCol3 { get; set; }

        [Parameter]
        public string companyName { get; set; } = "Bricks Builders";
        [Parameter]
        public string phone { get; set; } = "123456789";
        [Parameter]
        public string state { get; set; } = "Florida";
        [Parameter]
        public string country { get; set; } = "United State";
        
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
        
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// Tints the footer container, picks one text colour for all three text elements from the
        /// colour's luminance, then applies the template font and three sizes.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            if(tps.colourStyle!=""&& tps.colourStyle!=null)
                await JS.changeBackgroundEmail(tps.colourStyle+"99", titText);
            string hexColor = tps.colourStyle;
            Color color = ColorTranslator.FromHtml(hexColor);
            string ss = "";

            ColorChange whitecolor = new ColorChange();
            // Luminance weighted 0.2126 R + 0.7152 G + 0.0722 B; for example #525D6C (82, 93, 108)
            // gives about 17.4 + 66.5 + 7.8 = 91.7, below 127, so the text is lightened.
            if ((color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722) < 127)
            {
                Color whitecolor1 = await whitecolor.ChangeColorBrightness(color, 0.9f);
                ss = await whitecolor.ToHtmlHexadecimal(whitecolor1);
                if (ss != "" && ss != null)
                {
                    await JS.changeColor(ss, titleTextCol);
                    
                    // The second and third ids exist only after BuildRenderTree has run; before
                    // that these calls pass a null element name.
                    await JS.changeColor(ss, titleTextCol2);
                    await JS.changeColor(ss, titleTextCol3);
                }
            }
            else
            {
                // The negative factor darkens the text for light backgrounds.
                Color dd = await whitecolor.ChangeColorBrightness(color, -0.65f);
                ss = await whitecolor.ToHtmlHexadecimal(dd);
                if (ss != "" && ss != null)
                {
                    await JS.changeColor(ss, titleTextCol);
                    
                    await JS.changeColor(ss, titleTextCol2);

                    await JS.changeColor(ss, titleTextCol3);
                }
            }
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);

            await JS.changeFont(tps.fontStyle, titleTextCol3);


            await JS.changeFontSize(tps.fontSize+2, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 6, titleTextCol2);

            await JS.changeFontSize(tps.fontSize + 2, titleTextCol3);
        }
        /// <summary>
        /// Each setter stores its record on the shared tps, then reapplies the colour scheme, and
        /// always returns true.
        /// </summary>
        public async Task<bool> setOrder(shared.ModelsEx.MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setInvoice(shared.ModelsEx.MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setJob(shared.ModelsCore.Activities_Items jj)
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
            // Fixed dark background in the markup; setColorScheme targets this div by its titText
            // id when it applies the tinted background.
            builder.AddAttribute(4, "style", "padding: 0px;background-color: #525d6c");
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
            builder.AddAttribute(18, "role", "presentation");
            builder.AddAttribute(19, "cellpadding", "0");
            builder.AddAttribute(20, "cellspacing", "0");
            builder.AddAttribute(21, "width", "100%");
            builder.AddAttribute(22, "border", "0");
            builder.OpenElement(23, "tbody");
            builder.OpenElement(24, "tr");
            builder.OpenElement(25, "td");
            builder.AddAttribute(26, "style", "overflow-wrap:break-word;word-break:break-word;padding:24px 10px;");
            builder.AddAttribute(27, "align", "left");
            builder.OpenElement(28, "div");
            builder.OpenElement(29, "div");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "style", "color: #ecf0f1;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;max-height: 160px;float: right; margin-right: 15px; margin-top: 3.3% ;border-radius: 5px");
            builder.OpenElement(32, "p");
            builder.AddAttribute(33, "id", titleTextCol);
            builder.AddAttribute(34, "style", " text-align: right; margin:0px");
            // Address lines appear only when thePage is present and ShowAddress is true.
            if (tps.thePage != null && tps.thePage.ShowAddress == true)
            {
                // Each AddLine call uses three sequence numbers, so consecutive calls step by 3:
                // 35, 38, 41, 44, 47, leaving 50 as the next free number.
                AddLine(builder, 35, tps.companyName);
                AddLine(builder, 38, tps.thePage.AddressText);
                AddLine(builder, 41, tps.thePage.AddressCityText);
                AddLine(builder, 44, tps.thePage.AddressStateText);
                AddLine(builder, 47, tps.thePage.AddressZipText);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(50, "\n\n    ");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "style", "color: #ecf0f1; text-align: left; padding: 24px 10px");
            builder.OpenElement(53, "p");
            // The assignment inside the argument both sets the property and uses its value as the
            // id, so setColorScheme can find this paragraph later.
            builder.AddAttribute(54, "id", titleTextCol2 = titleTextCol + "2");
            builder.AddAttribute(55, "style", " margin-bottom: 10px; margin:0px");
            builder.AddContent(56, "Contact");
            builder.CloseElement();
            builder.AddMarkupContent(57, "\n        ");
            builder.OpenElement(58, "p");
            builder.AddAttribute(59, "id", titleTextCol3 = titleTextCol + "3");
            builder.AddAttribute(60, "style", " margin:0px");
            // Each contact line is independent; with all three flags false the paragraph renders
            // empty below the "Contact" heading.
            if (tps.thePage != null && tps.thePage.ShowTel == true)
                AddLine(builder, 61, tps.thePage.TelText);
            if (tps.thePage != null && tps.thePage.showEmail == true)
                AddLine(builder, 64, tps.thePage.EmailText);
            if (tps.thePage != null && tps.thePage.ShowWebsite == true)
                AddLine(builder, 67, tps.thePage.WebsiteText);
            // Fourteen elements remain open here: the contact p and div, the two wrapper divs
            // inside the cell, the cell, row, body and table, and the six outer divs; this count
            // must change whenever the structure above changes.
            for (int i = 0; i < 14; i++)
                builder.CloseElement();
            builder.AddMarkupContent(70, "\n\n ");
            // Emitted after every element has closed, so the style block sits beside the footer
            // div rather than inside it; @page sets A4 size with 35px margins for printing.
            builder.AddMarkupContent(71, "<style>\n        .count-row-container-email {\n            background-size: cover;\n        }\n\n        @page {\n            size: a4;\n            margin: 35px;\n        }\n    </style>");
        }

        /// <summary>
        /// Writes the text in a span followed by a line break, using seq, seq+1 and seq+2, so
        /// callers must leave a gap of three between calls to keep sequence numbers unique.
        /// </summary>
        private static void AddLine(RenderTreeBuilder builder, int seq, object text)
        {
            builder.OpenElement(seq, "span");
            builder.AddContent(seq + 1, text);
            builder.CloseElement();
            builder.AddMarkupContent(seq + 2, " <br>");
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
