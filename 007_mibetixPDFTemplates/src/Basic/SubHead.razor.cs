/*
 * Renders a grey header band for a PDF template page, holding an empty intro block and a title bar
 * that shows Title, followed by an inline style block for those classes. setOrder and setJob store
 * an order or a job on the inherited tps state and then call setColorScheme. setColorScheme tints
 * the title bar from tps.colourStyle, picks a text colour from that colour's luminance, and then
 * sets the font family and size. The title div takes its id from titText, which is the target of
 * the background call. A .NET object reference is created on first render and released by the
 * dispose methods.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Drawing;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic
{

    [Route("/PDFTemplates/SubHead")]
    public class SubHead : PDFBase, IDisposable, IAsyncDisposable
        {
        /// <summary>
        /// Null until the first render, so each dispose method checks it before releasing it.
        /// </summary>
        DotNetObjectReference<SubHead> ObjectReference;

        /// <summary>
        /// Replaced by a new helper on each setColorScheme call, and DisposeAsync disposes the
        /// latest one.
        /// </summary>
        TemplateJsInterop JS { get; set; }



        /// <summary>
        /// Id of the title bar div, so the background tint lands on that bar.
        /// </summary>
        [Parameter]
        public string? titText { get; set; }

        /// <summary>
        /// The element id targeted by the text colour and font calls in setColorScheme.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        #region Injects 
        [Inject] IJSRuntime JsRuntime { get; set; }
        #endregion


        [Parameter]
        public string Logo { get; set; } = "Dear Jack";

        /// <summary>
        /// Text shown in the title bar. It is "Blank" when no value is passed.
        /// </summary>
        [Parameter]
        public string Title { get; set; } = "Blank";



        protected override async Task OnAfterRenderAsync(bool firstRender)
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




            #region Colour Setup 

            // The tint is applied only when a colour is set. Appending "B2" to a #RRGGBB value
            // gives the #RRGGBBAA form, with B2 as the alpha pair.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            { 
            await JS.changeBackground(tps.colourStyle+"B2", titText);
            }

            Color hAlt = ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange change = new ColorChange();
            // Weighted brightness on a 0–255 scale using the 0.2126, 0.7152 and 0.0722 weights,
            // which sum to 1. White gives 255 and takes the light branch; black gives 0 and takes
            // the dark branch.
            double d1 = hAlt.R * 0.2126 + hAlt.G * 0.7152 + hAlt.B * .0722;

            // Below 127 the colour counts as dark and gets the 0.9 adjustment; otherwise it gets
            // -0.65. Both branches need a non-empty colourStyle, so no text colour is set without
            // one.
            if (!string.IsNullOrEmpty(tps.colourStyle) && d1 < 127)
            {
                //dark
                Color newLuight = await change.ChangeColorBrightness(hAlt, 0.9f);
                string lightHT = await change.ToHtmlHexadecimal(newLuight);
                // The colour call is skipped when the hex conversion yields an empty or null
                // string.
                if (lightHT != "" && lightHT != null)
                    {
                    await JS.changeColor(lightHT, titleTextCol);
                    }

            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
                {
                //light
                Color newLuight = await change.ChangeColorBrightness(hAlt, -0.65f);
                string lightHT = await change.ToHtmlHexadecimal(newLuight);
                if (lightHT != "" && lightHT != null)
                    {
                    await JS.changeColor(lightHT, titleTextCol);
                    }


                }
            #endregion



            // Runs whether or not a colour was set. The size is tps.fontSize plus 4, so 12 becomes
            // 16.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize+4, titleTextCol);

        }


        /// <summary>
        /// Stores the order on the shared tps state before restyling so that setColorScheme reads
        /// it. It returns true once the JavaScript calls finish.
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
            const string scope = "b-0ev8vo19ny";

            // Sequence numbers are fixed literals, one per source position, so Blazor's diff can
            // match elements between renders.
            builder.AddMarkupContent(0, "<!doctype html>\n\n\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", "count_rowExtra");
            builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding-bottom: 0px !important;padding: 0px;background-color: #f6f7f7");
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
            builder.AddAttribute(21, "style", "padding: 0px 0px 10px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(22, scope);

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "header");
            builder.AddAttribute(25, scope);
            // Empty intro block; its .quote-intro class gives it padding and text colour.
            builder.AddMarkupContent(26, "<div class=\"quote-intro\" b-0ev8vo19ny></div>\n");

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "id", titText);
            builder.AddAttribute(29, "class", "pc-ps-header");
            builder.AddAttribute(30, scope);
            // Added as text content, so Blazor encodes Title rather than treating it as HTML.
            builder.AddContent(31, Title);

            // title div, header div and the six enclosing divs
            for (int level = 0; level < 8; level++)
                {
                // Eight elements were opened: six layout divs, the header and the title. Eight
                // closes return to the root, so the style block below sits beside the root div.
                builder.CloseElement();
                }

            builder.AddMarkupContent(32, "\n\n\n");
            // Defines the .header, .pc-ps-header and .quote-intro classes used above. The title
            // bar gets a dark background with white text here.
            builder.AddMarkupContent(33, "<style b-0ev8vo19ny>\n\n\n\n    .header{\n        background-color: #f6f7f7;\n     /*   width: 920px;\n    margin: auto;*/\n    }\n\n    .pc-ps-header {\n            display: grid;\n            grid-template-columns: 100%;\n            background-color: #525d6c;\n            padding: 20px 14px;\n            color: #FFFFFF;\n           \n       \n        }\n\n       .quote-intro {\n         \n            color: #525d6c;\n            padding: 25px 15px;\n        }\n</style>");
            }


        public async ValueTask DisposeAsync()
            {

            // Disposes the interop helper only if setColorScheme ran, then the object reference
            // only if the first render happened.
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
