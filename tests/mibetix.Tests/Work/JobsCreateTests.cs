/*
 * Opens the new-job dialog and follows its save path. JobsCreate needs GeoCodeMethods in the
 * services and a set of stubbed routes before openDialog. OpenToSave sets these up and returns
 * once the reference has been filled, so the save tests can set customer and site text straight on
 * the instance and call saveSubmit. Those tests read the recorded bodies to see which customers
 * get created: a typed site becomes a site record named by its own text under the chosen customer,
 * and a chosen customer without a site creates none. One test closes the dialog while a typed
 * customer is still being looked up, and watches the renderer for unhandled exceptions.
 */
using System;
using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The new-job dialog that the job list opens.</summary>
    public class JobsCreateTests : WorkTestContext
    {
        [Fact]
        public void JobsCreate_opens_its_form_with_the_drafts_reference_from_the_company_numbering()
        {
            // GeoCodeMethods is registered as a scoped service before the first render.
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            Api.On("/GetFaultcodes", Array.Empty<object>());
            Api.On("/CreateNewJobNoSave", new { ActivityItemID = 0, Activity = new { ActivityID = 0 } });
            // The reference joins prefix and suffix with a space, so "JB" and "0042" give "JB
            // 0042".
            Api.On("/GetAllCompany", new { PrefixJobId = "JB", SuffixJobId = "0042" });
            Api.On("/GetActItemTypes", Array.Empty<object>());
            Api.On("/GetAllowSearchAllCustomerSites", false);
            var cut = Render<JobsCreate>();
            cut.InvokeAsync(() => cut.Instance.openDialog(null, null, null, null, null, null));
            // The Details tab is found as the leaf element whose text is exactly "Details", and
            // WaitForAssertion retries the click until the tab has been drawn.
            cut.WaitForAssertion(() => cut.FindAll("*").First(e => e.Children.Length == 0 && e.TextContent.Trim() == "Details").Click());
            // Every input's value is searched, so the check doesn't depend on where the reference
            // box sits.
            cut.WaitForAssertion(() => Assert.Contains("JB 0042", cut.FindAll("input").Select(i => i.GetAttribute("value")).ToList()));
            Assert.Single(cut.FindAll("form"));
        }

        [Fact]
        public void A_customer_typed_in_New_Job_and_the_dialog_closed_does_not_throw()
        {
            var cut = OpenToSave();
            // These customer routes are added after OpenToSave. The null address is cast to
            // object, and the contact and address counts answer 0.
            Api.On("/GetCustomerByNamesFull", new { CustomerID = 1, CustomerName = "Acme Builders" }).On("/GetCustomerByNameMini", new { CustomerID = 1, CustomerName = "Acme Builders" })
               .On("/updateChargeRatesforCustSite", new { }).On("/getDefaultAddressById", (object)null).On("/GetContactsCount", 0).On("/CountCustomerOtherAddresses", 0);
            // An exception thrown in an async void handler reaches the renderer's context (in the app it ends the circuit).
            var thrown = new System.Collections.Generic.List<object>();
            // The handler is attached before any typing, so exceptions raised while the dialog
            // closes are caught.
            Renderer.UnhandledSynchronizationException += (_, e) => thrown.Add(e.ExceptionObject);
            cut.WaitForAssertion(() => cut.FindAll("*").First(e => e.Children.Length == 0 && e.TextContent.Trim() == "Details").Click());

            // Typed, not picked: the customer is set before the contact box that it scopes is drawn.
            cut.WaitForElement("input[placeholder^='Customer']").Change("Acme Builders");
            // The dialog is closed straight after the change, while the lookups for the typed
            // customer may still be running.
            cut.Find(".e-dlg-closeicon-btn").Click();

            // The charge-rate update is still sent after the close.
            cut.WaitForAssertion(() => Assert.NotEmpty(Api.Calls("/updateChargeRatesforCustSite")));
            // The typed name is resolved to customer 1 through the name lookup.
            cut.WaitForAssertion(() => Assert.Equal(1, cut.Instance.PageData.Activity.CustomerCref));
            Assert.Empty(thrown);
        }

        /// <summary>The new-job form opened against the routes its save calls (a customer read answers Acme Ltd, a created one 7).</summary>
        private IRenderedComponent<JobsCreate> OpenToSave()
        {
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            Api.On("/GetFaultcodes", Array.Empty<object>()).On("/GetActItemTypes", Array.Empty<object>()).On("/GetAllowSearchAllCustomerSites", false)
               .On("/CreateNewJobNoSave", new { ActivityItemID = 0, Activity = new { ActivityID = 0 } }).On("/GetAllCompany", new { PrefixJobId = "JB", SuffixJobId = "0042" })
               .On("/GetCompanyCountry", new { CountryID = 4 }).On("/GetCustomerById", new { CustomerID = 1, CustomerName = "Acme Ltd" })
               .On("/getProfileData", new { ProfileDataID = 1 }).On("/CreateCustomerQuick", new { CustomerID = 0 }).On("/CreateCustomer", new { CustomerID = 7 })
               .On("/CreateJobQuoteCS", new { ActivityItemID = 5 });
            var cut = Render<JobsCreate>();
            cut.InvokeAsync(() => cut.Instance.openDialog(null, null, null, null, null, null));
            // Waiting for the reference shows that openDialog's loads are done, so the tests' own
            // changes don't race with them.
            cut.WaitForAssertion(() => Assert.Equal("JB 0042", cut.Instance.PageData.UserDefinedReference));
            return cut;
        }

        [Fact]
        public void JobsCreate_saves_a_typed_new_site_under_the_site_fields_text_not_the_customers()
        {
            var cut = OpenToSave();
            // The customer was chosen after typing "Acm"; the site was typed as a new one.
            cut.InvokeAsync(() =>
            {
                // The fields are set inside InvokeAsync, so they change on the renderer's
                // dispatcher.
                cut.Instance.PageData.Activity.CustomerCref = 1;
                // "Acm" goes in as the customer box's text and "North Yard" as the site box's
                // text.
                cut.Instance.getTextValueNames("Acm");
                cut.Instance.getSiteTextValueNames("North Yard");
            });
            // .Result blocks until the save ends, and 5 is the ID that /CreateJobQuoteCS answers.
            Assert.Equal(5, cut.InvokeAsync(() => cut.Instance.saveSubmit()).Result.ActivityItemID);
            // The new record is named after the site text and not after "Acm".
            Assert.Contains("\"CustomerName\":\"North Yard\"", Assert.Single(Api.Calls("/CreateCustomer")).Body);
        }

        [Fact]
        public void JobsCreate_makes_a_typed_new_site_a_site_under_the_chosen_customer_and_the_jobs_site()
        {
            var cut = OpenToSave();
            cut.InvokeAsync(() =>
            {
                cut.Instance.PageData.Activity.CustomerCref = 1;
                cut.Instance.getSiteTextValueNames("Riverside Works");
            });
            Assert.Equal(5, cut.InvokeAsync(() => cut.Instance.saveSubmit()).Result.ActivityItemID);
            // The quick create carries parentID 1, the chosen customer.
            Assert.Contains("\"parentID\":1", Assert.Single(Api.Calls("/CreateCustomerQuick")).Body);
            var site = Assert.Single(Api.Calls("/CreateCustomer")).Body;
            // The record made for the site is flagged as a site, not a customer.
            Assert.Contains("\"IsCustomer\":false", site);
            Assert.Contains("\"IsSite\":true", site);
            // The job is sent under the "act" key of the body.
            var job = System.Text.Json.Nodes.JsonNode.Parse(Assert.Single(Api.Calls("/CreateJobQuoteCS")).Body)["act"];
            // ClientCref takes 7, the ID that /CreateCustomer answered for the new site, while
            // CustomerCref keeps the chosen customer 1.
            Assert.Equal(7, (int)job["Activity"]["ClientCref"]);
            Assert.Equal(1, (int)job["Activity"]["CustomerCref"]);
            // The job carries no CustomerID of its own.
            Assert.Null(job["CustomerID"]);
        }

        [Fact]
        public void JobsCreate_with_a_chosen_customer_and_no_site_creates_no_customer_and_keeps_the_chosen_one()
        {
            var cut = OpenToSave();
            cut.InvokeAsync(() => cut.Instance.PageData.Activity.CustomerCref = 1);
            Assert.Equal(5, cut.InvokeAsync(() => cut.Instance.saveSubmit()).Result.ActivityItemID);
            // With no site text, no customer record is created.
            Assert.Empty(Api.Calls("/CreateCustomer"));
            // The 7 that /CreateCustomer would answer never shows up as a CustomerID in the job.
            Assert.DoesNotContain("\"CustomerID\":7", Assert.Single(Api.Calls("/CreateJobQuoteCS")).Body);
        }
    }
}
