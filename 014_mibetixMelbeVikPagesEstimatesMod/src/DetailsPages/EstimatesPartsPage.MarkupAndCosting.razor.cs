/*
 * Bulk-prices the quote's item categories on this estimates parts page, through two flows that end
 * the same way. GenerateMarkupAll posts each item's description and unit to a markup endpoint and
 * sets the price from cost plus the returned percentage. For country IDs 1 and 4 it also takes the
 * included tax out of the cost, then recomputes line and page totals and saves through
 * estimatesDesignPage. The costing flow runs in order: GeneratePricingAllClick opens a
 * confirmation and stores the categories, diagConfirmClosedCostAlert hands them to
 * GeneratePricingAll, and calcCostClosed copies the chosen results onto items and saves the same
 * way. Both flows share cancelAILoad, the markdis/costdis flags, the aICalcDialog progress dialog
 * and, on iOS and Android, a foreground service obtained from a fresh DI scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.EstimatesMods
{
    namespace EstimatesPages.DetailsPages
    {
        public partial class EstimatesPartsPage : ComponentBase
        {
            /// <summary>
            /// Being async void, this click handler can't be awaited, so it resets its own dialog
            /// and flags in the outer catch. Nothing happens when _ordercats is null.
            /// </summary>
            public async void GenerateMarkupAll(MouseEventArgs args)
            {
                // percentBase is the 100 that turns TaxCodeValue percentages into fractions in the
                // tax step below.
                int percentBase = 100;
                if (_ordercats != null)
                {
                    try
                    {
                        try
                        {
                            // On mobile the markup foreground service is started before the long
                            // run of requests. If GetService finds no registration it returns
                            // null, and the resulting exception is swallowed here with any other,
                            // so the markup still runs.
                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                            {
                                using var scope = ServiceProvider.CreateScope();
                                var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                                contextAccessor.StartMarkForegroundServiceCompat();
                            }
                        }
                        catch (Exception ex)
                        {
                            var errr = ex.Message;
                        }
                        // The flags are rendered and the page pauses for a second before
                        // aICalcDialog opens.
                        markdis = true;
                        markint = 0;
                        StateHasChanged();
                        aicalsvisible = true;
                        StateHasChanged();
                        await Task.Delay(1000);
                        // The progress maximum is the category count, not the item count: with 3
                        // categories, markint goes 0, 1, 2, 3.
                        aICalcDialog.openDialog("Discovering Markup", "AI Markup Progress", _ordercats.Count());
                        aICalcDialog.setProgVal(markint);

                        foreach (Orders_Items_Cats ordCat in _ordercats)
                        {
                            aiLab = "AI Markup - " + ordCat.Name;

                            // Cancellation is polled, not signalled. cancelAILoad is read before
                            // each category and each item, so a cancel takes effect before the
                            // next request, never during one. It is reset to false so the next run
                            // starts clean.
                            if (cancelAILoad == true)
                            {
                                cancelAILoad = false;
                                aICalcDialog.closeDialog();
                                costdis = false;
                                markdis = false;
                                StateHasChanged();
                                return;
                            }
                            StateHasChanged();

                            foreach (var itemQ in ordCat.QuoteItemsGridData)
                            {
                                if (cancelAILoad == true)
                                {
                                    cancelAILoad = false;
                                    aICalcDialog.closeDialog();
                                    costdis = false;
                                    markdis = false;
                                    StateHasChanged();
                                    return;
                                }
                                // Only the description and unit are sent. The cost stays on the
                                // page and the markup comes back as a percentage.
                                aiMatMarkup markupRequest = new aiMatMarkup()
                                    {
                                        matName = itemQ.Description,
                                        units = itemQ.UnitofMeasureID,
                                    };

                                // The token is set again before every item's request, not once per
                                // run.
                                await httpService.setToken();

                                // The same options write the request and read the reply, so
                                // property names must match case exactly, and Preserve reference
                                // metadata applies both ways.
                                JsonSerializerOptions optionsm = new JsonSerializerOptions()
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    };

                                // The status code is not checked. A reply body that is not valid
                                // JSON makes ReadFromJsonAsync throw into the outer catch, which
                                // ends the whole run.
                                var markupResponse = await _httpClient.PostAsJsonAsync("/GetAISuggestedMarkupPara2",
                                    markupRequest, optionsm);

                                aiMatMarkupRet coordsm =
                                    await markupResponse.Content.ReadFromJsonAsync<aiMatMarkupRet>(optionsm);

                                // Price = cost × (1 + markup/100). For cost 50 and markup 20,
                                // mult1 is 0.2 and the price is 60. Discount then holds the markup
                                // percentage, 20. A null, zero or negative markup, or a null cost,
                                // leaves price and discount as they were.
                                if (coordsm != null)
                                {
                                    if (coordsm.markup != null && itemQ.Cost != null)
                                    {
                                        if (coordsm.markup > 0 && itemQ.Cost != null)
                                        {
                                            decimal mult1 = ((decimal) coordsm.markup / 100);
                                            // Price is taken from the cost before the tax step
                                            // below lowers it, so for country 1 or 4 the markup
                                            // applies to the tax-inclusive cost.
                                            itemQ.Price = (itemQ.Cost * mult1) + itemQ.Cost;
                                            itemQ.Discount = coordsm.markup;
                                        }
                                    }
                                }

                                // For country ID 1 the item is given tax code 1 and taxChanged is
                                // awaited with it. The tax share inside the cost is then removed,
                                // using TaxCodeValue as a percentage.
                                if (countryID == 1)
                                {
                                    itemQ.TaxCodeID = 1;
                                    if (itemQ.TaxCodeID != null)
                                    {
                                        await taxChanged(itemQ.TaxCodeID, itemQ);
                                    }

                                    // Worked through for cost 110 and rate 10: t1 = 11000, t2 =
                                    // 110, t1v = 100 (the net cost), t2v = 0.1, t3v = 10, and the
                                    // cost becomes 100.
                                    decimal? t1 = (itemQ.Cost * percentBase);
                                    decimal? t2 = (percentBase + itemQ.TaxCodeValue);
                                    decimal? t1v = (t1 / t2);
                                    decimal? t2v = (itemQ.TaxCodeValue / percentBase);
                                    decimal? t3v = t1v * t2v;
                                    // A null Cost or TaxCodeValue makes t3v null, and
                                    // Convert.ToDecimal(object) turns null into 0. The cost is
                                    // then left unchanged, or stays null.
                                    itemQ.Cost = itemQ.Cost - Convert.ToDecimal(t3v);
                                }

                                // Country ID 4 repeats the country 1 steps line for line, so a
                                // change to one block must be made to the other to keep them
                                // alike.
                                if (countryID == 4)
                                {
                                    itemQ.TaxCodeID = 1;
                                    if (itemQ.TaxCodeID != null)
                                    {
                                        await taxChanged(itemQ.TaxCodeID, itemQ);
                                    }

                                    decimal? t1 = (itemQ.Cost * percentBase);
                                    decimal? t2 = (percentBase + itemQ.TaxCodeValue);
                                    decimal? t1v = (t1 / t2);
                                    decimal? t2v = (itemQ.TaxCodeValue / percentBase);
                                    decimal? t3v = t1v * t2v;
                                    // Takes out the tax included in the cost: cost 120 at rate 20
                                    // gives 120 − 20 = 100.
                                    itemQ.Cost = itemQ.Cost - Convert.ToDecimal(t3v);
                                }

                                // isEdited is set on every visited item, whether or not a markup
                                // came back.
                                itemQ.isEdited = true;
                            }

                            StateHasChanged();

                            // Each category is flagged and its line totals recalculated once,
                            // after all its items change. Progress then advances by one.
                            ordCat.isUpdated = true;
                            await calLineT(ordCat, true);

                            markint++;
                            aICalcDialog.setProgVal(markint);
                        }

                        // Once every category is done, page totals are recomputed over the whole
                        // _ordercats, and each returned figure is copied into its page field.
                        aiLab = "AI - Thinking, please wait...";

                        miniCalcRetData calTotals = await _calcTotals.calctotals(PageData, _ordercats, false);
                        fixedTypeText = calTotals.fixedTypeText;
                        SellingTotal = calTotals.SellingTotal;

                        Profit = calTotals.Profit;

                        CostTotal = calTotals.CostTotal;

                        TaxTotal = calTotals.TaxTotal;

                        VarianceTotal = calTotals.VarianceTotal;
                        // guideNot2 is optional. When present, its wait flag is updated and it is
                        // opened with false.
                        if (guideNot2 != null)
                        {
                            await guideNot2.updateWaitFlag();
                            await guideNot2.triggerOpen(false);
                        }


                        StateHasChanged();
                        // After a one-second pause markdis is cleared and the dialog closed. This
                        // happens before the save, so the save runs after the dialog has gone.
                        await Task.Delay(1000);
                        markdis = false;
                        cancelAILoad = false;
                        StateHasChanged();
                        aICalcDialog.closeDialog();

                        // loadQuote is false while savePartsOrig and reFresh run and is set back
                        // to true only after both. An exception in either skips that reset and
                        // goes to the outer catch.
                        if (estimatesDesignPage != null)
                        {
                            estimatesDesignPage.loadQuote = false;

                            if (estimatesDesignPage.SpinnerObj2 != null)
                            {
                                await estimatesDesignPage.SpinnerObj2.ShowAsync();
                            }

                            await savePartsOrig(false, null, true);
                            await estimatesDesignPage.reFresh();
                            estimatesDesignPage.loadQuote = true;

                            if (estimatesDesignPage.SpinnerObj2 != null)
                            {
                                await estimatesDesignPage.SpinnerObj2.HideAsync();
                            }
                        }

                        try
                        {
                            // The markup service is stopped here, in the catch and again in
                            // finally. Each call sits in its own try, so a failed stop never stops
                            // the others.
                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                            {
                                using var scope = ServiceProvider.CreateScope();
                                var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                                contextAccessor.StopMarkForegroundServiceCompat();
                            }
                        }
                        catch (Exception ex)
                        {
                            var errr = ex.Message;
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                            {
                                using var scope = ServiceProvider.CreateScope();
                                var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                                contextAccessor.StopMarkForegroundServiceCompat();
                            }
                        }
                        catch (Exception ex2)
                        {
                            var errr = ex2.Message;
                        }
                        // On any failure the dialog is closed and the flags cleared, but the
                        // totals and save steps are skipped. Items already repriced keep their new
                        // values on the page without savePartsOrig being called in this run.
                        cancelAILoad = false;
                        aICalcDialog.closeDialog();
                        markdis = false;
                    }
                    finally
                    {
                        // A cancelled run returns from the loop above, so the service is stopped
                        // here on every path.
                        try
                        {
                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                            {
                                using var scope = ServiceProvider.CreateScope();
                                var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                                contextAccessor.StopMarkForegroundServiceCompat();
                            }
                        }
                        catch (Exception ex3)
                        {
                            var errr = ex3.Message;
                        }
                    }
                }
            }

            /// <summary>
            /// Only opens the confirmation and remembers the categories. Costing starts in
            /// diagConfirmClosedCostAlert once the user answers. The message shows £ for country ID
            /// 4 and $ for every other country.
            /// </summary>
            public async void GeneratePricingAllClick(MouseEventArgs args, List<Orders_Items_Cats> _ordCats = null, bool fromSel = false)
            {
                if (countryID == 4)
                {
                    ConfirmDialogsCost.openDialog("Automatic AI Costing", "The system will use AI to cost & apply markup to all £0 value items, based on your locality? (tip. you can tick each item to cost only the chosen selection of items)");
                }
                else
                {
                    ConfirmDialogsCost.openDialog("Automatic AI Costing", "The system will use AI to cost & apply markup to all $0 value items, based on your locality? (tip. you can tick each item to cost only the chosen selection of items)");
                }
                // This stores a reference to the same list, not a copy.
                _tempordCats = _ordercats;
            }


            /// <summary>
            /// Must follow GeneratePricingAllClick, because a null _tempordCats makes ToList throw.
            /// On confirmation, GeneratePricingAll gets a new list holding the same category
            /// objects. On refusal, only the design page's spinner is stopped.
            /// </summary>
            public async void diagConfirmClosedCostAlert(bool argss)
            {
                if (argss == true)
                {
                    MouseEventArgs argss1 = null;
                    var catsel = _ordercats.Where(x => x.QuoteItemsGridData.Any(y => y.isSelected == true));
                    GeneratePricingAll(argss1, _tempordCats.ToList(), false);
                }
                else
                {
                    if (estimatesDesignPage != null)
                    {
                        estimatesDesignPage.stopSpinner();
                    }
                }

                // _tempordCats is cleared after either answer. The list already handed over is a
                // separate list, so it is not affected.
                _tempordCats = null;
            }

            /// <summary>
            /// Whatever its argument, this only closes aICalcDialog when one exists.
            /// </summary>
            public async void costopened(bool args)
            {
                if (aICalcDialog != null)
                {
                    aICalcDialog.closeDialog();
                }
            }

            /// <summary>
            /// A null tempcats means no results are applied: after a one-second pause the flags are
            /// cleared, the dialog is closed and the cost service is stopped. Otherwise the
            /// selected results are copied onto items, totals are recomputed and the quote is saved
            /// and refreshed.
            /// </summary>
            public async void calcCostClosed(Orders ord, aiTypeDataRet type, string arg, bool arg2, List<CostEstSimplified> costitems, List<Orders_Items_Cats> tempcats)
            {
                int percentBase = 100;
                // SpinnerObj2 is shown first and hidden at the end on both branches. The catch
                // blocks hide it early as well.
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                if (tempcats == null)
                {
                    await Task.Delay(1000);

                    costdis = false;
                    cancelAILoad = false;

                    if (aICalcDialog != null)
                    {
                        aICalcDialog.closeDialog();
                    }
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            using var scope = ServiceProvider.CreateScope();
                            var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                            // This is the cost counterpart of the markup service stopped in
                            // GenerateMarkupAll.
                            contextAccessor.StopCostForegroundServiceCompat();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }
                        var errr = ex.Message;
                    }
                }
                else
                {
                    // Only costitems entries with isSelected true are applied. Each is matched to
                    // a category by catID and to an item by quoteitemID. Both matches must exist:
                    // a missing category or item leaves q or itemQ null, and the next line throws.
                    foreach (var selitem in costitems)
                    {
                        if (selitem.isSelected == true)
                        {
                            Orders_Items_Cats q = tempcats.FirstOrDefault(x => x.OrderCatID == selitem.catID);
                            QuickEstimateItemSelection itemQ = q.QuoteItemsGridData.FirstOrDefault(y => y.TQuoteItemsEditId == selitem.quoteitemID);
                            // Price, discount and cost are copied as given. Unlike the markup
                            // flow, no price is worked out here.
                            itemQ.Price = selitem.Price;
                            itemQ.Discount = selitem.Discount;
                            itemQ.Cost = selitem.Cost;
                            // As in the markup flow, countries 1 and 4 get tax code 1 and
                            // taxChanged is awaited with it.
                            if (countryID == 1)
                            {
                                itemQ.TaxCodeID = 1;
                                if (itemQ.TaxCodeID != null)
                                {
                                    await taxChanged(itemQ.TaxCodeID, itemQ);
                                }

                                decimal? t1 = (itemQ.Cost * percentBase);
                                decimal? t2 = (percentBase + itemQ.TaxCodeValue);
                                decimal? t1v = (t1 / t2);
                                decimal? t2v = (itemQ.TaxCodeValue / percentBase);
                                decimal? t3v = (t1v * t2v);
                            }

                            if (countryID == 4)
                            {
                                itemQ.TaxCodeID = 1;
                                if (itemQ.TaxCodeID != null)
                                {
                                    await taxChanged(itemQ.TaxCodeID, itemQ);
                                }

                                decimal? t1 = (itemQ.Cost * percentBase);
                                decimal? t2 = (percentBase + itemQ.TaxCodeValue);
                                decimal? t1v = (t1 / t2);
                                decimal? t2v = (itemQ.TaxCodeValue / percentBase);
                                decimal? t3v = (t1v * t2v);
                            }

                            itemQ.isEdited = true;
                            // The unit of measure is taken from the costing result as well.
                            itemQ.UnitofMeasureID = selitem.UnitofMeasureID;
                        }
                    }

                    // Line totals are recalculated for every category in tempcats, including ones
                    // with no selected entries.
                    foreach (var catsa in tempcats)
                    {
                        catsa.isUpdated = true;
                        await calLineT(catsa, true);
                    }

                    // Ticks are cleared across all of _ordercats, so the next costing run starts
                    // with nothing selected.
                    foreach (var cata in _ordercats)
                    {
                        foreach (var qitem in cata.QuoteItemsGridData.Where(x => x.isSelected == true))
                        {
                            qitem.isSelected = false;
                        }
                    }


                    aiLab = "AI - Thinking, please wait...";
                    // These totals cover tempcats, whereas the markup run totals _ordercats. If
                    // tempcats holds fewer categories than the page, the page totals reflect only
                    // those.
                    miniCalcRetData calTotals = await _calcTotals.calctotals(PageData, tempcats, false);
                    fixedTypeText = calTotals.fixedTypeText;
                    SellingTotal = calTotals.SellingTotal;
                    Profit = calTotals.Profit;
                    CostTotal = calTotals.CostTotal;
                    TaxTotal = calTotals.TaxTotal;
                    VarianceTotal = calTotals.VarianceTotal;

                    await Task.Delay(1000);
                    // After the pause the flags are cleared, then the same loadQuote, save and
                    // refresh sequence as the markup run follows.
                    costdis = false;
                    cancelAILoad = false;

                    if (estimatesDesignPage != null)
                    {
                        estimatesDesignPage.loadQuote = false;

                        if (estimatesDesignPage.SpinnerObj2 != null)
                        {
                            await estimatesDesignPage.SpinnerObj2.ShowAsync();
                        }

                        await savePartsOrig(false, null, true);
                        await estimatesDesignPage.reFresh();
                        estimatesDesignPage.loadQuote = true;

                        if (estimatesDesignPage.SpinnerObj2 != null)
                        {
                            await estimatesDesignPage.SpinnerObj2.HideAsync();
                        }
                    }

                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            using var scope = ServiceProvider.CreateScope();
                            var contextAccessor = scope.ServiceProvider.GetService<mibetix.shared.IForegroundServiceCost>();
                            contextAccessor.StopCostForegroundServiceCompat();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }
                        var errr = ex.Message;
                    }
                }

                // This final hide runs on both branches, even when a catch above has already
                // hidden the spinner.
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }

                // Both branches end by hiding the cost area and re-rendering.
                aicalscostvisible = false;
                StateHasChanged();
            }
        }
    }
}
