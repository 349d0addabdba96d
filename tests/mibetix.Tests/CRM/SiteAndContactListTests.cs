using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.CRM
{
    public class SiteAndContactListTests
    {
        [Fact]
        public void SitesListShowsTheSitesTheBackEndFinds()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetProfileColumnsVisibilitySite", new ColumnsVisibility_SiteList { NameColumn = true })
                   .On("/GetSitesCount", 1).On("/GetInactiveSitesCount", 0)
                   .On("/GetCustSiteSuppSimpleModelsMini", new setCustomerMiniSearchDataRet
                   {
                       pagen = 1,
                       customers = new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = 21, CustomerName = "Quay Street Unit 4" } },
                   });
            var cut = ctx.Render<SitesList>();
            ctx.WaitForText(cut, "Quay Street Unit 4");
        }

        [Fact]
        public void SitesListDropsADeletedSiteAtOnce()
        {
            using var ctx = new CrmTestContext().WithCompany();
            var found = new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = 21, CustomerName = "Quay Street Unit 4" }, new MiniCustomerSearch { CustomerID = 22, CustomerName = "Pier Kiosk" } };
            ctx.Api.On("/GetProfileColumnsVisibilitySite", new ColumnsVisibility_SiteList { NameColumn = true })
                   .On("/GetSitesCount", 1).On("/GetInactiveSitesCount", 0)
                   .On("/GetCustSiteSuppSimpleModelsMini", (_, _) => new setCustomerMiniSearchDataRet { pagen = found.Count, customers = new List<MiniCustomerSearch>(found) });
            var cut = ctx.Render<SitesList>();
            ctx.WaitForText(cut, "Pier Kiosk");
            found.RemoveAt(1);
            cut.InvokeAsync(() => cut.Instance.deleteDialogClosed(new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = 22 } }));
            cut.WaitForAssertion(() => Assert.DoesNotContain("Pier Kiosk", cut.Markup), CrmTestContext.Wait);
        }

        /// <summary>The mobile batch actions send the sites checked in the list with the flag, so the back end knows which to change.</summary>
        [Theory]
        [InlineData("Allow on Mobile", "true")]
        [InlineData("Hide on Mobile", "false")]
        public void SitesListMobileBatchSendsTheCheckedSites(string action, string allow)
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetProfileColumnsVisibilitySite", new ColumnsVisibility_SiteList { NameColumn = true })
                   .On("/GetSitesCount", 2).On("/GetInactiveSitesCount", 0).On("/SetMobileAccessC", true)
                   .On("/GetCustSiteSuppSimpleModelsMini", new setCustomerMiniSearchDataRet
                   {
                       pagen = 2,
                       customers = new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = 21, CustomerName = "Quay Street Unit 4" }, new MiniCustomerSearch { CustomerID = 22, CustomerName = "Pier Kiosk" } },
                   });
            var cut = ctx.Render<SitesList>();
            ctx.WaitForText(cut, "Pier Kiosk");
            cut.FindAll("tr.e-row").First(r => r.TextContent.Contains("Pier Kiosk")).QuerySelector("input.e-checkselect").Click();
            cut.InvokeAsync(() => cut.Instance.batchClick(new Syncfusion.Blazor.SplitButtons.MenuEventArgs { Item = new Syncfusion.Blazor.SplitButtons.DropDownMenuItem { Text = action } }));

            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/SetMobileAccessC")), CrmTestContext.Wait);
            var sent = ctx.Api.Calls("/SetMobileAccessC").Single().Body;
            Assert.Contains("\"CustomerID\":22", sent);
            Assert.DoesNotContain("\"CustomerID\":21", sent);
            Assert.Contains("\"allow\":" + allow, sent);
        }

        [Fact]
        public void ContactsListShowsTheContactsTheBackEndFinds()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetProfileColumnsVisibilityContact", new ColumnsVisibility_ContactList { NameColumn = true })
                   .On("/GetAllCompany", new Companies { SubscriptionStatus = 1 })
                   .On("/GetContactsCount", 1).On("/GetInactiveContactsCount", 0)
                   .On("/GetContactsAPIMini", new getContactsMiniModelRet
                   {
                       totalCount = 1,
                       contacts = new List<MiniCustomerContactSearch> { new MiniCustomerContactSearch { ContactID = 11, CustomerID = 7, Firstname = "Mary", Surname = "Dunmore" } },
                   });
            var cut = ctx.Render<ContactsList>();
            ctx.WaitForText(cut, "Dunmore");
        }
    }
}
