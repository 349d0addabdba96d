/*
 * Handles the answers from the page's confirmation dialogs and the first-render setup for an
 * estimate's parts categories. Each dialog callback gets the user's choice as a bool. When the
 * choice is confirmed, it changes the shared _ordercats list and each category's
 * QuoteItemsGridData, resets the editing flags (isEditing, isEditingItem, hasAdded), then
 * re-renders with StateHasChanged. Tab-change prompts hand control back to continueToChangeTab
 * with SelectingIndex, while cloning and deleting a category go through savePartsOrig,
 * setQuoteItems, calctotals and delcat, with a spinner shown around the work. OnAfterRenderAsync
 * loads company, status, country, tax-code and enterprise data over HTTP on the first render,
 * calling httpService.setToken before each request. The last methods insert new traceable or
 * bundle-child rows and renumber indexPosition across a category's grid.
 */
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Linq.Expressions;
using System.Timers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.Helpers;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.WebUtilities;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesPartsPage
{
    /// <summary>
    /// When args is true, deletes every row marked isSelected in every category, one awaited
    /// delItems call at a time. Being async void, the caller cannot await it. An exception anywhere
    /// in the body is caught here and ends the method.
    /// </summary>
    public async void diagConfirmClosedDelAlertMulti(bool args)
    {
        try
        {
            if (args == true)
            {
                foreach (var ord in _ordercats)
                {
                    // The selected rows are copied into checkedVals first, so the deletion loop
                    // does not enumerate the same QuoteItemsGridData that is passed to delItems.
                    List<QuickEstimateItemSelection> checkedVals = new List<QuickEstimateItemSelection>();
                    foreach (var item in ord.QuoteItemsGridData.Where(x => x.isSelected == true).ToList())
                    {
                        checkedVals.Add(item);
                    }

                    foreach (var item in checkedVals)
                    {
                       
                            // Rows are deleted in the order they appeared in the grid; with three
                            // selected rows in one category, delItems runs three times for that
                            // category before the next category starts.
                            await delItems(item, ord.QuoteItemsGridData, ord.OrderCatID, false);
                        
                    }
                }


                // Clears the dialog's stored selection and category so the next multi-delete
                // starts with nothing selected.
                ConfirmDialogsItm.selectedConts = null;
                ConfirmDialogsItm.catid = null;
                ConfirmDialogsItm.catdel = null;

                // reqButEn is cleared after all deletions finish.
                reqButEn = false;

                // The virtual list is refreshed only when virtList is not null.
                if (virtList != null)
                {
                    await virtList.RefreshDataAsync();
                }

                StateHasChanged();


            }




        }
        catch (Exception)
        {
            
        }



    }
    /// <summary>
    /// Resolves the save prompt shown before switching tabs. When AIworking is true, the switch is
    /// cancelled through continueToChangeTab(false, -1), whatever args is. Otherwise, args true
    /// leaves without saving: it resets hasAdded, the editing flags and every row's isEdited,
    /// isEdit and editState, then continues. Args false keeps isEdited, resets the other flags,
    /// awaits savePartsOrig and then continues.
    /// </summary>
    public async void diagConfirmSaveClosedCloneAlert(bool args, bool AIworking)
    {
        if (AIworking == true)
        {
            continueToChangeTab(false, -1);
        }
        else
        {
            if (args == true)
            {
                hasAdded = false;
                isEditing = false;
                isEditingItem = false;
                foreach (var j in _ordercats)
                {
                    foreach (var item in j.QuoteItemsGridData)
                    {
                        item.isEdited = false;
                        item.isEdit = false;
                        item.editState = "Edit";
                    }
                }
                // SelectingIndex is nullable; when it is null, the prompt closes without switching
                // tabs.
                if (SelectingIndex != null)
                {
                    continueToChangeTab(true, (int)SelectingIndex);
                }

            }
            else
            {
                isEditing = false;
                isEditingItem = false;
                foreach (var j in _ordercats)
                {
                    foreach (var item in j.QuoteItemsGridData)
                    {
                        item.isEdit = false;
                        item.editState = "Edit";
                    }
                }

                // The save is awaited before continueToChangeTab runs, so the tab switch only
                // starts after savePartsOrig returns.
                await savePartsOrig(false, null, true);
                if (SelectingIndex != null)
                {
                    continueToChangeTab(true, (int)SelectingIndex);
                }

            }
        }

    }
    /// <summary>
    /// Only a true answer does anything: it clears every row's edit state and then continues to
    /// SelectingIndex; a false answer leaves the page unchanged. isEditing and isEditingItem are
    /// set inside the inner loop, so they keep their values when no category has any rows.
    /// </summary>
    public async void diagConfirmSaveEditClosedCloneAlert(bool args)
    {

        if (args == true)
        {

            foreach (var j in _ordercats)
            {
                foreach (var item in j.QuoteItemsGridData)
                {
                    isEditing = false;
                    isEditingItem = false;
                    item.isEdit = false;
                    item.editState = "Edit";
                }
            }
            if (SelectingIndex != null)
            {
                continueToChangeTab(true, (int)SelectingIndex);
            }


        }
    }

    //below is used for adding cats which is called in confirmdialogs.razor
    public async void diagConfirmClosedCatCloneAlert(bool args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {

        // When confirmed, copies the passed category into a new unsaved category named with a "
        // clone" suffix, saves it, reloads its rows and recomputes the totals.
        if (args == true)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // Resets the tracked expansion state in memory and in local storage before the list
            // changes, and sets preventAcclose.
            curex = new int[1];

            await localStorage.SetItemAsync("currentExpanded", (trackExp)null);

            preventAcclose = true;

            // The one-second pause runs only when the platform is neither Android nor iOS, and it
            // comes before the re-render.
            if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
            {
                await Task.Delay(1000);
            }
            StateHasChanged();


            // A category with OrderCatID 0 is one that has not been saved yet. Only one may exist
            // at a time, because the code below finds the clone as the first category with
            // OrderCatID 0.
            var countForeverwork = _ordercats.Count(x => x.OrderCatID == 0);

            if (countForeverwork > 0)
            {
                AlertDialogs.openDialog("Please Save Changes", "Please save changes before cloning another category.");
            }
            else
            {
                // Random.Next excludes its upper bound, so tempIDCat falls between 100000 and
                // 299999.
                Random r = new Random();

                _ordercats.Add(new Orders_Items_Cats()
                {
                    OrderID = PageData.OrderID,
                    Name = ordercats.Name + " clone",
                    tempIDCat = r.Next(100000, 300000),
                    isNew = true
                });



                try
                {

                    // k is the source category, found in _ordercats by the passed category's ID.
                    // If none matches, k is null, the access below throws, and the catch shows
                    // ToastObjE.
                    Orders_Items_Cats k = _ordercats.FirstOrDefault(x => x.OrderCatID == ordercats.OrderCatID);


                    Orders_Items_Cats newcat = _ordercats.FirstOrDefault(x => x.OrderCatID == 0);

                    if (newcat.QuoteItemsGridData == null)
                    {
                        newcat.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
                    }

                    if (k.QuoteItemsGridData == null)
                    {
                        k.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
                    }

                    // Each source row becomes a new object with OrderCatID 0 and a fresh
                    // TQuoteItemsEditId. OriginalPrice is taken from the source's Price, not from
                    // its OriginalPrice. ToList iterates a copy of the source rows.
                    foreach (var item in k.QuoteItemsGridData.ToList())
                    {
                        Random rs = new Random();


                        // New group IDs are made for each source row, so every cloned bundle gets
                        // its own BundleGroup and every traceable parent its own TraceGroup,
                        // separate from the source category.
                        Guid? NewbundleParentID = Guid.NewGuid();
                        Guid? NewTraceID = Guid.NewGuid();


                        // The bundle parent and each of its Child rows are added flat into the
                        // grid, all sharing NewbundleParentID; children are added with isVis false
                        // and BundleParent false.
                        if (item.stockType == 3) //is bundle
                        {

                            //the parent
                            newcat.QuoteItemsGridData.Add(new QuickEstimateItemSelection()
                            {
                                isEdit = false,
                                editState = "Edit",
                                TQuoteItemsEditId = rs.Next(100000, 300000),

                                Quantity = item.Quantity,
                                BinItemID = item.BinItemID,
                                BundleGroup = NewbundleParentID,
                                BundleParent = true,
                                Cost = item.Cost,
                                WastagePercentage = item.WastagePercentage,
                                IsComplete = item.IsComplete,
                                Description = item.Description,
                                OriginalPrice = item.Price,
                                Discount = item.Discount,
                                Price = item.Price,
                                StockID = item.StockID,
                                StockName = item.StockName,
                                stockType = item.stockType,

                                SupplierID = item.SupplierID,
                                TaxCodeID = item.TaxCodeID,
                                TaxCodeValue = item.TaxCodeValue,
                                FormatTaxCodeValueOneLine = item.FormatTaxCodeValueOneLine,

                                UnitofMeasureID = item.UnitofMeasureID,
                                MeasureName = item.MeasureName,
                                tempImage = item.tempImage,
                                OrderCatID = 0
                            });


                            // A bundle with a null Child list clones as the parent row alone.
                            if (item.Child != null)
                            {
                                //its bundle child items
                                foreach (var bunItem in item.Child.ToList())
                                {
                                    newcat.QuoteItemsGridData.Add(new QuickEstimateItemSelection()
                                    {
                                        isEdit = false,
                                        editState = "Edit",
                                        TQuoteItemsEditId = rs.Next(100000, 300000),

                                        Quantity = bunItem.Quantity,
                                        BinItemID = bunItem.BinItemID,
                                        BundleGroup = NewbundleParentID,
                                        isVis = false,
                                        BundleParent = false,
                                        Cost = bunItem.Cost,
                                        WastagePercentage = bunItem.WastagePercentage,
                                        IsComplete = bunItem.IsComplete,
                                        Description = bunItem.Description,
                                        OriginalPrice = bunItem.Price,
                                        Discount = bunItem.Discount,
                                        Price = bunItem.Price,
                                        StockID = bunItem.StockID,
                                        StockName = bunItem.StockName,
                                        stockType = bunItem.stockType,

                                        SupplierID = bunItem.SupplierID,
                                        TaxCodeID = bunItem.TaxCodeID,
                                        TaxCodeValue = bunItem.TaxCodeValue,
                                        FormatTaxCodeValueOneLine = bunItem.FormatTaxCodeValueOneLine,

                                        UnitofMeasureID = bunItem.UnitofMeasureID,
                                        MeasureName = bunItem.MeasureName,
                                        tempImage = bunItem.tempImage,
                                        OrderCatID = 0
                                    });
                                }
                            }
                        }
                        else if (item.stockType == 4) //is traceable parent
                        {

                            // The traceable parent keeps its source TraceParent and TraceBinID but
                            // gets the new TraceGroup.
                            newcat.QuoteItemsGridData.Add(new QuickEstimateItemSelection()
                            {
                                isEdit = false,
                                editState = "Edit",
                                TQuoteItemsEditId = rs.Next(100000, 300000),

                                Quantity = item.Quantity,
                                BinItemID = item.BinItemID,
                                Cost = item.Cost,
                                WastagePercentage = item.WastagePercentage,
                                IsComplete = item.IsComplete,
                                Description = item.Description,
                                OriginalPrice = item.Price,
                                Discount = item.Discount,
                                Price = item.Price,
                                StockID = item.StockID,
                                StockName = item.StockName,
                                stockType = item.stockType,

                                SupplierID = item.SupplierID,
                                TaxCodeID = item.TaxCodeID,
                                TaxCodeValue = item.TaxCodeValue,
                                FormatTaxCodeValueOneLine = item.FormatTaxCodeValueOneLine,
                                TraceBinID = item.TraceBinID,

                                TraceGroup = NewTraceID,
                                TraceParent = item.TraceParent,

                                UnitofMeasureID = item.UnitofMeasureID,
                                MeasureName = item.MeasureName,
                                tempImage = item.tempImage,
                                OrderCatID = 0

                            });
                        }
                        else //is normal, trace child doesnt exist here
                        {
                            // Rows of any other stockType are copied only when TraceGroup is null,
                            // so rows that carry a TraceGroup are left out of the clone.
                            // BundleGroup and BundleParent are copied unchanged here.
                            if (item.TraceGroup == null)
                            {
                                newcat.QuoteItemsGridData.Add(new QuickEstimateItemSelection()
                                {
                                    isEdit = false,
                                    editState = "Edit",
                                    TQuoteItemsEditId = rs.Next(100000, 300000),

                                    Quantity = item.Quantity,
                                    BinItemID = item.BinItemID,
                                    BundleGroup = item.BundleGroup,
                                    BundleParent = item.BundleParent,
                                    Cost = item.Cost,
                                    IsComplete = item.IsComplete,
                                    OriginalPrice = item.Price,
                                    Description = item.Description,
                                    Discount = item.Discount,
                                    Price = item.Price,
                                    StockID = item.StockID,
                                    WastagePercentage = item.WastagePercentage,
                                    StockName = item.StockName,
                                    stockType = item.stockType,

                                    SupplierID = item.SupplierID,
                                    TaxCodeID = item.TaxCodeID,
                                    TaxCodeValue = item.TaxCodeValue,
                                    FormatTaxCodeValueOneLine = item.FormatTaxCodeValueOneLine,
                                    TraceBinID = item.TraceBinID,
                                    TraceParent = item.TraceParent,

                                    UnitofMeasureID = item.UnitofMeasureID,
                                    MeasureName = item.MeasureName,
                                    tempImage = item.tempImage,
                                    OrderCatID = 0
                                });
                            }
                        }

                    }

                    // The clone is saved with savePartsOrig. setQuoteItems then reloads its rows
                    // by newcat.OrderCatID, and calctotals recomputes the totals across all
                    // categories.
                    await savePartsOrig(false, newcat, true);



                    await setQuoteItems(newcat.OrderCatID, newcat);
                    // The totals object's fields are copied one by one into the page's total
                    // fields.
                    miniCalcRetData ImCa = await _calcTotals.calctotals(PageData, _ordercats, false);

                    fixedTypeText = ImCa.fixedTypeText;
                    SellingTotal = ImCa.SellingTotal;
                    CostTotal = ImCa.CostTotal;
                    TaxTotal = ImCa.TaxTotal;
                    VarianceTotal = ImCa.VarianceTotal;
                    // catDROPD is refreshed only when it is not null, so the category dropdown
                    // picks up the new category.
                    if (catDROPD != null)
                    {
                        await catDROPD.RefreshDataAsync();
                    }
                    StateHasChanged();
                }
                catch (Exception ex)
                {

                    // Any failure while copying, saving or totalling shows the error toast; the
                    // spinner is still hidden below.
                    await ToastObjE.ShowAsync();
                }

            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            // Runs whether the clone was made, the unsaved-category alert was shown, or an error
            // occurred, so the clone dialog stops rendering in every confirmed case.
            canRenderCloneCat = false;
            StateHasChanged();

        }
    }

    /// <summary>
    /// Ignores args; it clears canshowSub and re-renders.
    /// </summary>
    private async void wrapClose(bool args)
    {
        canshowSub = false;
        StateHasChanged();

    }


    //below is used for deleting cats which is called in confirmdialogs.razor
    public async void diagConfirmCloseCatDelAlert(bool args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {

        // When confirmed, resets the expansion state and selectedCat, deletes the category through
        // delcat and refreshes catDROPD. The spinner is hidden in the catch and again afterwards,
        // and canRenderdelcat is cleared whether or not delcat threw.
        if (args == true)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


            curex = new
            int
            [1];
            await localStorage.SetItemAsync("currentExpanded", (trackExp)null);
            preventAcclose = true;

            // selectedCat is cleared before deletion so it does not refer to the category being
            // removed.
            selectedCat = null;
            try
            {

                await delcat(QuoteItemsGridData, ordercats);

                
                if (catDROPD != null)
                {
                    await catDROPD.RefreshDataAsync();
                }


            }
            catch (Exception ex)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

            canRenderdelcat = false;
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
    }
    /// <summary>
    /// When confirmed, posts PageData.OrderID to /deleteCatsandItems and then reloads the
    /// categories with setOrderCategories. If the request or reading the body fails, the catch only
    /// hides the spinner, and canRendercConfirmCat stays set.
    /// </summary>
    public async void diagConfirmClosedCloneAlert(bool args)
    {


        try
        {
            if (args == true)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                await httpService.setToken();

                // ReferenceHandler.Preserve and MaxDepth 128 are used for both the request and the
                // response, as in the other calls here; 128 is above System.Text.Json's default
                // depth of 64.
                var responseMessage = await _httpClient.PostAsJsonAsync($"/deleteCatsandItems", PageData.OrderID, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                bool testreturn = await responseMessage.Content.ReadFromJsonAsync<bool>(options: new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                await setOrderCategories();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                canRendercConfirmCat = false;
                StateHasChanged();
            }
        }
        catch (Exception ex)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();

            }
        }
    }
    /// <summary>
    /// Both detail-dialog close callbacks ignore their argument and only re-render.
    /// </summary>
    public async void detailsDialogClosed(bool refresh)
    {
        StateHasChanged();
    }

    public async void detailsInventDialogClosed(long refresh)
    {
        StateHasChanged();


    }

    public async void terstscroll()
    {
    }

    /// <summary>
    /// Set to false only after the expander-triggered load in OnAfterRenderAsync finishes.
    /// </summary>
    public bool notloaded { get; set; }
    /// <summary>
    /// All setup runs on the first render only. The requests run one after another, and an
    /// exception from any request before the final try block leaves the method, skipping the rest
    /// of the setup.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            // The DotNetObjectReference lets JavaScript call back into this component instance.
            ObjectReference = DotNetObjectReference.Create(this);
            JSscreen = new(JsRuntime);


            if (localStorage != null)
            {
                proAdvice = await localStorage.GetItemAsync<bool?>("proAdvice");
            }

            
            isVisEx = (isVisExp);

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            // The window size is read through JS interop before any data is loaded.
            var c = await JSscreen.getWindowSize();
            windowHeight = c.Height;
            windowWidth = c.Width;
            _ordercats.Clear();
            // nfi2 formats percentages with two decimals, for example 0.125 as 12.50 with the
            // percent sign placed by nfi2's pattern.
            nfi2.PercentDecimalDigits = 2;

            await httpService.setToken();

            company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });


            // Guide popups are loaded only when countests is below 1. Both lists are fetched
            // through gm, and the second result is stored in gm2.guidesLocal.
            if (countests < 1)
            {
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogMaterialLists");


                gm2.guidesLocal.Clear();
                gm2.guides.Clear();
                gm2.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogMaterialEdit");
            }

            // These are raw string literals. Each value is the single word between the quote
            // lines, because a multi-line raw literal drops its delimiter lines and the common
            // indentation.
            toolBarForSpare = new List<string>()
                {
                    """
                    Add
                    """,
                    """
                    Edit
                    """,
                    """
                    Delete
                    """,
                    """
                    Cancel
                    """,
                    """
                    Update
                    """
                };


            await httpService.setToken();
            var allstatusesautomat = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
  
            // Only the AI, asset and job statuses are kept from the status response.
            aistatus = allstatusesautomat.GetAIStatus;
            assstatus = allstatusesautomat.GetAssetsStatus;
            jobstatus = allstatusesautomat.GetJobsStatus;

            await httpService.setToken();
            countryID = (await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            })).CountryID;


            // Tax codes are loaded once here into _allTaxCodes. When countryID is 3 they are not
            // requested, and _allTaxCodes keeps its previous value.
            if (countryID != 3)
            {



                //get all the tax code so we don't have to do it every time we add a new cat.
                await httpService.setToken();
                List<MiniTaxCodesCalc>? _a = await _httpClient.GetFromJsonAsync<List<MiniTaxCodesCalc>>("/GetTaxCodesMiniCalc", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                _allTaxCodes = new(_a);
            }
            await httpService.setToken();
            bool _c =
            await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            _isEnterprise = _c;


            // The action and invoicing lists load before any page data.
            await loadActionList();
            await loadInvoicingList();

            // Page data loads only when ExpanderChangedd is set. The flag is cleared first so the
            // load runs once; after a 100 ms pause, notloaded becomes false and the page
            // re-renders.
            if (ExpanderChangedd == true)
            {
                ExpanderChangedd = false;
                await setDataForPage(selContact);
                StateHasChanged();

                canshowGuide = true;
                canshowGuideTO = true;

                await Task.Delay(100);
                notloaded = false;
                StateHasChanged();
            }

            // Only on Android or iOS is the user name passed to
            // IFireBaseService.callOpenPartsEstimate, resolved from a scope that is disposed
            // straight after. Errors in this block are caught here and do not leave the method.
            try
            {
                await httpService.setToken();
                // A CancellationToken created with new can never be cancelled.
                CancellationToken cancellationToken = new CancellationToken();
                string userName = await _httpClient.GetStringAsync($"/GetUserNameAsync", cancellationToken);
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {

                    using (var scope = ServiceProvider.CreateScope())
                    {
                        scope.ServiceProvider.GetService<IFireBaseService>()!.callOpenPartsEstimate(userName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public async Task triggerGuiddeAfterLoad()
    {
         StateHasChanged();
    }
    /// <summary>
    /// Maps PageData.IsProp to stringChecked: true gives "proposal" and false gives "quote".
    /// </summary>
    public async void tabChangeOpen()
    {
        if (PageData.IsProp == true)
        {
            stringChecked = "proposal";
        }
        if (PageData.IsProp == false)
        {
            stringChecked = "quote";
        }

    }
    public async void tabChangeClose()
    {
    }
    /// <summary>
    /// Sets the quote or proposal choice on PageData and re-renders; nothing is saved here.
    /// </summary>
    public async Task quotePropChange(bool args)
    {
        PageData.IsProp = args;

        StateHasChanged();
    }
    /// <summary>
    /// Reloads the full page data for selContact rather than only re-rendering.
    /// </summary>
    public async Task forceRerender()
    {
        await setDataForPage(selContact);
    }
    public void accocre()
    {
    }
    public void accocre2()
    {
    }
    public void setFocused(bool args)
    {
    }
    /// <summary>
    /// Creates a new JS helper on each call and passes args to scrollTop unchanged.
    /// </summary>
    public async void scrollOpen(string args)
    {
        JSscreen = new(JsRuntime);
        await JSscreen.scrollTop(args);
    }

    /// <summary>
    /// Holds the last stock item loaded by EditStockClicked; it starts as an empty Stock.
    /// </summary>
    public Stock selectedCont { get; set; } = new();
    /// <summary>
    /// isOpening makes a second click do nothing while a load is in progress, and it is reset at
    /// the end even after an error. Loads the stock item, then, only with the EditSites permission,
    /// loads layouts and opens InvDetailsDialog; without the permission it shows an alert.
    /// </summary>
    protected async void EditStockClicked(long stockID)
    {
        if (isOpening == false)
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            try
            {
                isOpening = true;

                await httpService.setToken();
                selectedCont = await _httpClient.GetFromJsonAsync<Stock>($@"/GetStockByIDAsync?stockID=" + stockID.ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                if (permMethods.Permission.EditSites == true)
                {


                    await httpService.setToken();
                    currentStockCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=8", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    canRenderDetails = true;
                    await InvokeAsync(StateHasChanged);
                    // The one-second delay before opening the dialog runs only when the platform
                    // is neither Android nor iOS.
                    if (OperatingSystem.IsAndroid() == false)
                    {

                        if (OperatingSystem.IsIOS() == false)
                        {
                            await Task.Delay(1000);
                        }
                    }
                    await InvDetailsDialog.openDialog(selectedCont.StockID, selectedCont.StockName, selectedCont.StockTypeT, selectedCont.StockType);


                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an inventory item.");

                }
            }
            catch (Exception ex)
            {
                // On error the spinner is hidden here and again below, and isOpening is still
                // reset afterwards.
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// Renumbers indexPosition from 0 in collection order; for example, rows A, new, B become 0, 1
    /// and 2. It always returns true and awaits nothing.
    /// </summary>
    public async Task<bool> progressIndexes(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
    {
        int count = 0;
        foreach (var item in QuoteItemsGridData)
        {
            item.indexPosition = count;
            count++;
        }

        return true;
    }
    /// <summary>
    /// Inserts a new editable traceable row directly below position index and returns it. When
    /// isEditingItem is already true, it returns null and changes nothing. Setting isEditingItem
    /// blocks later inserts until something clears it, such as the save prompts above.
    /// </summary>
    public async Task<QuickEstimateItemSelection> createTraceableItem(long WhBinTraceableItemId, Guid newTemp, int index, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {

        // A null list is replaced by a new local one, so the inserted item is not seen by the
        // caller in that case.
        if (QuoteItemsGridData == null)
        {
            QuoteItemsGridData = new();
        }

        Random rs = new Random();
        if (isEditingItem == false)
        {
            // The OrderCatID ternary always yields ordercats.OrderCatID. tempCatID ties the row to
            // a category that is still unsaved, whose ID is 0.
            QuickEstimateItemSelection qst = new QuickEstimateItemSelection()
            {
                isEdit = true,
                editState = "Done",
                WhBinTraceableItemId = WhBinTraceableItemId,
                isPicked = false,
                TraceGroup = newTemp,
                TQuoteItemsEditId = rs.Next(100000, 300000),
                OrderCatID = ordercats.OrderCatID == 0 ? 0 : ordercats.OrderCatID,

                tempCatID = ordercats.tempIDCat,

                indexPosition = (index + 1),
                Quantity = 1,
            };

            // With index 2, the row goes in at position 3 and later rows shift down one place.
            // index + 1 may equal Count, which appends, but Insert throws if it is larger.
            QuoteItemsGridData.Insert((index + 1), qst);
            hasAdded = true;
            isEditingItem = true;
            // The re-render happens before renumbering; progressIndexes then rewrites
            // indexPosition for every row so the values match positions again.
            StateHasChanged();
            await progressIndexes(QuoteItemsGridData);

            return qst;
        }
        return null;
    }

    /// <summary>
    /// Appends a hidden bundle child for StockID to s.Child, grouped by newTemp, and returns it. s
    /// must not be null, since s.Child is read first, and quantity.Value throws if quantity is
    /// passed as null. Unlike createTraceableItem, it does not check isEditingItem.
    /// </summary>
    public async Task<QuickEstimateItemSelection> createQuoteItemBundle(long StockID, Guid newTemp, int index, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData,
        Orders_Items_Cats ordercats, decimal? quantity = 1, QuickEstimateItemSelection? s = null)
    {


        // A null or empty Child list is replaced with a new empty list before the insert.
        if (s.Child == null || s.Child.Count == 0)
        {
            s.Child = new();
        }

        Random rs = new Random();

        // indexPosition is index + 1, but the row goes into s.Child, and progressIndexes renumbers
        // only QuoteItemsGridData, so this child keeps the value index + 1.
        QuickEstimateItemSelection qst = new QuickEstimateItemSelection()
        {
            StockID = StockID,
            BundleGroup = newTemp,
            isVis = false,
            TQuoteItemsEditId = rs.Next(100000, 300000),
            OrderCatID = ordercats.OrderCatID == 0 ? 0 : ordercats.OrderCatID,

            tempCatID = ordercats.tempIDCat,

            indexPosition = (index + 1),
            Quantity = quantity.Value,
        };

        // Inserting at Count appends, so children stay in the order they were added.
        s.Child.Insert((s.Child.Count), qst);
        hasAdded = true;

        await progressIndexes(QuoteItemsGridData);
        return qst;
    }
}
