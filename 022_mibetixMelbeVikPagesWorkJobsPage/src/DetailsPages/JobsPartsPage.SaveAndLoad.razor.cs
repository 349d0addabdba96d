namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    using global::mibetix.shared.ModelsCore;
    using global::mibetix.shared.ModelsEx;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.SplitButtons;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using mibetix.Administration;

    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region saveoptions
        /// <summary>
        /// Saves the selected parts and updates related records.
        //takes care of : 
        //reversing and removing deleted items
        //adding new items to the pre calc table
        //updating changed items
        /// </summary>
        /// <param name="args">The mouse event arguments associated with the save action. This parameter can be used to inspect details of the
        /// triggering mouse event, such as button clicked.</param>
        public async void saveParts(MouseEventArgs args)
        {
            try
            {
                await SpinnerObj.ShowAsync();

                // One options instance reused by every POST/PUT body and reply in the save;
                // Preserve keeps object references as $id/$ref so PageData and quote items with
                // cycles can be sent and read back.
                System.Text.Json.JsonSerializerOptions jsonOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // reverse and remove
                foreach (QuickStockSelection qss in deletedData.ToList())
                {
                    // Lines with QuoteItemID 0 were never saved, so there is nothing on the server
                    // to reverse and they are skipped.
                    if (qss != null && qss.QuoteItemID != 0)
                    {
                        await httpService.setToken();
                        // The stored quote item is fetched rather than built from the grid row so
                        // the unlink and delete calls work on the server's current values.
                        Quotes_Items quoteitemF = await _httpClient.GetFromJsonAsync<Quotes_Items>(
                             "/GetQuoteItemsByIDAsync?id=" + qss.QuoteItemID, new System.Text.Json.JsonSerializerOptions
                             {
                                 PropertyNameCaseInsensitive = false,
                                 ReferenceHandler = ReferenceHandler.Preserve,
                                 MaxDepth = 128
                             });

                        // increment stock
                        if (qss.BinItem != null && qss.Quantity != Decimal.Zero && PageData.IsComplete)
                        {
                            // Stock is given back only when the job is complete, since only then
                            // is it taken as consumed; an untraced line returns its quantity to
                            // its bin, a traced line marks its single item unsold.
                            if (qss.TraceGroup == null)
                            {
                                increaseJobStockData dataPayLoadInner = new increaseJobStockData
                                {
                                    quantity = qss.Quantity,
                                    warehouseBinId = qss.BinItem.BinID,
                                };
                                await httpService.setToken();
                                // The returned flag is not checked, so a failed stock increase
                                // does not stop the unlink and delete steps below.
                                bool stockIncreased = await (await _httpClient.PostAsJsonAsync(
                                    "/IncreaseJobStockQuantity", dataPayLoadInner, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                            }
                            else // traceable item only
                            {
                                await httpService.setToken();
                                bool stockIncreased = await (await _httpClient.PutAsJsonAsync<long>(
                                    "/UnsoldTraceableItemById", qss.WhBinTraceableItemId, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                            }

                        }
                        // Order links are removed before the quote line is deleted, so no order
                        // item is left pointing at a deleted line.
                        orderItemQuoteItemData dataPayLoadA = new orderItemQuoteItemData
                        {
                            ai = PageData,
                            qi = quoteitemF
                        };
                        await httpService.setToken();
                        bool done1 = await (await _httpClient.PutAsJsonAsync<orderItemQuoteItemData>(
                            "/UnassOrderItemsQuoteItems", dataPayLoadA, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);

                        orderItemQuoteItemData dataPayLoad = new orderItemQuoteItemData
                        {
                            ai = PageData,
                            qi = quoteitemF
                        };
                        await httpService.setToken();
                        bool done2 = await (await _httpClient.PutAsJsonAsync<orderItemQuoteItemData>(
                            "/UnassOrderItemsPOItems", dataPayLoad, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);

                        // Only done1 decides the delete; the result of the purchase order unlink
                        // is not consulted here.
                        if (done1) // no orders, only quote item
                        {
                            deleteQuoteItemData done3a = new deleteQuoteItemData
                            {
                                ai = PageData,
                                qi = quoteitemF
                            };

                            await httpService.setToken();
                            bool a = await (await _httpClient.PutAsJsonAsync<deleteQuoteItemData>("/DeleteQuoteItems", done3a, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                        }
                        if (PageData != null)
                        {
                            // Keeps the job's selling total in step with the quote total after a
                            // line is removed.
                            if (PageData.Totalsellingofquotes != PageData.Quote.AllItemsSellingTotal)
                            {
                                PageData.Totalsellingofquotes = PageData.Quote.AllItemsSellingTotal;
                            }
                        }
                    }
                    // Taken off the list once handled, so a later save does not run it again.
                    deletedData.Remove(qss);
                }
                // Each entry leaves the list as soon as its removal has run; if an exception is
                // thrown part way, only the entries not yet handled remain for a later save.
                deletedData.Clear();

                // re index grid
                int idxPos2 = 0;
                foreach (QuickStockSelection qss in QuoteItemsGridData)
                {
                    // Positions follow the current grid order from zero, e.g. three rows become 0,
                    // 1, 2; these are written to ItemIndex further down.
                    qss.indexPosition = idxPos2++;
                }

                foreach (QuickStockSelection qs in QuoteItemsGridData.Where(x => x.StockID.HasValue).ToList())
                {
                    await httpService.setToken();
                    Stock fd = await _httpClient.GetFromJsonAsync<Stock>(
                            "/GetStockByIDPartValSaveAsync?stockID=" + qs.StockID, new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                    // A failed validation only hides the spinner; the loop and the save go on, and
                    // the spinner is hidden again at the end.
                    if (!await ValidateAndGetItem(fd, qs))
                    {
                        await SpinnerObj.HideAsync();
                    }
                }

                // final null check to mop up left overs
                foreach (QuickStockSelection qs in QuoteItemsGridData.Where(x => x.StockID.HasValue == false && x.TraceGroup.HasValue == false).ToList())
                {
                    // Lines with neither a stock ID nor a trace group get a zero price and cost,
                    // so they reach the server with values rather than nulls.
                    qs.Price = qs.Price == null ? 0 : qs.Price;
                    qs.Cost = qs.Cost == null ? 0 : qs.Cost;
                }

                foreach (QuickStockSelection qs in QuoteItemsGridData.ToList())
                {
                    // A QuoteItemID of 0 marks a line not yet saved; it is added and the new ID
                    // written back, so saving again updates the line instead of adding it twice.
                    if (qs.QuoteItemID == 0)
                    {
                        if (qs.StockID != null)
                        {
                            itemEntPreCalData dataPayLoad1a = new itemEntPreCalData
                            {
                                activities_Items = PageData,
                                qss = qs
                            };
                            await httpService.setToken();
                            // Stocked and non-stocked lines call the same endpoint with the same
                            // payload; the server tells them apart by the line's own fields.
                            Quotes_Items qii1a = await (await _httpClient.PostAsJsonAsync<itemEntPreCalData>("/AddStockItemToEntityPreCalc", dataPayLoad1a, jsonOptions)).Content.ReadFromJsonAsync<Quotes_Items>(jsonOptions);

                            // A null reply here throws and, through the catch, ends the save with
                            // a toast, leaving any later lines unsaved.
                            qs.QuoteItemID = qii1a.QuoteItemID;
                        }
                        else // non stocked item
                        {
                            itemEntPreCalData dataPayLoad1su = new itemEntPreCalData
                            {
                                activities_Items = PageData,
                                qss = qs
                            };
                            await httpService.setToken();
                            Quotes_Items qii1su = await (await _httpClient.PostAsJsonAsync<itemEntPreCalData>("/AddStockItemToEntityPreCalc", dataPayLoad1su, jsonOptions)).Content.ReadFromJsonAsync<Quotes_Items>(jsonOptions);

                            qs.QuoteItemID = qii1su.QuoteItemID;
                        }
                    }
                    else
                    {
                        await httpService.setToken();
                        Quotes_Items quoteitemF = await _httpClient.GetFromJsonAsync<Quotes_Items>(
                            "/GetQuoteItemsByIDAsync?id=" + qs.QuoteItemID, new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                        // Set when any field differs, so the update call is made only for lines
                        // that really changed.
                        bool add = false;
                        if (quoteitemF.Quantity != qs.Quantity)
                        {
                            quoteitemF.Quantity = qs.Quantity;
                            add = true;
                        }
                        if (quoteitemF.Description != qs.Description)
                        {
                            quoteitemF.Description = qs.Description;
                            add = true;
                        }
                        if (quoteitemF.SupplierID != qs.SupplierID)
                        {
                            quoteitemF.SupplierID = qs.SupplierID;
                            add = true;
                        }
                        if (quoteitemF.TraceableItemId != qs.WhBinTraceableItemId)
                        {
                            quoteitemF.TraceableItemId = qs.WhBinTraceableItemId;
                            add = true;
                        }
                        // BinID is first set from TraceBinID, then compared again with BinItemID
                        // below; when both are checked the BinItemID value is the one sent.
                        if (quoteitemF.BinID != qs.TraceBinID)
                        {
                            quoteitemF.BinID = qs.TraceBinID;
                            add = true;
                        }
                        if (quoteitemF.Barcode != qs.Barcode)
                        {
                            quoteitemF.Barcode = qs.Barcode;
                            add = true;
                        }
                        if (quoteitemF.SerialNumber != qs.SerialNumber)
                        {
                            quoteitemF.SerialNumber = qs.SerialNumber;
                            add = true;
                        }
                        if (quoteitemF.ItemIndex != qs.indexPosition)
                        {
                            quoteitemF.ItemIndex = qs.indexPosition;
                            add = true;
                        }
                        if (quoteitemF.UnitOfMeasureID != qs.UnitofMeasureID)
                        {
                            quoteitemF.UnitOfMeasureID = qs.UnitofMeasureID;
                            add = true;
                        }
                        if (quoteitemF.StockID != qs.StockID)
                        {
                            quoteitemF.StockID = qs.StockID;
                            add = true;
                        }
                        if (quoteitemF.BinID != qs.BinItemID)
                        {
                            quoteitemF.BinID = qs.BinItemID;
                            add = true;
                        }
                        if (quoteitemF.TaxCodesID != qs.TaxCodeID)
                        {
                            quoteitemF.TaxCodesID = qs.TaxCodeID;
                            add = true;
                        }
                        // A null price leaves the stored price as it is, while a null cost is
                        // written through.
                        if (qs.Price.HasValue)
                        {
                            if (quoteitemF.ItemPrice != qs.Price.Value)
                            {
                                quoteitemF.ItemPrice = qs.Price.Value;
                                add = true;
                            }
                        }
                        if (quoteitemF.ItemCost != qs.Cost)
                        {
                            quoteitemF.ItemCost = qs.Cost;
                            add = true;
                        }
                        if (quoteitemF.BundleParent != qs.BundleParent)
                        {
                            quoteitemF.BundleParent = qs.BundleParent;
                            add = true;
                        }
                        if (quoteitemF.BundleGroup != qs.BundleGroup)
                        {
                            quoteitemF.BundleGroup = qs.BundleGroup;
                            add = true;
                        }
                        if (add)
                        {
                            await httpService.setToken();
                            await (await _httpClient.PutAsJsonAsync<Quotes_Items>("/updateQuoteItem", quoteitemF, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                        }
                    }
                }

                await SpinnerObj.HideAsync();
            }
            catch (Exception err)
            {

                await SpinnerObj.HideAsync();
                // Any failure in the steps above lands here; work done on the server before the
                // failure stays done.
                await ToastObjE.ShowAsync(new ToastModel { Title = "Validation", Content = "Save Error:. " + err.Message, CssClass = "e-toast-warning", TimeOut = 3000 });
            }
        }
        #endregion
        async Task installChange(MouseEventArgs args, QuickStockSelection qs)
        {
            canRenderInstall = true;
            await InvokeAsync(StateHasChanged);
            // On platforms other than Android and iOS the wait gives the render started by
            // StateHasChanged time to complete before the dialog is opened.
            if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
            {
                await Task.Delay(1000);
            }
            jobInstallPartDetailsPage.openDialog(qs, PageData.ActivityItemID);
        }
        #region LBI
        public async void onPriceKey(ChangeEventArgs args, QuickStockSelection s)
        {
            int percentConvert = 100;
            s.Discount = 0;
            Tuple<decimal, bool, int?> taxandcomp = await taxtotalsingle(s);
            // Total is quantity times price plus the tax amount, e.g. 2 × 50 with tax 20 gives
            // 120.
            s.totalPrice = s.Quantity * s.Price + taxandcomp.Item1;
            s.OverriddenPrice = true;
            // Discount is the percentage drop from the original price, e.g. original 80 and price
            // 60 give 25; a rise gives a negative value, and an original of 0 gives 0 to avoid
            // dividing by zero.
            if (s.OriginalPrice != 0)
            {
                s.Discount = ((s.OriginalPrice - s.Price) / s.OriginalPrice) * percentConvert;
            }
            else
            {
                s.Discount = 0;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Same recalculation as the handler above for calls without event arguments.
        /// </summary>
        public async void onPriceKey(QuickStockSelection s)
        {
            int percentConvert = 100;
            s.Discount = 0;
            Tuple<decimal, bool, int?> taxandcomp = await taxtotalsingle(s);
            s.totalPrice = s.Quantity * s.Price + taxandcomp.Item1;
            s.OverriddenPrice = true;
            if (s.OriginalPrice != 0)
            {
                s.Discount = ((s.OriginalPrice - s.Price) / s.OriginalPrice) * percentConvert;
            }
            else
            {
                s.Discount = 0;
            }
            StateHasChanged();
        }
        #endregion
        /// <summary>
        /// The price argument is not used; the line's own Price gives the totals and the discount.
        /// </summary>
        public async void onPriceKey(QuickStockSelection s, decimal price)
        {
            int percentConvert = 100;
            s.Discount = 0;
            Tuple<decimal, bool, int?> taxandcomp = await taxtotalsingle(s);
            // Uses s.Price, so the caller must set the line's price before calling.
            s.totalPrice = s.Quantity * s.Price + taxandcomp.Item1;
            s.OverriddenPrice = true;
            if (s.OriginalPrice != 0)
            {
                s.Discount = ((s.OriginalPrice - s.Price) / s.OriginalPrice) * percentConvert;
            }
            else
            {
                s.Discount = 0;
            }
            StateHasChanged();
        }
        #region traceloading
        /// <summary>
        /// Loads a list of traceable stock items associated with the specified stock identifier and updates the related
        /// collection.
        /// </summary>
        /// <remarks>This method sends a request to the server to retrieve traceable stock items for the
        /// given stock ID. The returned items override the existing list, and any items already present in the
        /// collection are removed. This operation must be performed asynchronously and should not be called
        /// concurrently for the same instance, as it modifies shared state. Ensure that the dependent services are
        /// properly initialized before invoking this method.</remarks>
        /// <param name="StockID">The unique identifier of the stock for which traceable items are to be loaded. Must correspond to an
        /// existing stock record.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        private async Task loadTraceStocksList(long StockID)
        {
            // An empty search text with the stock ID asks for the traceable items of that stock.
            getTraceforSelStockMinData dataPayLoad = new getTraceforSelStockMinData
            {
                SearchText = "",
                stockId = StockID
            };
            await httpService.setToken();
            System.Text.Json.JsonSerializerOptions jsonOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Replaces the whole list with the server's reply; a null reply would make the next
            // line throw.
            _stocksTrace = await (await _httpClient.PostAsJsonAsync(
                "/GetTraceableItemsForSelectedStockMini", dataPayLoad, jsonOptions)).Content.ReadFromJsonAsync<List<MiniAllStock>>(jsonOptions);
            // Items already used by a grid row are removed so the same traced item cannot be
            // chosen for two lines.
            _stocksTrace.RemoveAll(x => QuoteItemsGridData.Any(y => y.WhBinTraceableItemId == x.WhBinTraceableItemId));
        }

        /// <summary>
        /// Clears the list of available stock items each time a new stock is selected 
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        private async Task clearStocksList()
        {
            // Set to null, not emptied, so the list has to be loaded again before it is used.
            _stocksTrace = null;
        }
        #endregion


        public async void MoreClick(MenuEventArgs args)
        {
        }

        /// <summary>
        /// Gets or sets the formatted string representing the total monetary amount for all items, including taxes if
        /// applicable.
        /// </summary>
        public string SellingTotal { get; set; }

        /// <summary>
        /// Gets or sets the formatted string representing the total tax amount for the current transaction or cart.
        /// </summary>
        public string TaxTotal { get; set; }
        /// <summary>
        /// Gets or sets the formatted string representing the total cost for the current transaction or cart.
        /// </summary>
        public string CostTotal { get; set; }

        #region switchingtabs
        public async void tabSelected()
        {
        }
        #endregion

        public async void tabSelectedReload()
        {

        }
        public async Task<bool> setDataForPage(long selectedInventory)
        {
            await setDataSources(selectedInventory);
            return true;
        }
        /// <summary>
        /// Executes logic when the component's parameters are set or updated.
        /// </summary>
        /// <remarks>This method is called by the Blazor framework after parameters
        /// are updated and before the component is re-rendered.</remarks>
        /// <returns></returns>
        protected override async Task OnParametersSetAsync()
        {
            // Copies the parameter into a local field so editing state can change inside the
            // component without the parent's value being altered.
            _isEditing = isEditing;
        }

        /// <summary>
        /// Sets the data source for the component based on the specified identifier.
        /// </summary>
        /// <param name="selectedContactsid">The unique identifier of the activity item whose data is to be loaded.</param>
        /// <returns>A task that represents the asynchronous operation. The task result is true once the data has been loaded.</returns>
        public async Task<bool> setDataSources(long selectedContactsid)
        {
            // Removals pending from a previous item are dropped, so they cannot be applied to the
            // newly loaded job.
            deletedData.Clear();
            // for the dropdowns
            await setDropdownSources();
            // the var to pass back up to server to get the right data
            long InventoryID = selectedContactsid;
            await httpService.setToken();
            PageData = await _httpClient.GetFromJsonAsync<Activities_Items>(
                "/GetActivityItemById?id=" + InventoryID.ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            // curS and PageData point to the same loaded object.
            curS = PageData;
            // Units are set before the quote items, which may rely on them for display.
            await setUnits();
            await SpinnerObj.ShowAsync();
            await setQuoteItems();
            await calctotals();
            await SpinnerObj.HideAsync();
            return true;
        }
        private void keyPress()
        {
            // Typing marks the field as being edited so grid actions and list box key handling are
            // held back until blur.
            setEditingLBI(true);
        }

        private void onBlur()
        {
            setEditingLBI(false);
        }

        /// <summary>
        /// Sets a value indicating whether the user is currently editing the LBI field.
        /// </summary>
        /// <param name="args"><see langword="true"/> if the user is editing the LBI field; otherwise, <see langword="false"/>.</param>
        public void setEditingLBI(bool args) { editingLBIInternal = args; }

        /// <summary>
        /// Invoked when an asynchronous action, such as loading data, is about to begin.
        /// </summary>
        /// <param name="args">An <see cref="ActionBeginEventArgs"/> instance containing event data about the action to begin. Setting
        /// the <see cref="ActionBeginEventArgs.Cancel"/> property to <see langword="true"/> prevents the action from
        /// proceeding.</param>
        public void OnActionBegin(ActionBeginEventArgs args) { args.Cancel = this.editingLBIInternal; }

        /// <summary>
        /// Handles key down events for the ListBox item.
        /// </summary>
        /// <param name="args">The event data for the key down event.</param>
        /// <remarks>The default action is prevented unless the LBI field is being edited.</remarks>
        private void ListBoxItemKeyDown(ListBoxKeyDownEventArgs args) { args.PreventDefaultAction = !this.editingLBIInternal; }

    
    }
}
