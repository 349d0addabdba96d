using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
    /// <summary>The estimate's parts page: a trade's own actions.</summary>
    public class EstimatesPartsTradeTests
    {
        [Fact]
        public void CloneTradeCopiesTheTradeWithItsLinesOnceConfirmed()
        {
            using var ctx = new CrmTestContext();
            ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            ctx.Services.AddScoped<CalcTotals>();
            ctx.Services.AddScoped<mibetix.MelbeVik.Pages.Admin.Emailers.sendMethod>();
            ctx.Services.AddScoped<GuideMethodsMatList>();
            ctx.Services.AddScoped<GuideMethodsMatEdit>();
            ctx.Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            AppContext3.Current["CompanyCatalog"] = Encoding.UTF8.GetBytes("harbourtrading");
            AppContext3.Current["EnableFPriceForCustomer"] = Encoding.UTF8.GetBytes("False");
            ctx.Api.On("/GetAllCompanyDetails", new compDetailsData { countryID = 4 })
               .On("/GetAllStatus", new AllStatuses())
               .On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetTaxCodesMiniCalc", new List<MiniTaxCodesCalc>())
               .On("/GetIsEnterprise", false)
               .On("/GetAllCompanyPart", new partChangeData { CountryID = 4 })
               .On("/GetAllCompany", new Companies());
            try
            {
                var cut = ctx.Render<EstimatesPartsPage>(p => p.Add(x => x.countests, 5));
                cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetIsEnterprise")), CrmTestContext.Wait);
                cut.InvokeAsync(() =>
                {
                    cut.Instance.PageData = new Orders { OrderID = 7 };
                    cut.Instance._ordercats.Add(new Orders_Items_Cats { OrderCatID = 3, Name = "Joinery", QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection> { new() { Description = "Skirting board", Quantity = 10, Price = 4.50m } } });
                });
                cut.Render();

                cut.Find("button.catClone").Click();
                cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent == "Ok"), CrmTestContext.Wait);
                cut.FindAll("button").First(b => b.TextContent == "Ok").Click();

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
    }
}
