using System.Linq;
using System.Threading.Tasks;
using Bunit;
using mibetix.Administration.AdminPages;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.auth;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Admin
{
    public class AdminTests
    {
        [Fact]
        public void GeneratingDefaultsCreatesTheStartingRecordsThenOpensTheApp()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            api.Routes["/CreatePriceList"] = _ => 7;
            api.Routes["/CreatePriceBands"] = _ => true;
            api.Routes["/CreatePaymentTerm"] = _ => true;
            api.Routes["/CreateTaxCode"] = _ => true;
            var nav = ctx.Services.GetRequiredService<NavigationManager>();
            nav.NavigateTo("/Admin/GenerateDefaults");

            var cut = ctx.Render<GenerateDefaults>();

            cut.WaitForAssertion(() => Assert.Equal("http://localhost/", nav.Uri));
            Assert.Equal(new[] { "/CreatePriceList", "/CreatePriceBands", "/CreatePaymentTerm", "/CreateTaxCode" },
                api.Requests.Where(r => r.Path.StartsWith("/Create")).Select(r => r.Path));
            Assert.Contains("\"name\":\"DefaultItems\"", api.Requests.First(r => r.Path == "/CreatePriceList").Body);
        }

        [Fact]
        public void SyncTabSwitchesXeroSyncOnAndSavesTheCompany()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            api.Routes["/GetAllCompany"] = _ => new Companies { XeroSyncEnabled = false };
            api.Routes["/SaveCompany"] = _ => true;
            var cut = ctx.Render<CompanySyncPage>();
            cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("input[type=checkbox]").Count));

            cut.FindAll("input[type=checkbox]")[2].Change(true);
            cut.Find("button").Click();

            cut.WaitForAssertion(() => Assert.Contains("Saved", cut.Markup));
            Assert.Contains("\"XeroSyncEnabled\":true", api.Requests.Single(r => r.Path == "/SaveCompany").Body);
        }

        [Fact]
        public void TimeSheetSettingsSaveWhichTimeTypesAreOffered()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            api.Routes["/GetTimeChargeVis"] = _ => new Companies_TimeChargeVis { NormalTimeVis = true, OvertimeVis = false };
            api.Routes["/SaveTimeChargeVis"] = _ => true;
            var cut = ctx.Render<CompanyTimeSheetSettings>();
            cut.WaitForAssertion(() => Assert.Equal(11, cut.FindAll("input[type=checkbox]").Count));

            cut.FindAll("input[type=checkbox]")[1].Change(true);
            cut.Find("button").Click();

            cut.WaitForAssertion(() => Assert.Contains("Saved", cut.Markup));
            string body = api.Requests.Single(r => r.Path == "/SaveTimeChargeVis").Body;
            Assert.Contains("\"NormalTimeVis\":true", body);
            Assert.Contains("\"OvertimeVis\":true", body);
        }
    
        [Fact]
        public void ImportersDialogOpensTheImporterPage()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            ctx.Services.AddFileReaderService();
            api.Routes["/GetLastUpdate"] = _ => null;
            api.Routes["/getInitialPermissions"] = _ => new PermissionsMini();
            api.Routes["/setInitialPermissions"] = _ => true;
            api.Routes["/GetEstItemTypes"] = _ => new System.Collections.Generic.List<mibetix.shared.ModelsCore.Orders_Item_Types>();
            api.Routes["/GetStockPriceLists"] = _ => new System.Collections.Generic.List<mibetix.shared.ModelsCore.StockPriceList>();
            api.Routes["/GetStockPrices"] = _ => new System.Collections.Generic.List<mibetix.shared.ModelsCore.StockPriceList>();
            var cut = ctx.Render<WrapperImportersDialog>(p => p.Add(d => d.dialogClosed, _ => { }));

            cut.InvokeAsync(() => cut.Instance.openDialog("Import Data"));

            cut.WaitForAssertion(() => Assert.Contains("Import your existing data from Excel", cut.Markup));
        }
    
        [Fact]
        public void ActivatingAnAccountThatIsAlreadyActiveOffersTheLogin()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            api.Routes["/testUniqueProfileD"] = _ => false;
            api.Routes["/IsSubTempemail"] = _ => false;
            ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/Admin/activate?u=ada%40example.com&p=%2B61400111222");

            var cut = ctx.Render<Activate>();

            cut.WaitForAssertion(() => Assert.Contains("Account already active", cut.Markup));
            Assert.Contains(api.Requests, r => r.Path == "/testUniqueProfileD");
        }
    
        [Fact]
        public void ActivatingANewUkAccountCreatesTheCompanyWithItsVatCodesThenOffersTheLogin()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            api.Routes["/testUniqueProfileD"] = _ => true;
            api.Routes["/IsSubTempemail"] = _ => false;
            foreach (var route in new[] { "/CreateCompany", "/createNewAccountfoldersComp", "/setStaging", "/CreateTaxCodeInit", "/AllAddDefaultUnitsOfMeasure", "/clearTemplateStockTaxcodes" }) { api.Routes[route] = _ => true; }
            var nav = ctx.Services.GetRequiredService<NavigationManager>();
            nav.NavigateTo("/Admin/activate?u=ada%40example.com&p=02079460958&t=3f2b8c1e-5d4a-4e6b-9c7d-1a2b3c4d5e6f&b=Acme&f=Ada&i=Trade");

            var cut = ctx.Render<Activate>();
            cut.WaitForAssertion(() => cut.Find("input[type=password]"));
            cut.Find("input[type=password]").Change("Newpass12");
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Contains("/Login?u=ada@example.com", nav.Uri), System.TimeSpan.FromSeconds(10));
            Assert.Contains("\"CountryID\":4", api.Requests.Single(r => r.Path == "/CreateCompany").Body);
            Assert.Equal(4, api.Requests.Count(r => r.Path == "/CreateTaxCodeInit"));
            Assert.Contains(api.Requests, r => r.Path == "/AllAddDefaultUnitsOfMeasure");
        }

        [Fact]
        public void ActivatingANewAccountSignsInOnTheLoginPageWithoutThePasswordInItsAddress()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            var signIn = new SignIn();
            ctx.Services.AddSingleton<IAuthenticationService>(signIn);
            api.Routes["/testUniqueProfileD"] = _ => true;
            api.Routes["/IsSubTempemail"] = _ => false;
            foreach (var route in new[] { "/CreateCompany", "/createNewAccountfoldersComp", "/setStaging", "/CreateTaxCodeInit", "/AllAddDefaultUnitsOfMeasure", "/clearTemplateStockTaxcodes" }) { api.Routes[route] = _ => true; }
            var nav = ctx.Services.GetRequiredService<NavigationManager>();
            nav.NavigateTo("/Admin/activate?u=ada%40example.com&p=02079460958&t=3f2b8c1e-5d4a-4e6b-9c7d-1a2b3c4d5e6f&b=Acme&f=Ada&i=Trade");
            var cut = ctx.Render<Activate>();
            cut.WaitForAssertion(() => cut.Find("input[type=password]"));
            cut.Find("input[type=password]").Change("Newpass12");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains("/Login?u=ada@example.com", nav.Uri), System.TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("Newpass12", nav.Uri);

            var login = ctx.Render<mibetix.NorsaVan.Pages.Login>();

            login.WaitForAssertion(() => Assert.Equal("http://localhost/", nav.Uri), System.TimeSpan.FromSeconds(5));
            Assert.Equal(("ada@example.com", "Newpass12"), (signIn.User.email, signIn.User.password));
        }

        /// <summary>Signs in whoever asks, keeping what the login page sent.</summary>
        private class SignIn : IAuthenticationService
        {
            public LoginModel User;
            public Task<loginReturnData> Login(LoginModel user) { User = user; return Task.FromResult(new loginReturnData { success = true, token2 = "t", displayName = "Ada" }); }
            public Task<RegistrationResponseDto> RegisterUser(UserForRegistrationDto u) => null;
            public Task<string> forgotPassword(string email) => null;
            public Task<bool> CheckUserExists(LoginModel u) => null;
            public Task<bool> CheckIfGoogle(LoginModel u) => null;
            public Task<loginReturnData> SocialPostLogin(loginReturnData r, string email) => null;
            public Task<bool> ExistsStorageToken() => Task.FromResult(false);
            public Task<bool> LoginBio() => Task.FromResult(false);
            public Task Logout() => Task.CompletedTask;
        }

        [Fact]
        public void AlertsShowTheTabsOfTheModulesTheCompanyUses()
        {
            using var ctx = new BunitContext();
            var api = new mibetix.Tests.Administration.FakeAdminApi();
            api.AddTo(ctx);
            api.Reply("/GetInvoicingStatus", true);
            api.Reply("/GetEstimatesStatus", false);
            api.Reply("/GetProjectsStatus", false);
            api.Reply("/GetAllCompanyNotifications", new Companies_Notifications());

            var cut = ctx.Render<CompanyAlerts>();

            cut.WaitForAssertion(() => Assert.Contains(">Jobs<", cut.Markup), System.TimeSpan.FromSeconds(5));
            Assert.Contains(">Internal Notifications<", cut.Markup);
            Assert.DoesNotContain(">Projects<", cut.Markup);
            Assert.DoesNotContain(">Estimates<", cut.Markup);
        }
    
        [Fact]
        public void CompanyDetailsShowsTheCompanysRecordInItsDetailsTab()
        {
            using var ctx = new BunitContext();
            var api = new mibetix.Tests.Administration.FakeAdminApi();
            api.AddTo(ctx);
            api.Reply("/GetCPStatus", false);
            api.Reply("/GetAllCompany", new Companies { CompanyName = "Acme", WorkPhone = "020 7946 0000" });

            var cut = ctx.Render<CompanyDetails>();

            cut.WaitForAssertion(() => Assert.Equal("020 7946 0000", cut.Find("input[placeholder='Work Phone']").GetAttribute("value")), System.TimeSpan.FromSeconds(10));
            Assert.Single(cut.FindComponents<CompanyDetailsPage>());
        }

        [Fact]
        public void CloseOnThePortalSettingsTabClosesCompanyAsOnDetails()
        {
            using var ctx = new BunitContext();
            var api = new mibetix.Tests.Administration.FakeAdminApi();
            api.AddTo(ctx);
            api.Reply("/GetCPStatus", true);
            api.Reply("/GetAllCompany", new Companies { CompanyName = "Acme" });
            bool closed = false;
            var cut = ctx.Render<CompanyDetails>(p => p.Add(d => d.dialogClosed, _ => closed = true));
            cut.WaitForAssertion(() => cut.FindAll("button[role=tab]").Single(b => b.TextContent == "Default Portal Settings").Click(), System.TimeSpan.FromSeconds(10));

            cut.WaitForAssertion(() => cut.FindComponent<CompanyPortalSettings>().FindAll("button").Single(b => b.TextContent == "Close").Click(), System.TimeSpan.FromSeconds(10));

            Assert.True(closed);
        }
    }
}
