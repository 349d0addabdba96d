using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsEx.MiniEntities;
using System.ComponentModel;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.XlsIO;
using System.IO;
using mibetix.UIComponents;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Text.Json.Serialization;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.SplitButtons;
using static mibetix.shared.ModelsCore.Customers;
using StockType = mibetix.shared.ModelsEx.MiniEntities.StockType;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
#if false // built once: InventoryList.razor.cs gives the route
    [Route("/Objects/InventoryPages/InventoryList")]
#endif
    public partial class InventoryList : ComponentBase, IDisposable, IAsyncDisposable
    {
        // The serializer settings the batch and export requests of this page use: exact names, $id/$ref metadata.
        private readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        #region FunctionOnClicks

        /// <summary>
        /// Handles every batch menu item. Each branch below matches the clicked item's Text
        /// exactly, so renaming a menu item without changing its branch here leaves that item doing
        /// nothing. As async void, an exception from any HTTP call or read here is not returned to
        /// the caller.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                // Selection is read again on each click so every action works on the rows ticked
                // now. If the grid is not yet set, selectedConts keeps whatever it held from the
                // last click.
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }



            if (args.Item.Text == "Clone")
            {
                if (permissionsMethods.Permission.EditStock == true)
                {
                    if (selectedConts.Count > 0)
                    {
                        // The clone dialog is rendered only once this flag is set. The component
                        // must re-render before CloneDialog exists to be opened.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            // Off Android and iOS, a one second wait is given after the re-render
                            // before the dialog is opened. On mobile it is opened straight after
                            // the re-render.
                            await Task.Delay(1000);
                        }
                        CloneDialog.openDialog();
                    }
                }
                else
                {
                    // The permission check comes before the selection check, so a user without
                    // rights is told so even with no rows selected.
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an item.");
                }
            }

            if (args.Item.Text == "Delete")
            {
                if (permissionsMethods.Permission.DeleteStock == true)
                {
                    if (selectedConts.Count > 0)
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        // Quick view value "100" is the list of deleted items. Deleting is refused
                        // there, but the delete dialog is still rendered first because
                        // CanRenderDelete is set before this test.
                        if (QuickViewVal == "100")
                        {
                            AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");
                        }
                        else
                        {
                            DeleteDialog.openDialog();
                        }
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete an item.");
                }
            }

            // Restoring has no permission check here, unlike the other actions. It only needs a
            // non-empty selection.
            if (args.Item.Text == "UnDelete")
            {
                if (selectedConts.Count > 0)
                {
                    await httpService.setToken();
                    // The whole selected Stock list is sent in one request. The bool read back is
                    // not used to decide what happens next.
                    var response = await _httpClient.PutAsJsonAsync("/UnDeleteStock", selectedConts, options);
                    bool prod = await response.Content.ReadFromJsonAsync<bool>(options);

                    // After restoring, the batch controls are hidden and paging returns to page 1.
                    // The current quick view is then reloaded so restored rows leave the deleted
                    // list.
                    await hideBatch();
                    currentPage = 1;
                    // QuickViewVal must parse as an int. Convert.ToInt32 returns 0 for null and
                    // throws on any other non-numeric text.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();
                }
            }

            if (args.Item.Text == "Allow on Mobile")
            {
                if (permissionsMethods.Permission.EditStock == true)
                {
                    // One request sets mobile visibility for every selected item, with allow true
                    // here and false in the next branch. The grid is not reloaded afterward.
                    if (selectedConts.Any())
                    {
                        allowStockMData data = new allowStockMData()
                        {
                            allow = true,
                            cs = selectedConts
                        };

                        await httpService.setToken();
                        var response = await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options);
                        bool prod = await response.Content.ReadFromJsonAsync<bool>(options);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an inventory item.");
                }
            }

            if (args.Item.Text == "Hide on Mobile")
            {
                if (permissionsMethods.Permission.EditStock == true)
                {
                    if (selectedConts.Any())
                    {
                        allowStockMData data = new allowStockMData()
                        {
                            allow = false,
                            cs = selectedConts
                        };

                        await httpService.setToken();
                        var response = await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options);
                        bool prod = await response.Content.ReadFromJsonAsync<bool>(options);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an inventory item.");
                }
            }

            if (args.Item.Text == "Inventory Count")
            {
                if (permissionsMethods.Permission.ExportStock == true)
                {
                    // This export makes one server call per selected item, run one after another.
                    // So the time taken grows with the size of the selection.
                    if (selectedConts.Any())
                    {
                        using ExcelEngine excelEngine = new ExcelEngine();
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Xlsx;
                        // Date parts are not zero-padded and hour, minute and second are joined
                        // with no separator. For example 5 March 2024 at 09:07:03 gives "Inventory
                        // Count5-3-2024-973", so different times can yield the same name.
                        string filename = "Inventory Count" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                        IWorkbook workbook = application.Workbooks.Create(1);
                        IWorksheet worksheet = workbook.Worksheets[0];
                        worksheet.Range["A1"].Text = "Name";
                        worksheet.Range["B1"].Text = "Quantity";
                        worksheet.Range["C1"].Text = "Code";
                        worksheet.Range["D1"].Text = "Description";
                        worksheet.Range["E1"].Text = "Quantity warehouses";
                        worksheet.Range["F1"].Text = "ERPref";

                        int rowC = 2;

                        foreach (Stock listOfStockItem in selectedConts)
                        {
                            string name = listOfStockItem.StockName;
                            string count = "";
                            string code = listOfStockItem.StockCode;
                            // The null-forgiving operator only silences the compiler. A null
                            // description is written to the cell as it is.
                            string description = listOfStockItem.StockDescription!;
                            // "Quantity warehouses" is the number of warehouse bin links the item
                            // has, not a stock amount. For example an item held in 3 bins shows
                            // "3".
                            string quantity = listOfStockItem.Warehouse_BinItems.Count.ToString();
                            string erp = listOfStockItem.ERPRef.ToString();


                            stockInWHdata args2 = new stockInWHdata()
                            {
                                ParentID = listOfStockItem.StockID,
                                stockType = listOfStockItem.StockType
                            };
                            await httpService.setToken();
                            // Column B is filled from this server total across warehouses. The
                            // local variable count starts empty and is only set from the response.
                            var response = await _httpClient.PostAsJsonAsync("/GetCountStockInWarehouses", args2, options);
                            decimal decc = await response.Content.ReadFromJsonAsync<decimal>(options);
                            count = decc.ToString();

                            worksheet.Range["A" + rowC.ToString()].Text = name;
                            // Every cell is written as Text, so quantities land in the sheet as
                            // strings and not numbers.
                            worksheet.Range["B" + rowC.ToString()].Text = count;
                            worksheet.Range["C" + rowC.ToString()].Text = code;
                            worksheet.Range["D" + rowC.ToString()].Text = description;
                            worksheet.Range["E" + rowC.ToString()].Text = quantity;
                            worksheet.Range["F" + rowC.ToString()].Text = erp;
                            rowC += 1;
                        }

                        using MemoryStream stream = new MemoryStream();
                        workbook.SaveAs(stream);

                        // The file goes to the browser as base64 through JS interop. No download
                        // takes place when the selection is empty.
                        await SaveAs(filename + ".xlsx", stream.ToArray());
                    }

                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to export an inventory item.");
                }
            }

            if (args.Item.Text == "Inventory Count by Location")
            {
                if (permissionsMethods.Permission.ExportStock == true)
                {
                    if (selectedConts.Any())
                    {
                        using ExcelEngine excelEngine = new ExcelEngine();
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Xlsx;
                        // Same unpadded timestamp pattern as the count export, so the same name
                        // collisions are possible.
                        string filename = "Inventory Locations" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                        IWorkbook workbook = application.Workbooks.Create(1);
                        IWorksheet worksheet = workbook.Worksheets[0];
                        worksheet.Range["A1"].Text = "Name";
                        worksheet.Range["B1"].Text = "Quantity";
                        worksheet.Range["C1"].Text = "Code";
                        worksheet.Range["D1"].Text = "Description";
                        worksheet.Range["E1"].Text = "Quantity warehouses";
                        worksheet.Range["F1"].Text = "ERPref";
                        worksheet.Range["G1"].Text = "Warehouse";

                        int rowC = 2;

                        foreach (Stock listOfStockItem in selectedConts)
                        {
                            // One row is written per item per warehouse bin link. An item with no
                            // bin links writes no row at all.
                            foreach (Warehouse_BinItems WHB in listOfStockItem.Warehouse_BinItems)
                            {
                                string stockName = listOfStockItem.StockName;
                                // The local names do not match what they hold. code gets the
                                // per-warehouse count (column E), discount holds the stock code
                                // (column C), and name holds the ERP reference (column F).
                                string code = "";
                                string discount = listOfStockItem.StockCode;
                                string description = listOfStockItem.StockDescription!;

                                countStockPerWH args2 = new countStockPerWH()
                                {
                                    ParentID = WHB.WarehouseID,
                                    stockID = listOfStockItem.StockID
                                };
                                await httpService.setToken();
                                var response = await _httpClient.PostAsJsonAsync("/GetCountStockPerWarehouse", args2, options);
                                decimal dec = await response.Content.ReadFromJsonAsync<decimal>(options);
                                code = dec.ToString();


                                string name = listOfStockItem.ERPRef.ToString();
                                // Warehouse must be loaded on each bin item. A null Warehouse
                                // throws here and stops the whole export.
                                string wh = WHB.Warehouse.WarehouseName;
                                string totwh = "";

                                stockInWHdata ehd = new stockInWHdata()
                                {
                                    ParentID = listOfStockItem.StockID,
                                    stockType = listOfStockItem.StockType
                                };
                                await httpService.setToken();
                                // The all-warehouse total depends only on the item, yet it is
                                // fetched again for every bin row. An item with 4 bins makes 8
                                // calls in all.
                                var response2 = await _httpClient.PostAsJsonAsync("/GetCountStockInWarehouses", ehd, options);
                                decimal dec2 = await response2.Content.ReadFromJsonAsync<decimal>(options);
                                totwh = dec2.ToString();

                                worksheet.Range["A" + rowC.ToString()].Text = stockName;
                                worksheet.Range["B" + rowC.ToString()].Text = totwh;
                                worksheet.Range["C" + rowC.ToString()].Text = discount;
                                worksheet.Range["D" + rowC.ToString()].Text = description;
                                worksheet.Range["E" + rowC.ToString()].Text = code;
                                worksheet.Range["F" + rowC.ToString()].Text = name;
                                worksheet.Range["G" + rowC.ToString()].Text = wh;
                                rowC += 1;
                            }
                        }

                        using MemoryStream stream = new MemoryStream();
                        workbook.SaveAs(stream);

                        await SaveAs(filename + ".xlsx", stream.ToArray());
                    }

                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to export an inventory item.");
                }
            }
        }

        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            // A new interop wrapper is built on every save. The returned bool is whatever the JS
            // saveAsFile call reports.
            JSscreen = new ScreenSizeJSInterop(JS);
            return await JSscreen.saveAsFile(filename, Convert.ToBase64String(data));
        }


        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void groupDialogClosed(bool args)
        {
            StateHasChanged();
        }


        #endregion


        #region FilterFunctionsOnClick

        /// <summary>
        /// Only 0, 1, 2 and 100 start a search. Any other value skips the search but still reloads
        /// the quick item list.
        /// </summary>
        private async Task quickViewUpdateAsync(int val, string coln = "", bool? direction = null)
        {
            if (val == 0)
            {
                // coln and direction pass the current sort column and direction through to the
                // search. The defaults mean no sort is set.
                await SearchCurrent(0, coln, direction);
            }

            if (val == 1)
            {
                await SearchCurrent(1, coln, direction);
            }

            if (val == 2)
            {
                await SearchCurrent(2, coln, direction);
            }

            if (val == 100)
            {
                await SearchCurrent(100, coln, direction);
            }

            await loadQuickItemList();
        }

        private async void quickViewChange(ChangeEventArgs<string, InventoryList.Filter> args)
        {
            // The new quick view is saved to local storage before the reload, so it is restored
            // next time the page opens. Paging goes back to page 1.
            hasRendered = false;
            currentPage = 1;
            await localStorage.SetItemAsync("QuickViewInv", args.Value);
            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }

        /// <summary>
        /// Keeps the filter drop-down open through clicks inside it. The row select handlers clear
        /// shouldClose, and the flag is reset after each close attempt, so only a close requested
        /// right before this call gets through.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                args.Cancel = true;
            }
            shouldClose = false;
        }

        public async Task setUsers()
        {
            // Only the one remembered user filter is loaded from storage. With none saved, a blank
            // MiniUser is added so the list is never empty.
            int? rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersInv");
            UsersL.Clear();

            if (rowUsersFilter != null)
            {
                await httpService.setToken();
                var response = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), options);
                // The profile read is not null-checked. A null body throws at prof.ProfileDataID.
                ProfileData prof = await response.Content.ReadFromJsonAsync<ProfileData>(options);
                MiniUser mini = new MiniUser
                {
                    ProfileDataID = prof.ProfileDataID,
                    Fullname = prof.Fullname,
                    WorkPhone = prof.WorkPhone,
                };

                UsersL.Add(mini);
            }
            else
            {
                UsersL.Add(new MiniUser());
            }
        }


        public async Task setHierarchy()
        {
            await httpService.setToken();
            var hierarchyDefs = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options);

            // A null list from the server throws in the collection constructor. The same holds for
            // every loader below that wraps the result.
            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(hierarchyDefs);
        }

        public async Task setStockTypes()
        {
            StockType typeLists = new StockType();

            // The AI status picks which fixed list of stock types is offered. Nothing is fetched
            // from the server here.
            if (aistatus == false)
            {
                _stockTypes = typeLists.StockTypeItems;
            }
            else
            {
                _stockTypes = typeLists.StockTypeItemsAI;
            }
        }

        public async Task setStockCategories()
        {
            await httpService.setToken();
            var StockCategory = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options);

            _stockCategory = new ObservableCollection<StockCategory>(StockCategory);
        }

        public async Task setStockListCategories()
        {
            await httpService.setToken();
            var StockListCategoryl = await _httpClient.GetFromJsonAsync<List<StockListCategory>>("/GetStockListCategory", options);

            _StockListCategory = new ObservableCollection<StockListCategory>(StockListCategoryl);
        }

        public async Task setStockListSubCategories()
        {
            // Subcategories are only fetched once a category is chosen. Otherwise the earlier list
            // is left as it was.
            if (InventoryListCategoryVal != null && InventoryListCategoryVal != "")
            {
                int selcatID = Convert.ToInt32(InventoryListCategoryVal);
                await httpService.setToken();
                var StockListSubCategoryl = await _httpClient.GetFromJsonAsync<List<StockListSubCategory>>("/GetStockListSubCategory?catID=" + selcatID, options);
                _StockListSubCategory = new ObservableCollection<StockListSubCategory>(StockListSubCategoryl);
            }
        }

        public async Task setStockPriceLists()
        {
            await httpService.setToken();
            var stockPriceLists = await _httpClient.GetFromJsonAsync<List<StockPriceList>>("/GetBothStockPrices", options);

            _stockPriceLists = new ObservableCollection<StockPriceList>(stockPriceLists);
        }

        public async Task setStockManufacturers()
        {
            await httpService.setToken();
            // id -1 and empty search text ask for up to 100 suppliers with no filter.
            searchCustMiniData args = new searchCustMiniData()
            {
                id = -1,
                MaxResults = 100,
                searchText = ""
            };
            var response = await _httpClient.PostAsJsonAsync("/SimpleSupplierSearchMini", args, options);
            var stockManufacturers = await response.Content.ReadFromJsonAsync<List<MiniCustomer>>(options);

            _stockManufacturer = new ObservableCollection<MiniCustomer>(stockManufacturers);
        }

        public async Task setPriceList()
        {

            // Same request shape but searchText is null. The result fills the price list filter,
            // not the manufacturer one.
            supSearchOnInv args = new supSearchOnInv()
            {
                id = -1,
                MaxResults = 100,
                searchText = null
            };

            await httpService.setToken();
            var response = await _httpClient.PostAsJsonAsync("/SimpleSupplierSearchOnlyInvMini", args, options);
            var stockManufacturers = await response.Content.ReadFromJsonAsync<List<MiniCustomer>>(options);
            _stockPriceList = new ObservableCollection<MiniCustomer>(stockManufacturers);
        }

        private async void rowsSelectT(SelectEventArgs<MiniCustomer> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectT1(SelectEventArgs<MiniCustomer> args)
        {
        }

        public async Task setStockManufacturersold()
        {
            // Older loader that holds only the remembered manufacturer filter. It adds a blank
            // entry when nothing is stored.
            int? rowManFilter = await localStorage.GetItemAsync<int?>("rowStockManufacturersFiltersInv");
            _stockManufacturer.Clear();

            if (rowManFilter != null)
            {
                await httpService.setToken();
                var resm = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByIdMini?id=" + Convert.ToInt32(rowManFilter), options);
                MiniCustomer minc = new MiniCustomer();
                minc.CustomerID = resm.CustomerID;
                minc.CustomerName = resm.CustomerNameFull;
                minc.Phone = resm.Phone;
                _stockManufacturer.Add(minc);
            }
            else
            {
                _stockManufacturer.Add(new MiniCustomer());
            }
        }

        public async Task setStockWarehouses()
        {
            await httpService.setToken();
            var _StockWarehouses = await _httpClient.GetFromJsonAsync<List<Warehouses>>("/GetStockWarehouses", options);
            _stockWarehouses = new ObservableCollection<Warehouses>(_StockWarehouses);
        }

        private async void rowsSelect(SelectEventArgs<Filter> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectWH(SelectEventArgs<Warehouses> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectSC(SelectEventArgs<StockCategory> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectSC(SelectEventArgs<StockListCategory> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectSC(SelectEventArgs<StockListSubCategory> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectSC(SelectEventArgs<StockPriceList> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }

        private async void regionsSelect(SelectEventArgs<Regions> args)
        {
            shouldClose = false;
        }

        private async void STSelect(SelectEventArgs<StockTypeL> args)
        {
            shouldClose = false;
        }

        private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }

        public async Task<ObservableCollection<custTypeEnumStrings>> GetCustomerTypes()
        {
            var cts = Enum.GetNames(typeof(CustomerTypeEnum)).ToList();
            ObservableCollection<CustomerTypeEnum> custEnums = new ObservableCollection<CustomerTypeEnum>();
            // Every name containing "None" is left out. IDs are then given from 1 in declaration
            // order, so they do not have to match the enum's numeric values. For example, with
            // None, A and B declared, the list is A=1 and B=2.
            cts.Where(e => !e.Contains("None")).ToList().ForEach(x => custEnums.Add((CustomerTypeEnum)Enum.Parse(typeof(CustomerTypeEnum), x, true)));
            ObservableCollection<custTypeEnumStrings> custTypeEnumStrings = new ObservableCollection<custTypeEnumStrings>();
            var countcustEnum = 1;
            foreach (CustomerTypeEnum cu in custEnums)
            {
                custTypeEnumStrings cc = new custTypeEnumStrings
                {
                    ID = countcustEnum.ToString(),
                    Text = cu.ToString()
                };
                custTypeEnumStrings.Add(cc);
                countcustEnum++;
            }
            return custTypeEnumStrings;

        }

        #endregion FilterFunctionsOnClick
    }
}
