/*
 * Shows and saves the jobs costing settings held on the company record, at the route
 * /Admin/CompanyJobsCostingSettings. On the first render, OnAfterRenderAsync loads the charge rate
 * inheritance order, the enterprise flag and a stored config flag. It then calls setDataForPage,
 * which fetches activity item types and the company into PageData, and only after that clears
 * notloaded so the form replaces the skeleton. The render tree is built by hand: BuildRenderTree
 * wraps an EditForm bound to PageData, BuildFormContent and BuildAdditionalSettings lay out
 * dropdowns made by RenderMethodDropDown, and each dropdown writes its choice straight back into a
 * PageData property. Submitting posts the whole PageData to /SaveCompany and reports the result
 * with one of two toasts, while dropping an item in the inheritance listbox posts the new order at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;

using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using RenameField = mibetix.shared.ModelsCore.RenameField;
namespace mibetix.Administration.AdminPages
{

    /// <summary>
    /// Component whose fields hold two kinds of state: child references assigned by reference
    /// capture during rendering, which stay null until the part that captures them has rendered,
    /// and the data lists and flags the page binds to.
    /// </summary>
    [Route("/Admin/CompanyJobsCostingSettings")]
    public class CompanyJobsCostingSettings : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed in DisposeOld, Dispose and DisposeAsync; the
        /// null check there covers a component torn down before its first render.
        /// </summary>
        private DotNetObjectReference<CompanyJobsCostingSettings>? ObjectReference;

        /// <summary>
        /// The first five references here are filled by reference capture in BuildFormContent and
        /// BuildAdditionalSettings. The two inside the accordion stay null until that item's
        /// content renders, and InhListbox also stays null unless the listbox is shown.
        /// </summary>
        public Syncfusion.Blazor.DropDowns.SfDropDownList<int?, ProCalcMethods> howtocalDD;
        public Syncfusion.Blazor.DropDowns.SfDropDownList<int?, JobCostMethods> costFilterDD;
        public Syncfusion.Blazor.DropDowns.SfDropDownList<int?, SellingRateMethods> sellingRateFilterDD;
        public Syncfusion.Blazor.DropDowns.SfDropDownList<int?, CostRateMethods> costRateFilterDD;
        public Syncfusion.Blazor.DropDowns.SfListBox<string[], string> InhListbox;
        public Syncfusion.Blazor.DropDowns.SfDropDownList<int?, mibetix.shared.ModelsCore.TaxCodes> TaxCodeDD;


        /// <summary>
        /// Replaced as a whole by setActItemTypes rather than edited, and cleared on disposal.
        /// </summary>
        public List<mibetix.shared.ModelsCore.Activities_Items_Types> _actItemTypes { get; set; } = new List<mibetix.shared.ModelsCore.Activities_Items_Types>();
        public ObservableCollection<mibetix.shared.ModelsCore.TaxCodes> _taxCodes { get; set; } = new ObservableCollection<mibetix.shared.ModelsCore.TaxCodes>();

        private SfButton editBut;

        /// <summary>
        /// ToastObj and ToastObjE are captured from the two toasts RenderToast builds; the matching
        /// content string is passed as each toast's Content when it renders.
        /// </summary>
        SfToast ToastObj;
        string ToastContent { get; set; } = "Succesfully Saved";
        SfToast ToastObjE;
        string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Opened by MoreClick when the Change Logo menu entry is clicked.
        /// </summary>
        private CompanyChangeLogo _CompanyChangeLogo;
        /// <summary>
        /// Captured from the AlertDialog at the top of the render tree, whose close handler is
        /// diagClosedAlert.
        /// </summary>
        private AlertDialog AlertDialogs;


        /// <summary>
        /// Cascaded by name from an ancestor; the name must match the ancestor's CascadingValue
        /// name exactly, or the property keeps its default.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Fixed choices for a country picker. List order, not ID order, sets the display order, so
        /// the entry with ID 4 is listed before the one with ID 3.
        /// </summary>
        private List<CountryListItem> rowCountryData = new List<CountryListItem>()
        {

          new CountryListItem() { ID= 1, Text= "Australia"},
          new CountryListItem() { ID= 2, Text= "Canada"},

          new CountryListItem() { ID= 4, Text= "United Kingdom"},
          new CountryListItem() { ID= 3, Text= "USA"}

        };


        [Parameter]
        public bool isVisExp { get; set; }


        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync; while true, BuildFormContent leaves out
        /// the Close button, validation summary and Save button.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        /// <summary>
        /// Charge rate inheritance order as plain strings, loaded once on first render from
        /// /getChargeOrder and used as the listbox data source.
        /// </summary>
        public ObservableCollection<string> inhData { get; set; }

        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// Private copy of the cascaded isEditing, refreshed each time parameters are set;
        /// BuildFormContent reads this copy, not the cascaded one.
        /// </summary>
        private bool _isEditing { get; set; } = false;
        /// <summary>
        /// Set from /GetIsEnterprise on first render.
        /// </summary>
        private bool _isEnterprise { get; set; } = false;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter] public Action<bool> contactCreated { get; set; }


        [Inject]
        public ILocalStorageService localStorage { get; set; }





        public bool firstNameField { get; set; }

        /// <summary>
        /// Only forces a rerender after a switch change; the argument is not read.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }

        /// <summary>
        /// Marks the named PageData property as changed on the given EditContext, so validators
        /// listening on that context can revalidate the field, then raises the validation-state
        /// event so message components redraw. A null name is skipped because FieldIdentifier
        /// rejects a null field name. Example: setMessageStore(ctx, "UseCostsFromPO") builds
        /// FieldIdentifier(PageData, "UseCostsFromPO") and notifies ctx for it.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, $"{fieldN}");
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }

            }

        }



        private async void onRowUsersChange(int args)
        {




        }




        public bool isVisEx { get; set; }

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






        /// <summary>
        /// Handler passed to the AlertDialog as dialogClosed; it only rerenders so that state
        /// changed while the dialog was open shows.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void diagChangeClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Fetches activity item types and replaces _actItemTypes. httpService.setToken is awaited
        /// before every request in this class. Responses are read with reference preservation, so
        /// the server must send the $id/$ref format or nested references will not resolve.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cancellationToken);
        }

        /// <summary>
        /// Reloads activity item types after the dialog closes; the new list replaces
        /// _actItemTypes, but no rerender is requested here.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
        }



        /// <summary>
        /// Runs only after the EditForm has found PageData valid. The spinner is shown before the
        /// request and hidden 500 ms after the chosen toast has been shown, so it stays up for at
        /// least that long.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            { await SpinnerObj.ShowAsync(); }


            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // PageData is posted with reference-preserving options, so the body carries $id/$ref
            // metadata. The server must read the same format.
            // The server replies with a bare JSON bool. Anything other than true, including false,
            // an error status or a request that fails, shows the error toast.
            bool result;
            try
            {
                var resp = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options, cancellationToken);
                // The && short-circuits, so on a non-success status the body is never parsed and
                // an error page that is not JSON cannot reach the bool reader.
                result = resp.IsSuccessStatusCode && await resp.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                result = false;
            }
            if (result != true)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                if (ToastObj != null)
                {
                    await ToastObj.ShowAsync();
                }
            }




            await Task.Delay(500);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine("OnValidSubmit");

        }

        /// <summary>
        /// Runs when validation fails; nothing is posted, and the messages come from the validator
        /// and the ValidationSummary.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }



        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Hooked to onkeypress on the EditForm; records that Enter was pressed inside the form.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;

            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        /// <summary>
        /// Passed by a parent; clearDataSource replaces it with a new empty Companies, which also
        /// becomes PageData.
        /// </summary>
        [Parameter]
        public Companies selContact { get; set; }

        /// <summary>
        /// dialogClosed is supplied by a parent; on the route no parent supplies it and nothing is called.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {

            dialogClosed?.Invoke(true);

        }


        /// <summary>
        /// Does no loading; all data is fetched in OnAfterRenderAsync, so the first render shows
        /// the skeleton.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Console.WriteLine("initcontdetails");

        }
        /// <summary>
        /// Called after a drag-and-drop in the inheritance listbox. The listbox's current data is
        /// copied to a string collection by a JSON round trip, and the dropped item's text is read
        /// the same way from args.Items. The whole list, as the listbox reports it, is posted to
        /// /setChargeOrder. The string the server returns is stored in
        /// PageData.ChargeRateInheritanceOrder, so it is sent with the rest of the company on the
        /// next save.
        /// </summary>
        protected async Task onDropped(Syncfusion.Blazor.DropDowns.DropEventArgs<string> args)
        {
            var d = InhListbox.GetDataList();
            var ds = JsonSerializer.Deserialize<ObservableCollection<string>>(JsonSerializer.Serialize(d));

            var lists = JsonSerializer.Deserialize<ObservableCollection<string>>(JsonSerializer.Serialize(args.Items));
            var indexe = ds.IndexOf(ds.Where(X => X == lists[0]).FirstOrDefault());

            // First() throws if the dropped text is not in inhData, so the listbox must be bound
            // to inhData, as BuildAdditionalSettings does.
            var item1 = (from i in inhData where i == lists[0] select i).First();

            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var resp = await _httpClient.PostAsJsonAsync("/setChargeOrder", ds.ToList(), options, cancellationToken);


            PageData.ChargeRateInheritanceOrder = await resp.Content.ReadFromJsonAsync<string>(options);




        }
        /// <summary>
        /// Fills the More menu once per first render; Add appends without checking for existing
        /// entries, so a second call would show each entry twice.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Delete All Data",
            });
            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Change Logo",
            });
           
            StateHasChanged();
        }


        /// <summary>
        /// Matches the clicked entry by its display text, so this text must equal the one added in
        /// loadActionList.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Change Logo")
            {
                _CompanyChangeLogo.openDialog();
            }
        }

        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS the URL always opens through the JS helper. Elsewhere, openInNewTab
        /// false navigates inside the app without forcing a reload or replacing the history entry,
        /// and true also goes through the JS helper. Both helper calls pass "_self" as the target.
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
                if (openInNewTab == false)
                {
                    NavigationManager.NavigateTo(url, false, false);
                }
                else
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_self");
                }
            }
        }

        public async void tabSelected()
        {


        }
        /// <summary>
        /// Builds a new Countries with the selected ID and its currency character and assigns it to
        /// PageData.CompanyCountry, replacing the previous object instead of editing it. An ID that
        /// matches none of the four enum values leaves CountryCurrencyCharacter unset. Example: the
        /// UK value gives "£"; Australia, Canada and US each give "$".
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, mibetix.shared.ModelsAuthCore.Countries> args)
        {
            mibetix.shared.ModelsAuthCore.Countries country = new mibetix.shared.ModelsAuthCore.Countries();
            if (args.Value == (long)CountriesEnum.UK)
            {
                country.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                country.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                country.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                country.CountryCurrencyCharacter = "$";
            }

            country.CountryID = args.Value.Value;
            PageData.CompanyCountry = country;
        }


        public async void tabSelectedReload()
        {


        }

        /// <summary>
        /// Clears CustomersSuppliers, then loads the dropdown sources before the company, whose
        /// load ends with StateHasChanged, so the lookup lists are already present when the form
        /// redraws with the new PageData.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
            return true;
        }
        /// <summary>
        /// Runs on every parameter update, so the Close and Save buttons follow the latest cascaded
        /// value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {

            _isEditing = isEditing;

        }
        /// <summary>
        /// Replaces PageData with the company from /GetAllCompany. Because the object changes, the
        /// EditForm gets a new Model on the next render and builds a new EditContext, dropping any
        /// earlier validation state.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);


            StateHasChanged();

            return true;


        }



        /// <summary>
        /// Only activity item types are loaded here.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {


            await setActItemTypes();

            return true;

        }

        /// <summary>
        /// selContact and PageData end up as the same instance, so edits in the form also change
        /// selContact.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new();


            PageData = selContact;
        }



        /// <summary>
        /// Toggles the local flag instead of copying args.Checked, so it matches the checkbox only
        /// if the two started equal; isVisEx is seeded from isVisExp on first render. The parent
        /// receives the checked state together with a fixed identifier string.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {

            isVisEx = !isVisEx;


            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();

        }
        /// <summary>
        /// All loading happens once, on the first render. inhData is set and the enterprise and
        /// config flags are read before setDataForPage loads PageData. notloaded is cleared last,
        /// after a 1500 ms pause, so the form, which reads both PageData and inhData, is only built
        /// once both are filled.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var chargeOrder = await _httpClient.GetFromJsonAsync<List<string>>("/getChargeOrder", options, cancellationToken);
                inhData = new ObservableCollection<string>(chargeOrder);

                isVisEx = isVisExp;



                CanRenderDetails = true;

                await loadActionList();


                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken2 = new System.Threading.CancellationToken();

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options2, cancellationToken2);

                _isEnterprise = isEnterprise;

                // Reads isConfig only when the key exists, so a missing key keeps the default
                // false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    bool isCon = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = isCon;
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
        /// Wraps the fetched job titles in a new ObservableCollection, so a binding to the old
        /// collection does not see the change; jobtitlesDialogClosed hands the new one to the
        /// dropdown explicitly.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jobTitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cancellationToken);
            _jobTitles = new ObservableCollection<Job_Titles>(jobTitles);
        }

        /// <summary>
        /// Reload comes first so that triggerBinding2 receives the freshly built collection rather
        /// than the one it replaces.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }

        /// <summary>
        /// Same pattern as setJobTitles: the fetched regions go into a new collection that
        /// regionsDialogClosed passes to the dropdown.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cancellationToken);
            _regions = new ObservableCollection<Regions>(regions);
        }



        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }

        /// <summary>
        /// Same pattern for departments; departmentsDialogClosed passes the new collection to
        /// departmentDD.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,       //Will not allow case sensitive properties, property names should match.
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var departments = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cancellationToken);
            _departments = new ObservableCollection<Departments>(departments);
        }

        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }




        /// <summary>
        /// Releases only the JS object reference; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();


        }


        /// <summary>
        /// Builds the page by hand. Sequence numbers are fixed per call site so the renderer can
        /// match frames between renders. Each RenderFragment added with AddContent forms its own
        /// region, which is why the toast and dropdown fragments can restart their numbering at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            builder.AddContent(4, RenderToast("ToastTop", ToastContent, value => ToastObj = (SfToast)value));
            builder.AddMarkupContent(5, "\n\n");
            builder.AddContent(6, RenderToast("ToastTopE", ToastContentE, value => ToastObjE = (SfToast)value));
            builder.AddMarkupContent(7, "\n\n<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(8);
            builder.AddAttribute(9, "Size", "80");
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(11);
                spinner.AddAttribute(12, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(13);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n\n");

            // Until OnAfterRenderAsync finishes, only a skeleton is drawn. The EditForm is not
            // created before then, so mainForm and the dropdown references stay null.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(16);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "id", "targetCompanyJobsCostingSettingsPage");
                builder.OpenComponent<EditForm>(19);
                builder.AddAttribute(20, "Model", PageData);
                builder.AddAttribute(21, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(22, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddAttribute(23, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The EditContext that EditForm passes in is not used; the form body comes from
                // BuildFormContent.
                builder.AddAttribute(24, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
                builder.AddComponentReferenceCapture(25, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Page-wide styles; the ToastTop and ToastTopE rules colour the success and error
            // toasts through the CssClass that RenderToast gives them.
            builder.AddMarkupContent(26, @"<style>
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
</style>");
        }

        /// <summary>
        /// Builds one toast with a 1500 ms timeout, fade-in and fade-out animations and a
        /// right-hand position; capture stores the instance so HandleValidSubmit can call ShowAsync
        /// on it.
        /// </summary>
        private RenderFragment RenderToast(string cssClass, string content, Action<object> capture) => builder =>
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", cssClass);
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", content);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(9);
                toast.AddAttribute(10, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(11);
                    animation.AddAttribute(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(13);
                    animation.AddAttribute(14, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(15);
                toast.AddAttribute(16, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, capture);
            builder.CloseComponent();
        };

        /// <summary>
        /// Generic dropdown for the method lists. Items bind by their ID property and show their
        /// Text property, the selected int? goes through valueChanged into PageData, and
        /// valueExpression names that property so validation messages attach to it. Example:
        /// picking the profit item with ID 2 sets PageData.JobCostsCalculationType to 2 and
        /// rerenders this component.
        /// </summary>
        private RenderFragment RenderMethodDropDown<TItem>(string placeholder, IEnumerable<TItem> dataSource, int? value, Action<int?> valueChanged, Expression<Func<int?>> valueExpression, Action<object> capture) => builder =>
        {
            builder.OpenComponent<SfDropDownList<int?, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "Width", "calc(100% - 50px)");
            builder.AddAttribute(3, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(4, "Placeholder", placeholder);
            builder.AddAttribute(5, "DataSource", dataSource);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DropDownListEvents<int?, TItem>>(10);
                settings.CloseComponent();
                settings.OpenComponent<DropDownListFieldSettings>(11);
                settings.AddAttribute(12, "Value", "ID");
                settings.AddAttribute(13, "Text", "Text");
                settings.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, capture);
            builder.CloseComponent();
        };

        /// <summary>
        /// FluentValidator is rendered inside the EditForm, so it receives the form's EditContext
        /// and can validate PageData when the form is submitted.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid");
            builder.AddMarkupContent(3, "<div class=\"row mt-3\">\n\n            <div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">\n\n                <h5>Jobs Costing Settings</h5>\n\n            </div>\n        </div>\n\n\n        ");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            builder.AddContent(8, RenderMethodDropDown<ProCalcMethods>("How to calculate profit", PageData.CalcType, PageData.JobCostsCalculationType,
                value => PageData.JobCostsCalculationType = value, () => PageData.JobCostsCalculationType,
                value => howtocalDD = (SfDropDownList<int?, ProCalcMethods>)value));
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            builder.AddContent(11, RenderMethodDropDown<JobCostMethods>("Job cost total show as", PageData.JobCostType, PageData.UsedJobRevenueType,
                value => PageData.UsedJobRevenueType = value, () => PageData.UsedJobRevenueType,
                value => costFilterDD = (SfDropDownList<int?, JobCostMethods>)value));
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row mt-3");
            // Single expand mode keeps at most one item open; the Additional Settings item starts
            // collapsed and its content comes from BuildAdditionalSettings.
            builder.OpenComponent<SfAccordion>(14);
            builder.AddAttribute(15, "ExpandMode", Syncfusion.Blazor.Navigations.ExpandMode.Single);
            builder.AddAttribute(16, "LoadOnDemand", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionEvents>(18);
                accordion.CloseComponent();
                accordion.OpenComponent<AccordionAnimationSettings>(19);
                accordion.AddAttribute(20, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<AccordionAnimationCollapse>(21);
                    animation.AddAttribute(22, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animation.CloseComponent();
                    animation.OpenComponent<AccordionAnimationExpand>(23);
                    animation.AddAttribute(24, "Effect", Syncfusion.Blazor.AnimationEffect.FlipYRightIn);
                    animation.CloseComponent();
                }));
                accordion.CloseComponent();
                accordion.OpenComponent<AccordionItems>(25);
                accordion.AddAttribute(26, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<AccordionItem>(27);
                    items.AddAttribute(28, "Expanded", false);
                    items.AddAttribute(29, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        header.AddMarkupContent(30, "\n                                Additional Settings\n                            ");
                    }));
                    items.AddAttribute(31, "ContentTemplate", (RenderFragment)BuildAdditionalSettings);
                    items.CloseComponent();
                }));
                accordion.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // The Save button is a plain submit button, so clicking it makes the EditForm validate
            // and then call HandleValidSubmit or HandleInValidSubmit.
            if (!_isEditing)
            {
                builder.OpenComponent<SfButton>(32);
                builder.AddAttribute(33, "CssClass", "e-warning e-outline mr-2 mt-3");
                builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(button => button.AddContent(36, "Close")));
                builder.CloseComponent();
                builder.OpenComponent<ValidationSummary>(37);
                builder.CloseComponent();
                builder.AddMarkupContent(38, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>\n");
            }
        }

        /// <summary>
        /// Lays out the selling and cost rate dropdowns, the inheritance listbox and the switch for
        /// taking costs from purchase orders.
        /// </summary>
        private void BuildAdditionalSettings(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            builder.AddContent(4, RenderMethodDropDown<SellingRateMethods>("Use selling labour rates from ", PageData.SellingRateType, PageData.DefaultChargingRates,
                value => PageData.DefaultChargingRates = value, () => PageData.DefaultChargingRates,
                value => sellingRateFilterDD = (SfDropDownList<int?, SellingRateMethods>)value));
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            builder.AddContent(7, RenderMethodDropDown<CostRateMethods>("Use cost labour rates from ", PageData.CostRateType, PageData.DefaultChargingCost,
                value => PageData.DefaultChargingCost = value, () => PageData.DefaultChargingCost,
                value => costRateFilterDD = (SfDropDownList<int?, CostRateMethods>)value));
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            // The inheritance listbox appears only when the selling rate method has ID 5; choosing
            // another method in its dropdown rerenders this content and removes the listbox.
            if (PageData.DefaultChargingRates == 5)
            {
                builder.OpenComponent<SfListBox<string[], string>>(10);
                builder.AddAttribute(11, "ID", "InhListbox1");
                builder.AddAttribute(12, "DataSource", inhData);
                builder.AddAttribute(13, "AllowDragAndDrop", true);
                builder.AddAttribute(14, "Height", "330px");
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(listBox =>
                {
                    listBox.OpenComponent<ListBoxEvents<string[], string>>(16);
                    listBox.AddAttribute(17, "Dropped", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.DropEventArgs<string>>(this, onDropped));
                    listBox.CloseComponent();
                    listBox.OpenComponent<ListBoxFieldSettings>(18);
                    listBox.AddAttribute(19, "Text", "Name");
                    listBox.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(20, value => InhListbox = (SfListBox<string[], string>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row mt-3");
            builder.AddMarkupContent(23, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">\n                                <div class=\"wizard-title \">Use cost from PO (better to use avereage costing or traceable item type):</div>\n\n                            </div>\n\n                            ");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
            // Nullable switch bound straight to PageData.UseCostsFromPO; a null value from the
            // server stays null until the user toggles the switch.
            builder.OpenComponent<SfSwitch<bool?>>(26);
            builder.AddAttribute(27, "Checked", PageData.UseCostsFromPO);
            builder.AddAttribute(28, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, new Action<bool?>(value => PageData.UseCostsFromPO = value)));
            builder.AddAttribute(29, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.UseCostsFromPO));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }


        /// <summary>
        /// Empties the shared lists and releases the JS object reference; Dispose does the same
        /// work.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _taxCodes.Clear();
            _actItemTypes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            rowCountryData.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        public async void Dispose()
        {
            ActionItems.Clear();
            _taxCodes.Clear();
            _actItemTypes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();
            rowCountryData.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }


        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;



        SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool> expanderCheckbox;
        /// <summary>
        /// Menu entries for the More button, filled by loadActionList and matched by text in
        /// MoreClick.
        /// </summary>
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();


        private SfDropDownList<long, CountryListItem> countryPicker;

        public bool Checked { get; set; } = true;
        public Companies pageDataEntity;
        /// <summary>
        /// The company being edited. It starts as an empty Companies so rendering code can read its
        /// properties before the server copy arrives, and setDataSources later replaces it.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();
        public ValidationMessage<Companies> valMessage;

        string target { get; set; } = "#containerSpin";
        SfSpinner SpinnerObj;
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        public String defVal = "";
        public bool isLookingUp;
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public bool CanRenderDetails = false;
        /// <summary>
        /// True until OnAfterRenderAsync has loaded everything; while set, BuildRenderTree draws a
        /// skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;


        /// <summary>
        /// Row type for rowCountryData, pairing a numeric ID with display text.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        private bool selDD = false;
        private int?[] selectVals;

        /// <summary>
        /// Loaded on first render from the local storage key isConfig when that key exists.
        /// </summary>
        public bool isConfig = false;



    }
}
