/*
 * Code-behind for a page that lists a company's users in a Syncfusion grid. It holds the injected
 * HTTP and storage services, references to grid, dropdown, spinner and dialog components, and
 * column-visibility flags. Its handlers are called back by the create, delete, clone and details
 * dialogs: most re-run the quick view with the current QuickViewVal, show or hide the page
 * spinners and clear the flags that render each dialog. Spinners shown in one callback are hidden
 * in a later one, so the callbacks must arrive in pairs, for example deleteDialogSClosed before
 * deleteDialogClosed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Blazored;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using BeforeOpenCloseMenuEventArgs = Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs;
using MenuEventArgs = Syncfusion.Blazor.SplitButtons.MenuEventArgs;
using Syncfusion.Blazor.Navigations;
using Accelist.FluentValidation.Blazor;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using Microsoft.JSInterop.Infrastructure;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Maps;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersList : IDisposable, IAsyncDisposable
    {
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        private DotNetObjectReference<UsersList> ObjectReference;

        /// <summary>
        /// Supplied by an ancestor CascadingValue named "MenuState"; Blazor sets it again whenever
        /// the ancestor's value changes.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        private SfGrid<CompanyUserData> mainDataGrid;

        private SfListBox<string[], CompanyUserData> gridList;

        private ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// The Id strings are what tell these toolbar items apart, so code that matches a clicked
        /// item by Id depends on these exact values.
        /// </summary>
        private ToolbarItem ExcelExport = new ToolbarItem { Text = "Excel Export", PrefixIcon = "fa-solid fa-file-export", TooltipText = "Excel Export", Id = "ExcelExport" };
        private ToolbarItem PrintExport = new ToolbarItem { Text = "Print Export", PrefixIcon = "fa-solid fa-print", TooltipText = "Print Export (currently not functional)", Id = "Print" };
        private ToolbarItem BatchOperations = new ToolbarItem { Text = "Batch Operations", PrefixIcon = "fa-solid fa-layer-group", Id = "BatchOps" };
        private ToolbarItem columnChooser = new ToolbarItem { Text = "Column Chooser", PrefixIcon = "fa-solid fa-table-columns", TooltipText = "Column Chooser", Id = "ColumnOps" };
        private SfDropDownButton BatchOperationsDD;

        private SfDropDownButton DDfilter;

        private SfDropDownList<string, Filter> QuickViewDD;
        private SfDropDownList<string, Filter> rowFilterDD;
        private SfDropDownList<long?, Users_Teams> userTeamsFilterDD;
        private SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        private SfDropDownList<bool?, BoolFilter> IsAdminValDD;
        private SfDropDownList<bool?, BoolFilter> UserTypeValDD;
        private SfButton newButton;

        private SfTextBox searchBox;
        private SfSwitch<bool> hasContract;

        private UsersCreate CreateDialog;

        public AlertDialog AlertDialogs;
        /// <summary>
        /// DeleteDialog starts as a placeholder instance so the null checks in the close handlers
        /// pass before any dialog has opened. DetailsDialog starts null: EditClicked renders the
        /// details dialog while it is null, and detailsDialogClosed sets it back to null.
        /// </summary>
        private UsersDelete DeleteDialog = new();
        private UsersDetails DetailsDialog;

        public bool newDisabled;
        public string QuickViewVal;
        public string rowVal;
        public int? rowUserVal;
        public long? UserTeamsVal;
        public int? HierarchyVal;



        private bool loaded = false;
        private bool initited = false;

        private SfSpinner SpinnerObj;
        private SfSpinner SpinnerObjD;
        public int windowHeight;
        public int windowWidth;


        int countSuppliers { get; set; }
        int countRecentsuppliers { get; set; }


        public bool canRenderDropdowns;
        private bool isPressing = false; //to prevent double press on save button by mistake

        public bool Closed;
        private decimal totalCount;
        private decimal noPages;
        private bool _isEnterprise { get; set; }

        private bool _isHierarchy { get; set; }

        /// <summary>
        /// Created up front so the settings object is never null before any stored column layout is
        /// loaded into it.
        /// </summary>
        private mibetix.shared.ModelsAuthCore.ColumnsVisibility_UsersList columnsVisSettings { get; set; } = new mibetix.shared.ModelsAuthCore.ColumnsVisibility_UsersList();

        public bool IsFiltered = false;

        public Countries companyCountry { get; set; }

        public List<RegionalVocab> regionalVocab { get; set; }

        public List<RenameField> renameFields { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so code can count or enumerate the selection
        /// before any row has been picked.
        /// </summary>
        public List<CompanyUserData> selectedConts { get; set; } = new List<CompanyUserData>();

        public int selectedCont { get; set; }

        public ProfileData profileData { get; set; }

        public compDetailsData company = new();

        public bool exportPerms { get; set; } = false;

        public bool CanRender { get; set; }

        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }
        public bool hasContractBool { get; set; }

        private WrapperSubscriptionDialog wrapSub;

        public bool canshowSub = false;

        public int[] TotalValue;

        public int CCg = 40;

        public bool isDisQB = false;

        private bool isOpening = false;

        public bool Clicked = false;

        public bool? IsAdminVal { get; set; }
        public bool? UserTypeVal { get; set; }

        public bool UserNameColumn { get; set; }
        public bool FullNameColumn { get; set; }
        public bool FullAddressColumn { get; set; }
    

        public bool WorkPhoneColumn { get; set; }
        public bool WorkMobileColumn { get; set; }
        public bool EmailColumn { get; set; }
     

        public bool UserTypeColumn { get; set; }
        public bool UserTeamNameColumn { get; set; }
        public bool IsTeamLeaderColumn { get; set; }
        public bool HierarchyColumn { get; set; }
     

        public bool ModifiedDateColumn { get; set; }
        public bool CreatedDateColumn { get; set; }
        public bool IsLockedOutColumn { get; set; }
        public bool IsApprovedColumn { get; set; }

        public bool Spare1Column { get; set; }
        public bool Spare2Column { get; set; }
        public bool Spare3Column { get; set; }
        public bool Spare4Column { get; set; }
        public bool Spare5Column { get; set; }
        public bool Spare6Column { get; set; }

        public bool SpareDate1Column { get; set; }
        public bool SpareDate2Column { get; set; }
        
        public bool SpareDateTime1Column { get; set; }

        public bool SpareDateTime2Column { get; set; }

        public bool SpareTime1Column { get; set; }

        public bool SpareTime2Column { get; set; }

        public bool SpareNum1Column { get; set; }
        public bool SpareNum2Column { get; set; }
        public bool SpareNum3Column { get; set; }
        public bool SpareNum4Column { get; set; }
        public bool SpareBool1Column { get; set; }
        public bool SpareBool2Column { get; set; }
        public bool SpareBool3Column { get; set; }
        public bool SpareBool4Column { get; set; }
        public bool SpareSelection1Column { get; set; }
        public bool SpareSelection2Column { get; set; }
        public bool SpareSelection3Column { get; set; }
        public bool SpareSelection4Column { get; set; }

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        public string searchName { get; set; }

        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; } = default!;

        public List<CompanyUserData> entityData { get; set; }
        public ObservableCollection<CompanyUserData> GridData { get; set; }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        private bool arefiltersOn { get; set; }

        /// <summary>
        /// Nothing here is awaited, so initialisation finishes at once; newDisabled is set true
        /// here and nothing in this method clears it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
           

            JSscreen = new ScreenSizeJSInterop(JsRuntime);
           
            newDisabled = true;
            
        }

        /// <summary>
        /// Both dates are written to local storage only when the range has a start and an end;
        /// clearing the picker sets the fields to null but leaves the previously stored values
        /// untouched.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    await localStorage.SetItemAsync("searchCustListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchCustListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Update list of Custs after create
        /// </summary>
        /// <param name="refresh"></param>
        public async void customersCreated(bool refresh)
        {
            // Reloads the grid through the current quick view; the refresh argument is ignored.
            // QuickViewVal "3" becomes 3, and a null QuickViewVal becomes 0 because
            // Convert.ToInt32 maps a null string to 0.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        public async void deleteDialogSClosed(bool refresh)
        {
            // Shows the delete spinner when the delete dialog closes; deleteDialogClosed hides it
            // again after the deletion has been handled.
            await SpinnerObjD.ShowAsync();
            
        }

        /// <summary>
        /// Update Transaction data after delete 
        /// </summary>
        /// <param name="refresh"></param>
        public async void deleteDialogClosed(List<CompanyUserData> refresh)
        {
            // Any non-null list, even an empty one, clears the grid selection so rows that no
            // longer exist are not left selected.
            if (refresh != null)
            {
              
                if (mainDataGrid != null)
                {
                    await mainDataGrid.ClearRowSelectionAsync();
                }

            }

            // If the delete was started from an open details dialog, that dialog is closed too.
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            // Order matters: the batch controls and spinner are put away before the reload, so the
            // grid is fetched again with the delete spinner already hidden.
            await hideBatch();
            await SpinnerObjD.HideAsync();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        public async void cloneDialogClosed(bool refresh)
        {
         
            // Unlike the delete path, the grid is reloaded before the details dialog is told to
            // close.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));

            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            StateHasChanged();
        }

        public void ListRenameFieldsUpdate(bool arg)
        {
            // The returned task is not awaited, so this returns before the rename fields arrive;
            // getFieldRN re-renders the page itself once they do.
            getFieldRN();
        }

        /// <summary>
        /// Sets the auth token, then fetches the rename fields for modName into renameFields and
        /// re-renders. It returns true whenever it finishes; any HTTP or JSON exception propagates
        /// to the caller.
        /// </summary>
        public async Task<bool> getFieldRN() //Rename Fields data gathering
        {
            await httpService.setToken();

            // A default CancellationToken can never be cancelled, so the request runs until the
            // HttpClient timeout.
            var _cancToken = new System.Threading.CancellationToken();

            // Passing these options replaces the web defaults GetFromJsonAsync uses otherwise, so
            // property names must match case exactly. Preserve lets the reader resolve $id/$ref
            // metadata in the response.
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            
           renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID=" + modName, jsonSerializerOptions, _cancToken);
           StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the spinner that detailsCreateDialogClosed showed, once the create dialog is ready
        /// to be opened again.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();
            
        }

        /// <summary>
        /// Shows the spinner and removes the create dialog from the render tree. InvokeAsync runs
        /// the re-render on the renderer's context, since the callback may come from a child
        /// component.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();

            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);

            
        }

        public async void canReopen(bool refresht)
        {
            // On Android and iOS the spinner stays visible 200 ms longer before it is hidden.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) await Task.Delay(200);

            // Component references such as SpinnerObj are only assigned after the first render,
            // hence the null check.
            if(SpinnerObj != null)
              await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Called with the ProfileDataID of the user whose details dialog closed. It refreshes that
        /// one row from the server, then reloads teams and layouts and removes the details dialog.
        /// </summary>
        public async void detailsDialogClosed(int refresht)
        {
            try
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                CompanyUserData? est = null;
                if (GridData != null)
                {
                    // When GridData is null or holds no row with this id, the rest of the body is
                    // skipped, including the reset of CanRenderDetails and DetailsDialog.
                    est = GridData.FirstOrDefault(x => x.ProfileDataID == refresht);
                }
              
                if (est != null)
                {
                    await httpService.setToken();

                    var _cancToken = new System.Threading.CancellationToken();

                    JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // Fetches one user's current record by profile id, using the same exact-case,
                    // reference-preserving options as the list fetches.
                    var _estData = await _httpClient.GetFromJsonAsync<CompanyUserData>($"/GetCompanyUsersData?profiledataID=" + refresht.ToString(), jsonSerializerOptions, _cancToken);
                    if (_estData != null)
                    {
                        {
                            // Copies field by field onto the object already in GridData so the
                            // grid keeps the same row instance. Fields not listed here, such as
                            // the spare fields, keep their old values.
                            est.ProfileDataID = _estData.ProfileDataID;
                            est.UserName = _estData.UserName;
                            est.Firstname = _estData.Firstname;
                            est.Surname = _estData.Surname;
                            est.Address1 = _estData.Address1;
                            est.Address2 = _estData.Address2;
                            est.Address3 = _estData.Address3;
                            est.Address4 = _estData.Address4;
                            est.City = _estData.City;
                            est.State = _estData.State;
                            est.ZipCode = _estData.ZipCode;
                            est.Country = _estData.Country;
                            est.WorkPhone = _estData.WorkPhone;
                            est.WorkMobile = _estData.WorkMobile;
                            est.isCompanyAdmin = _estData.isCompanyAdmin;
                            est.IsEngineer = _estData.IsEngineer;
                            est.UserID = _estData.UserID;
                            est.TeamID = _estData.TeamID;
                            est.IsTeamLeader = _estData.IsTeamLeader;
                            est.IsLockedOut = _estData.IsLockedOut;
                            est.IsApproved = _estData.IsApproved;
                            est.CreatedDate = _estData.CreatedDate;
                            est.ModifiedDate = _estData.ModifiedDate;


                            if (mainDataGrid != null)
                            {
                                try
                                {
                                    // Replaces the grid row whose key equals ProfileDataID with
                                    // the updated object; an exception here is caught so the team
                                    // and layout reloads below still run.
                                    await mainDataGrid.SetRowDataAsync(est.ProfileDataID, est);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                // With no grid rendered, the search text is saved and the whole
                                // list is reloaded from the quick view stored in local storage.
                                await SpinnerObj.ShowAsync();
                                await localStorage.SetItemAsync("searchTextUsr", searchText);
                                var _QuickViewVal = await localStorage.GetItemAsync<string>("QuickViewUsr");
                                if (_QuickViewVal != null)
                                {
                                    await quickViewUpdateAsync(Convert.ToInt32(_QuickViewVal));
                                }
                                else
                                {
                                    // With nothing stored, the row count is set to "10" and the
                                    // quick view gets 0, because Convert.ToInt32 turns the null
                                    // string into 0.
                                    rowVal = "10";
                                    await quickViewUpdateAsync(Convert.ToInt32(_QuickViewVal));
                                }

                                await SpinnerObj.HideAsync();
                            }
                        }
                    }

                    await setUsersTeams();

                    if (mainDataGrid != null) //hides spinner already there
                        await mainDataGrid.HideSpinnerAsync();

                    await httpService.setToken();

                    var _cancToken2 = new System.Threading.CancellationToken();

                    JsonSerializerOptions jsonSerializerOptions2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // Refreshes currentCompanyLayoutInfo, with the same serializer settings as the
                    // other requests.
                    currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=21", jsonSerializerOptions2, _cancToken2);
                    // The re-render runs before DetailsDialog is set to null, so the dialog leaves
                    // the render tree while the field still refers to it.
                    CanRenderDetails = false;
                    await InvokeAsync(StateHasChanged);
                    DetailsDialog = null;
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Sets the token, then returns the response body for this dropdown value as plain text.
        /// Any exception from the request gives null, but a failure in setToken is thrown before
        /// the try and reaches the caller.
        /// </summary>
        public async Task<string?> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        
    }
}
