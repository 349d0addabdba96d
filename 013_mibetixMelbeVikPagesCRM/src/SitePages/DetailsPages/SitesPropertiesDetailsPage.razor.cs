/*
 * Shows one customer's other addresses (properties) in a grid, loads the assets linked to the
 * selected addresses into an expandable section, and opens a dialog to add or edit a property. A
 * parent calls setDataForPage, or sets ExpanderChangedd with selContact before the first render.
 * setDataSources then fetches the address list and the full customer record into GridData and
 * PageData. selCustomer keeps that id so later deletes and dialog callbacks reload the same
 * customer, while the asset search reads the property grid's current selection each time it runs.
 * Most server calls await httpService.setToken before using _httpClient, and parents are told
 * about changes through Action parameters such as fieldUpdatedCasc, expanderChanged and
 * dialogClosed.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using System.Net.Http.Headers;
using mibetix.shared;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Inputs;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
using Syncfusion.Blazor.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    [Route("/CRM/SitePages/SitesPropertiesDetailsPage")]
    public partial class SitesPropertiesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and disposed in Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<SitesPropertiesDetailsPage> ObjectReference;
        private SfAccordion assetslinkedExpander;
        /// <summary>
        /// Property grid bound to GridData; its selected rows drive both the Delete Property action
        /// and the asset search.
        /// </summary>
        private SfGrid<Customers_Addresses> custpropDataGrid;
        /// <summary>
        /// Asset grid bound to AssetGridData; its spinner is shown while an asset is fetched for
        /// editing.
        /// </summary>
        private SfGrid<Assets> assetsDataGrid;
        /// <summary>
        /// Shows the no-permission and load-failure messages in EditAssetClicked.
        /// </summary>
        private AlertDialog AlertDialogs;

        [CascadingParameter(Name = "renameFields")]
        private List<mibetix.shared.ModelsCore.RenameField>? renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<mibetix.shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; }
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";
        [Parameter]
        public bool isVisExp { get; set; }
        [Inject]
        private HttpService? httpService { get; set; }
        [Inject]
        private HttpClient? _httpClient { get; set; }
        [CascadingParameter(Name ="configItems")]
        private controlsConfigTemp? ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Receives the expander checkbox value together with PanelGUID from exvisCheckChanged.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        /// <summary>
        /// Replaced wholesale by setDataSources rather than changed in place, and cleared on
        /// dispose.
        /// </summary>
        public ObservableCollection<Customers_Addresses> GridData { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; } = null;
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Returns attributes for a form element: {"disabled": true} when the user lacks EditSites
        /// permission, otherwise an empty dictionary that adds nothing. permMethods and its
        /// Permission must be non-null when this runs.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var back = new Dictionary<string, object>();
            if (!permMethods.Permission.EditSites)
            {
                back.Add("disabled", true);
            }
            return back;
        }
        Syncfusion.Blazor.Notifications.SfToast ToastObjE;

        private Syncfusion.Blazor.Popups.SfDialog DialogObj;

        
        public Customers pageDataEntity;

        /// <summary>
        /// Starts as an empty Customers so markup can bind before any load; setDataSources replaces
        /// it with the server's record, and hierarchySet rewrites its HierarchyCompanyLookup.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        /// <summary>
        /// Menu entries handled by MoreClick; loadActionList adds the Delete Property item on first
        /// render.
        /// </summary>
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        public string defVal = "";
        public string nameOfString = "";

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Holds the latest asset fetched by EditAssetClicked.
        /// </summary>
        public Assets selectedCont { get; set; } = new Assets();

        /// <summary>
        /// Property dialog reference; CreateFixedPrice and editProperty call openDialog on it after
        /// setting canrenderprop.
        /// </summary>
        private SitesPropertiesDetailsEditPage SitesPropertiesDetailsEditPageDialog { get; set; }

        private EditForm mainForm;

        private SfCheckBox<Nullable<bool>> expanderCheckbox;
        public ObservableCollection<Assets> AssetGridData { get; set; }
        public bool CanRender { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        
        /// <summary>
        /// Layouts fetched once on first render for a fixed panel id.
        /// </summary>
        public List<Companies_LayoutInfo> currentAssetCompanyLayoutInfo { get; set; }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        public ValidationMessage<Customers> valMessage;
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        SfSpinner? SpinnerObj;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        private int? customersID;
        private SfSpinner SpinnerObjAc;
        /// <summary>
        /// Re-entry guard, so a second asset click while one is still loading is ignored.
        /// </summary>
        private bool isOpening;
        public bool canrenderass;
        public bool canrenderprop;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        private bool iserrorShown;

        #region JobTypes

        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;

        /// <summary>
        /// Static, so one list is shared by every instance of this page; loadJobTypeList appends to
        /// it without clearing.
        /// </summary>
        private static List<JobTypeL> _acttypes = new List<JobTypeL>();


        /// <summary>
        /// Id and text pair built from each activity item type.
        /// </summary>
        public class JobTypeL
        {
            public Nullable<long> ID { get; set; }
            public string Text { get; set; }
        }

        public class HierarchySelectTemp
        {
            public Nullable<int> HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        #endregion

        #region fieldFunctions

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }

        /// <summary>
        /// Ignores arg and always reports true to the parent; fieldUpdatedCasc must be set or the
        /// invoke throws.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }

        void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        private string textVal { get; set; }

        #endregion

        #region validationFunctions
        /// <summary>
        /// Re-validates one field of PageData by building a FieldIdentifier for fieldN, telling the
        /// EditContext that field changed, then asking validators to refresh their messages. A null
        /// fieldN does nothing.
        /// </summary>
        public void setMessageStore(Microsoft.AspNetCore.Components.Forms.EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldID = new FieldIdentifier(PageData, fieldN);
                if (fieldID.FieldName != null && fieldID.Model != null)
                {
                    args.NotifyFieldChanged(fieldID);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        #endregion

        #region dialogfunctions
        /// <summary>
        /// Forwards the dialog close to the parent as true.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);

        }
        #endregion
        #region SalesStockTypeFunctions

        #endregion

        #region CreditControlStatusFunctions
        #endregion


        #region functions


        private async void onRowUsersChange(int args)
        {


        }


        public async void setFocusedJobTitles(bool args)
        {

        }

        public async void setFocusedRegions(bool args)
        {

        }

        public async void setFocusedStockTax(bool args)
        {

        }

        public async void setFocusedStockCat(bool args)
        {

        }

        public async void setFocusedDepartments(bool args)
        {

        }
        #region setFocuses

        #endregion
        public async void setFocusedDefaultPhone(bool args)
        {

        }
        public async void setFocusedDefaultEmail(bool args)
        {

        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        bool avoidSaveOnEnter = false;
        /// <summary>
        /// Only sets the flag, and only for the Enter key.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }

        }
        #endregion

        protected override async Task OnInitializedAsync()
        {
        }

        #region detailsDialogFuncs
        public async void detailsDialogClosed(bool refresh)
        {
            StateHasChanged();
        }

        public async void detailsAssDialogClosed(Assets refresh)
        {
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Dispatches on the menu item's text, so the case label must match the Text added in
        /// loadActionList exactly; other items are ignored.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            switch (args.Item.Text)
            {
                case "Delete Property":
                    List<Customers_Addresses> selected = await custpropDataGrid.GetSelectedRecordsAsync();
                    // deleteLocation is async void, so MoreClick returns before the deletions
                    // finish and their exceptions do not come back here.
                    deleteLocation(selected);
                    break;

            }
        }

        #region assetsection
        private bool isExpandedasset = false;
        public bool CanRenderAsset { get; set; }
        public bool Clicked;

        /// <summary>
        /// Toggles the asset section. Only an expanding click loads data, with the spinner (if
        /// present) shown around SearchAssets; collapsing just flips the flag, so each reopen
        /// reloads. CanRenderAsset becomes true on the first click and stays true, and the method
        /// always returns true.
        /// </summary>
        private async Task<bool> assetexpanderclick()
        {
            if (!isExpandedasset)
            {
                if(SpinnerObjAc!=null)
                {
                    await SpinnerObjAc.ShowAsync();
                }
                await SearchAssets(0);
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }
                isExpandedasset = true;
            }
            else
            {
                isExpandedasset = false;
            }
            if (!CanRenderAsset)
            {
                CanRenderAsset = true;
            }

            return true;
        }

        /// <summary>
        /// Loads assets for the addresses currently selected in the property grid. With no
        /// selection it skips the request and sets an empty collection. searchMode passes through,
        /// every other filter is null and results cap at 10000; for example two selected addresses
        /// give one POST with both in custAdd, and the response's asss becomes AssetGridData.
        /// </summary>
        private async Task SearchAssets(int searchMode)
        {
            List<Assets> entityData = new List<Assets>();
            List<Customers_Addresses> hide = await custpropDataGrid.GetSelectedRecordsAsync();
            if (hide.Count() > 0)
            {
                getAssetsData asd = new getAssetsData { searchText = "", hd = null, searchMode = searchMode, MaxResults = 10000, asstyp = null, asssubtyp = null, onRepairFilter = null, onSiteFilter = null, onHireFilter = null, isVehicleFilter = null, isEquipmentFilter = null, inWarrantyFilter = null, inOtherWarrantyFilter = null, updatedDateFilterFrom = null, updatedDateFilterTo = null, parentCustomerID = null, custAdd= hide ,pageNumber = null };

                await httpService.setToken();
                // ReferenceHandler.Preserve makes System.Text.Json write and expect $id/$ref
                // metadata, so the server must use matching settings; every request in this class
                // uses the same options.
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await _httpClient.PostAsJsonAsync<getAssetsData>($"/GetAssets", asd, options);

                getAssetsDataRet gt = await response.Content.ReadFromJsonAsync<getAssetsDataRet>(options);
                entityData = gt.asss;
            }
            AssetGridData = new ObservableCollection<Assets>(entityData);
        }
       

        /// <summary>
        /// Re-runs the asset search against the current selection, then re-renders.
        /// </summary>
        private async void refreshAssets()
        {
            await SearchAssets(0);
            StateHasChanged();

        }
        #endregion

        /// <summary>
        /// Reloads the stored customer only when the dialog reports a change.
        /// </summary>
        public async void detailsDialogClosedProp(bool refresh)
        {
            if (refresh)
            {
                await setDataSources(selCustomer);
            }
            StateHasChanged();
        }


        public async void detailsDialogCreatedProp(bool refresh)
        {

        }

        public async void tabRefreshProp(bool refresh)
        {

        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Fetches the full asset by id before editing. With EditAssets permission it sets
        /// canrenderass and renders, then, outside Android and iOS, waits one second before the
        /// grid spinner is hidden; without permission it shows a message. Any exception shows a
        /// retry message, and the finally block always hides the spinner and clears isOpening.
        /// </summary>
        protected async void EditAssetClicked(Assets asset)
        {
            if (!isOpening)
            {
                isOpening = true;
                try
                {
                await assetsDataGrid.ShowSpinnerAsync();
                await httpService.setToken();
                Assets ass = await _httpClient.GetFromJsonAsync<Assets>("/GetAssetById?id=" + asset.AssetID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                selectedCont = ass;

                if (permMethods.Permission.EditAssets)
                {
                    canrenderass = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");
                }
                }
                catch (Exception)
                {
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }
                finally
                {
                await assetsDataGrid.HideSpinnerAsync();
                isOpening = false;
                }
            }

        }

        /// <summary>
        /// Header labels keyed by type name, value and field name; entries are kept for the life of
        /// the page.
        /// </summary>
        private readonly Dictionary<string, string> renamedHeaders = new Dictionary<string, string>();

        public string GetRenamedField(string value, System.Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            // The asset grid's column headers call this from markup, which needs a plain string,
            // so the first call for a label returns value, loads the label in the background and
            // re-renders. Later renders read the stored label without another request.
            string key = _type.Name + "|" + value + "|" + fieldName;
            if (renamedHeaders.TryGetValue(key, out string header))
            {
                return header;
            }
            // Storing value before the request starts means renders during the pending request hit
            // this entry and start no second request. For example, type Assets, value "Serial" and
            // fieldName "SerialNo" give the key "Assets|Serial|SerialNo".
            renamedHeaders[key] = value;
            _ = LoadRenamedFieldAsync(key, new renameFieldDatas { value = value, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = fieldName, typeName = _type.Name });
            return value;
        }

        /// <summary>
        /// Posts the label data to /GetRenamedFieldNA, replaces the placeholder with the returned
        /// string, then re-renders through InvokeAsync because it finishes outside the render that
        /// started it. If the request throws, the caller has discarded the task, so the entry keeps
        /// the original value.
        /// </summary>
        private async Task LoadRenamedFieldAsync(string key, renameFieldDatas rFD)
        {
            httpService.setTokenNA();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response = await _httpClient.PostAsJsonAsync<renameFieldDatas>($"/GetRenamedFieldNA", rFD, options);
            renamedHeaders[key] = await response.Content.ReadFromJsonAsync<string>(options);
            await InvokeAsync(StateHasChanged);
        }

        #region closeproperty

        public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// After the dialog creates a property, reloads the customer and its addresses, then
        /// refreshes the grid.
        /// </summary>
        public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args, Customers_Addresses add)
        {
            await setDataSources(selCustomer);
            custpropDataGrid.Refresh();
            StateHasChanged();
        }

        /// <summary>
        /// Opens the property dialog with no address, that is, to create one. It sets canrenderprop
        /// and renders first; outside Android and iOS it waits one second before openDialog is
        /// called on the dialog reference.
        /// </summary>
        public async void CreateFixedPrice(MouseEventArgs args)
        {

            canrenderprop = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            SitesPropertiesDetailsEditPageDialog.openDialog(PageData, null);


        }

        /// <summary>
        /// Same sequence as CreateFixedPrice, but passes the clicked address for editing.
        /// </summary>
        private async void editProperty(Customers_Addresses args)
        {
            canrenderprop = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            SitesPropertiesDetailsEditPageDialog.openDialog(PageData, args);
        }

        /// <summary>
        /// Static asset-status flag shared by all instances, overwritten from /GetAssetsStatus on
        /// each first render.
        /// </summary>
        private static bool assstatus = false; 

        #endregion


        /// <summary>
        /// Deletes each address with its own POST in list order, then reloads selCustomer once.
        /// Each boolean result is read but not checked, and an empty list goes straight to the
        /// reload.
        /// </summary>
        private async void deleteLocation(List<Customers_Addresses> args)
        {
            foreach(Customers_Addresses ad in args)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await _httpClient.PostAsJsonAsync<Customers_Addresses>($"/DeleteCustomerAddress", ad, options);
                bool gt = await response.Content.ReadFromJsonAsync<bool>(options);
            }
            



            await setDataSources(selCustomer);
        }
        private async System.Threading.Tasks.Task loadActionList()
        {
            ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Delete Property" });
        }

        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {

        }

        /// <summary>
        /// Customer id from the last setDataForPage call, 0 before any call; deletes and dialog
        /// callbacks reload this id.
        /// </summary>
        int selCustomer { get; set; }

        #region globalECFunctions

        /// <summary>
        /// Entry point for the parent: records the id for later reloads, then calls setDataSources
        /// when PageData is null or PageData.Equals(selectedCustomer) is false. Always returns
        /// true.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedCustomer)
        {
            selCustomer = selectedCustomer;


            if(PageData == null || !PageData.Equals(selectedCustomer))
            {
                await setDataSources(selectedCustomer);
            }

            return true;



        }
        /// <summary>
        /// Copies the cascading editing flag into the private field each time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }


        /// <summary>
        /// Makes two sequential GETs, first the customer's other addresses by ParentID and then the
        /// full customer record. GridData and PageData are replaced together only after both
        /// succeed, so a failure in either call throws before any field changes. Always returns
        /// true.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            List<Customers_Addresses> selectedPBss = await _httpClient.GetFromJsonAsync<List<Customers_Addresses>>("/SearchCustomerOtherAddresses?ParentID=" + selectedContactsid.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            ObservableCollection<Customers_Addresses> selectedPBs = new ObservableCollection<Customers_Addresses>(selectedPBss);
            await httpService.setToken();
            Customers customerDatav = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            
            
            GridData = selectedPBs;
            PageData = customerDatav;

            StateHasChanged();



            return true;
        }




        #endregion

        #region jobtypes
        /// <summary>
        /// Fetches activity item types and appends an id and name pair for each to the shared
        /// static list.
        /// </summary>
        private async System.Threading.Tasks.Task loadJobTypeList()
        {
            await httpService.setToken();
            List<Activities_Items_Types> Activities_Items_Types_List = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActivityItemTypes", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            foreach (Activities_Items_Types cc1 in Activities_Items_Types_List)
            {
                _acttypes.Add(new JobTypeL { ID = cc1.ActivityItemTypeID, Text = cc1.Name });
            }
        }

      

        #endregion

        #region checkboxes

        #endregion
        /// <summary>
        /// Hides the dialog without awaiting the returned task.
        /// </summary>
        private void OnBtnClicked()
        {
            DialogObj.HideAsync();
        }

        private async void OnClicked()
        {
        }
        public async Task<bool> setDropdownSources()
        {
  
            return true;
        }
        /// <summary>
        /// Flips isVisEx on every change instead of copying args.Checked. It reports the checked
        /// value with PanelGUID when that value is not null, and always signals a field update.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        /// <summary>
        /// Runs on the first render only. It seeds isVisEx from isVisExp and loads selContact if
        /// the parent set ExpanderChangedd, clearing that flag so the load runs once. It then
        /// fetches layouts and asset status, sets CanRender and adds the action menu item; later
        /// renders do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;
                
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                await httpService.setToken();
                currentAssetCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 6.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await httpService.setToken();
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }); 
                CanRender = true;
                await loadActionList();
                StateHasChanged();

            }
        }

        public async void setFocused(bool args)
        {

        }
        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected definition ids, showing a
        /// spinner and, outside Android and iOS, waiting two seconds first. Null args leaves an
        /// empty collection. Each id is fetched separately and an entry is added only if its
        /// definition id is new, so args {3, 3, 5} makes three requests and two entries. SpinnerObj
        /// must be set.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
                await SpinnerObj.ShowAsync();
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(2000);
                }
                if (args == null)
                {
                    PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                }
                else
                {
                    PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                    foreach (int HCLID in args)
                    {
                        await httpService.setToken();
                        HierarchyDefinitions getHD = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                        HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                        if (PageData.GetType() == typeof(Customers))
                        {
                            // StockID carries the customer id in these lookup entries.
                            HCL.StockID = Convert.ToInt64(PageData.CustomerID);
                            HCL.CompanyHierarchyDefinitionsID = getHD.HierarchyDefinitionID;
                        }

                        if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                        {
                            PageData.HierarchyCompanyLookup.Add(HCL);
                        }
                    }
                }
                await SpinnerObj.HideAsync();
        }

        [Parameter]
        public int selContact { get; set; }

        string target { get; set; } = "#containerSpin";
        /// <summary>
        /// Disposes only the object reference; the grid data and menu are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

#region IDisposeHandlers
        /// <summary>
        /// Clears the address collection and the menu list, then disposes the object reference;
        /// Dispose performs the same steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (ActionItems != null)
            {
                ActionItems.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (ActionItems != null)
            {
                ActionItems.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion
    }
}
