/*
 * Opens the customer group dialog for one customer with no groups, ticks the only listed group and
 * confirms with Yes. It then checks that the add request names both that customer and that group.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.CRM
{
    public class CustomerGroupsTests
    {
        [Fact]
        public void AddsTheCheckedGroupToACustomerNotYetInIt()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/SimpleSearchGroups", new List<Groups> { new Groups { GroupID = 5, GroupName = "Trade accounts" } })
                   .On("/GetGroupsForCustomer", new List<Customers_Groups>())
                   .On("/CreateAndAddCustomerGroup", new List<Customers_Groups>());
            bool closed = false;
            var cut = ctx.Render<CustomersGroup>(p => p.Add(x => x.dialogClosed, _ => closed = true));
            // The group list is requested once on first render, before any dialog is opened.
            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/SimpleSearchGroups")), CrmTestContext.Wait);

            cut.InvokeAsync(() => cut.Instance.openDialog(new List<Customers> { new Customers { CustomerID = 7 } }));
            ctx.WaitForText(cut, "Trade accounts");
            // Ticking the row's selection box marks that group to be added.
            cut.Find("tr.e-row input.e-checkselect").Click();
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            // Single: one add request, holding the customer id 7 and the group's name.
            var added = ctx.Api.Calls("/CreateAndAddCustomerGroup").Single().Body;
            Assert.Contains("\"custId\":7", added);
            Assert.Contains("Trade accounts", added);
        }
    }
}
