/*
 * Inventory dialogs are rendered with bUnit against the fake API that PurchasingTestContext
 * exposes as Api. Each test first registers the routes its component calls, since a dialog fetches
 * its data when it opens. It then renders the component and opens it with openDialog. It drives
 * the dialog by clicking a button or submitting its form. It then checks the callback the
 * component raised, or the path and body that Api recorded for each call. Route handlers given as
 * lambdas build their reply from the posted body, so values checked later can be traced back to
 * what the dialog sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Tewr.Blazor.FileReader;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.Purchasing;
using Xunit;

namespace mibetix.Tests.Inventory
{
    /// <summary>The inventory list's delete and clone dialogs and the details page's tax, barcode and locations dialogs and tabs (part 016).</summary>
    public class InventoryDialogTests : PurchasingTestContext
    {
        [Fact]
        public void InventoryDelete_deletes_the_item_it_was_opened_for()
        {
            // The reply's StockID is parsed from the posted body, so the 5 asserted below comes
            // from openDialog(5) through the request and back through dialogClosed.
            Api.On("/DeleteStockbyID", (_, body) => new Stock { StockID = long.Parse(body), StockName = "Cable" });
            List<Stock> closed = null;
            var cut = Render<InventoryDelete>(p => p.Add(c => c.dialogClosed, (Action<List<Stock>>)(l => closed = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog(5));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            Assert.Equal(5, closed.Single().StockID);
            // The body is the bare id text "5", not a JSON object, which the handler's long.Parse
            // depends on.
            Assert.Equal("5", Api.Calls("/DeleteStockbyID").Single().Body);
        }

        [Fact]
        public void InventoryClone_clones_the_item_it_was_opened_for()
        {
            Api.On("/GetStockByIDAsync", new Stock { StockID = 8, StockName = "Valve" });
            Api.On("/CloneStock", (_, body) => new Stock { StockID = 9, StockName = "Valve" });
            var cut = Render<InventoryClone>();
            cut.InvokeAsync(() => cut.Instance.openDialog(8));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/CloneStock")));
            // The clone first fetches the item by id in the query string, then posts the fetched
            // item's fields, so "Valve" in the clone body comes from this reply.
            Assert.Equal("/GetStockByIDAsync?stockID=8", Api.Calls("/GetStockByIDAsync").Single().PathAndQuery);
            Assert.Contains("\"StockName\":\"Valve\"", Api.Calls("/CloneStock").Single().Body);
        }

        /// <summary>
        /// One dialog instance is opened twice, first with an id and then without one; the second
        /// open must act on the cascaded selection and not on the id left from the first.
        /// </summary>
        [Fact]
        public void InventoryDelete_and_InventoryClone_opened_for_one_item_then_for_the_selection_work_on_the_selection()
        {
            // The list keeps one delete and one clone dialog: the details page's Delete/Clone opens it with the item's ID,
            // the batch menu later opens it without one for the ticked rows.
            var selection = new List<Stock> { new Stock { StockID = 6, StockName = "Ball valve" } };
            Api.On("/DeleteStockbyID", (_, body) => new Stock { StockID = long.Parse(body) }).On("/DeleteStocks", (_, body) => new List<Stock>());
            var deleted = new List<List<Stock>>();
            // The selection reaches the dialog as a cascading value named "selectedConts", the way
            // the list supplies its ticked rows.
            var del = Render<InventoryDelete>(p => p.Add(c => c.dialogClosed, (Action<List<Stock>>)(l => deleted.Add(l))).AddCascadingValue("selectedConts", selection));
            del.InvokeAsync(() => del.Instance.openDialog(5));
            ClickButton(del, "Yes");
            del.WaitForAssertion(() => Assert.Single(deleted));
            del.InvokeAsync(() => del.Instance.openDialog());
            ClickButton(del, "Yes");
            del.WaitForAssertion(() => Assert.Equal(2, deleted.Count));
            // Exactly one single-item delete: the second open, with no id, went to /DeleteStocks
            // with the selection instead of reusing id 5.
            Assert.Single(Api.Calls("/DeleteStockbyID"));
            Assert.Contains("\"StockName\":\"Ball valve\"", Api.Calls("/DeleteStocks").Single().Body);

            Api.On("/GetStockByIDAsync", new Stock { StockID = 8, StockName = "Copper pipe" }).On("/CloneStock", (_, body) => new Stock { StockID = 9 });
            // Counts dialogClosed raises, since InventoryClone reports a bool rather than the
            // stock list.
            int cloned = 0;
            var clone = Render<InventoryClone>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => cloned++)).AddCascadingValue("selectedConts", selection));
            clone.InvokeAsync(() => clone.Instance.openDialog(8));
            ClickButton(clone, "Yes");
            clone.WaitForAssertion(() => Assert.Equal(1, cloned));
            clone.InvokeAsync(() => clone.Instance.openDialog());
            ClickButton(clone, "Yes");
            clone.WaitForAssertion(() => Assert.Equal(2, cloned));
            // One fetch only: the batch clone sends the selected Ball valve and does not fetch
            // item 8 again.
            Assert.Single(Api.Calls("/GetStockByIDAsync"));
            Assert.Contains("\"StockName\":\"Ball valve\"", Api.Calls("/CloneStock").Last().Body);
        }

        [Fact]
        public void InventoryWarehousePage_shows_each_location_s_reorder_level()
        {
            // The file reader service is registered before rendering so that the page can resolve
            // it.
            Services.AddFileReaderService();
            Api.On("/GetStockByIDAsync", new Stock { StockID = 3, StockName = "Brass tap" }).On("/SearchStockWarehousesNAS", new List<Warehouse_BinItems>
            {
                new Warehouse_BinItems { WarehouseBinItemID = 1, StockID = 3, Quantity = 4, MinLevel = 2, ReorderLevel = 5, Warehouse = new Warehouses { WarehouseName = "Main" }, Bin = new WarehouseBins { BinName = "Shelf A" } },
            });
            // selContact is passed as a long (3L) to match the parameter's type; otherwise bUnit
            // cannot bind it.
            var cut = Render<InventoryWarehousePage>(p => p.Add(c => c.ExpanderChangedd, true).Add(c => c.selContact, 3L));
            cut.WaitForAssertion(() => Assert.Contains("Shelf A", cut.Markup));
            // Cells are found by their header's position, so the test survives a column reorder;
            // it assumes each row has one td per th. MinLevel 2 and ReorderLevel 5 are expected to
            // show with two decimals.
            var headers = cut.FindAll("th").Select(h => h.TextContent.Trim()).ToList();
            var cells = cut.FindAll("tr").First(r => r.TextContent.Contains("Shelf A")).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
            Assert.Equal("2.00", cells[headers.IndexOf("Min Level")]);
            Assert.Equal("5.00", cells[headers.IndexOf("Reorder Level")]);
        }

        [Fact]
        public void InventoryTaxDetailsPage_saves_the_chosen_tax_codes()
        {
            Api.On("/GetTaxCodesSales", new List<MiniTaxCodes> { new MiniTaxCodes { TaxCodeID = 2, FormatTaxCodeValueOneLine = "VAT 20%" } });
            Api.On("/GetTaxCodesPurchase", new List<MiniTaxCodes> { new MiniTaxCodes { TaxCodeID = 5, FormatTaxCodeValueOneLine = "VAT 5%" } });
            Api.On("/UpdateStock", true);
            bool saved = false;
            var cut = Render<InventoryTaxDetailsPage>(p => p.Add(c => c.additionalDetailsCreated, (Action<bool>)(b => saved = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Stock { StockID = 3 }));
            cut.WaitForAssertion(() => Assert.Contains("VAT 20%", cut.Markup));
            // The first select holds the sales codes and the second the purchase codes; the values
            // are TaxCodeIDs as text, here 2 (VAT 20%) and 5 (VAT 5%).
            cut.FindAll("select")[0].Change("2");
            cut.FindAll("select")[1].Change("5");
            ClickButton(cut, "Save");
            cut.WaitForAssertion(() => Assert.True(saved));
            var body = Api.Calls("/UpdateStock").Single().Body;
            // Sales code 2 is saved as TaxCodesID and purchase code 5 as PurchaseTaxCodeID.
            Assert.Contains("\"TaxCodesID\":2", body);
            Assert.Contains("\"PurchaseTaxCodeID\":5", body);
        }

        [Fact]
        public void InventoryAdditionalDetailsPage_keeps_the_dialog_open_when_the_save_is_refused()
        {
            Api.On("/GetStockCategory", new List<StockCategory>()).On("/GetStockListCategory", new List<StockListCategory>())
               .On("/GetStockListSubCategoryS", new List<StockListSubCategory>()).On("/UpdateStock", false);
            // Null means the callback was never raised, which differs from being raised with
            // false.
            bool? saved = null;
            var cut = Render<InventoryAdditionalDetailsPage>(p => p.Add(c => c.additionalDetailsCreated, (Action<bool>)(b => saved = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Stock { StockID = 3 }));
            cut.WaitForAssertion(() => Assert.Single(cut.FindAll("form")));
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateStock")));
            // The wait gives the component time to raise its callback after /UpdateStock answers
            // false; saved staying null shows that a refused save is not reported as done.
            System.Threading.Thread.Sleep(300);
            Assert.Null(saved);
        }

        [Fact]
        public void InventoryAlternateSuppliersDetailsPage_refuses_a_supplier_already_listed()
        {
            Api.On("/CreateAlternateSupplier", true).On("/getProfileData", new ProfileData());
            var stock = new Stock { StockID = 3 };
            // The stock already lists supplier 7.
            stock.Stock_Supplier.Add(new Stock_Supplier { AlternateSupplierID = 1, SupplierID = 7, StockID = 3 });
            var cut = Render<InventoryAlternateSuppliersDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(stock, null, true));
            cut.WaitForAssertion(() => Assert.Single(cut.FindAll("form")));
            // The dialog's model is set directly to that same supplier, so the uniqueness check
            // should reject the submit before any call to the API.
            cut.Instance.PageData.SupplierID = 7;
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains("Suppliers must be unique.", cut.Markup));
            Assert.Empty(Api.Calls("/CreateAlternateSupplier"));
        }

        [Fact]
        public void InventoryBarCodeDetailsPage_saves_the_barcode_and_sku()
        {
            Api.On("/UpdateStock", true);
            bool saved = false;
            var cut = Render<InventoryBarCodeDetailsPage>(p => p.Add(c => c.additionalDetailsCreated, (Action<bool>)(b => saved = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Stock { StockID = 3 }));
            // The dialog is ready once its two boxes are drawn: the barcode comes first, then the
            // SKU.
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("input").Count));
            cut.FindAll("input")[0].Change("5012345678900");
            cut.FindAll("input")[1].Change("SKU-77");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.True(saved));
            var body = Api.Calls("/UpdateStock").Single().Body;
            Assert.Contains("\"Barcode\":\"5012345678900\"", body);
            // The SKU box is stored in the catalogueNumber field.
            Assert.Contains("\"catalogueNumber\":\"SKU-77\"", body);
        }

        [Fact]
        public void InventoryBundle_opens_for_the_bundle_it_was_given()
        {
            // A fresh Guid is used so the body check can pass only if the dialog sent this stock's
            // own BundleID.
            var bundle = Guid.NewGuid();
            Api.On("/GetAIStatus", false).On("/GetUnitsofMeasureMini", new List<MiniUOM>()).On("/GetAllCompany", new Companies { SubscriptionStatus = 1 })
               .On("/SearchStockBundles", new List<Stock_Bundle>());
            bool opened = false;
            var cut = Render<InventoryBundleDetailsPage>(p => p.Add(c => c.BundleIsOpen, (Action<bool>)(b => opened = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Stock { StockID = 4, StockType = 3, BundleID = bundle, DefaultStockPrice = new Stock_Prices() }));
            cut.WaitForAssertion(() => Assert.True(opened));
            // The id is posted as a JSON string, so the body is the Guid in quotes.
            Assert.Equal($"\"{bundle}\"", Api.Calls("/SearchStockBundles").Single().Body);
        }

        [Fact]
        public void Inventory_spare_lists_keep_their_own_parent_ids()
        {
            // The enum's values are distinct and stay clear of the id blocks the other records
            // use.
            var ids = Enum.GetValues<ItemTypeHolder>().Select(x => (int)x).ToList();
            Assert.Equal(4, ids.Distinct().Count());
            // The blocks of the other records (jobs 1-4, customers 9-12, sites 13-16, suppliers 17-20, contacts 21-24, assets 29-32).
            Assert.DoesNotContain(ids, i => i <= 24 || (i >= 29 && i <= 32));
        }

        [Fact]
        public void InventoryMovementReport_asks_the_back_end_for_the_movements_of_all_items_in_the_range()
        {
            // The report sends the stocks fetched here on to the movement call; the body must hold
            // their names and a start date.
            Api.On("/GetStocksForMovementAsync", new List<Stock> { new Stock { StockID = 1, StockName = "Cable" } });
            Api.On("/GenerateStockMovements", (_, body) => new List<StockMovement> { new StockMovement { StockId = 1, Name = "Cable", MovementQuantity = 4 } });
            var cut = Render<InventoryMovementReport>();
            cut.InvokeAsync(() => cut.Instance.openDialog());
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/GenerateStockMovements")));
            var body = Api.Calls("/GenerateStockMovements").Single().Body;
            Assert.Contains("\"StockName\":\"Cable\"", body);
            Assert.Contains("\"startDate\"", body);
        }
    }
}
