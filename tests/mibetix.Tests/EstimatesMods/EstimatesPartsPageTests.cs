using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Bunit;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.EstimatesMods
{
    /// <summary>The estimate's parts page: a line picked from a stock item, a line's typed price and cost, an accepted quote's price.</summary>
    public class EstimatesPartsPageTests
    {
        /// <summary>The services the parts page injects, as the program registers them.</summary>
        private static CrmTestContext PartsPageContext()
        {
            var ctx = new CrmTestContext();
            ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            ctx.Services.AddScoped<CalcTotals>();
            ctx.Services.AddScoped<mibetix.MelbeVik.Pages.Admin.Emailers.sendMethod>();
            ctx.Services.AddScoped<GuideMethodsMatList>();
            ctx.Services.AddScoped<GuideMethodsMatEdit>();
            ctx.Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            return ctx;
        }

        /// <summary>The parts page of estimate 7, for a company with no tax codes, with one Joinery line.</summary>
        private static IRenderedComponent<EstimatesPartsPage> RenderWithLine(CrmTestContext ctx, QuickEstimateItemSelection line)
        {
            AppContext3.Current["CompanyCatalog"] = Encoding.UTF8.GetBytes("harbourtrading");
            AppContext3.Current["EnableFPriceForCustomer"] = Encoding.UTF8.GetBytes("False");
            ctx.Api.On("/GetAllCompanyDetails", new compDetailsData { countryID = 4 })
               .On("/GetAllStatus", new AllStatuses())
               .On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetTaxCodesMiniCalc", new List<MiniTaxCodesCalc>())
               .On("/GetIsEnterprise", false)
               .On("/GetAllCompanyPart", new partChangeData { CountryID = 4 })
               .On("/GetAllCompany", new Companies());
            var cut = ctx.Render<EstimatesPartsPage>(p => p.Add(x => x.countests, 5));
            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetIsEnterprise")), CrmTestContext.Wait);
            cut.InvokeAsync(() =>
            {
                cut.Instance.PageData = new Orders { OrderID = 7 };
                cut.Instance._ordercats.Add(new Orders_Items_Cats { Name = "Joinery", QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection> { line } });
            });
            cut.Render();
            return cut;
        }

        [Fact]
        public void ALinePickedFromATaxedItemShowsItsTaxAtOnce()
        {
            using var ctx = PartsPageContext();
            // A UK company (its session as the app keeps it); the item is on its 20% code 2.
            AppContext3.Current["CompanyCountry"] = Encoding.UTF8.GetBytes("<Countries><CountryID>4</CountryID></Countries>");
            AppContext3.Current["CompanyCatalog"] = Encoding.UTF8.GetBytes("harbourtrading");
            AppContext3.Current["EnableFPriceForCustomer"] = Encoding.UTF8.GetBytes("False");
            ctx.Api.On("/GetAllCompanyDetails", new compDetailsData { countryID = 4 })
               .On("/GetAllStatus", new AllStatuses())
               .On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetTaxCodesMiniCalc", new List<MiniTaxCodesCalc> { new() { TaxCodeID = 2, value = 20 } })
               .On("/GetIsEnterprise", false)
               .On("/GetAllCompanyPart", new partChangeData { CountryID = 4 })
               .On("/GetStockByIDAddPartAsync", new Stock
               {
                   StockID = 1, StockName = "Radiator", StockDescription = "Radiator", StockType = 1, Cost2 = 90, TaxCodesID = 2, DefaultStockPriceID = 5,
                   Stock_Prices = new List<Stock_Prices> { new() { StockPriceID = 5, SellingPrice = 140 } },
               })
               .On("/GetTaxCodeByID", new TaxCodes { TaxCodeID = 2, value = 20 })
               .On("/GetItemCostForCustomer", (object)null)
               .On("/GetAllowedWarehousesForStockItem", new List<Warehouse_BinItems>());
            try
            {
                var cut = ctx.Render<EstimatesPartsPage>(p => p.Add(x => x.countests, 5));
                cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetIsEnterprise")), CrmTestContext.Wait);
                var line = new QuickEstimateItemSelection { Quantity = 4, isEdit = true, editState = "Done", Description = "" };
                cut.InvokeAsync(() =>
                {
                    cut.Instance.PageData = new Orders { OrderID = 7 };
                    cut.Instance.isEditingItem = true;
                    cut.Instance._ordercats.Add(new Orders_Items_Cats { Name = "Heating", QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection> { line } });
                });
                cut.Render();

                cut.Find("input.lineStock").Change("1");

                // 4 x 140 and its 20% tax of 112, before anything is saved.
                cut.WaitForAssertion(() => Assert.Equal(672m, line.totalPrice), CrmTestContext.Wait);
                Assert.Equal(20m, line.TaxCodeValue);
                Assert.Contains(">672", cut.Markup);
                // Save sends only edited lines: a saved line's Stock no. change must reach it.
                Assert.True(line.isEdited);
                // So must a unit picked for it in the take-off's Unit Required dialog.
                line.isEdited = false;
                cut.InvokeAsync(() => cut.Instance.unitsMissingSel(line));
                Assert.True(line.isEdited);
                // The picked item describes the line, so Done can take it out of edit.
                cut.WaitForAssertion(() => Assert.Equal("Radiator", cut.Find("input.lineDesc").GetAttribute("value")), CrmTestContext.Wait);
                cut.Find("button.lineDone").Click();
                cut.WaitForAssertion(() => Assert.Equal("Edit", cut.Find("button.lineDone").TextContent), CrmTestContext.Wait);
            }
            finally
            {
                AppContext3.Current["CompanyCountry"] = null;
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void ATypedPriceOrCostStaysAfterDone()
        {
            using var ctx = PartsPageContext();
            try
            {
                // A stock line: cost 2.20 priced 4.50 by its markup.
                var line = new QuickEstimateItemSelection { Description = "Skirting board", Quantity = 10, Cost = 2.20m, Price = 4.50m, Discount = (4.50m - 2.20m) / 2.20m * 100 };
                var cut = RenderWithLine(ctx, line);

                cut.Find("button.lineDone").Click();
                cut.Find("input.linePrice").Change("3.90");
                cut.Find("button.lineDone").Click();

                // Done keeps the typed price (not cost x the old markup, 4.50), and the line's total comes from it.
                cut.WaitForAssertion(() => Assert.Equal(39m, line.totalPrice.Value, 2), CrmTestContext.Wait);
                Assert.Equal(3.90m, line.Price.Value, 2);

                // A typed cost keeps the price too: the markup is worked out again from them.
                cut.Find("button.lineDone").Click();
                cut.Find("input.lineCost").Change("2.00");
                cut.Find("button.lineDone").Click();
                cut.WaitForAssertion(() => Assert.Equal(95m, line.Discount.Value, 2), CrmTestContext.Wait);
                Assert.Equal(3.90m, line.Price.Value, 2);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void AnAcceptedQuotesPriceStaysAfterDone()
        {
            using var ctx = PartsPageContext();
            try
            {
                // A line priced by its markup of 95; the supplier's quote of 4.20 is accepted for it.
                var line = new QuickEstimateItemSelection { OrderItemID = 11, Description = "Skirting board", Quantity = 10, Cost = 2.20m, Price = 4.29m, Discount = 95 };
                var cut = RenderWithLine(ctx, line);
                var quote = new JobRequests_Rec { JobRequest_Parts = new List<JobRequest_Parts> { new() { OriginatingOrderID = 11, Quantity = 10, Price = 4.20m, TotalPrice = 42 } } };
                cut.InvokeAsync(() => cut.Instance.acceptedRequest(quote, null));
                cut.WaitForAssertion(() => Assert.Equal(4.20m, line.Price), CrmTestContext.Wait);
                cut.Render();

                cut.Find("button.lineDone").Click();
                cut.Find("button.lineDone").Click();

                // Done keeps the accepted price, not its cost x the old markup (8.19).
                cut.WaitForAssertion(() => Assert.Equal("Edit", cut.Find("button.lineDone").TextContent), CrmTestContext.Wait);
                Assert.Equal(4.20m, line.Price.Value, 2);
                Assert.Equal(42m, line.totalPrice.Value, 2);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }
    }
}
