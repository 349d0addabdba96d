/*
 * Renders each notification email component to HTML with TemplateRenderer and checks its key
 * sentence or link. Every test passes domains, and most pass an emailType enum value that picks
 * the message variant. The asserted wording is tied to that value, so changing the enum means
 * changing the expected text. The two registration tests together pin how isProd switches the host
 * of the activation link.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.EmailTemplatesMethods;
using Xunit;

namespace mibetix.Tests.Templates
{
    public class EmailTemplateTests
    {
        [Fact]
        public async Task AcceptSubsTellsTheBuilderTheSubAcceptedAndLinksTheEstimate()
        {
            var html = await TemplateRenderer.Render<AcceptSubs>(new Dictionary<string, object>
            {
                ["CompanyName"] = "Acme Roofing", ["oridigalOrderID"] = "1042", ["domains"] = "quotes.example",
                ["isProd"] = true, ["emailType"] = EmailerTypes.NewSubSubmit,
            });
            Assert.Contains("Acme Roofing has accepted your quote request", html);
            Assert.Contains("https://app.quotes.example/Work/EstimatesPages/estimateslist?estid=1042", html);
        }

        [Fact]
        public async Task AlertsEmailShowsTheAlertMessage()
        {
            var html = await TemplateRenderer.Render<AlertsEmails>(new Dictionary<string, object>
            {
                ["alertMessage"] = "Stock of M10 bolts is below 20", ["domains"] = "quotes.example", ["emailType"] = EmailerTypesAlerts.MinStock,
            });
            Assert.Contains("Stock of M10 bolts is below 20", html);
        }

        [Fact]
        public async Task DesktopAppEmailGreetsTheContact()
        {
            var html = await TemplateRenderer.Render<DesktopApp>(new Dictionary<string, object>
            {
                ["desktopData"] = new DesktopData { firstName = "Priya", email = "priya@example.com" }, ["domains"] = "quotes.example",
            });
            Assert.Contains("Priya", html);
        }

        [Fact]
        public async Task MarketingEmailGreetsTheContact()
        {
            var html = await TemplateRenderer.Render<Marketing>(new Dictionary<string, object>
            {
                ["marketingData"] = new MarketingData { firstName = "Tomas" }, ["domains"] = "quotes.example", ["emailType"] = EmailerTypesMark.marketing1,
            });
            Assert.Contains("Tomas", html);
        }

        [Fact]
        public async Task QuoteAcceptanceNamesTheCustomerAndEstimate()
        {
            var html = await TemplateRenderer.Render<QuoteAcceptance>(new Dictionary<string, object>
            {
                ["CompanyName"] = "Harbour Homes", ["oridigalOrderID"] = "77", ["domains"] = "quotes.example", ["emailType"] = EmailerTypesQA.DeclinedQuote,
            });
            Assert.Contains("Harbour Homes has declined your quote for estimate number 77", html);
        }

        [Fact]
        public async Task QuoteRequestCarriesTheRequestersMessage()
        {
            var html = await TemplateRenderer.Render<QuoteRequest>(new Dictionary<string, object>
            {
                ["signupData"] = new SignupData { firstName = "Lena", emailBody = "Please price the deck", title = "Deck", estID = 310 },
                ["domains"] = "quotes.example", ["emailType"] = EmailerTypesQR.NewRequest,
            });
            Assert.Contains("Lena", html);
            Assert.Contains("Please price the deck", html);
            Assert.Contains("estid=310", html);
        }

        [Fact]
        public async Task RegistrationShowsTheNewUsername()
        {
            var html = await TemplateRenderer.Render<Registration>(new Dictionary<string, object>
            {
                ["signupData"] = new SignupData { email = "owner@builder.example", firstName = "Sam", phone = "0400111222" },
                ["dbName"] = "northside", ["MainLocalHostDomain"] = "localhost:5001", ["domains"] = "quotes.example",
                ["emailType"] = EmailerTypesReg.Signup,
            });
            Assert.Contains("Your username is: owner@builder.example", html);
            Assert.Contains("https://localhost:5001/Admin/activate?p=0400111222", html);
        }

        [Fact]
        public async Task ProductionRegistrationLinksTheActivationPage()
        {
            var html = await TemplateRenderer.Render<Registration>(new Dictionary<string, object>
            {
                ["signupData"] = new SignupData { email = "owner@builder.example", firstName = "Sam", phone = "+61400111222" },
                ["dbName"] = "northside", ["domains"] = "quotes.example", ["isProd"] = true,
                ["emailType"] = EmailerTypesReg.Signup,
            });
            // A phone with a leading plus must reach the query percent-encoded as %2B, since a
            // bare plus reads as a space in a query string. With isProd, the host is the app host
            // under domains, and MainLocalHostDomain is not passed at all.
            Assert.Contains("https://app.quotes.example/Admin/activate?p=%2B61400111222", html);
        }
    }
}
