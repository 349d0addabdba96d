using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.PDFQuoteTemplates.Basic;

namespace mibetix.PDFQuoteTemplates.Email
{
    /// <summary>
    /// The letter section of an email template: LetterPage's letter text, images and order/invoice/job setters,
    /// with the email's second title column styled as well, and below it the mark "linkPlaceHolder" that the designer
    /// replaces with the link to the sent document (or removes when none is sent).
    /// </summary>
    public class EmailLetterPage : LetterPage
    {
        [Parameter]
        public string titleTextCol2 { get; set; }

        [Inject]
        private IJSRuntime EmailJsRuntime { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            builder.AddMarkupContent(100000, "<div class=\"quote\">linkPlaceHolder</div>");
        }

        public new async Task setColorScheme()
        {
            await base.setColorScheme();
            var js = new TemplateJsInterop(EmailJsRuntime);
            await js.changeFont(tps.fontStyle, titleTextCol2);
            await js.changeFontSize(tps.fontSize, titleTextCol2);
            await js.DisposeAsync();
        }
    }
}
