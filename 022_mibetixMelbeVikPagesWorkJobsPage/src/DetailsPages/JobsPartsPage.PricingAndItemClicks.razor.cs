/*
 * Handles per-row pricing for quick stock selections, item validation with low-stock warnings, row
 * edit toggling, and the opening of parts and units dialogs. Discounts set Price from
 * OriginalPrice, and quanass then rebuilds row totals using the tax amount from taxtotalsingle.
 * taxChanged copies a tax code fetched by ID onto a row. A shared isEditingItem flag lets
 * listViewItemEditClicked put at most one row into edit mode. Dialog openers first set a render
 * flag and re-render, wait on non-mobile platforms, and then call openDialog; stock and unit lists
 * come from server endpoints into _stocks and _Measures.
 */
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Global;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http.HttpResults;
using System.Linq.Expressions;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsPartsPage :ComponentBase, IDisposable, IAsyncDisposable
    {
        [CascadingParameter] Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; } = false;
        [Parameter] public long selContact { get; set; }


        /// <summary>
        /// Runs as async void, so callers cannot await the tax fetch. A value loads that tax code
        /// and copies its display text, ID and rate onto the row. Null clears all three, with the
        /// rate set to 0.
        /// </summary>
        public async void taxChanged(int? s, QuickStockSelection ts)
        {
            if (s.HasValue)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve reads $id/$ref metadata in the response; the same
                // options appear on every request in this class.
                TaxCodes act = await _httpClient.GetFromJsonAsync<TaxCodes>($"/GetTaxCodeByID?args={s.Value}", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                ts.FormatTaxCodeValueOneLine = act.FormatTaxCodeValueOneLine;
                ts.TaxCodeID = act.TaxCodeID;
                ts.TaxCodeValue = act.value;
            }
            else
            {
                ts.FormatTaxCodeValueOneLine = "";
                ts.TaxCodeID = null;
                ts.TaxCodeValue = 0;
            }
        }
        /// <summary>
        /// Example: Quantity 2, Price 10 and a tax amount of 3 in Item1 give totalPrice 23;
        /// totalCost is 2 times Cost, with no tax added.
        /// </summary>
        public async Task<bool> quanass(QuickStockSelection s)
        {
            var t = await taxtotalsingle(s);
            s.totalPrice = s.Quantity * s.Price + t.Item1;
            s.totalCost = s.Quantity * s.Cost;
            return true;
        }
        /// <summary>
        /// Does the same price step as discas but leaves totalPrice and totalCost unchanged, so
        /// totals stay stale until quanass or discas runs.
        /// </summary>
        public async void discasmin(QuickStockSelection s)
        {
            if (s.Discount != null)
            {
                if (s.OriginalPrice != 0)
                {
                    // Example: OriginalPrice 50 and Discount 10 give 50 - 5 = 45. When
                    // OriginalPrice is 0, Price keeps its current value.
                    s.Price = s.OriginalPrice - (s.OriginalPrice * (s.Discount / 100.0m));
                }

            }
        }
        /// <summary>
        /// A null Discount returns true without touching Price or the totals. Otherwise it
        /// recomputes Price and then both totals, the same way quanass does.
        /// </summary>
        public async Task<bool> discas(QuickStockSelection s)
        {
            if (s.Discount != null)
            {
                if (s.OriginalPrice != 0)
                {
                    s.Price = s.OriginalPrice - (s.OriginalPrice * (s.Discount / 100.0m));
                }
                var t = await taxtotalsingle(s);
                s.totalPrice = s.Quantity * s.Price + t.Item1;
                s.totalCost = s.Quantity * s.Cost;

            }
            return true;
        }
        private async void custvalchange(Guid? args)
        {

        }
        /// <summary>
        /// Collects every problem into one message instead of stopping at the first. A stock of
        /// type 4 needs a bin unless the row is a trace parent, and an overridden price must be
        /// set. LowStockValidation runs even when stock is null. Only when errors is non-empty does
        /// it show a dialog and return false.
        /// </summary>
        public async Task<bool> ValidateAndGetItem(Stock stock, QuickStockSelection quoteitem)
        {
            string errors = "";
            if (stock == null)
            {
                errors += "No item selected\r\n";
            }
            else
            {
                if (stock.StockType == 4)
                {
                    if (quoteitem.TraceParent != true)
                    {
                        if (quoteitem.TraceBinID == null)
                        {
                            errors += "No location selected\r\n";
                        }
                    }
                }
            }

            if (quoteitem.OverriddenPrice)
            {
                if (quoteitem.Price == null)
                {
                    errors += "Price not set\r\n";
                }
            }
            // LowStockValidation can show warning dialogs but returns errors unchanged, so low
            // stock never makes validation fail.
            errors = LowStockValidation(stock, quoteitem.Quantity, errors);
            if (!String.IsNullOrEmpty(errors))
            {
                AlertDialogs.openDialog("Validation Issues", errors);
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Picks the bin item with BinID 1, or the first bin item if none matches. It projects the
        /// level left after the selection from _levelToCheck.
        /// </summary>
        private string LowStockValidation(Stock? stock, decimal selectedItemsQuantity, string errors)
        {
            Warehouse_BinItems? currentBinItem = null;
            if (stock != null)
            {
                if (stock.Warehouse_BinItems.Any())
                {
                    currentBinItem = stock.Warehouse_BinItems.FirstOrDefault(x => x.BinID == 1);
                    if (currentBinItem == null && stock.Warehouse_BinItems.Any())
                    {
                        currentBinItem = stock.Warehouse_BinItems.FirstOrDefault();
                    }

                }


                // Example: _levelToCheck 12 and quantity 5 give qty 7. A result of 0 or less skips
                // both warnings, because each needs qty > 0.
                decimal qty = _levelToCheck - selectedItemsQuantity;


                if (currentBinItem != null)
                {
                    if (currentBinItem.MinLevel > 0 && qty > 0)
                    {
                        // Example: MinLevel 8 and qty 7 show the minimum warning and return at
                        // once, so the reorder warning is not shown as well.
                        if (qty <= currentBinItem.MinLevel)
                        {
                            AlertDialogs.openDialog("Warning: Inventory below minimum", $"Inventory is below its minimum level of {Math.Round((decimal)(currentBinItem.MinLevel))}, the new inventory level will be {Math.Round(qty)}");
                            return errors;
                        }
                    }
                }
                if (currentBinItem != null)
                {
                    // The reorder check also requires MinLevel > 0. With MinLevel 0, no reorder
                    // warning appears whatever ReorderLevel is.
                    if (currentBinItem.MinLevel > 0 && qty > 0)
                    {
                        if (qty <= currentBinItem.ReorderLevel)
                        {
                            AlertDialogs.openDialog("Warning: Inventory below reorder level", $"Inventory is below its Reorder Level of {Math.Round((decimal)(currentBinItem.ReorderLevel))}, the new inventory level will be {Math.Round(qty)}");
                        }
                    }
                }
            }

            return errors;
        }
        /// <summary>
        /// Stores the chosen destination warehouse ID and re-renders.
        /// </summary>
        public async void VChangeTo(long args)
        {
            warehouseIDTo = args;
            StateHasChanged();
        }
        /// <summary>
        /// Sets canRenderParts and re-renders before the dialog is opened. On platforms other than
        /// Android and iOS, it waits one second between the render and openDialog.
        /// </summary>
        public async void listViewItemClicked(MouseEventArgs args, QuickStockSelection qs)
        {

            if (qs != null)
            {

                canRenderParts = true;
                await InvokeAsync(StateHasChanged);
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                }
                else
                {

                    await Task.Delay(1000);

                }
                jobPartsDetailsPage.openDialog(qs, PageData.ActivityItemID);
            }
        }
        /// <summary>
        /// Toggles one row between view and edit under the spinner. A row with no trace group, no
        /// stock and no description is refused with an alert.
        /// </summary>
        public async void listViewItemEditClicked(MouseEventArgs args, QuickStockSelection qs)
        {
            await SpinnerObj.ShowAsync();
            if (qs != null)
            {
                bool itemMissing = false;
                if (qs.TraceGroup == null && qs.StockID == null)
                {
                    if (qs.Description == "" || qs.Description == null)
                    {
                        if (qs.StockID == null)
                        {
                            AlertDialogs.openDialog("Item not selected", $"Please select an inventory item");
                            itemMissing = true;
                        }
                        else if (qs.Description == "" || qs.Description == null)
                        {
                            AlertDialogs.openDialog("Description missing", $"Please enter a Description");
                            itemMissing = true;
                        }
                    }
                }

                if (!itemMissing)
                {
                    // Enters edit only when no other row is being edited. The button text then
                    // reads "Done".
                    if (qs.isEdit == false && isEditingItem == false)
                    {
                        isEditingItem = true;
                        qs.isEdit = true;
                        qs.editState = "Done";

                    }
                    else if (qs.isEdit == true && isEditingItem == true)
                    {
                        isEditingItem = false;
                        qs.isEdit = false;
                        qs.editState = "Edit";
                        await quanass(qs);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discas(qs);
                            }
                        }



                    }
                }
            }
            // Runs calctotals even when qs is null or the row was refused, then hides the spinner
            // and re-renders.
            await calctotals();
            await SpinnerObj.HideAsync();
            StateHasChanged();
            return;
        }
        /// <summary>
        /// Reads the clicked command column's title and does nothing with it.
        /// </summary>
        public void OnCommandClicked(CommandClickEventArgs<QuickStockSelection> args)
        {
            string s = args.CommandColumn.Title;
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Adds the new stock to the _stocks lookup. It then points the grid row matched by
        /// currentquoteitemcreate's QuoteItemID at the new StockID, so that row must exist in
        /// QuoteItemsGridData.
        /// </summary>
        public async void stockCreated(bool refresh, Stock stock)
        {
            if (stock != null)
            {

                MiniStock s = new MiniStock();
                s.StockID = stock.StockID;
                s.Name = stock.StockName;
                s.Description = stock.StockDescription;
                s.StockType = stock.StockTypeT;
                _stocks.Add(s);
            }
            if (stock != null)
            {
                var m = QuoteItemsGridData.FirstOrDefault(x => x.QuoteItemID == currentquoteitemcreate.QuoteItemID);
                m.StockID = stock.StockID;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Posts an empty-text search capped at 10000 results, filtered only by the optional
        /// category. The result replaces _stocks entirely and is not merged into it.
        /// </summary>
        private async Task loadStocksList(int? catID = null)
        {
            await httpService.setToken();
            getStockSimpleSearch gssd = new getStockSimpleSearch()
            {
                catID = catID,
                catlistPID = null,
                catlistPSubID = null,
                curStockforaltID = null,
                MaxResults = 10000,
                priceListID = null,
                searchText = "",
                supID = null,
            };
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

            HttpResponseMessage res = await _httpClient.PostAsJsonAsync<getStockSimpleSearch>("/SimpleStocksSearchMini", gssd, options);

            List<MiniStock>? serviceCatsListupload = await res.Content.ReadFromJsonAsync<List<MiniStock>>(options);
            _stocks = serviceCatsListupload;
        }
        private async void HandleValidSubmit()
        {
            Console.WriteLine("OnValidSubmit");

        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// Sets avoidSaveOnEnter when Enter is pressed. Nothing in this class resets it.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        /// <summary>
        /// Follows the same pattern as listViewItemClicked, using canRenderUnits. It opens the
        /// units dialog with the _Measures list that setUnits loads.
        /// </summary>
        public async void editStatus(string args)
        {
            canRenderUnits = true;
            await InvokeAsync(StateHasChanged);
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
            }
            else
            {

                await Task.Delay(1000);

            }
            unitsDDDialog.openDialog(1, _Measures);
            StateHasChanged();
        }
        public async void setFocusedStockType(bool args)
        {
        }
        /// <summary>
        /// Loads units of measure and wraps them in a new ObservableCollection, replacing any
        /// previous _Measures.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            var serviceCatsEdit = await _httpClient.GetFromJsonAsync<List<MiniUOM>>($"/GetUnitsofMeasureMini", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            _Measures = new ObservableCollection<MiniUOM>(serviceCatsEdit);
        }
        protected override async Task OnInitializedAsync()
        {
        }


        
        /// <summary>
        /// Only re-renders.
        /// </summary>
        private async Task loadActionList()
        {

            StateHasChanged();
        }
    }


}
