/*
 * Opens each create dialog through the component instance and submits once while empty, which must
 * show the validation text and send no create request. It then fills a name box and submits again.
 * The created record reaches the test through the contactCreated callback, and the request body
 * shows the kind flag or parent that was stored. For customers and sites a quick-create route
 * first supplies a blank record, and the filled record is then posted to the create route.
 */
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.CRM
{
    /// <summary>The create dialogs: a required name left empty stores nothing; a filled one is stored as its kind.</summary>
    public class CreateDialogTests
    {
        [Fact]
        public void CustomersCreateRefusesAnEmptyNameThenStoresACustomer()
        {
            using var ctx = new CrmTestContext();
            // The quick reply is a blank record with id 0; the full create reply gives the stored
            // record id 5.
            ctx.Api.On("/CreateCustomerQuick", new Customers { CustomerID = 0 })
                   .On("/CreateCustomer", new Customers { CustomerID = 5, CustomerName = "Harbour Cafe" });
            Customers created = null;
            var cut = ctx.Render<CustomersCreate>(p => p.Add(x => x.contactCreated, (_, c) => created = c));
            // InvokeAsync runs openDialog on the renderer's dispatcher, where component methods
            // must run.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("input.form-control")), CrmTestContext.Wait);

            cut.Find("form").Submit();
            ctx.WaitForText(cut, "Enter a name.");
            // Checked after the message appears, so validation has run and still sent nothing.
            Assert.Empty(ctx.Api.Calls("/CreateCustomer"));

            // The first form-control input takes the customer's name.
            cut.FindAll("input.form-control")[0].Change("Harbour Cafe");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.NotNull(created), CrmTestContext.Wait);
            var body = ctx.Api.Calls("/CreateCustomer").Single().Body;
            Assert.Contains("\"CustomerName\":\"Harbour Cafe\"", body);
            Assert.Contains("\"IsCustomer\":true", body);
        }

        [Fact]
        public void SitesCreateUnderACustomerAsksForARecordWithThatParentAndStoresASite()
        {
            using var ctx = new CrmTestContext();
            // The quick reply's ParentSiteID 7 matches the id the dialog is opened with.
            ctx.Api.On("/CreateCustomerQuick", new Customers { CustomerID = 0, ParentSiteID = 7 })
                   .On("/CreateCustomer", new Customers { CustomerID = 9 });
            Customers created = null;
            var cut = ctx.Render<SitesCreate>(p => p.Add(x => x.contactCreated, (_, c) => created = c));
            cut.InvokeAsync(() => cut.Instance.openDialog(7));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("input.form-control")), CrmTestContext.Wait);

            cut.FindAll("input.form-control")[0].Change("Quay Street Unit 4");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.NotNull(created), CrmTestContext.Wait);
            // The quick-create request carries the parent id 7, and the stored site keeps it and
            // is flagged as a site.
            Assert.Contains("\"parentID\":7", ctx.Api.Calls("/CreateCustomerQuick").Single().Body);
            var body = ctx.Api.Calls("/CreateCustomer").Single().Body;
            Assert.Contains("\"IsSite\":true", body);
            Assert.Contains("\"ParentSiteID\":7", body);
        }

        [Fact]
        public void ContactsCreateRefusesANamelessContactThenStoresOne()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/CreateContact", new Customers_Contacts { ContactID = 3, Firstname = "Mary" });
            Customers_Contacts created = null;
            var cut = ctx.Render<ContactsCreate>(p => p.Add(x => x.contactCreated, (_, c) => created = c));
            // Opened with null, so the contact is not tied to any customer.
            cut.InvokeAsync(() => cut.Instance.openDialog(null));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("input.form-control")), CrmTestContext.Wait);

            cut.Find("form").Submit();
            ctx.WaitForText(cut, "Enter a first name or a surname.");
            Assert.Empty(ctx.Api.Calls("/CreateContact"));

            // Index 1 is the surname box; filling only the surname is enough to pass the rule
            // shown in the message.
            cut.FindAll("input.form-control")[1].Change("Dunmore");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.NotNull(created), CrmTestContext.Wait);
            Assert.Contains("\"Surname\":\"Dunmore\"", ctx.Api.Calls("/CreateContact").Single().Body);
        }
    }
}
