using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using System.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Data;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Inputs;
using static System.Net.WebRequestMethods;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Http.Features;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.Administration.AdminPages;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    [Route("/Purchasing/PurchaseOrdersPages/PurchaseOrdersList")]
    public partial class PurchaseOrdersList :ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        #region Profile Data

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares JSscreen (the interop has no parameterless constructor)
        private ScreenSizeJSInterop JSscreen { get; set; } = new ScreenSizeJSInterop();
#endif

        private bool _isEnterprise { get; set; }

        private bool _isHierarchy { get; set; }

        #endregion Profile Data

        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        public Countries companyCountry { get; set; }

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public List<RegionalVocab> regionalVocab { get; set; } = new List<RegionalVocab>();
#endif

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public List<RenameField> renameFields { get; set; } = new List<RenameField>();
#endif

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public List<PurchaseOrdersSimplified> selectedConts { get; set; } = new List<PurchaseOrdersSimplified>() { };
#endif

        public long selectedCont { get; set; } = 0;        

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        private DotNetObjectReference<PurchaseOrdersList> ObjectReference;
#endif
        private SfListBox<string[], PurchaseOrdersSimplified> gridList;
        private SfGrid<PurchaseOrdersSimplified> mainDataGrid;
        ToolbarItem ExcelExport = new ToolbarItem() { PrefixIcon = "fas fa-file-excel", Id = "ExcelExport", Text = "Export to Excel", TooltipText = "Export to Excel" };
        ToolbarItem PrintExport = new ToolbarItem() { PrefixIcon = "fas fa-print", Id = "PrintExport", Text = "Print", TooltipText = "Print" };
        ToolbarItem BatchOperations = new ToolbarItem() { Id = "BatchOperations", Text = "", TooltipText = "Export" };
        ToolbarItem columnChooser = new ToolbarItem() { PrefixIcon = "fas fa-columns", Id = "columnChooser", TooltipText = "Column Chooser" };

        public ProfileData profileData { get; set; } = new ProfileData();

        public bool exportPerms { get; set; }

        public bool CanRender { get; set; }
        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }

        public bool hasContractBool { get; set; } = false;
        public bool enableHasContract { get; set; } = true ;

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Inject]
        public NavigationManager uriHelper { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public List<PurchaseOrdersSimplified> entityData { get; set; }
#endif

#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public ObservableCollection<PurchaseOrdersSimplified> GridData { get; set; }
#endif
        SfDropDownButton ExportOperationsDDInv;
        SfDropDownButton BatchOperationsDD;
        SfDropDownButton DDfilter;
        SfDropDownList<string, Filter> QuickViewDD;
        SfDropDownList<string, Filter> rowFilterDD;
        SfMultiSelect<int?[], Regions> rowFilterRegions;
        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;

        public int? HierarchyVal;
        public bool ReferenceColumn { get; set; } = true;
        public bool ERPOrderNoColumn { get; set; } = true;
        public bool OrderDateColumn { get; set; } = true;
        public bool SupplierColumn { get; set; } = true;
        public bool AddressColumn { get; set; } = true;
        public bool DeliveryAddressColumn { get; set; } = true;
        public bool ReadyToPostColumn { get; set; } = true;
        public bool PostedColumn { get; set; } = true;
        public bool ERPRefColumn { get; set; } = true;
        public bool AmountRemainingColumn { get; set; } = true;
        public bool TakenByColumn { get; set; } = true;
        public bool SupplierRefColumn { get; set; } = true;
        public bool CurrentPaymentTermColumn { get; set; } = true;
        public bool RequestedDateColumn { get; set; } = true;
        public bool DeliveryDateColumn { get; set; } = true;
        public bool OverallTaxColumn { get; set; } = true;
        public bool CityColumn { get; set; } = true;
        public bool StateColumn { get; set; } = true;
        public bool PostCodeColumn { get; set; } = true;
        public bool LastupdatedByColumn { get; set; } = true;
        public bool UpdatedDateColumn { get; set; } = true;
        public bool CreatedByColumn { get; set; } = true;
        public bool StatementMemoColumn { get; set; } = true;
        public bool Spare1Column { get; set; } = true;
        public bool Spare2Column { get; set; } = true;
        public bool Spare3Column { get; set; } = true;
        public bool Spare4Column { get; set; } = true;
        public bool Spare5Column { get; set; } = true;
        public bool Spare6Column { get; set; } = true;
        public bool SpareDate1Column { get; set; } = true;
        public bool SpareDate2Column { get; set; } = true;
        public bool SpareDateTime1Column { get; set; } = true;
        public bool SpareDateTime2Column { get; set; } = true;
        public bool SpareTime1Column { get; set; } = true;
        public bool SpareTime2Column { get; set; } = true;
        public bool SpareNum1Colimn { get; set; } = true;
        public bool SpareNum2Column { get; set; } = true;
        public bool SpareNum3Column { get; set; } = true;
        public bool SpareNum4Column { get; set; } = true;
        public bool SpareBool1Column { get; set; } = true;
        public bool SpareBool2Column { get; set; } = true;
        public bool SpareBool3Column { get; set; } = true;
        public bool SpareBool4Column { get; set; } = true;
        public bool SpareSelection1Column { get; set; } = true;
        public bool SpareSelection2Column { get; set; } = true;
        public bool SpareSelection3Column { get; set; } = true;
        public bool SpareSelection4Column { get; set; } = true;

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        private SfButton newButton;

        private SfTextBox searchBox;

        private SfSwitch<bool> hasContract;

        private UsersDropDownListField userDDList;

        public string searchName { get; set; } = "";

        #region Toast

        SfToast ToastObj2;
        public int CCg = 0;

        #endregion Toast

        public AlertDialog AlertDialogs;
        public ConfirmDialog ConfirmDialogs;
        public AccountsExport AccountsDialogs = new AccountsExport();

        private PurchaseOrdersDelete DeleteDialog;

        private PurchaseOrdersClone CloneDialog;

        public bool newDisabled;
        public string QuickViewVal;
        public string? rowVal;
        public int? rowUserVal;
        public int?[] rowRegionVal;
        public int?[] rowStageVal;
        public int?[] rowLeadSourceVal;
        public int?[] rowLeadStatusVal;
        public int?[] rowPotentialStatusVal;
        public int?[] rowCustomerTypesVal;

        bool loaded = false;

        bool initited = false;

        SfSpinner SpinnerObj;
        public bool renderaccounts = false;

        public int windowHeight;

        public int windowWidth;

        int countSuppliers = 0;
        int countRecentsuppliers = 0;

        public bool canRenderDropdowns;
#if false // built once: PurchaseOrdersList.FieldsAndDisposal.razor.cs declares these, with initial values
        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }
#endif

        bool isPressing;
        public bool Closed = true;

        decimal totalCount = 0;

        decimal noPages = 0;

        ColumnsVisibility_POList columnsVisSettings { get; set; } = new();

        public bool IsFiltered = false;

        public compDetailsData company = new compDetailsData();
        WrapperSubscriptionDialog wrapSub { get; set; } = new WrapperSubscriptionDialog();

        public bool canshowSub = true;

        public int[] TotalValue;

        bool isOpening = false;

        
        public bool Clicked = false;

        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    await localStorage.SetItemAsync("searchPOListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchPOListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }

        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }

        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();

            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID={modName}", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            StateHasChanged();

            return true;
        }

        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        public async void deleteDialogClosed(List<PurchaseOrders> refresh)
        {
            if (mainDataGrid != null)
                await mainDataGrid.ClearRowSelectionAsync();
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }
        public async void cloneDialogClosed(bool refresh)
        {
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        public async void detailsDialogClosed(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));

            await httpService.setToken();

            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=4", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            StateHasChanged();
        }

        public async void exportClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Purchase Orders as xls") { renderaccounts = true; await InvokeAsync(StateHasChanged);if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) await Task.Delay(1000); AccountsDialogs.openDialog(3); }
            if (args.Item.Text == "Purchase Orders as csv") { renderaccounts = true; await InvokeAsync(StateHasChanged); if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) await Task.Delay(1000); AccountsDialogs.openDialog(6); }
        }

        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            return await JSscreen.saveAsFile(
                filename,
                Convert.ToBase64String(data));
        }

        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());

            }
            catch (Exception e)
            {
                return null;
            }


        }

        private bool arefiltersOn { get; set; } = false;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                var val = await JSscreen.getWindowSize();
                windowHeight = val.Height;
                windowWidth = val.Width;
                await localStorage.SetItemAsStringAsync("LastUserModule", "/Purchasing/PurchaseOrdersPages/PurchaseOrdersList");

                await httpService.setToken();

                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                if (_isEnterprise)
                {
                    await httpService.setToken();

                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }

                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();

                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                await httpService.setToken();

                var lastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                if ((perms != null) && (lastUpdate == perms.LastUpdated))
                {
                    await httpService.setToken();

                    var responseUpdate = await (await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    })).Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }
                else
                {
                    await httpService.setToken();

                    perms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    await localStorage.SetItemAsync("perms", perms);
                }

                await httpService.setToken();

                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=4", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                ObjectReference = DotNetObjectReference.Create(this);

                CanRenderDetails = true;
                CanRenderCreate = true;

                await InvokeAsync(StateHasChanged);

                if (CanRender == false)
                {

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await httpService.setToken();
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_POList>("/GetProfileColumnsVisibilityPOList", new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
                    }

                    await httpService.setToken();

                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID={modName}", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    System.Reflection.PropertyInfo[] list = typeof(PurchaseOrders).GetProperties();

                    List<string> propertiesToPass = new List<string>();

                    foreach (System.Reflection.PropertyInfo prop in list)
                        propertiesToPass.Add(prop.Name);

                    await GetRenamedFieldsVis(false, typeof(PurchaseOrders), renameFields, propertiesToPass);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await getColumnVisInit();
                    }

                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    if (company.countryID != null)
                    {
                        await httpService.setToken();

                        regionalVocab = await (await _httpClient.PostAsJsonAsync<long>("/GetRegionalVocabsByID", company.countryID.Value, new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        })).Content.ReadFromJsonAsync<List<RegionalVocab>>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
                    }

                    await loadActionList();

                    await loadBatchList();

                    await loadExportList();

                    await GetRenamedFields("", typeof(PurchaseOrders), regionalVocab, renameFields, propertiesToPass);
                }

                if (_isEnterprise)
                {
                    await setHierarchy();

                    var rowClientsFiltersUser = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersPO");

                    if (rowClientsFiltersUser.HasValue)
                    {
                        HierarchyVal = Convert.ToInt32(rowClientsFiltersUser);
                        arefiltersOn = true;
                    }
                }

                var quickView = await localStorage.GetItemAsync<string>("QuickViewPO");

                if (quickView == "null")
                    quickView = null;

                if (quickView != null)
                {
                    QuickViewVal = quickView;
                }
                else
                {
                    QuickViewVal = "0";
                }

                var rowFilters = await localStorage.GetItemAsync<string>("rowFilterPO");

                if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) && (windowWidth > 767))
                {
                    if (rowFilters == "null")
                        rowFilters = null;

                    if (rowFilters != null)
                    {
                        rowVal = rowFilters;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        await localStorage.SetItemAsync<string>("rowFilterPO", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }
                else
                    maxResults = 8;

                arefiltersOn = false;

                if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) && (windowWidth > 767))
                {
                    await setRegions();

                    var rowRegionFilters = await localStorage.GetItemAsync<int?[]>("rowRegionFiltersPO");

                    if (rowRegionFilters != null)
                    {
                        rowRegionVal = rowRegionFilters;
                        arefiltersOn = true;
                    }
                }

                StartValue = await localStorage.GetItemAsync<DateTime?>("searchPOListStartValue");
                if (StartValue != null)
                {
                    if (StartValue < new DateTime(1754, 01, 01))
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
                EndValue = await localStorage.GetItemAsync<DateTime?>("searchPOListEndValue");
                if (EndValue != null)
                {
                    if (EndValue < new DateTime(1754, 01, 01))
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

                var searchT = await localStorage.GetItemAsync<string>("searchTextPO");

                searchText = searchT;

                if (searchText == "null")
                    searchText = null;

                if (searchText == null)
                    searchText = "";

                searchName = searchText;

                if (((company.TrialEndDate - DateTime.Now).Days < 1) && company.SubscriptionStatus == 0)
                {
                    if ((company.isSub ?? false) != true)
                    {
                        GridData = new ObservableCollection<PurchaseOrdersSimplified>();
                        if(SpinnerObj!=null)
                            await SpinnerObj.HideAsync();
                    }
                }
                else
                {
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    CanRender = true;
                }

                StateHasChanged();
            }
        }

        public async void callClone(bool args, long? orderID)
        {
            if (permissionsMethods.Permission.EditPOrders)
            {
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a PO.");
            }
        }

        public async void callDelete(bool args, long? orderID)
        {
            if (permissionsMethods.Permission.DeletePOrders)
            {
                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a PO.");
            }
        }

        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }
    }
}
