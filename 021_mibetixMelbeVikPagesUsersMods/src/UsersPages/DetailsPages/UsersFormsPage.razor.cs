/*
 * Shows one user's custom-form associations in a grid and lets forms be added to or removed from
 * that user. On first render the page restores its search text and date range from local storage.
 * It then loads the user's profile into PageData, fills GridData through getTasks and setDocs, and
 * fills the add-form dropdown through setForms. Every HTTP call is preceded by
 * httpService.setToken. StartValue, EndValue, searchText, PageData and GridData are shared state
 * read by several loaders. Add and delete handlers reload the grid before the dropdown because
 * setForms filters against the fresh GridData.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Navigations;
using System.Security.AccessControl;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Reflection.Metadata;
using System.Net.Http.Json;
using System.Text.Json;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsEx;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor;
using mibetix.shared.ModelsAuthCore;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersFormsPage")]
    public partial class UsersFormsPage : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render in OnAfterRenderAsync; Dispose, DisposeAsync and DisposeOld each
        /// dispose it if it was created.
        /// </summary>
        DotNetObjectReference<UsersFormsPage> ObjectReference;
        /// <summary>
        /// Grid reference used for refresh and spinner calls; setDocs checks it for null before
        /// hiding the spinner, but the other callers use it directly.
        /// </summary>
        SfGrid<CustomFormUserAssociation> tasksDataGrid;
        SfDialog DialogObj;
        SfCheckBox<bool?> expanderCheckbox;
        public ValidationMessage<Customers_Contacts> valMessage;
        SfTextBox searchBox { get; set; }
        SfToast ToastObjE;
        private UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
        bool DlgVisible = false, isdisab;
        public bool renderPDF = false;
        bool avoidSaveOnEnter;
        public bool Clicked = false;
        bool selDD, isPressing;
        /// <summary>
        /// Dates read from local storage on first render; they are copied into StartValue and
        /// EndValue only when a stored value exists.
        /// </summary>
        DateTime? searchTaskStartValue;
        /// <summary>
        /// Form id chosen for adding; addForms does nothing while this is null.
        /// </summary>
        Guid? selectVals;
        Guid?[] selectUserVals;
        DateTime? searchTaskEndValue;
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }
        /// <summary>
        /// Invoked directly, without a null check, by exvisCheckChanged with the checkbox state and
        /// PanelGUID, so the parent has to supply it.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        public bool isLookingUp = false;

        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }
        /// <summary>
        /// Replaced wholesale on each setDocs call; setForms reads it to exclude forms the user
        /// already has.
        /// </summary>
        public ObservableCollection<CustomFormUserAssociation> GridData { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }
        /// <summary>
        /// Local copy of the cascading isEditing value, refreshed on every parameter set.
        /// </summary>
        bool _isEditing { get; set; }
        [Inject]
        private IFileReaderService fileReaderService { get; set; }
        [Inject]
        private mibetix.MelbeVik.TimeSheetCard.TSPopup tpop { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        public bool firstNameField { get; set; } = false;
        public bool CanRenderDetails { get; set; } = false;

        /// <summary>
        /// Loaded by setDataSources from GetUserByID. setDocs and setForms read
        /// PageData.Profile.UserID, so this must be loaded before either runs.
        /// </summary>
        public ProfileData PageData { get; set; }
        public bool isVisEx { get; set; }
        public String searchName { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public string Output { get; set; }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            StateHasChanged();
        }
        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named property, then tells the EditContext
        /// that the field changed and validation state changed, so validation reruns for it. A null
        /// field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// Sends customFormUserAssociation and PageData together in one PUT. A false reply shows
        /// the error toast; a true reply shows nothing. Being async void, callers cannot await it.
        /// </summary>
        private async void OnSaveClick()
        {
            var vals = DateTimeProvider.Now;
            await httpService.setToken();

            updateUserandForms dat = new updateUserandForms()
            {
                listForms = customFormUserAssociation.ToList(),
                user = PageData

            };

            // ReferenceHandler.Preserve writes $id/$ref metadata so shared or cyclic references
            // serialize; reading with the same options expects the server to answer in that
            // format.
            var response = await _httpClient.PutAsJsonAsync("/UpdateUserAndFormsToGCM", dat, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            // The body is parsed as a JSON bool, so a non-bool body throws instead of showing the
            // toast.
            if (!await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 }))
            {
                await ToastObjE.ShowAsync();
            }


        }
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }
        /// <summary>
        /// Reloads the data through getTasks and then asks the grid to refresh its view.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            await getTasks();
            tasksDataGrid.Refresh();
        }
        public async void dClosed(bool args)
        {

        }
        /// <summary>
        /// Marks one task complete; the server's bool reply is read but not acted on, and the data
        /// is reloaded either way.
        /// </summary>
        private async void completeRem(ToDoListItems args)
        {
            await httpService.setToken();
            var result = await _httpClient.PutAsJsonAsync("/CompleteTask", args, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            var result2 = await result.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            await getTasks();
        }
        /// <summary>
        /// Same flow as completeRem, but posts to StartTask.
        /// </summary>
        private async void startRem(ToDoListItems args)
        {
            await httpService.setToken();
            var result = await _httpClient.PutAsJsonAsync("/StartTask", args, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            var result2 = await result.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            await getTasks();

        }
        /// <summary>
        /// Sends one request per item in sequence and reloads after each, so three items cause
        /// three requests and three reloads; an empty list sends nothing.
        /// </summary>
        private async void completeRems(List<ToDoListItems> args)
        {

            foreach (var rem in args)
            {
                await httpService.setToken();
                var response = await _httpClient.PutAsJsonAsync("/CompleteTask", rem, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                await getTasks();
            }
        }
        /// <summary>
        /// Same per-item sequence as completeRems, against StartTask.
        /// </summary>
        private async void startRems(List<ToDoListItems> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();
                var response = await _httpClient.PutAsJsonAsync("/StartTask", rem, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                await getTasks();
            }

        }

        private async void viewForm(CustomFormDetails args)
        {
            StateHasChanged();
        }

        public async void diagClosedPDF(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Null bytes do nothing. Otherwise it sets renderPDF, re-renders through InvokeAsync so
        /// the update runs on the renderer's context, and waits one second. Any exception in that
        /// block opens the alert dialog.
        /// </summary>
        private async void openPDF(byte[] args, string title)
        {
            if (args != null)
            {
                try
                {
                    // Encodes the bytes in base64 behind a PDF data-URL prefix.
                    var dataUrl = "data:application/pdf;base64," + Convert.ToBase64String(args);

                    renderPDF = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);

                }
                catch (Exception)
                {
                    AlertDialogs.openDialog("Unable to download the invoice pdf", "Download Invoice");

                }

            }


        }


        /// <summary>
        /// Deletes each task with its own request, reloading after every one, in list order.
        /// </summary>
        private async void deleteRems(List<ToDoListItems> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();
                var response = await _httpClient.PutAsJsonAsync("/DeleteTask", rem, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                await getTasks();
            }

        }

        private async void gridFailure(FailureEventArgs args)
        {

        }

        public void OnActionBegin(ActionEventArgs<CustomFormUserAssociation> args)
        {



        }

        /// <summary>
        /// Sets avoidSaveOnEnter when the Enter key is pressed; other keys leave the flag as it is.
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
        public int selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {



        }
        private async Task loadActionList()
        {
        }

        public async void Down(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void ClockClicked(ToDoListItems asset)
        {
            tpop._timesheetsCard.openDialog(_selTask: asset.ToDoListItemId);
        }

        private async void editTask(CustomFormUserAssociation args)
        {

        }

        /// <summary>
        /// Posts the association to DeleteUserAndForms, then reloads the grid before the dropdown.
        /// That order lets the removed form reappear as available, because setForms filters against
        /// the refreshed GridData.
        /// </summary>
        private async void deleteFormAss(CustomFormUserAssociation args)
        {
            await httpService.setToken();
            var vals = await _httpClient.PostAsJsonAsync("/DeleteUserAndForms", args, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            var result = await vals.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            await getTasks();

            await setForms();
            StateHasChanged();

        }

        /// <summary>
        /// Sends the current PageData together with the selected form id, then reloads the grid and
        /// the dropdown in the same order as deleteFormAss.
        /// </summary>
        public async void addForms(MouseEventArgs args)
        {
            if (selectVals != null)
            {
                await httpService.setToken();
                updateUserandAddForms ca = new updateUserandAddForms()
                {
                    a = this.PageData,
                    frm = selectVals,

                };

                var vals = await _httpClient.PostAsJsonAsync("/UpdateAndAddUserForm", ca, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                var result = await vals.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                await getTasks();

                await setForms();
                StateHasChanged();
            }

        }



        /// <summary>
        /// Fills the dropdown with forms the user can still be given. Any form whose FormID already
        /// appears in GridData is removed, so duplicates in the result are dropped too. A null
        /// GridData removes nothing.
        /// </summary>
        public async Task setForms()
        {
            await httpService.setToken();
            // Posts the user id as the JSON body; a null PageData or Profile throws here.
            var vals = await _httpClient.PostAsJsonAsync("/SelectAllAvailableUserFormsToAdd", PageData.Profile.UserID, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            var results = await vals.Content.ReadFromJsonAsync<List<MiniForm>>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            // Both loops walk ToList copies, so removing from results during iteration is allowed.
            // For example, with GridData FormIDs {A} and results {A, B, A}, both A entries are
            // removed, leaving {B}.
            foreach (var item in GridData?.ToList() ?? new List<CustomFormUserAssociation>())
            {
                foreach (var item2 in results.ToList())
                {
                    if (item.FormID == item2.FormID)
                    {
                        results.Remove(item2);
                    }
                }

            }

            FormDefs = results;
            StateHasChanged();
        }

        /// <summary>
        /// Reacts only to the menu item whose text is exactly "Print Forms": it fetches the
        /// selected rows and shows, then hides, the grid spinner.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Print Forms")
            {
                var data = await tasksDataGrid.GetSelectedRecordsAsync();
                await tasksDataGrid.ShowSpinnerAsync();

                await tasksDataGrid.HideSpinnerAsync();
            }

        }

        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }
        /// <summary>
        /// Reloads through setDataSources when PageData is null or its Equals check against the id
        /// is false. It returns true in every case.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData == null || PageData.Equals(selectedContacts) == false)
            {

                await setDataSources(selectedContacts);
            }

            return true;

        }

        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;


        }

        /// <summary>
        /// Turns a null search into "", shows the grid spinner, and saves the text under
        /// searchAssetFormsText so the next first render restores it. The spinner is hidden in
        /// setDocs.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            { searchText = ""; }

            await tasksDataGrid.ShowSpinnerAsync();

            await localStorage.SetItemAsync("searchAssetFormsText", searchText);
            await getTasks();
        }

        public void Input(InputEventArgs args)
        {
            var value = args.Value;

        }
        private String searchText = "";

        /// <summary>
        /// Only stores the typed text; nothing is searched until searchEntity runs.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            var value = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// StartValue and EndValue are overwritten even when one is null. They are saved and
        /// reloaded only when both dates are set.
        /// </summary>
        private async void onChange(RangePickerEventArgs<System.DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue != null)
            {
                if (EndValue != null)
                {


                    await localStorage.SetItemAsync<DateTime?>("searchAssetFormsStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchAssetFormsEndValue", EndValue);


                    await getTasks();


                    StateHasChanged();
                }
            }

        }


        public async void formsSet(Guid?[] args)
        {



        }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Always forwards true to the parent callback, whatever arg is.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// Flips isVisEx regardless of the checkbox value. expanderChanged is called only when
        /// Checked is not null, while fieldUpdatedCasc is always called.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            var vals = isVisEx;

            isVisEx = !isVisEx;


            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();

        }


        /// <summary>
        /// Loads only when both dates are set. A date earlier than 1 Aug 1755 is replaced: the
        /// start becomes now minus one year and the end becomes now. For example, a StartValue of
        /// DateTime.MinValue compares below the threshold and is reset. It returns true even when
        /// nothing was loaded.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {

                    DateTime cmp = new DateTime(1755, 8, 1);
                    if (DateTime.Compare((DateTime)StartValue, cmp) < 0)
                    {

                        StartValue = (DateTime.Now.AddYears(-1));
                    }

                    if (DateTime.Compare((DateTime)EndValue, cmp) < 0)
                    {

                        EndValue = (DateTime.Now);
                    }



                    await setDocs();
                }

            }

            return true;

        }
        /// <summary>
        /// All setup runs only on the first render. Stored search and dates are restored before any
        /// loading so that setDocs uses them.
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

                toolBarForSpare = new List<string>()
                {    "Search",  };

                var vals2 = await localStorage.GetItemAsync<String?>("searchAssetFormsText");
                searchText = vals2;
                // A stored literal "null" string is treated as no search text.
                if (searchText == "null") { searchText = null; }
                if (searchText == null)
                { searchText = ""; }
                searchName = searchText;

                searchTaskStartValue = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsStartValue");
                if (searchTaskStartValue != null)
                {
                    StartValue = searchTaskStartValue;
                }
                searchTaskEndValue = await localStorage.GetItemAsync<DateTime?>("searchAssetFormsEndValue");
                if (searchTaskEndValue != null)
                {
                    EndValue = searchTaskEndValue;
                }
                // setDataForPage already calls getTasks through setDataSources, so setDocs can run
                // twice here. The profile must be loaded before setForms, which reads its UserID.
                await setDataForPage(selContact);
                await getTasks();
                await setForms();

            }
        }
        public List<string> toolBarForSpare = new List<string>();
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        /// <summary>
        /// OnSaveClick sends this list, not GridData, as the forms to save.
        /// </summary>
        List<CustomFormUserAssociation> customFormUserAssociation = new List<CustomFormUserAssociation>();
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        /// <summary>
        /// Default range runs from one year ago to one day ahead, until restored or picked values
        /// replace it.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;

        private string ToastContent { get; set; } = "Succesfully Saved";
        private String ToastContentE { get; set; } = "Error Saving";
        public string defVal = "";
        public string nameOfString = "";


        /// <summary>
        /// Returns false without a request when the profile has no UserID. Otherwise it replaces
        /// GridData with the server's matches, hides the spinner if the grid exists, re-renders and
        /// returns true.
        /// </summary>
        public async Task<bool> setDocs()
        {

                    if (PageData.Profile.UserID != null)
            {
                await httpService.setToken();
                // The search text travels escaped in the query string, for example "a b" becomes
                // "a%20b", while the user id is the JSON body.
                var response = await _httpClient.PostAsJsonAsync("/SearchAllAssociatedUserForms?searchText=" + Uri.EscapeDataString(searchText ?? ""), PageData.Profile.UserID.Value, new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                var vals = await response.Content.ReadFromJsonAsync<List<CustomFormUserAssociation>>(new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                // A null reply makes the ObservableCollection constructor throw
                // ArgumentNullException.
                GridData = new System.Collections.ObjectModel.ObservableCollection<CustomFormUserAssociation>(vals);

                if (tasksDataGrid != null)
                {
                    await tasksDataGrid.HideSpinnerAsync();
                }

                StateHasChanged();
                return true;
            }
            return false;


        }

        public async Task<bool> setDropdownSources()
        {


                return true;

        }

        /// <summary>
        /// Fetches the profile by numeric id, stores it in PageData, then reloads the grid for that
        /// user.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {

            await httpService.setToken();
            var vals = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid.ToString(), new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            PageData = vals;

            await getTasks();

            StateHasChanged();

            return true;

        }
        /// <summary>
        /// Clears both lists and releases the .NET object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Releases only the .NET object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Same cleanup as DisposeAsync, run synchronously.
        /// </summary>
        public async void Dispose()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }
    }
}
