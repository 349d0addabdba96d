/*
 * Drives an inventory pricing panel for one stock item. After the first render it loads status
 * flags and company details, refills the guide lists on gm, then fetches the stock record for
 * selContact, both nominal code lists and the item's standard margin price. The fetched Stock
 * becomes PageData, which the form edits. A valid submit copies the held margin price onto
 * PageData and sends the whole record back with PUT, then reports the result to the parent through
 * an error toast or the recalculateMain callback. Every call through _httpClient first runs
 * httpService.setToken and uses the same System.Text.Json options with reference preservation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryPricingPage")]


    public partial class InventoryPricingPage : ComponentBase, IDisposable, IAsyncDisposable

    {

        #region #### Setup ####
        /// <summary>
        /// Starts as an empty Stock so bindings have an object before loading. setDataSources
        /// replaces it with the fetched record, and clearDataSource resets it to a blank one.
        /// </summary>
        public Stock PageData { get; set; } = new Stock();

        [Inject] HttpService httpService { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        [Inject] System.Net.Http.HttpClient _httpClient { get; set; }
        [Inject] GuideMethodsLogProductCosting gm { get; set; }

        #endregion
        #region component references
        /// <summary>
        /// These component references are only disposed here, each behind a null check because a
        /// reference stays null if its component was never rendered.
        /// </summary>
        private GuideNotificationProductCosting guideNot1;
        private GuideNotificationProductCosting guideNot2;
        private GuideNotificationProductCosting guideNot3;
        private AlertDialog AlertDialogs;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Stock pageDataEntity;
        public ValidationMessage<Stock> valMessage;
        private SfToast ToastObjE;
        /// <summary>
        /// Shown at the start of HandleValidSubmit and hidden after the server result has been
        /// handled.
        /// </summary>
        private SfSpinner SpinnerObj;
        #endregion
        #region #### Parameters ####
        /// <summary>
        /// Called with true just before the first load and with false at the end of setDataForPage.
        /// It is invoked without a null check, so the parent must supply it.
        /// </summary>
        [Parameter] public Action<bool>? startSpinner { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        /// <summary>
        /// Receives the new checked state of the expander checkbox together with PanelGUID, so the
        /// parent can tell which panel changed.
        /// </summary>
        [Parameter] public Action<bool, string>? expanderChanged { get; set; }
        [Parameter] public Action<bool>? tabRefresh { get; set; }
        [Parameter] public Action<bool>? recalculateMain { get; set; }
        /// <summary>
        /// Refreshed from the cascaded isEditing value on every OnParametersSetAsync.
        /// </summary>
        private bool _isEditing { get; set; }
        #endregion
        #region variables and overrides
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        private DotNetObjectReference<InventoryPricingPage> ObjectReference;
        [Inject] public ILocalStorageService localStorage { get; set; }
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        /// <summary>
        /// Only triggers a re-render; the change arguments are not read.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        [Parameter]
        public Action<bool>? fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Forwards to the parent with true whatever arg holds; fieldUpdatedCasc is called without
        /// a null check.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// Returns an empty dictionary when the user has the EditStock permission and a single
        /// disabled=true entry otherwise. Whatever receives these attributes is therefore disabled
        /// only for users without that right.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> userAttributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                userAttributes.Add("disabled", true);
            }
            return userAttributes;
        }
        #endregion
        #region Margin
        public async void marginValChanged(string args)
        {
        }
        

        #endregion

        #region setMessageStore overide
        ///<summary>
        /// Called when input has been on blur
        ///</summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            // A null field name does nothing. Otherwise a FieldIdentifier for that property of
            // PageData is built, and the EditContext is told the field changed and that validation
            // state changed, so validators and messages for it are re-evaluated on blur.
            if (fieldN is not null)
            {
                FieldIdentifier fieldId = new FieldIdentifier(PageData, fieldN);
                if (fieldId.FieldName is not null)
                {
                    if (fieldId.Model is not null)
                    {
                        args.NotifyFieldChanged(fieldId);
                        args.NotifyValidationStateChanged();
                    }
                }
            }
        }
        #endregion
        #region Focus
        public async void setFocusedJobTitles(bool args)
        {
        }
        public async void setFocusedRegions(bool args)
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
        #endregion

        #region nominals
        /// <summary>
        /// Refetches the sales nominal list when the edit dialog closes, so codes added or changed
        /// there show up in the dropdown.
        /// </summary>
        public async void nominalsSalesDialogClosed(bool args)
        {

            await setSalesNominals();


        }
        /// <summary>
        /// Same as the sales case, but refetches the purchase nominal list.
        /// </summary>
        public async void nominalsPurchaseDialogClosed(bool args)
        {

            await setPurchaseNominals();


        }
        #endregion
        #region margins
        /// <summary>
        /// Holds the margin price fetched in setDataSources. HandleValidSubmit copies it into
        /// PageData.newstandardMarginPrice only when it is non-null, so a null leaves that field as
        /// loaded.
        /// </summary>
        public decimal? tempstandardMarginPrice { get; set; }

        #endregion
        #region SAVING
        private async void HandleValidSubmit()
        {

            await SpinnerObj.ShowAsync();

            if (tempstandardMarginPrice is not null)
            {
                PageData.newstandardMarginPrice = tempstandardMarginPrice;
            }



            await httpService.setToken();

            // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so shared or cyclic
            // references inside Stock serialize without looping. MaxDepth 128 raises the default
            // nesting limit of 64.
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            bool newPostJsonResult = false;
            try
            {
                // ConfigureAwait(true) resumes on the captured renderer context, so the toast,
                // callback and spinner calls below run where UI work is expected.
                var newPostResult = await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, serializeOptions).ConfigureAwait(true);
                // A save counts only if the status is 2xx and the body deserializes to true. The
                // && short-circuits, so the body is not read on an error status; any exception
                // from sending or reading also counts as a failure.
                newPostJsonResult = newPostResult.IsSuccessStatusCode && await newPostResult.Content.ReadFromJsonAsync<bool>(serializeOptions);
            }
            catch (Exception)
            {
                newPostJsonResult = false;
            }


            // On failure the error toast is shown. On success the parent is asked to recalculate
            // through recalculateMain, which is called without a null check.
            if (!newPostJsonResult)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                // reset data for page
                recalculateMain(true);
            }

            // Reached on both the success and the failure branch, so the spinner is hidden either
            // way once the request result is known.
            await SpinnerObj.HideAsync();
            Console.WriteLine("OnValidSubmit");


        }
        #endregion
        #region Alert Dialog

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        #endregion
        #region invalid submit

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        #endregion
        #region keypress
        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter; other keys leave it unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        #endregion

        #region On InitializedAsync overide
            [CascadingParameter] Task<AuthenticationState> authenticationStateTask { get; set; }


        #region dbPermissions
        /// <summary>
        /// The status fields below are static, so values written by one instance of this component
        /// are seen by every instance in the same process. Some of them are filled from
        /// GetAllStatus on first render.
        /// </summary>
        private bool avoidSaveOnEnter = false;
        private static bool invstatus;
        private static bool eststatus;
        private static bool projstatus;
        private static bool assstatus;
        private static bool aistatus;
        private static bool formsstatus;
        private static bool psstatus;
        private static bool tsstatus;
        private static bool repstatus;
        private static bool cpstatus;
        private static bool omstatus;
        private static bool sostatus;
        private static bool contstatus;
        public bool isLookingUp = false;
        #endregion
        [Parameter]
        public bool ExpanderChangedd { get; set; }

        /// <summary>
        /// Set to true on the first render, before any data has been fetched.
        /// </summary>
        public bool CanRenderDetails = false;

        /// <summary>
        /// Stock ID that the first render passes to setDataForPage.
        /// </summary>
        [Parameter]
        public long selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {


        }
        /// <summary>
        /// Adds one menu item on each call. It is called once, on first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address" });
        }
        #endregion

        #region scroll

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Creates a new interop wrapper on every call, replacing any earlier one. DisposeAsync
        /// disposes only the wrapper held at that time.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);

            await JSscreen.scrollTop(args);
        }
       
        #endregion
        #region settings commona nd go back

        /// <summary>
        /// Parent may override; defaults to 1600.
        /// </summary>
        [Parameter] public double zindex { get; set; } = 1600;
        /// <summary>
        /// Replaced with a new ObservableCollection by setPurchaseNominals and setSalesNominals
        /// rather than updated in place.
        /// </summary>
        public ObservableCollection<MiniNominal> _purchaseNominals { get; set; } = new();
        public ObservableCollection<MiniNominal> _salesNominals { get; set; } = new();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        #region nominalsCode
        // bind to stock.NominalCodeID
        public DropDownListFieldLong<MiniNominal> salesNominalDD;
        public DropDownListFieldLong<MiniNominal> purchaseNominalDD;
        private bool selDD = false;
        #endregion

        public async void setFocusedStockNominal(bool args)
        {
        }
        public async void tabSelected() 
        {
        }
        /// <summary>
        /// Fetches the sales nominal codes and wraps them in a new collection. A null JSON response
        /// would make the ObservableCollection constructor throw ArgumentNullException.
        /// </summary>
        public async Task setSalesNominals()
        {
            await httpService.setToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<MiniNominal> tempNominals = await _httpClient.GetFromJsonAsync<List<MiniNominal>>("/GetMiniSalesNominalCodes", serializeOptions).ConfigureAwait(true);
            _salesNominals = new ObservableCollection<MiniNominal>(tempNominals);
        }
        /// <summary>
        /// Mirror of setSalesNominals for the purchase nominal codes endpoint.
        /// </summary>
        public async Task setPurchaseNominals()
        {
            await httpService.setToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<MiniNominal> tempNominals = await _httpClient.GetFromJsonAsync<List<MiniNominal>>("/GetMiniPurchaseNominalCodes", serializeOptions).ConfigureAwait(true);
            _purchaseNominals = new ObservableCollection<MiniNominal>(tempNominals);
        }
        public async void tabSelectedReload()
        {
        }

        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Fetches the stock record by ID, passed as a query string value. For example, ID 42
        /// requests /GetStockByIDAsync?stockID=42. setDataSources runs only when the result differs
        /// from PageData under Stock's != operator. The spinner is then stopped and true is
        /// returned in every case.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            await httpService.setToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            Stock tempContact = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + selectedContactsid, serializeOptions).ConfigureAwait(true);
            if (PageData != tempContact)
            {
                await setDataSources(tempContact);
            }
            startSpinner(false);
            return true;
        }
     
        /// <summary>
        /// Copies the cascaded edit flag into the private field each time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }
        /// <summary>
        /// Both nominal lists are loaded before PageData is replaced. Then the standard margin
        /// price is requested with a PUT whose body carries only the stock ID. The response is read
        /// as a nullable decimal without checking the status code and stored in
        /// tempstandardMarginPrice.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            await httpService.setToken();
           // grab our msrgin and set it 
           var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
                var marginPassdata = new marginPriceData();
                marginPassdata.stockID = PageData.StockID;
                var newPostResult = await _httpClient.PutAsJsonAsync("/GetstandardMarginPrice", marginPassdata, serializeOptions).ConfigureAwait(true);
                var newPostJsonResult = await newPostResult.Content.ReadFromJsonAsync<decimal?>(serializeOptions);
                tempstandardMarginPrice = newPostJsonResult;
            // Re-renders so the new record, lists and margin price appear together.
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Loads sales then purchase nominals one after the other; each awaits its own request, and
        /// the method always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            await setSalesNominals();
            await setPurchaseNominals();
            return true;
        }

        /// <summary>
        /// Replaces PageData with a blank Stock. tempstandardMarginPrice is left as it was, so a
        /// later save would still copy it.
        /// </summary>
        public void clearDataSource()
        {
            Stock c = new Stock();
            this.PageData = c;

        }

        #endregion




        #region Nominal edit

        /// <summary>
        /// Sets the render flag and re-renders, then waits one second before calling openDialog(1).
        /// The wait gives the dialog time to render and its reference to be assigned before it is
        /// used.
        /// </summary>
        public async void editNominalCodes(string args)
        {
            RenderSalesNom = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            nominalSalesCodesDialog.openDialog(1);
            StateHasChanged();
        }
        /// <summary>
        /// Same sequence as editNominalCodes, for the purchase nominal dialog.
        /// </summary>
        public async void editNominalPCodes(string args)
        {
            RenderPurchaseNom = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            nominalPurchaseCodesDialog.openDialog(1);
            StateHasChanged();
        }
        #endregion
        #region panelchange
        /// <summary>
        /// isVisEx is toggled whatever the event holds. The parent's expanderChanged is called only
        /// when Checked has a value, while fieldUpdatedCasc is notified on every change.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked is not null)
            {
                Boolean val = args.Checked.Value;
                expanderChanged(val, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }
        private NominalsDDDialog<NominalCodes>? nominalSalesCodesDialog;
        private NominalsDDDialog<NominalCodes>? nominalPurchaseCodesDialog;
        public bool RenderSalesNom = false;
        public bool RenderPurchaseNom = false;
        #endregion
        #region on render
        /// <summary>
        /// All loading happens once, after the first render, so the component references above
        /// already exist when spinner and toast calls are made later.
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
                await httpService.setToken();
                var serializeOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Copies selected status flags from the response into the static fields.
                var userPerm = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", serializeOptions).ConfigureAwait(true);
                invstatus = userPerm.GetInvoicingStatus;
                eststatus = userPerm.GetEstimatesStatus;
                projstatus = userPerm.SetProjectsStatus;
                assstatus = userPerm.GetAssetsStatus;
                aistatus = userPerm.GetAIStatus;
                psstatus = userPerm.GetPSStatus;
                tsstatus = userPerm.GetTSStatus;
                sostatus = userPerm.GetSOStatus;
                await httpService.setToken();

                var serializeOptions2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var compdata = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", serializeOptions2).ConfigureAwait(true);
                // Both guide lists on gm are cleared. guidesLocal is then refilled from
                // getAllGuidePopups using the company catalog as text and the
                // GuideLogProductCosting key.
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(compdata.CompanyCatalog.ToString(), "GuideLogProductCosting");
                // Spinner is turned on here and turned off at the end of setDataForPage.
                startSpinner(true);
                await setDataForPage(selContact);
                // Cleared only after the stock record and its lists have been loaded.
                notloaded = false;
                StateHasChanged();
            }
        }
        #endregion
        /// <summary>
        /// Releases only the .NET object reference; the lists and guide notifications are
        /// untouched.
        /// </summary>
        public async void DisposeOld()
        {
         if (ObjectReference is not null)
        {
          ObjectReference?.Dispose();
        }

        }
        #region dispose
        /// <summary>
        /// Clears the lists, asynchronously disposes any rendered guide notifications and the
        /// interop wrapper, then releases the .NET object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _purchaseNominals.Clear();
            _salesNominals.Clear();
            ActionItems.Clear();
            if (guideNot1 is not null)
            {
                await guideNot1.DisposeAsync();
            }
            if (guideNot2 is not null)
            {
                await guideNot2.DisposeAsync();
            }
            if (guideNot3 is not null)
            {
                await guideNot3.DisposeAsync();
            }
            if (JSscreen is not null)
            {
                await JSscreen.DisposeAsync();
            }
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Synchronous counterpart of DisposeAsync. It calls Dispose on the guide notifications and
        /// does not touch JSscreen.
        /// </summary>
        public async void Dispose()
        {
            _purchaseNominals.Clear();
            _salesNominals.Clear();
            ActionItems.Clear();
            if (guideNot1 is not null)
            {
                guideNot1.Dispose();
            }
            if (guideNot2 is not null)
            {
                guideNot2.Dispose();
            }
            if (guideNot3 is not null)
            {
                guideNot3.Dispose();
            }
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion
    }
}
