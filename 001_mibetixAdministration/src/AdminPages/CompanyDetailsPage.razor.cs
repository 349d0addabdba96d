/*
 * Loads the company's own record into a form, lets an admin edit and save it, and offers
 * delete-all-data and change-logo actions. The render tree is built by hand in BuildRenderTree,
 * and a skeleton shows until OnAfterRenderAsync finishes loading on first render. That first
 * render fetches the company twice: once into company, which drives the action menu and the logo
 * button style, and once into PageData through setDataForPage, which the form binds to. A valid
 * submit may first fetch sales-tax data when countryID is 3, then saveData posts a geocode refresh
 * followed by the save. Dialogs report back through Action<bool> handlers, and the references to
 * toasts, spinner and dialogs are captured during rendering, so they stay null until the render
 * that creates them has run.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using mibetix.shared;
using mibetix.UIComponents;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

using System.Web;
using System.Text.Encodings.Web;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using System.Linq;

using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using System.Linq.Expressions;

using mibetix.Administration;
using mibetix.Administration.AdminPages;


using System.Collections.ObjectModel;
using System.Windows.Input;

namespace mibetix.Administration.AdminPages
{
    /// <summary>
    /// The page answers this route and implements both IDisposable and IAsyncDisposable.
    /// DisposeAsync only runs Dispose, so the cleanup is the same whichever interface is used.
    /// </summary>
    [Route("/Admin/CompanyDetailsPage")]
    public class CompanyDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by Dispose or DisposeOld;
        /// the null check there covers disposal before any render.
        /// </summary>
        private DotNetObjectReference<CompanyDetailsPage> ObjectReference;
        /// <summary>
        /// Success toast, assigned by the capture callback that BuildToast registers; it stays null
        /// until the first render has completed.
        /// </summary>
        SfToast ToastObj;
        /// <summary>
        /// Error toast, shown by saveData when asked to and by HandleValidSubmit when a save fails
        /// or throws.
        /// </summary>
        SfToast ToastObjE;

        /// <summary>
        /// Assigned only while canshowSub is true, because BuildRenderTree renders the subscription
        /// dialog only in that state; diagClosedConfirmss depends on it being set.
        /// </summary>
        WrapperSubscriptionDialog wrapSub;
        /// <summary>
        /// editJobtitle opens this with the current _jobTitles, and jobtitlesDialogClosed reloads
        /// the list from the server once it closes.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<mibetix.shared.ModelsCore.Job_Titles> jobTitlesDialog;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<mibetix.shared.ModelsCore.Regions> regionTitlesDialog;
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<mibetix.shared.ModelsCore.Departments> departmentTitlesDialog;
        /// <summary>
        /// Captured only after renderlogo is true and a render has run; changeL and MoreClick set
        /// the flag and re-render before they call openDialog on it.
        /// </summary>
        CompanyChangeLogo _CompanyChangeLogo;
        AlertDialog AlertDialogs;

        /// <summary>
        /// jobtitlesDialogClosed pushes the reloaded _jobTitles into this dropdown through
        /// triggerBinding2, so the dropdown shows server-side edits without reloading the page.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Job_Titles> jobTitleDD;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Regions> regionDD;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Departments> departmentDD;
        /// <summary>
        /// The only route to the delete-all request: its result is handed to diagClosedConfirmDel.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog delConfirm;




        public Companies pageDataEntity;
        SfDialog DialogObj;
        EditForm mainForm;
        public bool firstNameField { get; set; }
        private bool avoidSaveOnEnter = false;

        /// <summary>
        /// Gates the CompanyChangeLogo component in BuildRenderTree. It starts false, and both logo
        /// paths set it true; no code here sets it back to false.
        /// </summary>
        public bool renderlogo = false;
        /// <summary>
        /// Gates the subscription dialog; wrapClose sets it back to false, which removes the dialog
        /// from the render tree.
        /// </summary>
        public bool canshowSub = false;

        public ValidationMessage<mibetix.shared.ModelsAuthCore.Companies> valMessage;

        public bool isVisEx { get; set; }
        public bool isLookingUp = false;
        /// <summary>
        /// Set true on the first render, before any data is fetched.
        /// </summary>
        public bool CanRenderDetails = false;

        SfCheckBox<bool> expanderCheckbox;
        /// <summary>
        /// Only triggers a re-render; the checkbox value itself is not read here.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        SfSpinner SpinnerObj;
        bool selDD = false;
        Nullable<int>[] selectVals;
        string textVal { get; set; }
        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named field, then tells the given
        /// EditContext that the field and the validation state changed, so validators run again for
        /// that field. A null field name does nothing. The context should belong to a form whose
        /// model is PageData, or the identifier points at a model the form does not validate.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var ff = new FieldIdentifier(PageData, fieldN);
                if (ff.FieldName != null && ff.Model != null)
                {
                    args.NotifyFieldChanged(ff);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Invoked with true by CloseAlert; a host that leaves it unset gets no notification,
        /// because of the null-conditional call.
        /// </summary>
        [Parameter]
        public System.Action<bool> dialogClosed { get; set; }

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
        /// <summary>
        /// Clearing canshowSub and re-rendering takes the subscription dialog out of the tree;
        /// wrapSub then keeps the last captured instance.
        /// </summary>
        private async void wrapClose(bool args)
        {
        

            canshowSub = false;
            StateHasChanged();


        }

        /// <summary>
        /// Reopens the subscription dialog through wrapSub, so it works only while canshowSub is
        /// true and the dialog has been rendered and captured.
        /// </summary>
        public async void diagClosedConfirmss(bool args)
        {
            wrapSub.openDialog("Your Subscription", true, false);
        }

        /// <summary>
        /// Called when the delete confirmation closes. Only Ok (args true) asks the server to
        /// delete all of the company's data; Cancel sends nothing.
        /// </summary>
        public async void diagClosedConfirmDel(bool args)
        {
            if (args == true)
            {
                // setToken is awaited before the request, the same as before every other call in
                // this class.
                await httpService.setToken();



                // GetFromJsonAsync throws HttpRequestException on a non-success status, and the
                // reply body is parsed as a JSON bool with Preserve reference handling.
                var res = await _httpClient.GetFromJsonAsync<bool>("/DeleteAllUserData", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
            }

            // Re-renders whether the user chose Ok or Cancel.
            StateHasChanged();
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Runs when the logo dialog closes. It reloads PageData from /GetAllCompany under the
        /// spinner, so the form shows what the server now holds; unsaved edits made after the
        /// pre-dialog save are replaced.
        /// </summary>
        public async void diagChangeClosedAlert(bool args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await setDataSources();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            StateHasChanged();
        }

        /// <summary>
        /// Builds the geocoding query from Address1, City and ZipCode only; Address2, Address3 and
        /// State are left out. It returns null for a null company, or when there is no zip and
        /// Address1 and City are not both set. For example, Address1 "1 High St", City "Leeds" and
        /// no zip build "1 High St, Leeds, ", which is trimmed to "1 High St, Leeds". Nothing
        /// inside is awaited, so the task is already complete when it returns.
        /// </summary>
        private async Task<string> PrepareOfficeAddressQuery(Companies cust)
        {
            if (cust == null)
                return null;

            if (!String.IsNullOrEmpty(cust.ZipCode) || (!String.IsNullOrEmpty(cust.Address1) && !String.IsNullOrEmpty(cust.City)))
            {
                string query = "";

                query += !String.IsNullOrEmpty(cust.Address1) ? $"{cust.Address1}, " : "";
                query += !String.IsNullOrEmpty(cust.City) ? $"{cust.City}, " : "";
                query += !String.IsNullOrEmpty(cust.ZipCode) ? $"{cust.ZipCode}, " : "";
                // The condition above guarantees that at least one part was added, so the string
                // ends in ", " and the last two characters are cut. A zip of "90210" alone gives
                // "90210, " and then "90210".
                if (query.Length > 2)
                    query = query.Remove(query.Length - 2);
                return query;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the geocode refresh and then the save, each with a fresh token. Pass false for
        /// showToast when saving quietly, as the logo flow does before it opens its dialog, or when
        /// the caller shows its own toast for the result, as the submit does.
        /// </summary>
        public async Task<bool> saveData(bool? showToast = true)
        {
            // CHANGE THIS TO YOUR FREE BING KEY
            var bingKey = "YOUR_BING_MAPS_KEY";

            // The query may be null when the address is too sparse; it is still sent.
            var comapnyQ = await PrepareOfficeAddressQuery(PageData);

            await httpService.setToken();

            // Preserve makes the serializer write and read $id and $ref metadata, so requests and
            // replies must be handled with the same setting. MaxDepth 128 doubles the default
            // limit of 64 for deeply nested objects.
            var _options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            // PostAsJsonAsync does not throw on an error status, so the body is read as longLatRet
            // whatever the status. A body that is not valid JSON makes ReadFromJsonAsync throw.
            var res = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsAuthCore.refreshGeoData>("/RefreshCompanyGeocode", new mibetix.shared.ModelsAuthCore.refreshGeoData() { obj = PageData, query = comapnyQ, ServiceKey = bingKey }, _options);

            var longlat = await res.Content.ReadFromJsonAsync<mibetix.shared.ModelsEx.longLatRet>(_options);

            // Coordinates are copied only when both longitude and latitude are present; otherwise
            // PageData keeps its previous values. This must happen before /SaveCompany, because
            // the save sends PageData with whatever coordinates it holds at that moment.
            if (longlat != null)
            {
                if (longlat.longitude != null)
                {
                    if (longlat.latitude != null)
                    {
                        PageData.Longitude = longlat.longitude.Value;
                        PageData.Latitude = longlat.latitude.Value;
                    }

                }
            }

            await httpService.setToken();

            // Posts the whole PageData, including the coordinates updated just above.
            var resNew = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/SaveCompany", PageData, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                MaxDepth = 128

            });

            // The server answers with a bare bool; any exception here goes to the caller.
            var ret = await resNew.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // The error toast shows only when the caller asked for toasts and the server returned
            // false. The server's answer is returned, so a caller can tell a refused save.
            if (showToast == true && ret == false)
            {
                await ToastObjE.ShowAsync();
            }



            return ret;

        }

        /// <summary>
        /// Asks the host to close, through dialogClosed; nothing is saved.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }

        /// <summary>
        /// EditForm calls this only after validation passes. Because it is async void, EditForm
        /// does not wait for it, and the spinner is the only sign that work is still running.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                // countryID comes from /GetCompanyCountry on first render, not from the country
                // dropdown, so picking another country changes this branch only after a reload. ID
                // 3 is the USA entry in rowCountryData.
                if (countryID == 3)
                {
                    // The address is joined with commas and an empty slot between Address2 and
                    // City. Null parts become empty, because string concatenation treats null as
                    // "": Address1 "1 Main St", no Address2, City "Austin", State "TX", zip
                    // "78701" gives "1 Main St,,,Austin,TX,78701".
                    var tx = await zipService.getZipTax(PageData.Address1 + "," + PageData.Address2 + ",," + PageData.City + "," + PageData.State + "," + PageData.ZipCode);
                    // Packs three values from the tax reply into one string separated by '|', in
                    // the order sales, service, origin-destination.
                    PageData.itemUnspecified = tx.taxSales + "|" + tx.txbService + "|" + tx.originDestination;

                    // The whole tax reply is serialized to JSON, compressed with ZipString and
                    // kept in JobSheetEmailHTML, so it is saved with the company by the next step.
                    PageData.JobSheetEmailHTML = mibetix.shared.Helpers.ZippingService.ZipString(System.Text.Json.JsonSerializer.Serialize(tx));
                }
                // Passing false stops saveData from showing its own error toast, so only one toast
                // appears and this method chooses which.
                var saveExisting = await saveData(false);
                if (saveExisting)
                {
                    if (ToastObj != null)
                    {
                        await ToastObj.ShowAsync();
                    }
                }
                else if (ToastObj != null)
                {
                    await ToastObjE.ShowAsync();

                }
            }
            catch (Exception ex)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                if (ToastObj != null)
                {
                    await ToastObjE.ShowAsync();
                }
            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only records that Enter was pressed; the form submit itself is not stopped here.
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

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }


        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Supplied by an ancestor as a cascading value named renameFields; matching is by that
        /// name, not by type alone.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }


        [Parameter]
        public mibetix.shared.ModelsAuthCore.Companies selContact { get; set; }


        // Controls
        [CascadingParameter(Name = "configItems")]
        private mibetix.shared.ModelsEx.controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Cascaded under the name "_isEditing" and copied into the private _isEditing in
        /// OnParametersSetAsync. When true, the tab-visibility checkbox is shown and the Save and
        /// Close buttons are hidden.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }


        private bool _isEditing { get; set; }

        [Inject]
        public IConfiguration configuration { get; set; }
        /// <summary>
        /// Set from /GetIsEnterprise on first render.
        /// </summary>
        private bool _isEnterprise { get; set; }

        [Inject]
        public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";


        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        private string target { get; set; } = "#containerSpin";

        /// <summary>
        /// Filled by loadActionList and shown by the admin Actions dropdown; MoreClick acts on the
        /// selected item by matching its Text exactly.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public ScreenSizeJSInterop JSscreen { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Adds "Delete All Data" unless the trial has run out while SubscriptionStatus is 0.
        /// TimeSpan.Days truncates toward zero, so a trial ending two days ago gives -2 and 23
        /// hours left gives 0, and both count as under 1. With status 0 the item is then left out;
        /// any other status adds it. It needs company to be loaded first and is called once, on
        /// first render, so the item is not duplicated.
        /// </summary>
        private async Task loadActionList()
        {
            if (!((company.TrialEndDate - System.DateTime.Now).Days < 1 && company.SubscriptionStatus == 0))
            {
                ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });

            }
            StateHasChanged();

        }

        /// <summary>
        /// Saves quietly first, so the logo dialog works on a saved record. It then sets renderlogo
        /// and re-renders, so CompanyChangeLogo is created and captured. On platforms other than
        /// Android and iOS it waits one second before calling openDialog on the captured reference.
        /// </summary>
        public async void changeL(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            renderlogo = true;
            await saveData(false);
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            _CompanyChangeLogo.openDialog();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Matches on the item's display text, so renaming an item in ActionItems breaks its branch
        /// here.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Delete All Data")
            {
                // This only opens the confirmation. The deletion itself runs in
                // diagClosedConfirmDel when that dialog closes with Ok.
                delConfirm.openDialog("DELETE ALL SYSTEM DATA", "This operation is not reversible, are you sure this is what you want to do?");
            }

            // Same steps as changeL, but without the spinner: quiet save, render the logo
            // component, a delay on non-mobile platforms, then open it.
            if (args.Item.Text == "Change Logo")
            {
                renderlogo = true;
                await saveData(false);
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                _CompanyChangeLogo.openDialog();
            }
        }

        /// <summary>
        /// On Android or iOS, or when a new tab is asked for, the link is opened through
        /// ScreenSizeJSInterop with "_self" as the target in both cases. Otherwise
        /// NavigationManager navigates in the app, with forceLoad and replace both false.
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
                NavigationManager.NavigateTo(url, false, false);
            }
        }


        public async void tabSelected()
        {
        }

        SfDropDownList<long, CountryListItem> countryPicker;
        /// <summary>
        /// Set once on first render from /GetCompanyCountry. It picks the default dialling code and
        /// decides whether HandleValidSubmit fetches tax data.
        /// </summary>
        public long countryID = 0;
        /// <summary>
        /// A separate copy of the company record, not PageData. It drives loadActionList and the
        /// logo button's icon, and is not refreshed after a save.
        /// </summary>
        public Companies company;
        /// <summary>
        /// Country IDs here are not in list order: 3 is USA and 4 is United Kingdom. The
        /// dialling-code defaults in OnAfterRenderAsync and the tax branch in HandleValidSubmit
        /// rely on these IDs.
        /// </summary>
        List<CountryListItem> rowCountryData = new List<CountryListItem>() {
                        new CountryListItem() { ID = 1, Text = "Australia" },
                        new CountryListItem() { ID = 2, Text = "Canada" },
                        new CountryListItem() { ID = 4, Text = "United Kingdom" },
                        new CountryListItem() { ID = 3, Text = "USA"}

        };

        /// <summary>
        /// Replaces PageData.CompanyCountry with a new Countries object that holds only the chosen
        /// ID and a currency character, so any other values on the previous object are dropped. A
        /// value that matches none of the four branches, such as the one sent when the clear button
        /// is used, leaves CountryCurrencyCharacter at its default.
        /// </summary>
        public async void countryValChange(ChangeEventArgs<long, CountryListItem> args)
        {

            Countries cnx = new Countries();
            if (args.Value == (long)CountriesEnum.UK)
            {
                cnx.CountryCurrencyCharacter = "£";
            }

            if (args.Value == (long)CountriesEnum.Australia)
            {
                cnx.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                cnx.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                cnx.CountryCurrencyCharacter = "$";

            }

            cnx.CountryID = args.Value;
            PageData.CompanyCountry = cnx;
        }

        public async void tabSelectedReload()
        {
        }


        public CompanyDetailsPage() { }

        /// <summary>
        /// Clears CustomersSuppliers, then loads the three lookup lists one after another before
        /// replacing PageData. The argument is not read.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {
            CustomersSuppliers.Clear();

            await setDropdownSources();
            await setDataSources();

            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }



        /// <summary>
        /// Replaces PageData with the server copy, which also gives the EditForm a new Model.
        /// CompanyName or ContactFirstname equal to "tba" is shown as an empty field instead, and
        /// saving then sends the empty value.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();

            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            if (PageData.CompanyName == "tba")
            {
                PageData.CompanyName = "";
            }
            if (PageData.ContactFirstname == "tba")
            {
                PageData.ContactFirstname = "";
            }
         
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// The three lists load in turn, each with its own token call; an exception in one stops
        /// the ones after it.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            await setJobTitles();
            await setRegions();
            await setDepartments();
            return true;
        }
        /// <summary>
        /// selContact and PageData end up pointing at the same new empty Companies, so edits
        /// through either one show in the other.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;
        }
        /// <summary>
        /// Flips isVisEx rather than copying args.Checked, then reports the checked state to the
        /// parent together with a fixed identifier string. expanderChanged is called without a null
        /// check, so the parent must supply it.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }
        /// <summary>
        /// While true, only the skeleton renders, so the form never reads PageData before the
        /// first-render loading has finished.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Only the first render loads data, in this order: company and the action list, the
        /// enterprise flag, the country, then the page data through setDataForPage. Each request
        /// awaits its own setToken call. Any exception ends the sequence early and leaves notloaded
        /// true, so the skeleton stays.
        /// </summary>
        override protected async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                await httpService.setToken();


                // Fetched separately from PageData, so company and PageData are two distinct
                // objects from the same endpoint.
                company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                });

                await loadActionList();


                await httpService.setToken();

                var res = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128


                });
                _isEnterprise = res;


                await httpService.setToken();

                var res2 = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128


                });
                // Reading CountryID needs a non-null reply; JSON null here throws.
                countryID = res2.CountryID;

                // Runs after countryID is known and replaces PageData, so the dialling-code
                // defaults below apply to the server copy.
                await setDataForPage(selContact);

                // The default applies only when the stored code is exactly "", not null. For
                // example, countryID 4 gives "+44", and 2 or 3 give "+1". The change is held in
                // PageData and is sent only when the user saves.
                if (PageData.SafeLocalDiallingCode == "")
                {


                    if (countryID == 4)
                    {
                        PageData.SafeLocalDiallingCode = "+44";
                    }
                    if (countryID == 1)
                    {
                        PageData.SafeLocalDiallingCode = "+61";
                    }
                    if (countryID == 2)
                    {
                        PageData.SafeLocalDiallingCode = "+1";
                    }
                    if (countryID == 3)
                    {
                        PageData.SafeLocalDiallingCode = "+1";
                    }
                }

                // Waits 1.5 seconds before the form replaces the skeleton.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {
        }


        /// <summary>
        /// The string argument is ignored; the dialog gets the list as currently loaded.
        /// </summary>
        public void editJobtitle(string args)
        {
            jobTitlesDialog.openDialog(1, _jobTitles);
            StateHasChanged();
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

        /// <summary>
        /// Wraps the reply in a new ObservableCollection, which replaces the reference instead of
        /// changing the old collection. A null reply makes that constructor throw
        /// ArgumentNullException, and _jobTitles keeps its old value.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();

            var res = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.Job_Titles>>("/GetJobTitles", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });

            _jobTitles = new ObservableCollection<mibetix.shared.ModelsCore.Job_Titles>(res);

        }

        /// <summary>
        /// Reloads from the server, then pushes the new collection into the dropdown, because the
        /// dropdown still holds the replaced reference.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);

        }

        public async Task setRegions()
        {
            await httpService.setToken();

            var res = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.Regions>>("/GetRegions", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });

            _regions = new ObservableCollection<mibetix.shared.ModelsCore.Regions>(res);

        }
        /// <summary>
        /// Same reload-then-rebind pattern as jobtitlesDialogClosed, for regions.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }

        public async Task setDepartments()
        {
            await httpService.setToken();

            var res = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.Departments>>("/GetDepartments", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });

            _departments = new ObservableCollection<mibetix.shared.ModelsCore.Departments>(res);

        }
        /// <summary>
        /// Same reload-then-rebind pattern, for departments.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }



        [Inject]
        private mibetix.shared.Services.ZipTaxService zipService { get; set; }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Empties every list the page owns, including ActionItems and rowCountryData, so the
        /// instance is not meant to render again afterwards. The collections are set when the
        /// instance is created and the loaders only ever assign non-null ones, so the Clear calls
        /// do not meet null.
        /// </summary>
        public void Dispose()
        {
            ActionItems.Clear();
            rowCountryData.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Runs Dispose synchronously and returns a completed ValueTask.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            Dispose();
            return ValueTask.CompletedTask;
        }



        public ObservableCollection<mibetix.shared.ModelsCore.Job_Titles> _jobTitles { get; set; } = new ObservableCollection<mibetix.shared.ModelsCore.Job_Titles> { };
        public ObservableCollection<mibetix.shared.ModelsCore.Regions> _regions { get; set; } = new ObservableCollection<mibetix.shared.ModelsCore.Regions> { };

        public ObservableCollection<mibetix.shared.ModelsCore.Departments> _departments { get; set; } = new ObservableCollection<mibetix.shared.ModelsCore.Departments> { };


        /// <summary>
        /// Starts as an empty Companies so the first render has a model. setDataSources and
        /// clearDataSource replace it, and the EditForm binds to whichever instance is current.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string> { };
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string> { };

        public bool Checked { get; set; } = true;

        public string defVal = "";

        public string nameOfString = "";
        /// <summary>
        /// Cleared by setDataForPage and by Dispose.
        /// </summary>
        public List<mibetix.shared.ModelsEx.MiniCustomer> CustomersSuppliers { get; set; } = new List<mibetix.shared.ModelsEx.MiniCustomer>();
        public List<mibetix.shared.ModelsEx.MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<mibetix.shared.ModelsEx.MiniHierarchyDefinitions>();


        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders.
        /// Toasts, dialogs and the spinner are always emitted, so their references get captured.
        /// The logo and subscription dialogs appear only under their flags, and the form only once
        /// notloaded is false.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each toast is wrapped in a region by BuildToast, so its inner sequence numbers can
            // start at 0 without clashing with the outer 0 and 1.
            BuildToast(builder, 0, "ToastTop", ToastContent, toast => ToastObj = toast);
            BuildToast(builder, 1, "ToastTopE", ToastContentE, toast => ToastObjE = toast);

            builder.OpenComponent<AlertDialog>(2);
            builder.AddAttribute(3, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(4, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog>(5);
            builder.AddAttribute(6, "dialogClosed", new Action<bool>(diagClosedConfirmDel));
            builder.AddComponentReferenceCapture(7, value => delConfirm = (mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog)value);
            builder.CloseComponent();

            // Nothing in this class sets canshowSub to true, so whatever shows the subscription
            // dialog must set it from outside.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(8);
                builder.AddAttribute(9, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(10, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            if (renderlogo)
            {
                builder.OpenComponent<CompanyChangeLogo>(11);
                builder.AddAttribute(12, "dialogClosed", new Action<bool>(diagChangeClosedAlert));
                builder.AddComponentReferenceCapture(13, value => _CompanyChangeLogo = (CompanyChangeLogo)value);
                builder.CloseComponent();
            }

            // Holder element with the id that the target field names.
            builder.AddMarkupContent(14, "<div id=\"containerSpin\"></div>");

            // An overlay spinner with a custom CubeLoader template; ShowAsync and HideAsync on the
            // captured SfSpinner toggle it around long operations.
            builder.OpenComponent<SfSpinner>(15);
            builder.AddAttribute(16, "Size", "80");
            builder.AddAttribute(17, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
                spinnerBuilder.AddAttribute(1, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(20);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "id", "targetCompanyDetailsPage");

                // The tab-visibility checkbox appears only in layout-editing mode and shows
                // isVisEx.
                if (_isEditing)
                {
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "row mt-3 ml-2");
                    builder.OpenElement(25, "div");
                    builder.AddAttribute(26, "class", "col-md");
                    builder.OpenComponent<SfCheckBox<bool>>(27);
                    builder.AddAttribute(28, "Label", "Tab Visibility");
                    builder.AddAttribute(29, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                    builder.AddAttribute(30, "Checked", isVisEx);
                    builder.AddAttribute(31, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool>>(this, exvisCheckChanged));
                    builder.AddComponentReferenceCapture(32, value => expanderCheckbox = (SfCheckBox<bool>)value);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Actions and Change Logo are shown only when permMethods.isAdmin() is true, and
                // this block reads company, which the first render has loaded by the time
                // notloaded is false.
                if (permMethods.isAdmin())
                {
                    builder.OpenElement(33, "div");
                    builder.AddAttribute(34, "class", "row mt-3 ml-1");

                    builder.OpenComponent<SfDropDownButton>(35);
                    builder.AddAttribute(36, "Content", "Actions");
                    builder.AddAttribute(37, "Items", ActionItems);
                    builder.AddAttribute(38, "ChildContent", (RenderFragment)(menuBuilder =>
                    {
                        menuBuilder.OpenComponent<DropDownButtonEvents>(0);
                        menuBuilder.AddAttribute(1, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                        menuBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();

                    // Both buttons call changeL; status 0 only adds the crown icon. The distinct
                    // sequence numbers make the diff treat them as different buttons when the
                    // status changes.
                    if (company.SubscriptionStatus == 0)
                    {
                        builder.OpenComponent<SfButton>(39);
                        builder.AddAttribute(40, "Content", "Change Logo");
                        builder.AddAttribute(41, "IconCss", "fa fa-crown");
                        builder.AddAttribute(42, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Right);
                        builder.AddAttribute(43, "CssClass", "e-success ml-2");
                        builder.AddAttribute(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, changeL));
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.OpenComponent<SfButton>(45);
                        builder.AddAttribute(46, "Content", "Change Logo");
                        builder.AddAttribute(47, "CssClass", "e-success ml-2");
                        builder.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, changeL));
                        builder.CloseComponent();
                    }

                    builder.CloseElement();
                }

                // When PageData is replaced, EditForm receives a new Model and builds a new
                // EditContext, so validation state from the old object is discarded.
                builder.OpenComponent<EditForm>(49);
                builder.AddAttribute(50, "Model", PageData);
                builder.AddAttribute(51, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(52, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddAttribute(53, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The EditContext passed to the child content is ignored; BuildFormContent reads
                // PageData directly.
                builder.AddAttribute(54, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
                builder.AddComponentReferenceCapture(55, value => mainForm = (EditForm)value);
                builder.CloseComponent();

                builder.CloseElement();
            }

            // The page's CSS is emitted inline, including the green and orange-red toast classes
            // used by BuildToast.
            builder.AddMarkupContent(56, @"<style>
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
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

    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    td {
        padding: 4px;
    }
</style>");
        }

        /// <summary>
        /// Builds one SfToast that closes after 1500 ms, fades in and out and sits at the right.
        /// The capture callback hands the instance back to the caller, which lets the success and
        /// error toasts share this code.
        /// </summary>
        private void BuildToast(RenderTreeBuilder builder, int sequence, string cssClass, string content, Action<SfToast> capture)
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
                toastBuilder.OpenComponent<ToastAnimationSettings>(0);
                toastBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(0);
                    animationBuilder.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(2);
                    animationBuilder.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(2);
                toastBuilder.AddAttribute(3, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(9, value => capture((SfToast)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Puts one text box into a "col-md pl-0" column; the region keeps inner sequence numbers
        /// local to each call.
        /// </summary>
        private void BuildTextBoxColumn(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setter, Expression<Func<string>> expression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            BuildTextBox(builder, 2, placeholder, value, setter, expression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// ValueExpression links the box to the bound property, so EditForm validation can match
        /// messages to it; ValueChanged writes edits back through setter.
        /// </summary>
        private void BuildTextBox(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setter, Expression<Func<string>> expression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(0);
            builder.AddAttribute(1, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(2, "Placeholder", placeholder);
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.AddAttribute(5, "ValueExpression", expression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lays the fields out two per row, in pairs. Each BuildTextBoxColumn call gets its own
        /// outer sequence number, so the shared helper stays stable in the diff.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-3");
            BuildTextBoxColumn(builder, 4, "Company Name", PageData.CompanyName, value => PageData.CompanyName = value, () => PageData.CompanyName);
            BuildTextBoxColumn(builder, 5, "Work Phone", PageData.WorkPhone, value => PageData.WorkPhone = value, () => PageData.WorkPhone);
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row mt-3");
            BuildTextBoxColumn(builder, 8, "Primary Contact", PageData.ContactFirstname, value => PageData.ContactFirstname = value, () => PageData.ContactFirstname);
            BuildTextBoxColumn(builder, 9, "Fax", PageData.Fax, value => PageData.Fax = value, () => PageData.Fax);
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row mt-3");
            BuildTextBoxColumn(builder, 12, "Tax No", PageData.VATNo, value => PageData.VATNo = value, () => PageData.VATNo);
            BuildTextBoxColumn(builder, 13, "Website", PageData.Website, value => PageData.Website = value, () => PageData.Website);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row mt-3");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-md pl-0");
            // The picker renders only when CompanyCountry is set. Its ValueChanged writes the new
            // ID into the current object, then the ValueChange event runs countryValChange, which
            // swaps in a fresh Countries.
            if (PageData.CompanyCountry != null)
            {
                builder.OpenComponent<SfDropDownList<long, CountryListItem>>(18);
                builder.AddAttribute(19, "EnableVirtualization", false);
                builder.AddAttribute(20, "CssClass", "e-multi-column");
                builder.AddAttribute(21, "ShowClearButton", true);
                builder.AddAttribute(22, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(23, "Placeholder", "Country");
                builder.AddAttribute(24, "AllowFiltering", false);
                builder.AddAttribute(25, "DataSource", rowCountryData);
                builder.AddAttribute(26, "Value", PageData.CompanyCountry.CountryID);
                builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<long>(this, (value => PageData.CompanyCountry.CountryID = value)));
                builder.AddAttribute(28, "ValueExpression", (Expression<Func<long>>)(() => PageData.CompanyCountry.CountryID));
                builder.AddAttribute(29, "ChildContent", (RenderFragment)(countryBuilder =>
                {
                    countryBuilder.OpenComponent<DropDownListFieldSettings>(0);
                    countryBuilder.AddAttribute(1, "Text", "Text");
                    countryBuilder.AddAttribute(2, "Value", "ID");
                    countryBuilder.CloseComponent();
                    countryBuilder.OpenComponent<DropDownListEvents<long, CountryListItem>>(3);
                    countryBuilder.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<long, CountryListItem>>(this, countryValChange));
                    countryBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(30, value => countryPicker = (SfDropDownList<long, CountryListItem>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row mt-3");
            BuildTextBoxColumn(builder, 33, "Address1", PageData.Address1, value => PageData.Address1 = value, () => PageData.Address1);
            BuildTextBoxColumn(builder, 34, "City", PageData.City, value => PageData.City = value, () => PageData.City);
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "row mt-3");
            BuildTextBoxColumn(builder, 37, "Address2", PageData.Address2, value => PageData.Address2 = value, () => PageData.Address2);
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "col-md pl-0");
            // A State dropdown appears only for country ID 3 when the current State is already one
            // of UStates.Names(); an empty or unlisted state gets a free-text box instead. Once a
            // valid state is chosen, the field switches to the dropdown on the next render.
            if (PageData.CompanyCountry != null && PageData.CompanyCountry.CountryID == 3 && mibetix.shared.ModelsEx.Bing.UStates.Names().Any(x => x == PageData.State))
            {
                builder.OpenComponent<SfDropDownList<string, string>>(40);
                builder.AddAttribute(41, "EnableVirtualization", false);
                builder.AddAttribute(42, "Width", "calc(100%)");
                builder.AddAttribute(43, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(44, "Placeholder", "State");
                builder.AddAttribute(45, "DataSource", mibetix.shared.ModelsEx.Bing.UStates.Names());
                builder.AddAttribute(46, "Value", PageData.State);
                builder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, (value => PageData.State = value)));
                builder.AddAttribute(48, "ValueExpression", (Expression<Func<string>>)(() => PageData.State));
                builder.AddAttribute(49, "ChildContent", (RenderFragment)(stateBuilder =>
                {
                    stateBuilder.OpenComponent<DropDownListEvents<string, string>>(0);
                    stateBuilder.CloseComponent();
                    stateBuilder.OpenComponent<DropDownListFieldSettings>(1);
                    stateBuilder.AddAttribute(2, "Value", "Name");
                    stateBuilder.AddAttribute(3, "Text", "Name");
                    stateBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                BuildTextBox(builder, 50, "State", PageData.State, value => PageData.State = value, () => PageData.State);
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "row mt-3");
            BuildTextBoxColumn(builder, 53, "Address3", PageData.Address3, value => PageData.Address3 = value, () => PageData.Address3);
            BuildTextBoxColumn(builder, 54, "ZipCode", PageData.ZipCode, value => PageData.ZipCode = value, () => PageData.ZipCode);
            builder.CloseElement();

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "row mt-3");
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "col-md pl-0");
            // A second Work Phone box, bound to the same property as the one in the first row but
            // without ValueExpression, so edits in either box change the same value.
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(59);
            builder.AddAttribute(60, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(61, "Placeholder", "Work Phone");
            builder.AddAttribute(62, "Value", PageData.WorkPhone);
            builder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<string>(this, (value => PageData.WorkPhone = value)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Save and Close appear only outside layout-editing mode. Save is a plain submit
            // button, so it triggers EditForm validation and then HandleValidSubmit or
            // HandleInValidSubmit.
            if (!_isEditing)
            {
                builder.AddMarkupContent(64, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                builder.OpenComponent<SfButton>(65);
                builder.AddAttribute(66, "CssClass", "e-warning e-outline mr-2 mt-3");
                builder.AddAttribute(67, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                builder.AddAttribute(68, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, "Close")));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Row type for the country dropdown; DropDownListFieldSettings maps Text to the label and
        /// ID to the bound value.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
    }
}
