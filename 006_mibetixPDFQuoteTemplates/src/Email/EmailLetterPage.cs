using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.PDFQuoteTemplates.Basic;

namespace mibetix.PDFQuoteTemplates.Email
{
    /// <summary>
    /// The letter section of an email template: LetterPage's letter text, images and order/invoice/job setters,
    /// with the email's second title column styled as well.
    /// </summary>
    public class EmailLetterPage : LetterPage
    {
        [Parameter]
        public string titleTextCol2 { get; set; }

        [Inject]
        private IJSRuntime EmailJsRuntime { get; set; }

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
