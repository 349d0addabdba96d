/*
 * Handles the clicks and dialog callbacks of an estimate's parts list: opening the take-off
 * toolbar, the part detail and bundle dialogs, toggling an item's edit mode, warning about unsaved
 * changes and applying newly created stock or jobs. Most openers show a spinner, set a canRender
 * flag, re-render, wait on non-mobile platforms and then call openDialog on the freshly rendered
 * child component. The handlers share the page state in _ordercats together with the flags
 * isEditingItem, hasAdded, haseditclicked and fabVis. Pending additions are saved through
 * savePartsOrig before the take-off or bundle views open. setUnits fills _Measures, which
 * editStatus later hands to the units dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Blazored.LocalStorage;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Global;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable

    {
        /// <summary>
        /// Supplied by an enclosing cascading value rather than set in the parent's markup.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public long selContact { get; set; }

        /// <summary>
        /// Nullable, so null is a third state next to true and false.
        /// </summary>
        public Boolean? proAdvice {  get; set; }

        /// <summary>
        /// Dialog-closed callback. With measureOnly it opens the take-off toolbar with no item.
        /// Otherwise, with isFromStart it opens take-off for the first item whose OrderItemID
        /// equals quoteItemID. It then removes the plans dialog and, when a main-plan upload
        /// happened, opens the AI completion dialog.
        /// </summary>
        public async void diagClosed(Boolean isFromStart, long? quoteItemID, Boolean uploadanything, bool measureOnly)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // listViewTakeOffClickedAS(null) invokes tackOffButon with null unit type, item id and
            // unit and an empty description.
            if (measureOnly)
            {
                await listViewTakeOffClickedAS(null);
            }
            else
            {
                if (isFromStart)
                {

                    // Categories are searched in order, and only the first category holding a
                    // matching item gets a take-off.
                    foreach (Orders_Items_Cats cat in _ordercats)
                    {
                        var firstwithid = cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == quoteItemID);

                        if (firstwithid != null)
                        {
                            await listViewTakeOffClickedAS(firstwithid);
                            // Stops after the first match, so a second category with the same
                            // OrderItemID is never opened.
                            break;
                        }
                    }
                }
                // Takes the plans dialog out of the render tree before the optional AI step.
                canRenderPlans = false;
                // Gives the renderer time to apply the flag change. Android and iOS skip this
                // wait.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(500);
                }

                if (isMainPlan)
                {
                    // The AI completion dialog opens only when a main plan was shown and something
                    // was uploaded.
                    if (uploadanything)
                    {
                        // Clearing isMainPlan means a later close skips this block unless the flag
                        // is set again.
                        isMainPlan = false;

                        canRenderAIComplete = false;

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(500);
                        }
                        // openDialog is called only while the component reference is still set.
                        if (aiComplete != null)
                        {
                            aiComplete.openDialog("", "", "", "", "", multipleTrades);
                        }

                    }
                }

            }

            // listViewTakeOffClickedAS hides this same spinner at its own end, so in those paths
            // it may already be hidden here.
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        /// <summary>
        /// Minimising the dialog shows the floating action button. args is not read.
        /// </summary>
        public async void dialogMinimsP(Boolean args)
        {
            fabVis = true;
            StateHasChanged();
        }

        /// <summary>
        /// Maximising the dialog hides the floating action button. listViewTakeOffClickedAS calls
        /// this when the button is visible.
        /// </summary>
        public async void dialogMaximP(Boolean args)
        {
            fabVis = false;
            StateHasChanged();
        }

        /// <summary>
        /// Opens the take-off toolbar for an item, or with null values for a general take-off. The
        /// toolbar opens directly only when the item has both a unit type and a unit. Otherwise the
        /// unit-missing dialog opens. "Each" units may first show a warning. Always returns true.
        /// </summary>
        public async Task<bool> listViewTakeOffClickedAS(QuickEstimateItemSelection qs)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // Renders the take-off component so that tackOffButon has something to act on after
            // the re-render.
            canRenderTakeOff = true;
            if (fabVis)
            {
                dialogMaximP(true);
            }

            // InvokeAsync makes sure the re-render runs on the renderer's context. The delay that
            // follows lets it finish on desktop.
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (qs != null)
            {
                // Dimensions are loaded before any toolbar or dialog call for a concrete item.
                await GetDimensions();



                // Both checks must pass. A missing type or a missing unit each lead to the same
                // unit-missing dialog below.
                if (qs.UnitofMeasureType != null)
                {
                    if (qs.UnitofMeasureUnit != null)
                    {
                        if (qs.UnitofMeasureID == (int)enUnitofMeasureObjectTypes.Each)
                        {
                            // Only a stored false suppresses the warning. Null, meaning nothing is
                            // stored yet, and true both show it.
                            bool? showagain = await localStorage.GetItemAsync<bool?>("showEAWarning");

                            if (showagain == false)
                            {
                                tackOffButon.Invoke(qs.UnitofMeasureType, qs.OrderItemID, qs.UnitofMeasureUnit, qs.Description);
                            }
                            else
                            {
                                // In this branch the toolbar is not opened here. The item is
                                // passed to the warning dialog instead.
                                alertDialogsEA.openDialog("Warning", "You have selected (ea - each) as a unit of measure. A limited take-off toolbar will appear.", qs);
                            }
                        }
                        else
                        {
                            tackOffButon.Invoke(qs.UnitofMeasureType, qs.OrderItemID, qs.UnitofMeasureUnit, qs.Description);
                        }
                    }
                    else
                    {
                        //missing units
                        alertsvisible = true;
                        // Both flags render the alert area and the unit dialog before
                        // takeoffUnitMissing is used. The 2 second desktop wait gives them time to
                        // appear.
                        takeoffunitvisible = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }
                        takeoffUnitMissing.openDialog("", "", qs);


                    }


                }
                else
                {
                    //missing units
                    alertsvisible = true;
                    // Same sequence as the missing-unit branch above, here for a missing unit
                    // type.
                    takeoffunitvisible = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(2000);
                    }
                    takeoffUnitMissing.openDialog("", "", qs);


                }
            }
            else
            {
                // With no item selected, the toolbar gets nulls and an empty description.
                tackOffButon.Invoke(null, null, null, "");
            }


            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            return true;
        }
        /// <summary>
        /// Row-level take-off click. Pending additions in the category are saved first and hasAdded
        /// is cleared. Page scrolling is re-enabled through JS interop before the toolbar opens.
        /// </summary>
        public async void listViewTakeOffClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats cat)
        {
            tkoflash = false;
            if (hasAdded)
            {
                await savePartsOrig(false, cat, false);
                hasAdded = false;
            }
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.enableScroll("");
            await listViewTakeOffClickedAS(qs);


        }

        /// <summary>
        /// TQuoteItemsEditId must be a key in requestButtons. A missing key yields a default pair
        /// whose Value is null.
        /// </summary>
        public async void requestClick(long TQuoteItemsEditId)
        {
            await requestButtons.FirstOrDefault(x => x.Key == TQuoteItemsEditId).Value.OpenAsync();
        }

        /// <summary>
        /// Opens the part detail dialog for an item. Nothing happens for a null item. Any exception
        /// is swallowed after hiding SpinnerObj2, so the spinner never stays up after a failure.
        /// </summary>
        public async void listViewItemClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats ordercat)
        {

            if (qs != null)
            {
                try
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.ShowAsync();
                    }
                    
                    // Renders the detail component first, so that estimatePartsDetailsPage exists
                    // when openDialog is called.
                    canRenderParts = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.enableScroll("");
                    estimatePartsDetailsPage.openDialog(qs, PageData.OrderID, ordercat);
                    // Unlike the other waits, this one runs on every platform, keeping the spinner
                    // up while the dialog opens.
                    await Task.Delay(1000);
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
                catch (Exception e)
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
            }

        }

        /// <summary>
        /// With false it shows the spinner and re-enables scrolling, and the spinner stays until a
        /// later call with true or a call to closeBrowser.
        /// </summary>
        public async void openBrowser(bool args)
        {
            if(args == false)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.enableScroll("");
            }
            else
            {
                closeBrowser();
            }
        }
        public async void closeBrowser()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        /// <summary>
        /// Opens the bundle dialog for an item and shows both spinners for the duration. Pending
        /// additions are saved first. Both spinners are hidden even when qs is null.
        /// </summary>
        public async void listViewBundleItemClicked(QuickEstimateItemSelection qs, Orders_Items_Cats ordercat)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            if (SpinnerObjSave != null)
            {
                await SpinnerObjSave.ShowAsync();
            }
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.enableScroll("");

            if (qs != null)
            {
                if (hasAdded)
                {
                    await savePartsOrig(false, ordercat, false);
                    hasAdded = false;
                }
                  

                // Renders the bundle component. The 500 ms wait comes before the re-render here,
                // and the longer wait after it runs on every platform.
                canRenderBundle = true;
                await Task.Delay(500);
                await InvokeAsync(StateHasChanged);



                // The dialog gets the category instance held in _ordercats with the same
                // OrderCatID, not the passed argument.
                var cati = _ordercats.FirstOrDefault(x => x.OrderCatID == ordercat.OrderCatID);

                await Task.Delay(1500);
                if(qs.Child == null)
                {
                    // A missing child list is replaced on the item itself, so qs.Child is non-null
                    // after this call.
                    qs.Child = new ObservableCollection<QuickEstimateItemSelection>();
                }
                // Sorts into a new list by indexPosition. qs.Child keeps its own order.
                List<QuickEstimateItemSelection> ordered = qs.Child.OrderBy(x => x.indexPosition).ToList();
                estimatesBundleDetailsPage.openDialog(PageData, qs, PageData.OrderID, cati, ordered);

            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            if (SpinnerObjSave != null)
            {
                await SpinnerObjSave.HideAsync();
            }

        }

        /// <summary>
        /// Records the index being selected and checks for pending work. That means hasAdded, any
        /// item flagged isEdited in any category, or an item currently in edit mode. Returns true
        /// when a warning dialog was opened and false when nothing is pending.
        /// </summary>
        public async Task<Boolean> openSaveWarning(int _SelectingIndex)
        {
            SelectingIndex = _SelectingIndex;

            Boolean alreadyAdded = false;
            // hasShown is local and starts false, so each call with pending work opens exactly one
            // dialog.
            bool hasShown = false;
            foreach (Orders_Items_Cats cat in _ordercats)
            {
                // The loop stops at the first category with an edited item. With no categories,
                // alreadyAdded stays false.
                alreadyAdded = cat.QuoteItemsGridData.Any(x => x.isEdited == true);
                if (alreadyAdded)
                {
                    break;
                }
            }



            if (hasAdded || alreadyAdded || isEditingItem)
            {
                // While costdis or markdis is true, the blocking message is shown with the third
                // argument true. Otherwise the unsaved-changes question is shown with false.
                if ((costdis == true) || (markdis == true))
                {
                    if (hasShown == false)
                    {
                        ConfirmSaveDialogs.openDialog("Warning", "You cannot move away when AI is still calculating", true);
                        hasShown = true;
                    }
                }
                else
                {
                    if (hasShown == false)
                    {
                        ConfirmSaveDialogs.openDialog("Warning", "You have unsaved changes. Do you want to continue?", false);
                        hasShown = true;
                    }
                }
                   


                return true;
            }


            return false;
        }
        /// <summary>
        /// Toggles edit mode for one item. An empty or null description only shows the warning
        /// tooltip. Entering edit needs no other item in edit, because isEditingItem acts as a
        /// single-item lock. Leaving edit recalculates quantity and discount and may save. The
        /// finally block always clears haseditclicked. When showSPin is true, SpinnerObj is shown
        /// but this method never hides it; the callers in this file pass false and manage their own
        /// spinners.
        /// </summary>
        public async Task<Boolean> listViewItemEditClickedAS(QuickEstimateItemSelection qs, Orders_Items_Cats cats, bool fromHeader = false, bool showSPin=true)
        {
            if (SpinnerObj != null && showSPin == true)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                if (qs != null)
                {
                    if (qs.Description == "" || qs.Description == null)
                    {
                        alertsvisible = true;
                        if (partEdit != null)
                        {
                            await partEdit.opentoolTipWarnItem();
                        }
                    }
                    else if (qs.isEdit == false)
                    {


                        // Example: item A is in edit, so isEditingItem is true. A click on item B
                        // with isEdit false changes nothing, and B keeps editState "Edit".
                        if (isEditingItem == false)
                        {


                            // Marks the item edited, which openSaveWarning counts as unsaved.
                            isEditingItem = true;
                            qs.isEdit = true;
                            qs.editState = "Done";
                            qs.isEdited = true;
                        }

                    }
                    else
                    {


                        if (isEditingItem)
                        {
                            isEditingItem = false;
                            qs.isEdit = false;
                            qs.editState = "Edit";
                            // Quantity is recalculated before the discount. discas runs only for a
                            // non-null, non-zero discount.
                            await quanass(qs);
                            decimal decim = 0;

                            if (qs.Discount != null)
                            {
                                if (qs.Discount.Value != decim)
                                {
                                    await discas(qs);
                                }
                            }
                            // A save happens only when the call comes from the header and a caller
                            // set haseditclicked beforehand. deselectEdit and
                            // listViewItemEditClicked pass fromHeader false, so they never save
                            // here.
                            if (fromHeader)
                            {
                                if (haseditclicked == true)
                                {

                                    await savePartsOrig(false, cats, true);

                                }
                            }

                        }
                    }

                }
                // Entering edit sets "Done", so the totals text resets. Leaving edit sets "Edit",
                // which keeps the current text.
                if (qs.editState != "Edit")
                {
                    showTotalText = "Show Totals";
                }

                StateHasChanged();
            }
            finally
            {
                haseditclicked = false;
            }

            return true;
        }

        /// <summary>
        /// Same signature as listViewItemEditClickedAS but never changes edit state. It shows the
        /// item warning only when the item has no TraceGroup, no StockID and an empty or null
        /// description. Like the toggle, it leaves SpinnerObj shown when showSPin is true and
        /// clears haseditclicked.
        /// </summary>
        public async Task<Boolean> listViewItemEditClickedASCheck(QuickEstimateItemSelection qs, Orders_Items_Cats cats, bool fromHeader = false, bool showSPin = true)
        {
            if (SpinnerObj != null && showSPin == true)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                if (qs != null)
                {
                    if (qs.TraceGroup != null)
                    { }
                    else
                    {
                        if (qs.StockID != null)
                        { }
                        else
                        {
                            if (qs.Description == "" || qs.Description == null)
                            {
                                if (qs.StockID != null)
                                { }
                                else
                                {
                                    alertsvisible = true;
                                    if (partEdit != null)
                                    {
                                        await partEdit.opentoolTipWarnItem();
                                    }
                                }
                            }
                        }
                    }
                }
                StateHasChanged();
            }
            finally
            {
                haseditclicked = false;
            }


            return true;
        }

        /// <summary>
        /// Takes the inventory stage dialog out of the render tree.
        /// </summary>
        public async void invstageTypeDialogClosed(Boolean args)
        {
            renderinvstage = false;
        }
        /// <summary>
        /// elementId must match the panelID of an item in cats.QuoteItemsGridData, otherwise
        /// iteminview is null. The scroll uses the JS blackToElement call.
        /// </summary>
        private async Task<bool> ScrollToElementId(string elementId, Orders_Items_Cats cats)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            var iteminview = cats.QuoteItemsGridData.ToList().FirstOrDefault(x => x.panelID == elementId);
            await JSscreen.blackToElement(iteminview.panelID);

            return true;
        }
        /// <summary>
        /// Same lookup as ScrollToElementId, but calls blackToElementOff.
        /// </summary>
        private async Task<bool> ScrollToElementIdOff(string elementId, Orders_Items_Cats cats)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            var iteminview = cats.QuoteItemsGridData.ToList().FirstOrDefault(x => x.panelID == elementId);
            await JSscreen.blackToElementOff(iteminview.panelID);

            return true;
        }

        public async void onSCroll(EventArgs args)
        {
        }
        /// <summary>
        /// Takes every category's item in edit mode out of edit, one by one, with spinners around
        /// each toggle. Because fromHeader is false, these toggles do not save. Each item is then
        /// scrolled to with the non-"Off" scroll call.
        /// </summary>
        public async void deselectEdit()
        {
            foreach (Orders_Items_Cats cat in _ordercats)
            {
                QuickEstimateItemSelection iteminedit = cat.QuoteItemsGridData.FirstOrDefault(x => x.isEdit == true);
                if (iteminedit != null)
                {
                    // Set per item and cleared again by the toggle's finally block.
                    haseditclicked = true;

                    if (SpinnerObjSaveacc != null)
                    {
                        await SpinnerObjSaveacc.ShowAsync();
                    }
                    if (SpinnerObjSave != null)
                    {
                        await SpinnerObjSave.ShowAsync();
                    }


                    await listViewItemEditClickedAS(iteminedit, cat, false, false);

                    if (SpinnerObjSaveacc != null)
                    {
                        await SpinnerObjSaveacc.HideAsync();
                    }
                    if (SpinnerObjSave != null)
                    {
                        await SpinnerObjSave.HideAsync();
                    }

                    await ScrollToElementId(iteminedit.panelID, cat);
                    StateHasChanged();
                }
            }

        }
        /// <summary>
        /// Click on an item's edit button. It toggles the item, then picks the scroll call by the
        /// new state. Leaving edit uses blackToElement and entering edit uses blackToElementOff.
        /// uniqueID must be the panelID of an item in cats.
        /// </summary>
        public async void listViewItemEditClicked(MouseEventArgs args, QuickEstimateItemSelection qs, Orders_Items_Cats cats, string uniqueID)
        {
            haseditclicked = true;

            if (SpinnerObjSaveacc != null)
            {
                await SpinnerObjSaveacc.ShowAsync();
            }
            if (SpinnerObjSave != null)
            {
                await SpinnerObjSave.ShowAsync();
            }


            await listViewItemEditClickedAS(qs, cats, false, false);

            if (SpinnerObjSaveacc != null)
            {
                await SpinnerObjSaveacc.HideAsync();
            }
            if (SpinnerObjSave != null)
            {
                await SpinnerObjSave.HideAsync();
            }

            if (qs.isEdit == false)
            {
                await ScrollToElementId(uniqueID, cats);
            }
            else
            {
                await ScrollToElementIdOff(uniqueID, cats);
            }

            // After any edit click, the guide button may show and its flash stops.
            canshowGuideTOBut = true;
            butflash = false;
        }
        public void OnCommandClicked(CommandClickEventArgs<QuickEstimateItemSelection> args)
        {

            // The command column title is read into a local and not used further.
            var eventArgsCommand = args.CommandColumn.Title;
        }

        public async void diagClosedAlert(Boolean args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Marking the item edited makes openSaveWarning treat it as unsaved.
        /// </summary>
        public async void unitsMissingSel(QuickEstimateItemSelection qs)
        {
            if (qs != null)
            {
                qs.isEdited = true;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Opens the toolbar with the item's own unit values, which is the same call
        /// listViewTakeOffClickedAS makes when the "each" warning is suppressed.
        /// </summary>
        public async void diagClosedAlertEA(QuickEstimateItemSelection qs)
        {
            tackOffButon.Invoke(qs.UnitofMeasureType, qs.OrderItemID, qs.UnitofMeasureUnit, qs.Description);
        }

        /// <summary>
        /// Sets the hasJobs field as a side effect. When no category has a job, it holds the last
        /// category's result, false. With no categories it keeps its earlier value while false is
        /// returned.
        /// </summary>
        public async Task<Boolean> anyHaveJobs()
        {
            foreach (Orders_Items_Cats cat in _ordercats.ToList())
            {
                // Categories are inspected in turn; the first with a job returns true, and none
                // with a job (or an empty list) gives false.
                hasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                if (hasJobs)
                {
                    return hasJobs;
                }
            }
            return false;
        }

        /// <summary>
        /// Reloads the categories before recomputing hasJobs, because anyHaveJobs reads _ordercats.
        /// jobID is not used in the body.
        /// </summary>
        public async void jobCreated(long? jobID)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await setOrderCategories();

            await anyHaveJobs();

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            StateHasChanged();
        }
        /// <summary>
        /// Applies new stock to the item identified by currentquoteitemcreate's OrderItemID. That
        /// item gets overrideRender, the stock id, name, description and type, plus bundle fields
        /// for type 3. onRowFilterInvChange then runs for the first category holding it. With null
        /// stock it only re-renders.
        /// </summary>
        public async void stockCreated(bool refresh, Stock stock)
        {
            if (stock != null)
            {
                foreach (Orders_Items_Cats cat in _ordercats)
                {
                    var itemCreated = cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID);
                    if (cat != null)
                    {
                        if (cat.QuoteItemsGridData != null)
                        {
                            if (currentquoteitemcreate != null)
                            {
                                if (itemCreated != null)
                                {
                                    // overrideRender is set on the matched item before its stock
                                    // fields change.
                                    cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).overrideRender = true;
                                }
                            }
                        }
                    }
                    
                    if (itemCreated != null)
                    {
                        cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).StockID = stock.StockID;
                        cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).stockName = stock.StockName;
                        cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).Description = stock.StockDescription;
                        cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).stockType = stock.StockType;





                        // For stock type 3, the item takes the stock's BundleID as BundleGroup and
                        // becomes a bundle parent.
                        if (cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).stockType == 3)
                        {
                            cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).BundleGroup = stock.BundleID;
                            cat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).BundleParent = true;
                        }

                    }
                    if (itemCreated != null)
                    {
                        // Passes the item, the new stock id, the item id, the category's grid data
                        // and the category. The break limits the update to the first category
                        // containing the item.
                        onRowFilterInvChange(itemCreated, stock.StockID, itemCreated.OrderItemID, cat.QuoteItemsGridData, cat, null);
                        break;
                    }

                }

            }
            StateHasChanged();
        }
        private async Task loadStocksList(int? catID = null)
        {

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
        /// Enter sets avoidSaveOnEnter. The flag is not cleared here.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        /// <summary>
        /// Renders the units dropdown dialog, waits on desktop, then opens it in mode 1 with
        /// _Measures as filled by setUnits. args is not read.
        /// </summary>
        public async void editStatus(string args)
        {



            canRenderUnits = true;

            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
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
        /// Sets the HTTP token, then loads the short units-of-measure list and wraps it in a new
        /// observable collection in _Measures, replacing any earlier list.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so the request runs until it
            // completes or fails.
            CancellationToken ct = new CancellationToken();


            // defining the JSON serialization option that will be applied while performing the deserialization  
            var deserializeJsonOption = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false, // property case insensitive property set to false  
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // ReferenceHandler.Preserve reads $id and $ref metadata, so repeated or cyclic
            // references in the JSON resolve to shared objects. MaxDepth 128 allows deeper nesting
            // than the default of 64.
            List<MiniUOM> MeasuresList = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", deserializeJsonOption, ct);
            _Measures = new ObservableCollection<MiniUOM>(MeasuresList);
        }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Only re-renders. It loads nothing.
        /// </summary>
        private async System.Threading.Tasks.Task loadActionList()
        {
            StateHasChanged();


        }


        /// <summary>
        /// Opens the delete confirmation. openDialog is not awaited, so the list refresh runs right
        /// after the dialog opens, not after the user answers.
        /// </summary>
        public async Task DeleteItems(MouseEventArgs args)
        {
            showTotalText = "Show Totals";

            ConfirmDialogsItm.openDialog("Warning!", "Clicking 'OK' will delete all costings and takeoffs for this item.", null, null, null, null, true);

            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            
            StateHasChanged();
        }

        /// <summary>
        /// Delegates to editQRs and passes nothing from the click.
        /// </summary>
        public async Task editQR(MouseEventArgs args)
        {
            await editQRs();
        }
    }
}
