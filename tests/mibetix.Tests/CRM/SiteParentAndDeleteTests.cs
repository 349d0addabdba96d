/*
 * Exercises the sites list's parent assignment dialog and the site and contact delete dialogs.
 * Each is rendered through CloneTests.RenderWithSelection with one selected row and a callback
 * that captures what the dialog reports on close. Every test opens the dialog, clicks Yes and
 * waits for that callback. It then reads the request body recorded for the one endpoint the action
 * posts to.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace mibetix.Tests.CRM
{
    /// <summary>The sites list's Assign Parent dialog and the sites' and contacts' delete dialogs, on the rows selected in their list.</summary>
    public class SiteParentAndDeleteTests
    {
        [Fact]
        public void SelectParentSetsThePickedParentOnTheSelectedSites()
        {
            using var ctx = new CrmTestContext();
            // Rename fields, the company country and the regional vocabularies are stubbed
            // alongside /SetParentCustomer so the dialog's other requests are answered.
            ctx.Api.On("/SetParentCustomer", true).On("/GetRenameFields", new List<mibetix.shared.ModelsAuthCore.RenameField>())
                   .On("/GetCompanyCountry", new mibetix.shared.ModelsAuthCore.Countries()).On("/GetRegionalVocabs", new List<mibetix.shared.ModelsAuthCore.RegionalVocab>());
            List<MiniCustomerSearch> closed = null;
            var cut = CloneTests.RenderWithSelection<SitesSelectParent, MiniCustomerSearch, List<MiniCustomerSearch>>(ctx, new List<MiniCustomerSearch> { new() { CustomerID = 22, CustomerName = "Pier Kiosk" } }, r => closed = r);
            var dialog = cut.FindComponent<SitesSelectParent>();
            // rowCustomerVal is set after openDialog within the same dispatcher call, which makes
            // 21 the chosen parent when Yes is clicked.
            cut.InvokeAsync(() => { dialog.Instance.openDialog(); dialog.Instance.rowCustomerVal = 21; });
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.NotNull(closed), CrmTestContext.Wait);
            // Single fails if the dialog posted more than once. The body is checked as text for
            // parentID 21 and for the selected site's name.
            var sent = ctx.Api.Calls("/SetParentCustomer").Single().Body;
            Assert.Contains("\"parentID\":21", sent);
            Assert.Contains("Pier Kiosk", sent);
        }

        [Fact]
        public void SitesDeleteDeletesTheSelectedSites()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/DeleteMiniCustomerSearch", true);
            List<MiniCustomerSearch> closed = null;
            var cut = CloneTests.RenderWithSelection<SitesDelete, MiniCustomerSearch, List<MiniCustomerSearch>>(ctx, new List<MiniCustomerSearch> { new() { CustomerID = 22, CustomerName = "Pier Kiosk" } }, r => closed = r);
            cut.InvokeAsync(() => cut.FindComponent<SitesDelete>().Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            // Assert.Single requires the reported list to hold exactly the one selected site, ID
            // 22.
            cut.WaitForAssertion(() => Assert.Equal(22, Assert.Single(closed).CustomerID), CrmTestContext.Wait);
            Assert.Contains("\"CustomerID\":22", ctx.Api.Calls("/DeleteMiniCustomerSearch").Single().Body);
        }

        [Fact]
        public void ContactsDeleteDeletesTheSelectedContacts()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/DeleteContacts", true);
            List<MiniCustomerContactSearch> closed = null;
            var cut = CloneTests.RenderWithSelection<ContactsDelete, MiniCustomerContactSearch, List<MiniCustomerContactSearch>>(ctx, new List<MiniCustomerContactSearch> { new() { ContactID = 11, Firstname = "Mary", Surname = "Dunmore" } }, r => closed = r);
            cut.InvokeAsync(() => cut.FindComponent<ContactsDelete>().Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.NotNull(closed), CrmTestContext.Wait);
            // Only the contact ID is matched in the body, spelled ContactID as it is serialised.
            Assert.Contains("\"ContactID\":11", ctx.Api.Calls("/DeleteContacts").Single().Body);
        }
    }
}
