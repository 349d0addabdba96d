/*
 * Supplies address autocomplete for a customer address dropdown on the estimate page, plus
 * dialog-close and cleanup handlers. Each filter event goes through GetCustAddressList, which
 * swaps cancellation token sources so a newer keystroke cancels the previous search, then starts
 * longrunningaddress without awaiting it. longrunningaddress looks up and caches the company
 * country once, turns it into a two-letter country code, and asks gmm.AutoComplete for
 * suggestions, biased by the user's coordinates when they are known. The suggestions are pushed
 * into AutoCustomerAddress. Shared fields include the two token sources, countryID and
 * userLongLat.
 */
using System.Net.Http.Json;
using System.Net.Http;
using Accelist.FluentValidation.Blazor;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.RichTextEditor;
using System.Threading;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsAuthCore;
using mibetix.MelbeVik.Pages.Requests;
using mibetix.shared.Services;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;
using mibetix.shared.ModelsEx.BingGeocode;
using NS = mibetix.shared.ModelsEx;
using Syncfusion.Blazor.ProgressBar;
using static System.Net.WebRequestMethods;
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesCreate
    {
        protected async System.Threading.Tasks.Task GetCustAddressList(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {
            // On the first call there is no previous source, so the search runs with whatever
            // cancellationTokenSource already holds. Later calls make a fresh source and cancel
            // the previous search's source 10 ms later.
            if (prevcancellationTokenSource != null)
            {
                cancellationTokenSource = new System.Threading.CancellationTokenSource();
                prevcancellationTokenSource.CancelAfter(10);

            }
            // Not awaited, so the handler returns at once and overlapping searches rely on token
            // cancellation rather than ordering.
            longrunningaddress(args, cancellationTokenSource.Token);

            // After these lines prevcancellationTokenSource refers to the source just handed to
            // the search, so the next keystroke cancels it.
            prevcancellationTokenSource = new CancellationTokenSource();
            prevcancellationTokenSource = cancellationTokenSource;


        }
        public async System.Threading.Tasks.Task longrunningaddress(Syncfusion.Blazor.DropDowns.FilteringEventArgs args, CancellationToken cantok)
        {
            // A search whose token was cancelled before it began does no work at all.
            if(cantok.IsCancellationRequested) {
                return;
            }
            try
            {
                string ab = string.Empty;
                // Only two or more characters start a lookup. A single character does nothing, and
                // an empty text clears the list in the branch below.
                if (args.Text != null && args.Text.Length > 1)
                {
                    // Stops the dropdown's built-in filtering, since suggestions come from the
                    // geocoding call instead.
                    args.PreventDefaultAction = true;
                    string countrysearch = "US";

                    // countryID stays 0 until the company country is fetched, so the request is
                    // made once and the result is cached in the field.
                    if (countryID == 0)
                    {
                        await httpService.setToken();
                        var jsonOptions = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        Countries country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", jsonOptions);
                        countryID = country.CountryID;
                    }
                    // Both branches map the same way: 4 gives GB, 1 gives AU, 2 gives CA, and 3 or
                    // any other value gives US. For example, countryID 2 traced here yields "CA".
                    if (userLongLat != null)
                    {
                        countrysearch = "US";
                        if (countryID == 4)
                        {
                            countrysearch = "GB";
                        }
                        if (countryID == 1)
                        {
                            countrysearch = "AU";
                        }

                        if (countryID == 2)
                        {
                            countrysearch = "CA";
                        }
                        if (countryID == 3)
                        {
                            countrysearch = "US";
                        }
                    }


                    else
                    {
                        countrysearch = "US";
                        if (countryID == 4)
                        {
                            countrysearch = "GB";
                        }
                        if (countryID == 1)
                        {
                            countrysearch = "AU";
                        }

                        if (countryID == 2)
                        {
                            countrysearch = "CA";
                        }
                        if (countryID == 3)
                        {
                            countrysearch = "US";
                        }
                    }
                    // Coordinates bias the results only when both are present. They are passed as
                    // strings, and empty strings are passed otherwise.
                    if (userLongLat != null && userLongLat.longitude != null && userLongLat.latitude != null)
                    {
                        if (userLongLat != null)
                        {
                            var gcode = await gmm.AutoComplete(args.Text, countrysearch,
                                userLongLat.longitude.Value.ToString(),
                                userLongLat.latitude.Value.ToString(),
                                cantok);
                            await AutoCustomerAddress.FilterAsync(gcode);

                        }
                    }
                    else
                    {
                        var gcode = await gmm.AutoComplete(args.Text, countrysearch,
                        "",
                       "",
                        cantok);
                        await AutoCustomerAddress.FilterAsync(gcode);


                    }


                    // Requests a re-render through InvokeAsync, because this code may still be
                    // running after the original event handler has returned.
                    await InvokeAsync(StateHasChanged);
                }
                else if (args.Text.Length == 0)
                {
                    // An empty text cancels the event and clears the list, so no earlier
                    // suggestions stay visible.
                    args.Cancel = true;

                    await AutoCustomerAddress.ClearAsync();
                }

            }
            catch (Exception error)
            {
                // Any exception, including cancellation inside AutoComplete, ends the search
                // without changing the list.
                return;
            }
        }

        private async void UserRefChanged(string args)
        {
        }

        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            // The callback gets the entity's OrderID when both exist. Otherwise it gets 0, and is
            // skipped if it is null.
            if (dialogClosed != null && pageDataEntity != null)
            {
                dialogClosed(pageDataEntity.OrderID, useAI, singleTrade);
            }
            else
            {
                dialogClosed?.Invoke(0, useAI, singleTrade);
            }
        }
        public async void DisposeOld()
        {
            // Disposes the held object reference when one is set. The field itself is left
            // unchanged.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
