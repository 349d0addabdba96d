/*
 * Checks the stock list page against a back end that answers fixed routes: it lists the rows the
 * stock search returns, and its View button works again after an open that failed. The base test
 * context supplies the route table (Api), the JS interop and the renderer. RenderList registers
 * every route the page calls while loading, renders it and waits until both stock rows are in the
 * markup. Each test then works on that rendered list, and the second test adds a route of its own
 * after the render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using mibetix.Tests.UsersMods;
using Xunit;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Tests.Inventory
{
    /// <summary>The inventory list (part 016) opened as the menu opens it: the items its search answers are listed, and an item opens.</summary>
    public class InventoryListTests : UsersModsContext
    {
        [Fact]
        public void InventoryList_lists_the_items_the_search_answers()
        {
            // RenderList has already waited for the second item, so both rows are in the markup
            // when these checks run.
            var cut = RenderList();
            // The first stock item is the only one with a default supplier, so finding that
            // supplier's name shows the supplier column was filled from the nested Customers
            // object.
            Assert.Contains("Copper pipe 22mm", cut.Markup);
            Assert.Contains("Acme Supplies", cut.Markup);
        }

        [Fact]
        public void InventoryList_opens_an_item_again_after_an_open_that_failed()
        {
            var cut = RenderList();
            Api.On("/GetAllStatus", new AllStatuses());
            // The open fails (the subscription look-up is not answered), so the list shows its "try again" error.
            cut.FindAll("button").First(b => b.TextContent == "View").TriggerEvent("onmouseup", new MouseEventArgs());
            // Exactly one subscription look-up shows that the first click reached the open and
            // that nothing retried it by itself.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/GetisSub")), TimeSpan.FromSeconds(8));
            // A second click is only meaningful once the failed open has turned View back on;
            // until then the button still has its disabled attribute.
            cut.WaitForAssertion(() => Assert.False(cut.FindAll("button").First(b => b.TextContent == "View").HasAttribute("disabled")), TimeSpan.FromSeconds(8));

            cut.FindAll("button").First(b => b.TextContent == "View").TriggerEvent("onmouseup", new MouseEventArgs());
            // A second look-up call proves the retry ran a new open rather than being swallowed by
            // the failed one.
            cut.WaitForAssertion(() => Assert.Equal(2, Api.Calls("/GetisSub").Count()), TimeSpan.FromSeconds(8));
        }

        private IRenderedComponent<InventoryList> RenderList()
        {
            // Answers the page's window-size interop call so the first render has dimensions to
            // lay out with.
            JSInterop.Setup<WindowDimensions>("getWindowSize").SetResult(new WindowDimensions { Width = 1400, Height = 900 });
            // Each route the page asks for while loading gets an answer here; GetStockCount's 2
            // matches the two items GetStock returns, and the permissions allow viewing and adding
            // stock.
            Api.On("/GetIsEnterprise", false).On("/GetAIStatus", false).On("/GetAllCompanyDetails", new compDetailsData { SubscriptionStatus = 1, countryID = 4 })
               .On("/GetLastUpdate", (DateTime?)null).On("/getInitialPermissions", new PermissionsMini { ViewStock = true, AddStock = true })
               .On("/GetRegionalVocabsByID", new List<RegionalVocab>()).On("/GetLayouts", new List<Companies_LayoutInfo>())
               .On("/GetProfileColumnsVisibilityStock", new ColumnsVisibility_StockList { NameColumn = true, CostColumn = true, DefaultSupplierColumn = true })
               .On("/GetRenameFieldsForModule", new List<RenameField>()).On("/GetRenamedFieldsVisAPINA", new List<renameFieldsDataRet>())
               .On("/GetRenamedFieldsNA", new List<renameFieldsDatasRet>()).On("/getProfileData", new ProfileData { ProfileDataID = 1 })
               .On("/GetHierarchyDefs", new List<HierarchyDefinitions>()).On("/GetStockCount", 2).On("/GetInactiveStockCount", 0)
               .On("/GetStockCategory", new List<StockCategory>()).On("/GetStockListCategory", new List<StockListCategory>()).On("/GetBothStockPrices", new List<StockPriceList>())
               .On("/GetStockWarehouses", new List<Warehouses>()).On("/SimpleSupplierSearchMini", new List<MiniCustomer>()).On("/SimpleSupplierSearchOnlyInvMini", new List<MiniCustomer>())
               .On("/GetStock", new getStockDataRet
               {
                   pageN = 2,
                   stocksl = new List<Stock> { new Stock { StockID = 1, StockName = "Copper pipe 22mm", Cost = 8, DefaultSupplier = new Customers { CustomerName = "Acme Supplies" } }, new Stock { StockID = 2, StockName = "Ball valve 15mm", Cost = 5 } },
               });
            // The page loads in several steps, so the render alone does not mean the rows are
            // shown yet.
            var cut = Render<InventoryList>();
            // The second item's name is the last of the returned data to appear, so waiting on it
            // means the whole page of results has been drawn.
            cut.WaitForAssertion(() => Assert.Contains("Ball valve 15mm", cut.Markup), TimeSpan.FromSeconds(8));
            return cut;
        }
    }
}
