/*
 * Tests the customer, site and contact details dialogs by hosting each one under a cascading
 * company layout list and opening it on one record through its openDialog method. Each test then
 * waits for the heading and for a field value that come from the stubbed back end. The contact
 * tests also stub empty lookup lists so that every request the dialog makes is answered. Two tests
 * go further. One clicks Delete and checks that the record ID reaches the callDeletes parameter.
 * The other drives the customer picker and reads the contact's Customer from the details page
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace mibetix.Tests.CRM
{
    /// <summary>The details dialogs of a customer, a site and a contact, opened on one record with its Details tab first.</summary>
    public class DetailsDialogTests
    {
        /// <summary>
        /// Wraps the dialog in a CascadingValue named currentCompanyLayoutInfo holding an empty
        /// list, so the dialog gets a cascading value under that name. Any extra parameters are
        /// written straight into the render tree between opening and closing the dialog component.
        /// </summary>
        private static IRenderedComponent<CascadingValue<List<Companies_LayoutInfo>>> RenderDialog<TDialog>(CrmTestContext ctx, System.Action<Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder> parameters = null) where TDialog : IComponent =>
            ctx.Render<CascadingValue<List<Companies_LayoutInfo>>>((ComponentParameterCollectionBuilder<CascadingValue<List<Companies_LayoutInfo>>> p) => p
                .Add(x => x.Name, "currentCompanyLayoutInfo").Add(x => x.Value, new List<Companies_LayoutInfo>())
                .AddChildContent(b =>
                {
                    // The dialog takes sequence number 0, so a caller adding parameters must use
                    // later numbers, as the delete test does with 1.
                    b.OpenComponent<TDialog>(0);
                    parameters?.Invoke(b);
                    b.CloseComponent();
                }));

        [Fact]
        public void CustomerDetailsOpensOnTheCustomersDetailsTab()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetAllCustomerData", new Customers { CustomerID = 7, CustomerName = "Harbour Cafe" });
            var cut = RenderDialog<CustomersDetails>(ctx);
            var dialog = cut.FindComponent<CustomersDetails>();
            // openDialog runs through InvokeAsync so it executes on the renderer's dispatcher. The
            // stub answers /GetAllCustomerData with customer 7, the same ID passed here.
            cut.InvokeAsync(() => dialog.Instance.openDialog(7, "Harbour Cafe"));
            // The heading is the record kind followed by the name passed to openDialog. The next
            // wait checks that the loaded name also shows up as a field value.
            ctx.WaitForText(cut, "Customer - Harbour Cafe");
            ctx.WaitForValue(cut, "Harbour Cafe");
        }

        [Fact]
        public void CustomerDetailsDeleteHandsTheCustomerToTheListsDelete()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetAllCustomerData", new Customers { CustomerID = 7, CustomerName = "Harbour Cafe" });
            int? asked = null;
            // The callback records only the ID and ignores the bool, so asked stays null unless
            // the Delete click reaches callDeletes.
            var cut = RenderDialog<CustomersDetails>(ctx, b => b.AddComponentParameter(1, "callDeletes", new System.Action<bool, int?>((_, id) => asked = id)));
            var dialog = cut.FindComponent<CustomersDetails>();
            cut.InvokeAsync(() => dialog.Instance.openDialog(7, "Harbour Cafe"));
            ctx.WaitForValue(cut, "Harbour Cafe");
            // The button is found by its trimmed text; if no button reads exactly Delete, First
            // throws and the test fails before the assertion.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Delete").Click();
            Assert.Equal(7, asked);
        }

        [Fact]
        public void SiteDetailsOpensOnTheSitesDetailsTab()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // The same endpoint serves customers and sites, so IsSite is set to make the loaded
            // record a site; the heading then starts with Site.
            ctx.Api.On("/GetAllCustomerData", new Customers { CustomerID = 21, CustomerName = "Quay Street Unit 4", IsSite = true });
            var cut = RenderDialog<SitesDetails>(ctx);
            var dialog = cut.FindComponent<SitesDetails>();
            cut.InvokeAsync(() => dialog.Instance.openDialog(21, "Quay Street Unit 4"));
            ctx.WaitForText(cut, "Site - Quay Street Unit 4");
            ctx.WaitForValue(cut, "Quay Street Unit 4");
        }

        [Fact]
        public void ContactDetailsOpensOnTheContactsDetailsTab()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // Besides the contact, the job titles, departments and default phone and email lists
            // are stubbed empty so that each lookup request gets an answer.
            ctx.Api.On("/GetAllContactData", new Customers_Contacts { ContactID = 11, Firstname = "Mary", Surname = "Dunmore", WorkEmail = "mary@harbourcafe.example" })
                   .On("/GetJobTitles", new List<Job_Titles>()).On("/GetDepartments", new List<Departments>())
                   .On("/GetDefaultContactPhones", new List<DefaultContactsPhoneMethods>()).On("/GetDefaultContactEmails", new List<DefaultContactsEmailMethods>());
            var cut = RenderDialog<ContactsDetails>(ctx);
            var dialog = cut.FindComponent<ContactsDetails>();
            cut.InvokeAsync(() => dialog.Instance.openDialog(11, "Mary Dunmore"));
            ctx.WaitForText(cut, "Contact - Mary Dunmore");
            // The work email is the value waited for, which shows the details fields were filled
            // from the loaded contact and not from the name passed to openDialog.
            ctx.WaitForValue(cut, "mary@harbourcafe.example");
        }

        [Fact]
        public void ContactDetailsParentPickShowsThePickedCustomer()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // Adds replies for the customer lookups by ID and makes /UpdateContact return true, so
            // every request that follows the pick has an answer.
            ctx.Api.On("/GetAllContactData", new Customers_Contacts { ContactID = 11, Firstname = "Mary", Surname = "Dunmore" })
                   .On("/GetJobTitles", new List<Job_Titles>()).On("/GetDepartments", new List<Departments>())
                   .On("/GetDefaultContactPhones", new List<DefaultContactsPhoneMethods>()).On("/GetDefaultContactEmails", new List<DefaultContactsEmailMethods>())
                   .On("/GetCustomerById", new Customers { CustomerID = 7, CustomerName = "Harbour Cafe" })
                   .On("/GetCustomerByIdMini", new mibetix.shared.ModelsEx.MiniCustomer { CustomerID = 7, CustomerName = "Harbour Cafe" })
                   .On("/UpdateContact", true);
            var cut = RenderDialog<ContactsDetails>(ctx);
            cut.InvokeAsync(() => cut.FindComponent<ContactsDetails>().Instance.openDialog(11, "Mary Dunmore"));
            ctx.WaitForText(cut, "Contact - Mary Dunmore");
            // The picker is waited for because it exists only after the dialog has rendered its
            // details page.
            var picker = cut.WaitForComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField>(CrmTestContext.Wait);
            // pickedItem is invoked directly with customer 7, as a selection made in the dropdown
            // would be.
            cut.InvokeAsync(() => picker.Instance.pickedItem(new mibetix.shared.ModelsEx.MiniCustomer { CustomerID = 7, CustomerName = "Harbour Cafe" }));
            // The Parent Customer box reads the contact's Customer, which the pick must set.
            cut.WaitForAssertion(() => Assert.Equal("Harbour Cafe", cut.FindComponent<mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages.ContactsDetailsPage>().Instance.PageData.Customer?.CustomerName), CrmTestContext.Wait);
        }
    }
}
