/*
 * Shows the job types mapped to one user profile and lets the user add or delete those mappings
 * and open a charge-rate dialog for each one, using a render tree built by hand instead of Razor
 * markup. After the first render it restores a saved search text and date range from browser local
 * storage. It then loads the profile for selContact into PageData, loads that profile's mappings
 * into GridData, and loads every job type into JobTypeDefs, minus those already mapped, for the
 * add drop-down. Adding or deleting sends a JSON request with PageData and then reloads GridData
 * and the drop-down, in that order. Closing the charge-rate dialog only reloads them. PageData has
 * to be loaded before any mapping call, because every request carries it or its ProfileID.
 */
using mibetix.UIComponents.Components.GenericControls.Dialogs;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;

using Microsoft.JSInterop;


using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Security.Claims;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Authorization;
using System.Drawing;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{


    [Route("/Work/UsersPages/UsersJobTypesPage")]
    public class UsersJobTypesPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        private bool isdisab;
        /// <summary>
        /// Each method that calls the server awaits setToken on this service before it sends its
        /// request.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Carries every server call; the relative paths such as "/GetJobTypes" are resolved
        /// against this client's base address.
        /// </summary>
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        /// <summary>
        /// Source of the add drop-down. setJobTypes fills it from the server and then removes every
        /// type already present in GridData.
        /// </summary>
        public List<Activities_Items_Types> JobTypeDefs { get; set; } = new List<Activities_Items_Types>();
        /// <summary>
        /// Passed on unchanged to the charge-rate dialog, through a CascadingValue with the same
        /// name in BuildRenderTree.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Copied into isVisEx only on the first render, so later changes to this parameter don't
        /// move the checkbox.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Two-way bound to the job type drop-down, so it holds the selected ActivityItemTypeID;
        /// null means nothing is selected, and then addSkillset does nothing.
        /// </summary>
        public int? selSkill;
        /// <summary>
        /// Called with the new checkbox state and PanelGUID when the tab visibility checkbox
        /// changes. The caller must supply it, because exvisCheckChanged invokes it without a null
        /// check.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }


        /// <summary>
        /// Copied into _isEditing in OnParametersSetAsync; that copy decides whether the tab
        /// visibility checkbox is rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        private bool avoidSaveOnEnter = false;

        [Parameter] public Action<bool> tabRefresh { get; set; }

        public bool Clicked = false;
        /// <summary>
        /// Starts false so the charge-rate dialog is left out of the render tree. editType sets it
        /// to true, and nothing in this class sets it back.
        /// </summary>
        public bool canshowselection = false;
        public bool isLookingUp = false;
        public bool CanRenderDetails;
        bool selDD = false;
        bool isPressing = false;

        [Parameter] public string PanelGUID { get; set; }

        /// <summary>
        /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync, each
        /// of which checks for null first.
        /// </summary>
        private DotNetObjectReference<UsersJobTypesPage> ObjectReference;


        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// The text of the error toast rendered in BuildRenderTree; dClosed shows that toast when
        /// the server reports failure.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Captured by the toast's reference capture, so it stays null until the first render has
        /// run.
        /// </summary>
        public SfToast ToastObjE;
        /// <summary>
        /// Receives "Search" on the first render only.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// By default the range runs from one year back to tomorrow. Saved local storage values
        /// replace either end on the first render, and getTasks loads nothing unless both ends have
        /// values.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// Null until setDocs first runs, and while null BuildRenderTree shows a loader in place of
        /// the drop-down and grid. Each reload replaces the collection with a new one instead of
        /// editing the old one.
        /// </summary>
        public ObservableCollection<Users_Activities_Items_Types_Mapping> GridData { get; set; }
        /// <summary>
        /// Set by the grid's reference capture, which only happens once GridData is non-null and
        /// the grid has rendered. Until then it is null.
        /// </summary>
        private SfGrid<Users_Activities_Items_Types_Mapping>? jobsAssetsDataGrid;
        /// <summary>
        /// Items of the Actions drop-down button; MoreClick dispatches on the item's Text.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>() { };

        private bool _isEditing { get; set; }
        /// <summary>
        /// Set by the reference capture inside the canshowselection block, so it stays null until
        /// that block has rendered once; editType calls it through ?. for that reason.
        /// </summary>
        private UsersJobTypeChargeRatesDetailsPage usersJobTypeChargeRatesDetailsPage = default!;
        private SfCheckBox<bool?> expanderCheckbox;
        public bool Checked { get; set; } = true;
        public ValidationMessage<Customers_Contacts> valMessage;
        public string defVal = "";
        public string nameOfString = "";
        SfTextBox searchBox;
        [Inject] private IFileReaderService fileReaderService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Holds the search state under the keys "searchJobsAssText", "searchJobsAssStartValue" and
        /// "searchJobsAssEndValue", so the state survives between visits to the page.
        /// </summary>
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }


        /// <summary>
        /// Captured from the alert dialog that BuildRenderTree always renders first.
        /// </summary>
        AlertDialog AlertDialogs;

        /// <summary>
        /// Builds an attribute dictionary meant to be splatted onto an input. It holds "disabled" =
        /// true when the user lacks the EditJobs permission and is empty otherwise, which leaves
        /// the element enabled. permMethods.Permission must already be loaded.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attrs = new Dictionary<string, object>();
            if (!permMethods.Permission.EditJobs)
            {
                attrs.Add("disabled", true);
            }
            return attrs;
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Tells the EditContext that the named property of PageData has changed and asks it to run
        /// validation again. A null name is skipped first, because the FieldIdentifier constructor
        /// rejects a null field name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier field = new FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Handler for the alert dialog's dialogClosed callback; it only triggers a re-render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        private bool DlgVisible = false;
        public bool firstNameField { get; set; } = false;


        /// <summary>
        /// Reloads the mappings and then forces the grid to redraw, so the grid must already exist
        /// when this is called.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            jobsAssetsDataGrid.Refresh();
        }

        /// <summary>
        /// Fetches every job type and drops those whose ActivityItemTypeID already appears in
        /// GridData, so the drop-down only offers types not yet mapped. For example, with mapped
        /// IDs 2 and 5 and server IDs 1, 2, 3 and 5, JobTypeDefs ends as 1 and 3. GridData must be
        /// non-null, which is why the first render loads the mappings before it calls
        /// setDropdownSources.
        /// </summary>
        public async Task setJobTypes()
        {
            await httpService.setToken();
            // ReferenceHandler.Preserve reads and writes $id/$ref metadata, so object graphs with
            // shared or circular references round-trip. Property names are matched
            // case-sensitively. Every request method builds these same options.
            JsonSerializerOptions pjso = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // GetFromJsonAsync throws HttpRequestException on a non-success status, so a failed
            // load aborts the method before any filtering.
            JobTypeDefs = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetJobTypes", pjso);

            // Both loops walk ToList copies, so removing from JobTypeDefs inside the inner loop
            // does not invalidate the enumerator being walked.
            foreach (Users_Activities_Items_Types_Mapping cc in GridData.ToList())
            {
                foreach (Activities_Items_Types aa in JobTypeDefs.ToList())
                {
                    if (cc.ActivityItemTypeID == aa.ActivityItemTypeID)
                    {
                        JobTypeDefs.Remove(aa);
                    }
                }

            }

        }

        /// <summary>
        /// Wired to the Add button. It sends PageData together with the selected type ID, then
        /// reloads. selSkill is not cleared afterwards, so the drop-down keeps the same value even
        /// though that type has now left JobTypeDefs.
        /// </summary>
        public async void addSkillset(MouseEventArgs args)
        {
            if (selSkill != null)
            {
                await httpService.setToken();
                JsonSerializerOptions pjso = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                updateUserandAddJobTypeData sendInfoObj = new updateUserandAddJobTypeData()
                {
                    a = PageData,
                    wh = selSkill
                };

                var response = await _httpClient.PutAsJsonAsync("/UpdateAndAddJobType", sendInfoObj, pjso);

                HttpContent responseContent = response.Content;
                var succ = await responseContent.ReadFromJsonAsync<bool>(pjso);

                // The mappings must be reloaded before the drop-down, because setJobTypes filters
                // against the current GridData.
                await getTasks();
                await setJobTypes();

                StateHasChanged();
            }
        }

        private async void completeRems(List<Users_Activities_Items_Types_Mapping> args)
        {

        }

        /// <summary>
        /// Wired to the Delete button in each grid row. It posts PageData with that one mapping,
        /// then reloads the mappings and the drop-down in the same order as addSkillset.
        /// </summary>
        private async void deleteRem(Users_Activities_Items_Types_Mapping args)
        {
            await httpService.setToken();
            JsonSerializerOptions pjso = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            deleteJobTypesData deljobtypeObj = new deleteJobTypesData()
            {
                dc = PageData,
                userSkillmap = args
            };


            var response = await _httpClient.PostAsJsonAsync("/DeleteJobTypes", deljobtypeObj, pjso);

            HttpContent responseContent = response.Content;
            var succ = await responseContent.ReadFromJsonAsync<bool>(pjso);

            await getTasks();
            await setJobTypes();
            StateHasChanged();
        }

        /// <summary>
        /// Sends one delete request per selected mapping, in sequence, and reloads both lists after
        /// each one. Three selected rows give three POSTs and three reloads; an empty list sends
        /// nothing. The loop walks the list it was given, which the reloads never touch because
        /// they swap in a new GridData.
        /// </summary>
        private async void deleteRems(List<Users_Activities_Items_Types_Mapping> args)
        {
            foreach (Users_Activities_Items_Types_Mapping rem in args)
            {
                await httpService.setToken();
                JsonSerializerOptions pjso = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                deleteJobTypesData deljobtypeObj = new deleteJobTypesData()
                {
                    dc = PageData,
                    userSkillmap = rem
                };


                var response = await _httpClient.PostAsJsonAsync("/DeleteJobTypes", deljobtypeObj, pjso);

                HttpContent responseContent = response.Content;
                var succ = await responseContent.ReadFromJsonAsync<bool>(pjso);

                await getTasks();
                await setJobTypes();
                StateHasChanged();
            }
        }


        private async void gridFailure(FailureEventArgs args)
        {
        }

        public void OnActionBegin(ActionEventArgs<Users_Activities_Items_Types_Mapping> args)
        {
        }


        /// <summary>
        /// Only the Enter key sets the flag; every other key is ignored.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// Reset to false on the first render if the parent passed true.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }

        /// <summary>
        /// ID of the profile to show, loaded through setDataForPage on the first render.
        /// </summary>
        [Parameter]
        public int selContact { get; set; }


        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Adds "Delete" each time it is called. It is only called on the first render, and a
        /// second call would add a duplicate menu item.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete" });
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Puts the charge-rate dialog into the render tree, waits so that a render can capture the
        /// dialog's reference, and then opens the dialog for the clicked row. Outside Android and
        /// iOS it waits one second before the yield; on those platforms it only yields. If the
        /// reference is still null, nothing opens.
        /// </summary>
        public async void editType(Users_Activities_Items_Types_Mapping args)
        {

            canshowselection = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            // Lets the render that captures the dialog reference run first.
            await Task.Yield();

            usersJobTypeChargeRatesDetailsPage?.openDialog(args);

        }

        /// <summary>
        /// Runs when the charge-rate dialog closes and reloads the mappings and then the drop-down,
        /// so any change made in the dialog shows in the grid.
        /// </summary>
        public async void chargclosed(bool args)
        {
            await getTasks();
            await setJobTypes();
            StateHasChanged();
        }

        /// <summary>
        /// Sends the whole given list of mappings with PageData in a single PUT. Afterwards it
        /// reloads only GridData, not the job type drop-down.
        /// </summary>
        public async void dClosed(List<Users_Activities_Items_Types_Mapping> args)
        {
            await httpService.setToken();
            JsonSerializerOptions pjso = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            updateUserJobTypesData sendInfoObj = new updateUserJobTypesData()
            {
                actTypeMap = args,
                dc = PageData
            };

            var response = await _httpClient.PutAsJsonAsync("/UpdateUsersAndJobTypes", sendInfoObj, pjso);

            HttpContent responseContent = response.Content;
            var succ = await responseContent.ReadFromJsonAsync<bool>(pjso);

            // A false result shows the error toast, which needs ToastObjE to have been captured by
            // an earlier render.
            if (!succ)
            {

                await ToastObjE.ShowAsync();
            }


            await getTasks();
            StateHasChanged();
        }
        /// <summary>
        /// Dispatches on the clicked menu item's text and hands the grid's checked rows to the
        /// matching handler. deleteRems is async void, so MoreClick returns while the deletions are
        /// still running.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Delete")
            {
                List<Users_Activities_Items_Types_Mapping> SelectedRecords = await jobsAssetsDataGrid.GetSelectedRecordsAsync();
                deleteRems(SelectedRecords);
            }
            else
            if (args.Item.Text == "Complete")
            {


                List<Users_Activities_Items_Types_Mapping> SelectedRecords = await jobsAssetsDataGrid.GetSelectedRecordsAsync();
                completeRems(SelectedRecords);
            }

        }


        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {

        }

        /// <summary>
        /// Loaded by setDataSources. It is sent with every add, update and delete request, and its
        /// ProfileID keys the mapping query in setDocs.
        /// </summary>
        public ProfileData PageData { get; set; } 


        /// <summary>
        /// Flipped on every checkbox change rather than read from the event, so it only stays in
        /// step with the checkbox while every change goes through exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; }

        /// <summary>
        /// Loads the profile when PageData is null or does not compare Equals to the given ID, and
        /// returns true either way.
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
        /// Copies the cascaded edit flag on every parameter update, so each render uses the latest
        /// value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }


        public string searchName { get; set; }


        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        string searchText { get; set; } = "";

        /// <summary>
        /// Treats a null search text as empty, shows the grid spinner, saves the text and reloads.
        /// setDocs hides the spinner again once the grid exists, and the grid must already be
        /// rendered, because the spinner call is made without a null check.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await jobsAssetsDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync<string>("searchJobsAssText", searchText);
            await getTasks();
        }

        public void Input(InputEventArgs args)
        {
            string value = args.Value;
        }

        /// <summary>
        /// Only stores the text. The search itself runs when searchEntity is called.
        /// </summary>
        private async void searchChanged(ChangedEventArgs args)
        {
            string value = args.Value;
            searchText = args.Value;
        }


        /// <summary>
        /// Saves the range and reloads only when both ends are set. Clearing either end updates the
        /// fields but leaves local storage and the grid unchanged.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    await localStorage.SetItemAsync<DateTime?>("searchJobsAssStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchJobsAssEndValue", EndValue);
                    await getTasks();
                    StateHasChanged();
                }
            }

        }

        /// <summary>
        /// Fetches the profile by ID, replaces PageData with it and re-renders. A non-success
        /// status throws before PageData changes.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {


            await httpService.setToken();
            JsonSerializerOptions pjso = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            ProfileData docs = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid.ToString(), pjso);
            PageData = docs;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Fetches the mappings for PageData.ProfileID, so PageData must already be loaded. The
        /// result is wrapped in a new ObservableCollection that the grid picks up as its DataSource
        /// on the next render. On the first load the grid does not exist yet, so the spinner step
        /// is skipped.
        /// </summary>
        public async Task<bool> setDocs()
        {
            await httpService.setToken();
            JsonSerializerOptions pjso = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<Users_Activities_Items_Types_Mapping> docs = await _httpClient.GetFromJsonAsync<List<Users_Activities_Items_Types_Mapping>>("/GetUserJobTypes?profileID=" + PageData.ProfileID.ToString(), pjso);
            GridData = new ObservableCollection<Users_Activities_Items_Types_Mapping>(docs);
            if (jobsAssetsDataGrid != null)
            {
                await jobsAssetsDataGrid.HideSpinnerAsync();
            }

            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Reloads the drop-down items and re-renders; it always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setJobTypes();

            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Invoked directly, without a null check, by fieldUpdated and exvisCheckChanged, so the
        /// parent has to supply it.
        /// </summary>
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Flips isVisEx, then reports the checkbox's new value and PanelGUID to the parent only
        /// when that value is non-null. It always signals fieldUpdatedCasc afterwards.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }


        /// <summary>
        /// Loads the mappings only when both StartValue and EndValue have values; if either is
        /// missing it returns true without touching GridData. Both branches below call setDocs,
        /// which sends neither date.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    DateTime nullDate = new DateTime(1755, 8, 1, 0, 0, 0);
                    if (StartValue.Value.CompareTo(nullDate) == 0)
                    {
                        await setDocs();
                    }
                    else
                    {
                        await setDocs();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// All loading happens here, on the first render only, because local storage access goes
        /// through JS interop, which needs a rendered component. The steps run in this order: build
        /// the action menu, restore the search state, load the profile, load its mappings, and load
        /// the drop-down.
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

                toolBarForSpare.Add("Search");
                string searchTextN = await localStorage.GetItemAsync<string>("searchJobsAssText");
                searchText = searchTextN;
                // A stored literal "null" string is treated the same as a missing value, so the
                // search text always ends as a non-null string.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;
                // Each date overrides its default only when a stored value exists; otherwise the
                // default range from the field initialisers is kept.
                DateTime? searchTaskStartValueN = await localStorage.GetItemAsync<DateTime?>("searchJobsAssStartValue");
                searchTaskStartValue = searchTaskStartValueN;
                if (searchTaskStartValue.HasValue)
                {
                    StartValue = searchTaskStartValue;
                }
                // The same local variable is reused to read the end date.
                searchTaskStartValueN = await localStorage.GetItemAsync<DateTime?>("searchJobsAssEndValue");
                searchTaskEndValue = searchTaskStartValueN;
                if (searchTaskEndValue.HasValue)
                {
                    EndValue = searchTaskEndValue;
                }

                // The order matters: setDocs needs PageData.ProfileID, and setJobTypes filters
                // against GridData.
                await setDataForPage(selContact);
                await getTasks();
                await setDropdownSources();

            }
        }
        /// <summary>
        /// Hold the dates read back from local storage before they are copied into StartValue and
        /// EndValue.
        /// </summary>
        DateTime? searchTaskStartValue { get; set; } = null;
        DateTime? searchTaskEndValue { get; set; } = null;
        /// <summary>
        /// Releases the object reference the same way the dispose methods do, but leaves GridData
        /// and ActionItems in place.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference.Dispose();
        }

        /// <summary>
        /// Each sequence number must stay fixed for its call site, because Blazor's diffing matches
        /// frames by these numbers across renders. The tree holds, in order: the alert dialog, the
        /// conditional charge-rate dialog, the error toast, and the main content div.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, dlgRef => AlertDialogs = (AlertDialog)dlgRef);
            builder.CloseComponent();

            // Once shown, the charge-rate dialog sits inside two cascading values, so it receives
            // renameFields and regionalVocab under the same names this page received them.
            if (canshowselection)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(3);
                builder.AddAttribute(4, "Value", renameFields);
                builder.AddAttribute(5, "Name", "renameFields");
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(vocabBuilder =>
                {
                    vocabBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(7);
                    vocabBuilder.AddAttribute(8, "Value", regionalVocab);
                    vocabBuilder.AddAttribute(9, "Name", "regionalVocab");
                    vocabBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(rateBuilder =>
                    {
                        rateBuilder.OpenComponent<UsersJobTypeChargeRatesDetailsPage>(11);
                        rateBuilder.AddAttribute(12, "dialogClosed", new Action<bool>(chargclosed));
                        rateBuilder.AddComponentReferenceCapture(13, pageRef => usersJobTypeChargeRatesDetailsPage = (UsersJobTypeChargeRatesDetailsPage)pageRef);
                        rateBuilder.CloseComponent();
                    }));
                    vocabBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Error toast with a 1.5-second timeout, fade animations and a position on the right;
            // it only appears when dClosed calls ShowAsync.
            builder.OpenComponent<SfToast>(14);
            builder.AddAttribute(15, "Title", "Info");
            builder.AddAttribute(16, "CssClass", "ToastTopE");
            builder.AddAttribute(17, "Timeout", 1500);
            builder.AddAttribute(18, "ShowCloseButton", true);
            builder.AddAttribute(19, "ShowProgressBar", true);
            builder.AddAttribute(20, "Icon", "e-meeting");
            builder.AddAttribute(21, "Content", ToastContentE);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(23);
                toastBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(animBuilder =>
                {
                    animBuilder.OpenComponent<ToastShowAnimationSettings>(25);
                    animBuilder.AddAttribute(26, "Effect", ToastEffect.FadeIn);
                    animBuilder.CloseComponent();
                    animBuilder.OpenComponent<ToastHideAnimationSettings>(28);
                    animBuilder.AddAttribute(29, "Effect", ToastEffect.FadeOut);
                    animBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(31);
                toastBuilder.AddAttribute(32, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(33, toastRef => ToastObjE = (SfToast)toastRef);
            builder.CloseComponent();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "id", "targetUsersWHPage");
            // The tab visibility checkbox only appears in edit mode, and its state comes from
            // isVisEx.
            if (_isEditing)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "row mt-3 ml-2");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(41);
                builder.AddAttribute(42, "Label", "Tab Visibility");
                builder.AddAttribute(43, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddAttribute(44, "Checked", (bool?)isVisEx);
                builder.AddAttribute(45, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(46, boxRef => expanderCheckbox = (SfCheckBox<bool?>)boxRef);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Actions menu whose items come from ActionItems; a selected item is routed to
            // MoreClick.
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "row mt-3 ml-1");
            builder.OpenElement(49, "div");
            builder.OpenComponent<SfDropDownButton>(50);
            builder.AddAttribute(51, "Content", "Actions");
            builder.AddAttribute(52, "Items", ActionItems);
            builder.AddAttribute(53, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                menuBuilder.OpenComponent<DropDownButtonEvents>(54);
                menuBuilder.AddAttribute(55, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "container-fluid mt-3");
            // A loader is shown until the first mapping load, so the drop-down and grid never
            // render against a null GridData.
            if (GridData == null)
            {
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(59);
                builder.CloseComponent();
            }
            else
            {
                builder.AddMarkupContent(60, "<div class=\"row mt-3 ml-1\"><span style=\"color: white\">Job types that the user is allowed to view. All job types are allowed by default.</span></div>\n            ");

                // Value, ValueChanged and ValueExpression together bind selSkill two-way. Each
                // item supplies ActivityItemTypeID as its value and Name as its text.
                builder.OpenComponent<SfDropDownList<int?, Activities_Items_Types>>(61);
                builder.AddAttribute(62, "EnableVirtualization", false);
                builder.AddAttribute(63, "DataSource", JobTypeDefs);
                builder.AddAttribute(64, "FloatLabelType", FloatLabelType.Auto);
                builder.AddAttribute(65, "Placeholder", "Job Types");
                builder.AddAttribute(66, "Value", selSkill);
                builder.AddAttribute(67, "ValueChanged", EventCallback.Factory.Create<int?>(this, newValue => selSkill = newValue));
                builder.AddAttribute(68, "ValueExpression", (Expression<Func<int?>>)(() => selSkill));
                builder.AddAttribute(69, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<DropDownListFieldSettings>(70);
                    fieldBuilder.AddAttribute(71, "Value", "ActivityItemTypeID");
                    fieldBuilder.AddAttribute(72, "Text", "Name");
                    fieldBuilder.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<SfButton>(73);
                builder.AddAttribute(74, "Content", "Add");
                builder.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, addSkillset));
                builder.CloseComponent();

                // A grid of ten rows per page. Rows can be selected with checkboxes only and in
                // multiples, and these checked rows are what MoreClick reads.
                builder.OpenComponent<SfGrid<Users_Activities_Items_Types_Mapping>>(76);
                builder.AddAttribute(77, "ID", "GenericWHMapDG");
                builder.AddAttribute(78, "AllowFiltering", false);
                builder.AddAttribute(79, "GridLines", GridLine.Both);
                builder.AddAttribute(80, "DataSource", GridData);
                builder.AddAttribute(81, "Height", "400px");
                builder.AddAttribute(82, "AllowPaging", true);
                builder.AddAttribute(83, "AllowSorting", false);
                builder.AddAttribute(84, "AllowSelection", true);
                builder.AddAttribute(85, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<GridEditSettings>(86);
                    gridBuilder.AddAttribute(87, "AllowAdding", false);
                    gridBuilder.AddAttribute(88, "AllowEditing", true);
                    gridBuilder.AddAttribute(89, "AllowDeleting", false);
                    gridBuilder.AddAttribute(90, "Mode", EditMode.Normal);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridEvents<Users_Activities_Items_Types_Mapping>>(92);
                    gridBuilder.AddAttribute(93, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Users_Activities_Items_Types_Mapping>>(this, OnActionBegin));
                    gridBuilder.AddAttribute(94, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridPageSettings>(96);
                    gridBuilder.AddAttribute(97, "PageSize", 10);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridFilterSettings>(99);
                    gridBuilder.AddAttribute(100, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridSelectionSettings>(102);
                    gridBuilder.AddAttribute(103, "CheckboxOnly", true);
                    gridBuilder.AddAttribute(104, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                    gridBuilder.AddAttribute(105, "Type", SelectionType.Multiple);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridColumns>(107);
                    gridBuilder.AddAttribute(108, "ChildContent", (RenderFragment)(colBuilder =>
                    {
                        colBuilder.OpenComponent<GridColumn>(109);
                        colBuilder.AddAttribute(110, "Type", ColumnType.CheckBox);
                        colBuilder.AddAttribute(111, "TextAlign", TextAlign.Center);
                        colBuilder.AddAttribute(112, "AutoFit", false);
                        colBuilder.AddAttribute(113, "AllowResizing", false);
                        colBuilder.AddAttribute(114, "MinWidth", "50");
                        colBuilder.AddAttribute(115, "Width", "50");
                        colBuilder.CloseComponent();

                        colBuilder.OpenComponent<GridColumn>(117);
                        colBuilder.AddAttribute(118, "HeaderText", "Delete");
                        colBuilder.AddAttribute(119, "Width", "80");
                        colBuilder.AddAttribute(120, "AllowEditing", false);
                        colBuilder.AddAttribute(121, "MinWidth", "100");
                        // The template context is the row's mapping object, which is cast back
                        // before it is passed to deleteRem on mouse-up.
                        colBuilder.AddAttribute(122, "Template", (RenderFragment<object>)(deleteCtx => deleteBuilder =>
                        {
                            deleteBuilder.OpenElement(123, "div");
                            deleteBuilder.OpenComponent<SfButton>(124);
                            deleteBuilder.AddAttribute(125, "CssClass", "e-link");
                            deleteBuilder.AddAttribute(126, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteRem(deleteCtx as Users_Activities_Items_Types_Mapping)));
                            deleteBuilder.AddAttribute(127, "ChildContent", (RenderFragment)(textBuilder =>
                            {
                                textBuilder.AddContent(128, "Delete");
                            }));
                            deleteBuilder.CloseComponent();
                            deleteBuilder.CloseElement();
                        }));
                        colBuilder.CloseComponent();

                        colBuilder.OpenComponent<GridColumn>(130);
                        colBuilder.AddAttribute(131, "HeaderText", "Charge Rates");
                        colBuilder.AddAttribute(132, "Width", "80");
                        colBuilder.AddAttribute(133, "AllowEditing", false);
                        colBuilder.AddAttribute(134, "MinWidth", "100");
                        // Mouse-up on this button opens the charge-rate dialog for the row through
                        // editType.
                        colBuilder.AddAttribute(135, "Template", (RenderFragment<object>)(rateCtx => rateBuilder =>
                        {
                            rateBuilder.OpenElement(136, "div");
                            rateBuilder.OpenComponent<SfButton>(137);
                            rateBuilder.AddAttribute(138, "CssClass", "e-link");
                            rateBuilder.AddAttribute(139, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editType(rateCtx as Users_Activities_Items_Types_Mapping)));
                            rateBuilder.AddAttribute(140, "ChildContent", (RenderFragment)(textBuilder =>
                            {
                                textBuilder.AddContent(141, "Charge Rates");
                            }));
                            rateBuilder.CloseComponent();
                            rateBuilder.CloseElement();
                        }));
                        colBuilder.CloseComponent();

                        // Hidden column that marks UsersActivityItemTypeID as the grid's primary
                        // key, which the grid uses to tell rows apart.
                        colBuilder.OpenComponent<GridColumn>(143);
                        colBuilder.AddAttribute(144, "Field", "UsersActivityItemTypeID");
                        colBuilder.AddAttribute(145, "HeaderText", "JTID");
                        colBuilder.AddAttribute(146, "IsPrimaryKey", true);
                        colBuilder.AddAttribute(147, "Visible", false);
                        colBuilder.AddAttribute(148, "AllowEditing", false);
                        colBuilder.AddAttribute(149, "EditType", EditType.DefaultEdit);
                        colBuilder.AddAttribute(150, "Type", ColumnType.String);
                        colBuilder.CloseComponent();

                        colBuilder.OpenComponent<GridColumn>(152);
                        colBuilder.AddAttribute(153, "HeaderText", "Type");
                        colBuilder.AddAttribute(154, "Width", "150");
                        colBuilder.AddAttribute(155, "AllowEditing", false);
                        colBuilder.AddAttribute(156, "MinWidth", "300");
                        // Shows the job type name only when the mapping's ActivityItemType is
                        // loaded; otherwise the cell is an empty div.
                        colBuilder.AddAttribute(157, "Template", (RenderFragment<object>)(typeCtx => typeBuilder =>
                        {
                            typeBuilder.OpenElement(158, "div");
                            Users_Activities_Items_Types_Mapping mapping = typeCtx as Users_Activities_Items_Types_Mapping;
                            if (mapping.ActivityItemType != null)
                            {
                                typeBuilder.AddContent(159, mapping.ActivityItemType.Name);
                            }
                            typeBuilder.CloseElement();
                        }));
                        colBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                // Captures the grid so that search, refresh and selection calls can reach it.
                builder.AddComponentReferenceCapture(160, gridRef => jobsAssetsDataGrid = (SfGrid<Users_Activities_Items_Types_Mapping>)gridRef);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(161, "\n\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n\n");
            // Page-level styles, including the orange-red background of the error toast selected
            // by its ToastTopE class.
            builder.AddMarkupContent(162, "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n            tempInvis {\n                visibility: hidden;\n            }\n\n            .DialogClass {\n                max-width: 450px;\n            }\n\n            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n            #container {\n                height: 365px;\n            }\n\n            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n            td {\n                padding: 4px;\n            }\n\n             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n</style>");
        }

        /// <summary>
        /// Clears the grid data and menu items and releases the object reference; Dispose does the
        /// same work, so either path leaves the component in the same state.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
                GridData.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
                ObjectReference.Dispose();
        }
        public async void Dispose()
        {

            if (GridData != null)
                GridData.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
                ObjectReference.Dispose();
        }
    }

}
