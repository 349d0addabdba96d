/*
 * Loads an estimate order and recalculates its money figures for a parts page. setDataForPage runs
 * setDataSources, which fetches the order (and the requester's company when the request was won),
 * then units and categories. After that it opens one category and starts the totals calculation.
 * Edits to an item's price or cost recompute that line's percentage figure in place. The
 * order-wide totals are taken from _calcTotals.calctotals and copied into display strings.
 * PageData, curS and _ordercats are shared by most methods, so setDataSources has to run before
 * any totals, save or delete handler.
 */
#nullable disable
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Accelist.FluentValidation.Blazor;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using mibetix.Global;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using mibetix.MelbeVik.Pages.CRM;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Microsoft.JSInterop.Implementation;
using Syncfusion.Blazor.Data;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using System;
using Syncfusion.Blazor.Lists;
using System.Xml.Linq;
using Recurly.Resources;
using Microsoft.Extensions.Primitives;
using Syncfusion.Blazor.RichTextEditor;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Cryptography;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Invoked with true after the expander checkbox changes, with no null check, so the parent
    /// component has to supply it.
    /// </summary>
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// OnPriceOrCostKeyChanged EVENT for TEXT CHANGED
    /// </summary>
    public async void onPriceKey(ChangeEventArgs args, QuickEstimateItemSelection s)
    {
        int multiplier = 100;
        s.Discount = 0;
        // The tax for this single line is computed from the order, the company's tax code and
        // every loaded tax code; only the first tuple item, the amount, is used below.
        Tuple<decimal, bool, int?> calc = await _calcTotals.taxtotalsingle(s, PageData, company.TaxCodeId, _allTaxCodes.ToList(), company);

        s.totalPrice = (s.Quantity * s.Price) + calc.Item1;

        // Flags the line as manually priced, so later processing can tell it apart from a
        // catalogue price.
        s.OverriddenPrice = true;
        if (s.Cost != 0)
        {
            if (s.Cost != null)
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                // With a nonzero cost, Discount is the markup ratio times 100; for example, price
                // 150 and cost 100 give (50 / 100) * 100 = 50.
                s.Discount = Math.Round((s.Price - s.Cost) / s.Cost ?? 0, 28) * 100;
            }
            else
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                if (s.Cost == null)
                {
                    s.Cost = 0;
                }
                // Reached only when Cost is null. Cost then becomes 0 and Discount is the plain
                // difference times 100, so price 12 gives 1200.
                s.Discount = (s.Price - s.Cost) * multiplier;
            }
        }
        else
        {
            if (s.Price == null)
            {
                s.Price = 0;
            }
            if (s.Cost == null)
            {
                s.Cost = 0;
            }
            // With a zero cost a ratio would divide by zero, so the difference times 100 is used
            // instead; price 12 and cost 0 also give 1200.
            s.Discount = (s.Price - s.Cost) * multiplier;
        }
        StateHasChanged();
    }
    /// <summary>
    /// Does the same as the text-changed overload for callers that have no event args, recomputing
    /// tax, line total and Discount.
    /// </summary>
    public async void onPriceKey(QuickEstimateItemSelection s)
    {
        int multiplier = 100;
        s.Discount = 0;
        Tuple<decimal, bool, int?> calc = await _calcTotals.taxtotalsingle(s, PageData, company.TaxCodeId, _allTaxCodes.ToList(), company);

        s.totalPrice = (s.Quantity * s.Price) + calc.Item1;

        s.OverriddenPrice = true;
        if (s.Cost != 0)
        {
            if (s.Cost != null)
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                s.Discount = Math.Round((s.Price - s.Cost) / s.Cost ?? 0, 28) * 100;
            }
            else
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                if (s.Cost == null)
                {
                    s.Cost = 0;
                }
                s.Discount = (s.Price - s.Cost) * multiplier;
            }
        }
        else
        {
            if (s.Price == null)
            {
                s.Price = 0;
            }
            if (s.Cost == null)
            {
                s.Cost = 0;
            }
            s.Discount = (s.Price - s.Cost) * multiplier;
        }
        StateHasChanged();
    }
    /// <summary>
    /// Runs when cost changes. It uses the same Discount rules as onPriceKey but leaves totalPrice
    /// and OverriddenPrice alone, since the selling price has not moved.
    /// </summary>
    public async void onCostKey(QuickEstimateItemSelection s)
    {
        int multiplier = 100;
        s.Discount = 0;
        if (s.Cost != 0)
        {
            if (s.Cost != null)
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                s.Discount = Math.Round((s.Price - s.Cost) / s.Cost ?? 0, 28) * 100;
            }
            else
            {
                if (s.Price == null)
                {
                    s.Price = 0;
                }
                if (s.Cost == null)
                {
                    s.Cost = 0;
                }
                s.Discount = (s.Price - s.Cost) * multiplier;
            }
        }
        else
        {
            if (s.Price == null)
            {
                s.Price = 0;
            }
            if (s.Cost == null)
            {
                s.Cost = 0;
            }
            s.Discount = (s.Price - s.Cost) * multiplier;
        }
        StateHasChanged();
    }
    public async void tackofButton(int? measureUnitType, long? orderItemID, int? measureUnitUnit)
    {
        // Passes an empty string as the last argument and does not await the call, so this handler
        // returns before the take-off action ends.
        tackOffButon(measureUnitType, orderItemID, measureUnitUnit, "");
    }

    public async void pretackofButton(bool args, Orders_Items_Cats cat)
    {
        // Saves the given category before the take-off step; the bool argument from the event is
        // not used.
        await savePartsOrig(false, cat);
    }

    private async Task clearStocksList()
    {
        _stocksTrace = null;

    }

    /// <summary>
    /// Each call builds a new JS interop wrapper, stores it in JSscreen and reads the current
    /// window size through it.
    /// </summary>
    public async Task<BrowserDimension> GetDimensions()
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        WindowDimensions dimensions = await JSscreen.getWindowSize();

        return new BrowserDimension
        {
            Height = dimensions.Height,
            Width = dimensions.Width
        };
    }

    public async void MoreClick(MenuEventArgs args)
    {
    }
    public async void tabSelected()
    {


    }
    public async void tabSelectedReload()
    {
    }



    /// <summary>
    /// Loads everything for the order, then picks which category to open and awaits calLineT for
    /// it. It always returns true.
    /// </summary>
    public async Task<bool> setDataForPage(long selectedInventory)
    {
        await setDataSources(selectedInventory);

        // Requests skip the remembered state and simply open their first category.
        if (curS.isRequest == true)
        {
            if (_ordercats.FirstOrDefault() != null)
            {
                _ordercats.FirstOrDefault().isExpanded = true;
                await calLineT(_ordercats.FirstOrDefault(), _ordercats.FirstOrDefault().isExpanded);
            }
            StateHasChanged();
        }
        else
        {
            // The last expanded category is kept in browser local storage under "currentExpanded".
            // It is used only when its ids are nonzero and belong to this order.
            trackExp trackedItem = await localStorage.GetItemAsync<trackExp>("currentExpanded");

            if (trackedItem != null && trackedItem.catID != 0 && trackedItem.orderID != 0 && PageData.OrderID == trackedItem.orderID && _ordercats.Any(x => x.OrderCatID == trackedItem.catID && x.OrderID == trackedItem.orderID))
            {
                // The saved catID is only used while it still exists in _ordercats. If it was
                // deleted, the first category is opened instead.
                _ordercats.FirstOrDefault(x => x.OrderCatID == trackedItem.catID && x.OrderID == trackedItem.orderID).isExpanded = true;
                await calLineT(_ordercats.FirstOrDefault(x => x.OrderCatID == trackedItem.catID && x.OrderID == trackedItem.orderID), _ordercats.FirstOrDefault(x => x.OrderCatID == trackedItem.catID && x.OrderID == trackedItem.orderID).isExpanded);
            }
            else if (_ordercats.FirstOrDefault() != null)
            {
                _ordercats.FirstOrDefault().isExpanded = true;
                await calLineT(_ordercats.FirstOrDefault(), _ordercats.FirstOrDefault().isExpanded);
            }
        }

        return true;
    }
    public async void canReopenCreate(bool refresht)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        // Copies the isEditing parameter into the working flag each time the parent passes
        // parameters.
        _isEditing = isEditing;
    }


    /// <summary>
    /// These display strings are filled from calctotals results by calcs, calcsback, dischange and
    /// catdischange.
    /// </summary>
    public string SellingTotal { get; set; }
    public string Profit { get; set; }
    public string VarianceTotal { get; set; }
    public string TaxTotal { get; set; }
    public string CostTotal { get; set; }
    public bool showVariance { get; set; }


    /// <summary>
    /// The argument is used as the order id in both fetch URLs. The method returns true once the
    /// load steps are done.
    /// </summary>
    public async Task<bool> setDataSources(long selectedContactsid)
    {
        //Start Load
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }
        // Pending deletions from a previously loaded order are dropped so they cannot be applied
        // to this one.
        deletedBunData.Clear();
        deletedData.Clear();
        await httpService.setToken();

        #region "Load Order"
        // ReferenceHandler.Preserve lets the deserializer resolve the reference metadata in the
        // order graph. Property matching is case-sensitive and nesting can go up to 128 levels.
        Orders order = await _httpClient.GetFromJsonAsync<Orders>("/GetOrderFull?orderID=" + selectedContactsid, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        if (order != null)
        {
            if (order.isRequest == true)
            {
                await httpService.setToken();
                // Request orders are fetched again through a second endpoint, and that result
                // replaces the full order.
                order = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrder?orderID=" + selectedContactsid, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            }
        }



        QLData.Clear();
        QLQuoteData.Clear();
        PageData = order;
        await loadMoreList();
        await countTemplateItemsList();

        // Selects which of the two document modes the page starts in.
        if (PageData.IsProp == true)
        {
            stringChecked = "proposal";
        }
        else
        {
            stringChecked = "quote";
        }

        #endregion



        curS = order;

        #region "Join Company Name if Request"

        if (PageData.wonRequest == true)


        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The requester company id is sent as the PUT body; its Value is read without a check,
            // so a won request is expected to have one.
            var buildCompany = await (await _httpClient.PutAsJsonAsync("/OriginalCompanyCrossDb", curS.RequesterCompanyID.Value, options)).Content.ReadFromJsonAsync<Companies>(options);

            BuilderName = buildCompany.CompanyName;
            BuilderEmail = buildCompany.Email;
            BuilderPhone = buildCompany.WorkPhone;
            BuilderContact = buildCompany.ContactFirstname + " " + buildCompany.ContactSurname;
        }
        #endregion



        // Units and categories have to load before the single-category check below and before
        // totals, since both read _ordercats.
        await setUnits();
        await setOrderCategories();
        await anyHaveJobs();


        // When there is only one category it is opened straight away. A page reached through
        // setDataForPage then runs its own expansion step as well.
        if (_ordercats.Count == 1 && _ordercats.FirstOrDefault() != null)
        {
            _ordercats.FirstOrDefault().isExpanded = true;
            await calLineT(_ordercats.FirstOrDefault(), _ordercats.FirstOrDefault().isExpanded);
        }

        calcusForInvoicingGeneration();//not await so the page can load
                   //End Load
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }
        return true;
    }

    /// <summary>
    /// Both platform branches run calcsback, so the result does not depend on the platform.
    /// </summary>
    public async Task calcusForInvoicingGeneration()
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) // android & ios
        {
            await calcsback();
        }
        else
        {
            await calcsback();
        }
    }

    public async Task calcsback()
    {
        miniCalcRetData vals = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = vals.fixedTypeText;
        SellingTotal = vals.SellingTotal;
        Profit = vals.Profit;
        CostTotal = vals.CostTotal;
        TaxTotal = vals.TaxTotal;
        VarianceTotal = vals.VarianceTotal;

        // The re-render goes through InvokeAsync because this method can still be running after
        // the caller has moved on without awaiting it.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Does the same work as calcsback but re-renders directly, for callers that await it on the
    /// component's own context.
    /// </summary>
    public async Task calcs()
    {
        miniCalcRetData vals = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = vals.fixedTypeText;
        SellingTotal = vals.SellingTotal;
        Profit = vals.Profit;
        CostTotal = vals.CostTotal;
        TaxTotal = vals.TaxTotal;
        VarianceTotal = vals.VarianceTotal;

        StateHasChanged();
    }

    /// <summary>
    /// Runs only when requestsC is above zero. It posts each category to the endpoint in turn and
    /// refreshes the token before each post; the bool reply is read and not kept.
    /// </summary>
    public async Task qrcalc()
    {
        if (requestsC > 0)
        {
            // Iterating over a copy keeps the loop valid if _ordercats changes while a post is
            // awaited.
            foreach (var cat in _ordercats.ToList())
            {

                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await (await _httpClient.PostAsJsonAsync("/checkforJustQRexists", cat, options)).Content.ReadFromJsonAsync<bool>(options);


            }
        }
    }

    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
    }

    public async void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {

    }

    /// <summary>
    /// Cancels pending work tied to source before the template lists are cleared, so that work is
    /// stopped before the lists are cleared and reloaded.
    /// </summary>
    public async void tabChangeTempsReload()
    {
        if (source != null)
        {
            source.Cancel();
        }
        TemplateItems.Clear();
        QLData.Clear();
        QLQuoteData.Clear();
        await countTemplateItemsList();
    }

    public async void closeToolsDialog(bool args)
    {
        showToolDocs = false;
        StateHasChanged();
    }

    /// <summary>
    /// Recomputes totals after an order-level change and then saves every category, because null is
    /// passed in place of a single category.
    /// </summary>
    public async void dischange()
    {
        miniCalcRetData vals = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = vals.fixedTypeText;
        SellingTotal = vals.SellingTotal;
        Profit = vals.Profit;
        CostTotal = vals.CostTotal;
        TaxTotal = vals.TaxTotal;
        VarianceTotal = vals.VarianceTotal;

        // The re-render here is skipped on Android and iOS; the save that follows still runs
        // there.
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            StateHasChanged();
        }

        await savePartsOrig(false, null);
    }

    /// <summary>
    /// Marks the category as changed so a later save can pick it out. It then recomputes the order
    /// totals and clears callfrmouseMArk.
    /// </summary>
    public async void catdischange(Orders_Items_Cats args)
    {
        await SpinnerObj.ShowAsync();
        args.isUpdated = true;

        miniCalcRetData vals = await _calcTotals.calctotals(PageData, _ordercats);
        fixedTypeText = vals.fixedTypeText;
        SellingTotal = vals.SellingTotal;
        Profit = vals.Profit;
        CostTotal = vals.CostTotal;
        TaxTotal = vals.TaxTotal;
        VarianceTotal = vals.VarianceTotal;

        StateHasChanged();
        callfrmouseMArk = false;

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Asks the server for a job's fixed price; the reply may be null.
    /// </summary>
    public async Task<float?> fixedtotal(long ActivityItemID)
    {
        await httpService.setToken();
        return (await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }));
    }

    /// <summary>
    /// Gives the line's cost times quantity. For example, quantity 3 and cost 4 give 12. A line
    /// with a null or zero cost gives 0.
    /// </summary>
    public async Task<decimal> costtotal(QuickEstimateItemSelection q)
    {
        // A line with no stock item and a positive cost uses its own cost right away.
        if (q.StockID == null && q.Cost > 0)
        {
            return (q.Quantity * (q.Cost.Value));
        }

        else if ((await costforcalctotal(q)) != null)
        {
            return (q.Quantity * ((await costforcalctotal(q)).Value));
        }
        else
        {
            return (0);
        }
    }

    /// <summary>
    /// Returns the line's own Cost unchanged; costtotal relies on this value for lines linked to
    /// stock.
    /// </summary>
    public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
    {
        return (q.Cost);
    }

    /// <summary>
    /// Swipe gestures cannot switch tabs; only direct selection does.
    /// </summary>
    public void Select(SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
    }

    /// <summary>
    /// Only the tax codes are loaded here, and the method always returns true.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {

        await setTaxCodes();

        return true;
    }

    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {


        // isVisEx flips on every change, even when the checkbox value is null.
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            // The new value is sent to the parent with this panel's id only when the checkbox
            // gives a definite value.
            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }

    /// <summary>
    /// Runs when the delete confirmation closes. It acts only on a confirmed close and uses the
    /// item set aside in ConfirmDialogsItm.
    /// </summary>
    public async void diagConfirmClosedDelAlert(bool args)
    {
        try
        {
            if (args == true)
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                var cat = _ordercats.FirstOrDefault(x => x.OrderCatID == ConfirmDialogsItm.catid);

                if (virtList != null)
                {
                    await virtList.RefreshDataAsync();
                }

                // Scrolls to the panel first, then deletes the selected items from the stored grid
                // data in the stored category.
                await ScrollToElementId(ConfirmDialogsItm.selectedConts.panelID, cat);
                await delItems(ConfirmDialogsItm.selectedConts, ConfirmDialogsItm.QuoteItemsGridData, ConfirmDialogsItm.catid.Value, ConfirmDialogsItm.catdel.Value);
                StateHasChanged();

                // The stored selection is cleared so a later confirmation cannot act on the same
                // items again.
                ConfirmDialogsItm.selectedConts = null;
                ConfirmDialogsItm.catid = null;
                ConfirmDialogsItm.catdel = null;
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a stored id with no value, only hides the spinner and leaves
            // the stored selection in place.
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }
    }

}
