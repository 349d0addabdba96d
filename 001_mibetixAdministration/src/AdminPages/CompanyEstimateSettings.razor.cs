/*
 * Shows an admin settings page, routed at /Admin/CompanyEstimateSettings, that loads one company
 * record and edits its estimate options: staged invoicing, the default estimate type, copying type
 * descriptions into estimate details, the reference prefix and suffix, and automatic sales-person
 * assignment. On the first render it fetches an enterprise flag, reads an "isConfig" flag from
 * local storage, loads the estimate types and invoice stages for the lookups, then loads the
 * company into PageData and swaps a skeleton for the form. BuildRenderTree builds the form by hand
 * and binds it directly to PageData. A valid submit posts the whole record back and reports the
 * outcome with one of two toasts. Each of the two editor dialogs is added to the tree on first use
 * by setting a flag, re-rendering, waiting, then opening the captured instance, and its close
 * callback reloads the matching list.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Blazored.LocalStorage;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Notifications;
using System.Linq.Expressions;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls;
using Microsoft.AspNetCore.Components.CompilerServices;

namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyEstimateSettings")]
    public class CompanyEstimateSettings : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Invoice stages shown in the staged-invoicing dialog. It is null until setStageItems
        /// runs, and each reload replaces the instance instead of changing it, so any holder of the
        /// old collection keeps the old contents.
        /// </summary>
        public ObservableCollection<InvoiceStages> GridData { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Starts empty so the default-type dropdown has a non-null DataSource before loading.
        /// setEstItemTypes replaces the instance, so the dropdown only sees the new list after a
        /// re-render passes the new reference in.
        /// </summary>
        public ObservableCollection<Orders_Item_Types> _estItemTypes { get; set; } = new ObservableCollection<Orders_Item_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();

        /// <summary>
        /// Created on the first render only. It is disposed by DisposeOld, Dispose and
        /// DisposeAsync, and the null check makes disposal before the first render do nothing.
        /// </summary>
        private DotNetObjectReference<CompanyEstimateSettings> ObjectReference;

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        private SfListView<InvoiceStages> traceGrid;

        public SfDropDownList<int?, JobOrderMethods> JobsOrderDD;
        public SfDropDownList<byte?, AssignSalesMethods> asssaleDD;
        public SfDropDownList<int?, AssetFilterMethods> AssetFilterDD;
        /// <summary>
        /// The only dropdown reference here that BuildRenderTree captures, and it is set only once
        /// the form itself has rendered, after loading ends.
        /// </summary>
        public SfDropDownList<int?, Orders_Item_Types> EstimateTypesDefaultDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        private SfButton editBut;

        private SfToast ToastObj;
        private SfToast ToastObjE;


        /// <summary>
        /// Read once, on the first render, into isVisEx. Later changes to this parameter are not
        /// copied again.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }



        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        /// <summary>
        /// Comes from an ancestor. OnParametersSetAsync copies it into _isEditing, which decides
        /// whether the Close button, validation summary and Save button are rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        
        [Parameter] public Action<bool> tabRefresh { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Both dialog references stay null until renderactt or renderinvstage is set and a render
        /// has run, because only then does BuildRenderTree add the dialog and capture it.
        /// </summary>
        private EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog;
        private InvoiceStagesDDDialog<InvoiceStages> invoiceStagesDDDialog;
        CompanyChangeLogo _CompanyChangeLogo;

        private AlertDialog AlertDialogs;
        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;

        SfDialog DialogObj;

        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }
        private string textVal { get; set; }

        /// <summary>
        /// Raises field-changed and validation-state-changed on the given EditContext for one named
        /// property of PageData, so validators run again and validation messages refresh. A null
        /// field name skips both notifications. The identifier is always built against PageData,
        /// whatever model the EditContext holds.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier newFI = new FieldIdentifier(PageData, fieldN);
                if (newFI.FieldName != null && newFI.Model != null)
                {
                    args.NotifyFieldChanged(newFI);
                    args.NotifyValidationStateChanged();
                }

            }
        }

        EditForm mainForm;

        #region

        private async void onRowUsersChange(int args)
        {

        }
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


        public async void diagClosedAlert(bool args)
        {

            this.StateHasChanged();
        }


        public async void diagChangeClosedAlert(bool args)
        {
            this.StateHasChanged();

        }

        #endregion


        SfCheckBox<bool> expanderCheckbox;
        #region
        /// <summary>
        /// Loads the estimate item types for the default-type dropdown and the type editor dialog.
        /// Each loader here renews the auth token first, then uses the same options: property names
        /// must match in exact case, $id/$ref reference metadata is read, and nesting may go 128
        /// levels deep. The default CancellationToken is never signalled, so the request runs until
        /// it finishes or fails.
        /// </summary>
        public async Task setEstItemTypes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            // A non-success status makes this call throw, and the list is left as it was. A JSON
            // null body gives a null list, and the ObservableCollection constructor then throws
            // ArgumentNullException.
            List<Orders_Item_Types> lstt = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options, token);

            _estItemTypes = new ObservableCollection<Orders_Item_Types>(lstt);


        }
        /// <summary>
        /// Reloads the estimate types after a dialog closes but does not re-render, so the dropdown
        /// keeps its old source until something else renders. actitemTypeDialogClosed does the same
        /// reload and also calls StateHasChanged.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setEstItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
        }

        private SfSpinner SpinnerObj;
        /// <summary>
        /// Bound as OnValidSubmit, so it runs only after every validator in the form has passed.
        /// Because it is async void, the framework cannot await it: its automatic re-render happens
        /// at the first await, and the later steps run on their own. The spinner is null-checked
        /// because its reference exists only after the first render.
        /// </summary>
        private async void HandleValidSubmit()
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


            await httpService.setToken();
            // Without a naming policy these options post property names in their C# casing, and
            // the server reads them that way.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            // The whole PageData record is posted, including fields this page does not display, so
            // the server receives whatever was last loaded.
            // A non-success status selects the error toast. Otherwise the response body is read as
            // a JSON boolean. False selects the error toast, and true selects the success toast. A
            // request that fails, or a body that is not a boolean, also selects the error toast.
            bool x;
            try
            {
                HttpResponseMessage xresponse = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options, token);
                x = xresponse.IsSuccessStatusCode && await xresponse.Content.ReadFromJsonAsync<Boolean>(options);
            }
            catch (Exception)
            {
                x = false;
            }

            if (x == false)
            {

               


                await ToastObjE.ShowAsync();

            }
            else if (ToastObj != null)
            {


                await ToastObj.ShowAsync();

            }

            // Keeps the spinner visible for half a second after the toast starts; the toast itself
            // stays up for 1500 ms.
            await Task.Delay(500);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Bound as OnInvalidSubmit. The FluentValidator and the ValidationSummary show the errors,
        /// so this handler only logs.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }

        private bool avoidSaveOnEnter;
        /// <summary>
        /// Bound to keypress on the whole form, so it sees Enter from any field inside it and
        /// records it in avoidSaveOnEnter. Nothing here stops the form from submitting.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        #endregion
        /// <summary>
        /// When a parent sets this before the first render, OnAfterRenderAsync clears deletedData
        /// and GridData once and then resets the flag to false.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public Companies selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Items for the action menu. MoreClick matches on their Text, so a text changed in one
        /// place must be changed in the other.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Runs once from the first render. Each call appends, so calling it again would list each
        /// item twice.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });
            this.StateHasChanged();
        }
        /// <summary>
        /// Dispatches on the clicked item's text. "Change Logo" opens the logo dialog through
        /// _CompanyChangeLogo, which must already hold a component reference.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

            if (args.Item.Text == "Delete All Data")
            {

            }
            else if (args.Item.Text == "Change Logo")
            {
                _CompanyChangeLogo.openDialog();

            }
        }


        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, and whenever openInNewTab is true, the link goes through a new
        /// ScreenSizeJSInterop wrapper with target "_self". In every other case NavigationManager
        /// moves there without a full page load, so the app's own router handles the URL.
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
                await JSscreen.openLink(url, "_self");
            }
            else
            {

                NavigationManager.NavigateTo(url, forceLoad: false);
            }
        }


        public async void tabSelected()
        {

        }

        #region

        /// <summary>
        /// Rebuilds PageData.CompanyCountry from the picked value. The old country object is
        /// replaced, not changed, so its other fields are dropped. The UK gets "£"; Australia,
        /// Canada and the US get "$"; any other value leaves the currency character at what a new
        /// Countries holds. If the picker is cleared, args.Value is null, the comparisons are all
        /// false, and args.Value.Value throws InvalidOperationException.
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
        {

            Countries nn = new Countries();

            if (args.Value == (long)CountriesEnum.UK)
            {
                nn.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                nn.CountryCurrencyCharacter = "$";

            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                nn.CountryCurrencyCharacter = "$";

            }
            if (args.Value == (long)CountriesEnum.US)
            {
                nn.CountryCurrencyCharacter = "$";

            }



            nn.CountryID = args.Value.Value;
            PageData.CompanyCountry = nn;


        }
        /// <summary>
        /// Passes true to the parent's dialogClosed callback. The null-conditional call means a
        /// parent that supplies no callback simply gets nothing.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {

            dialogClosed?.Invoke(true);
        }
        public async void tabSelectedReload()
        {

        }
        /// <summary>
        /// Clears CustomersSuppliers, then loads the lookups before the company record.
        /// setDataSources renders last, so the first render with the new PageData already has the
        /// estimate types and stages loaded.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {

            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();


            return true;
        }
        /// <summary>
        /// Runs on every parameter update, so a change to the cascaded edit mode shows up in the
        /// next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }


        /// <summary>
        /// Replaces PageData with the server's company record. EditForm makes a new EditContext
        /// when its Model reference changes, so validation state from the old record is not carried
        /// over.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, token);

            this.StateHasChanged();

            return true;
        }
        /// <summary>
        /// Loads the estimate types, then the invoice stages, one after the other; the first
        /// failure throws and skips the rest.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            await setEstItemTypes();
            await setStageItems();
       


            return true;

        }


        /// <summary>
        /// Opens the staged-invoicing editor. Setting renderinvstage adds the dialog to the tree,
        /// and the render queued through InvokeAsync captures invoiceStagesDDDialog. On desktop the
        /// one-second wait lets that render run before openDialog is called on the reference. The
        /// flag is never cleared, so later clicks reuse the dialog already in the tree.
        /// </summary>
        public async void CreatestageDetails(MouseEventArgs args)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


            renderinvstage = true;
            await InvokeAsync(StateHasChanged);


            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);

            }

            // GridData is passed as it stands. The button only appears after loading has filled
            // it, since the form is hidden behind the skeleton until then.
            this.invoiceStagesDDDialog.openDialog(1, this.GridData);
            StateHasChanged();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }


        /// <summary>
        /// Loads the invoice stages into a new GridData and renders at once, which also refreshes
        /// the stages dialog's caller after invstageTypeDialogClosed.
        /// </summary>
        public async Task<bool> setStageItems()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token2 = new CancellationToken();

            List<InvoiceStages> lstt2 = await _httpClient.GetFromJsonAsync<List<InvoiceStages>>("/GetInvoiceStagesOrd", options, token2);

            GridData = new ObservableCollection<InvoiceStages>(lstt2);
            StateHasChanged();


            return true;
        }

        /// <summary>
        /// Sets selContact and PageData to one shared new record, so edits made through the form
        /// are also seen through selContact.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;
        }

        /// <summary>
        /// Flips isVisEx whatever the checkbox state is, then reports the checked state and a fixed
        /// identifier string to the parent. The delegate is called without a null check, so the
        /// parent must supply expanderChanged.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;

            this.expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");

            this.StateHasChanged();

        }


        #endregion
        private bool selDD;
        private int?[] selectVals;

        public bool isConfig;


        /// <summary>
        /// All loading happens here on the first render, not in OnInitializedAsync, so the skeleton
        /// renders first. The order is: reset state, fill the action menu, fetch the enterprise
        /// flag, read "isConfig", load the lookups and the company record, wait 1.5 seconds, then
        /// clear notloaded and render the form. A failed request throws before notloaded is
        /// cleared, which leaves the skeleton showing.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);


                isVisEx = this.isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                if (this.ExpanderChangedd)
                {
                    this.ExpanderChangedd = false;

                    if (deletedData != null)
                    {
                        deletedData.Clear();
                    }

                    if (GridData != null)
                    {

                        if (GridData != null)
                        {
                            GridData.Clear();
                        }
                    }
                }

                await loadActionList();

                await httpService.setToken();
                CancellationToken token = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var isEnter = await _httpClient.GetFromJsonAsync<Boolean>("/GetIsEnterprise", options, token);
                this._isEnterprise = isEnter;


                // The key is checked first; if it is absent, isConfig stays false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var configItem = await localStorage.GetItemAsync<Boolean>("isConfig");
                    isConfig = configItem;
                }
                await setDataForPage(selContact);
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        public async void setFocused(bool args)
        {

        }




        /// <summary>
        /// Opens the estimate type editor the same way as CreatestageDetails, but it always waits
        /// one second before calling openDialog, and one more before hiding the spinner. So the
        /// spinner shows for at least two seconds.
        /// </summary>
        public async void editActType(MouseEventArgs args)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


            renderactt = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);

            this.estTypeDDDialog.openDialog(1, _estItemTypes);


            StateHasChanged();

            await Task.Delay(1000);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }
        /// <summary>
        /// Once set, these flags stay true, so each editor dialog stays in the render tree from its
        /// first use until the page is gone.
        /// </summary>
        public bool renderinvstage;
        public bool renderactt;
        /// <summary>
        /// Loads job titles into a new collection. jobtitlesDialogClosed reloads them and then
        /// pushes them into jobTitleDD with triggerBinding2; setRegions and setDepartments follow
        /// the same pattern with their own endpoints and dropdowns.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            List<Job_Titles> lstt = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, token);

            _jobTitles = new ObservableCollection<Job_Titles>(lstt);


        }
        /// <summary>
        /// The reload must finish before triggerBinding2, because the new collection instance only
        /// exists after the await.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {

            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }





        public async Task setRegions()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            List<Regions> lstt = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, token);

            _regions = new ObservableCollection<Regions>(lstt);


        }
        public async void regionsDialogClosed(bool args)
        {

            await setRegions();
            regionDD.triggerBinding2(_regions);
        }


        public async Task setDepartments()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            CancellationToken token = new CancellationToken();

            List<Departments> lstt = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, token);

            _departments = new ObservableCollection<Departments>(lstt);


        }



        /// <summary>
        /// Close callback wired to the staged-invoicing dialog; setStageItems renders when it is
        /// done.
        /// </summary>
        public async void invstageTypeDialogClosed(bool args)
        {
            await setStageItems();
        }

        /// <summary>
        /// Close callback wired to the estimate type dialog. The explicit render passes the
        /// reloaded collection to the default-type dropdown.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            await setEstItemTypes();
            StateHasChanged();
        }
        public async void departmentsDialogClosed(bool args)
        {

            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }

        #region

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

        #endregion
        public string defVal = "";
        public string nameOfString = "";

        /// <summary>
        /// Copy of the cascaded isEditing made in OnParametersSetAsync. When true, the form has no
        /// Close or Save button.
        /// </summary>
        private bool _isEditing { get; set; }
        private bool _isEnterprise { get; set; }
        /// <summary>
        /// Starts as an empty record; setDataSources replaces it with the loaded company. Every
        /// input in the form binds to properties of this instance.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();
        public Companies pageDataEntity;


        #region 
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";

        #endregion
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public ValidationMessage<Companies> valMessage;

        public bool isLookingUp;
        public bool CanRenderDetails;


        /// <summary>
        /// Cleared on the first render when ExpanderChangedd is set.
        /// </summary>
        public List<InvoiceStages> deletedData = new List<InvoiceStages>();


        #region Theme Change




        #endregion
        /// <summary>
        /// Disposes the JS interop reference when one was created; the same step ends both dispose
        /// methods.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region

        /// <summary>
        /// The picker shows these items in list order, not ID order, so United Kingdom comes before
        /// USA even though its ID is larger.
        /// </summary>
        private List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem(){ID=1,Text="Australia"},
        new CountryListItem(){ID=2,Text="Canada"},
        new CountryListItem(){ID=4,Text="United Kingdom"},
        new CountryListItem(){ID=3,Text="USA"},
    };
        SfDropDownList<long, CountryListItem> countryPicker;


        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
        #endregion

        /// <summary>
        /// Builds the markup by hand. Each sequence number must stay fixed for its position,
        /// because the renderer matches frames between renders by these numbers; conditional blocks
        /// simply skip theirs. The editor dialogs, the alert, two toasts, the spinner, then either
        /// a skeleton or the form, and finally a page-wide style block are emitted in that order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (renderactt)
            {
                builder.OpenComponent<EstTypeDDDialog<Orders_Item_Types>>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(actitemTypeDialogClosed));
                builder.AddComponentReferenceCapture(2, value => estTypeDDDialog = (EstTypeDDDialog<Orders_Item_Types>)value);
                builder.CloseComponent();
            }

            if (renderinvstage)
            {
                builder.OpenComponent<InvoiceStagesDDDialog<InvoiceStages>>(3);
                builder.AddAttribute(4, "dialogClosed", new Action<bool>(invstageTypeDialogClosed));
                builder.AddComponentReferenceCapture(5, value => invoiceStagesDDDialog = (InvoiceStagesDDDialog<InvoiceStages>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Success and error toasts share one builder. They differ only in CSS class, text and
            // the field that receives the reference; HandleValidSubmit picks which one to show.
            addToast(9, "ToastTop", ToastContent, value => ToastObj = (SfToast)value);
            addToast(10, "ToastTopE", ToastContentE, value => ToastObjE = (SfToast)value);

            builder.AddMarkupContent(11, "<div id=\"containerSpin\"></div>");

            // The spinner covers the page while it saves or opens a dialog; it shows a CubeLoader
            // through a template instead of the default indicator.
            builder.OpenComponent<SfSpinner>(12);
            builder.AddAttribute(13, "Size", "80");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(15);
                spinnerBuilder.AddAttribute(16, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(17);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // notloaded stays true until OnAfterRenderAsync has finished loading, so until then
            // only the skeleton is shown and none of the PageData bindings run.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(19);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "id", "targetCompanyEstimatesSettingsPage");

                // Submits are handled by EditForm. Pressing Save validates PageData with the
                // FluentValidator and then calls HandleValidSubmit or HandleInValidSubmit.
                builder.OpenComponent<EditForm>(22);
                builder.AddAttribute(23, "Model", PageData);
                builder.AddAttribute(24, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(25, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddAttribute(26, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                builder.AddAttribute(27, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    formBuilder.OpenComponent<FluentValidator>(28);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(29, "div");
                    formBuilder.AddAttribute(30, "class", "container-fluid");

                    formBuilder.AddMarkupContent(31, "<div class=\"row mt-3\"><div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\"><h5>Estimate Settings</h5></div></div>");

                    formBuilder.OpenElement(32, "div");
                    formBuilder.AddAttribute(33, "class", "row mt-3");
                    formBuilder.AddMarkupContent(34, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\"><div class=\"wizard-title \">Use staged invoicing based on complete estimate value:</div></div>");
                    formBuilder.OpenElement(35, "div");
                    formBuilder.AddAttribute(36, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                    // Each switch binds a nullable bool with Checked, CheckedChanged and
                    // CheckedExpression. The expression names the field for validation, and the
                    // callback writes the new value straight into PageData.
                    formBuilder.OpenComponent<SfSwitch<bool?>>(37);
                    formBuilder.AddAttribute(38, "Checked", PageData.UseStagedInvoice);
                    formBuilder.AddAttribute(39, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.UseStagedInvoice = value));
                    formBuilder.AddAttribute(40, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.UseStagedInvoice));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    // The staged-invoicing button shows only when UseStagedInvoice is exactly
                    // true; null and false both hide it. Changing the switch re-renders the form,
                    // so the button shows or hides at once.
                    if (PageData != null && PageData.UseStagedInvoice == true)
                    {
                        formBuilder.OpenElement(41, "div");
                        formBuilder.AddAttribute(42, "class", "row mt-3");
                        formBuilder.OpenElement(43, "div");
                        formBuilder.AddAttribute(44, "class", "ml-2");
                        formBuilder.OpenComponent<SfButton>(45);
                        formBuilder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreatestageDetails));
                        // type "button" and the blocked keypress default keep this button from
                        // submitting the surrounding form.
                        formBuilder.AddEventPreventDefaultAttribute(47, "onkeypress", true);
                        formBuilder.AddAttribute(48, "type", "button");
                        formBuilder.AddAttribute(49, "CssClass", "e-success");
                        formBuilder.AddAttribute(50, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(51, "Manage Staged Invoicing")));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }

                    formBuilder.OpenElement(52, "div");
                    formBuilder.AddAttribute(53, "class", "row mt-3");
                    formBuilder.OpenElement(54, "div");
                    formBuilder.AddAttribute(55, "class", "col-xs-6 col-sm-6 col-lg-6 col-md-6 pl-0 mb-2");
                    // The default estimate type dropdown lists _estItemTypes, stores the chosen
                    // EstimateItemTypeID in DefaultQuoteTypeID and shows Name. Its clear button
                    // sets the value back to null.
                    formBuilder.OpenComponent<SfDropDownList<int?, Orders_Item_Types>>(56);
                    formBuilder.AddAttribute(57, "EnableVirtualization", false);
                    formBuilder.AddAttribute(58, "ID", "itemtyeset");
                    formBuilder.AddAttribute(59, "Width", "calc(100% - 50px)");
                    formBuilder.AddAttribute(60, "ShowClearButton", true);
                    formBuilder.AddAttribute(61, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    formBuilder.AddAttribute(62, "Placeholder", "Default Estimate Type");
                    formBuilder.AddAttribute(63, "DataSource", _estItemTypes);
                    formBuilder.AddAttribute(64, "Value", PageData.DefaultQuoteTypeID);
                    formBuilder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.DefaultQuoteTypeID = value));
                    formBuilder.AddAttribute(66, "ValueExpression", (Expression<Func<int?>>)(() => PageData.DefaultQuoteTypeID));
                    formBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(listBuilder =>
                    {
                        listBuilder.OpenComponent<DropDownListEvents<int?, Orders_Item_Types>>(68);
                        listBuilder.CloseComponent();
                        listBuilder.OpenComponent<DropDownListFieldSettings>(69);
                        listBuilder.AddAttribute(70, "Value", "EstimateItemTypeID");
                        listBuilder.AddAttribute(71, "Text", "Name");
                        listBuilder.CloseComponent();
                    }));
                    formBuilder.AddComponentReferenceCapture(72, value => EstimateTypesDefaultDD = (SfDropDownList<int?, Orders_Item_Types>)value);
                    formBuilder.CloseComponent();
                    // The edit button beside the dropdown opens the estimate type editor; as type
                    // "button" it does not submit the form.
                    formBuilder.OpenComponent<SfButton>(73);
                    formBuilder.AddAttribute(74, "Content", "");
                    formBuilder.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editActType));
                    formBuilder.AddAttribute(76, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                    formBuilder.AddAttribute(77, "type", "button");
                    formBuilder.AddAttribute(78, "IconCss", "e-icons e-edit-06");
                    formBuilder.AddComponentReferenceCapture(79, value => editBut = (SfButton)value);
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(80, "div");
                    formBuilder.AddAttribute(81, "class", "row mt-3");
                    formBuilder.AddMarkupContent(82, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\"><div class=\"wizard-title \">Display job / estimate type description in 'estimate details' field:</div></div>");
                    formBuilder.OpenElement(83, "div");
                    formBuilder.AddAttribute(84, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(85);
                    formBuilder.AddAttribute(86, "Checked", PageData.Job_CopyJobTypeDetails);
                    formBuilder.AddAttribute(87, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.Job_CopyJobTypeDetails = value));
                    formBuilder.AddAttribute(88, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.Job_CopyJobTypeDetails));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(89, "div");
                    formBuilder.AddAttribute(90, "class", "row mt-3");
                    // Single expand mode lets only one accordion item be open at a time. The one
                    // item here starts collapsed and holds the reference prefix, the reference
                    // suffix and the sales-person switch.
                    formBuilder.OpenComponent<SfAccordion>(91);
                    formBuilder.AddAttribute(92, "ExpandMode", Syncfusion.Blazor.Navigations.ExpandMode.Single);
                    formBuilder.AddAttribute(93, "LoadOnDemand", true);
                    formBuilder.AddAttribute(94, "ChildContent", (RenderFragment)(accordionBuilder =>
                    {
                        accordionBuilder.OpenComponent<AccordionEvents>(95);
                        accordionBuilder.CloseComponent();

                        accordionBuilder.OpenComponent<AccordionAnimationSettings>(96);
                        accordionBuilder.AddAttribute(97, "ChildContent", (RenderFragment)(animationBuilder =>
                        {
                            animationBuilder.OpenComponent<AccordionAnimationCollapse>(98);
                            animationBuilder.AddAttribute(99, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                            animationBuilder.CloseComponent();
                            animationBuilder.OpenComponent<AccordionAnimationExpand>(100);
                            animationBuilder.AddAttribute(101, "Effect", Syncfusion.Blazor.AnimationEffect.SlideRightOut);
                            animationBuilder.CloseComponent();
                        }));
                        accordionBuilder.CloseComponent();

                        accordionBuilder.OpenComponent<AccordionItems>(102);
                        accordionBuilder.AddAttribute(103, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<AccordionItem>(104);
                            itemsBuilder.AddAttribute(105, "Expanded", false);
                            itemsBuilder.AddAttribute(106, "HeaderTemplate", (RenderFragment)(headerBuilder => headerBuilder.AddMarkupContent(107, "Advanced Settings")));
                            itemsBuilder.AddAttribute(108, "ContentTemplate", (RenderFragment)(contentBuilder =>
                            {
                                contentBuilder.OpenElement(109, "div");
                                contentBuilder.AddAttribute(110, "class", "row mt-3");
                                contentBuilder.OpenElement(111, "div");
                                contentBuilder.AddAttribute(112, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2  ml-1");
                                contentBuilder.OpenComponent<SfTextBox>(113);
                                contentBuilder.AddAttribute(114, "Placeholder", "Estimate reference prefix with:");
                                contentBuilder.AddAttribute(115, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                contentBuilder.AddAttribute(116, "Value", PageData.PrefixQuoteId);
                                contentBuilder.AddAttribute(117, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.PrefixQuoteId = value));
                                contentBuilder.AddAttribute(118, "ValueExpression", (Expression<Func<string>>)(() => PageData.PrefixQuoteId));
                                contentBuilder.CloseComponent();
                                contentBuilder.CloseElement();
                                contentBuilder.CloseElement();

                                contentBuilder.OpenElement(119, "div");
                                contentBuilder.AddAttribute(120, "class", "row mt-3");
                                contentBuilder.OpenElement(121, "div");
                                contentBuilder.AddAttribute(122, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2  ml-1");
                                contentBuilder.OpenComponent<SfTextBox>(123);
                                contentBuilder.AddAttribute(124, "Placeholder", "Estimate reference sufix with:");
                                contentBuilder.AddAttribute(125, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                contentBuilder.AddAttribute(126, "Value", PageData.SuffixQuoteId);
                                contentBuilder.AddAttribute(127, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.SuffixQuoteId = value));
                                contentBuilder.AddAttribute(128, "ValueExpression", (Expression<Func<string>>)(() => PageData.SuffixQuoteId));
                                contentBuilder.CloseComponent();
                                contentBuilder.CloseElement();
                                contentBuilder.CloseElement();

                                contentBuilder.AddMarkupContent(129, "<div class=\"row mt-3\"><div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\"></div><div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\"></div></div>");

                                contentBuilder.OpenElement(130, "div");
                                contentBuilder.AddAttribute(131, "class", "row mt-3");
                                contentBuilder.AddMarkupContent(132, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\"><div class=\"wizard-title ml-1\">Auto assign estimate sales person:</div></div>");
                                contentBuilder.OpenElement(133, "div");
                                contentBuilder.AddAttribute(134, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                                contentBuilder.OpenComponent<SfSwitch<bool?>>(135);
                                contentBuilder.AddAttribute(136, "Checked", PageData.EnableQuoteSalesPerson);
                                contentBuilder.AddAttribute(137, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.EnableQuoteSalesPerson = value));
                                contentBuilder.AddAttribute(138, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.EnableQuoteSalesPerson));
                                contentBuilder.CloseComponent();
                                contentBuilder.CloseElement();
                                contentBuilder.CloseElement();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        accordionBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // The Close button, the validation summary and the raw Save submit button show
                    // only when the page is not in edit mode.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<SfButton>(139);
                        formBuilder.AddAttribute(140, "CssClass", "e-warning e-outline mr-2 mt-3");
                        formBuilder.AddAttribute(141, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        formBuilder.AddAttribute(142, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(143, "Close")));
                        formBuilder.CloseComponent();
                        formBuilder.OpenComponent<ValidationSummary>(144);
                        formBuilder.CloseComponent();
                        // Plain submit button written as markup; a click submits the EditForm
                        // around it, which starts validation.
                        formBuilder.AddMarkupContent(145, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                builder.AddComponentReferenceCapture(146, value => mainForm = (EditForm)value);
                builder.CloseComponent();

                builder.CloseElement();
            }

            // The style block is emitted with the page, so its rules apply to the whole document
            // while this page is shown. For example, html and body get hidden overflow, and the
            // ToastTop and ToastTopE classes give the two toasts their colours.
            builder.AddMarkupContent(147, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }

    .wizard-title {
        color: white;
    }

    .e-edit-06::before {
        content: '\e7a3';
    }

    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    .e-plus::before {
        content: '\e7f9';
    }

    .delete-icon::after {
        font-family: ""e-icon"";
        font-size: xx-large;
        content: ""\e700"";
        float: left;
        top: -40px;
        left: -50px;
        cursor: pointer;
        position: relative;
    }

    @font-face {
        font-family: ""e-icon"";
        src: url(data:application/x-font-ttf;charset=utf-8;base64,AAEAAAAKAIAAAwAgT1MvMj1tSfIAAAEoAAAAVmNtYXDnEOdVAAABiAAAADZnbHlmXOniGAAAAcgAAAFAaGVhZBC1AhkAAADQAAAANmhoZWEIUQQDAAAArAAAACRobXR4CAAAAAAAAYAAAAAIbG9jYQCgAAAAAAHAAAAABm1heHABDgCYAAABCAAAACBuYW1lv4Bt4QAAAwgAAAIZcG9zdJx8QW4AAAUkAAAAOwABAAAEAAAAAFwEAAAAAAAD9AABAAAAAAAAAAAAAAAAAAAAAgABAAAAAQAApWcDV18PPPUACwQAAAAAANbRXpQAAAAA1tFelAAAAAAD9AP0AAAACAACAAAAAAAAAAEAAAACAIwAAgAAAAAAAgAAAAoACgAAAP8AAAAAAAAAAQQAAZAABQAAAokCzAAAAI8CiQLMAAAB6wAyAQgAAAIABQMAAAAAAAAAAAAAAAAAAAAAAAAAAAAAUGZFZABA5wDnAAQAAAAAXAQAAAAAAAABAAAAAAAABAAAAAQAAAAAAAACAAAAAwAAABQAAwABAAAAFAAEACIAAAAEAAQAAQAA5wD//wAA5wD//wAAAAEABAAAAAEAAAAAAAAAoAAAAAIAAAAAA/QD9AALAIsAAAEHFwcnByc3JzcXNwUfHz8fLx8PHgLuhIRrg4NrhIRrg4P9iQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkaGhkZGBkXFxcWFhUUFBMSEREPDw4NDAsLCQcHBgQDAgEBAgMEBgcHCQsLDA0ODw8RERITFBQVFhYXFxcZGBkZGhoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwICg4OGa4SEa4ODaoCE7hoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwIBAQIDBAYHBwkLCwwNDg8PERESExQUFRYWFxcXGRgZGRoaGRkYGRcXFxYWFRQUExIREQ8PDg0MCwsJBwcGBAMCAQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkAAAASAN4AAQAAAAAAAAABAAAAAQAAAAAAAQAGAAEAAQAAAAAAAgAHAAcAAQAAAAAAAwAGAA4AAQAAAAAABAAGABQAAQAAAAAABQALABoAAQAAAAAABgAGACUAAQAAAAAACgAsACsAAQAAAAAACwASAFcAAwABBAkAAAACAGkAAwABBAkAAQAMAGsAAwABBAkAAgAOAHcAAwABBAkAAwAMAIUAAwABBAkABAAMAJEAAwABBAkABQAWAJ0AAwABBAkABgAMALMAAwABBAkACgBYAL8AAwABBAkACwAkARcgZGVsZXRlUmVndWxhcmRlbGV0ZWRlbGV0ZVZlcnNpb24gMS4wZGVsZXRlRm9udCBnZW5lcmF0ZWQgdXNpbmcgU3luY2Z1c2lvbiBNZXRybyBTdHVkaW93d3cuc3luY2Z1c2lvbi5jb20AIABkAGUAbABlAHQAZQBSAGUAZwB1AGwAYQByAGQAZQBsAGUAdABlAGQAZQBsAGUAdABlAFYAZQByAHMAaQBvAG4AIAAxAC4AMABkAGUAbABlAHQAZQBGAG8AbgB0ACAAZwBlAG4AZQByAGEAdABlAGQAIAB1AHMAaQBuAGcAIABTAHkAbgBjAGYAdQBzAGkAbwBuACAATQBlAHQAcgBvACAAUwB0AHUAZABpAG8AdwB3AHcALgBzAHkAbgBjAGYAdQBzAGkAbwBuAC4AYwBvAG0AAAAAAgAAAAAAAAAKAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAQIBAwARY2lyY2xlLWNsb3NlLS0tMDIAAAA=) format(""truetype"");
        font-weight: normal;
        font-style: normal;
    }


    .flex {
        display: flex;
    }

    .flex__center {
        justify-content: center;
    }

    .vertical__center {
        align-items: center;
    }

    .vertical {
        flex-direction: column;
    }

    .flex__1 {
        flex: 1;
    }

    .flex__2 {
        flex: 2;
    }

    .flex__3 {
        flex: 3;
    }

    .flex__4 {
        flex: 4;
    }

    .bold {
        font-weight: 500;
    }

    .margin {
        margin: 10px;
        width: 350px;
    }

    .small__font {
        font-size: 13px;
        margin: 2px 0;
    }
</style>");

            // Local helper that shares the outer builder. OpenRegion gives the toast its own
            // sequence scope, so its inner numbers 0 to 17 do not clash with the outer numbers,
            // and both calls can reuse them. Each toast closes after 1500 ms, fades in and out,
            // and sits on the right.
            void addToast(int sequence, string cssClass, string content, Action<object> captureReference)
            {
                builder.OpenRegion(sequence);
                builder.OpenComponent<SfToast>(0);
                builder.AddAttribute(1, "Title", "Info");
                builder.AddAttribute(2, "CssClass", cssClass);
                builder.AddAttribute(3, "Timeout", 1500);
                builder.AddAttribute(4, "ShowCloseButton", true);
                builder.AddAttribute(5, "ShowProgressBar", true);
                builder.AddAttribute(6, "Icon", "e-meeting");
                builder.AddAttribute(7, "Content", content);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
                {
                    toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                    toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                    {
                        animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                        animationBuilder.AddAttribute(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                        animationBuilder.CloseComponent();
                        animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                        animationBuilder.AddAttribute(14, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                        animationBuilder.CloseComponent();
                    }));
                    toastBuilder.CloseComponent();
                    toastBuilder.OpenComponent<ToastPosition>(15);
                    toastBuilder.AddAttribute(16, "X", "Right");
                    toastBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(17, captureReference);
                builder.CloseComponent();
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// When a component implements both interfaces, Blazor calls only this async overload. It
        /// clears the held collections and disposes the interop reference if one was created.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _estItemTypes.Clear();
            _taxCodes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            rowCountryData.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same cleanup as DisposeAsync, for callers that dispose through IDisposable.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _estItemTypes.Clear();
            _taxCodes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            rowCountryData.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// True until loading in OnAfterRenderAsync ends; BuildRenderTree shows the skeleton
        /// instead of the form while it is set.
        /// </summary>
        public bool notloaded { get; set; } = true;
    }
}
