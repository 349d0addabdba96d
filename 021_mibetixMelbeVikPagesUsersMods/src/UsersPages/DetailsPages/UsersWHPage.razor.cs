/*
 * Shows and edits the warehouses a user profile is mapped to, as a hand-built Blazor render tree
 * with a drop-down of unmapped warehouses, an Add button and a grid of current mappings. On the
 * first render, OnAfterRenderAsync restores the saved search text and date range from browser
 * local storage. It then loads the profile into PageData, loads that profile's mappings into
 * GridData, and loads all warehouses into WHDefs minus those already mapped. Add, single delete,
 * bulk delete and whole-list update each send PageData with their payload to the server, then
 * reload the mappings and, except after an update, the drop-down list. The order matters: setDocs
 * reads PageData.ProfileID, and setSkillsets filters against GridData, so each must be loaded
 * before the next.
 */
#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    using Blazored.LocalStorage;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Configuration;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.SplitButtons;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading;
    using System.Threading.Tasks;
    using Tewr.Blazor.FileReader;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using mibetix.MelbeVik;
    using RenameField = mibetix.shared.ModelsCore.RenameField;

    /// <summary>
    /// The route makes the page reachable directly. The cascading values and parameters below are
    /// filled only when a host component supplies them; otherwise they keep their defaults.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/Work/UsersPages/UsersWHPage")]
    public class UsersWHPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every request method here awaits setToken on this service before its first _httpClient
        /// call, and keeps that order.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// All requests use relative paths such as "/GetWarehousess", so this client needs a
        /// BaseAddress to resolve them.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Read once, on the first render, as the starting value of isVisEx. Later changes to it
        /// are not copied.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing on every parameter set; _isEditing decides whether the visibility
        /// checkbox is drawn.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Created on the first render and disposed by each of the three dispose methods. It stays
        /// null if the component is torn down before rendering, hence the null checks there.
        /// </summary>
        private DotNetObjectReference<UsersWHPage> ObjectReference;

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree. dClosed shows it when the server
        /// returns false, with ToastContentE as its text.
        /// </summary>
        public SfToast ToastObjE;

        /// <summary>
        /// Captured only once the grid is rendered, which needs GridData to be non-null. setDocs
        /// checks it for null, but searchEntity, MoreClick and additionalDetailsCreated dereference
        /// it directly, so they need the grid to exist first.
        /// </summary>
        private SfGrid<Users_Warehouses_Mapping> jobsAssetsDataGrid;

        private SfCheckBox<bool?> expanderCheckbox;

        public ValidationMessage<Customers_Contacts> valMessage;

        private SfTextBox searchBox;

        private bool selDD;

        private bool isPressing;

        /// <summary>
        /// Called by exvisCheckChanged with the new checked value and PanelGUID. The host must
        /// supply it before the checkbox is used, because invoking a null delegate throws.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// Passed back through expanderChanged so the host can tell which panel's visibility
        /// changed.
        /// </summary>
        [Parameter]
        public string PanelGUID { get; set; }

        /// <summary>
        /// Null until setDocs first completes, which makes the render show the loader instead of
        /// the grid. Each load replaces it with a new collection rather than changing the old one,
        /// and setSkillsets iterates it to filter the drop-down.
        /// </summary>
        public ObservableCollection<Users_Warehouses_Mapping> GridData { get; set; }

        private bool _isEditing { get; set; } = false;

        [Inject]
        private IFileReaderService fileReaderService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; } = false;

        /// <summary>
        /// The loaded user profile. Its ProfileID keys the mapping query, and the whole object
        /// travels in every add, delete and update payload.
        /// </summary>
        public ProfileData PageData { get; set; }

        /// <summary>
        /// Drives the checkbox's Checked value. exvisCheckChanged flips it rather than reading the
        /// event value.
        /// </summary>
        public bool isVisEx { get; set; }

        public string searchName { get; set; }

        AlertDialog AlertDialogs;
        bool DlgVisible = false;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        #region animations
        /// <summary>
        /// Returns an empty attribute dictionary when the EditJobs permission is true, and {
        /// "disabled": true } only when it is false. Spreading the result onto an element therefore
        /// adds nothing for permitted users.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var htmlAttributes = new Dictionary<string, object>();

            if (permMethods.Permission.EditJobs == false)
            {
                htmlAttributes.Add("disabled", true);
            }

            return htmlAttributes;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            // No incoming value.
            StateHasChanged();
        }

        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named property, then raises field-changed
        /// followed by validation-state-changed on the given EditContext. This reruns field-level
        /// validation and then refreshes message components. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        #endregion

        #region dialogEvents

        bool isdisab = false;
        /// <summary>
        /// Callback for the AlertDialog's dialogClosed. It ignores the flag and only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        #endregion dialogEvents

        #region eventActions

        /// <summary>
        /// Reloads the mapping list and then asks the grid to redraw. This needs the grid reference
        /// to be captured already.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            jobsAssetsDataGrid.Refresh();
        }

        /// <summary>
        /// WarehouseID chosen in the drop-down through its ValueChanged binding; null means nothing
        /// is chosen. It is not cleared after a successful add.
        /// </summary>
        public int? selSkill;

        /// <summary>
        /// Loads every warehouse into WHDefs, then removes each one whose WarehouseID appears in
        /// GridData, so the drop-down offers only unmapped warehouses. Example: warehouses 1, 2 and
        /// 3 with one mapping to 2 leave 1 and 3. GridData must be non-null here.
        /// </summary>
        public async Task setSkillsets()
        {
            await httpService.setToken();
            // A default-constructed CancellationToken can never be cancelled, so this request runs
            // to completion or failure regardless of the component's lifetime.
            CancellationToken cancellationToken = new CancellationToken();
            // Property names are matched case-sensitively, and Preserve makes the serializer read
            // and write $id/$ref metadata, so server payloads must use that same format. The same
            // option set is rebuilt in every request method below.
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            WHDefs = await _httpClient.GetFromJsonAsync<List<Warehouses>>("/GetWarehousess", options, cancellationToken);

            // Both loops iterate ToList copies, so removing from WHDefs inside the inner loop does
            // not break enumeration. Duplicate IDs in WHDefs are all removed.
            foreach (Users_Warehouses_Mapping cc in GridData.ToList())
            {
                foreach (Warehouses rem in WHDefs.ToList())
                {
                    if (cc.WarehouseID == rem.WarehouseID)
                    {
                        WHDefs.Remove(rem);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while selSkill is null. Otherwise it PUTs the profile and chosen warehouse
        /// ID to /UpdateAndAddWarehouses, reads the boolean reply, and reloads both lists.
        /// </summary>
        public async void addSkillset(MouseEventArgs args)
        {
            if (selSkill != null)
            {
                updateAndAddWarehousesData x = new updateAndAddWarehousesData();
                x.a = PageData;
                x.wh = selSkill;

                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();

                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateAndAddWarehouses", x, options, cancellationToken);
                var success = await response.Content.ReadFromJsonAsync<bool>(options);

                // Mappings are reloaded before the drop-down because setSkillsets filters against
                // GridData. In the reverse order, the newly added warehouse would still be
                // offered.
                await getTasks();
                await setSkillsets();

                StateHasChanged();
            }

        }

        private async void completeRems(List<Users_Warehouses_Mapping> args)
        {
        }

        /// <summary>
        /// Bound to each row's Delete button. It POSTs the profile and that row's mapping to
        /// /DeleteWarehouse, then reloads the mappings and the drop-down, so the removed warehouse
        /// becomes selectable again.
        /// </summary>
        private async void deleteRem(Users_Warehouses_Mapping args)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            deleteWarehouseData x = new deleteWarehouseData();
            x.dc = PageData;
            x.whmap = args;
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/DeleteWarehouse", x, options, cancellationToken);
            var success = await response.Content.ReadFromJsonAsync<bool>(options);

            await getTasks();
            await setSkillsets();
            StateHasChanged();
        }

        /// <summary>
        /// Sends one delete request per selected mapping, awaiting each in turn, and reloads both
        /// lists and re-renders after every one. Three selected rows therefore cost three deletes
        /// and three reloads of each list; an empty list sends nothing.
        /// </summary>
        private async void deleteRems(List<Users_Warehouses_Mapping> args)
        {
            foreach (Users_Warehouses_Mapping rem in args)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                deleteWarehouseData x = new deleteWarehouseData();
                x.dc = PageData;
                x.whmap = rem;
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/DeleteWarehouse", x, options, cancellationToken);
                var success = await response.Content.ReadFromJsonAsync<bool>(options);

                await getTasks();
                await setSkillsets();
                StateHasChanged();
            }
        }

        #endregion eventActions

        #region actiongrid
        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {
        }

        public void OnActionBegin(ActionEventArgs<Users_Warehouses_Mapping> args)
        {
        }
        #endregion
        #region keypresses
        private bool avoidSaveOnEnter = false;

        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        #endregion

        #region loadinitialdata
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// The profile ID loaded on the first render. Loading happens only in that first-render
        /// branch, so a later change to this parameter does not reload the page by itself.
        /// </summary>
        [Parameter]
        public int selContact { get; set; }

        /// <summary>
        /// Nothing loads here; all loading happens in OnAfterRenderAsync. The first render
        /// therefore always shows the loader, because GridData is still null.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }
        #endregion Methods

        /// <summary>
        /// Items for the Actions drop-down. MoreClick dispatches on each item's Text, so the
        /// strings added here must match the ones compared there.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Appends rather than replaces, so it is called once, from the first-render branch.
        /// Calling it again would duplicate the entry.
        /// </summary>
        async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete" });
        }

        public bool Clicked = false;
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        public bool canshowselection = false;

        public async void CreateTask(MouseEventArgs args)
        {
            canshowselection = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
        }

        /// <summary>
        /// PUTs the profile together with the whole given mapping list to /UpdateUsersAndWarehouse.
        /// A false reply shows the error toast. Only the mapping grid is reloaded afterwards, not
        /// the drop-down.
        /// </summary>
        public async void dClosed(List<Users_Warehouses_Mapping> args)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            updateUserWarehData x = new updateUserWarehData();
            x.dc = PageData;
            x.whMap = args;

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateUsersAndWarehouse", x, options, cancellationToken);
            var success = await response.Content.ReadFromJsonAsync<bool>(options);

            if (!success)
            {
                await ToastObjE.ShowAsync();
            }
            await getTasks();
            StateHasChanged();
        }

        /// <summary>
        /// Chooses the action by the selected item's Text and passes the grid's currently selected
        /// rows. deleteRems is async void and is not awaited, so this method returns before the
        /// deletes finish.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Delete")
            {
                deleteRems(await jobsAssetsDataGrid.GetSelectedRecordsAsync());
            }
            if (args.Item.Text == "Complete")
            {
                List<Users_Warehouses_Mapping> a = await jobsAssetsDataGrid.GetSelectedRecordsAsync();
                completeRems(a);
            }
        }

        #region animation

        public async void tabSelected()
        {
        }

        #endregion

        #region dataretrieve

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Forwards to the host's fieldUpdatedCasc, always with true whatever arg is. The host must
        /// supply that delegate.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Flips isVisEx, then reports the checkbox value to the host only when it has one, so a
        /// null tri-state value is not reported. fieldUpdatedCasc is called in every case. Example:
        /// isVisEx false and the box checked gives isVisEx true and expanderChanged(true,
        /// PanelGUID).
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Calls setDataSources when no profile is loaded yet, or when PageData.Equals reports no
        /// match for the given id. It returns true in both cases.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }
            return true;
        }

        /// <summary>
        /// Runs on every parameter update, so a change in the cascaded editing flag shows or hides
        /// the visibility checkbox on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Restored from local storage on the first render, saved by searchEntity, and updated by
        /// searchChanged. It is normalised so it is never null when saved.
        /// </summary>
        private string searchText = "";

        /// <summary>
        /// Shows the grid spinner, saves the search text under "searchJobsAssText", and reloads.
        /// setDocs hides the spinner again, but getTasks calls setDocs only when both dates are
        /// set; otherwise the spinner stays visible.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await jobsAssetsDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync("searchJobsAssText", searchText);

            await getTasks();
        }

        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            string value = args.Value;
        }

        /// <summary>
        /// The date range only gates the load: setDocs runs only when both StartValue and EndValue
        /// are set, and its request carries just the profile ID. It returns true whether or not
        /// anything was loaded.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue != null && EndValue != null)
            {
                await setDocs();
            }

            return true;
        }
        /// <summary>
        /// Only records the text. A search runs only when searchEntity is called.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            string val = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// The defaults span from one year before component creation to one day after it. Values
        /// saved in local storage replace them on the first render.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// Hold the dates read from local storage. A missing key leaves them null, which keeps the
        /// defaults above.
        /// </summary>
        DateTime? searchTaskStartValue = new DateTime?();
        DateTime? searchTaskEndValue = new DateTime?();

        /// <summary>
        /// Copies the picker's range, then saves it and reloads only when both ends are set.
        /// Clearing either end leaves that value null, so later calls to getTasks load nothing
        /// until a full range is chosen again.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchJobsAssStartValue", StartValue);
                    await localStorage.SetItemAsync("searchJobsAssEndValue", EndValue);
                    await getTasks();
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// GETs /GetUserByID with the id in the query string, replaces PageData with the result,
        /// and re-renders. It returns true after the request completes.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            ProfileData docs = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid.ToString(), options, cancellationToken);
            PageData = docs;
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// GETs the mappings for PageData.ProfileID, so PageData must already be loaded. It wraps
        /// them in a new ObservableCollection, hides the grid spinner if the grid exists, and
        /// re-renders.
        /// </summary>
        public async Task<bool> setDocs()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            List<Users_Warehouses_Mapping> docs = await _httpClient.GetFromJsonAsync<List<Users_Warehouses_Mapping>>("/GetUserWarehousesUs?profileID=" + PageData.ProfileID.ToString(), options, cancellationToken);
            GridData = new ObservableCollection<Users_Warehouses_Mapping>(docs);

            if (jobsAssetsDataGrid != null)
            {
                await jobsAssetsDataGrid.HideSpinnerAsync();
            }
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Options for the warehouse drop-down. It starts empty, so the list is blank until
        /// setSkillsets replaces it.
        /// </summary>
        public List<Warehouses> WHDefs { get; set; } = new List<Warehouses>();
        public async Task<bool> setDropdownSources()
        {
            await setSkillsets();

            StateHasChanged();
            return true;
        }

        #endregion dataretrieve

        public bool Checked { get; set; } = true;

        public string defVal = "";

        public string nameOfString = "";

        /// <summary>
        /// All setup and loading runs only on the first render. The order is: restore the saved
        /// search and date range, load the profile, load the mappings, then load the drop-down.
        /// Each load step depends on the one before it.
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

                toolBarForSpare = new List<string>() { "Search" };
                // A missing key reads as null, and a stored literal "null" string is also treated
                // as null. Both end up as an empty string, which is then shown in searchName.
                var searchJobsAssText = await localStorage.GetItemAsync<string>("searchJobsAssText");
                searchText = searchJobsAssText;
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }

                searchName = searchText;

                // A stored date overrides a default only when that key exists.
                searchTaskStartValue = await localStorage.GetItemAsync<DateTime?>("searchJobsAssStartValue");
                if (searchTaskStartValue != null)
                {
                    StartValue = searchTaskStartValue;
                }
                searchTaskEndValue = await localStorage.GetItemAsync<DateTime?>("searchJobsAssEndValue");
                if (searchTaskEndValue != null)
                {
                    EndValue = searchTaskEndValue;
                }

                // The profile must load first because setDocs reads PageData.ProfileID. The
                // mappings must load before setDropdownSources because the drop-down is filtered
                // against GridData.
                await setDataForPage(selContact);
                await getTasks();
                await setDropdownSources();
            }
        }

        /// <summary>
        /// The render tree is built by hand. Each sequence number is a fixed constant per call
        /// site, which Blazor's diffing relies on, so new elements need new unique numbers rather
        /// than renumbering existing ones. The tree holds an alert dialog, the error toast, the
        /// visibility checkbox when editing, the Actions menu, and then either a loader or the
        /// drop-down, Add button and mapping grid.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SfToast>(3);
            builder.AddAttribute(4, "Title", "Info");
            builder.AddAttribute(5, "CssClass", "ToastTopE");
            builder.AddAttribute(6, "Timeout", 1500);
            builder.AddAttribute(7, "ShowCloseButton", true);
            builder.AddAttribute(8, "ShowProgressBar", true);
            builder.AddAttribute(9, "Icon", "e-meeting");
            // Uses ToastContentE, read at render time, so the toast always shows the error text.
            builder.AddAttribute(10, "Content", ToastContentE);
            builder.AddAttribute(11, "ChildContent", new RenderFragment(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(12);
                toastBuilder.AddAttribute(13, "ChildContent", new RenderFragment(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(14);
                    animationBuilder.AddAttribute(15, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(16);
                    animationBuilder.AddAttribute(17, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(18);
                toastBuilder.AddAttribute(19, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "id", "targetUsersWHPage");

            // The visibility checkbox exists only in editing mode, so expanderCheckbox stays unset
            // otherwise.
            if (_isEditing)
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "row mt-3 ml-2");
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(27);
                builder.AddAttribute(28, "Label", "Tab Visibility");
                builder.AddAttribute(29, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddAttribute(30, "Checked", isVisEx);
                builder.AddAttribute(31, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(32, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row mt-3 ml-1");
            builder.OpenElement(35, "div");
            builder.OpenComponent<SfDropDownButton>(36);
            builder.AddAttribute(37, "Content", "Actions");
            builder.AddAttribute(38, "Items", ActionItems);
            builder.AddAttribute(39, "ChildContent", new RenderFragment(menuBuilder =>
            {
                menuBuilder.OpenComponent<DropDownButtonEvents>(40);
                // Routes menu selections to MoreClick, which picks the action by item text.
                menuBuilder.AddAttribute(41, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreClick));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "container-fluid mt-3");
            // A null GridData shows the cube loader. The drop-down, the Add button and the grid,
            // with its reference capture, appear only after setDocs has run.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(44);
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(45, "<div class=\"row mt-3 ml-1\"><span style=\"color: white\">Warehouse locations that the user is allowed to view. All locations are allowed by default.</span></div>");

                // Gives the drop-down a two-way binding to selSkill: ValueChanged writes the
                // chosen ID back, and ValueExpression identifies the bound field.
                Expression<Func<int?>> selSkillExpression = () => selSkill;
                builder.OpenComponent<SfDropDownList<int?, Warehouses>>(46);
                builder.AddAttribute(47, "EnableVirtualization", false);
                builder.AddAttribute(48, "DataSource", WHDefs);
                builder.AddAttribute(49, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(50, "Placeholder", "Warehouses");
                builder.AddAttribute(51, "Value", selSkill);
                builder.AddAttribute(52, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => selSkill = value));
                builder.AddAttribute(53, "ValueExpression", selSkillExpression);
                builder.AddAttribute(54, "ChildContent", new RenderFragment(fieldsBuilder =>
                {
                    fieldsBuilder.OpenComponent<DropDownListFieldSettings>(55);
                    // Maps each item's WarehouseID to the value and WarehouseName to the display
                    // text, which is why the drop-down's value type is int?.
                    fieldsBuilder.AddAttribute(56, "Value", "WarehouseID");
                    fieldsBuilder.AddAttribute(57, "Text", "WarehouseName");
                    fieldsBuilder.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<SfButton>(58);
                builder.AddAttribute(59, "Content", "Add");
                builder.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, addSkillset));
                builder.CloseComponent();

                builder.OpenComponent<SfGrid<Users_Warehouses_Mapping>>(61);
                builder.AddAttribute(62, "ID", "GenericWHMapDG");
                builder.AddAttribute(63, "AllowTextWrap", false);
                builder.AddAttribute(64, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                builder.AddAttribute(65, "DataSource", GridData);
                builder.AddAttribute(66, "Height", "400px");
                builder.AddAttribute(67, "AllowResizing", true);
                builder.AddAttribute(68, "AllowGrouping", false);
                builder.AddAttribute(69, "AllowSorting", true);
                builder.AddAttribute(70, "ChildContent", new RenderFragment(gridBuilder =>
                {
                    gridBuilder.OpenComponent<GridEditSettings>(71);
                    gridBuilder.AddAttribute(72, "AllowAdding", false);
                    gridBuilder.AddAttribute(73, "AllowEditing", true);
                    gridBuilder.AddAttribute(74, "AllowDeleting", false);
                    gridBuilder.AddAttribute(75, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridEvents<Users_Warehouses_Mapping>>(76);
                    gridBuilder.AddAttribute(77, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Users_Warehouses_Mapping>>(this, OnActionBegin));
                    gridBuilder.AddAttribute(78, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, gridFailure));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridPageSettings>(79);
                    gridBuilder.AddAttribute(80, "PageSize", 10);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridFilterSettings>(81);
                    gridBuilder.AddAttribute(82, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridSelectionSettings>(83);
                    // Rows are selected only through the checkbox column, and several can be
                    // chosen. MoreClick's Delete action reads this selection through
                    // GetSelectedRecordsAsync.
                    gridBuilder.AddAttribute(84, "CheckboxOnly", true);
                    gridBuilder.AddAttribute(85, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                    gridBuilder.AddAttribute(86, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridColumns>(87);
                    gridBuilder.AddAttribute(88, "ChildContent", new RenderFragment(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridColumn>(89);
                        columnsBuilder.AddAttribute(90, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                        columnsBuilder.AddAttribute(91, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                        columnsBuilder.AddAttribute(92, "AutoFit", false);
                        columnsBuilder.AddAttribute(93, "AllowResizing", false);
                        columnsBuilder.AddAttribute(94, "MinWidth", "50");
                        columnsBuilder.AddAttribute(95, "Width", "50");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(96);
                        columnsBuilder.AddAttribute(97, "HeaderText", "Delete");
                        columnsBuilder.AddAttribute(98, "Width", "80");
                        columnsBuilder.AddAttribute(99, "AllowEditing", false);
                        columnsBuilder.AddAttribute(100, "MinWidth", "100");
                        columnsBuilder.AddAttribute(101, "Template", new RenderFragment<object>(context => templateBuilder =>
                        {
                            templateBuilder.OpenElement(102, "div");
                            templateBuilder.OpenComponent<SfButton>(103);
                            templateBuilder.AddAttribute(104, "CssClass", "e-link");
                            // Each row's button passes its own row, cast to a mapping, to
                            // deleteRem. It fires on mouse-up.
                            templateBuilder.AddAttribute(105, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteRem(context as Users_Warehouses_Mapping)));
                            templateBuilder.AddAttribute(106, "ChildContent", new RenderFragment(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(107, "Delete");
                            }));
                            templateBuilder.CloseComponent();
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(108);
                        // The hidden WarehouseMappingID column is marked as the primary key, so
                        // the grid identifies rows by that ID when editing and selecting.
                        columnsBuilder.AddAttribute(109, "Field", "WarehouseMappingID");
                        columnsBuilder.AddAttribute(110, "HeaderText", "WHID");
                        columnsBuilder.AddAttribute(111, "IsPrimaryKey", true);
                        columnsBuilder.AddAttribute(112, "Visible", false);
                        columnsBuilder.AddAttribute(113, "AllowEditing", false);
                        columnsBuilder.AddAttribute(114, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                        columnsBuilder.AddAttribute(115, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(116);
                        columnsBuilder.AddAttribute(117, "HeaderText", "Name");
                        columnsBuilder.AddAttribute(118, "Width", "150");
                        columnsBuilder.AddAttribute(119, "AllowEditing", false);
                        columnsBuilder.AddAttribute(120, "MinWidth", "300");
                        columnsBuilder.AddAttribute(121, "Template", new RenderFragment<object>(context => templateBuilder =>
                        {
                            templateBuilder.OpenElement(122, "div");
                            // Shows the nested Warehouse's name, or an empty cell when the mapping
                            // has no Warehouse object.
                            if ((context as Users_Warehouses_Mapping).Warehouse != null)
                            {
                                templateBuilder.AddContent(123, (context as Users_Warehouses_Mapping).Warehouse.WarehouseName);
                            }
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(124, value => jobsAssetsDataGrid = (SfGrid<Users_Warehouses_Mapping>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(125, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            // The ToastTopE rule gives the error toast its background colour. The rules for html,
            // body and #container also hide page overflow globally while this page is on screen.
            builder.AddMarkupContent(126, "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n            tempInvis {\n                visibility: hidden;\n            }\n\n            .DialogClass {\n                max-width: 450px;\n            }\n\n            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n            #container {\n                height: 365px;\n            }\n\n            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n            td {\n                padding: 4px;\n            }\n\n             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n</style>");
        }

        /// <summary>
        /// Disposes only the JS object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Empties the collection the grid is bound to and the menu items, then disposes the JS
        /// object reference, which is null if no render ever happened.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same cleanup as DisposeAsync for callers that use the synchronous interface.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region reopenable

        private string ToastContent { get; set; } = "Succesfully Saved";

        /// <summary>
        /// The text of the error toast that dClosed shows when the server returns false.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";

        #endregion reopenable

        #region SPAREuI

        /// <summary>
        /// Set to a single "Search" entry on the first render.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        public bool isLookingUp = false;

        /// <summary>
        /// Becomes true on the first render, just before the saved search values are restored.
        /// </summary>
        public bool CanRenderDetails = false;
        #endregion SPAREuI
    }
}
#pragma warning restore 1591
