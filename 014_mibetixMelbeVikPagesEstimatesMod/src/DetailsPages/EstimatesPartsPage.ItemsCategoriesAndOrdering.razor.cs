/*
 * Manages quote line items grouped in expandable categories on the estimate parts page. It creates
 * plain lines, bundle parents and bundle children, renumbers them through progressIndexes, and
 * moves a line up or down by swapping it with its neighbour. Accordion expand and collapse events
 * pass through several prevent flags and the shared isEditingItem flag, so clicks inside a
 * header's inputs, or an open edit, do not toggle a category. Expanding a category closes the
 * others, stores the open category in local storage and recomputes line totals. It also deletes
 * categories with their items, recalculates page totals, geocodes the site address, and opens the
 * job-creation and quote-request dialogs.
 */
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;
using System.Threading.Tasks;
using Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;
using Microsoft.AspNetCore.Components.Authorization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Net.Http.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Navigations;
using mibetix.EmailTemplatesMethods;
using mibetix.TakeOffs;
using Accelist.FluentValidation.Blazor;
using mibetix.MelbeVik.Pages.EstimatesMods;

public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Adds a child line to the bundle parent s. The child is linked to its parent by BundleGroup,
    /// which is the parent's group Guid passed as newTemp. It is appended after the existing
    /// children, and the whole grid is then renumbered. The two branches differ only in whether
    /// UnitofMeasureID is set. For example, index 3 gives the child indexPosition 4 before
    /// progressIndexes runs.
    /// </summary>
    public async Task<QuickEstimateItemSelection> createQuoteItemBundleFT(Guid newTemp, int index, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats, decimal? quantity = 1, string desc = "", int? uomid = null, decimal? pri = 0, decimal? cst = 0, QuickEstimateItemSelection? s = null)
    {

        // A missing or empty child list is replaced with a fresh collection before the append.
        if (s.Child == null || s.Child.Count == 0)
        {
            s.Child = new ObservableCollection<QuickEstimateItemSelection>();
        }


        // TQuoteItemsEditId values drawn below come from 100000 to 299999, because the upper bound
        // of Random.Next is exclusive.
        Random rnd = new Random();

        QuickEstimateItemSelection? qst;
        if (uomid != null)
        {

            qst = new QuickEstimateItemSelection
            {
                BundleGroup = newTemp,
                isVis = false,
                TQuoteItemsEditId = rnd.Next(100000, 300000),
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
                tempCatID = ordercats.tempIDCat,
                indexPosition = index + 1,
                Price = pri,
                Cost = cst,
                Quantity = quantity.Value,
                UnitofMeasureID = uomid,
                Description = desc
            };
            s.Child.Insert(s.Child.Count, qst);
            hasAdded = true;
            // Renumbering runs after the insert so the new child takes part in the index sequence.
            await progressIndexes(QuoteItemsGridData);
            return qst;
        }

        qst = new QuickEstimateItemSelection
        {
            BundleGroup = newTemp,
            isVis = false,
            TQuoteItemsEditId = rnd.Next(100000, 300000),
            OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
            tempCatID = ordercats.tempIDCat,
            Price = pri,
            Cost = cst,
            indexPosition = index + 1,
            Quantity = quantity.Value,
            Description = desc
        };
        s.Child.Insert(s.Child.Count, qst);

        hasAdded = true;
        await progressIndexes(QuoteItemsGridData);
        return qst;
    }


    /// <summary>
    /// Inserts a blank editable line at the top of the category, then scrolls to it. The row is
    /// added only when no other line is being edited, so at most one new editing row is created per
    /// edit session.
    /// </summary>
    public async Task<bool> createQuoteItemD(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {
        if (QuoteItemsGridData == null)
        {
            QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
        }

        Random rnd = new Random();

        // isEditingItem is set here and not cleared in this method; while it stays true, later
        // calls skip the insert and only renumber and scroll.
        if (isEditingItem == false)
        {
            QuoteItemsGridData.Insert(0, new QuickEstimateItemSelection
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = rnd.Next(100000, 300000),
                Quantity = 1,
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
                Description = "",
                indexPosition = 0,
                tempCatID = ordercats.tempIDCat
            });
            isEditingItem = true;
            hasAdded = true;

        }

        // progressIndexes runs after the insert, replacing the placeholder indexPosition of 0 on
        // the new row.
        await progressIndexes(QuoteItemsGridData);
        if (QuoteItemsGridData.Count == 0)
        {
            return true;
        }
        // An empty list, which can happen when isEditingItem was already true, skips the
        // scroll. A null list is replaced only locally, so the caller's
        // category never receives the new row.
        if (QuoteItemsGridData[0].isEdit == false)
        {
            await ScrollToElementId(QuoteItemsGridData[0].panelID, ordercats);
        }
        else
        {
            await ScrollToElementIdOff(QuoteItemsGridData[0].panelID, ordercats);
        }
        return true;
    }

    /// <summary>
    /// Creates a bundle parent at the top of the category and returns it, so the caller can add
    /// children that share its new BundleGroup Guid. Unlike the plain-line creators, it inserts
    /// even when another line is already being edited.
    /// </summary>
    public async Task<QuickEstimateItemSelection?> createQuoteItemB(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {
        if (QuoteItemsGridData == null)
        {
            QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
        }

        Random rnd = new Random();

        var newbun = new QuickEstimateItemSelection
        {
            Description = "New bundle",
            BundleParent = true,
            BundleGroup = Guid.NewGuid(),
            isEdit = true,
            editState = "Done",
            TQuoteItemsEditId = rnd.Next(100000, 300000),
            Quantity = 1,
            OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
            indexPosition = 0,
            tempCatID = ordercats.tempIDCat,
            Price = 0
        };

        QuoteItemsGridData.Insert(0, newbun);
        isEditingItem = true;
        hasAdded = true;

        // The row just inserted has isEdit true, so this check always selects
        // ScrollToElementIdOff.
        if (QuoteItemsGridData[0].isEdit == false)
        {
            await ScrollToElementId(QuoteItemsGridData[0].panelID, ordercats);
        }
        else
        {
            await ScrollToElementIdOff(QuoteItemsGridData[0].panelID, ordercats);
        }

        await progressIndexes(QuoteItemsGridData);

        StateHasChanged();
        return newbun;
    }

    /// <summary>
    /// Same insert rule as createQuoteItemD, without a description, scroll or category check.
    /// hasAdded is set even when no row was inserted.
    /// </summary>
    public async Task<bool> createQuoteItemF(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {
        if (QuoteItemsGridData == null)
        {
            QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
        }

        Random rnd = new Random();

        if (isEditingItem == false)
        {
            QuoteItemsGridData.Insert(0, new QuickEstimateItemSelection
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = rnd.Next(100000, 300000),
                Quantity = 1,
                Price = 0,
                indexPosition = 0,
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
                tempCatID = ordercats.tempIDCat
            });
            isEditingItem = true;
        }

        await progressIndexes(QuoteItemsGridData);

        hasAdded = true;
        return true;
    }



    /// <summary>
    /// Shows the spinner when it exists and forces a re-render; HCAl2 below does the same without
    /// the re-render.
    /// </summary>
    public async Task<bool> HCAl()
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        StateHasChanged();
        return true;
    }

    public async Task<bool> HCAl2()
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        return true;
    }

    /// <summary>
    /// Toggles one category open or closed, keeping at most one category expanded. isRunningExp
    /// blocks a second click from starting while one is still running. The open category is
    /// persisted under "currentExpanded", or null on collapse, and line totals are recalculated
    /// afterwards.
    /// </summary>
    public async void headclick(Orders_Items_Cats cat)
    {
        if (!isRunningExp)
        {
            isRunningExp = true;
            isExTemp = cat;
            // Every other expanded category is collapsed before the clicked one is toggled, giving
            // accordion behaviour.
            foreach (var x in _ordercats.Where(x => x != cat))
            {
                if (x.isExpanded == true)
                {
                    x.isExpanded = false;
                }
            }
            cat.isExpanded = !cat.isExpanded;
            // Any lines still in edit mode are closed by HC before the category state is saved.
            await HC(cat.isExpanded, cat);

            if (cat.isExpanded == false)
            {
                await this.localStorage.SetItemAsync<trackExp>("currentExpanded", null);
            }
            else
            {
                trackExp trex = new trackExp();
                trex.catID = cat.OrderCatID;
                trex.orderID = PageData.OrderID;
                await this.localStorage.SetItemAsync("currentExpanded", trex);
            }
            // After a 100 ms pause the spinner is hidden, and isRunningExp is released before the
            // totals are recalculated.
            await Task.Delay(100);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            isRunningExp = false;

            await calLineT(cat, cat.isExpanded);


            StateHasChanged();
        }
    }

    /// <summary>
    /// When an edit is open, calls listViewItemEditClickedAS for each line of the category that is
    /// in edit mode. It iterates over a ToList snapshot, so that call can change the collection
    /// without breaking the loop.
    /// </summary>
    public async Task<bool> HC(bool isex, Orders_Items_Cats cats)
    {
        if (isEditingItem == true)
        {
            foreach (var ql in cats.QuoteItemsGridData.ToList())
            {
                if (ql.isEdit == true)
                {
                    await listViewItemEditClickedAS(ql, cats, true, true);
                }
            }
        }
        return true;
    }

    public async void expandd(ExpandedEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    public async void colld(CollapsedEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Hides the spinner only when accClick did not run first; a set wasAccCalled flag suppresses
    /// one hide and is then reset.
    /// </summary>
    public async void expClick(Orders_Items_Cats cat, bool isex)
    {
        if (wasAccCalled == false)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        else
        {
            wasAccCalled = false;
        }

    }

    /// <summary>
    /// Recomputes line totals only for an expanded category. A line with quantity above zero and a
    /// nonzero price goes through quanass, and through discas when it has a nonzero discount. Any
    /// other line gets a total of 0 and overrideRender set: quantity 2 with price 0, or quantity 0
    /// with price 5, both give 0. calcstatus is cleared in every case.
    /// </summary>
    public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex)
    {
        if (isex == true)
        {
            foreach (var qs in cat.QuoteItemsGridData.ToList())
            {
                if (qs.Quantity > 0 && (qs.Price > 0 || qs.Price < 0))
                {
                    await quanass(qs);

                    if (qs.Discount != null && qs.Discount != 0)
                    {
                        await discas(qs);
                    }
                }
                else
                {
                    qs.totalPrice = 0;
                    qs.overrideRender = true;
                }
            }
        }

        calcstatus = false;

        return true;
    }

    /// <summary>
    /// Chooses whether to cancel an expand. The flags are checked in order: preventAcclose, then
    /// preventAccloseName, then preventAccloseMarkup. preventAcclose is consumed by this event,
    /// while the other two stay set until their clear handlers run. An open edit always cancels,
    /// whatever the flags say.
    /// </summary>
    public async void accClick(ExpandEventArgs args)
    {
        wasAccCalled = true;
        if (preventAcclose == true)
        {
            args.Cancel = preventAcclose;
        }
        else if (preventAccloseName == true)
        {
            args.Cancel = preventAccloseName;
        }
        else if (preventAccloseMarkup == true)
        {
            args.Cancel = preventAccloseMarkup;
        }
        else
        {
            args.Cancel = false;
        }

        preventAcclose = false;
        if (isEditingItem == true)
        {
            args.Cancel = true;
        }

    }

    /// <summary>
    /// Applies the same cancel rules as accClick to collapse events, but does not set wasAccCalled.
    /// </summary>
    public async void colClick(CollapseEventArgs args)
    {
        if (preventAcclose == true)
        {
            args.Cancel = preventAcclose;
        }
        else if (preventAccloseName == true)
        {
            args.Cancel = preventAccloseName;
        }
        else if (preventAccloseMarkup == true)
        {
            args.Cancel = preventAccloseMarkup;
        }
        else
        {
            args.Cancel = false;
        }

        preventAcclose = false;
        if (isEditingItem == true)
        {
            args.Cancel = true;
        }

    }

    /// <summary>
    /// A mouse click handled here sets preventAccloseName, so the accordion toggle it would cause
    /// is cancelled; tbclickFc or tbclick2 clears the flag again.
    /// </summary>
    public async void tbclick(MouseEventArgs args)
    {
        preventAccloseName = true;
    }

    public async void tbclickFc(PointerEventArgs args)
    {
        preventAccloseName = false;
    }

    public async void ntbclickF(PointerEventArgs args)
    {
        preventAccloseMarkup = false;
    }

    /// <summary>
    /// Sets preventAccloseMarkup the same way; ntbclickF or tbclick2 clears it.
    /// </summary>
    public async void ntbclick(MouseEventArgs args)
    {
        preventAccloseMarkup = true;
    }

    /// <summary>
    /// Clears all three prevent flags, so the next expand or collapse is allowed unless an edit is
    /// open.
    /// </summary>
    public async void tbclick2(MouseEventArgs args)
    {
        preventAcclose = false;
        preventAccloseMarkup = false;
        preventAccloseName = false;
    }

    /// <summary>
    /// Collects categories removed by delcat.
    /// </summary>
    public List<Orders_Items_Cats>? _delordercats { get; set; } = new List<Orders_Items_Cats>();

    /// <summary>
    /// Deletes a category. The category object itself is recorded in _delordercats, and each of its
    /// lines is removed through delItems with the last argument true. The category is then dropped
    /// from _ordercats and saved, and the page totals are recalculated from the remaining
    /// categories and copied into the page fields.
    /// </summary>
    public async Task<bool> delcat(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {
        Orders_Items_Cats delordercat = new Orders_Items_Cats();
        delordercat = ordercats;
        // The object added is the same category, not a copy.
        _delordercats.Add(delordercat);

        // Lines are taken from the category in _ordercats that has the same OrderCatID, iterated
        // over a snapshot because delItems changes that collection.
        var cat = _ordercats.FirstOrDefault(x => x.OrderCatID == ordercats.OrderCatID);

        foreach (var item in cat.QuoteItemsGridData.ToList())
        {
            await delItems(item, cat.QuoteItemsGridData, cat.OrderCatID, true);
        }

        _ordercats.Remove(ordercats);

        await savePartsOrig(false, ordercats, true);
        var mc = await _calcTotals.calctotals(PageData, _ordercats, false);
        fixedTypeText = mc.fixedTypeText;
        SellingTotal = mc.SellingTotal;
        Profit = mc.Profit;
        CostTotal = mc.CostTotal;
        TaxTotal = mc.TaxTotal;
        VarianceTotal = mc.VarianceTotal;

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Returns the site address coordinates, or null when any step throws.
    /// </summary>
    protected async Task<Tuple<float?, float?>?> GetCustGeocode()
    {
        try
        {
            var bingKey = new GlobalVariable().bingKey;
            var ccode = "US";

            // The company country is fetched only while countryID is still 0; the result is kept
            // in the field for later calls.
            if (countryID == 0)
            {
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

                var options2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                mibetix.shared.ModelsAuthCore.Countries _iCountries = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry", options2, cancellationToken: cancellationToken);
                countryID = _iCountries.CountryID;
            }
            // Country IDs map 1 to AU, 2 to CA, 3 to US and 4 to GB; any other ID keeps the
            // default US.
            if (countryID == 4)
            {
                ccode = "GB";
            }
            if (countryID == 1)
            {
                ccode = "AU";
            }
            if (countryID == 2)
            {
                ccode = "CA";
            }
            if (countryID == 3)
            {
                ccode = "US";
            }

            return await gmm.GetGeocodefromAddress(bingKey, ccode, PageData.OrderFormatedSiteAddressGeo, PageData.ZipCode);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// preventAcclose is set so the accordion toggle raised by this click is cancelled. The parts
    /// are saved, canRenderJobCreate is set and the page is re-rendered before
    /// jobsCreate.openDialog receives the category's lines. On platforms other than Android and iOS
    /// a one-second wait comes before that call.
    /// </summary>
    public async void NewJob(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
    {
        preventAcclose = true;
        await savePartsOrig(false, null, true);

        canRenderJobCreate = true;
        await InvokeAsync(StateHasChanged);
        if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        jobsCreate.openDialog(QuoteItemsGridData.ToList(), PageData.ProjectID, PageData.OrderID, ordercats.Name, PageData.CustomerID, PageData.ContactID);
        StateHasChanged();
        await savePartsOrig(false, null, true);
    }

    /**
      /////////////////////
      /////// Drag-and-drop functionality //////
      /////////////////////*/

    #nullable enable
    public async void startdrag(MouseEventArgs args)
    {
        AllowDrag = true;
    }

    /// <summary>
    /// Exchanges two elements in place and returns the same list; an index outside the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public IList<T> Swap<T>(IList<T> list, int indexA, int indexB)
    {
        var tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
        return list;
    }

    /// <summary>
    /// Moves a line one place up by swapping it with the previous line in a copy of the category
    /// list. For items [A, B, C], moving B gives indexA 1 and indexB 0, so the list becomes [B, A,
    /// C].
    /// </summary>
    public async void startup(MouseEventArgs args, long? catID, long TQuoteItemsEditId)
    {
        await SpinnerObj.ShowAsync();
        AllowDrag = false;
        inhData = new List<QuickEstimateItemSelection>();
        var h = _ordercats.FirstOrDefault(x => x.OrderCatID == catID).QuoteItemsGridData.ToList();
        foreach (var i in h)
        {
            inhData.Add(i);
        }

        int? indexA;
        int? indexB;
        try
        {
            // Moving the first line gives indexB -1, and a missing id gives IndexOf -1 and indexB
            // -2. Both make Swap throw, so the catch hides the spinner and leaves the order
            // unchanged.
            indexA = h.ToList().IndexOf(h.FirstOrDefault(x => x.TQuoteItemsEditId == TQuoteItemsEditId));
            indexB = indexA - 1;
            Swap(inhData, indexA.Value, indexB.Value);
        }
        catch (Exception)
        {
            await SpinnerObj.HideAsync();
            return;
        }

        if (inhData != null)
        {
            var cs = _ordercats.FirstOrDefault(x => x.OrderCatID == catID);
            // The category's collection is replaced with the reordered copy only when it contains
            // a line whose OrderItemID matches the copy's new first line.
            if (cs.QuoteItemsGridData.Count(x => x.OrderItemID == inhData.FirstOrDefault().OrderItemID) > 0)
            {
                cs.QuoteItemsGridData.Clear();
                cs.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(inhData);
            }

            if (indexA != null && indexB != null)
            {
                // Both swapped positions are marked isEdited.
                cs.QuoteItemsGridData[indexA.Value].isEdited = true;
                cs.QuoteItemsGridData[indexB.Value].isEdited = true;
            }
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }
        return;
    }

    /// <summary>
    /// Mirror of startup that swaps with the next line. On the last line indexB equals the count,
    /// so Swap throws and the catch leaves the order unchanged.
    /// </summary>
    public async void startdown(MouseEventArgs args, long? catID, long TQuoteItemsEditId)
    {
        await SpinnerObj.ShowAsync();
        AllowDrag = false;
        inhData = new List<QuickEstimateItemSelection>();
        var h = _ordercats.FirstOrDefault(x => x.OrderCatID == catID).QuoteItemsGridData.ToList();
        foreach (var i in h)
        {
            inhData.Add(i);
        }

        int? indexA;
        int? indexB;
        try
        {
            indexA = h.ToList().IndexOf(h.FirstOrDefault(x => x.TQuoteItemsEditId == TQuoteItemsEditId));
            indexB = indexA + 1;
            Swap(inhData, indexA.Value, indexB.Value);
        }
        catch (Exception)
        {
            await SpinnerObj.HideAsync();
            return;
        }

        if (inhData != null)
        {
            var cs = _ordercats.FirstOrDefault(x => x.OrderCatID == catID);
            if (cs.QuoteItemsGridData.Count(x => x.OrderItemID == inhData.FirstOrDefault().OrderItemID) > 0)
            {
                cs.QuoteItemsGridData.Clear();
                cs.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(inhData);
            }

            if (indexA != null && indexB != null)
            {
                cs.QuoteItemsGridData[indexA.Value].isEdited = true;
                cs.QuoteItemsGridData[indexB.Value].isEdited = true;
            }
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }
        return;
    }


    /**
    //////////////
    //// open Quote request in quote-  ////
    //////////////*/


    private async void qrpopupLinkClicked(long args, Orders_Items_Cats cat)
    {
        await httpService.setToken();
        System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        JobRequests _iRequests = await _httpClient.GetFromJsonAsync<JobRequests>("/GetJobRequestByIdMin?id=" + args.ToString(), options, cancellationToken: cancellationToken);

        await updateQRs(_iRequests, cat);
    }

    /// <summary>
    /// Follows the same render-then-wait sequence as NewJob before estimatesRequestRec.openDialog
    /// receives the page data, the category and a snapshot of its lines.
    /// </summary>
    private async void openQRList(Orders_Items_Cats cat)
    {
        canRenderQuoteReq = true;
        await InvokeAsync(StateHasChanged);
        if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        estimatesRequestRec.openDialog(PageData, cat, cat.QuoteItemsGridData.ToList());
        StateHasChanged();
    }

}
