/*
 * Part of the JobsList component: it computes per-job money and duration figures by calling server
 * calculation endpoints, and handles the grid's toolbar, filter panel, selection and navigation
 * events. calcDurations walks a list of job rows and writes each result onto the matching GridData
 * row. calcDurationsSingle makes the same requests for one row but gathers the results into
 * tooltip text. Search and filter state is kept in browser local storage, and reloads go through
 * quickViewUpdateAsync with the saved QuickViewJob value. DataBoundHandler runs after each data
 * bind; it consumes the InitialRender and IsFiltered flags, re-enables buttons and hides the
 * spinner.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using Syncfusion.Blazor.Spinner;
using MatBlazor;
using System.Net.Http.Json;
using System.Net.Http;
using System.Security.Policy;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using System;
using System.Linq;
using mibetix.shared.ModelsCore;
using Customers_Contracts = mibetix.shared.ModelsCore.Customers_Contracts;
using Customers = mibetix.shared.ModelsCore.Customers;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Kanban;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Lists;
using Syncfusion.XlsIO;
using System.Threading;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Builds tooltip text for a job by running the server calculations in sequence and
        /// appending one labelled fragment per result, with no separator between fragments. The
        /// return sits inside the loop, so only the first record of recs is processed. An empty
        /// recs, or a first record whose Job is null, gives "". Any exception, including the
        /// OperationCanceledException raised when canToken is cancelled, is swallowed and yields
        /// "".
        /// </summary>
        private async Task<string> calcDurationsSingle(CancellationToken canToken,List<JobSDEntity> recs)
        {
            try
            {
                string tooltipText = "";

                // ToList copies recs, so the loop enumerates a snapshot even if the caller's list
                // changes during the awaits.
                foreach (var JSDE in recs.ToList())
                {
                    if (JSDE.Job != null)
                    {
                        // setToken is awaited before every request in this method, once per
                        // endpoint call.
                        await httpService.setToken();
                        // A fresh default token goes to each GetFromJsonAsync call, so a request
                        // already in flight runs to completion; canToken is only checked between
                        // requests.
                        var getRecordsCanToken = new CancellationToken();
                        // Property matching is case-sensitive, and Preserve reads $id/$ref
                        // reference metadata; the same settings are rebuilt for every request
                        // below.
                        var jsonOptionss = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The endpoint returns a minute count as a double; a reply of 90 becomes
                        // TimeSpan 01:30:00 and the fragment "Duration: 01:30:00".
                        var duration = await _httpClient.GetFromJsonAsync<double>("/calcDuration?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss, getRecordsCanToken);
                        // A fragment is added only when GridData still holds a row with this ID,
                        // looked up afresh after the await.
                        if (GridData.FirstOrDefault(x => x.ID == JSDE.ID)!= null)
                        {
                            tooltipText += "Duration: " + TimeSpan.FromMinutes(duration).ToString();
                        }
                        
                    }
                    // ThrowIfCancellationRequested throws OperationCanceledException, which the
                    // catch below turns into an empty result, discarding any text already
                    // gathered.
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The net price comes back as a float; Convert.ToDecimal keeps at most
                        // seven significant digits, so a reply of 1234.5678 is appended as
                        // 1234.568.
                        var totNet = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalNetPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        
                        if (GridData.FirstOrDefault(x => x.ID == JSDE.ID)!= null)
                        {
                            tooltipText += "Total Net: " + Convert.ToDecimal(totNet).ToString();
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }


                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The timesheets total is appended under the "Total TimeSheets:" label
                        // with the same float-to-decimal conversion.
                        var val2 = await _httpClient.GetFromJsonAsync<float>("/calculateJobTimesheetsPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        
                        if (GridData.FirstOrDefault(x => x.ID == JSDE.ID)!= null)
                        {
                            tooltipText += "Total TimeSheets: " + Convert.ToDecimal(val2).ToString();
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }

                   
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken3 = new CancellationToken();
                        var jsonOptionss3 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The parts total follows, under "Total Jobs Parts:".
                        var val3 = await _httpClient.GetFromJsonAsync<float>("/calculateJobPartsPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss3, getRecordsCanToken3);
                        
                        if (GridData.FirstOrDefault(x => x.ID == JSDE.ID) != null)
                        {
                            tooltipText += "Total Jobs Parts: " + Convert.ToDecimal(val3).ToString();
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                    // Gross is requested only when QuickViewVal converts to 9. In other quick
                    // views the tooltip has no gross fragment and one request fewer. A value that
                    // cannot be converted throws, and the catch then returns "".
                    if (Convert.ToInt32(QuickViewVal) == 9)
                    {
                        if (JSDE.Job != null)
                        {
                            await httpService.setToken();
                            var getRecordsCanToken2 = new CancellationToken();
                            var jsonOptionss2 = new JsonSerializerOptions()
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            var gross = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalGross?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                            
                            if (GridData.FirstOrDefault(x => x.ID == JSDE.ID) != null)
                            {
                                tooltipText += "Total Gross: " + Convert.ToDecimal(gross).ToString();
                            }
                        }

                        if (canToken.IsCancellationRequested)
                        {
                            canToken.ThrowIfCancellationRequested();
                        }
                    }
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // Tax is fetched in every quick view and is always the last fragment.
                        var tax = await _httpClient.GetFromJsonAsync<float>("/calculateJobTax?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        
                        if (GridData.FirstOrDefault(x => x.ID == JSDE.ID) != null)
                        {
                            tooltipText += "Total Tax: " + Convert.ToDecimal(tax).ToString();
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                    // Returning here ends the method after the first record of recs.
                    return tooltipText;
                }

            }
            catch (Exception ex)
            {
            }

            // Reached when recs is empty or after any swallowed exception.
            return "";
        }
        /// <summary>
        /// Fills the calculated columns of GridData for every job in recs. It makes the same
        /// request sequence as calcDurationsSingle but writes CalcDuration,
        /// TotalCalculatedNetPrice, TotalCalculatedLabour, TotalCalculatedParts, Gross and Tax onto
        /// the matching row instead of building text. Records whose Job is null, or that have no
        /// GridData row with the same ID, leave nothing changed. It does not call StateHasChanged
        /// itself.
        /// </summary>
        private async Task<bool> calcDurations(CancellationToken canToken, List<JobSDEntity> recs)
        {
            try
            {
                // Jobs are handled one at a time, and each request awaits the previous one. N jobs
                // with a non-null Job therefore cost 5N requests, or 6N in quick view 9.
                foreach (var JSDE in recs.ToList())
                {
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        // A new default token is used per request, so cancelling canToken cannot
                        // abort a call that has started; it takes effect at the next check.
                        var getRecordsCanToken = new CancellationToken();
                        var jsonOptionss = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // Minutes become a TimeSpan; a reply of 45.5 yields 00:45:30.
                        var duration = await _httpClient.GetFromJsonAsync<double>("/calcDuration?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss, getRecordsCanToken);
                        // The row is looked up again after every await, so the write lands on
                        // whatever row with this ID GridData holds at that moment, or is skipped.
                        var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                        if (found != null)
                        {
                            found.CalcDuration = TimeSpan.FromMinutes(duration);
                        }
                    }
                    // Checked after each calculation. A cancellation leaves the current job partly
                    // filled and stops before the next request, and rows already written keep
                    // their values.
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var totNet = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalNetPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                        if (found != null)
                        {
                            // The float result is converted to decimal with at most seven
                            // significant digits before it is stored.
                            found.TotalCalculatedNetPrice = Convert.ToDecimal(totNet);
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }


                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var val2 = await _httpClient.GetFromJsonAsync<float>("/calculateJobTimesheetsPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                        if (found != null)
                        {
                            // The timesheets endpoint result is stored as TotalCalculatedLabour.
                            found.TotalCalculatedLabour = Convert.ToDecimal(val2);
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }

                   
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken3 = new CancellationToken();
                        var jsonOptionss3 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var val3 = await _httpClient.GetFromJsonAsync<float>("/calculateJobPartsPrice?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss3, getRecordsCanToken3);
                        var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                        if (found != null)
                        {
                            // The parts endpoint result is stored as TotalCalculatedParts.
                            found.TotalCalculatedParts = Convert.ToDecimal(val3);
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }


                    // Gross is fetched only in quick view 9; in other views the row's Gross keeps
                    // whatever value it already had.
                    if (Convert.ToInt32(QuickViewVal) == 9)
                    {
                        if (JSDE.Job != null)
                        {
                            await httpService.setToken();
                            var getRecordsCanToken2 = new CancellationToken();
                            var jsonOptionss2 = new JsonSerializerOptions()
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            var gross = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalGross?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                            var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                            if (found != null)
                            {
                                found.Gross = Convert.ToDecimal(gross);
                            }
                        }

                        if (canToken.IsCancellationRequested)
                        {
                            canToken.ThrowIfCancellationRequested();
                        }
                    }
                    if (JSDE.Job != null)
                    {
                        await httpService.setToken();
                        var getRecordsCanToken2 = new CancellationToken();
                        var jsonOptionss2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var tax = await _httpClient.GetFromJsonAsync<float>("/calculateJobTax?jobid=" + JSDE.Job.ActivityItemID.ToString(), jsonOptionss2, getRecordsCanToken2);
                        var found = GridData.FirstOrDefault(x => x.ID == JSDE.ID);
                        if (found != null)
                        {
                            // Tax is written last for each job and is fetched in every quick view.
                            found.Tax = Convert.ToDecimal(tax);
                        }
                    }
                    if (canToken.IsCancellationRequested)
                    {
                        canToken.ThrowIfCancellationRequested();
                    }
                }

            }
            catch (Exception ex)
            {
            }


            // Returned on every path, including after a caught exception or cancellation.
            return true;
        }

        /// <summary>
        /// Switch handler that ignores its event arguments and reloads using the quick view saved
        /// under QuickViewJob. A missing key reads as null, which Convert.ToInt32 maps to 0. As
        /// async void, any exception here is not passed back to the component that raised the
        /// event.
        /// </summary>
        public async void totChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            var totOn = await localStorage.GetItemAsync<string>("QuickViewJob");
            await quickViewUpdateAsync(Convert.ToInt32(totOn));
            StateHasChanged();
        }

        public async void searchBoxCreated()
        {

        }
        /// <summary>
        /// Runs when the batch element is created and hides it through initialHideBatch; RowSel
        /// shows it again on selection.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        public int pager { get; set; }

        /// <summary>
        /// Loads one job's figures through calcValsSingleRecord into currentTooltipText, then
        /// re-renders so the open tooltip shows them.
        /// </summary>
        private async void tooltipopened(long jobID)
        {
            currentTooltipText = await calcValsSingleRecord(jobID);
            StateHasChanged();
        }
        /// <summary>
        /// Runs after the grid binds data. It passes a count of 8, or 15 when _isEnterprise is set,
        /// to the Columnchooser interop call, with an element id made from the grid ID plus
        /// "_ccdlg". A failure in that call is ignored, so the flag handling below still runs.
        /// </summary>
        private async void DataBoundHandler()
        {
            int itemsCount = 8;

            if (_isEnterprise)
            {
                itemsCount = 15;
            }
            else
            {
                itemsCount = 8;
            }
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Columnchooser(itemsCount, mainDataGrid.ID + "_ccdlg");
            }
            catch (Exception ee)
            {
            }




            // Flags raised by first render or by applyFilters are consumed by one data bind;
            // resizecomplete is set at the same time.
            if (InitialRender || IsFiltered)
            {
                InitialRender = false;
                IsFiltered = false;
                resizecomplete = true;
            }

            // loaded makes the first-bind setup run once; newDisabled is cleared only then, while
            // butdis is cleared on every bind.
            if (!loaded)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
            }
            butdis = false;

            // Renders the flag changes, then hides the page spinner.
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Saves the search text and reloads from page one with the saved quick view. The grid's
        /// own spinner is used when mainDataGrid exists, otherwise the page SpinnerObj, and the
        /// same choice is made when hiding it.
        /// </summary>
        public async void searchEntity()
        {
            if (null != mainDataGrid)
            {
                await mainDataGrid.ShowSpinnerAsync();
            }
            else
            {
                await SpinnerObj.ShowAsync();
            }
            // A null search is stored as "", so the saved key holds a string.
            if (searchText == null)
            {
                searchText = "";
            }

            await localStorage.SetItemAsync("searchTextJob", searchText);


            // Paging restarts at page 1 so the new search is not shown from a later page.
            currentPage = 1;

            var totOn = await localStorage.GetItemAsync<string>("QuickViewJob");
            if (totOn != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(totOn));

            }
            else
            {
                // With no saved quick view, rowVal becomes "10" and Convert.ToInt32(null) gives 0,
                // so quickViewUpdateAsync(0) runs.
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(totOn));

            }
            if (null != mainDataGrid)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            else
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Resets every filter in the panel. For each list filter, its options are reloaded through
        /// its set method, its local storage key is set to null and the bound value is cleared.
        /// Text filters become "" and the contract switches become false. Unlike applyFilters, it
        /// does not reload the grid; it only re-renders with arefiltersOn false.
        /// </summary>
        public async void clearFilters()
        {
            await setUsers();
            await localStorage.SetItemAsync<int?>("rowUserFiltersJob", null);
            rowUserVal = null;

            await setHierarchy();
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersJob", null);
            HierarchyVal = null;

            await setCustomerRegions();
            await localStorage.SetItemAsync<int?[]>("rowCustomerRegionFiltersJob", null);
            rowCustomerRegionVal = null;

            await setSiteRegions();
            await localStorage.SetItemAsync<int?[]>("rowSiteRegionFiltersJob", null);
            rowSiteRegionVal = null;

            await setSkillsets();
            await localStorage.SetItemAsync<int?[]>("rowSkillsetFiltersJob", null);
            rowSkillsetVal = null;

            await setJobTypes();
            await localStorage.SetItemAsync<int?[]>("rowJobTypeFiltersJob", null);
            rowJobTypeVal = null;
            await setStatuses();
            await localStorage.SetItemAsync<int?[]>("rowStatusFiltersJob", null);
            rowStatusVal = null;
            await setProjects();
            await localStorage.SetItemAsync<int?[]>("rowProjectFiltersJob", null);
            rowProjectVal = null;


            await localStorage.SetItemAsync<string>("rowWorkToDoFiltersJob", null);
            rowWorkToDoVal = "";
            await localStorage.SetItemAsync<string>("rowWorkDoneFiltersJob", null);
            rowWorkDoneVal = "";

            await localStorage.SetItemAsync<bool?>("rowHasContractsSwitchFiltersJob", null);
            enableHasContract = false;
            await localStorage.SetItemAsync<bool?>("rowHasContractsFiltersJob", null);
            hasContractBool = false;

            //date filter
            await localStorage.SetItemAsync<DateTime?>("searchJobCreatedListStartValue", null);
            // Cleared date ranges default to four years either side of the current time, so each
            // range spans eight years centred on now.
            StartValueCreated = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchJobCreatedListEndValue", null);
            EndValueCreated = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync<DateTime?>("searchJobListStartValue", null);
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchJobListEndValue", null);
            EndValue = DateTime.Now.AddYears(4);

            //search
            await localStorage.SetItemAsync<string>("searchTextJob", null);
            // The search is cleared both in storage and in the searchText and searchName fields.
            searchText = "";
            searchName = searchText;

            arefiltersOn = false;
            StateHasChanged();
        }
        /// <summary>
        /// Marks the next data bind as filtered, closes the filter dropdown and reloads with the
        /// saved quick view; DataBoundHandler later clears IsFiltered.
        /// </summary>
        public async void applyFilters()
        {
            IsFiltered = true;
            // shouldClose is set before Toggle. An exception from Toggle is ignored so that the
            // reload below still happens.
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception ee)
            {
            }

            StateHasChanged();
            // A missing QuickViewJob key converts to 0, as in totChanged.
            var totOn = await localStorage.GetItemAsync<string>("QuickViewJob");
            await quickViewUpdateAsync(Convert.ToInt32(totOn));

        }
        /// <summary>
        /// Clears canshowSub when the subscription wrapper closes, removing it on the next render.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }
        /// <summary>
        /// Same closing path as applyFilters, without marking data as filtered or reloading.
        /// </summary>
        public async void closeFilters()
        {
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception ee)
            {

            }
        }
        /// <summary>
        /// Column chooser toolbar action, gated on the company subscription status.
        /// </summary>
        public async void columnSelection(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (company.SubscriptionStatus == mibetix.shared.ModelsAuthCore.StripePaymentStatus.Inactive)
            {
                // canshowSub is raised and rendered first so the wrapper is present before
                // openDialog runs. Outside Android and iOS, a one-second wait comes between the
                // two.
                canshowSub = true;
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
            else
            {
                if (null != mainDataGrid)
                {
                    // Opens the grid's column chooser at position 50,100; nothing happens when the
                    // grid reference is null.
                    await mainDataGrid.OpenColumnChooserAsync(50, 100);
                }
            }
        }
        /// <summary>
        /// The grid spinner is shown for the Excel export and hidden afterwards; nothing runs when
        /// the grid reference is null.
        /// </summary>
        public async void excelEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (null != mainDataGrid)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.ExcelExport();
                await mainDataGrid.HideSpinnerAsync();
            }
        }
        /// <summary>
        /// Same spinner wrapping as excelEx, around the grid's print call.
        /// </summary>
        public async void printEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (null != mainDataGrid)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.Print();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        /// <summary>
        /// A null url becomes "", which NavigationManager resolves against the base URI. Passing
        /// false keeps the navigation client-side, without a full page load.
        /// </summary>
        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url == null ? "" : url, false);
        }

        /// <summary>
        /// Cancels one row selection when Clicked is set and clears the flag, so only that
        /// selection is suppressed and later clicks select normally.
        /// </summary>
        private async void TriggerOpenB(RowSelectingEventArgs<JobSDEntity> args)
        {
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }


        /// <summary>
        /// On a selection that carries data, refreshes selectedConts from the grid's current
        /// selection and shows the batch bar.
        /// </summary>
        private async void RowSel(RowSelectEventArgs<JobSDEntity> args)
        {
            if (args.Data != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();
            }
        }
        /// <summary>
        /// Reads the remaining selected row indexes into TotalValue and hides the batch bar once
        /// none remain.
        /// </summary>
        private async void RowDeSel(RowDeselectEventArgs<JobSDEntity> args)
        {
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

        /// <summary>
        /// Fetches the project record for the job's ProjectID after setToken, with the same
        /// serializer settings as the calculations.
        /// </summary>
        protected async void OpenProject(JobSDEntity job)
        {
            await httpService.setToken();
            var getRecordsCanToken = new CancellationToken();
            var jsonOptionss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            MiniProject projectRet2 = await _httpClient.GetFromJsonAsync<MiniProject>("/GetProjectByIDAsync?projectID=" + job.Job.ProjectID.ToString(), jsonOptionss, getRecordsCanToken);
        }
        /// <summary>
        /// Fetches the contract record for the job's contractID with the same serializer settings.
        /// </summary>
        protected async void OpenContract(JobSDEntity job)
        {
            await httpService.setToken();
            var getRecordsCanToken = new CancellationToken();
            var jsonOptionss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            Customers_Contracts projectRet2 = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetContractByIDAsync?contractID=" + job.Job.contractID.ToString(), jsonOptionss, getRecordsCanToken);
        }
        /// <summary>
        /// Fetches the customer by Site_CustomerID and reads its IsSite flag.
        /// </summary>
        protected async void OpenSite(JobSDEntity job)
        {
            await httpService.setToken();
            var getRecordsCanToken = new CancellationToken();
            var jsonOptionss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            bool? isSite = (await _httpClient.GetFromJsonAsync<Customers>("/SimpleCustomerSearchWithIncludesByID?id=" + job.Site_CustomerID.ToString(), jsonOptionss, getRecordsCanToken)).IsSite;
        }
        /// <summary>
        /// Opens the timesheets card dialog on tpop for this job's ID.
        /// </summary>
        protected async void ClockClicked(JobSDEntity job)
        {
            tpop._timesheetsCard.openDialog(job.ID);
        }


    }
}
