/*
 * Renders the quote and proposal PDF page components to HTML through TemplateRenderer, passing
 * each component's parameters by name in a dictionary. Each test then checks that the text set on
 * TemplateParams or its PageGen page settings appears in the output. The titleTextCol-style
 * strings are passed as given and are never asserted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Templates
{
    public class DocumentTemplateTests
    {
        [Fact]
        public async Task QuoteLetterPageShowsTheTemplatesLetter()
        {
            // ShowDescriptionLetter must be true for the letter to be expected. The letter is raw
            // markup and must appear in the output unescaped, tags included.
            var tps = new TemplateParams { thePage = new PageGen { ShowDescriptionLetter = true, DescriptionLetter = "<p>Thank you for the chance to quote.</p>" } };
            var html = await TemplateRenderer.Render<mibetix.PDFQuoteTemplates.Basic.LetterPage>(new Dictionary<string, object>
            {
                ["tps"] = tps, ["titleTextCol"] = "letterTextTitle1",
            });
            Assert.Contains("<p>Thank you for the chance to quote.</p>", html);
        }

        [Fact]
        public async Task QuoteEmailLetterMarksWhereTheDesignerPutsTheSentDocumentsLink()
        {
            var tps = new TemplateParams { thePage = new PageGen { ShowDescriptionLetter = true, DescriptionLetter = "<p>Your quote is ready.</p>" } };
            var html = await TemplateRenderer.Render<mibetix.PDFQuoteTemplates.Email.EmailLetterPage>(new Dictionary<string, object>
            {
                ["tps"] = tps, ["titleTextCol"] = "letterEmailTextTitle1", ["titleTextCol2"] = "letterEmailTextTitle2",
            });
            int letter = html.IndexOf("Your quote is ready.");
            // Both bounds matter. letter >= 0 proves the text rendered, and because IndexOf
            // returns -1 for a missing placeholder, a letter with no linkPlaceHolder marker also
            // fails. So the marker must exist and must come after the letter.
            Assert.True(letter >= 0 && letter < html.IndexOf("linkPlaceHolder"));
        }

        [Fact]
        public async Task CoverPageShowsTheQuoteCustomerCompanyAndSalesPerson()
        {
            // The cover page takes the quote name and customer from order, and the company and
            // sales person straight from TemplateParams; each of the four is asserted separately.
            var tps = new TemplateParams
            {
                paperSize = "a4", companyName = "Northside Builders", SalesPerson = "Ana Ruiz",
                order = new MiniOrder { OrderName = "Kitchen refit", CustomerNameFull = "J. Okafor" },
            };
            var html = await TemplateRenderer.Render<mibetix.PDFQuoteTemplates.Basic.CoverPage>(new Dictionary<string, object>
            {
                ["tps"] = tps, ["titleTextCol"] = "coverTextTitle1",
            });
            Assert.Contains("Kitchen refit", html);
            Assert.Contains("J. Okafor", html);
            Assert.Contains("Northside Builders", html);
            Assert.Contains("Ana Ruiz", html);
        }

        [Fact]
        public async Task ItemHeaderShowsItsCategory()
        {
            var html = await TemplateRenderer.Render<mibetix.PDFQuoteTemplates.Basic.ItemsTable.ItemHeader>(new Dictionary<string, object>
            {
                ["tps"] = new TemplateParams(), ["cat"] = new Orders_Items_Cats { Name = "Framing" }, ["titText"] = "1itemsHeader1",
            });
            Assert.Contains("Framing", html);
        }

        [Fact]
        public async Task ProposalSummaryDescriptionIsShownWhenTheTemplateShowsIt()
        {
            var tps = new TemplateParams { thePage = new PageGen { ShowDescriptionSummary = true, DescriptionSummary = "Prices hold for 30 days." } };
            var html = await TemplateRenderer.Render<mibetix.PDFTemplates.Basic.DescriptionPage>(new Dictionary<string, object>
            {
                ["tps"] = tps, ["titleTextCol"] = "descTextTitle3",
            });
            Assert.Contains("Prices hold for 30 days.", html);
        }
    }
}
