/*
 * Runs the parts grid of a job's details page. On first render it loads layout, feature flags,
 * profile data, the enterprise flag and the company country, then the action and "more" lists, and
 * only then clears the loading state. calctotals turns the rows in QuoteItemsGridData into tax,
 * selling and cost totals as currency strings. Tax and fixed prices come from the server through
 * taxtotal and fixedtotal, while cost is worked out locally through costtotal and
 * costforcalctotal. The row-creation helpers insert editable rows into QuoteItemsGridData, and
 * most of them are gated by the shared isEditingItem flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.Administration;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Does all of its loading on the first render only, so later re-renders do not repeat the
    /// server calls.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine(@"initcontdetails");
            // If the expander changed before this first render, the selected contact's data is
            // loaded once here and the flag is reset.
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
                await setDataForPage(selContact);
            }


            toolBarForSpare = new()
            {
                "Add","Edit","Delete","Cancel","Update"
            };
            // Each request is preceded by httpService.setToken(), and every call uses
            // ReferenceHandler.Preserve so that $id/$ref metadata in the JSON is resolved back
            // into shared object references.
            await httpService.setToken();
            currentStockCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=8",new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            
            await httpService.setToken();
            aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            
            await httpService.setToken();
            assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            
            await httpService.setToken();
            
            profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            
            await httpService.setToken();
            var data = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise",new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
             _isEnterprise = data;
             await httpService.setToken();
             var data2 = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry",new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
             countryID = data2.CountryID;
             
             // The action and "more" lists load after the flags and country above, in sequence.
             await loadActionList();
             await loadMoreList();
             // notloaded stays true until a 1.5 second pause after the list loads, then the page
             // is re-rendered without the loading state.
             await Task.Delay(1500);
             notloaded = false;
             StateHasChanged();
        }
    }

    /// <summary>
    /// Computes three display strings and always returns true. Tax and the fixed-price decision
    /// come from the server for the whole grid. Selling comes either from the job's fixed price or
    /// from the sum of quantity times price plus tax. Cost is built row by row.
    /// </summary>
    public async Task<bool> calctotals()
    {
        float totaltax = 0;
        bool isFixed = false;
        int? fixedType = null;
        // Item1 is the tax amount, Item2 reports whether fixed pricing applies, and Item3 gives
        // the fixed-price kind.
        var response = await taxtotal(QuoteItemsGridData.ToList());
        if (response.Item2 == true)
        {
            isFixed = true;
            fixedType = response.Item3;
        }
        totaltax = (float)response.Item1;

        if (isFixed)
        {
            // Under fixed pricing the tax is shown as zero, whatever amount the server returned.
            TaxTotal = Convert.ToDecimal(0).ToString("C2", CultureInfo.CurrentCulture);
            if (fixedType == null)
            {
                fixedTypeText = "Fixed price";
            }
            else
            {
                // A fixedType outside 0 to 2 leaves fixedTypeText holding its previous value.
                if (fixedType == 0) {fixedTypeText = "Fixed price applied based on customer - job type";}
                if (fixedType == 1) {fixedTypeText = "Fixed price applied based on job type";}
                if (fixedType == 2) {fixedTypeText = "Fixed price applied based on job";}
            }
        }
        else
        {
            fixedTypeText = "NO - fixed pricing applied";
            TaxTotal = Convert.ToDecimal(totaltax).ToString("C2", CultureInfo.CurrentCulture);
        }

        if (isFixed)
        {
            // When the server returns null, SellingTotal keeps whatever it held before.
            var sellingFixed = await fixedtotal(PageData.ActivityItemID);
            if (sellingFixed != null)
            {
                double sel = Math.Round((double)sellingFixed, 2);
                SellingTotal = sel.ToString("C2", CultureInfo.CurrentCulture);
            }
        } else if (QuoteItemsGridData == null || !QuoteItemsGridData.Any())
         {
             // An empty grid shows a plain "0" rather than a currency-formatted value.
             SellingTotal = "0";
         }
         else
         {
             // Example: rows of 2 × 10 and 1 × 5 give 25; with 2.5 tax the result is 27.5, shown
             // with "C2" (e.g. "$27.50" in en-US).
             var sellingprice = QuoteItemsGridData.Sum(q => q.Quantity * q.Price);
             float sp = (float)sellingprice.Value + totaltax;
             double sel = Math.Round((double)sp, 2);
             SellingTotal = sel.ToString("C2", CultureInfo.CurrentCulture);
         }
        
     
          if (QuoteItemsGridData == null || !QuoteItemsGridData.Any())
         {
             CostTotal = "0";
         }
     
          decimal net = 0;
         // Stock-type 4 rows add their Cost once, not multiplied by quantity. All other rows add
         // costtotal(q), which is evaluated twice per row. Example: a type 4 row with Cost 30 and
         // Quantity 2 adds 30, while a non-stock row with Cost 15 and Quantity 2 adds 30.
         foreach (var q in QuoteItemsGridData.ToList())
         {
             if (q.StockID != null && q.stockType == 4)
             {
                 if (q.Cost != null && q.Cost != 0)
                 {
                     net += q.Cost.Value;
                 }
             }
             else if (await costtotal(q) != 0)
             {
                 net += await costtotal(q);
             }
         }
         
         // Math.Round on a decimal uses banker's rounding by default, so 2.345 becomes 2.34 and
         // 2.355 becomes 2.36.
         var round = Math.Round(net, 2);
         
         CostTotal = round.ToString("C2", CultureInfo.CurrentCulture);
     
         StateHasChanged();
         return true;
    }

    /// <summary>
    /// Posts the job id and the given rows to the tax endpoint. It wraps the reply as (tax as
    /// decimal, fixed-pricing flag, fixed type); both branches differ only in the flag, which
    /// mirrors result.boo.
    /// </summary>
    public async Task<Tuple<decimal,bool,int?>> taxtotal(List<QuickStockSelection> q)
    {
        calcJustPartsActData args = new()
        {
            jobid = PageData.ActivityItemID,
            q = q
        };
        await httpService.setToken();
        var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTax", args,
            new JsonSerializerOptions()
                { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        var result = await response.Content.ReadFromJsonAsync<calcJustPartsActDataRet>(new JsonSerializerOptions()
            { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        if (result.boo)
        {
            return new(Convert.ToDecimal(result.fl), true, result.it);
        }
        else
        {
            return new(Convert.ToDecimal(result.fl), false,result.it);
        }
    }
    
    /// <summary>
    /// Does the same server tax calculation as taxtotal, for one row wrapped in a single-item list.
    /// </summary>
    public async Task<Tuple<decimal,bool,int?>> taxtotalsingle(QuickStockSelection q)
    {
        List<QuickStockSelection> d = new();
        d.Add(q);
        calcJustPartsActData args = new()
        {
            jobid = PageData.ActivityItemID,
            q = d
        };
        await httpService.setToken();
        var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTax", args,
            new JsonSerializerOptions()
                { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        var result = await response.Content.ReadFromJsonAsync<calcJustPartsActDataRet>(new JsonSerializerOptions()
            { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        if (result.boo)
        {
            return new(Convert.ToDecimal(result.fl), true, result.it);
        }
        else
        {
            return new(Convert.ToDecimal(result.fl), false,result.it);
        }
    }
    
    /// <summary>
    /// Returns the job's fixed selling price from the server, or null when the server sends none.
    /// </summary>
    public async Task<float?> fixedtotal(long ActivityItemID)
    {
        await httpService.setToken();
        return await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID.ToString(), new JsonSerializerOptions()
            {PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128});
    }

    /// <summary>
    /// Non-stock rows with a positive Cost use Quantity × Cost, e.g. 3 × 4 = 12. Every other row
    /// uses the unit cost from costforcalctotal times Quantity, and a null unit cost gives 0. A
    /// non-stock row whose Cost is 0 or null also goes through costforcalctotal.
    /// </summary>
    public async Task<decimal> costtotal(QuickStockSelection q)
    {
        if (q.StockID == null && q.Cost is > 0)
        {
            return q.Quantity * q.Cost.Value;
        }
        else
        {
            if (await costforcalctotal(q) != null)
            {
                return q.Quantity * (await costforcalctotal(q)).Value;
            }
            else
            {
                 return 0;
            }
        }
    }
    
    /// <summary>
    /// Resolves the unit cost to count for a row. Items on order count only once the goods are
    /// fully received, and otherwise give 0, including when receipt status is unknown. Items not on
    /// order, or with no order status, return Cost as is, which may be null.
    /// </summary>
    public async Task<decimal?> costforcalctotal(QuickStockSelection q)
    {
        decimal? cost = 0;
        {
                if (q.OnOrder != null)
                {
                    if (q.OnOrder.Value == true)
                    {
                        if (q.GoodsFullyReceived != null)
                        {
                            if (q.GoodsFullyReceived.Value == true)
                            {
                                cost = q.Cost;
                                return cost;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        cost = q.Cost;
                        return cost;
                    }
                }
                else
                {
                    cost = q.Cost;
                    return cost;
                }
        }
    }

    /// <summary>
    /// Cancels tab selections triggered by swiping, so only taps or clicks change tabs.
    /// </summary>
    public void Select(SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
    }
    
    /// <summary>
    /// After setting Cancel on swipes, it still reloads the quote items and re-renders; as async
    /// void, any exceptions are not observed by the caller.
    /// </summary>
    public async void Selected(SelectEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
        
        await setQuoteItems();
        StateHasChanged();
    }

    //Set Dropdowns in Quote Line Items

    public async Task<bool> setDropdownSources()
    {
        // Tax codes are the only source loaded here.
        await setTaxCodes();

        return true;
    }
    
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Forwards true to the parent callback whatever arg is; the parent must supply
    /// fieldUpdatedCasc or the call throws.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }


    //Expander Open/Close

    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        // The local visibility flag is toggled rather than set from args.Checked. The parent is
        // told the new state, along with PanelGUID, only when Checked has a value.
        isVisEx = !isVisEx;
        if (args.Checked != null) expanderChanged.Invoke(args.Checked.Value,PanelGUID);
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }

    public async void detailsInventDialogClosed(long refresh)
    {
        StateHasChanged();
    }

    /// <summary>
    /// True until the first-render loading in OnAfterRenderAsync has finished.
    /// </summary>
    public bool notloaded { get; set; } = true;

    public async void setFocused(bool args)
    {
    }

   public Stock selectedCont { get; set; }
   
    /// <summary>
    /// isOpening blocks a second click while the stock item is being fetched and the dialog opened.
    /// </summary>
    protected async void EditStockClicked(long stockID)
    {
        if (!isOpening)
        {
            isOpening = true;
            await httpService.setToken();
            selectedCont = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + stockID.ToString(),
                new JsonSerializerOptions()
                    { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // The details dialog is rendered first, and outside iOS and Android it waits one
            // second before openDialog is called.
            if (permMethods.Permission.EditSites)
            {
                canRenderDetails = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid()) await Task.Delay(1000);
                await InvDetailsDialog.openDialog(selectedCont.StockID, selectedCont.StockName,selectedCont.StockTypeT,selectedCont.StockType);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit an inventory item.");
            }
            isOpening = false;
        }
    }
    
    /// <summary>
    /// Inserts a traceable row just after index, grouped by newTemp. The temporary edit id is drawn
    /// from 100000 to 299999, since Random.Next excludes its upper bound. It returns null,
    /// inserting nothing, when another row is already being edited.
    /// </summary>
    public async Task<QuickStockSelection> createTraceableItem(long WhBinTraceableItemId,Guid newTemp, int index)
    {
        if (QuoteItemsGridData == null || QuoteItemsGridData.Count == 0)
        {
            QuoteItemsGridData = new ObservableCollection<QuickStockSelection>();
        }

        Random random = new Random();
        
        if (!isEditingItem)
        {
            QuoteItemsGridData.Insert(index+1, new QuickStockSelection()
            {
                isEdit = true,
                editState = "Done",
                WhBinTraceableItemId = WhBinTraceableItemId,
                isPicked = false,
                TraceGroup = newTemp,
                TQuoteItemsEditId = random.Next(100000, 300000),
                Quantity = 1,
            });
            isEditingItem = true;
            StateHasChanged();
            return QuoteItemsGridData[index + 1];
        }

        return null;
    }
    
    /// <summary>
    /// Unlike the other creators, it ignores isEditingItem and leaves the row out of edit mode.
    /// Each bundle member is tied together by the shared BundleGroup.
    /// </summary>
    public async Task<QuickStockSelection> createQuoteItemBundle(long StockID, Guid newTemp, int index)
    {
        if (QuoteItemsGridData == null || QuoteItemsGridData.Count == 0)
        {
            QuoteItemsGridData = new ObservableCollection<QuickStockSelection>();
        }

        Random random = new Random();
        
        QuoteItemsGridData.Insert(index+1, new QuickStockSelection()
        {
            StockID = StockID,
            BundleGroup = newTemp,
            TQuoteItemsEditId = random.Next(100000, 300000),
            Quantity = 1,
        });

        return QuoteItemsGridData[index + 1];
    }

    public async void openBrowse()
    {
    }
    
    /// <summary>
    /// Adds a blank editable row at the top only when no other row is being edited, but re-renders
    /// either way.
    /// </summary>
    public async Task<bool> createQuoteItemD()
    {
        if (QuoteItemsGridData == null || QuoteItemsGridData.Count == 0)
        {
            QuoteItemsGridData = new ObservableCollection<QuickStockSelection>();
        }

        Random random = new Random();
        
        if (!isEditingItem)
        {
            QuoteItemsGridData.Insert(0, new QuickStockSelection()
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = random.Next(100000, 300000),
                Quantity = 1,
            });
            isEditingItem = true;
        }

        StateHasChanged();
        return true;
    }
    
    /// <summary>
    /// Shows the spinner while the top row is created.
    /// </summary>
    public async Task CreatQuoteItemDetails(MouseEventArgs args)
    {
        await SpinnerObj.ShowAsync();
        await createQuoteItemD();
        await SpinnerObj.HideAsync();
    }
    
    /// <summary>
    /// Performs the same top-of-grid insertion as createQuoteItemD, reached through
    /// CreatQuoteItemDetailsFT.
    /// </summary>
    public async Task<bool> createQuoteItemDFT()
    {
        if (QuoteItemsGridData == null || QuoteItemsGridData.Count == 0)
        {
            QuoteItemsGridData = new ObservableCollection<QuickStockSelection>();
        }

        Random random = new Random();
        
        if (!isEditingItem)
        {
            QuoteItemsGridData.Insert(0, new QuickStockSelection()
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = random.Next(100000, 300000),
                Quantity = 1,
            });
            isEditingItem = true;
        }

        StateHasChanged();
        return true;
    }
    
    /// <summary>
    /// A click handler that runs calctotals under the spinner; being async void, its exceptions are
    /// not observed by the caller.
    /// </summary>
    public async void calcTotals(MouseEventArgs args)
    {
        await SpinnerObj.ShowAsync();
        await calctotals();
        await SpinnerObj.HideAsync();
    }
    
    public async Task CreatQuoteItemDetailsFT(MouseEventArgs args)
    {
        await SpinnerObj.ShowAsync();
        await createQuoteItemDFT();
        await SpinnerObj.HideAsync();
    }

    public List<QuickStockSelection> deletedData { get; set; }
}
