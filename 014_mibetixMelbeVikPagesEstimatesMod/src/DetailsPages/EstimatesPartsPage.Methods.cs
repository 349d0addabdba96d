/*
 * Runs the trade-level actions of the estimate parts page: AI pricing of materials, confirmation
 * dialogs for deleting, cloning and resetting, saving changed trades, reordering, totals and item
 * selection. GeneratePricingAll goes through the chosen trades item by item. For each item it asks
 * the server for a suggested cost and markup, collects the priced copies in a separate list, and
 * hands that list to a materials-cost dialog. GeneratePricing writes cost and price straight onto
 * one trade's grid items, then recalculates line totals and page totals. Page fields such as
 * cancelAILoad, callfrmouse, reqButEn, showTotalText and the spinner references carry state
 * between these handlers and the markup, and most handlers end with StateHasChanged so the page
 * re-renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using QuickEstimateItemSelection = mibetix.shared.ModelsCore.QuickEstimateItemSelection;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage
    {
        

        /// <summary>
        /// Prices every item of every trade on the page, or with fromSel set only the items marked
        /// isSelected in the trades passed in _ordCats. It builds new CostEstSimplified records
        /// instead of changing the grid rows, and hands them to aIMaterialsCost together with
        /// PageData and the trade list. On iOS and Android it also notifies the Firebase service
        /// and starts a cost foreground service. The finally block below stops that service on
        /// every path out of the main try.
        /// </summary>
        public async void GeneratePricingAll(MouseEventArgs args, List<Orders_Items_Cats> _ordCats = null, bool fromSel = false)
        {
            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            
            // The short pause gives the spinner time to appear before the long run of requests
            // starts.
            await Task.Delay(500);

            List<mibetix.shared.ModelsCore.Orders_Items_Cats> tempcats = new List<mibetix.shared.ModelsCore.Orders_Items_Cats>();

            // fromSel picks the source list. The page's own _ordercats is used for "price all",
            // and the caller's list is used for "price selected". Either list is copied with
            // ToList, so the loop walks a snapshot of the trades, not the live collection.
            if(fromSel == false)
            {
                tempcats = _ordercats.ToList();
            }
            else
            {
                tempcats = _ordCats.ToList();
            }

            if (tempcats != null)
            {
                try
                {
                    try
                    {
                        // Mobile only: the current user name is fetched from /GetUserNameAsync and
                        // passed to callAICostFromQuote. A failure here hides the spinners but
                        // does not stop the costing below, because this catch does not return.
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            CancellationToken cancellationToken = new CancellationToken();
                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            string uid = await _httpClient.GetStringAsync("/GetUserNameAsync", cancellationToken);
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var firebaseService2 = scope.ServiceProvider.GetService<IFireBaseService>();
                                firebaseService2.callAICostFromQuote(uid);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }

                        if (estimatesDesignPage != null)
                        {
                            estimatesDesignPage.stopSpinner();
                        }
                    }

                    try
                    {
                        // Also mobile only, a foreground service for the cost run is started. Its
                        // failure is swallowed the same way, so pricing still proceeds.
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var firebaseService3 = scope.ServiceProvider.GetService<IForegroundServiceCost>();
                                firebaseService3.StartCostForegroundServiceCompat();
                            }
                        }
                    }
                    catch(Exception ex4)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }

                        if (estimatesDesignPage != null)
                        {
                            estimatesDesignPage.stopSpinner();
                        }

                        var kkslk = ex4.Message;
                    }

                    try
                    {
                        // costint counts finished trades and drives the progress bar. costdis is
                        // set to true while the run lasts and is reset on cancel and on the error
                        // paths. aicalsvisible is raised and rendered before the delay, so the
                        // progress dialog can be rendered before aICalcDialog is used, and the
                        // null check below covers the case where it is still missing.
                        costint = 0;

                        costdis = true;

                        aicalsvisible = true;
                        StateHasChanged();

                        await Task.Delay(1000);
                        if (aICalcDialog != null)
                        {
                            // The dialog is opened with the number of trades, and progress moves
                            // one step per trade, not per item. For example, with 3 trades the bar
                            // reads 0, then 1, 2 and 3 of 3.
                            aICalcDialog.openDialog("Discovering Costs", "AI Costings Progress", tempcats.Count());
                            aICalcDialog.setProgVal(costint);
                        }

                        await Task.Delay(1000);

                        List<CostEstSimplified> tempITemsTuse = new List<CostEstSimplified>();

                        StateHasChanged();
                        foreach (var ordercats in tempcats)
                        {
                            aiLab = "AI Costing - " + ordercats.Name;
                            // cancelAILoad is raised from outside this loop, presumably by the
                            // progress dialog, and is polled before each trade. On cancel the flag
                            // is reset for the next run, the dialog is closed, costdis and markdis
                            // are re-enabled and the spinners are hidden. The return still runs
                            // the finally block, so the mobile foreground service is stopped.
                            if (cancelAILoad == true)
                            {
                                cancelAILoad = false;
                                aICalcDialog.closeDialog();
                                costdis = false;
                                markdis = false;
                                StateHasChanged();
                                if (SpinnerObj2 != null)
                                {
                                    await SpinnerObj2.HideAsync();
                                }

                                if (estimatesDesignPage != null)
                                {
                                    estimatesDesignPage.stopSpinner();
                                }
                                return;
                            }

                            StateHasChanged();
                            ObservableCollection<QuickEstimateItemSelection> tempobv = new ObservableCollection<QuickEstimateItemSelection>();

                            // With fromSel only the rows whose isSelected is true are priced,
                            // copied into a new collection. Otherwise the trade's own
                            // QuoteItemsGridData is enumerated directly.
                            if (fromSel == true)
                            {
                                tempobv = new ObservableCollection<QuickEstimateItemSelection>(ordercats.QuoteItemsGridData.Where(x =>x.isSelected==true));
                            }
                            else
                            {
                                tempobv = ordercats.QuoteItemsGridData;
                            }

                            foreach (var itemQ in tempobv)
                            {
                                // The result record copies the identifying fields of the grid row:
                                // trade ID, quote-item ID, description, tax code and unit. Cost,
                                // markup and price are filled in from the server replies further
                                // down.
                                CostEstSimplified item = new CostEstSimplified();
                                item.catID = ordercats.OrderCatID;
                                item.quoteitemID = itemQ.TQuoteItemsEditId;
                                item.Description = itemQ.Description;
                                item.TaxCodeID = itemQ.TaxCodeID;
                                item.UnitofMeasureID = itemQ.UnitofMeasureID;


                                // Cancellation is also checked before every item, so a stop
                                // request takes effect mid-trade without waiting for the next
                                // trade. The cleanup matches the per-trade check above.
                                if (cancelAILoad == true)
                                {

                                    cancelAILoad = false;
                                    aICalcDialog.closeDialog();
                                    markdis = false;
                                    costdis = false;
                                    StateHasChanged();

                                    if (SpinnerObj2 != null)
                                    {
                                        await SpinnerObj2.HideAsync();
                                    }

                                    if (estimatesDesignPage != null)
                                    {
                                        estimatesDesignPage.stopSpinner();
                                    }
                                    return;
                                }

                                var costRequest = new aiMatCost
                                {
                                    matName = item.Description,
                                    units = item.UnitofMeasureID,
                                };

                                // Each request refreshes the auth token and builds its own
                                // serializer options with reference preservation. The same options
                                // serialize the request and read the reply, so both sides use the
                                // same $id/$ref format. A new CancellationToken() can never be
                                // cancelled, so these calls run until they complete or fail.
                                await httpService.setToken();
                                CancellationToken cancellationToken = new CancellationToken();
                                var costJsonOptions = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                                // Cost and markup are two separate round trips per item. For N
                                // items in total, the run makes 2N POSTs one after another.
                                aiMatCostRet retMes = await (await _httpClient.PostAsJsonAsync("/GetAISuggestedCostPara2", costRequest, costJsonOptions, cancellationToken)).Content.ReadFromJsonAsync<aiMatCostRet>(costJsonOptions, new CancellationToken());
                                var markupRequest = new aiMatMarkup
                                {
                                    matName = itemQ.Description,
                                    units = itemQ.UnitofMeasureID,
                                };

                                await httpService.setToken();
                                CancellationToken cancellationToken2 = new CancellationToken();
                                var markupJsonOptions = new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                                aiMatMarkupRet cc = await (await _httpClient.PostAsJsonAsync("/GetAISuggestedMarkupPara2", markupRequest, markupJsonOptions, cancellationToken2)).Content.ReadFromJsonAsync<aiMatMarkupRet>(markupJsonOptions, new CancellationToken());

                                // The markup reply is read without a null check. A missing reply
                                // throws and lands in the catch below, which shows the generic
                                // error dialog and closes the progress dialog.
                                item.Discount = cc.markup;
                                if (item.Cost == null || item.Cost == 0)
                                {
                                    if (retMes != null && retMes.cost != null)
                                    {
                                        // NumberStyles.Currency lets the reply contain the current
                                        // culture's currency symbol and group separators. A string
                                        // that does not parse throws FormatException and ends the
                                        // whole run through the same error path.
                                        item.Cost = decimal.Parse(retMes.cost, System.Globalization.NumberStyles.Currency);
                                    }

                                    // Discount holds the markup as a percentage. When it is zero
                                    // or missing, price equals cost. Otherwise price = cost × (1 +
                                    // markup/100). For example, cost 200 with markup 15 gives
                                    // modif 0.15 and price 200 × 0.15 + 200 = 230.
                                    if (item.Discount == null || item.Discount == 0)
                                    {
                                        item.Discount = 0m;
                                        item.Price = (item.Discount * item.Cost) + item.Cost;

                                    }
                                    else
                                    {
                                        decimal modif = (decimal)item.Discount / 100;
                                        item.Price = (item.Cost * modif) + item.Cost;

                                    }
                                }

                                // Each item is appended whether or not a cost came back, so the
                                // list can contain entries with no cost or price.
                                tempITemsTuse.Add(item);

                            }

                            costint++;
                            aICalcDialog.setProgVal(costint);
                        }

                        // After all trades are priced, the results dialog is made visible,
                        // rendered and given 1.5 seconds before openDialog is called. The spinner
                        // stays up for a further 6 seconds while that dialog loads.
                        aicalscostvisible = true;
                        if(SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        
                        StateHasChanged();
                        await Task.Delay(1500);

                        aIMaterialsCost.openDialog("", "", PageData, tempITemsTuse, tempcats);

                        await Task.Delay(6000);
                        if(SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }

                        if (estimatesDesignPage != null)
                        {
                            estimatesDesignPage.stopSpinner();
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Reached on any exception in the costing loop, including failed HTTP
                        // calls, parse errors or null replies. The user sees a generic error, the
                        // progress dialog closes and the costing button is re-enabled.
                        AlertDialogs.openDialog("Error", "Something went wrong, please try again.");

                        aICalcDialog.closeDialog();
                        costdis = false;

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }

                        if (estimatesDesignPage != null)
                        {
                            estimatesDesignPage.stopSpinner();
                        }
                    }
                }
                catch (Exception ex3)
                {
                    // Runs only when an exception escapes the inner handlers, for example a throw
                    // inside one of their catch blocks. It stops the foreground service, resets
                    // the cancel flag and the UI, and swallows any error from stopping the
                    // service.
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var foregroundService = scope.ServiceProvider.GetService<IForegroundServiceCost>();
                                foregroundService.StopCostForegroundServiceCompat();
                            }
                        }
                    }
                    catch(Exception ex21)
                    {
                        var kkks = ex21.Message;
                    }

                    cancelAILoad = false;
                    aICalcDialog.closeDialog();

                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }

                    if (estimatesDesignPage != null)
                    {
                        estimatesDesignPage.stopSpinner();
                    }

                    costdis = false;
                }
                finally
                {
                    // Always runs after the main try, including after the early returns on cancel,
                    // so the mobile cost service is stopped whatever happened. A failure while
                    // stopping it is ignored.
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var foregroundServiceEnd = scope.ServiceProvider.GetService<IForegroundServiceCost>();
                                foregroundServiceEnd.StopCostForegroundServiceCompat();
                            }
                        }
                    }
                    catch(Exception ex22)
                    {
                        var kkks2 = ex22.Message;
                    }
                }
            }

            // A final hide of both spinners covers every path that reaches the end of the method
            // without returning early.
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }

            if (estimatesDesignPage != null)
            {
                estimatesDesignPage.stopSpinner();
            }
        }


        /// <summary>
        /// Prices one trade in place. Each grid row's Cost comes from the AI cost endpoint, and
        /// Price is derived from its existing Discount used as a markup percentage. The method then
        /// marks the trade as updated, recalculates its lines and refreshes the page-wide totals.
        /// Unlike GeneratePricingAll, no markup is requested and no dialog is opened.
        /// </summary>
        public async void GeneratePricing(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {

            // prifact is the percent base (100) used in the tax arithmetic below.
            int prifact = 100;
            
            try
            {
                // Marks the first item of the trade being priced as edited when it has one.
                var firstItemQ = QuoteItemsGridData?.FirstOrDefault();
                if (firstItemQ != null)
                {
                    firstItemQ.isEdited = true;
                }
    
                if(SpinnerObjai != null)
                {
                    await SpinnerObjai.ShowAsync();
                }
                    // Items are priced one after another, with a token refresh and one POST each.
                    // A failure on any item jumps to the catch, and the items before it keep their
                    // new values.
                    foreach (var itemQ in QuoteItemsGridData)
                    {
                        var costRequest = new aiMatCost
                        {
                            matName = itemQ.Description,
                            units = itemQ.UnitofMeasureID,
                        };

                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();
                        var costJsonOptions = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        aiMatCostRet retMes = await (await _httpClient.PostAsJsonAsync("/GetAISuggestedCostPara2", costRequest, costJsonOptions, cancellationToken)).Content.ReadFromJsonAsync<aiMatCostRet>(costJsonOptions, new CancellationToken());
                   
                        // Cost is overwritten only when the server returned a cost string.
                        // Otherwise the row keeps its previous cost, and price is still recomputed
                        // from it.
                        if (retMes != null && retMes.cost != null)
                        {
                            itemQ.Cost = decimal.Parse(retMes.cost, System.Globalization.NumberStyles.Currency);
                        }

                        // Same markup rule as the bulk path. A zero or null Discount is normalised
                        // to 0 and price equals cost. For example, with Discount 25 and Cost 80,
                        // price is 80 × 0.25 + 80 = 100.
                        if (itemQ.Discount == null || itemQ.Discount == 0)
                        {
                            itemQ.Discount = 0m;
                            itemQ.Price = (itemQ.Discount * itemQ.Cost) + itemQ.Cost;

                        }
                        else
                        {
                            decimal modif = (decimal)itemQ.Discount / 100;
                            itemQ.Price = (itemQ.Cost * modif) + itemQ.Cost;
                        }

                        // For countryID 1 and 4 the tax code is forced to 1, and taxChanged is
                        // awaited so the row's tax fields, including TaxCodeValue, are updated for
                        // that code.
                        if (countryID == 1)
                        {
                            itemQ.TaxCodeID = 1;
                            if (itemQ.TaxCodeID != null)
                            {
                                await taxChanged(itemQ.TaxCodeID, itemQ);
                            }
                            var wilich = (itemQ.Cost * prifact);
                            var aaq = prifact + itemQ.TaxCodeValue;
                            var maq = (wilich / aaq);
                            var dfq = itemQ.TaxCodeValue / prifact;
                            var caq = maq * dfq;
                        }

                        if (countryID == 4)
                        {
                            itemQ.TaxCodeID = 1;
                            if (itemQ.TaxCodeID != null)
                            {
                                await taxChanged(itemQ.TaxCodeID, itemQ);
                            }
                            var wilich = (itemQ.Cost * prifact);
                            var aaq = prifact + itemQ.TaxCodeValue;
                            var maq = (wilich / aaq);
                            var dfq = itemQ.TaxCodeValue / prifact;
                            var caq = maq * dfq;
                        }
                        
                        // Every priced row is flagged as edited, not only the first one marked
                        // above.
                        itemQ.isEdited = true;

                    }

                    // Setting isUpdated lets SaveCategory persist this trade later. calLineT is
                    // awaited before the totals so the totals read the recalculated lines.
                    ordercats.isUpdated = true;
                    await calLineT(ordercats, true);

     
                // Totals are computed over every trade in _ordercats, not just the priced one, and
                // copied field by field into the page's bound totals.
                miniCalcRetData calData = await _calcTotals.calctotals(PageData, _ordercats, false);
                fixedTypeText = calData.fixedTypeText;
                SellingTotal = calData.SellingTotal;
                Profit = calData.Profit;
                CostTotal = calData.CostTotal;
                TaxTotal = calData.TaxTotal;
                VarianceTotal = calData.VarianceTotal;
       
                if(SpinnerObjai != null)
                {
                    await SpinnerObjai.HideAsync();
                }

                StateHasChanged();

            }
            catch (Exception ex)
            {
                // Even on failure the trade is marked updated, so SaveCategory will still save it,
                // including any rows already repriced before the error.
                ordercats.isUpdated = true;
                if(SpinnerObjai != null)
                {
                    await SpinnerObjai.HideAsync();
                }

                AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                StateHasChanged();
            }
        }

        /// <summary>
        /// Asks for confirmation before a trade is deleted. canRenderdelcat is raised first so the
        /// confirm dialog can render. Off mobile, a one-second wait follows before the dialog
        /// reference is used, and the dialog is given the trade and its items.
        /// </summary>
        public async void DeleteCategory(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            canRenderdelcat = true;

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if(ConfirmDialogsCatDel != null)
            {
                ConfirmDialogsCatDel.openDialog("Delete Trade", "Are you sure you want to delete the trade and all its items?", QuoteItemsGridData, ordercats);
            }

            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }


        /// <summary>
        /// Selecting a trade simply delegates to editQRs for that trade.
        /// </summary>
        public async void SelectCategory(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            await editQRs(ordercats);
        }

        /// <summary>
        /// Only enables whatever reqButEn controls and re-renders. The trade arguments are not
        /// used.
        /// </summary>
        public async void DeSelectCategory(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            reqButEn = true;
            StateHasChanged();
        }

        /// <summary>
        /// Same pattern as DeleteCategory but for cloning. canRenderCloneCat is raised, there is a
        /// wait off mobile, and the trade and its items are passed to the clone confirmation
        /// dialog.
        /// </summary>
        public async void CloneCategory(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            
            canRenderCloneCat = true;
            
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            
            if(ConfirmDialogsCatClone != null)
            {
                ConfirmDialogsCatClone.openDialog("Clone Trade", "Are you sure you want to clone the trade and all its items?", QuoteItemsGridData, ordercats);
            }
            
            if(SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }

        /// <summary>
        /// Saves only trades flagged isUpdated, for example by GeneratePricing or valchange. An
        /// unchanged trade leads to no call.
        /// </summary>
        public async void SaveCategory(Orders_Items_Cats args)
        {
            if (args.isUpdated == true)
            {
                await savePartsOrig(false, null, true);
            }
        }

        /// <summary>
        /// calledFromMouse and valchange work as a pair. This sets the flag from a mouse
        /// interaction, so the next value change is saved.
        /// </summary>
        public async void  calledFromMouse()
        {
            callfrmouse = true;
        }

        /// <summary>
        /// Sets the separate flag for the markup control. Nothing in these methods reads it.
        /// </summary>
        public async void calledFromMouseMark()
        {
            callfrmouseMArk = true;
        }

        /// <summary>
        /// Mobile variant of a value change. It marks the trade updated and clears the mouse flag,
        /// but does not save. It only refreshes catDROPD's data and re-renders.
        /// </summary>
        public async void valchangeMob(Orders_Items_Cats args)
        {
            args.isUpdated = true;
            callfrmouse = false;

            if (catDROPD != null)
            {
                await catDROPD.RefreshDataAsync();
            }
            StateHasChanged();
        }

        /// <summary>
        /// A value change is saved only if calledFromMouse ran first. The flag is cleared after the
        /// save, so the next change needs another mouse interaction before it is saved again.
        /// </summary>
        public async void valchange(Orders_Items_Cats args)
        {
            if(callfrmouse == true)
            {
                args.isUpdated = true;
                await savePartsOrig(false, args, false);
                callfrmouse = false;
            }
        }

        /// <summary>
        /// Opens the "start from scratch" warning. canRendercConfirmCat is cleared first, and off
        /// mobile there is a half-second wait before the dialog reference is checked and used.
        /// </summary>
        public async void DAllQuoteCatItemDetails()
        {
            canRendercConfirmCat = false;

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(500);
            }
            
            if(ConfirmDialogs != null)
            {
                ConfirmDialogs.openDialog("Warning!", "Clicking ok will delete all costings and takeoffs below!. Only do this if you want to start from scratch.");
            }
        }

        /// <summary>
        /// Sends the order name and ID to /GetAIProductsPara with the same token and serializer
        /// setup as the pricing calls, and reads the reply as a boolean.
        /// </summary>
        public async void getProducts()
        {
            var productsRequest = new aiProductssData
            {
                lookupText = PageData.OrderName,
                orderID = PageData.OrderID,
            };
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            bool Linesdata = await (await _httpClient.PostAsJsonAsync("/GetAIProductsPara", productsRequest, options, cancellationToken)).Content.ReadFromJsonAsync<bool>(options, new CancellationToken());
        }

        /// <summary>
        /// Toggles reorder mode and copies the new value onto every item of every trade, skipping
        /// trades with no item list.
        /// </summary>
        public async void reOrder()
        {
            reOrd = !reOrd;

            if(_ordercats != null)
            {
                foreach (var ordc in _ordercats)
                {
                    if (ordc.QuoteItemsGridData != null)
                    {
                        foreach (var qr in ordc.QuoteItemsGridData)
                        {
                            qr.reOrd = reOrd;
                        }
                    }
                }
            }

            // MoreItems is emptied and rebuilt by loadMoreList, so the list reflects the new
            // reorder mode.
            MoreItems.Clear();

            await loadMoreList();

            StateHasChanged();
        }

        /// <summary>
        /// The button text is the toggle state itself. "Show Totals" means the totals are hidden
        /// and must be calculated. Any other text just switches back to "Show Totals" without
        /// recalculating.
        /// </summary>
        public async void showTotals()
        {

            if (showTotalText == "Show Totals")
            {
                if(SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                // When checkPaywall returns true, the spinner is hidden and the method leaves
                // early. The text stays "Show Totals" and no totals are calculated.
                if(await checkPaywall())
                {
                    if(SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                    return;
                }

                // Uses the same totals calculation as GeneratePricing, over all trades on the
                // page.
                miniCalcRetData calData = await _calcTotals.calctotals(PageData, _ordercats, false);
                fixedTypeText = calData.fixedTypeText;
                SellingTotal = calData.SellingTotal;
                Profit = calData.Profit;
                CostTotal = calData.CostTotal;
                TaxTotal = calData.TaxTotal;
                VarianceTotal = calData.VarianceTotal;

                  if(SpinnerObj2 != null)
                  {
                      await SpinnerObj2.HideAsync();
                  }

                  showTotalText = "Hide Totals";

            }
            else
            {
                showTotalText = "Show Totals";
            }
            StateHasChanged();
        }

        /// <summary>
        /// Clears the selection flag on every item of every trade and sets reqButEn back to false.
        /// Afterwards a "price selected" run in GeneratePricingAll with fromSel would find no rows
        /// to price.
        /// </summary>
        public async void DeselectItems(MouseEventArgs args)
        {
            foreach (var ordc in _ordercats)
            {
                foreach (var qr in ordc.QuoteItemsGridData)
                {
                    qr.isSelected = false;
                }

            }

            reqButEn = false;
            StateHasChanged();
        }

    }
}
