/*
 * Shows one user's skill mappings in a grid and lets the user add, delete, approve and unapprove
 * them through JSON calls to the server. On first render it restores the saved search text and
 * date range from browser local storage. It then loads the profile by id into PageData, loads that
 * profile's mappings into GridData, and loads skill definitions into SkillDefs with already-mapped
 * skills removed. That order matters: the mapping request reads PageData.ProfileID, and the skill
 * filter walks GridData. Every change made on the server is followed by reloading GridData, and by
 * reloading SkillDefs when a skill was added or removed.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json.Serialization;
using Tewr.Blazor.FileReader;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersSkillsPage")]
    public partial class
    UsersSkillsPage : ComponentBase, IDisposable, IAsyncDisposable
{
        /// <summary>
        /// Created on the first render and released by either dispose method or by DisposeOld.
        /// </summary>
        private DotNetObjectReference<UsersSkillsPage>? ObjectReference { get; set; }

        #region Vars
        [Inject] HttpService httpService { get; set; }[Inject] HttpClient _httpClient { get; set; }
        public SfToast ToastObjE;
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter] public bool isVisExp { get; set; }

        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";


        public List<string> toolBarForSpare = new List<string>();
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private String layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }

        [Parameter] public string PanelGUID { get; set; }
        SfGrid<Users_Skillsets_Mapping> jobsAssetsDataGrid;
        SfCheckBox<bool?> expanderCheckbox;
        public ObservableCollection<Users_Skillsets_Mapping> GridData { get; set; }

        private bool _isEditing { get; set; } = false;
        [Inject] private IFileReaderService fileReaderService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; } = false;
        public ProfileData PageData { get; set; }
        public ValidationMessage<Customers_Contacts> valMessage;

        #endregion

        public bool isVisEx { get; set; }
        public string searchName { get; set; }

        public bool Checked { get; set; } = true;

        #region Date Range
        /// <summary>
        /// Default range of one year ago to tomorrow; both ends must stay non-null for getTasks to
        /// load the grid, and saved values from local storage replace these on first render.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        #endregion

        #region Drill select Element & Methods

        SfTextBox searchBox;


        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        /// <summary>
        /// Returns an attribute dictionary for a form control: it holds "disabled" = true when the
        /// current permissions lack EditJobs, and is empty otherwise, so the control stays enabled.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            var htmlDisable = new Dictionary<string, object>();
            if (!permMethods.Permission.EditJobs)
            {
                htmlDisable.Add("disabled", true);
            }
            return htmlDisable;
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Tells the EditContext that the named property of PageData changed and asks it to re-run
        /// validation. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier identifier = new FieldIdentifier(PageData, fieldN);


                if (identifier.FieldName != null & identifier.Model != null)
                {
                    args.NotifyFieldChanged(identifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        #endregion

        #region AlertDialog
        AlertDialog AlertDialogs;
        bool DlgVisible = false;
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        #endregion 

        #region Additional Details
        /// <summary>
        /// Reloads GridData from the server and then redraws the grid. The grid reference must
        /// already be set, so this works only after the first render.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            jobsAssetsDataGrid.Refresh();
        }
        #endregion

        #region CRUD Logic

        /// <summary>
        /// Sends the mapping to the approve endpoint with PUT, reads the bool reply, and reloads
        /// the grid whatever that reply is.
        /// </summary>
        private async void completeRem(Users_Skillsets_Mapping args)
        {
            await httpService.setToken();
            // Preserve makes the serializer write and expect $id/$ref metadata. Case-sensitive
            // names mean reply properties must match the model exactly. The same options are
            // repeated in every call below.
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                // Control the maximum depth of nested JSON objects
                MaxDepth = 128
            };

            var response = await _httpClient.PutAsJsonAsync("/ApproveUserSkill", args, optionsy);
            var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();
        }

        /// <summary>
        /// Mirrors completeRem but uses the unapprove endpoint; the grid is reloaded afterwards in
        /// the same way.
        /// </summary>
        private async void uncompleteRem(Users_Skillsets_Mapping args)
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                // Control the maximum depth of nested JSON objects
                MaxDepth = 128
            };

            var response = await _httpClient.PutAsJsonAsync("/UnApproveUserSkill", args, optionsy);
            var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();
        }


        /// <summary>
        /// Skill definitions offered for adding; setSkillsets keeps only those not already mapped
        /// to this user.
        /// </summary>
        public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

        /// <summary>
        /// Fetches all skill definitions and drops any whose SkillsetID already appears in
        /// GridData. Example: the server returns ids 3, 4 and 5 and the grid holds mappings for 3
        /// and 5, so SkillDefs ends as [4]. GridData must be non-null before this runs.
        /// </summary>
        public async Task setSkillsets()
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            SkillDefs = await _httpClient.GetFromJsonAsync<List<Users_Skillsets>>("/GetSkillsets2", optionsy);
            foreach (var item in GridData.ToList())
            {
                // Iterating a ToList copy is what lets Remove change SkillDefs inside the loop; a
                // foreach over the list itself would throw InvalidOperationException.
                foreach (var skill in SkillDefs.ToList())
                {
                    if (item.SkillsetID == skill.SkillsetID)
                    {
                        SkillDefs.Remove(skill);
                    }
                }
            }

        }

        /// <summary>
        /// Id of the skill picked for adding; while null, addSkillset does nothing.
        /// </summary>
        public int? selSkill;

        /// <summary>
        /// Sends the current profile and the chosen skill id to the server. It then reloads the
        /// grid and, after that, the dropdown, so the newly mapped skill is filtered out of
        /// SkillDefs.
        /// </summary>
        public async void addSkillset(MouseEventArgs args)
        {
            if (selSkill != null)
            {
                await httpService.setToken();
                JsonSerializerOptions optionsy = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                updateandAddSkillData dta = new updateandAddSkillData();
                dta.a = PageData;
                dta.skill = selSkill;

                var response = await _httpClient.PutAsJsonAsync("/UpdateAndAddSkillsets", dta, optionsy);
                var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(optionsy);


                await getTasks();
                await setSkillsets();

                StateHasChanged();
            }
        }

        private async void completeRems(List<Users_Skillsets_Mapping> args)
        {
        }

        /// <summary>
        /// Posts the profile plus one mapping to the delete endpoint. It then reloads the grid
        /// before the dropdown, so the removed skill becomes selectable again.
        /// </summary>
        private async void deleteRem(Users_Skillsets_Mapping args)
        {

            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            deleteSkillData data = new deleteSkillData();
            data.a = PageData;
            data.skillmap = args;

            var response = await _httpClient.PostAsJsonAsync("/DeleteSkillset", data, options);
            var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(options);

            await getTasks();
            await setSkillsets();

            StateHasChanged();
        }

        /// <summary>
        /// Deletes the selected mappings one request at a time, refreshing the grid and dropdown
        /// after each one. An empty list sends nothing.
        /// </summary>
        private async void deleteRems(List<Users_Skillsets_Mapping> args)
        {
            foreach (Users_Skillsets_Mapping rem in args)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                deleteSkillData data = new deleteSkillData();
                data.a = PageData;
                data.skillmap = rem;

                var response = await _httpClient.PostAsJsonAsync("/DeleteSkillset", data, options);
                var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(options);

                await getTasks();
                await setSkillsets();

                StateHasChanged();
            }
        }

        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {

        }
        public void OnActionBegin(ActionEventArgs<Users_Skillsets_Mapping> args)
        {

        }
        #endregion

        /// <summary>
        /// Only the Enter key matters here; it sets avoidSaveOnEnter, and this method only ever
        /// sets the flag to true.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        private bool avoidSaveOnEnter = false;

        public bool Clicked = false;
        public bool canshowselection = false;
        public bool isLookingUp = false;
        public bool CanRenderDetails;

        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public int selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        bool isdisab = false;

        /// <summary>
        /// Fills the dropdown menu items used by MoreClick; it is called once, on the first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Delete"
            });

        }


        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Shows the selection area by re-rendering through InvokeAsync, then waits one second
        /// except on Android and iOS.
        /// </summary>
        public async void CreateTask(MouseEventArgs args)
        {
            canshowselection = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
        }





        #region additionalDetailsPanel


        /// <summary>
        /// Sends the edited mappings with the profile in one PUT. When the server answers false, it
        /// shows the error toast. It reloads the grid in either case.
        /// </summary>
        public async void dClosed(List<Users_Skillsets_Mapping> args)
        {

            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            updateSkillData data = new updateSkillData();
            data.a = PageData;
            data.skillmaps = args;
            var response = await _httpClient.PutAsJsonAsync("/UpdateUsersAndSkillset", data, options);
            var fullcontactdata = await response.Content.ReadFromJsonAsync<bool>(options);

            if (!fullcontactdata)
            {
                await ToastObjE.ShowAsync();
            }

            await getTasks();

            StateHasChanged();

        }

        private bool selDD = false;
        private bool isPressing = false;

        /// <summary>
        /// Chooses the action by the menu item's text and passes the grid's selected rows on. The
        /// handlers are async void and are not awaited, so this method returns before their
        /// requests finish.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Delete")
            {
                var gridItems = await jobsAssetsDataGrid.GetSelectedRecordsAsync();
                deleteRems(gridItems);
            }
            else if (args.Item.Text == "Complete")
            {
                var gridItems = await jobsAssetsDataGrid.GetSelectedRecordsAsync();
                completeRems(gridItems);
            }
        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Fetches the profile when PageData is still null, or when PageData.Equals reports it
        /// differs from the given id. It returns true either way.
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
        /// Copies the cascaded editing flag into the private field every time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        private DateTime? searchTaskStartValue { get; set; }
        private DateTime? searchTaskEndValue { get; set; }

        /// <summary>
        /// Turns a null search text into an empty string, shows the grid spinner, saves the text to
        /// local storage and reloads. setDocs hides the spinner again once the data arrives.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null) { searchText = ""; }

            await jobsAssetsDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync("searchJobsAssText", searchText);
            await getTasks();

        }
        private string searchText = "";
        public void Input(InputEventArgs args)
        {
            var txt = args.Value;
        }

        /// <summary>
        /// Stores the typed text; it is only saved and applied when searchEntity runs.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            var text = args.Value;

            searchText = args.Value;
        }

        /// <summary>
        /// Takes the picked range, but saves it and reloads only when both ends are set. Clearing
        /// either end leaves the saved values in local storage unchanged.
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
        /// Loads the profile for the given id into PageData and re-renders; later mapping requests
        /// depend on this value.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var fullcontactdata = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid.ToString(), optionsy);


            PageData = fullcontactdata;

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Loads the mappings for PageData.ProfileID into a new GridData collection and hides the
        /// grid spinner if the grid exists. PageData must be non-null here.
        /// </summary>
        public async Task<bool> setDocs()
        {
            await httpService.setToken();
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var fullcontactdata = await _httpClient.GetFromJsonAsync<List<Users_Skillsets_Mapping>>("/GetUserSkillsets?profileID=" + PageData.ProfileID.ToString(), optionsy);

            GridData = new ObservableCollection<Users_Skillsets_Mapping>(fullcontactdata);
            if (jobsAssetsDataGrid != null)
            {
                await jobsAssetsDataGrid.HideSpinnerAsync();
            }
            StateHasChanged();
            return true;
        }


        public async Task<bool> setDropdownSources()
        {
            await setSkillsets();
            StateHasChanged();
            return true;
        }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Ignores its argument and always passes true to the parent callback, which must be set.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }



        /// <summary>
        /// Flips isVisEx on every change. It reports the checkbox value and PanelGUID to the parent
        /// only when the value is non-null. Both parent callbacks must be supplied, or invoking
        /// them throws.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged.Invoke((Boolean)args.Checked, PanelGUID);
            }

            fieldUpdatedCasc.Invoke(true);

            StateHasChanged();
        }


        /// <summary>
        /// Loads the grid only when both StartValue and EndValue are set. The range acts only as a
        /// gate: setDocs does not send the dates to the server.
        /// </summary>
        public async Task<bool> getTasks()
        {

            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await setDocs();
                }
            }
            return true;
        }

        /// <summary>
        /// All setup runs only on the first render, because the grid reference and local storage
        /// are not usable before then.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // Setup Variables
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();


                toolBarForSpare = new List<string>() { "Search" };

                searchText = await localStorage.GetItemAsync<string>("searchJobsAssText");

                // A saved string "null" is treated as no search text, so it ends up as "" in both
                // searchText and searchName.
                if (searchText != null)
                {
                    if (searchText == "null")
                    {
                        searchText = null;
                    }
                }
                if (searchText == null) { searchText = ""; }
                searchName = searchText;

                // Saved dates replace the defaults only when present; if no start date was saved,
                // StartValue stays one year before load.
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



                // The order is required: the profile gives ProfileID to getTasks, and getTasks
                // fills GridData for the skill filter in setDropdownSources.
                await setDataForPage(selContact);
                await getTasks();
                await setDropdownSources();



            }
        }

        /// <summary>
        /// Releases only the JS interop reference; the grid data and menu items are left as they
        /// are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public List<Users_Skillsets_Mapping> selectedListItemsJA = new List<Users_Skillsets_Mapping>();
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Clears the grid data and menu items and releases the interop reference, the same steps
        /// as Dispose, so either dispose path leaves the same state.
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

        #endregion
    }
}
