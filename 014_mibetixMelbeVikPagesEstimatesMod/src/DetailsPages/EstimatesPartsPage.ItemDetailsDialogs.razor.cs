/*
 * Handles the estimate parts page's actions for adding trade categories and items, deleting items,
 * recalculating totals and showing a stock image. The add actions share two re-entry flags:
 * isEditingItem guards category creation and isAdding guards item creation, each set before the
 * work and cleared after it. New categories go through savePartsOrig and are reloaded by
 * setOrderCategories. New items come from createQuoteItemD, createQuoteItemB or createQuoteItemF,
 * after which the virtual list is refreshed. Deletions move saved rows into deletedData and
 * deletedBunData, reindex the grid, and copy the results from _calcTotals into the page's total
 * fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared;
using ModelsCore = mibetix.shared.ModelsCore;
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;
public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Runs as async void, so the click handler does not await it and any exception is not returned
    /// to a caller. Pending part edits are saved before the isEditingItem guard is checked, so a
    /// rejected click still saves them. The new category gets a random tempIDCat from 100000 to
    /// 299999 and an ItemIndex one past the current maximum. For example, indexes 1, 2 and 4 give
    /// 5.
    /// </summary>
    public async void CreatQuoteCatItemDetails(MouseEventArgs args)
    {
        await savePartsOrig(false, null);
        if (isEditingItem)
        {
            return;
        }
        isEditingItem = true;
        curex = new int[1];
        await localStorage.SetItemAsync("currentExpanded", (trackExp)null);
        // While any category still has OrderCatID 0, no other category can be added, and the alert
        // asks the user to save first.
        if ((from x in _ordercats where x.OrderCatID == 0 select x).Count() > 0)
        {
            // isEditingItem is released on this path, so a later call can add a category once
            // the unsaved one has been saved.
            AlertDialogs.openDialog("Please Save Changes", "Please save changes before adding another category.");
            isEditingItem = false;

        }
        else
        {

            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            var random = new Random();
            // ItemIndex is an int?, so Max returns null on an empty list instead of throwing. In that
            // case ItemIndex becomes null + 1, which is null.
            var maxIndex = _ordercats.Max(x => x.ItemIndex);
            ModelsCore.Orders_Items_Cats newitem = new ModelsCore.Orders_Items_Cats()
            {
                OrderID = PageData.OrderID,
                Name = "New trade",
                tempIDCat = random.Next(100000, 300000),
                isNew = true,        
                ItemIndex = maxIndex + 1,
            };

            _ordercats.Add(newitem);
            // The new category goes through the same savePartsOrig and setOrderCategories path as
            // existing ones before isEditingItem is released.
            await savePartsOrig(false, newitem);
            await setOrderCategories();
            isEditingItem = false;
            catInfovios = true;
            StateHasChanged();
            // Wrapping the mobile notification swallows any failure in the token fetch or the
            // Firebase call, so the spinner below is still hidden.
            try {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    await httpService.setToken();
                    var token = await _httpClient.GetStringAsync("/GetUserNameAsync");
                    // A new DI scope is created so IFireBaseService is resolved from it and
                    // released when the scope is disposed.
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var firebaseservice = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                        firebaseservice.addTradeFromQuote(token);
                    }
                }
            } catch (Exception ex) {
                
            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }

    }

    /// <summary>
    /// Follows the same flow as CreatQuoteCatItemDetails, with the same saves, flags, index rule
    /// and mobile notification. Changes to the add rules have to be made in both methods to keep
    /// them in step.
    /// </summary>
    public async void CreatQuoteCatItemDetailsMob(MouseEventArgs args)
    {
        await savePartsOrig(false, null);
        if (isEditingItem)
        {
            return;
        }
        isEditingItem = true;
        curex = new int[1];
        await localStorage.SetItemAsync("currentExpanded", (trackExp)null);
        if ((from x in _ordercats where x.OrderCatID == 0 select x).Count() > 0)
        {
            AlertDialogs.openDialog("Please Save Changes", "Please save changes before adding another category.");
            isEditingItem = false;

        }
        else
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            var random = new Random();
            var maxIndex = _ordercats.Max(x => x.ItemIndex);
            ModelsCore.Orders_Items_Cats newitem = new ModelsCore.Orders_Items_Cats()
            {
                OrderID = PageData.OrderID,
                Name = "New trade",
                tempIDCat = random.Next(100000, 300000),
                isNew = true,
                ItemIndex = maxIndex + 1,
            };

            _ordercats.Add(newitem);
            await savePartsOrig(false, newitem);
            await setOrderCategories();
            isEditingItem = false;
            catInfovios = true;
            StateHasChanged();

            try
            {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    await httpService.setToken();
                    var token = await _httpClient.GetStringAsync("/GetUserNameAsync");
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var firebaseservice = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                        firebaseservice.addTradeFromQuote(token);
                    }
                }
            }
            catch (Exception ex)
            {

            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }
    }

    /// <summary>
    /// Setting isAdding makes CreatQuoteItemDetails, CreatQuoteItemDetailsBun and
    /// CreatQuoteItemDetailsFT return at their guard without adding an item.
    /// </summary>
    private void setActive()
    {
        isAdding = true;
    }

    /// <summary>
    /// Adds an item to the given category grid through createQuoteItemD. isAdding drops repeat
    /// clicks while an add is running. The finally clears it even when createQuoteItemD throws, but
    /// that exception then skips the refresh and everything after it. The virtual list is refreshed
    /// after the add so the new row appears.
    /// </summary>
    public async Task CreatQuoteItemDetails(MouseEventArgs args, System.Collections.ObjectModel.ObservableCollection<ModelsCore.QuickEstimateItemSelection> QuoteItemsGridData, ModelsCore.Orders_Items_Cats ordercats)
    {
        // Resets the totals button text to its Show Totals state whenever an item is added this
        // way.
        showTotalText = "Show Totals";

        if (isAdding)
        {
            return;
        }
        isAdding = true;
        try
        {
            await createQuoteItemD(QuoteItemsGridData, ordercats);


        }
        finally
        {
            isAdding = false;
        }
        if (virtList != null)
        {
            await virtList.RefreshDataAsync();
        }


        // The token and user name fetch run on every platform and sit outside the try, so a
        // failure here reaches the caller. Only the mobile tutorial call is guarded.
        await httpService.setToken();

        var token = await _httpClient.GetStringAsync("/GetUserNameAsync");
        try
        {
            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
            {
                using (var scope = ServiceProvider.CreateScope())
                {
                    var firebaseservice = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                    firebaseservice.callTutorialAddItem(token);
                }
            }
        }
        catch (Exception ex)
        {

        }


        StateHasChanged();
    }

    /// <summary>
    /// Bundle variant of CreatQuoteItemDetails, using createQuoteItemB. It has the same guard and
    /// refresh but no tutorial notification.
    /// </summary>
    public async Task CreatQuoteItemDetailsBun(MouseEventArgs args, System.Collections.ObjectModel.ObservableCollection<ModelsCore.QuickEstimateItemSelection> QuoteItemsGridData, ModelsCore.Orders_Items_Cats ordercats)
    {
        showTotalText = "Show Totals";

        if (isAdding)
        {
            return;
        }
        isAdding = true;
        try
        {
            await createQuoteItemB(QuoteItemsGridData, ordercats);


        }
        finally
        {
            isAdding = false;
        }
        if (virtList != null)
        {
            await virtList.RefreshDataAsync();

        }


        StateHasChanged();


    }

    /// <summary>
    /// Recomputes all totals from PageData and every category through _calcTotals and copies six
    /// results into the page fields. Because it is async void and never calls StateHasChanged, the
    /// new values show only on a later render.
    /// </summary>
    public async void calcTotals()
    {
        var data = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = data.fixedTypeText;
        SellingTotal = data.SellingTotal;
        Profit = data.Profit;
        CostTotal = data.CostTotal;
        TaxTotal = data.TaxTotal;
        VarianceTotal = data.VarianceTotal;
    }

    /// <summary>
    /// Button version of calcTotals: it updates the same six fields between SpinnerObj show and
    /// hide, then re-renders so the values appear at once.
    /// </summary>
    public async void calcTotals(MouseEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        var data = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = data.fixedTypeText;
        SellingTotal = data.SellingTotal;
        Profit = data.Profit;
        CostTotal = data.CostTotal;
        TaxTotal = data.TaxTotal;
        VarianceTotal = data.VarianceTotal;
        StateHasChanged();
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Variant using createQuoteItemF. Unlike the other two item add methods, it leaves
    /// showTotalText unchanged.
    /// </summary>
    public async Task CreatQuoteItemDetailsFT(MouseEventArgs args, System.Collections.ObjectModel.ObservableCollection<ModelsCore.QuickEstimateItemSelection> QuoteItemsGridData, ModelsCore.Orders_Items_Cats ordercats)
    {

        if (isAdding)
        {
            return;
        }
        isAdding = true;
        try
        {
            await createQuoteItemF(QuoteItemsGridData, ordercats);


        }
        finally
        {
            isAdding = false;
        }
        if (virtList != null)
        {
            await virtList.RefreshDataAsync();

        }

        StateHasChanged();
    }


    /// <summary>
    /// Opens the large image view for a stock item. canRenderImage is set and rendered first,
    /// through InvokeAsync so the render runs on the component's dispatcher even when called from
    /// outside it. Off iOS and Android the method then waits one second, while on mobile it goes on
    /// at once. Items without a StockID get no fetch, and canRenderImage stays true.
    /// </summary>
    public async void largerImage(ModelsCore.QuickEstimateItemSelection args)
    {

        canRenderImage = true;

        await InvokeAsync(StateHasChanged);
     
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        if (args.StockID.HasValue)
        {
            await httpService.setToken();
            // Preserve lets the deserializer resolve $id and $ref metadata in the response.
            // Case-sensitive matching requires JSON names to match the property casing, and
            // MaxDepth 128 doubles the default limit of 64.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            ModelsCore.Documents? test = await _httpClient.GetFromJsonAsync<ModelsCore.Documents>("/getStockImage?stockID=" + args.StockID.ToString(), options);


            // A null result, such as a JSON null body, skips the download.
            if (test != null)
            {

                await downloadImageLarge(args, test);
            }

        }

    }

    /// <summary>
    /// Saved rows that delItems removed from a category grid; only rows with a TQuoteItemsEditId
    /// are added here.
    /// </summary>
    public List<ModelsCore.QuickEstimateItemSelection> deletedData
    {
        get;
        set;
    } = new List<ModelsCore.QuickEstimateItemSelection>();

    /// <summary>
    /// Bundle child rows that delItems removed from a bundle's Child collection, recorded only when
    /// the bundle row has a TQuoteItemsEditId.
    /// </summary>
    public List<ModelsCore.QuickEstimateItemSelection> deletedBunData
    {
        get;
        set;
    } = new List<ModelsCore.QuickEstimateItemSelection>();


    public async void clickQR(ModelsCore.QuickEstimateItemSelection selectedConts, ObservableCollection<ModelsCore.QuickEstimateItemSelection> QuoteItemsGridData)
    {
    }
    /// <summary>
    /// Removes one row, and the rows tied to it, from a category grid. Stocked bundles and bundle
    /// parents drop their Child rows with the same BundleGroup, and a trace parent drops the grid
    /// rows sharing its TraceGroup. Grid removal happens only when the selected row has a
    /// TQuoteItemsEditId, so a row without one stays in QuoteItemsGridData. The method returns true
    /// on every path that completes.
    /// </summary>
    public async Task<bool> delItems(ModelsCore.QuickEstimateItemSelection selectedConts, System.Collections.ObjectModel.ObservableCollection<ModelsCore.QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
    {
        var done = true;
        // A stocked row that is not a trace parent takes this branch even if it is a BundleParent.
        // The trace and BundleParent branches below only see rows that fail this test.
        if ((selectedConts.StockID.HasValue && selectedConts.TraceParent != true))
        {
            // A bundle is recognized either by stockType 3 or by stockTypeT Bundle.
            if (selectedConts.stockType == 3 || selectedConts.stockTypeT == "Bundle")
            {
                if (selectedConts.Child != null)
                {
                    // Looping over a ToList snapshot lets the loop remove from Child without
                    // breaking its own enumeration.
                    foreach (var quickstock in selectedConts.Child.ToList())
                    {
                        if (quickstock.BundleGroup == selectedConts.BundleGroup)
                        {
                            if (quickstock.BundleParent != true)
                            {

                                if (selectedConts.TQuoteItemsEditId != null)
                                {
                                    deletedBunData.Add(selectedConts.Child.ToList().FirstOrDefault(x => x == quickstock));
                                }
                                // In this branch each matching child is removed from Child whether
                                // or not the bundle has a TQuoteItemsEditId; only the recording in
                                // deletedBunData depends on it.
                                selectedConts.Child.RemoveAt(selectedConts.Child.ToList().FindIndex(x => x == quickstock));


                            }
                        }

                    }

                }

                if (selectedConts.TQuoteItemsEditId != null)
                {
                    // Count > 0 only guards an empty grid. If selectedConts is not in it,
                    // FindIndex yields -1 and RemoveAt throws ArgumentOutOfRangeException.
                    if (QuoteItemsGridData.Count > 0)
                    {
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                    }
                }
               
            }
            else
            {
                if (selectedConts.TQuoteItemsEditId != null)
                {
                    if (QuoteItemsGridData.Count > 0)
                    {
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                    }
                }
            }
        }
        else if (selectedConts.TraceGroup != null && selectedConts.TraceParent == true)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Calls the server with the row's WhBinTraceableItemId before any local rows are
            // removed.
            var test3 = await _httpClient.GetFromJsonAsync<ModelsCore.Warehouse_Bin_TraceableItems>("/GetTraceableByIDDeleteAddAsync?traceID=" + selectedConts.WhBinTraceableItemId, options);

            if (selectedConts.TraceParent== true)
            {
                // Every grid row sharing the parent's TraceGroup, other than a trace parent, is
                // removed before the parent itself.
                foreach (var quickstock in QuoteItemsGridData.ToList())
                {
                    if (quickstock.TraceGroup == selectedConts.TraceGroup)
                    {
                        if (quickstock.TraceParent != true)
                        {

                            if (selectedConts.TQuoteItemsEditId != null)
                            {
                                if (QuoteItemsGridData.Count > 0)
                                {
                                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == quickstock));
                                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == quickstock));
                                }
                            }


                        }
                    }
                }
                if (selectedConts.TQuoteItemsEditId != null)
                {
                    if (QuoteItemsGridData.Count > 0)
                    {
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                    }
                }
                 
            }
            else
            {
                if (selectedConts.TQuoteItemsEditId != null)
                {
                    if (QuoteItemsGridData.Count > 0)
                    {
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                    }
                }
                
            }
        }
        else if (selectedConts.BundleParent == true)
        {

            if (selectedConts.Child != null)
            {
                foreach (var quickstock in selectedConts.Child.ToList())
                {
                    if (quickstock.BundleGroup == selectedConts.BundleGroup)
                    {
                        if (quickstock.BundleParent != true)
                        {

                            if (selectedConts.TQuoteItemsEditId != null)
                            {
                                deletedBunData.Add(selectedConts.Child.ToList().FirstOrDefault(x => x == quickstock));
                                // Unlike the stocked bundle branch, children here leave Child only
                                // when the bundle has a TQuoteItemsEditId.
                                selectedConts.Child.RemoveAt(selectedConts.Child.ToList().FindIndex(x => x == quickstock));

                            }
                        }
                    }

                }
            }
            if (selectedConts.TQuoteItemsEditId != null)
            {
                if (QuoteItemsGridData.Count > 0)
                {
                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                }
            }
            
        }
        else
        {
            if (selectedConts.TQuoteItemsEditId != null)
            {
                if (QuoteItemsGridData.Count > 0)
                {
                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(x => x == selectedConts));
                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(x => x == selectedConts));
                }
            }
            // A traced row that is not a trace parent still triggers the same server call as the
            // trace branch, after its local removal.
            if (selectedConts.TraceGroup != null)
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var test4 = await _httpClient.GetFromJsonAsync<ModelsCore.Warehouse_Bin_TraceableItems>("/GetTraceableByIDDeleteAddAsync?traceID=" + selectedConts.WhBinTraceableItemId, options);
            }
          
        }
        if (!done)
        {
            AlertDialogs.openDialog("Error", "You can't delete a part which is utilized.");
        }

        if (done)
        {
            // When the deleted row was the one being edited, edit mode is cleared along with
            // isEditingItem, so the category add methods no longer return at their guard.
            if (selectedConts.isEdit && isEditingItem)
            {
                isEditingItem = false;
                selectedConts.isEdit = false;
                selectedConts.editState = "Edit";
            }
            // With catdel true, the re-render, reindexing and totals update below are all skipped.
            if (!catdel)
            {
                StateHasChanged();
            }

            if (!catdel)
            {
                if (QuoteItemsGridData != null)
                {
                    // Reindexes the remaining rows after the removal and before totals are
                    // recomputed.
                    await progressIndexes(QuoteItemsGridData);
                }
                // calctotalsdel receives the current totals and the company's tax codes. Its
                // fixedTypeText, SellingTotal, Profit, CostTotal and TaxTotal then replace the
                // page's values, while VarianceTotal keeps its earlier value on this path.
                var data = await _calcTotals.calctotalsdel(catid, selectedConts, PageData, _ordercats, CostTotal, SellingTotal, TaxTotal, company.TaxCodeId, _allTaxCodes.ToList(), company);
                fixedTypeText = data.fixedTypeText;
                SellingTotal = data.SellingTotal;
                Profit = data.Profit;
                CostTotal = data.CostTotal;
                TaxTotal = data.TaxTotal;
                StateHasChanged();
            }


        }
      

        return true;

    }
}
