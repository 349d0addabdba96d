/*
 * Blazor dialog component for editing a customer's payment type and payment term. openDialog calls
 * setDataForPage, which on a new customer instance fetches both dropdown lists through
 * setDropdownSources and only then assigns PageData, so the bound IDs can resolve against loaded
 * items. A valid submit PUTs PageData to /UpdateCustomer, shows an error toast on failure,
 * notifies the parent and closes the dialog. The edit dialogs for types and terms refetch their
 * list when closed and rebind the matching dropdown. hierarchySet rebuilds the customer's
 * hierarchy lookup rows, and the dispose methods clear the lists and release the JS object
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using DropDownMenuItem = Syncfusion.Blazor.SplitButtons.DropDownMenuItem;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Linq;
using MatBlazor;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    [Route("/CRM/CustomerPages/CustomersPaymentDetailsPage")]
    public partial class CustomersPaymentDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every method here that calls _httpClient first awaits setToken on this service.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// setPaymentTypes replaces this collection with a new instance rather than changing it, so
        /// a dropdown holding the old instance must be handed the new one, which
        /// paymentTypesDialogClosed does through triggerBinding2.
        /// </summary>
        public ObservableCollection<Payment_Types> _paymentTypes { get; set; } = new ObservableCollection<Payment_Types>();
        public ObservableCollection<Payment_Terms> _paymentTerms { get; set; } = new ObservableCollection<Payment_Terms>();
        /// <summary>
        /// Created on first render. The null checks in DisposeOld, DisposeAsync and Dispose cover
        /// disposal before any render has happened.
        /// </summary>
        private DotNetObjectReference<CustomersPaymentDetailsPage> ObjectReference;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        [CascadingParameter(Name = "spareDropDowns")] IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [CascadingParameter] Task<AuthenticationState> authenticationStateTask { get; set; }

        private PaymentTypesDDDialog<Payment_Types> paymentTypesDDDialog { get; set; }
        private PaymentTermsDDDialog<Payment_Terms> paymentTermsDDDialog { get; set; }
        private DropDownListFieldLong<Payment_Terms> termsDD { get; set; }
        private DropDownListFieldLong<Payment_Types> typesDD { get; set; }

        private GenericEditListDialog<Job_Titles> jobTitlesDialog { get; set; }
        private GenericEditListDialog<Regions> regionTitlesDialog { get; set; }

        private GenericEditListDialog<Departments> departmentTitlesDialog { get; set; }
        private GenericEditListDialog<StockCategory> stockcategoryDialog { get; set; }

        private AlertDialog AlertDialogs { get; set; }
        private DropDownListField<StockCategory> invCatDD { get; set; }
        private DropDownListField<Regions> regionDD { get; set; }
        private DropDownListField<Departments> departmentDD { get; set; }

        private SfToast ToastObjE;

        private SfDialog DialogObj;
        private EditForm mainForm;

        private SfCheckBox<bool?> expanderCheckbox;

        public Customers pageDataEntity;

        public ValidationMessage<Customers> valMessage;
        private SfSpinner SpinnerObj { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        private bool _isEnterprise { get; set; }

        private bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        private bool selDD;
        private int?[] selectVals;
        /// <summary>
        /// Returns an attribute dictionary for the form inputs: it is empty when the user has the
        /// EditCustomers permission, and otherwise holds disabled = true.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var attribs = new Dictionary<string, object>();

            if (!permMethods.Permission.EditCustomers)
            {
                attribs.Add("disabled", true);
            }
            return attribs;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Ignores arg and always forwards true to the parent's fieldUpdatedCasc callback.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        private string textVal { get; set; }

        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named field. It then tells the edit context
        /// that the field changed and that validation state changed, so validators run again and
        /// messages re-render. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(in fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }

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
        /// Data is loaded before the dialog is shown, so the dropdowns already have their sources
        /// when the dialog renders.
        /// </summary>
        public async void openDialog(Customers ro)
        {
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// The list is fetched again because the edit dialog may have added or changed types. The
        /// new collection is pushed into typesDD because _paymentTypes is now a different instance
        /// from the one the dropdown holds.
        /// </summary>
        public async void paymentTypesDialogClosed(bool args)
        {
            await setPaymentTypes();


            typesDD.triggerBinding2(_paymentTypes);
            StateHasChanged();
        }

        /// <summary>
        /// Same refresh and rebind as paymentTypesDialogClosed, applied to payment terms and
        /// termsDD.
        /// </summary>
        public async void paymentTermsDialogClosed(bool args)
        {
            await setPaymentTerms();

            termsDD.triggerBinding2(_paymentTerms);
            StateHasChanged();
        }

        /// <summary>
        /// SpinnerObj is null-checked because the component reference may not be set yet.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null) await SpinnerObj.ShowAsync();

            await httpService.setToken();
            // A default CancellationToken never cancels, so the request runs until it completes or
            // fails.
            CancellationToken cancellation = new CancellationToken();
            // ReferenceHandler.Preserve writes $id/$ref metadata, so shared or cyclic references
            // in the customer graph are serialized once instead of recursing. MaxDepth caps
            // nesting at 128.
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,

                MaxDepth = 128
            };
            HttpResponseMessage? result = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, options, cancellation);

            // Because of the short-circuiting ||, the body is read as a bool only when the status
            // code is a success. A failed status or a false body shows the error toast.
            if (!result.IsSuccessStatusCode || await result.Content.ReadFromJsonAsync<bool>(options) == false)
            {
                await ToastObjE.ShowAsync();
            }

            // This runs whether or not the save succeeded. The parent is notified and the dialog
            // closes in both cases, with the error toast as the only failure signal.
            additionalDetailsCreated.Invoke(true);
            if (SpinnerObj != null) await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// args is not used. The type is looked up from PageData.PaymentTypeID, which binding has
        /// already set, and PaymentType becomes null when no loaded type has that ID.
        /// </summary>
        public async void PTypeVChange(long? args)
        {
            PageData.PaymentType = _paymentTypes.FirstOrDefault(x => x.PaymentTypeID == PageData.PaymentTypeID);
            StateHasChanged();
        }

        /// <summary>
        /// Same lookup for terms: PaymentTerm is matched on TermID against PageData.PaymentTermID,
        /// and is null if nothing matches.
        /// </summary>
        public async void PTermVChange(long? args)
        {
            PageData.PaymentTerm = _paymentTerms.FirstOrDefault(x => x.TermID == PageData.PaymentTermID);
            StateHasChanged();
        }

        /// <summary>
        /// The dialog receives the current list. Changes made there reach this page through
        /// paymentTermsDialogClosed, which refetches the list.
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
        /// If the endpoint returns a JSON null, the ObservableCollection constructor receives null
        /// and throws ArgumentNullException.
        /// </summary>
        public async Task setPaymentTerms()
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,

                MaxDepth = 128
            };
            List<Payment_Terms?>? listOfPayment_Terms = await _httpClient.GetFromJsonAsync<List<Payment_Terms?>?>("/GetPaymentTerms", options, cancellation);
            _paymentTerms = new ObservableCollection<Payment_Terms>(listOfPayment_Terms);
        }

        /// <summary>
        /// Mirrors setPaymentTerms for /GetPaymentTypes, and has the same behaviour when the
        /// response is null.
        /// </summary>
        public async Task setPaymentTypes()
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,

                MaxDepth = 128
            };
            List<Payment_Types?>? listOfPayment_Types = await _httpClient.GetFromJsonAsync<List<Payment_Types?>?>("/GetPaymentTypes", options, cancellation);
            _paymentTypes = new ObservableCollection<Payment_Types>(listOfPayment_Types);
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Records an Enter key press in avoidSaveOnEnter. Other keys leave the flag unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter") avoidSaveOnEnter = true;
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public int selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        public string defVal = "";
        public string nameOfString = "";

        private async Task loadActionList()
        {
            StateHasChanged();
        }


        public async void MoreClick(MenuEventArgs args)
        {
        }


        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, or whenever openInNewTab is true, the link is opened through the JS
        /// interop helper with the "_self" target. Only the desktop case with openInNewTab false
        /// uses NavigationManager.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                if (openInNewTab == true)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_self");
                }
                else
                {
                    NavigationManager.NavigateTo(url);
                }
            }
        }


        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// This is a reference comparison. Reopening the dialog with the same Customers instance
        /// skips setDataSources, so the dropdown lists are not fetched again and PageData is not
        /// reassigned.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }

        /// <summary>
        /// Copies the cascaded editing flag into the private field every time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Dropdown sources are awaited before PageData is assigned. When the following render
        /// binds PaymentTypeID and PaymentTermID, their lists are already present.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
        {
            await setDropdownSources();

            PageData = selectedContacts;

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Types are fetched before terms, one after the other. An exception in the first call
        /// stops the second.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setPaymentTypes();
            await setPaymentTerms();

            return true;
        }

        /// <summary>
        /// isVisEx is toggled no matter what value the checkbox reports. expanderChanged is raised
        /// only when Checked has a value, so the indeterminate (null) state of the tri-state box
        /// skips it, while fieldUpdatedCasc is always called.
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

        /// <summary>
        /// All setup happens on the first render only. isVisEx takes the isVisExp parameter, and a
        /// true ExpanderChangedd is reset to false. After the 1500 ms delay, notloaded is cleared
        /// and the component re-renders.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {
        }


        /// <summary>
        /// args holds hierarchy definition IDs, and null clears the lookup list. For each ID, the
        /// definition is fetched and a lookup row is built that links it to this customer. The 2000
        /// ms pause happens only off Android and iOS.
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
                // The list is always rebuilt from scratch, so rows that are missing from args are
                // dropped rather than kept.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (int HCLID in args)
                {
                    await httpService.setToken();
                    CancellationToken cancellation = new CancellationToken();
                    JsonSerializerOptions options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;

                    options.MaxDepth = 128;

                    HierarchyDefinitions? defineHColls = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cancellation);

                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // This is an exact runtime type check, so a subclass of Customers would add
                    // rows whose IDs are left at their defaults.
                    if (PageData.GetType() == typeof(Customers))
                    {
                        // The customer ID is stored in the StockID column.
                        HCL.StockID = PageData.CustomerID;
                        HCL.CompanyHierarchyDefinitionsID = defineHColls.HierarchyDefinitionID;
                    }

                    // Rows are de-duplicated by definition ID. For example, args {5, 5} fetches
                    // definition 5 twice but adds only one row.
                    if (!PageData.HierarchyCompanyLookup.Any(x =>
                            x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }
            await SpinnerObj.HideAsync();
        }

        public bool CanRenderDetails = false;

        /// <summary>
        /// Disposes only the JS object reference. The collections are left untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Performs the same cleanup as Dispose: it clears ActionItems and both dropdown lists,
        /// then releases the JS reference.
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
