/*
 * Renders the job's parts tab with canned back-end answers. It checks that the tab lists the quote
 * lines of job 21, totals selling and cost, and lets a deleted new line free the add button. It
 * also checks that a tax code picked while editing a line is the one sent when that line's total
 * is worked out. The job lookup yields QuoteID 9, which the page uses to search that quote's
 * parts. The tax figure in the totals comes from /calculateJustPartsTotalTax, not from the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using MatBlazor;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job's parts tab: it lists the part lines of its job's quote and totals their price, tax and cost.</summary>
    public class JobsPartsTabTests : WorkTestContext
    {
        [Fact]
        public void JobsPartsPage_lists_the_jobs_part_lines_and_totals_them()
        {
            // The page draws MatBlazor components, so their services must be registered before
            // rendering.
            Services.AddMatBlazor();
            // The job lookup links job 21 to quote 9. The two lines priced here give the totals
            // checked below.
            Api.On("/GetActivityItemById", new { ActivityItemID = 21, QuoteID = 9 })
               .On("/SearchJobQuotePartsAndChargesMini", new List<QuickStockSelection>
               {
                   new QuickStockSelection { QuoteItemID = 1, StockID = 3, StockName = "Valve", Quantity = 5, Price = 10, OriginalPrice = 10, Cost = 4 },
                   new QuickStockSelection { QuoteItemID = 2, StockID = 4, StockName = "Pump", Quantity = 1, Price = 120, OriginalPrice = 120, Cost = 60 },
               })
               .On("/calculateJustPartsTotalTax", new calcJustPartsActDataRet { fl = 34, boo = false })
               .On("/GetTaxCodesSales", new List<MiniTaxCodes>()).On("/GetUnitsofMeasureMini", new List<MiniUOM>()).On("/GetPOItemsForQIAmount", new List<long>()).On("/getStockImage", (object)null)
               .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>()).On("/GetAIStatus", false).On("/GetAssetsStatus", false)
               .On("/getProfileData", new mibetix.shared.ModelsAuthCore.ProfileData { ProfileDataID = 1 }).On("/GetIsEnterprise", false)
               .On("/GetCompanyCountry", new mibetix.shared.ModelsAuthCore.Countries { CountryID = 4 });
            // selContact carries the job key, 21. ExpanderChangedd true is needed to render, as
            // JobsDetails passes it.
            var cut = Render<JobsPartsPage>(p => p.Add(c => c.selContact, 21L).Add(c => c.ExpanderChangedd, true));
            // Selling is 5 × 10 + 1 × 120 plus the back end's tax of 34; cost is 5 × 4 + 1 × 60 (neither line is on order).
            cut.WaitForAssertion(() => Assert.Contains("204.00", cut.Markup), TimeSpan.FromSeconds(5));
            Assert.Contains("Pump", cut.Markup);
            // 80.00 is the cost total.
            Assert.Contains("80.00", cut.Markup);
            // The parts search is sent with the quote ID from the job lookup as ParentID, so lines
            // from another quote are not listed.
            Assert.Contains("\"ParentID\":9", Api.Calls("/SearchJobQuotePartsAndChargesMini").First().Body);
            // A new line that is deleted while it is being edited releases the edit lock, so Add Part adds a line again.
            var page = cut.Instance;
            // The steps run on the renderer's dispatcher and .Wait() blocks until all three
            // finish. The first create adds a line at index 0, which is then deleted. The second
            // create adds a line again, so 2 stored lines + 1 new = 3. If the edit lock stayed
            // held, the second add would do nothing and the count would be 2.
            cut.InvokeAsync(async () => { await page.createQuoteItemD(); await page.delItems(page.QuoteItemsGridData[0], page.QuoteItemsGridData); await page.createQuoteItemD(); }).Wait();
            Assert.Equal(3, page.QuoteItemsGridData.Count);
        }
        [Fact]
        public void JobsPartsPage_a_tax_code_picked_on_a_line_is_the_one_its_total_is_taxed_at()
        {
            Services.AddMatBlazor();
            // The only line starts in the "Edit" state. Tax code 5 is offered as "VAT20 20%", and
            // fetching it by ID gives a rate of 20.
            Api.On("/GetActivityItemById", new { ActivityItemID = 21, QuoteID = 9 })
               .On("/SearchJobQuotePartsAndChargesMini", new List<QuickStockSelection> { new QuickStockSelection { QuoteItemID = 1, StockID = 3, StockName = "Valve", Quantity = 2, Price = 10, OriginalPrice = 10, Cost = 4, editState = "Edit" } })
               .On("/calculateJustPartsTotalTax", new calcJustPartsActDataRet { fl = 4, boo = false })
               .On("/GetTaxCodesSales", new List<MiniTaxCodes> { new MiniTaxCodes { TaxCodeID = 5, FormatTaxCodeValueOneLine = "VAT20 20%" } })
               .On("/GetTaxCodeByID", new TaxCodes { TaxCodeID = 5, value = 20, reference = "VAT20" })
               .On("/GetAllCompany", new mibetix.shared.ModelsAuthCore.Companies()).On("/SimpleSupplierSearchOnlyInvMini", new List<MiniCustomer>())
               .On("/GetStockCategory", new List<StockCategory>()).On("/GetStockListCategory", new List<StockListCategory>()).On("/GetBothStockPrices", new List<StockPriceList>()).On("/GetCatalog", "c")
               .On("/GetStockByIDBasicDDpop", new MiniStock { StockID = 3, Name = "Valve" })
               .On("/GetUnitsofMeasureMini", new List<MiniUOM>()).On("/GetPOItemsForQIAmount", new List<long>()).On("/getStockImage", (object)null)
               .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>()).On("/GetAIStatus", false).On("/GetAssetsStatus", false)
               .On("/getProfileData", new mibetix.shared.ModelsAuthCore.ProfileData { ProfileDataID = 1 }).On("/GetIsEnterprise", false)
               .On("/GetCompanyCountry", new mibetix.shared.ModelsAuthCore.Countries { CountryID = 4 });
            var cut = Render<JobsPartsPage>(p => p.Add(c => c.selContact, 21L).Add(c => c.ExpanderChangedd, true));
            cut.WaitForAssertion(() => Assert.Contains("Valve", cut.Markup), TimeSpan.FromSeconds(5));
            ClickButton(cut, "Edit");
            // The tax code field appears only once the line is in edit mode, so the test waits for
            // that DropDownListField.
            var tax = cut.WaitForComponent<mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<MiniTaxCodes>>();
            tax.Find("input").Click();
            tax.WaitForAssertion(() => Assert.Contains(tax.FindAll("li"), li => li.TextContent.Contains("VAT20 20%")));
            tax.FindAll("li").First(li => li.TextContent.Contains("VAT20 20%")).Click();
            // Picking the code fetches it by ID, args=5, which is where the rate of 20 comes from.
            cut.WaitForAssertion(() => Assert.Contains("args=5", Api.Calls("/GetTaxCodeByID").Single().PathAndQuery));
            // Done works the line's total out: the tax sent for it is at the picked code's rate.
            ClickButton(cut, "Done");
            // Any matching call passes, because the totals were already worked out at load with no
            // code picked.
            cut.WaitForAssertion(() => Assert.Contains(Api.Calls("/calculateJustPartsTotalTax"), c => c.Body.Contains("\"TaxCodeID\":5") && c.Body.Contains("\"TaxCodeValue\":20")));
        }
    }
}
