/*
 * Shows and edits the address part of a user profile record, with a render tree built in code
 * instead of markup. On its first render it fetches the company country, the user's default map
 * position and the selected user record, then replaces its loading skeleton with an EditForm bound
 * to PageData. Address fields can be filled from a lookup dialog or from autocomplete suggestions
 * fetched through the injected geocoding service, and a picked result is copied into the record.
 * On a valid submit the address is geocoded, the coordinates are written into the record and the
 * whole record is PUT back to the server. In editing mode, administrators see field-rename
 * controls instead of text boxes, and changes are reported to the parent through delegate
 * parameters.
 */
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq.Expressions;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using System.Threading;
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx.Bing;
using mibetix.shared.ModelsEx;
using mibetix.Global;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.shared.ModelsEx.BingGeocode;
using Microsoft.Extensions.Configuration;
using mibetix.MelbeVik.Pages.CRM;
using Action = System.Action;
using Resourceset = mibetix.shared.ModelsEx.Bing.Resourceset;
using Resource = mibetix.shared.ModelsEx.Bing.Resource;
using Value = mibetix.shared.ModelsEx.Bing.Value;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// Routable at this path, but most inputs come from a hosting parent: selContact, PanelGUID,
    /// the notification delegates and the cascading layout values. When the page is reached by
    /// navigation alone, these keep their initial values.
    /// </summary>
    [Route("/Work/UsersPages/UsersAddressPage")]
    public class UsersAddressPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The record bound to the EditForm. setDataSources and clearDataSource replace the whole
        /// object rather than editing it, so nothing should hold on to an old instance. The address
        /// pickers and HandleValidSubmit write into whichever instance is current.
        /// </summary>
        public ProfileData PageData { get; set; } = new ProfileData();
        /// <summary>
        /// Created on the first render and released by the disposal methods; it stays null until
        /// the first OnAfterRenderAsync runs.
        /// </summary>
        private DotNetObjectReference<UsersAddressPage>? ObjectReference;
        /// <summary>
        /// Captured from the render tree only while showAddress is true. After the dialog leaves
        /// the tree it can still point at the removed instance until GetCustAddressListMob clears
        /// it.
        /// </summary>
        private AddressLookup addressLookup;

        /// <summary>
        /// Filled by a reference capture during rendering, so it is null until the first render
        /// completes; HandleValidSubmit checks for that.
        /// </summary>
        SfSpinner SpinnerObj { get; set; }
        protected SfAutoComplete<string, AddressData> AutoCustomerAddress;


        /// <summary>
        /// Emptied by both disposal methods.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>()
        {
        };


        AlertDialog AlertDialogs;
        public bool Checked { get; set; } = true;
        /// <summary>
        /// True until the first-render loading in OnAfterRenderAsync finishes. While it is true,
        /// the render tree shows SkeletonAddress instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;
        SfDialog DialogObj;
        EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public ProfileData pageDataEntity;
        public ValidationMessage<ProfileData> valMessage;
        public bool CanRenderDetails;
        private bool selDD;
        /// <summary>
        /// Company country id. The value 0 means it has not been fetched yet, which makes
        /// longrunningaddress and GetCustGeocode fetch it themselves. The value 3 also switches the
        /// State field to a dropdown of UStates.Names().
        /// </summary>
        private long countryID;
        /// <summary>
        /// Default map position loaded on the first render. When it or either of its coordinates is
        /// null, suggestions are requested without a user location.
        /// </summary>
        private longLatRet userLongLat;
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        #region Services
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        /// <summary>
        /// Both cascading lists are handed unchanged to every TextboxField and RenameFieldGen that
        /// the form renders.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; } = null!;
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; } = null!;
        [Parameter]
        public bool isVisExp { get; set; }
        #endregion


        #region GeoCode
        [Inject]
        public GeoCodeMethods gmm { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        #endregion
        #region Layout
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; } = null!;
        /// <summary>
        /// Cascaded editing flag. OnParametersSetAsync copies it into _isEditing, which is what the
        /// render methods read. When it is true, administrators get rename controls instead of
        /// inputs and the Save button is hidden.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        private bool _isEditing { get; set; }
        #endregion


        #region Notify Parent
        /// <summary>
        /// Invoked by exvisCheckChanged with the checkbox value and PanelGUID; the parent must
        /// supply it for that handler to work.
        /// </summary>
        [Parameter]
        public Action<bool, string>? expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        #endregion
        #region AppControls
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        public IConfiguration configuration { get; set; }
        protected string lookupAddress { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; } = null!;
        [Parameter]
        public Action<bool>? contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        #endregion
        SfToast ToastObjE;
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";
        public bool firstNameField { get; set; }
        /// <summary>
        /// Only forces a re-render; the checkbox value itself is not read.
        /// </summary>
        void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }
        bool avoidSaveOnEnter = false;
        public bool isLookingUp = false;
        public bool isVisEx { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        [Parameter]
        public Action<bool>? fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Handed to each RenameFieldGen as updatedField. The argument is ignored and the parent's
        /// fieldUpdatedCasc always receives true, so that delegate must be set whenever rename
        /// controls are shown.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            this.fieldUpdatedCasc(true);
        }

        #region FluentValidator
        /// <summary>
        /// Passed to each TextboxField as blurredPassMS so a field can ask for its own
        /// revalidation. It builds a FieldIdentifier on PageData for the named property. It then
        /// raises the field-changed and the validation-state-changed notifications on the given
        /// EditContext, in that order, so validators re-check the field before the messages
        /// refresh.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            // The FieldIdentifier constructor rejects a null field name, so this check has to come
            // first; a null name does nothing.
            if (fieldN != null)
            {
                FieldIdentifier fd = new FieldIdentifier(PageData, fieldN);
                if (fd.FieldName != null && fd.Model != null)
                {
                    args.NotifyFieldChanged(fd);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        #endregion

        #region LS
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
        /// <summary>
        /// Geocodes the current address, writes the coordinates into the record, then PUTs the
        /// whole record. An error toast appears when the server replies false or with an error status.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // The spinner is null only before the first render completes, so the checks here and
            // at the end keep the save from depending on it.
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // GetCustGeocode returns null on any exception, in which case the stored coordinates
            // are kept.
            Tuple<float?, float?> d = await GetCustGeocode();

            // Coordinates are refreshed from the address text on save when geocoding succeeds,
            // so any earlier values are overwritten.
            if (d != null)
            {
                PageData.Latitude = d.Item1;
                PageData.Longitude = d.Item2;
            }
            // A token is set on the shared HTTP service before each call to the application's own
            // server.
            await httpService.setToken();
            // A default token never signals cancellation, so the PUT runs until the client's own
            // timeout.
            CancellationToken ct = new CancellationToken();
            // Preserve writes $id and $ref reference metadata, so the server must read that
            // format. The same settings are built for each call to the application's server in
            // this component.
            var optionsy = new JsonSerializerOptions();
            optionsy.PropertyNameCaseInsensitive = false;
            optionsy.ReferenceHandler = ReferenceHandler.Preserve;
            optionsy.MaxDepth = 128;
            // The relative path is resolved against the injected client's base address. The whole
            // record is sent, not just the address fields.
            var response = await _httpClient.PutAsJsonAsync($"/UpdateUser", PageData, optionsy, ct);

            // Because && short-circuits, the body is read as a bool only after a success status
            // code.
            bool isSuccessStatusCode = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);
            if (!isSuccessStatusCode)
            {
                // ToastObjE is captured on the first render; the toast shows ToastContentE for
                // 1500 ms.
                await this.ToastObjE.ShowAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// Wired to the AlertDialog's dialogClosed. The argument is ignored and only a re-render
        /// follows.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            this.StateHasChanged();
        }
        /// <summary>
        /// Only logs; validation messages are shown by the ValidationSummary beside the Save
        /// button.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        #region Keypress events
        /// <summary>
        /// Attached to the EditForm's keypress. Only Enter changes avoidSaveOnEnter; other keys
        /// leave it as it was.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        #endregion
        #region Other Fields


        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public int selContact { get; set; }
        #endregion
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// All loading happens in the first OnAfterRenderAsync instead, so the first render always
        /// shows the skeleton.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {


        }
        private async Task loadActionList()
        {

        }
        public async void tabSelected()
        {

        }
        public async void tabSelectedReload()
        {

        }
        /// <summary>
        /// Loads only when the requested id differs from the record already held, so asking for the
        /// current record again keeps unsaved edits. lookupAddress is cleared before the load, and
        /// the result is true either way. Example: when holding record 42, asking for 42 fetches
        /// nothing, while asking for 43 fetches that record and replaces PageData.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData.ProfileDataID != selectedContacts)
            {
                lookupAddress = "";
                await setDataSources(selectedContacts);
            }
            return true;
        }
        /// <summary>
        /// Refreshes the private editing flag on every parameter update, so the next render picks
        /// up a changed cascaded value.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            this._isEditing = this.isEditing;
        }
        /// <summary>
        /// Fetches the user by id from the application's server and replaces PageData with the
        /// result, dropping any unsaved edits. A new Model makes the EditForm build a new
        /// EditContext on the next render. Example: id 42 requests /GetUserByID?id=42 relative to
        /// the injected client's base address.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            var optionsx = new JsonSerializerOptions();
            optionsx.PropertyNameCaseInsensitive = false;
            optionsx.ReferenceHandler = ReferenceHandler.Preserve;
            optionsx.MaxDepth = 128;
            var local = await _httpClient.GetFromJsonAsync<ProfileData>($"/GetUserByID?id=" + selectedContactsid.ToString(), optionsx, ct);

            PageData = local;
            StateHasChanged();
            return true;
        }
        public async Task<bool> setDropdownSources()
        {
            return true;
        }
        /// <summary>
        /// Resets the form to a blank record. The next setDataForPage compares the requested id
        /// against this blank record's id.
        /// </summary>
        public void clearDataSource()
        {
            PageData = new ProfileData();
        }

        /// <summary>
        /// isVisEx flips on every call, whatever the checkbox reports. expanderChanged is called
        /// only when Checked has a value, so an indeterminate (null) state skips the parent;
        /// fieldUpdatedCasc is always called. The parent must supply both delegates.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                this.expanderChanged(args.Checked.Value, this.PanelGUID);
            }
            fieldUpdatedCasc(true);



            this.StateHasChanged();
        }
        /// <summary>
        /// Runs after every render. The pending-lookup check comes first, so a dialog requested by
        /// GetCustAddressListMob opens once its reference has been captured. The loading block runs
        /// only on the first render. It fetches the company country and the default map position,
        /// then the selected record, and only then clears notloaded, so the form is not rendered
        /// before these loads have run.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (openLookupPending && addressLookup != null)
            {
                // Cleared before opening, so that between them this path and GetCustAddressListMob
                // open the dialog once.
                openLookupPending = false;
                addressLookup.openDialog("", "");
            }
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // The expander state starts from the isVisExp parameter.
                isVisEx = isVisExp;
                this.CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }

                await this.loadActionList();

                GlobalVariable glo = new GlobalVariable();
                string key = glo.bingKey;
                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                var optionsx = new JsonSerializerOptions();
                optionsx.PropertyNameCaseInsensitive = false;
                optionsx.ReferenceHandler = ReferenceHandler.Preserve;
                optionsx.MaxDepth = 128;
                var local = await _httpClient.GetFromJsonAsync<Countries>($"/GetCompanyCountry", optionsx, ct);

                // Caching the country here lets later searches and geocodes skip their own fetch.
                countryID = local.CountryID;
                await httpService.setToken();
                CancellationToken ctnn = new CancellationToken();
                var optionsxn = new JsonSerializerOptions();
                optionsxn.PropertyNameCaseInsensitive = false;
                optionsxn.ReferenceHandler = ReferenceHandler.Preserve;
                optionsxn.MaxDepth = 128;
                // The key from GlobalVariable is sent as the ServiceKey query value to the
                // default-position endpoint.
                userLongLat = await _httpClient.GetFromJsonAsync<longLatRet>($"/GetUserForDefaultPosition?ServiceKey=" + key, optionsxn, ctnn);
                // The record is loaded last. notloaded is then cleared, and a re-render swaps the
                // skeleton for the form.
                await setDataForPage(selContact);
                notloaded = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// The list that AutoComplete fills. Each call clears the list it held before and then
        /// starts a new one. A list returned by an earlier call is therefore emptied by the next
        /// call, unless that earlier call had left it null. Callers must finish with a result
        /// before searching again.
        /// </summary>
        List<AddressData> addressLists = new List<AddressData>();
        /// <summary>
        /// Token source for the most recent search started by GetCustAddressList.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Queries the Bing Maps Autosuggest REST service directly and flattens the reply into
        /// AddressData items. A user location is sent only when both coordinates are given. Android
        /// and iOS ask for 3 results, other platforms ask for 7, and Business and Address entities
        /// are included. The result is null when the key is empty or the status is not 200 OK. When
        /// an exception is caught, whatever addressLists holds at that moment is returned, which
        /// may be a partly filled list.
        /// </summary>
        public async Task<IEnumerable<AddressData>> AutoComplete(string term, string country, string llong, string llat, CancellationToken cantok)
        {
            if(addressLists != null)
            {
                addressLists.Clear();
            }
            // Latitude comes first. Example: llat "51.5" and llong "-0.1" give "51.5,-0.1". Both
            // empty give ",", which the test below treats as no location.
            string userL = llat + "," + llong;


            addressLists = new List<AddressData>();
            try
            {
                GlobalVariable gb = new GlobalVariable();
                string key = gb.bingKey;
                // An empty key skips the request and yields null.
                if(!string.IsNullOrEmpty(key))
                {
                var content = new StringContent(JsonSerializer.Serialize(term), System.Text.Encoding.UTF8, "application/json");
                    // A separate client with no base address, disposed when the block ends, so the
                    // absolute service URLs below are used as written.
                    using (var _httpClient = new HttpClient())
                    {
                        _httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        _httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");

                        HttpResponseMessage response = null;
                        // A null term becomes empty, and escaping turns spaces into %20, so "10
                        // Main" is sent as "10%20Main".
                        term = Uri.EscapeDataString(term ?? string.Empty);
                        // With no location, only the country filter narrows the results.
                        if (userL == ",")
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                // The term is escaped above, so characters such as '&' or '#'
                                // in typed text stay in the query value.
                                response = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={key}&query={term}&countryFilter={country}&maxResults=3&includeEntityTypes=Business,Address", cantok);
                            }
                            else
                            {
                                response = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={key}&query={term}&countryFilter={country}&maxResults=7&includeEntityTypes=Business,Address", cantok);
                            }

                        }
                        else
                        {
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                response = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={key}&query={term}&countryFilter={country}&maxResults=3&userLocation={userL}&includeEntityTypes=Business,Address", cantok);
                            }
                            else
                            {
                                response = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={key}&query={term}&countryFilter={country}&maxResults=7&userLocation={userL}&includeEntityTypes=Business,Address", cantok);
                            }

                        }

                    // Only 200 OK is parsed; any other status gives null.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var options = new JsonSerializerOptions();
                        // Read with the default web options of System.Net.Http.Json, which match
                        // property names case-insensitively.
                        var localer = await response.Content.ReadFromJsonAsync<BingAutoSuggest>();
                        int counter = 0;
                        // Every value of every resource in every resource set becomes one item, in
                        // reply order.
                        foreach (Resourceset builR in localer.resourceSets)
                        {
                            foreach (Resource resource in builR.resources)
                            {
                                foreach (Value bValue in resource.value)
                                {
                                    AddressData add = new AddressData();
                                    if (bValue.name != null)
                                    {
                                        add.businessName = bValue.name;
                                    }
                                    if (bValue.address.formattedAddress != null)
                                    {
                                        if (add.businessName != null)
                                        {
                                            // A business name leads the display text. Example:
                                            // name "N" and formatted address "F" give "N: F". With
                                            // no name the text is just "F"; with no formatted
                                            // address, Text stays unset.
                                            add.Text = add.businessName + ": " + bValue.address.formattedAddress;
                                        }
                                        else
                                        {
                                            add.Text = bValue.address.formattedAddress;
                                        }
                                    }
                                    // IDs count up across all resource sets, so three suggestions
                                    // get "0", "1" and "2".
                                    add.ID = counter.ToString();
                                    if (bValue.address.formattedAddress != null)
                                    {
                                        add.formattedAddress = bValue.address.formattedAddress;
                                    }
                                    if (bValue.address.addressLine != null)
                                    {
                                        add.addressLine = bValue.address.addressLine;
                                    }
                                    if (bValue.address.adminDistrict != null)
                                    {
                                        add.adminDistrict = bValue.address.adminDistrict;
                                    }
                                    if (bValue.address.countryRegion != null)
                                    {
                                        add.countryRegion = bValue.address.countryRegion;
                                    }
                                    if (bValue.address.countryRegionIso2 != null)
                                    {
                                        add.countryRegionIso2 = bValue.address.countryRegionIso2;
                                    }
                                    if (bValue.address.locality != null)
                                    {
                                        add.locality = bValue.address.locality;
                                    }
                                    if (bValue.address.countryRegion != null)
                                    {
                                        add.countryRegion = bValue.address.countryRegion;
                                    }
                                    if (bValue.address.countryRegion != null)
                                    {
                                        add.countryRegion = bValue.address.countryRegion;
                                    }
                                    if (bValue.address.houseNumber != null)
                                    {
                                        add.houseNumber = bValue.address.houseNumber;
                                    }
                                    if (bValue.address.streetName != null)
                                    {
                                        add.streetName = bValue.address.streetName;
                                    }
                                    if (bValue.address.PostalCode != null)
                                    {
                                        add.PostalCode = bValue.address.PostalCode;
                                    }
                                    addressLists.Add(add);
                                    counter = counter + 1;
                                }

                            }
                        }

                    }
                    else
                    {
                        addressLists = null;
                    }
                }
                }
                else
                {
                    addressLists = null;
                }
            }
            catch (Exception ex)
            {

            }

            return addressLists;
        }        
        /// <summary>
        /// Called on each filtering event. From the second call on, a new source is made for the
        /// new search, and the previous search's source is cancelled 10 ms later, so an earlier
        /// request can be abandoned once the user types again. At the end,
        /// prevcancellationTokenSource refers to the source whose token was just handed out, ready
        /// for the next event to cancel. Example: typing "ab" then "abc" starts two searches, and
        /// the first one's token is cancelled 10 ms after the second event.
        /// </summary>
        protected async Task GetCustAddressList(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {
            if (prevcancellationTokenSource != null)
            {
                this.cancellationTokenSource = new CancellationTokenSource();
                this.prevcancellationTokenSource.CancelAfter(10);
            }
            // Not awaited, so this handler returns at once; longrunningaddress catches its own
            // exceptions.
            _ = longrunningaddress(args, cancellationTokenSource.Token);
            this.prevcancellationTokenSource = new CancellationTokenSource();
            this.prevcancellationTokenSource = cancellationTokenSource;

        }
        /// <summary>
        /// Runs one search. A term of two or more characters takes over the control's filtering.
        /// The company country is fetched if still unknown and mapped to a country code.
        /// Suggestions then come from the injected geocoding service, with the default position
        /// when both coordinates are known, and are handed to the autocomplete. An empty term
        /// cancels filtering and clears the control; a one-character term does neither. Exceptions
        /// are swallowed.
        /// </summary>
        public async Task longrunningaddress(Syncfusion.Blazor.DropDowns.FilteringEventArgs args, CancellationToken cantok)
        {
            // A token already cancelled before the search starts ends it at once. Later
            // cancellation is left to the geocoding call that receives the token.
            if (cantok.IsCancellationRequested)
            {
                return;
            }
            try
            {
                if (args.Text != null && args.Text.Length > 1)
                {
                    // Stops the control's own filtering, so only the results passed to FilterAsync
                    // are listed.
                    args.PreventDefaultAction = true;

                    if (countryID == 0)
                    {
                        await httpService.setToken();
                        CancellationToken ct = new CancellationToken();
                        var optionsx = new JsonSerializerOptions();
                        optionsx.PropertyNameCaseInsensitive = false;
                        optionsx.ReferenceHandler = ReferenceHandler.Preserve;
                        optionsx.MaxDepth = 128;
                        var local = await _httpClient.GetFromJsonAsync<Countries>($"/GetCompanyCountry", optionsx, ct);

                        countryID = local.CountryID;
                    }
                    // Country ids map to filter codes: 1 to AU, 2 to CA, 3 to US and 4 to GB. Any
                    // other id, 0 included, keeps US. Example: id 2 sends CA.
                    string country = "US";
                    if (countryID == 4)
                    {
                        country = "GB";
                    }
                    if (countryID == 1)
                    {
                        country = "AU";
                    }
                    if (countryID == 2)
                    {
                        country = "CA";
                    }
                    if (countryID == 3)
                    {
                        country = "US";
                    }
                    if (userLongLat != null && userLongLat.longitude != null && userLongLat.latitude != null)
                    {
                        if(userLongLat != null)
                        {
                            IEnumerable<AddressData> local = await gmm.AutoComplete(args.Text, country, userLongLat.longitude.Value.ToString(), userLongLat.latitude.Value.ToString(), cantok);
                            await AutoCustomerAddress.FilterAsync(local, null, null);
                        }

                    }
                    else
                    {
                        IEnumerable<AddressData> local = await gmm.AutoComplete(args.Text, country, "", "", cantok);
                        await AutoCustomerAddress.FilterAsync(local, null, null);
                    }

                    // The search runs detached from the filtering event, so the re-render is
                    // marshalled onto the renderer's dispatcher.
                    await InvokeAsync(() =>
                    {
                        StateHasChanged();
                    });
                    return;

                }
                else if (args.Text.Length == 0)
                {
                    args.Cancel = true;
                    await AutoCustomerAddress.ClearAsync();
                }
            }
            catch (Exception ex)
            {

            }
        }
        private CancellationTokenSource prevcancellationTokenSource;
        /// <summary>
        /// Receives the AddressLookup result. showAddress is cleared first, so the next render
        /// drops the dialog from the tree. A non-null result is copied into the record: Address1
        /// from addressLine, Address2 from Neighborhood, City from locality, State from
        /// adminDistrict, Country from countryRegion and ZipCode from PostalCode. Address3 and the
        /// coordinates are left alone. A null result only hides the dialog.
        /// </summary>
        public async void addressLclosed(AddressData args)
        {
            showAddress = false;
            try
            {
                if (args != null)
                {
                    var address = args;
                    if (address != null)
                    {
                        PageData.Address1 = address.addressLine;
                        PageData.Address2 = address.Neighborhood;
                        PageData.City = address.locality;
                        PageData.State = address.adminDistrict;
                        PageData.Country = address.countryRegion;
                        PageData.ZipCode = address.PostalCode;

                    }
                }
            }
            catch (Exception ex)
            {

            }
            StateHasChanged();
        }
        /// <summary>
        /// Controls whether AddressLookup is part of the render tree at all.
        /// </summary>
        public bool showAddress = false;
        /// <summary>
        /// Set when a lookup is requested, and cleared by whichever of GetCustAddressListMob and
        /// OnAfterRenderAsync opens the dialog.
        /// </summary>
        private bool openLookupPending;
        /// <summary>
        /// Handler for the Lookup Address button. It puts the dialog into the tree, requests a
        /// render and then tries to open the dialog. The dialog opens here only if its reference
        /// has already been captured.
        /// </summary>
        protected async void GetCustAddressListMob(MouseEventArgs args)
        {
            // Only a dialog removed from the tree leaves a stale reference; one still shown keeps
            // its reference, which is not captured again.
            if (!showAddress)
            {
                addressLookup = null;
            }
            openLookupPending = true;
            showAddress = true;

            await InvokeAsync(() =>
            {
                StateHasChanged();
            });
            // On platforms other than Android and iOS, a one-second pause runs before the open
            // attempt; Android and iOS try at once.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            // If the reference has still not been captured, the dialog is opened after the next
            // render.
            if (addressLookup != null && openLookupPending)
            {
                openLookupPending = false;
                addressLookup.openDialog("", "");
            }

        }
        /// <summary>
        /// Applies the same field mapping as addressLclosed to the item picked in the autocomplete.
        /// A null ItemData leaves the record unchanged. Items built by AutoComplete in this class
        /// never set Neighborhood.
        /// </summary>
        public async Task OnCustAddressSelect(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, AddressData> args)
        {
            try
            {
                if (args.ItemData != null)
                {
                    AddressData address = args.ItemData;
                    PageData.Address1 = address.addressLine;
                    PageData.Address2 = address.Neighborhood;
                    PageData.City = address.locality;
                    PageData.State = address.adminDistrict;
                    PageData.Country = address.countryRegion;
                    PageData.ZipCode = address.PostalCode;
                    StateHasChanged();
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Resolves the current address to coordinates through the injected geocoding service. It
        /// uses the same country mapping as longrunningaddress, together with PageData's
        /// FullAddressGeo and ZipCode values. The company country is fetched first if still 0. Any
        /// exception, including a failed country fetch, yields null.
        /// </summary>
        protected async Task<Tuple<float?, float?>> GetCustGeocode()
        {
            try
            {
                if (countryID == 0)
                {
                    await httpService.setToken();
                    CancellationToken ct = new CancellationToken();
                    var optionsx = new JsonSerializerOptions();
                    optionsx.PropertyNameCaseInsensitive = false;
                    optionsx.ReferenceHandler = ReferenceHandler.Preserve;
                    optionsx.MaxDepth = 128;
                    var local = await _httpClient.GetFromJsonAsync<Countries>($"/GetCompanyCountry", optionsx, ct);

                    countryID = local.CountryID;
                }
                GlobalVariable gb = new GlobalVariable();
                string key = gb.bingKey;
                string country = "US";
                if (countryID == 4)
                {
                    country = "GB";
                }
                if (countryID == 1)
                {
                    country = "AU";
                }
                if (countryID == 2)
                {
                    country = "CA";
                }
                if (countryID == 3)
                {
                    country = "US";
                }

                // The key from GlobalVariable is passed through unchanged.
                return await gmm.GetGeocodefromAddress(key, country, PageData.FullAddressGeo, PageData.ZipCode);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Releases only the object reference; unlike the two disposal methods below, it keeps
        /// ActionItems.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        #region Layout rendering
        /// <summary>
        /// Builds the page by hand. Sequence numbers are fixed literals per call site, so the
        /// renderer can match frames between renders; parts that may be absent, such as the lookup
        /// dialog and the skeleton-or-form branch, use their own numbers. Order: error toast,
        /// optional lookup dialog, alert dialog, spinner, skeleton or form, then trailing markup
        /// and styles. References captured here are set only after the render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            // The toast always carries the error text, and the only call that shows it is the
            // failure branch of HandleValidSubmit.
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(0);
                toast.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The lookup dialog's reference capture runs only while the dialog is in the tree.
            if (showAddress)
            {
                builder.OpenComponent<AddressLookup>(10);
                builder.AddComponentParameter(11, "dialogClosed", new Action<AddressData>(addressLclosed));
                builder.AddComponentReferenceCapture(12, value => addressLookup = (AddressLookup)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(13);
            builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(15, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(16, "<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(17);
            builder.AddComponentParameter(18, "Size", "80");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<SkeletonAddress>(21);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "id", "targetAddressPage");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "row mt-3 ml-3");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "id", "addauto");
                builder.OpenComponent<SfButton>(28);
                // Prevents the browser's default keypress action on the button.
                builder.AddEventPreventDefaultAttribute(29, "onkeypress", true);
                // A plain button that does not submit; clicking it only starts the lookup.
                builder.AddComponentParameter(30, "type", "button");
                builder.AddComponentParameter(31, "CssClass", "e-info e-outline");
                builder.AddComponentParameter(32, "Content", "Lookup Address");
                builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(GetCustAddressListMob)));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenComponent<EditForm>(34);
                builder.AddComponentParameter(35, "Model", PageData);
                // HandleValidSubmit is async void wrapped in an Action, so the callback finishes
                // at its first await and the form does not wait for the save.
                builder.AddComponentParameter(36, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                builder.AddComponentParameter(37, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                // EditForm passes unmatched parameters on to its form element, so this handler
                // sees keys typed in any field.
                builder.AddComponentParameter(38, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                // The EditContext argument is ignored; field components reach validation through
                // setMessageStore.
                builder.AddAttribute(39, "ChildContent", (RenderFragment<EditContext>)(context => form => RenderFormContent(form)));
                builder.AddComponentReferenceCapture(40, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.AddMarkupContent(41, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n\n");
            // A style element applies to the whole document while this component is rendered,
            // including the html and body rules.
            builder.AddMarkupContent(42, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Lays out four rows: Address1 and City, Address2 and State, Address3 and ZipCode, then
        /// Country. Each RenderField call reserves two sequence numbers, the textbox at n and the
        /// rename control at n + 1, which is why the numbers step by two. Example: Address1 uses 5
        /// and 6, and City uses 7 and 8.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder form)
        {
            form.OpenComponent<FluentValidator>(0);
            form.CloseComponent();

            form.OpenElement(1, "div");
            form.AddAttribute(2, "class", "container-fluid");

            form.OpenElement(3, "div");
            form.AddAttribute(4, "class", "row mt-3");
            RenderField(form, 5, "Address1", "Address1", "Address1", PageData.Address1, value => PageData.Address1 = value);
            RenderField(form, 7, "City", "City", "City", PageData.City, value => PageData.City = value);
            form.CloseElement();

            form.OpenElement(9, "div");
            form.AddAttribute(10, "class", "row mt-3");
            RenderField(form, 11, "Address2", "Address2", "Address2", PageData.Address2, value => PageData.Address2 = value);
            // Outside editing mode, country id 3 gets a dropdown listing UStates.Names(), bound
            // two-way to PageData.State. Other countries get a textbox labelled by the "{County}"
            // default name. In editing mode only administrators see a rename control, and everyone
            // else sees no State field.
            if (!_isEditing)
            {
                if (countryID == 3)
                {
                    form.OpenElement(13, "div");
                    form.AddAttribute(14, "class", "col-md pl-0");
                    form.OpenComponent<SfDropDownList<string, string>>(15);
                    form.AddComponentParameter(16, "EnableVirtualization", false);
                    form.AddComponentParameter(17, "Width", "calc(100%)");
                    form.AddComponentParameter(18, "FloatLabelType", FloatLabelType.Auto);
                    form.AddComponentParameter(19, "Placeholder", "State");
                    form.AddComponentParameter(20, "DataSource", UStates.Names());
                    form.AddComponentParameter(21, "Value", PageData.State);
                    form.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.State = value));
                    form.AddComponentParameter(23, "ValueExpression", (Expression<Func<string>>)(() => PageData.State));
                    form.AddAttribute(24, "ChildContent", (RenderFragment)(dropDown =>
                    {
                        dropDown.OpenComponent<DropDownListEvents<string, string>>(0);
                        dropDown.CloseComponent();
                        dropDown.OpenComponent<DropDownListFieldSettings>(1);
                        dropDown.AddComponentParameter(2, "Value", "Name");
                        dropDown.AddComponentParameter(3, "Text", "Name");
                        dropDown.CloseComponent();
                    }));
                    form.CloseComponent();
                    form.CloseElement();
                }
                else
                {
                    RenderTextboxField(form, 25, "State", "{County}", PageData.State, value => PageData.State = value);
                }
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(form, 26, "State", "State");
            }
            form.CloseElement();

            form.OpenElement(27, "div");
            form.AddAttribute(28, "class", "row mt-3");
            RenderField(form, 29, "Address3", "Address3", "Address3", PageData.Address3, value => PageData.Address3 = value);
            RenderField(form, 31, "ZipCode", "{PostCode}", "Zip Code", PageData.ZipCode, value => PageData.ZipCode = value);
            form.CloseElement();

            form.OpenElement(33, "div");
            form.AddAttribute(34, "class", "row mt-3");
            RenderField(form, 35, "Country", "Country", "Country", PageData.Country, value => PageData.Country = value);
            form.CloseElement();

            form.CloseElement();

            // Save and the validation summary appear only outside editing mode. Save is a native
            // submit button, so pressing it runs EditForm validation and then the valid or the
            // invalid handler.
            if (!_isEditing)
            {
                form.OpenElement(37, "div");
                // Android and iOS get a different container class.
                form.AddAttribute(38, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                form.AddMarkupContent(39, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                form.OpenComponent<ValidationSummary>(40);
                form.CloseComponent();
                form.CloseElement();
            }
        }

        /// <summary>
        /// Chooses what to render for each field. Outside editing mode it renders a textbox. In
        /// editing mode it renders a rename control at sequence + 1 for administrators, and nothing
        /// for anyone else.
        /// </summary>
        private void RenderField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, string renameDefault, string value, Action<string> valueChanged)
        {
            if (!_isEditing)
            {
                RenderTextboxField(builder, sequence, fieldName, defaultName, value, valueChanged);
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, sequence + 1, fieldName, renameDefault);
            }
        }

        /// <summary>
        /// Wraps the textbox in a region, so its inner numbers 0 to 8 are scoped under the caller's
        /// sequence and every field can reuse them. The value flows in through CustomTextValue, and
        /// edits come back through the valueChanged lambda, which writes the matching PageData
        /// property.
        /// </summary>
        private void RenderTextboxField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, string value, Action<string> valueChanged)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TextboxField>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(3, "renameFields", renameFields);
            builder.AddComponentParameter(4, "nameOfString", fieldName);
            builder.AddComponentParameter(5, "defaultNameOfString", defaultName);
            // Lets the textbox request revalidation of its field through setMessageStore.
            builder.AddComponentParameter(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(7, "CustomTextValue", value);
            builder.AddComponentParameter(8, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wrapped in a region like the textbox. The rename control reports changes through
        /// fieldUpdated, which forwards them to the parent.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", defaultValue);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }
        #endregion
        /// <summary>
        /// Clears ActionItems and releases the object reference, the same work as Dispose below.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        public async void Dispose()
        {
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #region Styling
        /// <summary>
        /// Attribute set for an input: the tooltip_style class, plus autocorrect, spellcheck and
        /// autocomplete values that ask the browser not to correct or autofill the text.
        /// </summary>
        Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>() { { "class", "tooltip_style" }, { "autocorrect", "off" }, { "spellcheck", "false" }, { "autocomplete", "new-password" } };
        #endregion
    }
}
