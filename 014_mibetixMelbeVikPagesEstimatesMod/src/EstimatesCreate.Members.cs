using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.shared.Services;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using static mibetix.shared.ModelsCore.AIDataObjects;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    // The members of the create-estimate dialog that its markup and its other pieces use and no piece declares:
    // the injected services, the dialog and field references, the visibility flags, and the handlers of the dialogs
    // it opens. The estimate is made from the form (manual) or from the AI steps (trades, then materials); either way
    // pageDataEntity holds the new estimate and closing the dialog hands its OrderID to the list.
    public partial class EstimatesCreate
    {
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public ZipTaxService zipService { get; set; }
        [Inject] public IServiceProvider ServiceProvider { get; set; }

        [CascadingParameter(Name = "renameFields")]
        public List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        public List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>Closing reports the new estimate's OrderID (0 for none), useAI and singleTrade.</summary>
        [Parameter] public Action<long, bool, bool> dialogClosed { get; set; }
        [Parameter] public Action<bool> dialogDisposed { get; set; }

        public GeoCodeMethods gmm { get; set; } = new GeoCodeMethods();
        private longLatRet userLongLat;
        private CancellationTokenSource prevcancellationTokenSource;
        private DotNetObjectReference<EstimatesCreate> ObjectReference;

        public Companies Company { get; set; }
        public ProfileData profileData { get; set; }
        public Orders pageDataEntity;
        public List<Companies_LayoutInfo> currentCustomerCompanyLayoutInfo { get; set; }
        public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; }
        private long countryID;

        private SfDialog DialogObj;
        private EditForm mainForm;
        private AlertDialog AlertDialogs;
        private AlertDialogEx AlertDialogsEx;
        private FileLoadingDialog LoadingDialogs;
        private AIEstCreateDialog aIEstCreateDialog;
        private AddressLookup addressLookup;
        private AITrades AIAITradesDialog;
        private AIMaterialsCore AIAIAIMaterialsCoreDialog;
        private AIMaterialsPre AIAIAIMaterialsPreDialog;
        private AIMaterials AIAIMaterialsDialog;
        private AIImageDescriptionUpload aIImageDescriptionUpload;
        private EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog;
        private WrapperSubscriptionDialog wrapSub;
        private mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails CustomersDetailsDialog;
        private mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails ContactsDetailsDialog;
        private mibetix.MelbeVik.Pages.CRM.Contacts.ContactsCreate contCreateDialog;
        private mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersCreate custCreateDialog;
        private CustSupDropDownListNewField custDD;
        private DropDownListField<Orders_Item_Types> assTypeDD;
        protected SfAutoComplete<string, AddressData> AutoCustomerAddress;
        private GuideNotificationBasic guideNot2;
        private GuideNotificationBasic guideNot3;
        private GuideNotificationBasic guideNot4;
        private GuideNotificationBasic guideNot5;
        private GuideNotificationBasic guideNot6;
        private GuideNotificationBasic guideNot8;
        // <CompanyAddress> names no component anywhere, so the markup renders it as an element; addescvis
        // is never set, so it stays unrendered.
        private ElementReference companyAddress;

        public bool notloaded { get; set; } = true;
        private bool aidescvis;
        private bool addescvis;
        private bool tradesacvis;
        private bool Coredescvis;
        private bool Predescvis;
        private bool matsacvis;
        private bool aiimagevis;
        private bool showAddress;
        private bool renderacttype;
        private bool canshowSub;
        private bool canRenderCustomerDetails;
        private bool canRenderContactsDetails;
        private bool canRenderContactsCustCreateDetails;
        private bool canRenderCustCreateDetails;
        public bool showTypes { get; set; } = true;
        public bool useLargeModelDoc { get; set; }
        public bool talking;
        public bool materialsSpeech;
        private bool bClearInputFile;
        public bool addTasks = true;
        public bool showTools = true;
        public bool useBunnings;
        public bool useMitre10;
        public string textValue;
        public string fileNameToProcess;
        private IReadOnlyList<IBrowserFile> selectedFilestoUpload;

        /// <summary>
        /// Opens the dialog for a new estimate: loads the company, the user's profile, the country and the estimate
        /// types, starts a blank estimate and shows the form.
        /// </summary>
        public async void openDialog()
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            notloaded = true;
            pageDataEntity = null;
            PageData = new Orders { OrderDate = DateTime.Now, OrderName = "Enter details here" };
            if (DialogObj != null)
            {
                await DialogObj.ShowAsync();
            }
            await httpService.setToken();
            Company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options);
            await httpService.setToken();
            profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserForIDAsyncU", options);
            await httpService.setToken();
            var country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);
            countryID = country?.CountryID ?? 0;
            await httpService.setToken();
            var types = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options);
            _Types = new ObservableCollection<Orders_Item_Types>(types ?? new List<Orders_Item_Types>());
            notloaded = false;
            StateHasChanged();
        }

        /// <summary>
        /// The form's submit. With AI on, the AI steps run (type, trades, then materials); otherwise the estimate
        /// is created from the form as it stands.
        /// </summary>
        async void HandleValidSubmit()
        {
            if (useAI)
            {
                await saveSubmitAI(true, true);
                return;
            }
            var created = await createEstimate(PageData);
            if (created != null)
            {
                await finishCreate(created);
            }
        }

        async void HandleInValidSubmit()
        {
            await ToastObjE.ShowAsync();
        }

        /// <summary>
        /// Saves a new estimate and returns it with its OrderID; null (with the error alert) when the back end
        /// refuses it.
        /// </summary>
        private async Task<Orders> createEstimate(Orders order)
        {
            try
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await httpService.setToken();
                var response = await _httpClient.PostAsJsonAsync("/CreateOrder", order, options);
                return await response.Content.ReadFromJsonAsync<Orders>(options);
            }
            catch (Exception)
            {
                AlertDialogs.openDialog("Error has occured", "Unfortunately an error has occured please try again.");
                return null;
            }
        }

        /// <summary>Keeps the new estimate and closes the dialog, which reports it to the list.</summary>
        private async Task finishCreate(Orders created)
        {
            pageDataEntity = created;
            if (DialogObj != null)
            {
                await DialogObj.HideAsync();
            }
        }

        /// <summary>
        /// The trades step is done: the estimate is created with one category a chosen trade, then the materials
        /// step opens on it.
        /// </summary>
        public async void diagAITradesClosedAlert(List<tradesReq> trades, aiTypeDataRet buildtype, string sizeParams, bool requiresTakeoffs)
        {
            tradesacvis = false;
            if (string.IsNullOrEmpty(PageData.OrderName) || PageData.OrderName == "Enter details here")
            {
                PageData.OrderName = _lookupText;
            }
            var created = await createEstimate(PageData);
            if (created == null)
            {
                return;
            }
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            int index = 0;
            foreach (var trade in (trades ?? new List<tradesReq>()).Where(x => x.use))
            {
                await httpService.setToken();
                await _httpClient.PostAsJsonAsync("/AddOrderCat", new Orders_Items_Cats { OrderID = created.OrderID, Name = trade.trade, ItemIndex = index++ }, options);
            }
            pageDataEntity = created;
            matsacvis = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            AIAIMaterialsDialog.openDialog("", "", created, buildtype);
        }

        /// <summary>The materials step is done: the estimate is complete and the dialog closes.</summary>
        public async void diagAIMaterialsClosedAlert(Orders order, aiTypeDataRet buildtype, string sizeParams, bool requiresTakeoffs)
        {
            matsacvis = false;
            await finishCreate(order ?? pageDataEntity);
        }

        /// <summary>The materials dialog is up, so the AI spinner behind it goes.</summary>
        public async void hasOpened(bool args)
        {
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
        }

        /// <summary>The core materials chosen in the dialog are the ones the AI steps send.</summary>
        public void diagAIMaterialsCoreClosedAlert(List<coreMaterialsAI> args)
        {
            Coredescvis = false;
            if (args != null)
            {
                macoretest = args;
            }
            StateHasChanged();
        }

        /// <summary>The specific materials chosen in the dialog are the ones the AI steps send.</summary>
        public void diagAIMaterialsPreClosedAlert(List<preMaterialsAI> args)
        {
            Predescvis = false;
            if (args != null)
            {
                matest = args;
            }
            StateHasChanged();
        }

        /// <summary>
        /// An empty URL means no image was processed, so the previous image data stays; otherwise the image and
        /// its summary are kept for the AI steps.
        /// </summary>
        public void diagaIImageDescriptionUploadClosedAlert(string URL, string summary, string lookupText)
        {
            aiimagevis = false;
            if (URL != "")
            {
                _lookupImageText = URL;
                imagButtonText = summary;
            }
            StateHasChanged();
        }

        public void clearImage(MouseEventArgs args)
        {
            _lookupImageText = "";
            imagButtonText = "";
            StateHasChanged();
        }

        public void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>The longer description the AI offered replaces the typed one when the user keeps it.</summary>
        public void diagClosedAlertEx(bool args, string lookupText)
        {
            aidescvis = false;
            if (args && !string.IsNullOrEmpty(lookupText))
            {
                _lookupText = lookupText;
            }
            StateHasChanged();
        }

        public void diagClosedLoad(bool args)
        {
            StateHasChanged();
        }

        public void calcClosed(bool args)
        {
            StateHasChanged();
        }

        public void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fi = new FieldIdentifier(PageData, fieldN);
                args.NotifyFieldChanged(fi);
                args.NotifyValidationStateChanged();
            }
        }

        /// <summary>The customer box's typed text, used as the new customer's name when none is picked.</summary>
        public void textChanged(string args)
        {
            textValue = args;
        }

        /// <summary>The customer box's create menu: 0 opens the new-customer dialog.</summary>
        public async void createCalled(int args)
        {
            if (args == 0)
            {
                canRenderCustCreateDetails = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                custCreateDialog.openDialog();
            }
        }

        /// <summary>A customer was created from the customer box: it becomes the estimate's customer.</summary>
        public void custCreated(bool refresh, Customers customer)
        {
            canRenderCustCreateDetails = false;
            if (customer != null)
            {
                CustomersSuppliers.Add(new MiniCustomer { CustomerID = customer.CustomerID, CustomerName = customer.CustomerNameFull, CustomerRef = customer.CustomerRef });
                onRowCustomersChange(customer.CustomerID);
            }
            StateHasChanged();
        }

        /// <summary>The customer details dialog closed.</summary>
        public void detailsDialogClosedcust(int refresh)
        {
            canRenderCustomerDetails = false;
            StateHasChanged();
        }

        /// <summary>The contact details dialog closed; a changed contact (refresh) is loaded again.</summary>
        public void detailsDialogClosed(int refresh, bool args)
        {
            canRenderContactsDetails = false;
            if (refresh > 0 && PageData.ContactID == refresh)
            {
                customerContactChanged(refresh);
            }
            StateHasChanged();
        }

        /// <summary>The type field gained focus: loads the estimate types if none are loaded yet.</summary>
        public async void setFocusedStockType(bool args)
        {
            if (args && (_Types == null || _Types.Count == 0))
            {
                await setTypes();
                assTypeDD.triggerBinding2(_Types);
            }
        }

        /// <summary>The type field's edit button: opens the estimate types dialog.</summary>
        public async void editType(string args)
        {
            renderacttype = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            estTypeDDDialog.openDialog(1, _Types);
        }

        /// <summary>The types dialog closed: the types are reloaded into the drop-down, so new ones show.</summary>
        public async void estitemTypeDialogClosed(bool args)
        {
            renderacttype = false;
            await setTypes();
            assTypeDD.triggerBinding2(_Types);
        }

        public async Task setTypes()
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await httpService.setToken();
            var res = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options);
            _Types = new ObservableCollection<Orders_Item_Types>(res ?? new List<Orders_Item_Types>());
        }
    }
}
