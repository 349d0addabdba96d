/*
 * Fetches an order from the server when it is opened from the estimates list and checks it for
 * cancelled, expired or declined request states. If none apply, it opens the order in the details
 * dialog. The component also styles the request-status cells of the grid and toggles toolbar
 * visibility. The two EditClicked overloads share the component's isOpening flag, so a second open
 * that starts while one is running does nothing. Both create the details dialog on demand by
 * setting CanRenderDetails, re-rendering and waiting before they call DetailsDialog.openDialog.
 * The first overload also updates cross-database request status and checks the trial and
 * subscription before it opens the dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using System.Text.Json.Serialization;
using mibetix.MelbeVik.Pages.EstimatesMods;
using Syncfusion.Blazor.Spinner;
using System.Threading;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesList : ComponentBase,IDisposable
    {
        /// <summary>
        /// Fetches the order as an Orders model, chooses an alert or opens the dialog, and then
        /// clears the busy flags. Any exception is caught here and shown as an error dialog rather
        /// than passed to the caller.
        /// </summary>
        protected async Task EditClicked(long OrderID, bool isCreate = false, bool blank=false)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // isDisQB and newDisabled are set before any await, so a repeated click that arrives
            // during the awaits below finds isDisQB true and returns at once.
            if (!isDisQB)
            {
                isDisQB = true;
                newDisabled = true;


                try
                {
                    if (!isOpening)
                    {


                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.ShowSpinnerAsync();
                        }

                        // Setting CanRenderDetails makes the markup render the details component,
                        // and the re-render plus delay lets it be created before DetailsDialog is
                        // used. On Android and iOS the delay is skipped.
                        CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }

                        isOpening = true;

                        await httpService.setToken();
                        var ct = new CancellationToken();
                        JsonSerializerOptions options = new()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        mibetix.shared.ModelsCore.Orders? selectedConts = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Orders>("/GetSpecificOrderOnly?orderID=" + OrderID.ToString(),options, ct);
                        // If the fetch returns null, selectedCont keeps its previous value instead
                        // of being overwritten.
                        selectedCont = selectedConts?.OrderID ?? selectedCont;
                        if (selectedConts != null)
                        {
                            // The checks run in order, so a cancelled request takes precedence. An
                            // unwon request whose requestExpires is earlier than the current UTC
                            // time then shows the expired message when DeclinedRequest is null or
                            // false, and "Lost" when it is true. For example, wonRequest null,
                            // requestExpires one hour ago and DeclinedRequest null gives the
                            // expired message. Only when no check matches does the code go on to
                            // open the order.
                            if (selectedConts.cancelRequest == true)
                            {
                                AlertDialogs!.openDialog("Unavailable", "This request was cancelled by its owner.");
                            }
                            else if (selectedConts.wonRequest == null && selectedConts.requestExpires != null && selectedConts.requestExpires < DateTime.UtcNow && (selectedConts.DeclinedRequest == null || selectedConts.DeclinedRequest == false))
                            {
                                AlertDialogs!.openDialog("Unavailable", "This request has expired and is no longer accepting estimates.");
                            } else if(selectedConts.wonRequest == null && selectedConts.requestExpires != null && selectedConts.requestExpires < DateTime.UtcNow && selectedConts.DeclinedRequest == true)
                            {
                                AlertDialogs!.openDialog("Lost", "The builder declined your estimate.");
                            }
                            else
                            {

                                // Picks the first line item that carries an OriginatingOrderID.
                                // Its OrderItemID is sent in the status update below to identify
                                // the originating item.
                                mibetix.shared.ModelsCore.Orders_Items? orditm = selectedConts.Orders_Items.FirstOrDefault(x => x.OriginatingOrderID != null);

                                // For request orders with such an item, the current company is
                                // fetched and sent, together with the requester's company ID, to
                                // SetStatusOfRequestCrossDb before the dialog opens. If
                                // RequesterCompanyID is null, .Value throws, and the catch block
                                // below shows the "Error" dialog.
                                if (selectedConts.isRequest == true && orditm != null)
                                {
                                    await httpService.setToken();
                                    var ct1 = new CancellationToken();
                                    JsonSerializerOptions options1 = new()
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };
                                    mibetix.shared.ModelsAuthCore.Companies? thiscomp = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", options1, ct1);

                                    mibetix.shared.ModelsEx.setStatusOfRequestCrossData argsd = new()
                                    {
                                        compID = selectedConts.RequesterCompanyID.Value,
                                        thiscomp = thiscomp,
                                        originatingorderitemID = orditm.OrderItemID
                                    };

                                    await httpService.setToken();

                                    var ctsd = new CancellationToken();
                                    JsonSerializerOptions optionsssf = new()
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };

                                    HttpResponseMessage httpddd = await _httpClient.PutAsJsonAsync("/SetStatusOfRequestCrossDb", argsd, optionsssf, ctsd);
                                    await httpddd.Content.ReadFromJsonAsync<long>(options);

                                }




                                // TimeSpan.Days truncates toward zero, so a trial ending 20 hours
                                // from now gives 0, which is less than 1. Combined with
                                // SubscriptionStatus 0, that counts as an ended trial. Non-request
                                // orders then get the subscription alert, while request orders
                                // still open in the dialog.
                                if (((company.TrialEndDate - DateTime.Now).Days < 1) && (company.SubscriptionStatus == 0))
                                {
                                    if (selectedConts.isRequest != true)
                                    {
                                        AlertDialogs!.openDialog("Subscription Required", "Subscription is required to view an estimate.");
                                    }
                                    else
                                    {
                                        // Same on-demand creation of the dialog as above, with a
                                        // longer wait, used only while the dialog reference is
                                        // still unset.
                                        if (DetailsDialog == null)
                                        {
                                            CanRenderDetails = true;
                                            await InvokeAsync(StateHasChanged);
                                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                                            {
                                                await Task.Delay(3000);

                                            }
                                        }

                                        await DetailsDialog.openDialog(selectedCont, selectedConts.UserDefinedReference, selectedConts.isRequest, isCreate, subStatus, isSub, false, false, CCg);

                                    }
                                }
                                else
                                {


                                    if (DetailsDialog == null)
                                    {
                                        CanRenderDetails = true;
                                        await InvokeAsync(StateHasChanged);
                                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                                        {
                                            await Task.Delay(3000);

                                        }
                                    }

                                    await DetailsDialog.openDialog(selectedCont, selectedConts.UserDefinedReference, selectedConts.isRequest, isCreate, subStatus, isSub, false, false, CCg);
                                }
                            }
                        }
                        else
                        {
                                AlertDialogs!.openDialog("Failed to open", "Please try again.");
                        }

                        // The grid spinner is hidden if the grid exists. SpinnerObj is hidden
                        // afterwards in either case, so the spinner shown at the start is cleared
                        // on every normal path through this block.
                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.HideSpinnerAsync();
                        }
                        else if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        isOpening = false;
                    }
                    // Also reached when isOpening was already true; the flags set above are then
                    // released without any fetch.
                    newDisabled = false;
                    isDisQB = false;
                }
                catch (Exception ex)
                {
                    // On any failure, the spinner and all three flags are reset so the list can be
                    // clicked again, and the user is asked to retry.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    newDisabled = false;
                    isDisQB = false;
                    isOpening = false;
                                AlertDialogs!.openDialog("Error", "Please try to open again.");
                }
            }
        }



        /// <summary>
        /// Called by the grid for each cell, but only the Requeststatus column is styled, with one
        /// CSS class per status value. "Cancelled" and "Expired" share one class, and any other
        /// value gets no class.
        /// </summary>
        public void CustomizeReqCell(QueryCellInfoEventArgs<mibetix.shared.ModelsEx.EstimateSimplified> args)
        {



            if (args.Column.Field == "Requeststatus")
            {


                Task.Delay(1000);

                if (args.Data.Requeststatus == "Submitted")
                {
                    args.Cell.AddClass(new string[] { "statusr-submitted" });

                }
                else if (args.Data.Requeststatus == "Won")
                {
                    args.Cell.AddClass(new string[] { "statusr-won" });

                }
                else if (args.Data.Requeststatus == "Cancelled" || args.Data.Requeststatus == "Expired")
                {
                    args.Cell.AddClass(new string[] { "statusr-cancelled" });

                }
                else if (args.Data.Requeststatus == "Accepted")
                {
                    args.Cell.AddClass(new string[] { "statusr-accepted" });

                }

            }


        }

        /// <summary>
        /// This overload lets the caller suppress the spinner (showSpin other than 1) and pass
        /// useAI and useMulti on to the dialog. isOpening and its own spinner are reset in a
        /// finally block, while an exception still propagates to the caller.
        /// </summary>
        protected async Task EditClicked(long orderid, bool isCreate = false, int showSpin = 1,bool useAI=false, bool useMulti =false)
        {

            // Only isOpening guards this path; isDisQB and newDisabled are not read or changed
            // here. It can therefore run while the other overload holds isDisQB, but not while
            // that overload holds isOpening.
            if (!isOpening)
            {
            if (showSpin == 1)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
            }

                // Clears the stored "currentExpanded" entry in local storage before the order is
                // opened.
                await localStorage.SetItemAsync<trackExp>("currentExpanded", null);
            isOpening = true;
            try
            {

                await httpService.setToken();
                var ct = new CancellationToken();
                JsonSerializerOptions options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
            // Same endpoint as the first overload, but deserialized as EstimateSearchSimplified.
            // selectedCont is taken from the argument rather than from the response, so it changes
            // even when the fetch returns null.
            mibetix.shared.ModelsEx.EstimateSearchSimplified? selectedConts = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsEx.EstimateSearchSimplified>("/GetSpecificOrderOnly?orderID=" + orderid.ToString(), options, ct);
            selectedCont = orderid;

            if (selectedConts != null)
            {
                // Same ordered checks as the first overload: cancelled first, then expired or
                // declined.
                if (selectedConts.cancelRequest == true)
                {
                        AlertDialogs!.openDialog("Unavailable", "This request was cancelled by its owner.");
                }
                else if (selectedConts.wonRequest == null && selectedConts.requestExpires != null && selectedConts.requestExpires < DateTime.UtcNow && (selectedConts.DeclinedRequest == null || selectedConts.DeclinedRequest == false))
                {
                        AlertDialogs!.openDialog("Unavailable", "This request has expired and is no longer accepting estimates.");
                } else if (selectedConts.wonRequest == null && selectedConts.requestExpires != null && selectedConts.requestExpires < DateTime.UtcNow && selectedConts.DeclinedRequest == true)
                {
                        AlertDialogs!.openDialog("Lost", "The builder declined your estimate.");
                }
                else
                {

                    // If the details component has not been created yet, it is rendered and given
                    // time to exist before openDialog is called on it.
                    if (DetailsDialog == null)
                    {
                        CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);

                        }
                    }



                    // No subscription check or cross-database status update happens before this
                    // call, and useAI and useMulti are passed through to the dialog.
                    await DetailsDialog.openDialog(selectedConts.OrderID, selectedConts.UserDefinedReference, selectedConts.isRequest, isCreate, subStatus, isSub, useAI, useMulti, CCg);
                }
            }
            else
            {
                    // A null response means the order could not be loaded, so the user is asked to
                    // try again.
                    AlertDialogs!.openDialog("Failed to open", "Please try again.");
            }

            }
            finally
            {
            if (showSpin == 1)
            {

                    if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            isOpening = false;
            }

            }
        }




        /// <summary>
        /// Both mouse handlers only set Clicked to true; nothing in these handlers resets it.
        /// </summary>
        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;

        }


        public async void Down(MouseEventArgs args)
        {
            Clicked = true;

        }





        /// <summary>
        /// showBatch and hideBatch set the Excel and print flags to the opposite of this value,
        /// while initialHideBatch leaves those flags unchanged.
        /// </summary>
        public bool IsBatchVisible { get; set; }




        /// <summary>
        /// Hides the batch area without touching the Excel and print flags, then re-renders.
        /// </summary>
        private async Task initialHideBatch()
        {

            IsBatchVisible = false;
            StateHasChanged();
        }
        private async Task hideBatch()
        {
            IsBatchVisible = false;
            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();
        }

        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();
        }


        public void Disposeold()
        {

        }

    }




}
