/*
 * Blazor page at /Objects/AssetPages/AssetsList that holds an asset grid, its filter dropdowns,
 * per-column visibility flags and the create, details, delete and clone dialogs. Callbacks from
 * those dialogs show or hide spinners, update or reload the grid, and clear the CanRender flags so
 * a dialog can be torn down and built again. Requests first await httpService.setToken and then go
 * through the injected HttpClient, with System.Text.Json options that preserve references. Local
 * storage keeps the chosen date range, the search text and the last quick view, so a reload can
 * restore them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Text.Json;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Data;
using mibetix.MelbeVik.TimeSheetCard;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Lists;
using mibetix.Administration.AdminPages;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    [Route("/Objects/AssetPages/AssetsList")]
    public partial class AssetsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken on this service is awaited before every request this file sends through
        /// _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        private DotNetObjectReference<AssetsList> ObjectReference;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        /// <summary>
        /// Each use here is null-checked, because a dialog callback can arrive when no grid is
        /// present.
        /// </summary>
        SfGrid<Assets> mainDataGrid;
        [Inject]
        public NavigationManager uriHelper { get; set; }


        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        public List<Assets> entityData { get; set; }

        /// <summary>
        /// The four toolbar items start with Visible = false.
        /// </summary>
        ToolbarItem ExcelExport = new ToolbarItem { Text = "Excel", PrefixIcon = "tb-icons e-des-excelexport", Align = ItemAlign.Left, Visible = false };
        ToolbarItem PrintExport = new ToolbarItem { Text = "Print", PrefixIcon = "tb-icons e-icons e-print", Align = ItemAlign.Left, Visible = false };
        ToolbarItem BatchOperations = new ToolbarItem { Text = "Batch Operations", PrefixIcon = "tb-icons e-icons update-icon", Align = ItemAlign.Left, Visible = false };
        ToolbarItem columnChooser = new ToolbarItem { Text = "Chooser", PrefixIcon = "tb-icons far fa-table", Align = ItemAlign.Left, Visible = false };

        /// <summary>
        /// Only sets newDisabled to true here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }



        SfDropDownButton BatchOperationsDD;
        public bool newDisabled;

        SfDropDownButton DDfilter;
        // Quick Filter Dropdown button start
        SfDropDownList<string, Filter> QuickViewDD;
        public string QuickViewVal;

        /// <summary>
        /// Both range ends are copied every time, but they are saved to local storage and a
        /// re-render is requested only when both are set. Clearing one end changes the fields and
        /// leaves the stored pair as it was.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue != null && EndValue != null)
            {
                await localStorage.SetItemAsync<DateTime?>("searchAssListStartValue", StartValue);
                await localStorage.SetItemAsync<DateTime?>("searchAssListEndValue", EndValue);
                this.StateHasChanged();
            }
        }




        /// <summary>
        /// The Task from getFieldRN is not awaited, so the call returns before the rename fields
        /// arrive, and an exception from the request is not seen by this method.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }

        /// <summary>
        /// Loads the rename fields for modName, re-renders, and returns true when the request
        /// succeeds. A failed request throws instead of returning false.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            // With case-insensitive matching off, JSON property names must match the model
            // exactly. Preserve reads $id/$ref metadata back into shared object references.
            JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, options);
            this.StateHasChanged();
            return true;
        }


        SfDropDownList<string, Filter> rowFilterDD;
        public string rowVal;
        public int? rowUserVal;

        SfDropDownList<string, Assets_Types> assetTypeFilterDD;
        public string AssetTypeVal;

        SfDropDownList<string, Assets_SubTypes> assetSubTypeFilterDD;
        public string AssetSubTypeVal;


        /// <summary>
        /// Each yes/no filter is a nullable bool bound to a BoolFilter dropdown.
        /// </summary>
        SfDropDownList<bool?, BoolFilter> OnRepairValDD;
        public bool? OnRepairVal { get; set; }

        SfDropDownList<bool?, BoolFilter> OnSiteValDD;
        public bool? OnSiteVal { get; set; }

        SfDropDownList<bool?, BoolFilter> OnHireValDD;
        public bool? OnHireVal { get; set; }

        SfDropDownList<bool?, BoolFilter> IsVehicleValDD;
        public bool? IsVehicleVal { get; set; }

        SfDropDownList<bool?, BoolFilter> IsEquipmentValDD;
        public bool? IsEquipmentVal { get; set; }

        SfDropDownList<bool?, BoolFilter> InWarrantyValDD;
        public bool? InWarrantyVal { get; set; }

        SfDropDownList<bool?, BoolFilter> InOtherWarrantyValDD;
        public bool? InOtherWarrantyVal { get; set; }

        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        public int? HierarchyVal;

        /// <summary>
        /// Reloads the current quick view. Convert.ToInt32 turns a null QuickViewVal into 0 and
        /// throws FormatException on non-numeric text.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            this.StateHasChanged();

        }

        /// <summary>
        /// Steps run in this order: clear the grid selection, close an open details dialog, hide
        /// the batch controls, then reload the quick view. The list passed in is not read.
        /// </summary>
        public async void deleteDialogClosed(List<Assets> refresh)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }

            await this.hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }
        /// <summary>
        /// Unlike the delete path, the quick view is reloaded before the details dialog is told to
        /// close.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {

            await this.hideBatch();

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            this.StateHasChanged();
        }
        /// <summary>
        /// Hides the spinner that detailsCreateDialogClosed showed.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();

        }
        /// <summary>
        /// InvokeAsync lets the re-render run from a callback outside the render context. Clearing
        /// CanRenderCreate removes the create dialog. The spinner stays up until canReopenCreate
        /// hides it.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;

            await InvokeAsync(StateHasChanged);


        }

        /// <summary>
        /// On Android and iOS, hiding the spinner waits 200 ms first.
        /// </summary>
        public async void canReopen(bool refresht)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }
        /// <summary>
        /// Refreshes one row after the details dialog closes, or reloads the list if that is not
        /// possible. Then it reloads the layouts and drops the dialog reference.
        /// </summary>
        public async void detailsDialogClosed(Guid refresht)
        {
            await SpinnerObj.ShowAsync();
            // Whatever this finds is overwritten by the result of the try block below.
            var cont = GridData.FirstOrDefault(x => x.AssetID == refresht);

            await httpService.setToken();
            JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            // The asset id is posted as the JSON body. If the request fails or the server returns
            // an empty body, cont is null and the list is reloaded instead.
            try
            {
                var response = await _httpClient.PostAsJsonAsync("/GetAssetForListById", refresht, options);
                response.EnsureSuccessStatusCode();
                cont = await response.Content.ReadFromJsonAsync<Assets>(options);
            }
            catch (Exception)
            {
                cont = null;
            }


            if (mainDataGrid != null && cont != null)
            {
                // Replaces the grid row whose key is cont.AssetID with the server's copy.
                await mainDataGrid.SetRowData(cont.AssetID, cont);
            }
            else
            {
                // Without a grid or a refreshed row, the search text is saved and the stored quick view is reloaded.
                await localStorage.SetItemAsync("searchTextAss", searchText);
                // A stored quick view is used when there is one. Otherwise rowVal becomes "10" and
                // Convert.ToInt32(null) gives quick view 0.
                string QNull = await localStorage.GetItemAsync<string>("QuickViewAss");
                if (QNull != null)
                {
                    await quickViewUpdateAsync(Convert.ToInt32(QNull));
                }
                else
                {
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(QNull));
                }

            }

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            //needed to destroy and rebuild details dialog in case enviroment change (companyid) has caused list dropdown changes.
            CanRenderDetails = false;
            await httpService.setToken();
            options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            // Fetched again here, so the rebuilt details dialog gets the current layout list.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=6", options);
            await InvokeAsync(StateHasChanged);
            // With the reference set to null, later delete and clone callbacks skip closedD until
            // a new dialog instance is assigned.
            DetailsDialog = null;

        }

        /// <summary>
        /// Returns the response body as text, or null if the request or token step inside the try
        /// fails.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }



        /// <summary>
        /// Close callbacks show this spinner, and canReopen and canReopenCreate hide it.
        /// </summary>
        SfSpinner SpinnerObj;

        private bool loaded = false;

        private bool initited = false;

        #region deviceFunctions
        private ScreenSizeJSInterop JSscreen { get; set; }
        public int windowHeight;
        public int windowWidth;
        #endregion

        #region dropDownFunctions

        /// <summary>
        /// Dropdown content is allowed to render only once a dropdown button first opens. Setting
        /// Cancel to false lets the menu open, and shouldClose is reset.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            this.canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }
        public bool canRenderDropdowns = false;

        private int countSuppliers;

        private int countRecentsuppliers;

        SfListBox<string[], Assets> gridList;

        #endregion
        public int CCg = 0;

        SfButton newButton;

        bool isPressing = false;

        #region SearchFunctions

        SfTextBox searchBox;

        #endregion

        public bool Closed;
        /// <summary>
        /// Both values are decimal.
        /// </summary>
        private decimal totalCount = 0;
        private decimal noPages = 0;

        private ColumnsVisibility_AssetsList columnsVisSettings;

        public bool hasRendered;

        public bool IsFiltered = false;

        #region ToastMessageVariales




        SfToast ToastObj2;


        AssetsCreate CreateDialog;
        AssetsDetails DetailsDialog;
        public AlertDialog AlertDialogs;

        AssetsDelete DeleteDialog;
        AssetsClone CloneDialog;

        public compDetailsData company;


        #endregion

        /// <summary>
        /// Nullable, so a missing cascading authentication state leaves this null.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState>? authenticationStateTask { get; set; }






        public Countries companyCountry { get; set; }


        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        public List<RegionalVocab> regionalVocab { get; set; }

        public List<RenameField>? renameFields { get; set; }
        private WrapperSubscriptionDialog wrapSub;
        public bool canshowSub = false;

        public List<Assets> selectedConts { get; set; }
        public Guid selectedCont { get; set; }

        public ProfileData profileData { get; set; }

        SfSwitch<bool> hasContract;

        public bool hasContractBool { get; set; }
        private bool arefiltersOn { get; set; }

        /// <summary>
        /// Used by detailsDialogClosed to look up the current row by AssetID.
        /// </summary>
        public ObservableCollection<Assets>? GridData { get; set; }

        public int[] TotalValue = new[] { 10, 20, 30, 40 };



        public bool exportPerms { get; set; } = false;

        public bool isDisQB = false;

        private bool isOpening = false;

        public bool Clicked = false;

        /// <summary>
        /// detailsCreateDialogClosed clears CanRenderCreate and detailsDialogClosed clears
        /// CanRenderDetails, which removes those dialogs from the render tree.
        /// </summary>
        public bool CanRender { get; set; }
        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }

        /// <summary>
        /// One flag per grid column, with Spare fields grouped by value type.
        /// </summary>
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

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        #region SearchFunctions
        public string searchName { get; set; }

        #endregion

        /// <summary>
        /// Loaded from /GetLayouts with panelID=6 in detailsDialogClosed.
        /// </summary>
        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }





    }
}
