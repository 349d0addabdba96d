/*
 * Code-behind for a routed Blazor page that loads one asset by the selContact ID, lets the user
 * edit it, and saves it back through HTTP endpoints. On first render it fills the More menu, reads
 * module status flags, and calls setDataForPage. That method fetches the asset with its linked
 * customers and address, builds one-entry lookup lists from them, and hands the asset to
 * setDataSources, which reloads the type lists and replaces PageData. Saving checks that the
 * serial number is unique before the update request. Child dialogs open after a render flag is
 * raised, a render is requested and a pause passes; their close handlers reload a list and rebind
 * its dropdown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Forms.Mapping;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using Syncfusion.Blazor.DropDowns;
using Microsoft.Win32;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Spinner;
using System.Net.WebSockets;
using static System.Net.Mime.MediaTypeNames;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using System.Threading;
using System.Collections;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.MelbeVik.TimeSheetCard;
using System.Net.Http.Headers;
using System.Numerics;
using Syncfusion.Blazor;
using BigInteger = System.Numerics.BigInteger;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    [Route("/Objects/AssetPages/AssetsDetailsPage")]
    public partial class AssetsDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld. It
        /// wraps this instance so that JavaScript interop can call back into it.
        /// </summary>
        private DotNetObjectReference<AssetsDetailsPage> ObjectReference;
        private GenericEditListDialog<Regions> regionTitlesDialog;
        private GenericEditListDialog<Departments> departmentTitlesDialog;
        private GenericEditListDialog<StockCategory> stockcategoryDialog;
        private DropDownListField<Assets_Types> assTypeDD;
        private DropDownListField<Assets_SubTypes> assSubTypeDD;
        private AssetTypeDDDialog<Assets_Types> assetTypeDialog;
        private AssetSubTypeDDDialog<Assets_SubTypes> assetSubTypeDialog;
        private AlertDialog AlertDialogs;
        private CustomersCreate custCreateDialog;
        private CustomersCreate custCreateDialogBelongs;
        private SfToast ToastObjE;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Assets pageDataEntity;
        public ValidationMessage<Assets> valMessage;
        private DropDownListField<StockTypeL> invTitleDD;
        private DropDownListField<MiniTaxCodes> TaxCodeDD;
        private DropDownListField<MiniTaxCodes> TaxCodeDDPur;
        private SfSpinner SpinnerObjAc;
        private AssetWarrantyDetailsPage assetWarrantyDetailsPage;
        private AssetBarCodeDetailsPage assetBarCodeDetailsPage;
        private AssetAdditionalDetailsPage assetAdditionalDetailsPage;
        private AssetIOTDetailsPage assetIOTDetailsPage;
        private AssetsMovementDetailsPage assetsMovementDetailsPage;
        private SfAccordion statsExpander;
        private SfSpinner SpinnerObj;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;
        private TaxCodesDDDialog<TaxCodes> taxCodesDialog;
        private TaxCodesDDDialog<TaxCodes> taxCodesPDialog;
        [CascadingParameter(Name ="renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        [CascadingParameter(Name = "spareDropDowns")]
        IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
        /// <summary>
        /// setToken on this service is awaited before every request this class makes through
        /// _httpClient, including each request inside a loop or a pair.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; } = default(HttpClient);
        [Parameter]
        public bool isVisExp { get; set; }
        [Parameter]
        public Action<bool, Guid?> callClone { get; set; }
        [Parameter]
        public Action<bool, Guid?> callDelete { get; set; }
        public ObservableCollection<Assets_Types> _Types { get; set; } = new ObservableCollection<Assets_Types>();
        public ObservableCollection<Assets_SubTypes> _subTypes { get; set; } = new ObservableCollection<Assets_SubTypes>();

        /// <summary>
        /// Raised by editType and editSubType before they open their dialogs. Each flag is set and
        /// a render is requested before the matching dialog reference is used.
        /// </summary>
        public bool renderasstyp = false;
        public bool renderasssub = false;
        [CascadingParameter(Name = "configItems")]
        mibetix.shared.ModelsEx.controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }
        /// <summary>
        /// A local copy of the cascaded isEditing value, refreshed on every parameter set in
        /// OnParametersSetAsync.
        /// </summary>
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }


        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        [Parameter]
        public Action<bool> startSpinner { get; set; }


        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

        public Assets PageData { get; set; } = new Assets();

        public ProfileData profileData { get; set; }

        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Forwards true to the parent's fieldUpdatedCasc callback, whatever value it receives.
        /// exvisCheckChanged sends the same signal.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> MoreItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";

        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
        public ObservableCollection<MiniTaxCodes> _taxCodesP { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public ObservableCollection<MiniTaxCodes> _allTaxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// setDataForPage clears and rebuilds these lists on every load. Each holds at most one
        /// entry, built from navigation data that came back with the asset.
        /// </summary>
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniCustomer> CustomersSuppliersBelongs { get; set; } = new List<MiniCustomer>();
        public List<MiniBuilding> Buildings { get; set; } = new List<MiniBuilding>();
        public List<MiniCustomer> Manufacturers { get; set; } = new List<MiniCustomer>();
        public ObservableCollection<StockTypeL> _stockTypes { get; set; } = new ObservableCollection<StockTypeL>();

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        /// <summary>
        /// Stays true until the first-render load in OnAfterRenderAsync has finished awaiting
        /// setDataForPage.
        /// </summary>
        public bool notloaded { get; set; } = true;

        decimal totalam = 0;
        decimal totalorder = 0;
        decimal totalall = 0;

        /// <summary>
        /// These flags are static, so every instance of this page in the same process shares them.
        /// Each first render overwrites eight of them from the /GetAllStatus response.
        /// </summary>
        private static bool invstatus = false;
        private static bool eststatus = false;
        private static bool projstatus = false;
        private static bool assstatus = false;
        private static bool aistatus = false;
        private static bool formsstatus = false;
        private static bool psstatus = false;
        private static bool tsstatus = false;
        private static bool repstatus = false;
        private static bool cpstatus = false;
        private static bool omstatus = false;
        private static bool sostatus = false;
        private static bool contstatus = false;



        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<DefaultContactsPhoneMethods>();
        public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new ObservableCollection<DefaultContactsEmailMethods>();


        private string textVal { get; set; }

        /// <summary>
        /// Returns a dictionary holding disabled = true when the user lacks the EditAssets
        /// permission. Otherwise it returns an empty dictionary, which adds no attributes.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditAssets)
            {
                attributes.Add("disabled", true);
            }
            return attributes;
        }

        /// <summary>
        /// Marks the named property of PageData as changed in the given EditContext, then asks for
        /// validation messages to be refreshed. A null field name does nothing.
        /// </summary>
        public async void setMessageStore(EditContext args, string fieldN)
        {

            if (fieldN != null)
            {
                FieldIdentifier fieldIDD = new FieldIdentifier(PageData, fieldN);
                // Both operands are always evaluated here, because this is the non-short-circuit
                // &. Neither operand has side effects.
                if (fieldIDD.FieldName != null & fieldIDD.Model != null)
                {
                    args.NotifyFieldChanged(fieldIDD);
                    args.NotifyValidationStateChanged();
                }

            }
        }
        private async void onRowUsersChange(int args)
        {

        }
        /// <summary>
        /// Stores only the picked customer ID. CurrentClientCrefNavigation is left as it was until
        /// the next reload or a customer creation.
        /// </summary>
        private async void onRowClientCREFChange(int args)
        {
            PageData.CurrentClientCref = args;
        }

        private async void onRowBelongCREFChange(int args)
        {
            // The Owner box shows the owner's name (BelongsToCrefNavigation), so the pick fetches the picked customer.
            PageData.BelongsToCref = args;
            await httpService.setToken();
            // A pick of zero or less clears the navigation without making a request. A positive ID
            // is fetched with reference preservation, matching the shape used for other entity
            // reads.
            PageData.BelongsToCrefNavigation = args > 0 ? await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args, new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve }) : null;
            StateHasChanged();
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

        public async void setFocusedDefaultPhone(bool args)
        {
        }
        public async void setFocusedDefaultEmail(bool args)
        {
        }

        /// <summary>
        /// This handler and the created or closed alerts below only request a re-render, so the
        /// page reflects the dialog's state.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryAdditionalDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }


        public async void InventoryBarCodeDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryAdditionalDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }


        public async void InventoryBarCodeDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Saves PageData in two steps. It first asks /BeUniqueSerial whether the serial number is
        /// free for this asset, then sends the whole entity to /UpdateAsset. The spinner is shown
        /// for the duration when it exists. Every path that reaches the end returns true. An
        /// exception from a request propagates and skips hiding the spinner.
        /// </summary>
        private async Task<bool> saveSubmit()
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
           
            // The uniqueness check carries both the serial number and the asset's own ID.
            var dataSer = new uniqueSerialData()
            {
                serial = PageData.SerialNumber,
                assID = PageData.AssetID
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            string uniSer = await (await _httpClient.PostAsJsonAsync<uniqueSerialData>("/BeUniqueSerial", dataSer, options)).Content.ReadAsStringAsync();
            // An empty response body is treated as "serial free". Any other text is shown to the
            // user as the place where the serial is already used, and no update is sent.
            if (uniSer == "")
            {
                await httpService.setToken();
                // The update endpoint answers with a bool. An error status or a false result shows
                // the error toast; a true result shows nothing, because the success toast content is never
                // displayed here.
                var resUpd = await _httpClient.PutAsJsonAsync("/UpdateAsset", PageData, options);
                if (!resUpd.IsSuccessStatusCode || !await resUpd.Content.ReadFromJsonAsync<bool>(options))
                {
                    await ToastObjE.ShowAsync();
                }
                
                

            }
            else
            {
                AlertDialogs.openDialog("Already Exists", "Serial number already used on - " + uniSer);

            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            
            Console.WriteLine("OnValidSubmit");
            return true;
        }

        /// <summary>
        /// The result of saveSubmit is discarded. Because this is async void, an exception from
        /// saveSubmit is not observed by a caller.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await saveSubmit();
           
        }

        /// <summary>
        /// Only logs. Invalid form data never reaches saveSubmit.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            
            Console.WriteLine("OnInvalidValidSubmit");
        }

        public bool renderwarr = false;
        public bool renderBarcode = false;
        public bool renderAddDet = false;
        public bool renderAssIOT = false;
        private bool avoidSaveOnEnter = false;




        /// <summary>
        /// The flag is set and a render awaited, and on platforms other than Android and iOS a
        /// one-second pause follows. Only then is assetTypeDialog opened with the current _Types
        /// list.
        /// </summary>
        public async void editType(string args)
        {
            renderasstyp = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            assetTypeDialog.openDialog(1, _Types);
            StateHasChanged();
        }
        public async void editSubType(string args)
        {
            renderasssub = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            // This second pause is unconditional. On desktop the dialog opens after 2000 ms in
            // total; on Android or iOS it opens after 1000 ms.
            await Task.Delay(1000);
            assetSubTypeDialog.openDialog(1, _subTypes);
            StateHasChanged();
        }
        /// <summary>
        /// Replaces _Types with a new collection built from /GetAssetTypes. A null response body
        /// would make the ObservableCollection constructor throw. setSubTypes below does the same
        /// for subtypes.
        /// </summary>
        public async Task setTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var assetTypes = await _httpClient.GetFromJsonAsync<List<Assets_Types>>("/GetAssetTypes", options);
            _Types = new ObservableCollection<Assets_Types>(assetTypes);
        }
        public async Task setSubTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var assetSubTypes = await _httpClient.GetFromJsonAsync<List<Assets_SubTypes>>("/GetAssetSubTypes", options);
            _subTypes = new ObservableCollection<Assets_SubTypes>(assetSubTypes);
        }
        /// <summary>
        /// Appends six entries to MoreItems. Their Text values are the exact strings MoreItemsClick
        /// compares against. OnAfterRenderAsync calls this only on the first render; a second call
        /// would duplicate every entry.
        /// </summary>
        private async Task loadMoreList()
        {

            MoreItems.Add(new DropDownMenuItem() { Text = "Warranty" });
            MoreItems.Add(new DropDownMenuItem() { Text = "Misc Data" });
            MoreItems.Add(new DropDownMenuItem() { Text = "Barcodes" });
            MoreItems.Add(new DropDownMenuItem() { Text = "IOT Information" });



            MoreItems.Add(new DropDownMenuItem() { Text = "Delete" });
            MoreItems.Add(new DropDownMenuItem() { Text = "Clone" });

            StateHasChanged();
        }

        /// <summary>
        /// Dispatches on the clicked item's Text. Each item is tested with a separate if, and only
        /// one text can match. The four detail items follow the raise-flag, render, pause and open
        /// pattern, passing PageData to the dialog. Delete and Clone are handed to the parent's
        /// callbacks.
        /// </summary>
        public async void MoreItemsClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Warranty")
            {
                renderwarr = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                assetWarrantyDetailsPage.openDialog(PageData);
            }
            if (args.Item.Text == "Misc Data")
            {
                renderAddDet = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                assetAdditionalDetailsPage.openDialog(PageData);
            }
            if (args.Item.Text == "Barcodes")
            {
                renderBarcode = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                assetBarCodeDetailsPage.openDialog(PageData);
            }

            if (args.Item.Text == "IOT Information")
            {
                renderAssIOT = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                assetIOTDetailsPage.openDialog(PageData);
            }
            if (args.Item.Text == "Delete")
            {
                callDelete(true, PageData.AssetID);
            }
            if (args.Item.Text == "Clone")
            {
                callClone(true, PageData.AssetID);
            }
        }


        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter. Other keys leave the flag as it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }

        }


        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

        }

        public async void AssetAdditionalPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }


        public async void AssetWarrantyPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void AssetBarcodePageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void AssetIOTPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void AssetAdditionalDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void AssetWarrantyDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void AssetBarcodeDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }
        

        public async void AssetIOTDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Closing the movement dialog reloads the asset from the server by selContact, replacing
        /// PageData and the lookup lists.
        /// </summary>
        public async void AssetMovDetailsPageDialogClosedAlert(bool args)
        {
            
            await setDataForPage(selContact);
        }


        public async void CreateBundleDetails(MouseEventArgs args)
        {
           
        }



        public bool renderMov = false;
        /// <summary>
        /// Same open pattern as the More menu items: raise renderMov, await a render, pause on
        /// non-mobile platforms, then open the movement dialog with PageData.
        /// </summary>
        public async void CreateTransferDetails(MouseEventArgs args)
        {
            renderMov = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            assetsMovementDetailsPage.openDialog(PageData);
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        public bool isLookingUp = false;
        /// <summary>
        /// The asset ID that is loaded. setDataForPage is called with it on first render, after a
        /// customer is created, and after the movement dialog closes.
        /// </summary>
        [Parameter]
        public Guid selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {

        }

        public bool CanRenderDetails = false;

        /// <summary>
        /// Only requests a render. ActionItems is not filled here.
        /// </summary>
        private async Task loadActionList()
        {

            StateHasChanged();

        }

        private bool selDD = false;
        private int?[] selectVals = null;

        /// <summary>
        /// Reloads _nominalCodes, then rebinds the sales tax dropdown with _taxCodes as it
        /// currently stands.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
            TaxCodeDD.triggerBinding2(_taxCodes);
        }
        /// <summary>
        /// setTaxCodes refreshes _taxCodes and _allTaxCodes. The purchase dropdown is rebound with
        /// whatever _taxCodesP already holds. taxcodesPDialogClosed below does the same.
        /// </summary>
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
            TaxCodeDD.triggerBinding2(_taxCodes);
            TaxCodeDDPur.triggerBinding2(_taxCodesP);
        }

        public async void taxcodesPDialogClosed(bool args)
        {
            await setTaxCodes();
            TaxCodeDD.triggerBinding2(_taxCodes);
            TaxCodeDDPur.triggerBinding2(_taxCodesP);
        }


        public async void invBDialogClosed(bool args)
        {

        }

        public async void tabSelected()
        {


        }

        public async void tabSelectedReload()
        {
            StateHasChanged();
        }
        public bool renderTrans { get; set; } = false;
        /// <summary>
        /// Posts the asset ID to /GetAssetWithDetails and reads the asset with its navigation
        /// properties. It rebuilds the customer, owner and address lookup lists, then passes the
        /// asset to setDataSources. It always returns true once it finishes.
        /// </summary>
        public async Task<bool> setDataForPage(Guid selectedAssetid)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var query = await _httpClient.PostAsJsonAsync<Guid>("/GetAssetWithDetails", selectedAssetid, options);
            var custsList = await query.Content.ReadFromJsonAsync<Assets>(options);

            // Clearing comes before the null checks, so a null response leaves all four lists
            // empty.
            CustomersSuppliersBelongs.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            Buildings.Clear();

            if (custsList != null)
            {
                // An entry is added only when both the foreign key and its loaded navigation are
                // present. For example, CurrentClientCref 12 with a null
                // CurrentClientCrefNavigation leaves CustomersSuppliers empty.
                if (custsList.CurrentClientCref.HasValue)
                {
                    if (custsList.CurrentClientCrefNavigation != null)
                    {
                        var currentCus = new MiniCustomer()
                        {
                            CustomerRef = custsList.CurrentClientCrefNavigation.CustomerRef,
                            CustomerName = custsList.CurrentClientCrefNavigation.CustomerNameFull,
                            BillingAddress1 = custsList.CurrentClientCrefNavigation.BillingAddress1,
                            BillingEmail = custsList.CurrentClientCrefNavigation.BillingEmail,
                            CustomerID = custsList.CurrentClientCrefNavigation.CustomerID,
                            BillingZipCode = custsList.CurrentClientCrefNavigation.BillingZipCode,
                            Phone = custsList.CurrentClientCrefNavigation.Phone


                        };
                        CustomersSuppliers.Add(currentCus);
                    }

                }

            }
            if (custsList != null)
            {
                if (custsList.BelongsToCref.HasValue)
                {
                    if (custsList.BelongsToCrefNavigation != null)
                    {
                        var bCus = new MiniCustomer()
                        {
                            CustomerRef = custsList.BelongsToCrefNavigation.CustomerRef,
                            CustomerName = custsList.BelongsToCrefNavigation.CustomerNameFull,
                            BillingAddress1 = custsList.BelongsToCrefNavigation.BillingAddress1,
                            BillingEmail = custsList.BelongsToCrefNavigation.BillingEmail,
                            CustomerID = custsList.BelongsToCrefNavigation.CustomerID,
                            BillingZipCode = custsList.BelongsToCrefNavigation.BillingZipCode,
                            Phone = custsList.BelongsToCrefNavigation.Phone
                        };
                        CustomersSuppliersBelongs.Add(bCus);
                    }

                }

            }
            if (custsList != null)
            {
                if (custsList.CustomerAddressID.HasValue)
                {
                    if (custsList.CustomerAddress != null)
                    {
                        // The address lookup follows the same rule: it needs CustomerAddressID and
                        // a loaded CustomerAddress.
                        var bCus = new MiniBuilding
                        {
                            AddressID = custsList.CustomerAddress.AddressID,
                            Address1 = custsList.CustomerAddress.Address1,
                            Address2 = custsList.CustomerAddress.Address2,
                            City = custsList.CustomerAddress.City,
                            State = custsList.CustomerAddress.State,
                            PostalName = custsList.CustomerAddress.PostalName,
                            ZipCode = custsList.CustomerAddress.ZipCode,
                            Phone = custsList.CustomerAddress.Phone
                        };
                        Buildings.Add(bCus);
                    }
                }

            }

            // This comparison is by reference. A freshly deserialized asset is a different object
            // from PageData, so each fetched result goes through setDataSources.
            if (PageData != custsList)
            {

                await setDataSources(custsList);
            }



            return true;
        }

        /// <summary>
        /// Both tax dialogs are opened with the first argument 1 and the full _allTaxCodes list,
        /// not the sales or purchase subsets.
        /// </summary>
        public void editTaxCodes(string args)
        {
            taxCodesDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }
        public void editPTaxCodes(string args)
        {
            taxCodesPDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }
        /// <summary>
        /// Replaces the collection instance rather than changing it in place. A component still
        /// holding the previous instance keeps the old items, which is why the close handlers pass
        /// the new instance through triggerBinding2.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var nominalCodes = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options);
            _nominalCodes = new ObservableCollection<NominalCodes>(nominalCodes);
        }


        /// <summary>
        /// Makes two requests, each with its own setToken. /GetTaxCodesSales fills _taxCodes and
        /// /GetTaxCodesMini fills _allTaxCodes.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<MiniTaxCodes> taxCodes = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", options);
            _taxCodes = new ObservableCollection<MiniTaxCodes>(taxCodes);
            await httpService.setToken();
            List<MiniTaxCodes> taxCodes2 = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", options);
            _allTaxCodes = new ObservableCollection<MiniTaxCodes>(taxCodes2);
        }

        /// <summary>
        /// Fills only _taxCodesP, from /GetTaxCodesPurchase. It is not called by setTaxCodes or by
        /// either tax dialog close handler.
        /// </summary>
        public async Task setTaxCodesP()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<MiniTaxCodes> taxCodes = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesPurchase", options);
            _taxCodesP = new ObservableCollection<MiniTaxCodes>(taxCodes);

        }


        /// <summary>
        /// Only the value 0 opens the customer-creation dialog. Any other value is ignored here.
        /// createCalledBelongs below applies the same rule for the owner.
        /// </summary>
        private async void createCalled(int args)
        {

            if (args == 0)
            {
                openCreateCust();
            }

        }

        public bool renderCreate = false;
        /// <summary>
        /// This path pauses one second unconditionally and another second off Android and iOS, so
        /// the dialog opens after 2000 ms on desktop and 1000 ms on mobile.
        /// </summary>
        public async void openCreateCust()
        {
            renderCreate = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            custCreateDialog.openDialog();
            StateHasChanged();

        }


        /// <summary>
        /// A returned customer becomes the current client, setting both its ID and its navigation.
        /// With or without a customer, the asset is then saved and reloaded from the server, so
        /// unsaved edits on the form are sent too.
        /// </summary>
        public async void custCreated(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                PageData.CurrentClientCref = customer.CustomerID;
                PageData.CurrentClientCrefNavigation = customer;
            }
            await saveSubmit();
            await setDataForPage(selContact);

        }

        private async void createCalledBelongs(int args)
        {

            if (args == 0)
            {
                openCreateCustBelongs();
            }

        }

        public bool rendercustCreate = false;
        /// <summary>
        /// The owner variant pauses only off Android and iOS, so it opens after 1000 ms on desktop
        /// and at once on mobile.
        /// </summary>
        public async void openCreateCustBelongs()
        {
            rendercustCreate = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            custCreateDialogBelongs.openDialog();
            StateHasChanged();

        }


        /// <summary>
        /// Same as custCreated, but the new customer is stored as the owner through BelongsToCref
        /// and its navigation.
        /// </summary>
        public async void custCreatedBelongs(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                PageData.BelongsToCref = customer.CustomerID;
                PageData.BelongsToCrefNavigation = customer;
            }
            await saveSubmit();
            await setDataForPage(selContact);

        }
        /// <summary>
        /// The type and subtype lists are reloaded before PageData is replaced. The first render
        /// then shows the new asset, and the second shows it with renderTrans raised.
        /// </summary>
        public async Task<bool> setDataSources(Assets selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;

            StateHasChanged();
            renderTrans = true;

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Runs on every parameter set, keeping _isEditing in step with the cascaded value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {

            _isEditing = isEditing;


        }

        /// <summary>
        /// Set once the statistics have been requested, so later expander clicks do nothing.
        /// </summary>
        private bool isExpanded = false;
        private bool isExpandedLodaed = false;
        /// <summary>
        /// Holds the token source for the current statistics load. tabChange and DisposeOld cancel
        /// it; expanderclick replaces it.
        /// </summary>
        CancellationTokenSource source;



        /// <summary>
        /// Loads the statistics only on the first expansion. A cancellation is caught and ignored.
        /// isExpanded still becomes true, so a cancelled load is not retried by later clicks.
        /// </summary>
        private async void expanderclick()
        {

            if (!isExpanded)
            {

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }
                // A new source is created for each load, and its token is passed to both
                // statistics requests.
                source = new CancellationTokenSource();
                try
                {

                    await calculateTotals(PageData.AssetID, source.Token);
                }
                catch (OperationCanceledException ex)
                {

                }
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }


                isExpanded = true;
            }
        }

        /// <summary>
        /// Reloads only the asset type and subtype lists, one after the other.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            await setTypes();
            await setSubTypes();

            return true;
        }


        /// <summary>
        /// Reloads the type list and hands the new collection to the dropdown, because setTypes
        /// swaps the instance. assetSubTypeDialogClosed below does the same for subtypes.
        /// </summary>
        public async void assetTypeDialogClosed(bool args)
        {
            await setTypes();
            assTypeDD.triggerBinding2(_Types);
        }


        public async void setFocusedStockType(bool args)
        {
        }


        public async void assetSubTypeDialogClosed(bool args)
        {
            await setSubTypes();
            assSubTypeDD.triggerBinding2(_subTypes);
        }

        /// <summary>
        /// Replaces PageData with a blank Assets object. The customer and address lookup lists are
        /// left as they were.
        /// </summary>
        public void clearDataSource()
        {
            Assets newEmpl = new Assets();

            PageData = newEmpl;
        }
        /// <summary>
        /// isVisEx is toggled regardless of the checkbox value. The parent's expanderChanged is
        /// told the new value and PanelGUID only when the value is not null. fieldUpdatedCasc is
        /// always called.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }
        private async void OnChangeHandler(ChangeArgs<bool> arg)
            {
                StateHasChanged();
        }


        /// <summary>
        /// Display strings for the statistics panel. The numbers are stored already formatted.
        /// </summary>
        public class AccordionData
        {
            public int accId { get; set; }
            public string totalJobs { get; set; }
            public string totalAmountJobs { get; set; }
            public string totalAmountInvoice { get; set; }
            public string totalEstimateAmount { get; set; }
        }

        /// <summary>
        /// Starts with a single item whose amounts are zero formatted as currency in the current
        /// culture, for example "$0.00" under en-US. calculateTotals and the stats methods write
        /// into this first item.
        /// </summary>
        private List<AccordionData> AccordionItems = new List<AccordionData>()
          {
                new AccordionData() {
                    accId = 1,
                    totalJobs = 0.ToString(),
                    totalAmountJobs = 0.ToString("C2",CultureInfo.CurrentCulture),
                    totalAmountInvoice = 0.ToString("C2",CultureInfo.CurrentCulture),
                    totalEstimateAmount =0.ToString("C2",CultureInfo.CurrentCulture)}
          };

        /// <summary>
        /// All loading happens on the first render. It creates the interop reference, copies
        /// isVisExp, builds the menus, reads the module statuses, tells the parent to start its
        /// spinner and loads the asset. Later renders do nothing here.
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

                }

                await loadActionList();
                await loadMoreList();
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The status response sets the static flags shared by every instance. A null
                // response would throw on the first property read.
                var statuses = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", options);
                invstatus = statuses.GetInvoicingStatus;
                eststatus = statuses.GetEstimatesStatus;
                projstatus = statuses.SetProjectsStatus;
                assstatus = statuses.GetAssetsStatus;
                aistatus = statuses.GetAIStatus;
                psstatus = statuses.GetPSStatus;
                tsstatus = statuses.GetTSStatus;
                sostatus = statuses.GetSOStatus;
                startSpinner(true);
                
                // The asset is loaded only after startSpinner(true), so the parent's spinner
                // covers this request.
                await setDataForPage(selContact);
                notloaded = false;
                StateHasChanged();
            }


        }

        public void editCategory(string args)
        {
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }
        public async void setFocused(bool args)
        {

        }
        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected definition IDs. A null
        /// selection leaves an empty collection. Each ID is fetched one request at a time and
        /// turned into a lookup row tying the asset to the definition. Rows with a definition ID
        /// already present are skipped, so [4, 4, 9] makes three requests but two rows.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {

            // The spinner is shown without a null check. On platforms other than Android and iOS a
            // two-second pause follows.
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
                foreach (var a in args)
                {
                    // Value throws when an element of the array is null.
                    int HCLID = a.Value;
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    var data = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), options);

                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    if (PageData.GetType() == typeof(Assets))
                    {
                        HCL.AssetID = PageData.AssetID;
                        HCL.CompanyHierarchyDefinitionsID = data.HierarchyDefinitionID;
                    }

                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }

                }



            }
            await SpinnerObj.HideAsync();
        }



        public void editRegion(string args)
        {
            regionTitlesDialog.openDialog(1, _regions);
            StateHasChanged();
        }

        public void editDepartment(string args)
        {
            departmentTitlesDialog.openDialog(1, _departments);
            StateHasChanged();
        }

        public async Task barcodeRun(MouseEventArgs args)
        {
        }
        public async Task miscRun(MouseEventArgs args)
        {
        }

        /// <summary>
        /// Replaces _cats with a new collection from /GetStockCategory. setRegions, setDepartments
        /// and the two contact-method loaders below follow the same pattern for their own
        /// endpoints.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<StockCategory> cats = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options);
            _cats = new ObservableCollection<StockCategory>(cats);
        }
        public async Task setRegions()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<Regions> cats = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options);
            _regions = new ObservableCollection<Regions>(cats);
        }
        public async Task setDepartments()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<Departments> cats = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options);
            _departments = new ObservableCollection<Departments>(cats);
        }


        public async Task setDefaultContactPhoneMethods()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<DefaultContactsPhoneMethods> cats = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>("/GetDefaultContactPhones", options);
            _defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(cats);
        }


        public async Task setDefaultContactEmailMethods()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            List<DefaultContactsEmailMethods> cats = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>("/GetDefaultContactEmails", options);
            _defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(cats);
        }

        /// <summary>
        /// Resets the first accordion item to zero values, then runs both statistics requests at
        /// once and waits for both before re-rendering. Both tasks are already running when they
        /// are added to the list. The WhenAll call only awaits them.
        /// </summary>
        public async Task<bool> calculateTotals(Guid assID, CancellationToken canToken)
        {
            List<Task> tasks = new List<Task>();


            // FirstOrDefault returns null once AccordionItems has been cleared by disposal, so
            // these lines rely on the list still holding its entry.
            AccordionItems.FirstOrDefault().totalJobs = 0.ToString(); ;
            AccordionItems.FirstOrDefault().totalAmountJobs = 0.ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().totalAmountInvoice = 0.ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().totalEstimateAmount = 0.ToString("C2", CultureInfo.CurrentCulture);

            tasks.Add(stats1(assID, canToken));
            tasks.Add(stats2(assID, canToken));
            

            await Task.WhenAll(tasks
             .AsParallel()
             .Select(async task => {
                 await task;
                 return;
             })
             );



            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Posts the asset ID to /SearchAssetJobsCount and stores the integer answer as text in
        /// totalJobs.
        /// </summary>
        private async Task stats1(Guid custID, CancellationToken canToken)
        {
            await httpService.setToken();
            //totalJobs

            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var resultJ = await _httpClient.PostAsJsonAsync<Guid>("/SearchAssetJobsCount", custID, options);
            AccordionItems.FirstOrDefault().totalJobs = (await resultJ.Content.ReadFromJsonAsync<int>(options)).ToString(); ;

            // The token is checked only after the response has been read and stored. A cancel does
            // not stop the request, and the value already written stays.
            if (canToken.IsCancellationRequested)
                canToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Uses the same endpoint as stats1. It writes the integer answer as plain text into
        /// totalAmountJobs, replacing the currency-formatted zero set by calculateTotals.
        /// </summary>
        private async Task stats2(Guid custID, CancellationToken canToken)
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var resultJ = await _httpClient.PostAsJsonAsync<Guid>("/SearchAssetJobsCount", custID, options);
            AccordionItems.FirstOrDefault().totalAmountJobs = (await resultJ.Content.ReadFromJsonAsync<int>(options)).ToString(); ;

            if (canToken.IsCancellationRequested)
                canToken.ThrowIfCancellationRequested();
        }
        /// <summary>
        /// Cancels the current statistics load, if one was started. Cancellation takes effect in
        /// each stats method only after its response has arrived.
        /// </summary>
        public async void tabChange()
        {
            if (source != null)
            {
                source.Cancel();
            }
        }


        /// <summary>
        /// Cancels any statistics load and disposes the interop reference. The collections are left
        /// untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (source != null)
            {
                source.Cancel();
            }
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Cleared by setDataForPage and on disposal. No entries are added to it in this class.
        /// </summary>
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Empties the page's lists and disposes the interop reference. CustomersSuppliersBelongs,
        /// Buildings, _cats, _nominalCodes and _taxCodesP are not cleared here.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            AccordionItems.Clear();
            _regions.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            CustomersSuppliers.Clear();

            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            _Types.Clear();
            _subTypes.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Performs the same steps as DisposeAsync, synchronously.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            AccordionItems.Clear();
            _regions.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            CustomersSuppliers.Clear();

            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            _Types.Clear();
            _subTypes.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

    }
}
