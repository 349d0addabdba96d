/*
 * Runs the estimates list page's first-render setup and the callbacks raised when its child
 * dialogs and menus close. On the first render, OnAfterRenderAsync reads the query string and
 * local storage, fetches subscription, enterprise, company, permission, layout and rename data
 * from the server, and restores the saved filters, page size, date range and search text. It then
 * calls quickViewUpdateAsync to fill GridData and sets CanRender. Dialogs follow one pattern: set
 * a CanRender flag, re-render so the dialog component and its reference exist, wait on desktop,
 * then call openDialog. Close callbacks reverse it by clearing the flag, and detailsDialogClosed
 * refreshes the edited grid row in place from the server.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.Grids;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Inputs;
using System.Runtime;
using System;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.WebUtilities;
using Syncfusion.Blazor.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Options;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesList
    {
        //clone dialog close
        public async void cloneDialogClosed(bool refresht)
        {
            // The grid reference is null until the grid has rendered, so each grid call is
            // guarded.
            if (mainDataGrid != null)
            {
                // Selection is cleared before the reload so no row stays selected that may no
                // longer be in the reloaded list.
                await mainDataGrid.ClearRowSelectionAsync();
            }
            // Paging goes back to the first page because the cloned estimate changes the list that
            // quickViewUpdateAsync loads.
            currentPage = 1;
            await hideBatch();
            // QuickViewVal holds the saved quick-view number as a string, for example "0" when
            // none was stored, and is converted back to an int here.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            if (DetailsDialog != null)
            {
                // The details dialog that launched the clone is closed once the list has been
                // reloaded.
                DetailsDialog.closedD(true);
            }
        }

        //can reopen from create
        public async void canReopenCreate(bool refresht)
        {
            if (SpinnerObj != null)
            {
                // Only hides the list spinner; the create dialog's reference and render flag are
                // left as they are.
                await SpinnerObj.HideAsync();
            }
        }

        //from add screens on close
        public async void detailsCreateDialogClosed(bool refresht)
        {
            if (SpinnerObj != null)
            {
                // The spinner is shown here, and canReopenCreate hides it again once the create
                // dialog reports it can be reopened.
                await SpinnerObj.ShowAsync();
            }
            // Clearing CanRenderCreate removes the create dialog from the render tree, and the
            // following re-render applies that.
            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }

        //can reopen from modal
        public async void canReopen(bool refresht)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                // On Android and iOS the dialog spinner is hidden only after a 200 ms pause.
                // Desktop hides it at once.
                await Task.Delay(200);
            }
            if (SpinnerObjDis != null)
            {
                await SpinnerObjDis.HideAsync();
            }
        }
        // detailsDialog on close function
        public async void detailsDialogClosed(long refresht, bool deleted = false)
        {
            // Shown while the row refreshes. canReopen is the method that hides this spinner.
            if (SpinnerObjDis != null)
            {
                await SpinnerObjDis.ShowAsync();
            }
            // refresht carries the order ID of the estimate the details dialog worked on. A
            // deleted estimate is taken out of GridData rather than fetched again.
            if (deleted)
            {
                var item = GridData.FirstOrDefault(x => x.OrderID == refresht);
                GridData.Remove(item);
            }
            else
            {
                // Only a row already present in GridData is refreshed. An ID not found in the list
                // skips the fetch and goes straight to reloading layouts.
                EstimateSimplified item = GridData.FirstOrDefault(x => x.OrderID == refresht);
                if (item != null)
                {
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        // The token is set again before each request in this file, so every HTTP
                        // call is preceded by setToken.
                        await httpService.setToken();
                        //mobile get call
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The mobile endpoint is paired with a shorter field list. Only the
                        // columns below are copied, and every other field of the row keeps its old
                        // value.
                        EstimateSimplified estItem = await _httpClient.GetFromJsonAsync<EstimateSimplified>($"/GetOrderMob?orderID={refresht.ToString()}", options);
                        // The existing item is changed in place instead of being replaced, so the
                        // same object stays in GridData and can be handed to SetRowDataAsync.
                        item.OrderID = estItem.OrderID;
                        item.UserDefinedID = estItem.UserDefinedID;
                        item.OrderDate = estItem.OrderDate;
                        item.CustomerName = estItem.CustomerName;
                        item.VAT = estItem.VAT;
                        item.Gross = estItem.Gross;
                        item.NET = estItem.NET;
                        item.Profit = estItem.Profit;
                        item.orderStatus = estItem.orderStatus;
                        item.Requeststatus = estItem.Requeststatus;
                        item.groupByMonthYear = estItem.groupByMonthYear;
                    }
                    else
                    {
                        await httpService.setToken();
                        //normal get call
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The desktop path copies the full set of list fields, including
                        // addresses, ERP posting state, dates and all spare fields.
                        EstimateSimplified estItem = await _httpClient.GetFromJsonAsync<EstimateSimplified>($"/GetOrder?orderID={refresht.ToString()}", options);
                        item.OrderID = estItem.OrderID;
                        item.UserDefinedID = estItem.UserDefinedID;
                        item.OrderDate = estItem.OrderDate;
                        item.CustomerName = estItem.CustomerName;
                        item.FullBillingAddress = estItem.FullBillingAddress;
                        item.FullDeliveryAddress = estItem.FullDeliveryAddress;
                        item.VAT = estItem.VAT;
                        item.Gross = estItem.Gross;
                        item.NET = estItem.NET;
                        item.Profit = estItem.Profit;
                        item.orderStatus = estItem.orderStatus;
                        item.TotalInvoiced = estItem.TotalInvoiced;
                        item.ReadyForPosting = estItem.ReadyForPosting;
                        item.PostedToERP = estItem.PostedToERP;
                        item.ERPOrderNumber = estItem.ERPOrderNumber;
                        item.Requeststatus = estItem.Requeststatus;
                        item.isRequest = estItem.isRequest;
                        item.OrderTypeID = estItem.OrderTypeID;
                        item.OrderTypeName = estItem.OrderTypeName;
                        item.groupByMonthYear = estItem.groupByMonthYear;
                        item.CustomerDocNo = estItem.CustomerDocNo;
                        item.OrderTakenBy = estItem.OrderTakenBy;
                        item.RequestedDate = estItem.RequestedDate;
                        item.DeliveryDate = estItem.DeliveryDate;
                        item.InvoiceDate = estItem.InvoiceDate;

                        item.BillingCity = estItem.BillingCity;
                        item.OrderTypeID = estItem.OrderTypeID;
                        item.OrderTypeName = estItem.OrderTypeName;
                        item.BillingState = estItem.BillingState;
                        item.BillingZipCode = estItem.BillingZipCode;
                        item.LastUpdatedBy = estItem.LastUpdatedBy;
                        item.UpdatedDate = estItem.UpdatedDate;
                        item.CreatedBy = estItem.CreatedBy;
                        item.SpareDate1 = estItem.SpareDate1;
                        item.SpareDate2 = estItem.SpareDate2;
                        item.SpareDatetime1 = estItem.SpareDatetime1;
                        item.SpareDatetime2 = estItem.SpareDatetime2;
                        item.SpareTime1 = estItem.SpareTime1;
                        item.SpareTime2 = estItem.SpareTime2;
                        item.SpareNum1 = estItem.SpareNum1;
                        item.SpareNum2 = estItem.SpareNum2;
                        item.SpareBool1 = estItem.SpareBool1;
                        item.SpareBool2 = estItem.SpareBool2;
                        item.SpareBool3 = estItem.SpareBool3;
                        item.SpareBool4 = estItem.SpareBool4;
                        item.SpareDropDown1 = estItem.SpareDropDown1;
                        item.SpareDropDown2 = estItem.SpareDropDown2;
                        item.SpareDropDown3 = estItem.SpareDropDown3;
                        item.SpareDropDown4 = estItem.SpareDropDown4;
                        item.SpareNum3 = estItem.SpareNum3;
                        item.SpareNum4 = estItem.SpareNum4;
                        item.Spare1 = estItem.Spare1;
                        item.Spare2 = estItem.Spare2;
                        item.Spare3 = estItem.Spare3;
                        item.Spare4 = estItem.Spare4;
                        item.Spare5 = estItem.Spare5;
                    }

                    // With a live grid only the edited row is updated. Without one the whole list
                    // is reloaded from the saved quick view.
                    if (mainDataGrid != null)
                    {
                        try
                        {
                            // SetRowDataAsync finds the row by its OrderID key. Any exception is
                            // caught and dropped, so the dialog teardown below still runs.
                            await mainDataGrid.SetRowDataAsync(item.OrderID, item);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    else
                    {
                        // The current search text is saved so that the reload, and later visits,
                        // use the same search.
                        await localStorage.SetItemAsync("searchTextEst", searchText);

                        // The saved quick view is read back here. When it exists, its number
                        // selects the view to reload.
                        string? vv = await localStorage.GetItemAsync<string>("QuickViewEst");
                        if (vv != null)
                        {
                            await quickViewUpdateAsync(Convert.ToInt32(vv));
                        }
                        else
                        {
                            // When nothing is stored, the page size falls back to "10". vv is null
                            // here, and Convert.ToInt32 of a null string gives 0, so quick view 0
                            // is loaded.
                            rowVal = "10";
                            await quickViewUpdateAsync(Convert.ToInt32(vv));
                        }

                    }
                }
            }

            await httpService.setToken();
            //get updated cat layout
            var optionsData = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Layouts for panel 13 are fetched again on every close, because the details dialog
            // may have changed the category layout.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=13", optionsData);
            // The details dialog is taken out of the render tree before its reference is cleared,
            // and the re-render applies the removal.
            CanRenderDetails = false;
            await InvokeAsync(StateHasChanged);
            DetailsDialog = null;
            try
            {
                await httpService.setToken();
                // The user name is fetched and passed to the JS helper's openRefinerParts. A
                // failure in either call is caught and ignored, so the grid spinner is still
                // hidden.
                string uname = await _httpClient.GetStringAsync("/GetUserNameAsync");
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openRefinerParts(uname);
            }
            catch (Exception e)
            {

            }
            if (mainDataGrid != null)
            {
                // Ends the spinner state on the grid once the refresh is done.
                await mainDataGrid.HideSpinnerAsync();
            }
        }
        //export estimates click
        public async void exportClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            // A SubscriptionStatus of 0 counts as no subscription. Every other value allows the
            // export.
            if (company.SubscriptionStatus != 0)
            {
                // The menu is matched on its exact item text, so renaming a menu item in the
                // markup means changing these strings as well.
                if (args.Item.Text == "Estimates as xls")
                {
                    // renderaccex puts the accounts export dialog into the render tree. After the
                    // re-render and the desktop delay, AccountsDialogs refers to the rendered
                    // component.
                    renderaccex = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    // Dialog mode 1 is used for the xls item and mode 4 for csv.
                    AccountsDialogs.openDialog(1);
                }
                if (args.Item.Text == "Estimates as csv")
                {
                    renderaccex = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    AccountsDialogs.openDialog(4); //4 csv
                }
            }
            else ///ERROR NO Subscription
            {
                // The subscription dialog is rendered and opened with the same flag, re-render and
                // delay sequence as the export dialogs.
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required", true, false);
            }
        }
        //save file
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            // The bytes are Base64-encoded so they can cross into JavaScript as a string. The JS
            // call's boolean result is passed back unchanged.
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            return await JSscreen.saveAsFile(filename, Convert.ToBase64String(data));
        }
        //get drop down name
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                // The server's response body is returned as the name for the given drop-down
                // value.
                return await _httpClient.GetStringAsync("/getDropDownValue?value=" + value);
            }
            catch (Exception e)
            {
                // Any request failure becomes a null result, so callers must handle null as well
                // as a name.
                return null;
            }
        }
        /// <summary>
        /// Set true by OnAfterRenderAsync when a saved hierarchy, region, type or stage filter is
        /// restored. It is reset to false before the region, type and stage checks.
        /// </summary>
        private bool arefiltersOn { get; set; }
        /// <summary>
        /// Filled from /GetisSub during the first render and used with subStatus to decide whether
        /// to offer a trial extension.
        /// </summary>
        public bool isSub { get; set; }
        /// <summary>
        /// Marks that isSub has been loaded from the server.
        /// </summary>
        public bool subSet { get; set; }
        /// <summary>
        /// Subscription status from /GetSubStatus, where 0 together with isSub false is treated as
        /// active but not yet subscribed.
        /// </summary>
        public int subStatus { get; set; }

        //after render
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All setup runs only once, after the first render, when JS interop is available and
            // component references such as the spinner may exist.
            if (firstRender)
            {
                // Creates a .NET object reference to this component, kept in ObjectReference.
                ObjectReference = DotNetObjectReference.Create(this);
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                //get if any query strings
                if (QueryHelpers.ParseQuery(this.NavManager.ToAbsoluteUri(this.NavManager.Uri).Query).TryGetValue("estid", out var cV))
                {
                    // The estid query-string value, when present, is stored for the page to use.
                    estid = cV;
                }


                if (localStorage != null)
                {
                    //set web advice
                    webAdvice = await localStorage.GetItemAsync<bool?>("webAdvice");
                }



                // Each request below uses new JsonSerializerOptions with
                // ReferenceHandler.Preserve, so the $id/$ref metadata in the server's JSON is
                // resolved on deserialization.
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                bool isS = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options);

                isSub = isS;
                subSet = true;


                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                int subSt = await _httpClient.GetFromJsonAsync<int>("/GetSubStatus", options);
                subStatus = subSt;

                
                // The window size is read once. windowWidth then decides whether the desktop
                // filters and page-size options are used.
                var windowSizeMethod = JSscreen.getWindowSize();

                WindowDimensions windowSize = await windowSizeMethod;
                windowHeight = windowSize.Height;
                windowWidth = windowSize.Width;

               // Records this page in local storage under LastUserModule.
               await localStorage.SetItemAsStringAsync("LastUserModule", "/Work/EstimatesPages/estimateslist");

                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The hierarchy flag is fetched only for enterprise companies, so _isHierarchy
                // keeps its earlier value for everyone else.
                bool isEnt = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options);
                _isEnterprise = isEnt;
                if (_isEnterprise)
                {
                    await httpService.setToken();

                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    isEnt = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", options);
                    _isHierarchy = isEnt;
                }

                //check cached perms
                PermissionsMini? perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Company details are loaded before the trial check, the export subscription check
                // and the guide loading, all of which read company.
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);

                // For an active but unsubscribed company, the extension offer is shown when less
                // than a day of trial remains.
                if (!(isSub) && subStatus == 0) //active not subscribed yet
                {
                    // TimeSpan.Days truncates toward zero. With 23 hours left it is 0 and passes
                    // the test, and it passes for any already expired trial.
                    if ((company.TrialEndDate - DateTime.Now).Days < 1)
                    {
                        showExtension = true;
                    }
                }


                // The guide lists are reset and reloaded with the company catalog only while CCg
                // is below 1.
                if (CCg < 1)
                {
                    //guide methods
                    gm.guidesLocal.Clear();
                    gm.guides.Clear();
                    gm.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogStart"); //store guides locally

                }

                //get last perms updated date

                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The server's last-update time decides whether the cached permissions can be
                // reused.
                DateTime PermsTime = await _httpClient.GetFromJsonAsync<DateTime>("/GetLastUpdate", options);

                //if not cached or cache is older than required
                if (perms == null || perms.LastUpdated != PermsTime)
                {
                    //query the full DB perms and cache them
                    await httpService.setToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // On this branch the fetched permissions are cached and then applied.
                    perms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options);
                    // The fresh permissions are written to local storage first, so the next load
                    // can compare their LastUpdated with /GetLastUpdate.
                    await localStorage.SetItemAsync("perms", perms);
                    await permissionsMethods.setInitialPermissions(perms);
                }
                else //otherwise set them based on the current cached data
                {
                    // The cached permissions are reused when their LastUpdated equals the server
                    // time exactly.
                    await permissionsMethods.setInitialPermissions(perms);
                }

                //get custom layouts
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Loads the layout entries for panel 13.
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=13", options);

                // The defaults, rename data and menu lists are loaded only while the grid has not
                // yet been allowed to render.
                if (!CanRender)
                {
                    //get defaults
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        //get columns visibility
                        await httpService.setToken();
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The per-profile column visibility is only used on desktop, so mobile
                        // skips this request and getColumnVisInit.
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_OrderList>("/GetProfileColumnsVisibilityEstimate", options);
                    }

                    await httpService.setToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, options);
                    // Every property name of Orders is collected and passed on, so the rename
                    // helpers consider each Orders field.
                    var propertyInfo1 = typeof(Orders).GetProperties();
                    List<string> propertiesToPass = new List<string>();

                    foreach (var rf1 in propertyInfo1) 
                    {
                        propertiesToPass.Add(rf1.Name);
                    }
                    await GetRenamedFieldsVis(false, typeof(Orders), renameFields, propertiesToPass);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await getColumnVisInit();
                    }

                    //get regional vocabs
                    if (company.countryID != null)
                    {
                        await httpService.setToken();
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The country ID is posted as the JSON body. Regional vocabulary is loaded
                        // only when the company has a country.
                        var result = await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, options);
                        List<RegionalVocab> regV = await result.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                        regionalVocab = regV;
                    }
                    await loadActionList();
                    await loadBatchList();
                    await loadExportList();
                    // GetRenamedFields runs after the regional vocab and rename lists are filled,
                    // since it takes both as input.
                    await GetRenamedFields("", typeof(Orders), regionalVocab, renameFields, propertiesToPass);


                }

                //get hierarchy filter value
                if (_isEnterprise)
                {
                    // The hierarchy options are set up before the saved hierarchy filter is
                    // applied to HierarchyVal.
                    await setHierarchy();
                    int? rowUserHierarchyFilterVal = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersEst");
                    if (rowUserHierarchyFilterVal != null)
                    {
                        HierarchyVal = Convert.ToInt32(rowUserHierarchyFilterVal);
                        arefiltersOn = true;
                    }
                }

                //check for row filter
                string? qs = await localStorage.GetItemAsync<string>("QuickViewEst");
                // A stored literal "null" string is treated as absent, and the same rule is used
                // for the row filter and the search text below.
                if (qs == "null") { qs = null; }
                if (qs != null)
                {
                    QuickViewVal = qs;
                }
                else
                {
                    QuickViewVal = "0";
                }
                string? rowFilterVal = await localStorage.GetItemAsync<string>("rowFilterEst");
                if (rowFilterVal == "null") { rowFilterVal = null; }
                // Only desktop windows wider than 767 pixels use the saved page size. Phones and
                // narrow windows always get 8 rows.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    if (rowFilterVal != null)
                    {
                        rowVal = rowFilterVal;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {

                        rowVal = "10";
                        // The default of 10 rows is saved back, so later loads find a stored
                        // value.
                        await localStorage.SetItemAsync("rowFilterEst", rowVal);
                        maxResults = Convert.ToInt32(rowVal);

                    }
                }
                else
                {
                    maxResults = 8;
                }

                // The flag is reset here, so a hierarchy filter restored above does not by itself
                // leave it true.
                arefiltersOn = false;
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {

                    // Each option list is set up before its saved selection is applied, and any
                    // restored selection marks filters as on.
                    await setRegions();
                    int?[]? rowRegionFilterVal = await localStorage.GetItemAsync<int?[]?>("rowRegionFiltersEst");
                    if (rowRegionFilterVal != null)
                    {
                        rowRegionVal = rowRegionFilterVal;
                        arefiltersOn = true;
                    }

                    await setTypes();
                    int?[]? rowTypeFilterVal = await localStorage.GetItemAsync<int?[]?>("rowTypeFiltersEst");
                    if (rowTypeFilterVal != null)
                    {
                        rowTypeVal = rowTypeFilterVal;
                        arefiltersOn = true;
                    }
                    else
                    {
                        // With no saved type filter, types 0 and 1 are both selected by default,
                        // and arefiltersOn is left unchanged.
                        rowTypeVal = new int?[2];
                        rowTypeVal[0] = 0;
                        rowTypeVal[1] = 1;
                    }

                    await setStages();
                    int?[]? rowStageFilterVal = await localStorage.GetItemAsync<int?[]?>("rowStageFiltersEst");
                    if (rowStageFilterVal != null)
                    {
                        rowStageVal = rowStageFilterVal;
                        arefiltersOn = true;
                    }
                }


                DateTime? startValue = await localStorage.GetItemAsync<DateTime?>("searchEstListStartValue");

                if (startValue != null)
                {
                    StartValue = startValue;
                    // A saved start date outside 1754-01-01 to 9998-12-30 falls back to now minus
                    // four years. For example, a stored 0001-01-01 becomes the date four years
                    // ago.
                    if (StartValue < new DateTime(1754, 1, 1))
                    {
                        StartValue = DateTime.Now.AddYears(-4);
                    }
                    if (StartValue > new DateTime(9998, 12, 30))
                    {
                        StartValue = DateTime.Now.AddYears(-4);
                    }
                }
                else
                {
                    StartValue = DateTime.Now.AddYears(-4);
                }

                DateTime? endValue = await localStorage.GetItemAsync<DateTime?>("searchEstListEndValue");
                if (endValue != null)
                {
                    // End dates follow the same range rule, and the fallback is now plus four
                    // years, so the default window spans eight years.
                    EndValue = endValue;
                    if (EndValue < new DateTime(1754, 1, 1))
                    {
                        EndValue = DateTime.Now.AddYears(4);
                    }

                    if (EndValue > new DateTime(9998, 12, 30))
                    {
                        EndValue = DateTime.Now.AddYears(4);
                    }
                }
                else
                {
                    EndValue = DateTime.Now.AddYears(4);
                }


                //set search text
                searchText = await localStorage.GetItemAsync<string>("searchTextEst");
                // A missing or "null" search text becomes an empty string, so searchName and the
                // query always get a non-null value.
                if (searchText == "null") { searchText = null; }
                if (searchText == null)
                {
                    searchText = "";
                }


                searchName = searchText;
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                // When the trial has less than a day left and SubscriptionStatus is 0, the grid is
                // loaded only if company.isSub is true. Otherwise it is left empty and CanRender
                // stays false.
                if ((company.TrialEndDate - DateTime.Now).Days < 1 && company.SubscriptionStatus == 0)
                {
                    if (company.isSub != true)
                    {
                        // An empty collection stands in for the list, and the spinner is hidden
                        // because no load will follow to hide it.
                        GridData = new ObservableCollection<EstimateSimplified>();
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                    else
                    {
                        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                        CanRender = true;

                    }
                }
                else
                {

                    // The saved quick-view number selects which list quickViewUpdateAsync loads,
                    // and CanRender is set only once that load has been awaited.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    CanRender = true;

                }

                // A final re-render shows the restored filters and the loaded grid.
                StateHasChanged();
            }
        }


        //call clone
        public async void callClone(bool args, long? orderID)
        {
            // Cloning needs the EditQuotes permission. Without it only an alert is shown.
            if (permissionsMethods.Permission.EditQuotes)
            {
                // The clone dialog is rendered first, so that after the re-render and the
                // one-second desktop delay CloneDialog refers to a live component.
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a estimate.");
            }
        }

        //delete
        public async void callDelete(bool args, long? orderID)
        {
            // Deleting needs the DeleteQuotes permission and uses the same render-then-open
            // sequence as cloning.
            if (permissionsMethods.Permission.DeleteQuotes)
            {
                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a estimate.");
            }
        }


        protected override async void OnAfterRender(bool firstRender)
        {
            // Does nothing beyond calling the base implementation, and all first-render work is in
            // OnAfterRenderAsync.
            base.OnAfterRender(firstRender);



        }

        //get renamed field
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            // Looks up the saved visibility entry whose typeName equals fieldName. The _type and
            // renameFields arguments are not read.
            renameFieldsDataRet? y = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (y != null)
            {
                // A stored value wins only when its entry is marked isUpdated. For example, an
                // entry with isUpdated true and value false hides the field even when the default
                // passed in is true.
                if (y.isUpdated)
                {
                    return y.value;
                }
            }
            // With no updated entry, the passed default is returned unchanged.
            if (value)
            {
                return true;
            }
            return false;
        }

        //onrowfilterchange
        private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions> args)
        {
            // Only saves the chosen hierarchy value under rowUserHierarchyFiltersEst, where
            // OnAfterRenderAsync restores it on the next load. The grid is not reloaded here.
            await localStorage.SetItemAsync("rowUserHierarchyFiltersEst", args.Value);
        }
    }
}
