/*
 * Renders the customers list against a stubbed back end and checks that every customer returned by
 * the mini search appears in the markup. The column visibility, count and search endpoints all get
 * replies so each request the list makes while loading is answered. The name column is switched on
 * so that names are rendered.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.CRM
{
    public class CustomerListTests
    {
        [Fact]
        public void ListShowsTheCustomersTheBackEndFinds()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetProfileColumnsVisibilityCustomer", new ColumnsVisibility_CustomerList { NameColumn = true })
                   .On("/GetCustomersCount", 2).On("/GetInactiveCustomersCount", 0)
                   .On("/GetCustSiteSuppSimpleModelsMini", new setCustomerMiniSearchDataRet
                   {
                       pagen = 1,
                       customers = new List<MiniCustomerSearch>
                       {
                           new MiniCustomerSearch { CustomerID = 7, CustomerName = "Harbour Cafe" },
                           new MiniCustomerSearch { CustomerID = 8, CustomerName = "Abbey Bakery" },
                       },
                   });
            var cut = ctx.Render<CustomersList>();
            // The wait for one name covers the asynchronous load, so the plain check on the other
            // name afterwards sees the same finished markup.
            ctx.WaitForText(cut, "Abbey Bakery");
            Assert.Contains("Harbour Cafe", cut.Markup);
        }
    }
}
