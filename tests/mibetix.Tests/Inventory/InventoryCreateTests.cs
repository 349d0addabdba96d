using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.Purchasing;
using Xunit;

namespace mibetix.Tests.Inventory
{
    /// <summary>The inventory create dialog (part 016): a new item is sent with its opening quantity and selling price.</summary>
    public class InventoryCreateTests : PurchasingTestContext
    {
        [Fact]
        public void InventoryCreate_sends_the_new_item_with_its_quantity_and_price()
        {
            // The dialog's help pop-ups (GuideMethodsLogProductCreate) make their own HttpClient to the API address, so
            // that address is pointed at a listener on this machine that answers their one route with no guides.
            using var guides = new ApiAddressListener(path => path == "/getGuidePopups" ? "[]" : "null");
            Services.AddScoped<GuideMethodsLogProductCreate>();
            Api.On("/GetAllCompanyDetails", new compDetailsData { CompanyCatalog = Guid.NewGuid().ToString(), SubscriptionStatus = 1 });
            foreach (var s in new[] { "Invoicing", "Estimates", "Projects", "Assets", "AI", "PS", "TS", "SO" }) { Api.On($"/Get{s}Status", false); }
            Api.On("/CreateNewStockItem", new Stock { StockType = 1 })
               .On("/GetUnitsofMeasureMini", new List<MiniUOM>()).On("/GetStockCategory", new List<StockCategory>())
               .On("/GetAllCompanyCatId", "1").On("/GetAllCompany", new Companies { SubscriptionStatus = 1, Industry = "Trade" })
               .On("/CreateStock", (_, body) => new Stock { StockID = 7, StockName = "Brass tap" });
            Stock created = null;
            var cut = Render<InventoryCreate>(p => p.Add(c => c.contactCreated, (Action<bool, Stock>)((_, s) => created = s)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/GetAllCompany")));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("#prodcret")), TimeSpan.FromSeconds(10));
            // The boxes in the dialog's order: code, name, type, units, quantity, cost, selling price.
            cut.FindAll("input#_tbtemp")[1].Change("Brass tap");
            cut.Find("input:not([id])").Change("3");
            cut.FindAll("input#_numdectemp")[1].Change("20");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.NotNull(created));
            var body = Api.Calls("/CreateStock").Single().Body;
            Assert.Contains("\"StockName\":\"Brass tap\"", body);
            Assert.Contains("\"quan\":3", body);
            Assert.Contains("\"sellingPrice\":20", body);
        }
    }
}
