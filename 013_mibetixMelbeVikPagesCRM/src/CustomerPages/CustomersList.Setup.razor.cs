/*
 * Code-behind for the customer list page. On the first render it loads screen size, company
 * details, cached permissions, layouts, column visibility and renamed labels. It then restores the
 * user's saved filters, date range, search text and row count from browser local storage and loads
 * the grid through the chosen quick view. Most server calls follow one pattern:
 * httpService.setToken, then a JSON request using the shared options so $id/$ref references
 * round-trip. The rest handles grid and dialog events, label lookups against lists cached by the
 * rename calls, and persisting filter choices back to local storage.
 */
#region Imports

using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static Microsoft.AspNetCore.Components.Web.RenderMode;
using QuickItem = mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersList.Filter;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http.HttpResults;
using Syncfusion.Blazor.Navigations;
using System.Linq;
using mibetix;

#endregion


namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
    public partial class CustomersList : ComponentBase, IDisposable, IAsyncDisposable
    {
        // The serializer settings of the page's own requests: the back end writes and reads $id/$ref references.
        private readonly JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };

        /// <summary>
        /// All loading runs only on the first render, because screen size, local storage and JS
        /// interop need the browser. The order matters: later steps read state set by earlier ones,
        /// such as company, renameFields and QuickViewVal.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The window size is read once here, and windowWidth later decides whether the
                // desktop filters are restored.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                var dimension = await JSscreen.getWindowSize();
                windowHeight = dimension.Height;
                windowWidth = dimension.Width;



                // Records this page's route under LastUserModule, so the stored value always names
                // the last page whose first render got this far.
                await localStorage.SetItemAsStringAsync("LastUserModule", "/CRM/CustomerPages/customerslist");



                await httpService.setToken();


                // The hierarchy flag is only requested for enterprise companies; otherwise
                // _isHierarchy keeps whatever value it had.
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options);
                if (_isEnterprise == true)
                {
                    await httpService.setToken();
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", options);
                }



                // Cached permissions are compared with the server's last-update stamp. Example:
                // the cache holds LastUpdated 10:00 and the server reports 10:05. The stamps
                // differ, so fresh permissions are fetched and cached. If they match, the cached
                // copy is posted back to the server instead.
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();

                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);
                await httpService.setToken();
                var upd = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", options);

                // A missing cache (perms null) is handled by the same branch as a stale one, so
                // perms.LastUpdated is only read when perms is not null.
                if (perms == null || upd != perms.LastUpdated)
                {
                    await httpService.setToken();
                    var newP = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options);
                    await localStorage.SetItemAsync<PermissionsMini>("perms", newP);
                }
                else
                {
                    await httpService.setToken();
                    var postResult6 = await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms, options);
                    var success6 = await postResult6.Content.ReadFromJsonAsync<bool>(options);
                }



                await httpService.setToken();
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=1", options);

                ObjectReference = DotNetObjectReference.Create(this);

                // The configuration block runs only while CanRender is false. CanRender is set
                // true only after the grid loads at the end of this method.
                if (!CanRender)
                {
                    // Saved column visibility is fetched only on non-Android, non-iOS platforms,
                    // and getColumnVisInit below has the same guard. It reads columnsVisSettings,
                    // so the two guards must stay in step.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await httpService.setToken();
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_CustomerList>("/GetProfileColumnsVisibilityCustomer", options);
                    }
                    await httpService.setToken();
                    // renameFields must be loaded before either rename call below, because both
                    // send it to the server.
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, options);
                    // Collects the name of every public property of Customers. Both rename
                    // requests receive this list as the field names to resolve.
                    PropertyInfo[] properties = typeof(Customers).GetProperties();
                    List<string> propertiesToPass = new List<string>();
                    foreach (var property in properties)
                    {
                        propertiesToPass.Add(property.Name);
                    }
                    await GetRenamedFieldsVis(false, typeof(Customers), renameFields, propertiesToPass);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await getColumnVisInit();
                    }
                    await httpService.setToken();
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options);
                    // Regional vocabulary is requested only when the company has a country. It
                    // must be in place before GetRenamedFields at the end of this block, which
                    // sends it.
                    if (company.countryID is not null)
                    {
                        await httpService.setToken();

                        var postResult8 = await _httpClient.PostAsJsonAsync<long>("/GetRegionalVocabsByID", (long)company.countryID, options);
                        regionalVocab = await postResult8.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                    }

                    // These menus are filled only in this first-load block. Both helpers append,
                    // so a second call would add duplicate entries.
                    await loadActionList();

                    await loadBatchList();

                    await GetRenamedFields("", typeof(Customers), regionalVocab, renameFields, propertiesToPass);
                }

                // Hierarchy options and the saved hierarchy choice are restored only for
                // enterprise companies. The value is the one written by
                // onRowFilterHierarchyChange.
                if (_isEnterprise == true)
                {
                    await setHierarchy();

                    var rowUH = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersCust");

                    if (rowUH != null)
                    {
                        HierarchyVal = Convert.ToInt32(rowUH);
                        arefiltersOn = true;
                    }


                }




                var quick = await localStorage.GetItemAsync<string>("QuickViewCust");
                // Stored strings are checked for the literal text "null" and treated as absent.
                // Quick view falls back to "0", the ID of the All Customers entry built in
                // loadQuickItemList.
                if (quick == "null")
                {
                    quick = null;
                }
                if (quick != null)
                {
                    QuickViewVal = quick;
                }
                else
                {
                    QuickViewVal = "0";
                }

                var row = await localStorage.GetItemAsync<string>("rowFilterCust");
                // Row count and the filter dropdowns are restored only on desktop platforms with a
                // window wider than 767. Elsewhere the grid is fixed at 8 rows and no row setting
                // is read or written.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {


                    if (row == "null")
                    {
                        row = null;
                    }
                    if (row != null)
                    {
                        rowVal = row;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        // The default of 10 rows is written back, so the next load finds a stored
                        // value.
                        await localStorage.SetItemAsync<string>("rowFilterCust", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }
                else
                {
                    maxResults = 8;
                }

                // The flag is cleared here, so only the desktop filters restored below decide
                // whether it ends up true.
                arefiltersOn = false;

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {

                    // Each filter's options are loaded before its saved selection is applied. A
                    // stored value of null leaves that filter unset.
                    await setUsers();

                    var rowU = await localStorage.GetItemAsync<int?>("rowUserFiltersCust");
                    if (rowU != null)
                    {
                        rowUserVal = rowU;
                        arefiltersOn = true;
                    }

                    await setRegions();

                    var rowR = await localStorage.GetItemAsync<int?[]>("rowRegionFiltersCust");
                    if (rowR != null)
                    {
                        rowRegionVal = rowR;
                        arefiltersOn = true;
                    }


                    await setStages();

                    var rowS = await localStorage.GetItemAsync<int?[]>("rowStageFiltersCust");
                    if (rowS != null)
                    {
                        rowStageVal = rowS;
                        arefiltersOn = true;
                    }


                    await setLeadSources();

                    var rowLeadS = await localStorage.GetItemAsync<int?[]>("rowLeadSourceFiltersCust");
                    if (rowLeadS != null)
                    {
                        rowLeadSourceVal = rowLeadS;
                        arefiltersOn = true;
                    }

                    await setLeadStatuses();

                    var rowLeadStat = await localStorage.GetItemAsync<int?[]>("rowLeadStatusFiltersCust");
                    if (rowLeadStat != null)
                    {
                        rowLeadStatusVal = rowLeadStat;
                        arefiltersOn = true;
                    }

                    await setPotentialStatuses();

                    var rowPoStat = await localStorage.GetItemAsync<int?[]>("rowPotentialStatusFiltersCust");
                    if (rowPoStat != null)
                    {
                        rowPotentialStatusVal = rowPoStat;
                        arefiltersOn = true;
                    }


                    await setCustomerTypes();

                    var rctyt = await localStorage.GetItemAsync<int?[]>("rowCustomerTypeFilters");
                    if (rctyt != null)
                    {
                        rowCustomerTypesVal = rctyt;
                        arefiltersOn = true;
                    }
                }



                // A stored start date outside the fixed bounds, or no stored date at all, falls
                // back to four years before now. Example: a stored value in year 1 becomes now
                // minus four years. End dates are handled the same way, falling back to four years
                // ahead.
                var startV = await localStorage.GetItemAsync<DateTime?>("searchCustListStartValue");
                if (startV != null)
                {
                    StartValue = startV;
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

                var endV = await localStorage.GetItemAsync<DateTime?>("searchCustListEndValue");
                if (endV != null)
                {
                    EndValue = endV;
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

                // Search text ends up as an empty string when nothing is stored or the literal
                // "null" is stored. searchName then starts with the same text.
                var search = await localStorage.GetItemAsync<string>("searchTextCust");
                searchText = search;
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;

                // TimeSpan.Days truncates. A trial ending in 12 hours gives 0, and one that ended
                // 12 hours ago also gives 0, so both count as expired. An expired, trialling,
                // non-subscribed company gets an empty grid and CanRender stays unchanged.
                if ((company.TrialEndDate - DateTime.Now).Days < 1 && company.SubscriptionStatus == SubscriptionStatus.Trialling)
                {
                    if (company.isSub != true)
                    {
                        GridData = new ObservableCollection<MiniCustomerSearch>();

                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                }
                else
                {
                    // The grid is loaded through the restored quick view. Only after that is
                    // CanRender set, which stops the configuration block running again.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    CanRender = true;
                }


                // Changes made in OnAfterRenderAsync do not trigger a render on their own, so one
                // is requested explicitly.
                StateHasChanged();
            }

        }

        /// <summary>
        /// Selecting a row in the user list only clears shouldClose; whatever reads that flag
        /// decides the effect.
        /// </summary>
        private async void rowsSelectT(SelectEventArgs<MiniUser> args)
        {
            shouldClose = false;
        }

        /// <summary>
        /// Without the EditCustomers permission no clone dialog is rendered and an alert is shown
        /// instead. With it, CanRenderClone is set and a render is requested before
        /// CloneDialog.openDialog receives the ID.
        /// </summary>
        public async void callClone(bool args, int? orderID)
        {
            if (permissionsMethods.Permission.EditCustomers)
            {
                CanRenderClone = true;

                await InvokeAsync(StateHasChanged);

                // Hack to stop random delay. Adding a small delay seems to load everything needed before drawing
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
            }
        }

        /// <summary>
        /// Same sequence as callClone, gated on DeleteCustomers and using DeleteDialog.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {
            if (permissionsMethods.Permission.DeleteCustomers)
            {
                CanRenderDelete = true;

                await InvokeAsync(StateHasChanged);
                StateHasChanged();
                // Hack to stop random delay. Adding a small delay seems to load everything needed before drawing
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a customer.");
            }
        }
        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }


        /// <summary>
        /// Persists the hierarchy choice under the key that OnAfterRenderAsync reads back on the
        /// next first render.
        /// </summary>
        private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersCust", args.Value);
        }



        /// <summary>
        /// The result comes from allRenameFieldsVis, which GetRenamedFieldsVis fills, so that call
        /// must finish first. A match on fieldName wins only when its isUpdated is true; otherwise
        /// the caller's default value is returned.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {


            var foundFVis = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (foundFVis != null)
            {
                if (foundFVis.isUpdated == true)
                {
                    return foundFVis.value;
                }
            }
            if (value == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A cached entry from allRenameFields wins only when its newValue is true. Otherwise each
        /// regional MergeName in valueF is replaced by its MergeValue, and any leftover braces are
        /// removed. Example: with no matching vocabulary, "{Region}" becomes "Region". valueF and
        /// regionalVocab must not be null, since Replace and foreach would throw.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {


            var foundF = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (foundF != null)
            {
                if (foundF.newValue == true)
                {
                    return foundF.value;
                }
            }
            foreach (var vocab in regionalVocab)
            {
                valueF = valueF.Replace(vocab.MergeName, vocab.MergeValue);
            }
            // Braces are stripped only when both an opening and a closing brace remain, so text
            // with a single stray brace is returned unchanged.
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }
            return valueF;
        }

        /// <summary>
        /// Sends the label, vocabulary, rename list, field names and type name to the server in one
        /// request, then replaces allRenameFields with the reply. The list is cleared first, so
        /// lookups during the request fall through to the defaults. The method returns true once
        /// the reply has been stored.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFields.Clear();
            await httpService.setToken();
            var  renameFieldsData = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };


            var postResult = await _httpClient.PostAsJsonAsync<renameFieldsDatas>("/GetRenamedFieldsNA", renameFieldsData, options);
            var results = await postResult.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
            allRenameFields = results;
            return true;
        }

        /// <summary>
        /// Visibility counterpart of GetRenamedFields. It fills allRenameFieldsVis for
        /// GetRenamedFieldVis and sends the default visibility value instead of vocabulary.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFieldsVis.Clear();
            await httpService.setToken();
            var  renameFieldsData = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            var postResult = await _httpClient.PostAsJsonAsync<renameFieldsData>("/GetRenamedFieldsVisAPINA", renameFieldsData, options);
            var results = await postResult.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
            allRenameFieldsVis = results;
            return true;
        }

        /// <summary>
        /// Called after a customer is saved. It fetches the list-shaped row for that ID and copies
        /// it field by field into a new MiniCustomerSearch.
        /// </summary>
        public async void contactCreated(bool refresh2, Customers customer)
        {
            var newAdd = new MiniCustomerSearch();
            await SpinnerObj.ShowAsync();

            await httpService.setToken();
            var resultMini = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + customer.CustomerID.ToString(), options);

            newAdd.CustomerID = resultMini.CustomerID;

            newAdd.CustomerRef = resultMini.CustomerRef;
            newAdd.Salutaion = resultMini.Salutaion;
            newAdd.CustomerName = resultMini.CustomerName;
            newAdd.FirstName = resultMini.FirstName;
            newAdd.SurName = resultMini.SurName;
            newAdd.isPerson = resultMini.isPerson;
            newAdd.CustomerNameFull = resultMini.CustomerNameFull;
            newAdd.BillingPostalName = resultMini.BillingPostalName;
            newAdd.BillingAddress1 = resultMini.BillingAddress1;
            newAdd.BillingAddress2 = resultMini.BillingAddress2;
            newAdd.BillingAddress3 = resultMini.BillingAddress3;
            newAdd.BillingAddress4 = resultMini.BillingAddress4;
            newAdd.BillingCity = resultMini.BillingCity;
            newAdd.BillingState = resultMini.BillingState;
            newAdd.BillingCountry = resultMini.BillingCountry;
            newAdd.BillingZipCode = resultMini.BillingZipCode;
            newAdd.BillingEmail = resultMini.BillingEmail;
            newAdd.Phone = resultMini.Phone;
            newAdd.Grouping = resultMini.Grouping;

            newAdd.LastupdatedBy = resultMini.LastupdatedBy;
            newAdd.CreatedBy = resultMini.CreatedBy;
            newAdd.Potential = resultMini.Potential;
            newAdd.Lead = resultMini.Lead;
            newAdd.Account = resultMini.Account;
            newAdd.Probability = resultMini.Probability;
            newAdd.ExpectedRevenue = resultMini.ExpectedRevenue;
            newAdd.UserName = resultMini.UserName;
            newAdd.SalesPerson = resultMini.SalesPerson;
            newAdd.OnHoldStatus = resultMini.OnHoldStatus;
            newAdd.OnHold = resultMini.OnHold;
            newAdd.CreditLimit = resultMini.CreditLimit;
            newAdd.ExpectedContractRev = resultMini.ExpectedContractRev;
            newAdd.ContractPeriod = resultMini.ContractPeriod;
            newAdd.CurrentBalance = resultMini.CurrentBalance;
            newAdd.ClosingDate = resultMini.ClosingDate;
            newAdd.LastUpdated = resultMini.LastUpdated;
            newAdd.DateAdded = resultMini.DateAdded;
            // A null region becomes an empty string; every other field is copied as returned.
            newAdd.Region = resultMini.Region != null ? resultMini.Region : "";
            newAdd.SpareDate1 = resultMini.SpareDate1;
            newAdd.SpareDate2 = resultMini.SpareDate2;
            newAdd.SpareDatetime1 = resultMini.SpareDatetime1;
            newAdd.SpareDatetime2 = resultMini.SpareDatetime2;
            newAdd.SpareTime1 = resultMini.SpareTime1;
            newAdd.SpareTime2 = resultMini.SpareTime2;
            newAdd.SpareNum1 = resultMini.SpareNum1;
            newAdd.SpareNum2 = resultMini.SpareNum2;
            newAdd.SpareBool1 = resultMini.SpareBool1;
            newAdd.SpareBool2 = resultMini.SpareBool2;
            newAdd.SpareBool3 = resultMini.SpareBool3;
            newAdd.SpareBool4 = resultMini.SpareBool4;
            newAdd.SpareDropDown1 = resultMini.SpareDropDown1;
            newAdd.SpareDropDown2 = resultMini.SpareDropDown2;
            newAdd.SpareDropDown3 = resultMini.SpareDropDown3;
            newAdd.SpareDropDown4 = resultMini.SpareDropDown4;
            newAdd.SpareNum3 = resultMini.SpareNum3;
            newAdd.SpareNum4 = resultMini.SpareNum4;
            newAdd.Spare1 = resultMini.Spare1;
            newAdd.Spare2 = resultMini.Spare2;
            newAdd.Spare3 = resultMini.Spare3;
            newAdd.Spare4 = resultMini.Spare4;
            newAdd.Spare5 = resultMini.Spare5;
            newAdd.Spare6 = resultMini.Spare6;

            // Inserting at index 0 shows the new customer at the top of the grid without reloading
            // the whole list.
            GridData.Insert(0, newAdd);




            StateHasChanged();
            await SpinnerObj.HideAsync();
        }

        private async Task loadActionList()
        {
            // Adds the two entries of the actions menu.
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Order" });
        }



        /// <summary>
        /// Clone and Delete are always offered, and UnDelete only to admins.
        /// </summary>
        private async Task loadBatchList()
        {
            batchItems.Add(new DropDownMenuItem { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem { Text = "Delete" });
            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem { Text = "UnDelete" });
            }
        }

        /// <summary>
        /// Sets canshowSub so the subscription wrapper is rendered and asks for a render. On
        /// non-mobile platforms it waits one second, then opens the wrapper dialog.
        /// </summary>
        public async void upgrade()
        {
            canshowSub = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            wrapSub.openDialog("", true, false);
        }

        /// <summary>
        /// Builds the quick view entries in a local list and assigns it at the end, replacing
        /// quickViewData in one step. Every entry has the total count appended to its text, for
        /// example "All Customers - 42". The total is also kept in CCg.
        /// </summary>
        private async Task loadQuickItemList()
        {

            quickViewData.Clear();
            List<QuickItem> data = new List<QuickItem>();
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            var countCustomers = await _httpClient.GetFromJsonAsync<int>("/GetCustomersCount", options, CT);
            CCg = countCustomers;
            QuickItem testo = new QuickItem
            {
                ID = "0",
                Text = "All Customers" + " - " + countCustomers.ToString()
            };
            data.Add(testo);



            // Only admins get the Deleted entry, with ID "100" and its own count.
            if (permissionsMethods.isAdmin())
            {
                // Deleted
                var countDeletedCustomers = await _httpClient.GetFromJsonAsync<int>("/GetInactiveCustomersCount", options, CT);
                QuickItem testoDeleted = new QuickItem
                {
                    ID = "100",
                    Text = "Deleted" + " - " + countDeletedCustomers.ToString()
                };
                data.Add(testoDeleted);
            }

            quickViewData = data;
            return;
        }

        /// <summary>
        /// Copies each property of columnsVisSettings onto the public instance property of this
        /// component that has the same name. Settings with no matching component property are
        /// skipped. columnsVisSettings must already be loaded.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {
            foreach (PropertyInfo property in columnsVisSettings.GetType().GetProperties())
            {
                var value = property.GetValue(columnsVisSettings);
                var pName = property.Name;
                var s = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
                if (s != null)
                {

                    s.SetValue(this, value);
                }
            }
            return true;
        }
        private async Task saveColumnOrder()
        {
        }
    }
}
