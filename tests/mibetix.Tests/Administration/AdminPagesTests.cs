using System;
using System.Linq;
using System.Text.Json;
using Bunit;
using mibetix.Administration.AdminPages;
using mibetix.Administration.AlertsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Administration
{
    /// <summary>
    /// The company settings and alerts pages of part 001: each loads the company's record from the back end, and Save
    /// sends it back with the switch the user turned on (a page with no switch sends it back as loaded).
    /// </summary>
    public class AdminPagesTests : BunitContext
    {
        readonly FakeAdminApi api = new();
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        public AdminPagesTests()
        {
            api.AddTo(this);
        }

        /// <summary>A record with every yes/no setting off, so the one the test turns on stands out.</summary>
        static T AllOff<T>() where T : new()
        {
            var record = new T();
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanWrite && (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?))))
                p.SetValue(record, false);
            return record;
        }

        void SavesWithSwitchOn(Type page, string saveRoute, string turnedOn)
        {
            var cut = Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
            cut.WaitForElement("form", Wait);
            if (turnedOn != null)
                cut.WaitForElement("form input[type=checkbox]", Wait).Change(true);
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == saveRoute), Wait);
            var saved = JsonDocument.Parse(api.Sent.Last(s => s.Path == saveRoute).Body).RootElement;
            if (turnedOn != null)
                Assert.True(saved.GetProperty(turnedOn).GetBoolean());
        }

        [Fact]
        public void DetailsPage_saves_the_typed_work_phone_with_the_geocoded_position()
        {
            api.Reply("/GetAllCompany", new Companies { CompanyName = "Acme", Address1 = "1 High St", City = "London" });
            api.Reply("/RefreshCompanyGeocode", new longLatRet { longitude = -0.12, latitude = 51.5 });
            var cut = Render<CompanyDetailsPage>();
            cut.WaitForElement("form input[placeholder='Work Phone']", Wait).Change("020 7946 0000");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == "/SaveCompany"), Wait);
            Assert.Contains("\"query\"", api.Sent.Find(s => s.Path == "/RefreshCompanyGeocode").Body);
            var saved = JsonDocument.Parse(api.Sent.Last(s => s.Path == "/SaveCompany").Body).RootElement;
            Assert.Equal("020 7946 0000", saved.GetProperty("WorkPhone").GetString());
            Assert.Equal(51.5, saved.GetProperty("Latitude").GetDouble());
        }

        [Fact]
        public void DetailsPage_save_answered_false_shows_the_error_toast_and_no_success_toast()
        {
            api.Reply("/GetAllCompany", new Companies { CompanyName = "Acme" });
            api.Reply("/RefreshCompanyGeocode", new longLatRet());
            api.Reply("/SaveCompany", false);
            var cut = Render<CompanyDetailsPage>();
            cut.WaitForElement("form", Wait);
            cut.Find("form").Submit();
            cut.WaitForElement(".e-toast.ToastTopE", Wait);
            // The submit hides its spinner last, after the toast it shows for the result.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-spinner-pane")), Wait);
            Assert.Empty(cut.FindAll(".e-toast.ToastTop"));
        }

        [Fact]
        public void DetailsPage_delete_all_data_answered_cancel_deletes_nothing_and_ok_deletes()
        {
            api.Reply("/GetAllCompany", new Companies { CompanyName = "Acme", SubscriptionStatus = 1 });
            var cut = Render<CompanyDetailsPage>();
            foreach (var answer in new[] { "Cancel", "Ok" })
            {
                cut.WaitForElement("button.e-dropdown-btn", Wait).Click();
                cut.WaitForElement("li.e-item").Click();
                cut.FindAll("button").Last(b => b.TextContent.Trim() == answer).Click();
            }
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == "/DeleteAllUserData"), Wait);
            Assert.Single(api.Sent, s => s.Path == "/DeleteAllUserData");
        }

        [Theory]
        [InlineData(typeof(CompanyProjectSettings))]
        [InlineData(typeof(CompanySchedulingSettings))]
        public void Settings_page_departments_reload_lists_the_departments(Type page)
        {
            api.Reply("/GetAllCompany", AllOff<Companies>());
            api.Reply("/GetDepartments", new[] { new mibetix.shared.ModelsCore.Departments { DepartmentID = 1, Department = "Sales" } });
            var cut = Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
            cut.WaitForElement("form", Wait);
            var instance = (dynamic)cut.FindComponents<Microsoft.AspNetCore.Components.IComponent>().Select(c => c.Instance).First(i => i.GetType() == page);
            cut.InvokeAsync(() => (System.Threading.Tasks.Task)instance.setDepartments()).Wait();
            Assert.Equal("Sales", Assert.Single((System.Collections.Generic.IEnumerable<mibetix.shared.ModelsCore.Departments>)instance._departments).Department);
        }

        [Theory]
        [InlineData(typeof(CompanyAPISettings), "APIEnabled")]
        [InlineData(typeof(CompanyContactsSettings), null)]
        [InlineData(typeof(CompanyCustomerSitesSettings), null)]
        [InlineData(typeof(CompanyEstimateSettings), "UseStagedInvoice")]
        [InlineData(typeof(CompanyInventorySettings), null)]
        [InlineData(typeof(CompanyInvoicingSettings), "Order_IncJobDate")]
        [InlineData(typeof(CompanyJobsSettings), "AutoInvoice")]
        [InlineData(typeof(CompanyJobsCostingSettings), null)]
        [InlineData(typeof(CompanyMobileSettings), "AllowZeroStockOnDevice")]
        [InlineData(typeof(CompanyPortalSettings), "CustomerPortalEnabled")]
        [InlineData(typeof(CompanyProjectSettings), "MergeProjOnCompletion")]
        [InlineData(typeof(CompanySchedulingSettings), "Cal_ShowWH")]
        [InlineData(typeof(CompanyStorageSettings), null)]
        [InlineData(typeof(CompanyContractsSettings), null)]
        public void Settings_page_saves_the_company(Type page, string turnedOn)
        {
            var company = AllOff<Companies>();
            company.CompanyName = "Acme";
            api.Reply("/GetAllCompany", company);
            SavesWithSwitchOn(page, "/SaveCompany", turnedOn);
            Assert.Equal("Acme", JsonDocument.Parse(api.Sent.Last(s => s.Path == "/SaveCompany").Body).RootElement.GetProperty("CompanyName").GetString());
        }

        [Theory]
        [InlineData(typeof(CompanyStorageSettings))]
        [InlineData(typeof(CompanyContractsSettings))]
        [InlineData(typeof(CompanyCustomerSitesSettings))]
        [InlineData(typeof(CompanyJobsSettings))]
        [InlineData(typeof(CompanyMobileSettings))]
        [InlineData(typeof(CompanySchedulingSettings))]
        public async System.Threading.Tasks.Task Settings_page_opened_by_its_route_closes_without_throwing(Type page)
        {
            api.Reply("/GetAllCompany", AllOff<Companies>());
            // What an async void handler throws goes to the dispatcher's own event, which on a server ends the circuit.
            Exception thrown = null;
            typeof(Microsoft.AspNetCore.Components.Dispatcher).GetEvent("UnhandledException", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .AddMethod.Invoke(Renderer.Dispatcher, new object[] { new UnhandledExceptionEventHandler((_, e) => thrown = (Exception)e.ExceptionObject) });
            // Rendered alone, as its route shows it: no parent hands it dialogClosed.
            var cut = Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
            cut.WaitForElement("form", Wait);
            await cut.FindAll("button").First(b => b.TextContent.Trim() == "Close").ClickAsync(new Microsoft.AspNetCore.Components.Web.MouseEventArgs());
            await cut.InvokeAsync(() => { });
            Assert.Null(thrown);
        }

        [Theory]
        [InlineData(typeof(AssetsAlerts), "IncludeCompleteProjectPDF")]
        [InlineData(typeof(CommunicationAlerts), "InformCustomer")]
        [InlineData(typeof(ProjectAlerts), "IncludeCompleteProjectPDF")]
        [InlineData(typeof(ContractsAlerts), "InformOfficeServiceContractExpire")]
        [InlineData(typeof(EstimatesAlerts), "InformOfficeOfNewQuote")]
        [InlineData(typeof(InventoryAlerts), "LowStockMinimumAlert")]
        [InlineData(typeof(InvoiceAlerts), "InformUserAutoInvoiceGenerated")]
        [InlineData(typeof(JobsAlerts), "IncludeCompleteJobPDF")]
        public void Alerts_page_saves_the_notifications(Type page, string turnedOn)
        {
            api.Reply("/GetAllCompanyNotifications", AllOff<Companies_Notifications>());
            SavesWithSwitchOn(page, "/SaveCompanyNotifications", turnedOn);
        }

        [Theory]
        [InlineData(typeof(CompanyAPISettings), "/SaveCompany")]
        [InlineData(typeof(CompanyContactsSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyCustomerSitesSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyEstimateSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyInventorySettings), "/SaveCompany")]
        [InlineData(typeof(CompanyInvoicingSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyJobsSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyJobsCostingSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyMobileSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyPortalSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyProjectSettings), "/SaveCompany")]
        [InlineData(typeof(CompanySchedulingSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyStorageSettings), "/SaveCompany")]
        [InlineData(typeof(CompanyContractsSettings), "/SaveCompany")]
        [InlineData(typeof(AssetsAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(CommunicationAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(ProjectAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(ContractsAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(EstimatesAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(InventoryAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(InvoiceAlerts), "/SaveCompanyNotifications")]
        [InlineData(typeof(JobsAlerts), "/SaveCompanyNotifications")]
        public void Save_refused_by_the_back_end_or_not_reaching_it_shows_the_error_toast(Type page, string saveRoute)
        {
            api.Reply("/GetAllCompany", AllOff<Companies>());
            api.Reply("/GetAllCompanyNotifications", AllOff<Companies_Notifications>());
            void submitShowsTheErrorToast()
            {
                var cut = Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
                cut.WaitForElement("form", Wait);
                cut.Find("form").Submit();
                cut.WaitForElement(".e-toast.ToastTopE", Wait);
                Assert.False(Renderer.UnhandledException.IsCompleted);
            }
            api.Refused[saveRoute] = System.Net.HttpStatusCode.Unauthorized;
            submitShowsTheErrorToast();
            // A request that fails before any answer, as when the back end can't be reached.
            api.Unreachable.Add(saveRoute);
            submitShowsTheErrorToast();
        }

        [Theory]
        [InlineData("Email Template", "#targetEmailTemplateDialog input", "InformCustomerBeforeDueEmailTemplateSubject")]
        [InlineData("sms Template", "#targetSMSTemplateDialog textarea", "InformCustomerBeforeDueSMSTemplate")]
        public void JobsAlerts_before_due_template_opened_first_saves_what_is_typed(string button, string box, string property)
        {
            api.Reply("/GetAllCompanyNotifications", AllOff<Companies_Notifications>());
            var cut = Render<JobsAlerts>();
            cut.WaitForElement("form", Wait);
            // The last of these buttons is the "Before due:" row's, and no template was opened before it.
            cut.FindAll("button").Last(b => b.TextContent.Trim() == button).Click();
            cut.WaitForElement(box, Wait).Change("Due tomorrow");
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Ok").Click();
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == "/SaveCompanyNotifications"), Wait);
            var saved = JsonDocument.Parse(api.Sent.Last(s => s.Path == "/SaveCompanyNotifications").Body).RootElement;
            Assert.Equal("Due tomorrow", saved.GetProperty(property).GetString());
        }
    }
}
