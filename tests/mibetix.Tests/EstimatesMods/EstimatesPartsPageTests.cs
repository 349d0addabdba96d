using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Bunit;
using MatBlazor;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.EstimatesMods
{
    /// <summary>The estimate's parts page, its lines drawn by their line editor (PartEdit): a line picked from a stock item, a line's typed price and cost, an accepted quote's price, Done and delete on a line; a trade's clone and rename.</summary>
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
            ctx.Services.AddMatBlazor();
            // The lists behind the line's stock picker (its Browse dialog): none.
            ctx.Api.On("/SimpleSupplierSearchOnlyInvMini", new object[0]).On("/GetStockCategory", new object[0]).On("/GetStockListCategory", new object[0])
               .On("/GetBothStockPrices", new object[0]).On("/GetCatalog", "harbourtrading")
               .On("/GetAllCompany", new Companies()).On("/GetAllCompanyCatId", "harbourtrading");
            // A user who may see an estimate's prices and costs and edit and delete its lines (the line editor's buttons).
            ctx.Services.GetRequiredService<PermissionsMethodsClient>().setInitialPermissions(new PermissionsMini { ViewEstimatePricing = true, ViewEstimateCost = true, EditJobs = true, DeleteJobs = true }).Wait();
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
                cut.Instance._Measures = new ObservableCollection<MiniUOM>();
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
               .On("/GetStockByIDBasicDDpop", new MiniStock { StockID = 1, Name = "Radiator" })
               .On("/GetTaxCodeByID", new TaxCodes { TaxCodeID = 2, value = 20 })
               .On("/GetItemCostForCustomer", (object)null)
               .On("/GetAllowedWarehousesForStockItem", new List<Warehouse_BinItems>());
            try
            {
                var cut = ctx.Render<EstimatesPartsPage>(p => p.Add(x => x.countests, 5));
                cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetIsEnterprise")), CrmTestContext.Wait);
                // A saved line of 4 towel rails, to be changed to the item.
                var line = new QuickEstimateItemSelection { OrderItemID = 11, Quantity = 4, Description = "Towel rail", editState = "Edit" };
                cut.InvokeAsync(() =>
                {
                    cut.Instance.PageData = new Orders { OrderID = 7 };
                cut.Instance._Measures = new ObservableCollection<MiniUOM>();
                    cut.Instance._ordercats.Add(new Orders_Items_Cats { Name = "Heating", QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection> { line } });
                });
                cut.Render();

                // The line opened for editing, the item picked in its stock picker (its Browse dialog's Select).
                cut.Find("div.e-list-wrapper-part").Click();
                cut.WaitForAssertion(() => Assert.True(line.isEdit), CrmTestContext.Wait);
                var picker = cut.FindComponent<StockDropDownListField>();
                cut.InvokeAsync(() => picker.Instance.pickedItem(new MiniBrowseStock { StockID = 1, Name = "Radiator" }));

                // 4 x 140 and its 20% tax of 112, before anything is saved.
                cut.WaitForAssertion(() => Assert.Equal(672m, line.totalPrice), CrmTestContext.Wait);
                Assert.Equal(20m, line.TaxCodeValue);
                // Save sends only edited lines: a saved line's item change must reach it.
                Assert.True(line.isEdited);
                // So must a unit picked for it in the take-off's Unit Required dialog.
                line.isEdited = false;
                cut.InvokeAsync(() => cut.Instance.unitsMissingSel(line));
                Assert.True(line.isEdited);
                // The picked item describes the line, so Done takes it out of edit, showing its total.
                cut.Find("#CloseItem").MouseUp();
                cut.WaitForAssertion(() => Assert.Contains("672.00", cut.Markup), CrmTestContext.Wait);
                Assert.False(line.isEdit);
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

                // A click on the line opens it for editing; Done (its button's mouse-up) closes it.
                cut.Find("div.e-list-wrapper-part").Click();
                cut.WaitForElement("input[placeholder=Price]", CrmTestContext.Wait).Change("3.90");
                cut.Find("#CloseItem").MouseUp();

                // Done keeps the typed price (not cost x the old markup, 4.50), and the line's total comes from it.
                cut.WaitForAssertion(() => Assert.Equal(39m, line.totalPrice.Value, 2), CrmTestContext.Wait);
                Assert.Equal(3.90m, line.Price.Value, 2);

                // A typed cost keeps the price too: the markup is worked out again from them.
                cut.WaitForAssertion(() => Assert.False(line.isEdit), CrmTestContext.Wait);
                cut.Find("div.e-list-wrapper-part").Click();
                cut.WaitForElement("input[placeholder='My Cost']", CrmTestContext.Wait).Change("2.00");
                cut.Find("#CloseItem").MouseUp();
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

                cut.Find("div.e-list-wrapper-part").Click();
                cut.WaitForElement("#CloseItem", CrmTestContext.Wait).MouseUp();

                // Done keeps the accepted price, not its cost x the old markup (8.19).
                cut.WaitForAssertion(() => Assert.Equal("Edit", line.editState), CrmTestContext.Wait);
                Assert.Equal(4.20m, line.Price.Value, 2);
                Assert.Equal(42m, line.totalPrice.Value, 2);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void DoneOnALineWithNoDescriptionWarnsAndItsOwnDeleteRemovesIt()
        {
            using var ctx = PartsPageContext();
            try
            {
                // A line just added: open for editing, nothing picked or typed.
                var line = new QuickEstimateItemSelection { TQuoteItemsEditId = 3, Description = "", isEdit = true, editState = "Done" };
                var cut = RenderWithLine(ctx, line);

                cut.Find("#CloseItem").MouseUp();
                cut.WaitForAssertion(() => Assert.Contains("Description/ Item Missing", cut.Markup), CrmTestContext.Wait);
                Assert.True(line.isEdit);

                // The line's own delete, confirmed, takes it off its trade.
                cut.Find("i.fa-trash").ParentElement.Click();
                cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent.Trim() == "Ok" && b.ParentElement.TextContent.Contains("Cancel")), CrmTestContext.Wait);
                cut.FindAll("button").First(b => b.TextContent.Trim() == "Ok" && b.ParentElement.TextContent.Contains("Cancel")).Click();
                cut.WaitForAssertion(() => Assert.Empty(cut.Instance._ordercats[0].QuoteItemsGridData), CrmTestContext.Wait);
                Assert.Empty(cut.FindComponents<PartEdit>());
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void CloneTradeCopiesTheTradeWithItsLinesOnceConfirmed()
        {
            using var ctx = PartsPageContext();
            try
            {
                var cut = RenderWithLine(ctx, new QuickEstimateItemSelection { Description = "Skirting board", Quantity = 10, Price = 4.50m });
                cut.InvokeAsync(() => cut.Instance._ordercats[0].OrderCatID = 3);

                cut.Find("button.catClone").Click();
                cut.WaitForAssertion(() => Assert.Contains("clone the trade", cut.Markup), CrmTestContext.Wait);
                cut.FindAll("button").First(b => b.TextContent.Trim() == "Ok" && b.ParentElement.ParentElement.TextContent.Contains("clone the trade")).Click();

                cut.WaitForAssertion(() => Assert.Equal(new[] { "Joinery", "Joinery clone" }, cut.FindAll(".estimate-parts-cat-name").Select(e => e.TextContent)), CrmTestContext.Wait);
                var clone = cut.Instance._ordercats.Last();
                Assert.Equal("Skirting board", Assert.Single(clone.QuoteItemsGridData).Description);
                Assert.Equal(10, clone.QuoteItemsGridData[0].Quantity);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void ATradeRenamedInItsBoxIsStoredOnSave()
        {
            using var ctx = PartsPageContext();
            try
            {
                ctx.Api.On("/calculateJustPartsTotalTaxOrder", new calcJustPartsRetuData())
                   .On("/UpdateOrderCat", (_, body) => System.Text.Json.JsonSerializer.Deserialize<Orders_Items_Cats>(body, CrmFakeApi.Json));
                var cut = RenderWithLine(ctx, new QuickEstimateItemSelection { OrderItemID = 11, Description = "Skirting board", Quantity = 10, Price = 4.50m, editState = "Edit" });
                cut.InvokeAsync(() => cut.Instance._ordercats[0].OrderCatID = 3);

                cut.Find(".catRename input").Change("Plumbing");
                cut.Find("#saveParts").Click();

                // Save sends the renamed trade to the store under its own id.
                cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/UpdateOrderCat")), CrmTestContext.Wait);
                var sent = System.Text.Json.JsonSerializer.Deserialize<Orders_Items_Cats>(ctx.Api.Calls("/UpdateOrderCat").Single().Body, CrmFakeApi.Json);
                Assert.Equal(3, sent.OrderCatID);
                Assert.Equal("Plumbing", sent.Name);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }

        [Fact]
        public void AddLineInAnEmptyTradeWhileALineIsOpenLeavesTheOpenLine()
        {
            using var ctx = PartsPageContext();
            try
            {
                ctx.Api.On("/GetUserNameAsync", "estimator");
                var cut = RenderWithLine(ctx, new QuickEstimateItemSelection { OrderItemID = 11, Description = "Skirting board", Quantity = 10, Price = 4.50m, editState = "Edit" });
                cut.InvokeAsync(() => cut.Instance._ordercats.Add(new Orders_Items_Cats { Name = "Plumbing", QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>() }));
                cut.Render();

                // A new line added to Joinery stays open; Add line in the empty Plumbing trade then adds nothing.
                cut.FindAll("button.addLine")[0].Click();
                cut.WaitForAssertion(() => Assert.Equal(2, cut.Instance._ordercats[0].QuoteItemsGridData.Count), CrmTestContext.Wait);
                cut.InvokeAsync(() => cut.Instance.CreatQuoteItemDetails(null, cut.Instance._ordercats[1].QuoteItemsGridData, cut.Instance._ordercats[1])).Wait();

                Assert.Empty(cut.Instance._ordercats[1].QuoteItemsGridData);
                Assert.True(cut.Instance._ordercats[0].QuoteItemsGridData[0].isEdit);
            }
            finally
            {
                AppContext3.Current["CompanyCatalog"] = null;
            }
        }
    }
}
