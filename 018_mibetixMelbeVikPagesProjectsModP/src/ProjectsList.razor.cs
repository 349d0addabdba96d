/*
 * Code-behind for the page routed at /Work/ProjectPages/ProjectsList, which shows Projects records
 * in a Syncfusion grid with toolbar items, filter dropdowns, date-range pickers and
 * column-visibility flags. The create, delete, clone and details dialogs call back into the
 * handlers here, and each handler reloads the whole list through quickViewUpdateAsync, using the
 * current QuickViewVal as the view number. Each server request made here through _httpClient is
 * preceded by an awaited httpService.setToken call. Both date-range handlers save their chosen
 * range to browser local storage under fixed keys, and only when both ends of the range are set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using RenameField = mibetix.shared.ModelsCore.RenameField;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.SplitButtons;
using mibetix.Administration.AdminPages;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages
{
    [Route("/Work/ProjectPages/ProjectsList")]

    public partial class ProjectsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Variables
        #region to be injected

        [Inject] private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// setToken on this service is awaited before every request made through _httpClient in the
        /// methods below, including the rename-field, layout and dropdown-name lookups.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Supplied by an ancestor component that cascades a value under the name "MenuState", not
        /// by the page's own markup or route.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        DotNetObjectReference<ProjectsList> ObjectReference;
        #endregion

        #region components
        /// <summary>
        /// Blazor assigns component references only after the first render, so code that may run
        /// earlier has to check this grid for null, as deleteDialogClosed does.
        /// </summary>
        SfGrid<Projects> mainDataGrid;
        ToolbarItem ExcelExport;
        ToolbarItem PrintExport;
        ToolbarItem BatchOperations;
        ToolbarItem columnChooser;

        SfToast ToastObj2;
        SfListBox<string[], Projects> gridList { get; set; }
        SfDropDownButton BatchOperationsDD { get; set; }
        SfDropDownButton DDfilter { get; set; }

        SfDropDownList<string, Filter> QuickViewDD;
        SfDropDownList<string, Filter> rowFilterDD;
        SfDropDownList<string, Statuses> projectStatusFilterDD;
        SfDropDownList<string, int?> projectPriFilterDD;


        /// <summary>
        /// Each of these bool? dropdowns pairs with the nullable property of matching name in the
        /// filter values region, so a filter can hold true, false or no value.
        /// </summary>
        SfDropDownList<bool?, BoolFilter> OnRepairValDD;
        SfDropDownList<bool?, BoolFilter> OnSiteValDD;
        SfDropDownList<bool?, BoolFilter> OnHireValDD;
        SfDropDownList<bool?, BoolFilter> IsVehicleValDD;
        SfDropDownList<bool?, BoolFilter> IsEquipmentValDD;
        SfDropDownList<bool?, BoolFilter> InWarrantyValDD;
        SfDropDownList<bool?, BoolFilter> InOtherWarrantyValDD;

        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        public int? HierarchyVal = null;

        SfButton newButton;
        SfTextBox searchBox;
        SfSwitch<bool> hasContract;
        public int CCg = 0;
        public AlertDialog AlertDialogs;
        ProjectsDelete DeleteDialog;

        #endregion

        #region astrix counters
        /// <summary>
        /// Starts false here but is set to true in OnInitializedAsync.
        /// </summary>
        public bool newDisabled = false;

        /// <summary>
        /// The dialog handlers turn this string into a view number with Convert.ToInt32, so null
        /// gives 0 and a non-numeric string throws a FormatException.
        /// </summary>
        public string? QuickViewVal = null;
        public string? rowVal = null;
        public int? rowUserVal = null;

        public string ProjectStatusVal = null;
        public string ProjectPriVal = null;
        
        private bool loaded = false;
        private bool initited = false;

        SfSpinner SpinnerObj;
        public int windowHeight;
        public int windowWidth;

        private int countSuppliers = 0;
        private int countRecentsuppliers = 0;
        private bool isPressing;

        public bool Closed = false;

        private decimal totalCount = 0;
        private decimal noPages = 0;
        #endregion

        #region colviewer setup
        private ScreenSizeJSInterop JSscreen { get; set; }
        ColumnsVisibility_ProjectsList columnsVisSettings { get; set; }
        public bool IsFiltered = false;
        public bool canRenderDropdowns = false;
        public bool enableEndRange { get; set; }
        public compDetailsData company = new compDetailsData();

        private WrapperSubscriptionDialog wrapSub;
        public bool canshowSub = false;

        #endregion
        #region Admin setup stuff

        bool _isEnterprise { get; set; }


        bool _isHierarchy { get; set; }

        public Countries? companyCountry { get; set; }

        public List<RegionalVocab> regionalVocab { get; set; }


        public List<RenameField> renameFields { get; set; }


        #endregion

        #region layout sizes

        public List<Projects> selectedConts { get; set; }

        public int selectedCont { get; set; }

        public bool exportPerms { get; set; }

        /// <summary>
        /// Fixed at three slots, all zero until written.
        /// </summary>
        public int[] TotalValue = new int[3];

        /// <summary>
        /// The arg parameter is ignored, and the task from getFieldRN is discarded, so this returns
        /// before renameFields has been refreshed and any request error is not seen here.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }

        /// <summary>
        /// Fetches the rename entries for the module named by modName, stores them in renameFields
        /// and re-renders. It returns true whenever the request succeeds; if the request fails, the
        /// exception reaches the caller and renameFields keeps its old value.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            // ReferenceHandler.Preserve lets the response use $id/$ref metadata for shared or
            // cyclic objects, and property matching is case-sensitive. modName is joined onto the
            // query string as it stands, with no encoding.
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>(("/GetRenameFieldsForModule?ID=" + modName), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }, CancellationToken.None);

            StateHasChanged();

            return true;
        }

        #region User Panel Limits
        public ProfileData profileData { get; set; }

       
        #endregion
        #endregion

        #region Permissions

        /// <summary>
        /// All permission flags default to true, so every action renders until something sets its
        /// flag to false.
        /// </summary>
        public bool CanRender { get; set; } = true;

        public bool CanRenderCreate { get; set; } = true;
        public bool CanRenderDelete { get; set; } = true;
        public bool CanRenderClone { get; set; } = true;
        public bool CanRenderDetails { get; set; } = true;

        private bool isOpening = false;


        #endregion

        #region filter values

        public bool hasContractBool { get; set; }

        public bool? OnRepairVal { get; set; }
        public bool? OnSiteVal { get; set; }
        public bool? OnHireVal { get; set; }
        public bool? IsVehicleVal { get; set; }
        public bool? IsEquipmentVal { get; set; }
        public bool? InWarrantyVal { get; set; }
        public bool? InOtherWarrantyVal { get; set; }

        public string searchName { get; set; }

        #endregion

        #region column visibility

        public bool NameColumn { get; set; }
        public bool SerialColumn { get; set; }
        public bool TypeColumn { get; set; }
        public bool SubTypeColumn { get; set; }
        public bool CurrentlyAtColumn { get; set; }
        public bool PreviouslyAtColumn { get; set; }
        public bool BelongsToColumn { get; set; }
        public bool AddressColumn { get; set; }
        public bool WarrantyStartColumn { get; set; }
        public bool WarrantyEndColumn { get; set; }
        public bool WarrantyStartColumnOther { get; set; }
        public bool WarrantyEndColumnOther { get; set; }
        public bool OnRepairColumn { get; set; }
        public bool OnSiteColumn { get; set; }
        public bool OnHireColumn { get; set; }
        public bool IsVehicleColumn { get; set; }
        public bool IsEquipmentColumn { get; set; }
        public bool DetailsColumn { get; set; }
        public bool SiteLocaleColumn { get; set; }
        public bool DateAddedColumn { get; set; }
        public bool LastUpdatedColumn { get; set; }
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

        #endregion

        #region Data Request
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Inject] public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject] public NavigationManager uriHelper { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// entityData is a plain list, while GridData is an ObservableCollection, which raises
        /// change notifications when items are added or removed.
        /// </summary>
        public List<Projects> entityData { get; set; }
        public ObservableCollection<Projects> GridData { get; set; }


        public bool Clicked = false;

        /// <summary>
        /// Contains no await, so it completes synchronously; its only effect is to disable the New
        /// button at start-up.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }

        #endregion

        #region Date Range

        /// <summary>
        /// An async void event handler, so exceptions after the first await cannot be caught by the
        /// picker. Both dates are always copied into the fields, but they are saved and a re-render
        /// is requested only when both are non-null. Clearing the range therefore leaves the
        /// previously stored values in local storage.
        /// </summary>
        private async void onChange(RangePickerEventArgs<System.DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchProjectListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchProjectListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Same pattern as onChange, but for the end-date range, with its own fields and its own
        /// pair of storage keys.
        /// </summary>
        private async void onChangeEnd(RangePickerEventArgs<System.DateTime?> args)
        {
            EndStartValue = args.StartDate;
            EndEndValue = args.EndDate;
            if (EndStartValue != null)
            {
                if (EndEndValue != null)
                {
                    await localStorage.SetItemAsync("searchProjectListEndStartValue", EndStartValue);
                    await localStorage.SetItemAsync("searchProjectListEndEndValue", EndEndValue);
                    StateHasChanged();
                }
            }
        }

        #endregion

        #region spare drop down list related

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        #endregion

        /// <summary>
        /// The refresh argument is ignored; the list is reloaded for the current quick view in
        /// every case.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal)); //this will reload the entire list from scratch.
            StateHasChanged();

        }

        //same as create/edit method above, but for the delete modal
        public async void deleteDialogClosed(List<Projects> refresh)
        {

            // The reference may still be null if the dialog closes before the grid has rendered.
            if (mainDataGrid is not null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }

            // Steps run in order: clear the selection, hide the batch controls, then reload the
            // list, so the reload starts with nothing selected.
            await hideBatch();

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal)); //this will reload the entire list from scratch.
            StateHasChanged();
        }

        //same as create/edit method above, but for the clone modal
        public async void cloneDialogClosed(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal)); //this will reload the entire list from scratch.
            StateHasChanged();
        }

        //same as create/edit method above, but for the details modal
        public async void detailsDialogClosed(bool refresh)
        {
            // Besides reloading the list, the layout info is fetched again for the same fixed
            // panel ID, because the details dialog may have changed layouts the page shows.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal)); //this will reload the entire list from scratch.
            await httpService.setToken();
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>(("/GetLayouts?panelID=6"), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }, CancellationToken.None);
            StateHasChanged();
        }
        /// <summary>
        /// Looks up a display name for a numeric dropdown value; for 5 the request path is
        /// "/GetDropDownName?value=5". Any failure of the request, including a non-success status,
        /// returns null. setToken runs outside the try block, so an exception from it still reaches
        /// the caller.
        /// </summary>
        public async Task<string?> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync(("/GetDropDownName?value=" + value), CancellationToken.None);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Replaced as a whole by detailsDialogClosed rather than updated item by item.
        /// </summary>
        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        private bool arefiltersOn { get; set; }

        #endregion

    }


}
