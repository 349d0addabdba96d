/*
 * Handles AI-assisted pricing and markup for estimate line items, and opens the related dialogs
 * for quote requests, job editing, AI coverage and plan take-off. The AI handlers share one
 * sequence. Each shows a spinner, calls setToken on httpService and posts to a backend endpoint
 * through _httpClient. It then writes the result into a QuickEstimateItemSelection and reapplies
 * tax, quantity and discount through taxChanged, quanass and discas. Finally it recomputes the
 * page totals with _calcTotals.calctotals, copies them into the page fields and re-renders. The
 * dialog openers set a visibility flag and render before calling openDialog on a child component
 * reference.
 */
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.AspNetCore.Http;
using global::Microsoft.Extensions.DependencyInjection;
using global::Syncfusion.Blazor.DropDowns;
using global::Syncfusion.Blazor.Grids;
using global::Syncfusion.Blazor.Navigations;
using global::Syncfusion.Blazor.Spinner;
using global::Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Administration;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
using mibetix.MelbeVik.Pages.Requests.RequestsPages;




namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Saves the parts first through savePartsOrig, then sets canRenderQR and re-renders before
        /// quoteRequestPage is used. It opens the quote request dialog with only the category's
        /// items whose hasQR is set and whose qrID equals the request's RequestID. It always
        /// returns true.
        /// </summary>
        public async Task<bool> updateQRs(JobRequests jr, Orders_Items_Cats cat)
        {
            await SpinnerObj2!.ShowAsync();
            await savePartsOrig(true, cat, true);
            canRenderQR = true;
            await InvokeAsync(StateHasChanged);

            // On platforms other than Android and iOS this waits two seconds after the render
            // before the dialog is opened. On mobile it continues at once.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(2000);

            string tabtitle = "";

            List<QuickEstimateItemSelection> itemsp = new List<QuickEstimateItemSelection>();
            // QuoteItemsGridData is dereferenced with the null-forgiving operator, so a category
            // without grid data throws here, before the spinner is hidden.
            foreach (QuickEstimateItemSelection s in cat.QuoteItemsGridData!.Where(x => x.hasQR && x.qrID == jr.RequestID))
            {
                itemsp.Add(s);
            }

            // The dialog title is the category name followed by a single trailing space.
            tabtitle = tabtitle + cat.Name + " ";
            quoteRequestPage!.openDialog(itemsp, PageData!, jr, tabtitle);
            await SpinnerObj2!.HideAsync();
            return true;
        }

        /// <summary>
        /// Discards the returned task so EditJobClicked can be wired to a callback that takes a
        /// long? and returns nothing.
        /// </summary>
        private async void popupLinkClicked(long? args)
        {
            await EditJobClicked(args);
        }
        protected async Task<bool> EditJobClicked(long? jobID)
        {
            // isOpening is a re-entry guard. A second call made while a fetch is still pending
            // does nothing and still returns true. The finally block clears the flag even if the
            // request or the dialog throws.
            if (!isOpening)
            {
                isOpening = true;
                try
                {

                await httpService!.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                // ReferenceHandler.Preserve makes the deserializer accept $id/$ref metadata in the
                // returned JSON, so the server's reference format must match.
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // jobID must be non-null, because .Value throws InvalidOperationException
                // otherwise. The default CancellationToken never cancels, so only the HttpClient
                // timeout limits this call.
                Activities_Items? selectedJob = await _httpClient!.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID.Value.ToString(), options, cancellationToken);
                // The job details component is made visible and rendered before the permission
                // check. A user without EditJobs still triggers the fetch and render, then gets
                // the alert instead of the editor.
                jobdetailsvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) await Task.Delay(1000);
                if (permMethods!.Permission.EditJobs)
                {
                    await jobsDetails!.openDialog(selectedJob!.ActivityItemID!, jobID.ToString()!);
                }
                else
                {
                    AlertDialogs!.openDialog("No Permission", "You do not have permission to edit a job.");
                }
                }
                finally
                {
                    isOpening = false;
                }
            }
            return true;
        }

        public async void setAICoverage(QuickEstimateItemSelection s, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            if (SpinnerObj2 != null) await SpinnerObj2.ShowAsync();
            aicovsvisible = true;
            this.StateHasChanged();
            await Task.Delay(1000);
            // The unit name is looked up in _Measures by UnitofMeasureID. If no measure matches, a
            // null name is passed. The item itself is handed over so the dialog can write its
            // coverage result back.
            aICoverage!.openDialog("", "", s.coverage, _Measures!.FirstOrDefault(x => x.MeasureID == s.UnitofMeasureID)?.Name!, s.UnitofMeasureID, s.Description!, s, false);
        }
        public async void setAICoverageReturn(QuickEstimateItemSelection s, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
        }
        public async void setAIPrice(QuickEstimateItemSelection itemQ, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            // AI pricing needs a unit of measure, because UnitofMeasureID is sent to the cost
            // endpoint with the description. Without one, only the alert is shown and nothing is
            // requested.
            if (itemQ.UnitofMeasureID != null)
            {
                if (SpinnerObjai != null) await SpinnerObjai.ShowAsync();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions costJsonOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                aiMatCost costRequest = new aiMatCost { matName = itemQ.Description, units = itemQ.UnitofMeasureID };
                await httpService!.setToken();
                cancellationToken = new CancellationToken();
                HttpResponseMessage response = await _httpClient!.PostAsJsonAsync<aiMatCost>("/GetAISuggestedCostPara2", costRequest, costJsonOptions, cancellationToken);
                aiMatCostRet success = await response.Content.ReadFromJsonAsync<aiMatCostRet>(costJsonOptions, cancellationToken);
                if (success != null)
                {
                    if (success.cost != null)
                    {
                        // The cost comes back as a string and decimal.Parse uses the current
                        // culture, so a non-numeric value throws. For example, "12.50" gives Cost
                        // 12.50.
                        itemQ.Cost = decimal.Parse(success.cost!);
                    }

                }
                // The price is set equal to the cost and Discount is reset to 0. The discas call
                // below therefore runs only when Cost stayed null and the item already had a
                // nonzero Discount.
                if (itemQ.Cost != null)
                {
                    itemQ.Price = itemQ.Cost;
                    itemQ.Discount = 0m;
                }
                // For countryID 1 and 4 the tax code is forced to 1 and taxChanged recalculates
                // the line tax before quantity and totals are recomputed. Other countries keep the
                // item's existing tax code.
                if (countryID == 1)
                {
                    itemQ.TaxCodeID = 1;
                    if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
                }
                if (countryID == 4)
                {
                    itemQ.TaxCodeID = 1;
                    if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
                }
                await quanass(itemQ);
                if (itemQ.Discount != null && itemQ.Discount != 0) await discas(itemQ);
                // The totals are recomputed over the whole page (PageData and _ordercats), not
                // just this item, and the six summary fields are copied from the result.
                miniCalcRetData db = await _calcTotals!.calctotals(PageData!, _ordercats!, false);
                fixedTypeText = db.fixedTypeText;
                SellingTotal = db.SellingTotal;
                Profit = db.Profit;
                CostTotal = db.CostTotal;
                TaxTotal = db.TaxTotal;
                VarianceTotal = db.VarianceTotal;
                itemQ.isEdited = true;
                if (SpinnerObjai != null) await SpinnerObjai.HideAsync();
                this.StateHasChanged();
            }
            else
            {
                AlertDialogs!.openDialog("Unit Missing", "Please select a unit of measure to use AI pricing.");
            }
        }

        public async void setAIPercent(QuickEstimateItemSelection itemQ, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
        {
            if (SpinnerObjai != null) await SpinnerObjai.ShowAsync();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions markupJsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Unlike setAIPrice, no unit check is made here, so UnitofMeasureID may be sent as
            // null.
            aiMatMarkup markupRequest = new aiMatMarkup { matName = itemQ.Description, units = itemQ.UnitofMeasureID };
            await httpService!.setToken();
            cancellationToken = new CancellationToken();
            HttpResponseMessage response = await _httpClient!.PostAsJsonAsync<aiMatMarkup>("/GetAISuggestedMarkupPara2", markupRequest, markupJsonOptions, cancellationToken);
            aiMatMarkupRet success = await response.Content.ReadFromJsonAsync<aiMatMarkupRet>(markupJsonOptions, cancellationToken);
            if (success != null)
            {
                if (success.markup != null)
                {
                    if (itemQ.Cost != null && success.markup > 0)
                    {
                        if (itemQ.Cost != null)
                        {
                            // Price is cost plus markup percent. For example, Cost 200 with markup
                            // 25 gives 0.25 and a Price of 200 × 0.25 + 200 = 250. Discount stores
                            // the markup percent, 25, which makes the discas call below run. A
                            // markup of zero or less, or a null Cost, leaves the price unchanged.
                            decimal markuppre = (decimal)success.markup / 100;
                            itemQ.Price = (itemQ.Cost * markuppre) + itemQ.Cost;
                            itemQ.Discount = success.markup;
                        }
                    }

                }

            }
            if (countryID == 1)
            {
                itemQ.TaxCodeID = 1;
                if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
            }
            if (countryID == 4)
            {
                itemQ.TaxCodeID = 1;
                if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
            }
            await quanass(itemQ);
            if (itemQ.Discount != null && itemQ.Discount != 0) await discas(itemQ);
            miniCalcRetData db = await _calcTotals!.calctotals(PageData!, _ordercats!, false);

            fixedTypeText = db.fixedTypeText;
            SellingTotal = db.SellingTotal;
            Profit = db.Profit;
            CostTotal = db.CostTotal;
            TaxTotal = db.TaxTotal;
            VarianceTotal = db.VarianceTotal;
            itemQ.isEdited = true;
            if (SpinnerObjai != null) await SpinnerObjai.HideAsync();
            this.StateHasChanged();
        }

        /// <summary>
        /// editingLBIInternal links the two list box handlers below. While it is true, click
        /// actions are cancelled and key presses keep their default action. While it is false,
        /// clicks go through and the default key action is prevented.
        /// </summary>
        public void setEditingLBI(bool args)
        {
            editingLBIInternal = args;
        }
        public void OnActionBegin(ActionBeginEventArgs args)
        {
            if (args.EventName == "click")
            {
                args.Cancel = editingLBIInternal;
            }
        }
        private void ListBoxItemKeyDown(ListBoxKeyDownEventArgs args)
        {
            args.PreventDefaultAction = !editingLBIInternal;
        }

        /// <summary>
        /// Applies an AI markup to every line of one category. Requests go out one at a time,
        /// awaited in order. Any exception jumps to the catch block: lines already handled keep
        /// their new values, but ordercats.isUpdated, calLineT and the page totals are skipped for
        /// that run.
        /// </summary>
        public async void GenerateMarkup(MouseEventArgs args, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            int divtax = 100;
            try
            {
                if (SpinnerObjai != null) await SpinnerObjai.ShowAsync();

                foreach (QuickEstimateItemSelection itemQ in QuoteItemsGridData)
                {
                    CancellationToken cancellationToken = new CancellationToken();
                    JsonSerializerOptions markupJsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    aiMatMarkup markupRequest = new aiMatMarkup { matName = itemQ.Description, units = itemQ.UnitofMeasureID };
                    await httpService!.setToken();
                    cancellationToken = new CancellationToken();
                    HttpResponseMessage response = await _httpClient!.PostAsJsonAsync<aiMatMarkup>("/GetAISuggestedMarkupPara2", markupRequest, markupJsonOptions, cancellationToken);
                    aiMatMarkupRet success = await response.Content.ReadFromJsonAsync<aiMatMarkupRet>(markupJsonOptions, cancellationToken);
                    if (success != null)
                    {
                        if (success.markup != null)
                        {
                            if (itemQ.Cost != null && success.markup > 0)
                            {
                                // The new Price is computed from the Cost before the
                                // country-specific reduction below. The later change to Cost does
                                // not feed back into Price in this loop.
                                if (itemQ.Cost != null)
                                {
                                    decimal markuppre = (decimal)success.markup / 100;
                                    itemQ.Price = (itemQ.Cost * markuppre) + itemQ.Cost;
                                    itemQ.Discount = success.markup;
                                }
                            }

                        }

                    }

                    if (countryID == 1)
                    {
                        itemQ.TaxCodeID = 1;
                        if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
                        // For countryID 1, the tax included in Cost is removed. The steps reduce
                        // algebraically to Cost × T / (100 + T), where T is TaxCodeValue after
                        // taxChanged. For example, Cost 110 at 10 removes 110 × 10 / 110 = 10,
                        // leaving 100.
                        var parameterplus100 = itemQ.Cost * divtax;
                        var divideres = parameterplus100 / (divtax + itemQ.TaxCodeValue);
                        var wntax = itemQ.TaxCodeValue / divtax;
                        var rres = divideres * wntax;
                        itemQ.Cost = itemQ.Cost - Convert.ToDecimal(rres);
                    }
                    if (countryID == 4)
                    {
                        itemQ.TaxCodeID = 1;
                        if (itemQ.TaxCodeID != null) await taxChanged(itemQ.TaxCodeID, itemQ);
                        // For countryID 4, the tax is taken as a plain percentage of Cost and
                        // subtracted. For example, Cost 100 at 10 removes 10, leaving 90.
                        var rres = (itemQ.Cost * itemQ.TaxCodeValue) / divtax;
                        itemQ.Cost = itemQ.Cost - Convert.ToDecimal(rres);
                    }
                    itemQ.isEdited = true;
                }
                // Marks the category as updated and hides the spinner. calLineT then recomputes
                // the category's line totals before the page totals are rebuilt.
                ordercats.isUpdated = true;
                if (SpinnerObjai != null) await SpinnerObjai.HideAsync();
                await calLineT(ordercats, true);
                miniCalcRetData db = await _calcTotals!.calctotals(PageData!, _ordercats!, false);
                fixedTypeText = db.fixedTypeText;
                SellingTotal = db.SellingTotal;
                Profit = db.Profit;
                CostTotal = db.CostTotal;
                TaxTotal = db.TaxTotal;
                VarianceTotal = db.VarianceTotal;
                this.StateHasChanged();
            }
            catch (Exception)
            {
                if (SpinnerObjai != null) await SpinnerObjai.HideAsync();
                AlertDialogs!.openDialog("Markup Failed", "The suggested markup could not be generated for all lines.");
                this.StateHasChanged();
            }
        }

        public async void OpenTakeOff(MouseEventArgs args)
        {
            // guideNot2.updateCompleted is awaited first. isMainPlan is set before editMPlans is
            // called.
            if (guideNot2 != null) await guideNot2.updateCompleted();
            isMainPlan = true;
            try
            {
                // On iOS and Android the current user name is fetched from the server and passed
                // to IFireBaseService, resolved from a new DI scope that is disposed when the try
                // block ends. Any exception here is swallowed, so editMPlans(false, -1) still runs
                // on every platform.
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    await httpService!.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    string res0 = await _httpClient!.GetStringAsync("/GetUserNameAsync", cancellationToken);

                    using var scope = ServiceProvider!.CreateScope();
                    var serv = scope.ServiceProvider.GetService<IFireBaseService>();
                    serv!.callUploadPlanFromQuote(res0);
                }

            }
            catch (Exception)
            {
            }
            await editMPlans(false, -1);
        }

    }

}
