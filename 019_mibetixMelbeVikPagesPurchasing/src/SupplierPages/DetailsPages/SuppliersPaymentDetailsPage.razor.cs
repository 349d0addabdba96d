/*
 * Code-behind for a routable Blazor component that edits a supplier's payment type, payment terms
 * and hierarchy links, held in a Customers record, inside a Syncfusion dialog. A parent calls
 * openDialog: setDataForPage loads payment types and terms from the server, assigns PageData, and
 * only then shows the dialog. Dropdown change handlers map the bound IDs to objects in the loaded
 * lists, and the edit-list dialogs' close callbacks refetch a list and push it back into its
 * dropdown. A valid submit PUTs the whole record and reports to the parent through Action
 * parameters, which are invoked directly, so the parent must supply every one that gets called.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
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
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Text.Json.Serialization;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    [Route("/Purchasing/SupplierPages/SuppliersPaymentDetailsPage")]
    public partial class SuppliersPaymentDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// setPaymentTypes and setPaymentTerms replace these collections with new instances rather
        /// than filling them, so any dropdown already holding the old instance has to be handed the
        /// new one.
        /// </summary>
        public ObservableCollection<Payment_Types> _paymentTypes { get; set; } = new ObservableCollection<Payment_Types>();
        public ObservableCollection<Payment_Terms> _paymentTerms { get; set; } = new ObservableCollection<Payment_Terms>();

        [Inject]
        private HttpClient _httpClient { get; set; }

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        [CascadingParameter(Name = "renameFields")] private List<RenameField>? renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab>? regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string? layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Private copy of the cascading isEditing value, refreshed in OnParametersSetAsync on
        /// every parameter update.
        /// </summary>
        private bool _isEditing { get; set; }
        [Parameter]
        public string? PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        public Customers pageDataEntity;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Returns an empty dictionary for users with the EditSuppliers permission, so splatted
        /// attributes leave inputs enabled; otherwise it holds a single disabled=true entry.
        /// permMethods.Permission must already be loaded when this runs during render.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> htmlAttributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditSuppliers)
            { htmlAttributes.Add("disabled", true); }
            return htmlAttributes;
        } 
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; } = false;
        private SfToast? ToastObjE;
        private SfDialog? DialogObj;
        private EditForm? mainForm;
        public bool isVisEx { get; set; } = false;
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Ignores arg and always forwards true to the parent.
        /// </summary>
        public void fieldUpdated(bool arg) {
            fieldUpdatedCasc(true);
        }
        private SfCheckBox<bool?> expanderCheckbox;
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        private string textVal { get; set; }
        
        /// <summary>
        /// Starts as an empty record so the form has a non-null model before openDialog assigns the
        /// real one.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();
        public ValidationMessage<Customers>? valMessage;
        private SfSpinner? SpinnerObj;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        /// <summary>
        /// A null field name does nothing. Otherwise it tells the EditContext that the named
        /// PageData property changed and then raises a validation-state change, which makes the
        /// form re-validate that field and redraw its messages.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
          if (fieldN != null){
            FieldIdentifier fI = new FieldIdentifier(PageData, fieldN);
            if (fI.FieldName != null && fI.Model != null){
            args.NotifyFieldChanged(fI);
            args.NotifyValidationStateChanged(); }} 
        }

        private bool avoidSaveOnEnter = false;
        
        /// <summary>
        /// Reports every close of the dialog to the parent, whether or not anything was saved.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }
        
        public bool isLookingUp = false;
        


        /// <summary>
        /// Stays false until the first render has finished in OnAfterRenderAsync.
        /// </summary>
        public bool CanRenderDetails = false;

        private bool selDD;
        private int?[] selectVals;
        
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
        
        /// <summary>
        /// Loading comes first, so the dropdowns already hold types and terms when the dialog
        /// opens. Being async void, callers cannot await it or see its exceptions.
        /// </summary>
        public async void openDialog(Customers ro)
        {
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }
        
        /// <summary>
        /// The list dialog may have changed entries on the server, so the list is fetched again and
        /// the new collection instance is passed to typesDD.
        /// </summary>
        public async void paymentTypesDialogClosed(bool args)
        {
            await setPaymentTypes();
            typesDD.triggerBinding2(_paymentTypes);
            StateHasChanged();
        }
        
        public async void paymentTermsDialogClosed(bool args)
        {
            await setPaymentTerms();
            termsDD.triggerBinding2(_paymentTerms);
            StateHasChanged();
        }
        
        /// <summary>
        /// Order: show spinner, set the token, PUT the whole record, read a bool reply, show the
        /// error toast on false, tell the parent, hide spinner and dialog. The dialog closes and
        /// the parent is notified even when the server returns false.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            await SpinnerObj.ShowAsync();
             await httpService.setToken();
    CancellationToken ct = new CancellationToken();
            // ReferenceHandler.Preserve writes $id/$ref metadata so object graphs with shared or
            // circular references serialize; the same options are used to read the reply.
            var optionsy = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
    MaxDepth = 128,
    };
    var data = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, ct);
    bool results = await data.Content.ReadFromJsonAsync<bool>(optionsy);
    if (results == false)
    {
                await ToastObjE.ShowAsync();
    }
    additionalDetailsCreated(true);
    if (SpinnerObj != null)
        await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
    }

        /// <summary>
        /// The args value is not used; the binding has already written PageData.PaymentTypeID. For
        /// example, ID 3 sets PaymentType to the loaded entry with ID 3, while an ID missing from
        /// the list, or null, sets it to null.
        /// </summary>
        public async void PTypeVChange(long? args)
        {
            PageData.PaymentType = _paymentTypes.FirstOrDefault(x => x.PaymentTypeID == PageData.PaymentTypeID);
            StateHasChanged();
        }
        /// <summary>
        /// Works like PTypeVChange but matches PaymentTermID against TermID in the loaded terms.
        /// </summary>
        public async void PTermVChange(long? args)
        {
            PageData.PaymentTerm = _paymentTerms.FirstOrDefault(x => x.TermID == PageData.PaymentTermID);
            StateHasChanged();
        }
        private PaymentTermsDDDialog<Payment_Terms> paymentTermsDDDialog;
        private PaymentTypesDDDialog<Payment_Types> paymentTypesDDDialog;
        private DropDownListFieldLong<Payment_Terms> termsDD;
        private DropDownListFieldLong<Payment_Types> typesDD;
        private GenericEditListDialog<Job_Titles> jobTitlesDialog;
        private GenericEditListDialog<Regions> regionTitlesDialog;
        private GenericEditListDialog<Departments> departmentTitlesDialog;
        private AlertDialog AlertDialogs;
        
        /// <summary>
        /// Opens the terms edit dialog on the currently loaded list; args is not used.
        /// </summary>
        public void editTerm(string args)
        {
            paymentTermsDDDialog.openDialog(_paymentTerms);
            StateHasChanged();
        }
        
        public void editType(string args)
        {
            paymentTypesDDDialog.openDialog(_paymentTypes);
            StateHasChanged();
        }

        /// <summary>
        /// Sends GET /GetPaymentTerms with the shared JSON options. A null response body would make
        /// the ObservableCollection constructor throw.
        /// </summary>
        public async Task setPaymentTerms()
        {
            await httpService.setToken();
    var optionsy = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };
             CancellationToken ct = new CancellationToken();
    List<Payment_Terms> _paymentTermsT = await _httpClient.GetFromJsonAsync<List<Payment_Terms>>("/GetPaymentTerms", optionsy, ct);
    _paymentTerms = new ObservableCollection<Payment_Terms>(_paymentTermsT);
}

        /// <summary>
        /// Same as setPaymentTerms but for /GetPaymentTypes; the local named _paymentTermsT holds
        /// payment types here.
        /// </summary>
        public async Task setPaymentTypes()
        {
            await httpService.setToken();
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            CancellationToken ct = new CancellationToken();
    List<Payment_Types> _paymentTermsT = await _httpClient.GetFromJsonAsync<List<Payment_Types>>("/GetPaymentTypes", optionsy, ct);
    _paymentTypes = new ObservableCollection<Payment_Types>(_paymentTermsT);
}

        /// <summary>
        /// Only logs; the dialog stays open and nothing is sent.
        /// </summary>
        private async void HandleInValidSubmit()
        {
        
            Console.WriteLine("OnInvalidValidSubmit");
    }
        
        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter; other keys leave it unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")  { 
                avoidSaveOnEnter = true; }
        }
        
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;

        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;

        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// True until 1.5 seconds after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;
        [Parameter]
        public int selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
            

        }
        

        /// <summary>
        /// Pairs a nullable hierarchy definition ID with its name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string? Name { get; set; }
        }
        
        private async Task loadActionList()
        {
            
            

            

            StateHasChanged();
        }

        
        public async void MoreClick(MenuEventArgs args)
        {
            
        }
        
        public ScreenSizeJSInterop JSscreen { get; set; }
        
        /// <summary>
        /// On Android or iOS the link always opens in the same window via JS interop, whatever
        /// openInNewTab says. Elsewhere, true opens a "_blank" window and false navigates inside
        /// the app. Each interop call creates a new ScreenSizeJSInterop.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {

            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");
            }
            else
            {
                NavigationManager.NavigateTo(url);
            }
        }
        
        public async void tabSelected()
        {
            
        }
        
        public async void tabSelectedReload()
        {
            
        }

        /// <summary>
        /// When selectedCustomer differs from PageData by the != operator, the lists are reloaded
        /// and PageData is replaced. Passing the current instance again skips both, and it always
        /// returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }
            return true;
        }
        
        
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// The dropdown lists load before PageData is assigned, so the next render finds the
        /// record's type and term IDs among the options.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Types load before terms, one after the other; an exception while loading types stops the
        /// terms from loading.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setPaymentTypes();
            await setPaymentTerms();
            return true;
        }
        /// <summary>
        /// isVisEx flips on every change whatever the new value. The parent hears about it, with
        /// PanelGUID naming the panel, only when Checked has a value.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }
        private DotNetObjectReference<SuppliersPaymentDetailsPage> ObjectReference;
        
        /// <summary>
        /// Everything here runs only on the first render. It creates the JS object reference,
        /// copies isVisExp into isVisEx, enables the details, clears ExpanderChangedd and loads the
        /// action list.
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
                // notloaded turns false only after this fixed 1500 ms wait, followed by a
                // re-render.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        
        public async void setFocused(bool args)
        {
            
        }
        private GenericEditListDialog<StockCategory> stockcategoryDialog;
        private DropDownListField<StockCategory> invCatDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;
        
        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the given definition IDs and drops
        /// previous entries; null gives an empty collection. A spinner shows throughout, and on
        /// platforms other than Android and iOS a 2000 ms wait comes first.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            
            await SpinnerObj.ShowAsync();

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(2000);

            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            else
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                if (args != null)
                {
                    // One GET per ID, run one after another, each resetting the token. For
                    // example, args [4, 4, 7] makes three requests but adds two entries.
                    foreach (int HCLID in args)
                    {
                        await httpService.setToken();
                        CancellationToken ct = new CancellationToken();
                        var optionsy = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        var result = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), optionsy, ct);
                        HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                        // The IDs are filled only when PageData's runtime type is exactly
                        // Customers; an instance of a derived type gets an entry with default IDs.
                        if (PageData.GetType() == typeof(Customers))
                        {
                            HCL.StockID = PageData.CustomerID;
                            HCL.CompanyHierarchyDefinitionsID = result.HierarchyDefinitionID;
                        }
                        // Duplicates are detected by the definition ID the server returns, not by
                        // the input value, so two inputs that resolve to the same definition yield
                        // one entry.
                        if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                        {
                            PageData.HierarchyCompanyLookup.Add(HCL);
                        }
                    }
                }
            }
            await SpinnerObj.HideAsync();
        }

        private string target { get; set; } = "#containerSpin";
        /// <summary>
        /// Disposes only the JS object reference; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the action items and both lists, then releases the JS object reference created on
        /// first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _paymentTypes.Clear();
            _paymentTerms.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same cleanup as DisposeAsync for callers that use synchronous disposal.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _paymentTypes.Clear();
            _paymentTerms.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
