using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.Tests.CRM
{
    /// <summary>
    /// A bUnit context with the services the CRM pages inject: the HttpClient and HttpService over the test's fake back
    /// end, local storage, and the permissions client (set to the test's permissions). Scripts answer loosely (default
    /// values), as a browser with the page's scripts would answer calls whose results the pages don't need here.
    /// </summary>
    public class CrmTestContext : BunitContext
    {
        /// <summary>The pages show their fields after a fixed pause (1.5 s) past the first render.</summary>
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        public CrmFakeApi Api { get; } = new CrmFakeApi();

        public CrmTestContext()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            // The app's session holds the signed-in user's flags; this user is no admin.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["IsAdmin"] = System.Text.Encoding.UTF8.GetBytes("False");
            // The screen helper's script (001's ScreenSizeJSInterop) reports a desktop window.
            var screen = JSInterop.SetupModule("./_content/mibetix.Administration/ScreenSizeJSInterop.js");
            screen.Mode = JSRuntimeMode.Loose;
            screen.Setup<WindowDimensions>("getWindowSize").SetResult(new WindowDimensions { Width = 1280, Height = 800 });
            // Column and field labels: with no renames set up, the back end gives back the label the page sent.
            Api.On("/GetRenamedFieldNA", (_, body) => System.Text.Json.JsonDocument.Parse(body).RootElement.GetProperty("value").GetString());
            Api.On("/GetRenamedFieldVisAPINA", (_, body) => System.Text.Json.JsonDocument.Parse(body).RootElement.GetProperty("value").GetBoolean());
            Api.On("/GetRenamedFieldsNA", (_, body) =>
            {
                var sent = System.Text.Json.JsonSerializer.Deserialize<renameFieldsDatas>(body, CrmFakeApi.Json);
                return (sent.fieldName ?? new List<string>()).Select(f => new renameFieldsDatasRet { typeName = f, value = sent.value }).ToList();
            });
            Api.On("/GetRenamedFieldsVisAPINA", (_, body) =>
            {
                var sent = System.Text.Json.JsonSerializer.Deserialize<renameFieldsData>(body, CrmFakeApi.Json);
                return (sent.fieldName ?? new List<string>()).Select(f => new renameFieldsDataRet { typeName = f, value = sent.value }).ToList();
            });
            var http = new HttpClient(Api) { BaseAddress = new Uri("http://127.0.0.1/") };
            Services.AddSingleton(http);
            Services.AddSingleton(sp => new HttpService(http, null, null, null, null));
            Services.AddSingleton(sp =>
            {
                // A user who may view, add, edit and delete customers, sites and contacts.
                var perms = new PermissionsMethodsClient(sp, sp.GetRequiredService<HttpService>(), http);
                perms.setInitialPermissions(new PermissionsMini
                {
                    ViewCustomers = true, EditCustomers = true, AddCustomers = true, DeleteCustomers = true,
                    ViewSites = true, EditSites = true, AddSites = true, DeleteSites = true,
                    ViewContacts = true, EditContacts = true, AddContacts = true, DeleteContacts = true,
                }).Wait();
                return perms;
            });
            Services.AddBlazoredLocalStorage();
            Services.AddScoped<mibetix.shared.ModelsCore.TokenProvider>();
        }

        /// <summary>
        /// The company set-up that the list pages read first: a company on a paid subscription (SubscriptionStatus 1),
        /// its layouts, renames, profile, counts and the lists behind the list filters (empty).
        /// </summary>
        public CrmTestContext WithCompany()
        {
            Api.On("/GetIsEnterprise", false)
               .On("/GetIsHierarchy", false)
               .On("/GetAllCompanyDetails", new compDetailsData { SubscriptionStatus = 1, TrialEndDate = DateTime.Now.AddDays(30), countryID = 1 })
               .On("/GetLastUpdate", (DateTime?)DateTime.Now)
               .On("/getInitialPermissions", new PermissionsMini { ViewCustomers = true, ViewSites = true, ViewContacts = true })
               .On("/setInitialPermissions", true)
               .On("/GetLayouts", new List<Companies_LayoutInfo>())
               .On("/GetRenameFieldsForModule", new List<mibetix.shared.ModelsCore.RenameField>())
               .On("/getProfileData", new ProfileData())
               .On("/GetRegionalVocabsByID", new List<RegionalVocab>())
               .On("/GetCompanyCountry", new Countries())
               .On("/GetCatalog", "harbourtrading")
               .On("/GetCustomersCount", 0).On("/GetSitesCount", 0).On("/GetContactsCount", 0)
               .On("/GetRegionalVocabs", new List<RegionalVocab>())
               .On("/GetHierarchyDefs", new List<mibetix.shared.ModelsCore.HierarchyDefinitions>())
               .On("/GetAllCompanyUsersMiniSimpleTask", new List<MiniUser>())
               .On("/GetRegions", new List<mibetix.shared.ModelsCore.Regions>())
               .On("/GetStages", new List<mibetix.shared.ModelsCore.Stage>())
               .On("/GetLeadSources", new List<mibetix.shared.ModelsCore.LeadSource>())
               .On("/GetLeadStatuses", new List<mibetix.shared.ModelsCore.LeadStatus>())
               .On("/GetPotentialStatuses", new List<mibetix.shared.ModelsCore.PotentialStatus>());
            return this;
        }

        /// <summary>Waits until one of the page's inputs holds the value.</summary>
        public void WaitForValue<T>(IRenderedComponent<T> cut, string value) where T : Microsoft.AspNetCore.Components.IComponent =>
            WaitFor(cut, () => Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == value), "value " + value);

        /// <summary>Waits until the page shows the text; a failure names the requests the page made.</summary>
        public void WaitForText<T>(IRenderedComponent<T> cut, string text) where T : Microsoft.AspNetCore.Components.IComponent =>
            WaitFor(cut, () => Assert.Contains(text, cut.Markup), text);

        private void WaitFor<T>(IRenderedComponent<T> cut, Action check, string what) where T : Microsoft.AspNetCore.Components.IComponent
        {
            try
            {
                cut.WaitForAssertion(check, Wait);
            }
            catch (Exception e)
            {
                throw new Xunit.Sdk.XunitException("\"" + what + "\" not shown. Requests: "
                    + string.Join(", ", Api.Requests.Select(r => r.Method + " " + r.PathAndQuery)) + "\nInputs: "
                    + string.Join(", ", cut.FindAll("input").Select(i => i.GetAttribute("value"))) + "\n" + e.Message);
            }
        }
    }
}
