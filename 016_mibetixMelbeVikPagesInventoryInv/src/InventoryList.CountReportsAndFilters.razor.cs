/*
 * Builds two stock spreadsheet reports and stores the inventory list's filter, search and
 * column-visibility choices. The two report methods fetch the stock list from the server and write
 * one row per stock item, or one per stock item and bin entry, making further server calls per row
 * for counts; the finished .xlsx bytes go to SaveAs. exportClick picks a report from the menu item
 * text when the company's SubscriptionStatus is nonzero, and otherwise opens a subscription
 * dialog. The filter handlers write each chosen value into browser local storage under its own
 * key, and searchEntity stores the search text, resets to page one and reloads through
 * quickViewUpdateAsync. Column visibility passes through columnsVisSettings, which
 * setColumnVisInit fills from the grid and sends to the server after a grid refresh.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using System.ComponentModel;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using mibetix.Administration;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;

using InputEventArgs = Syncfusion.Blazor.Inputs.InputEventArgs;
using System.Net.Http.Json;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages;

public partial class InventoryList : ComponentBase
{
    /// <summary>
    /// Writes one row per bin entry of each stock item, so an item with three bin entries gives
    /// three rows, and each row costs two POST calls. Returns true whether or not the stock list
    /// arrived.
    /// </summary>
    private async Task<bool> runCountByLocRep()
    {
        // The token is set again before every request in this file, including each call inside the
        // row loops.
        await httpService.setToken();

        // ReferenceHandler.Preserve reads $id/$ref metadata, so shared or cyclic objects in the
        // stock graph can be deserialized; property names must match case exactly.
        JsonSerializerOptions options = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
        var result = await _httpClient.GetFromJsonAsync<List<Stock>?>($"/GetStocksForMovementAsync", options);

        // When the list comes back null no workbook is built, yet the method still returns true.
        if (result != null)
        {
            // Create a new instance of ExcelEngine.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the spreadsheet creation engine.
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Excel2016;

                // The time parts are not zero-padded, so hour 9, minute 7 and second 3 append
                // "973" to the name.
                string filename = "Inventory Locations" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();

                // Create(1) gives a workbook with a single worksheet, and that sheet holds the
                // whole report.
                IWorkbook workbook = application.Workbooks.Create(1);
                IWorksheet worksheet = workbook.Worksheets[0];

                // Row 1 holds the headers and data starts at row 2; the column numbers here must
                // match the per-row writes below.
                worksheet.Range[1, 1].Text = "Name";
                worksheet.Range[1, 2].Text = "Quantity";
                worksheet.Range[1, 3].Text = "Code";
                worksheet.Range[1, 4].Text = "Description";
                worksheet.Range[1, 5].Text = "Quantity warehouses";
                worksheet.Range[1, 6].Text = "ERPref";
                worksheet.Range[1, 7].Text = "Warehouse";

                int rowC = 2;

                foreach (var listOfStockItem in result)
                {
                    // A stock item with no bin entries adds no row to this report.
                    foreach (var WHB in listOfStockItem.Warehouse_BinItems)
                    {
                        string name = listOfStockItem.StockName;
                        string by = "";
                        string code = listOfStockItem.StockCode;
                        string description = listOfStockItem.StockDescription;

                        // Pairs the bin entry's WarehouseID with the stock ID; the decimal reply
                        // becomes column 5, "Quantity warehouses".
                        var args = new countStockPerWH { ParentID = WHB.WarehouseID, stockID = listOfStockItem.StockID };

                        await httpService.setToken();
                        JsonSerializerOptions options2 = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
                        var result2 = await _httpClient.PostAsJsonAsync<countStockPerWH>($"/GetCountStockPerWarehouse", args, options2);

                        var res = await result2.Content.ReadFromJsonAsync<decimal>(options2);
                        string quantity = res.ToString();

                        string erp = listOfStockItem.ERPRef.ToString();
                        string wh = WHB.Warehouse.WarehouseName;

                        // These arguments depend only on the stock item, so every row of one item
                        // gets the same column 2 "Quantity" value.
                        var args2 = new stockInWHdata { ParentID = listOfStockItem.StockID, stockType = listOfStockItem.StockType };

                        await httpService.setToken();
                        JsonSerializerOptions options6 = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
                        var result6 = await _httpClient.PostAsJsonAsync<stockInWHdata>($"/GetCountStockInWarehouses", args2, options6);

                        var res2 = await result6.Content.ReadFromJsonAsync<decimal>(options6);
                        by = res2.ToString();

                        // Every cell is written as Text, so the decimal counts are stored as
                        // strings formatted by the current culture's ToString.
                        worksheet.Range[rowC, 1].Text = name;
                        worksheet.Range[rowC, 2].Text = by;
                        worksheet.Range[rowC, 3].Text = code;
                        worksheet.Range[rowC, 4].Text = description;
                        worksheet.Range[rowC, 5].Text = quantity;
                        worksheet.Range[rowC, 6].Text = erp;
                        worksheet.Range[rowC, 7].Text = wh;

                        rowC += 1;

                    }
                }

                // The workbook is serialized into memory and its bytes are handed to SaveAs before
                // the engine is disposed.
                using (MemoryStream stream = new MemoryStream())
                {
                    workbook.SaveAs(stream);
                    await SaveAs(filename + ".xlsx", stream.ToArray());
                }
            }

        }

        return true;
    }

    /// <summary>
    /// Writes one row per stock item, with one POST per item for the cross-warehouse count; returns
    /// true whether or not the list arrived.
    /// </summary>
    private async Task<bool> runCountRep()
    {
        await httpService.setToken();

        JsonSerializerOptions options = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
        var result = await _httpClient.GetFromJsonAsync<List<Stock>?>($"/GetStocksForMovementAsync", options);

        if (result != null)
        {
            // Create a new instance of ExcelEngine.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                //Instantiate the spreadsheet creation engine.
                IApplication application = excelEngine.Excel;

                application.DefaultVersion = ExcelVersion.Excel2016;

                string filename = "Inventory Count" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();

                IWorkbook workbook = application.Workbooks.Create(1);
                IWorksheet worksheet = workbook.Worksheets[0];

                worksheet.Range[1, 1].Text = "Name";
                worksheet.Range[1, 2].Text = "Quantity";
                worksheet.Range[1, 3].Text = "Code";
                worksheet.Range[1, 4].Text = "Description";
                worksheet.Range[1, 5].Text = "Quantity warehouses";
                worksheet.Range[1, 6].Text = "ERPref";


                int rowC = 2;

                foreach (var listOfStockItem in result)
                {
                    string name = listOfStockItem.StockName;
                    string by = "";
                    string code = listOfStockItem.StockCode;
                    string description = listOfStockItem.StockDescription;
                    // Column 5 here is the number of bin entries, not a server count; an item with
                    // three bin entries shows "3".
                    string quantity = listOfStockItem.Warehouse_BinItems.Count.ToString();
                    string erp = listOfStockItem.ERPRef.ToString();

                    var args = new stockInWHdata { ParentID = listOfStockItem.StockID, stockType = listOfStockItem.StockType };

                    await httpService.setToken();
                    JsonSerializerOptions options2 = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
                    // Same endpoint and arguments as the "Quantity" call in the location report,
                    // so both reports agree in column 2.
                    var result2 = await _httpClient.PostAsJsonAsync<stockInWHdata>($"/GetCountStockInWarehouses", args, options2);

                    var res = await result2.Content.ReadFromJsonAsync<decimal>(options);
                    by = res.ToString();

                    worksheet.Range[rowC, 1].Text = name;
                    worksheet.Range[rowC, 2].Text = by;
                    worksheet.Range[rowC, 3].Text = code;
                    worksheet.Range[rowC, 4].Text = description;
                    worksheet.Range[rowC, 5].Text = quantity;
                    worksheet.Range[rowC, 6].Text = erp;

                    rowC += 1;

                }

                using (MemoryStream stream = new MemoryStream())
                {
                    workbook.SaveAs(stream);
                    await SaveAs(filename + ".xlsx", stream.ToArray());
                }
            }

        }

        return true;
    }

    /// <summary>
    /// Stores the chosen hierarchy ID, possibly null, under its key; no reload happens here.
    /// </summary>
    private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions> args)
    {
        await localStorage.SetItemAsync("rowUserHierarchyFiltersInv", args.Value);
    }


    /// <summary>
    /// For each property of columnsVisSettings, copies its value onto a public instance property of
    /// this component with the same name; settings without a matching component property are
    /// skipped. The body never awaits, so it completes synchronously.
    /// </summary>
    private async Task<bool> getColumnVisInit()
    {
        var properties = columnsVisSettings.GetType().GetProperties();

        foreach (var p in properties)
        {
            var val = p.GetValue(columnsVisSettings);
            var pName = p.Name;
            // GetType() returns the runtime type, so properties declared in any partial part of
            // the component are found.
            var pi = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
            if (pi != null)
            {
                pi.SetValue(this, val);
            }
        }
        return true;
    }

    private async Task saveColumnOrder()
    {
    }
    private async Task<bool> setColumnOrder()
    {
        return true;
    }

    /// <summary>
    /// Does nothing when the grid does not exist; otherwise syncs visibility into
    /// columnsVisSettings and PUTs the whole object. Returns true in both cases.
    /// </summary>
    private async Task<bool> setColumnVisInit()
    {
        if (mainDataGrid != null)
        {
            var visGC = await mainDataGrid.GetVisibleColumnsAsync();
            var allGC = await mainDataGrid.GetColumnsAsync();

            var properties = columnsVisSettings.GetType().GetProperties();

            foreach (var p in properties)
            {
                var val = p.GetValue(columnsVisSettings);
                var pName = p.Name;

                // Matching is by column Uid, so a grid column's Uid must equal the settings
                // property name; properties without a matching column keep their stored value.
                if (allGC.Any(x => x.Uid == pName))
                {
                    // A column present in the grid but absent from the visible list is recorded as
                    // hidden.
                    if (visGC.Any(x => x.Uid == pName))
                    {
                        var vv = true;
                        p.SetValue(columnsVisSettings, vv);
                    }
                    else
                    {
                        var vv = false;
                        p.SetValue(columnsVisSettings, vv);
                    }
                }

            }

            await httpService.setToken();

            JsonSerializerOptions options2 = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
            var result2 = await _httpClient.PutAsJsonAsync<ColumnsVisibility_StockList>($"/saveColumnVisibilityStockListAPI", columnsVisSettings, options2);
            await result2.Content.ReadFromJsonAsync<bool>(options2);
        }
        return true;
    }

    /// <summary>
    /// Runs after every grid action but acts only on Refresh; visibility is saved to the server
    /// only when SubscriptionStatus is 0.
    /// </summary>
    public async void onComplete(ActionEventArgs<Stock> Args)
    {
        if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Refresh)
        {
            if (company.SubscriptionStatus == 0)
            {
                await setColumnVisInit();
            }
            // The 200 ms pause and the column auto-fit run on every refresh, whatever the
            // subscription status.
            await Task.Delay(200);
            await mainDataGrid.AutoFitColumnsAsync();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Works the other way from getColumnVisInit: copies this component's same-named property
    /// values into columnsVisSettings without sending them anywhere.
    /// </summary>
    private async Task setColumnVisInitOLD()
    {
        var properties = columnsVisSettings.GetType().GetProperties();

        foreach (var p in properties)
        {
            var val = p.GetValue(columnsVisSettings);
            var pName = p.Name;
            var pi = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
            if (pi != null)
            {
                var val2 = pi.GetValue(this);
                p.SetValue(columnsVisSettings, val2);
            }
        }
    }

    /// <summary>
    /// Convert.ToInt32 gives 0 for a null string and throws FormatException on non-numeric text;
    /// the raw string is what gets stored.
    /// </summary>
    private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync("rowFilterInv", args.Value);
        maxResults = Convert.ToInt32(args.Value);

        string? qvcheck = await localStorage.GetItemAsync<string>("QuickViewInv");
    }

    /// <summary>
    /// This overload only clears shouldClose.
    /// </summary>
    private async void onRowUsersChange()
    {
        shouldClose = false;
    }

    /// <summary>
    /// A non-zero user ID is resolved on the server to profile data whose ProfileDataID is stored;
    /// zero clears the stored filter to null.
    /// </summary>
    private async void onRowUsersChange(int args)
    {
        if (args != 0)
        {
            await httpService.setToken();

            JsonSerializerOptions options2 = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
            var result2 = await _httpClient.PostAsJsonAsync<int>($"/GetProfileDataByIdAsync", args, options2);

            var pdr = await result2.Content.ReadFromJsonAsync<ProfileData>(options2);
            int? res = pdr.ProfileDataID;

            await localStorage.SetItemAsync("rowUserFiltersInv", res);
        }
        else
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersInv", null);
        }
    }

    private async void onRowFilterStockTypeChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, StockTypeL> args)
    {
        await localStorage.SetItemAsync("rowStockTypeFiltersInv", args.Value);
    }

    private async void onRowFilterStockCategoryChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, StockCategory> args)
    {
        await localStorage.SetItemAsync("rowStockCategoryFiltersInv", args.Value);
    }

    /// <summary>
    /// After saving the category, the subcategory list is rebuilt so it matches the new category.
    /// </summary>
    private async void onRowFilterStockListCategoryChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, StockListCategory> args)
    {
        await localStorage.SetItemAsync("rowStockListCategoryFiltersInv", args.Value);

        await setStockListSubCategories();
    }
    private async void onRowFilterStockListSubCategoryChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, StockListSubCategory> args)
    {
        await localStorage.SetItemAsync("rowStockListSubCategoryFiltersInv", args.Value);
    }

    private async void onRowFilterPriceListsChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, StockPriceList> args)
    {
        await localStorage.SetItemAsync("rowStockListPriceListsFiltersInv", args.Value);
    }

    private async void onRowFilterManufacturerChangeNew(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniCustomer> args)
    {
        await localStorage.SetItemAsync("rowStockManufacturersFiltersInv", args.Value);
    }


    /// <summary>
    /// Stores the price list ID, re-renders, then reloads the list with the stored quick view
    /// number; with nothing stored, Convert.ToInt32 of null gives 0.
    /// </summary>
    private async void onRowFilterPriceListChangeNew(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniCustomer> args)
    {
        await localStorage.SetItemAsync("rowStockPriceListFiltersInv", args.Value);

        StateHasChanged();
        string? qvcheck = await localStorage.GetItemAsync<string>("QuickViewInv");
        await quickViewUpdateAsync(Convert.ToInt32(qvcheck), "", null);
    }
    /// <summary>
    /// A non-zero ID is looked up as a customer and that customer's CustomerID is stored; zero
    /// clears the stored manufacturer filter to null.
    /// </summary>
    private async void onRowFilterManufacturerChange(int args)
    {
        if (args != 0)
        {
            await httpService.setToken();

            JsonSerializerOptions options = new(){PropertyNameCaseInsensitive = false, ReferenceHandler=System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth=128};
            var result = await _httpClient.GetFromJsonAsync<Customers?>($"/GetCustomerByIdWithoutIncludes?id={args.ToString()}", options);

            int? res = result.CustomerID;

            await localStorage.SetItemAsync("rowStockManufacturersFiltersInv", res);
        }
        else
        {
            await localStorage.SetItemAsync<int?>("rowStockManufacturersFiltersInv", null);
        }
    }
    private async void onRowFilterWarehouseChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Warehouses> args)
    {
        await localStorage.SetItemAsync("rowStockWarehousesFiltersInv", args.Value);
    }

    /// <summary>
    /// Shows the grid's own spinner when the grid exists, otherwise the standalone spinner, then
    /// reloads the list from page 1 with the current search text.
    /// </summary>
    public async void searchEntity()
    {
        if (mainDataGrid != null)
        {
            await mainDataGrid.ShowSpinnerAsync();
        }
        else
        {
            await SpinnerObj.ShowAsync();
        }

        // A null search text becomes empty, so neither the stored value nor the reload carries
        // null.
        if (searchText == null)
        {
            searchText = "";
        }


        currentPage = 1;

        await localStorage.SetItemAsync("searchTextInv", searchText);

        string? qvcheck = await localStorage.GetItemAsync<string>("QuickViewInv");

        // Both branches reload the same way; with no stored quick view, rowVal is first set to
        // "10" and Convert.ToInt32 of null gives 0.
        if (qvcheck != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(qvcheck), "", null);
        }
        else
        {
            rowVal = "10";
            await quickViewUpdateAsync(Convert.ToInt32(qvcheck), "", null);
        }

        // Hides the spinner that matches the grid's state at this moment.
        if (mainDataGrid != null)
        {
            await mainDataGrid.HideSpinnerAsync();
        }
        else
        {
            await SpinnerObj.HideAsync();
        }
    }

    public void Input(InputEventArgs args)
    {
        var dd = args.Value;
    }
    /// <summary>
    /// Only records the text; searchEntity reads searchText later when the search runs.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        var dd = args.Value;
        searchText = args.Value;
    }

    /// <summary>
    /// Menu items are matched by exact Text, so other labels only show and hide the spinner. A
    /// SubscriptionStatus of 0 shows the subscription prompt instead of running a report.
    /// </summary>
    public async void exportClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
        await SpinnerObj.ShowAsync();

        if (company.SubscriptionStatus != 0)
        {
            if (args.Item.Text == "Inventory Movements")
            {
                await movEntity();
            }

            if (args.Item.Text == "Inventory Count")
            {
                await runCountRep();
            }

            if (args.Item.Text == "Inventory Count by Location")
            {
                await runCountByLocRep();
            }
        }
        else
        {
            // canshowSub is set and the component re-rendered through InvokeAsync before the
            // dialog is opened.
            canshowSub = true;
            await InvokeAsync(StateHasChanged);

            // On Android and iOS the dialog opens without the one-second pause.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            wrapSub.openDialog("Subscription Required", true, false);
        }

        // The spinner is hidden on both the report path and the subscription path.
        await SpinnerObj!.HideAsync();
    }
}
