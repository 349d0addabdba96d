/*
 * Renders a site's properties tab page and a contact's spare fields tab page on their own, without
 * a dialog or company context, and checks that each shows data from its stubbed endpoints. Each
 * page gets its record ID through selContact and ExpanderChangedd set to true, and the test waits
 * for the loaded value to appear.
 */
using System.Collections.Generic;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.CRM
{
    public class SiteAndContactTabsTests
    {
        [Fact]
        public void SitePropertiesTabListsTheSitesOtherAddresses()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetAllCustomerData", new Customers { CustomerID = 21, CustomerName = "Quay Street Unit 4", IsSite = true })
                   .On("/SearchCustomerOtherAddresses", new List<Customers_Addresses> { new Customers_Addresses { AddressID = 9, CustomerID = 21, Address1 = "Loading bay, Quay Street" } })
                   .On("/GetLayouts", new List<Companies_LayoutInfo>())
                   .On("/GetActivityItemTypes", new List<Activities_Items_Types>())
                   .On("/GetAssetsStatus", false);
            // Site ID 21 goes in through selContact; the other address waited for is the one
            // stubbed for customer 21.
            var cut = ctx.Render<SitesPropertiesDetailsPage>(p => p.Add(x => x.selContact, 21).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForText(cut, "Loading bay, Quay Street");
        }

        [Fact]
        public void ContactSpareFieldsTabShowsTheContactsSpareValues()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetAllContactData", new Customers_Contacts { ContactID = 11, Firstname = "Mary", Surname = "Dunmore", Spare1 = "Prefers mornings" })
                   .On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>());
            // Spare1 is checked as a field value rather than as markup text, so it must sit in an
            // input on this page.
            var cut = ctx.Render<ContactsSpareFieldsPage>(p => p.Add(x => x.selContact, 11).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForValue(cut, "Prefers mornings");
        }
    }
}
