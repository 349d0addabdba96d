/*
 * Routed Blazor component that lists the custom forms attached to one job record, lets the user
 * search them, opens a form as a PDF, and saves the job with its forms back to the server. A host
 * sets selContact and ExpanderChangedd. On first render, setDataForPage loads the job into
 * PageData, then setDataSources and getTasks lead to setDocs, which posts the job and search text
 * and replaces GridData. BuildRenderTree shows a loader until GridData exists, then the grid, and
 * shows a tab-visibility checkbox instead of the save button while the cascaded editing flag is
 * set. Search text and the date range are kept in local storage between visits, and every request
 * first calls httpService.setToken.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Navigations;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using System.Security.Claims;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    /// <summary>
    /// The UI is built by hand in BuildRenderTree rather than from markup. Both disposal interfaces
    /// are implemented, and each one clears the grid data and action items and releases the .NET
    /// object reference.
    /// </summary>
    [Route("/Work/JobsPages/JobsFormsPage")]
    public class JobsFormsPage : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created on first render in OnAfterRenderAsync and released by DisposeAsync, Dispose or
        /// DisposeOld. Their null checks cover a component that is disposed before its first
        /// render.
        /// </summary>
        private DotNetObjectReference<JobsFormsPage>? ObjectReference;
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Filled in setDataForPage from the GetCustomFormsMini reply. It is cleared before each
        /// refill, so repeated loads do not stack duplicate entries.
        /// </summary>
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();
        /// <summary>
        /// Defaults to a window from one year ago to tomorrow. Saved values from local storage
        /// replace these on first render, and getTasks fetches only while both values are set.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Captured by the render tree only once the grid is built, so it stays null until GridData
        /// is set and the grid renders. setDocs checks it for null, while viewForm, searchEntity
        /// and additionalDetailsCreated use it directly.
        /// </summary>
        SfGrid<Activities_Items_CustomFormDetailsNID> tasksDataGrid;
        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        SfDialog DialogObj;
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;
        public ValidationMessage<Customers_Contacts> valMessage;
        SfTextBox searchBox;
        private string searchText = "";
        /// <summary>
        /// Error toast captured during render; OnSaveClick shows it when a save does not succeed.
        /// </summary>
        SfToast ToastObjE;
        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed to the toast as its Content parameter.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// openPDF uses this dialog to report an exception while preparing or opening the PDF.
        /// </summary>
        AlertDialog AlertDialogs;
        bool DlgVisible;
        bool isdisab = false;
        // Everything to do with drag files!
        ElementReference dropTargetElement;
        ElementReference dropTargetInput;

        private IFileReaderRef dropReference;
        private IFileReaderRef ipReference;
        /// <summary>
        /// Both lists start with the base drop-target class. DropClass joins a list with spaces, so
        /// {droptarget, droptarget-drag} becomes "droptarget droptarget-drag".
        /// </summary>
        private List<string> _dropClasses = new List<string> { dropTargetClass };
        private List<string> _ipdropClasses = new List<string> { dropTargetClass };

        private const string dropTargetDragClass = "droptarget-drag";
        private const string dropTargetClass = "droptarget";

        /// <summary>
        /// Nothing in this class sets it back to false, so once shown the PDF dialog stays in the
        /// render tree for later views.
        /// </summary>
        public bool canshowpdf = false;
        PDFDialog pdfDialog;

        private List<IFileInfo> DropFileList { get; } = new List<IFileInfo>();
        private List<IFileInfo> IpFileList { get; } = new List<IFileInfo>();

        /// <summary>
        /// Every request in this class awaits setToken on this service before using _httpClient.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        /// <summary>
        /// OnParametersSetAsync copies this into _isEditing, and BuildRenderTree reads only that
        /// copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        private bool avoidSaveOnEnter;

        /// <summary>
        /// Null until the first setDocs completes, and BuildRenderTree shows the loader while it is
        /// null. Each search replaces it with a new collection instead of changing it in place.
        /// </summary>
        public ObservableCollection<Activities_Items_CustomFormDetailsNID> GridData { get; set; }

        private bool _isEditing { get; set; }

        /// <summary>
        /// ClockClicked opens the timesheet dialog through this service's _timesheetsCard.
        /// </summary>
        [Inject] private mibetix.MelbeVik.TimeSheetCard.TSPopup tpop { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        public bool Clicked = false;
        [Inject] public IJSRuntime JsRuntime { get; set; }
        public bool isLookingUp = false;
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        public bool CanRenderDetails = false;
        public bool firstNameField { get; set; }

        /// <summary>
        /// The job being shown. setDataSources sets it, setDocs sends it as ParentID, viewForm
        /// reads its ActivityItemID, and OnSaveClick sends it whole.
        /// </summary>
        public Activities_Items PageData { get; set; }

        private bool selDD = false;
        /// <summary>
        /// Seeded from isVisExp on first render, flipped by exvisCheckChanged, and bound to the
        /// checkbox's Checked parameter.
        /// </summary>
        public bool isVisEx { get; set; }
        private bool isPressing = false;
        /// <summary>
        /// Bound two-way to the search box, but setDocs sends searchText instead. On first render
        /// this is set from the restored searchText, so the box shows the saved search.
        /// </summary>
        public string searchName { get; set; }
        private bool Additive { get; set; }
        private string DropClass => string.Join(" ", _dropClasses);
        private string IpDropClass => string.Join(" ", _ipdropClasses);
        public string Output { get; set; }

        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        DateTime? searchTaskStartValue = new Nullable<DateTime>();
        private Guid?[] selectVals = { };
        private Guid?[] selectUserVals = { };
        DateTime? searchTaskEndValue = new Nullable<DateTime>();


        /// <summary>
        /// Only forces a re-render.
        /// </summary>
        void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Tells the given edit context that the named property of PageData changed and that
        /// validation state changed, so validators and messages re-evaluate that field. A null
        /// field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fi = new FieldIdentifier(PageData, fieldN);
                if (fi.FieldName != null && fi.Model != null)
                {
                    args.NotifyFieldChanged(fi);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Bound to the save button as a plain Action, so Blazor's automatic re-render covers only
        /// the part before the first await. It sends the whole PageData to UpdateJobAndFormsToGCM
        /// with PUT.
        /// </summary>
        private async void OnSaveClick()
        {
            DateTime time = DateTimeProvider.Now;

            await httpService.setToken();
            // A new CancellationToken equals CancellationToken.None, so this request can never be
            // cancelled. The same applies to every request below.
            CancellationToken cancellation = new CancellationToken();

            // Preserve writes $id and $ref metadata, so an object graph with back-references
            // serializes instead of failing on a cycle. MaxDepth 128 doubles the default nesting
            // limit of 64.
            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.PutAsJsonAsync($"/UpdateJobAndFormsToGCM", PageData, optionsy, cancellation);
            // An error status or a false body shows the error toast. A true body gives no feedback.
            if (!result.IsSuccessStatusCode || !(await result.Content.ReadFromJsonAsync<bool>(optionsy)))
            {
                await ToastObjE.ShowAsync();
            }
        }

        /// <summary>
        /// Wired to the alert dialog's dialogClosed parameter; it re-renders after the dialog
        /// closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the form list, then forces the grid to redraw. tasksDataGrid is dereferenced
        /// directly here, so the grid must already have rendered.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            // need to refresh grid but nothing else

            await getTasks();

            tasksDataGrid.Refresh();
        }



        public async void dClosed(bool args)
        {
        }


        /// <summary>
        /// Marks one task complete with a PUT to CompleteTask, then reloads the form list whatever
        /// the reply says.
        /// </summary>
        private async void completeRem(ToDoListItems args)
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();

            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.PutAsJsonAsync($"/CompleteTask", args, optionsy, cancellation);

            var Date = (await result.Content.ReadFromJsonAsync<bool>(optionsy));

            // refresh tasks


            await getTasks();
        }

        /// <summary>
        /// Marks one task started with a PUT to StartTask, then reloads the form list whatever the
        /// reply says.
        /// </summary>
        private async void startRem(ToDoListItems args)
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();

            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.PutAsJsonAsync($"/StartTask", args, optionsy, cancellation);

            var Date = (await result.Content.ReadFromJsonAsync<bool>(optionsy));

            // refresh tasks


            await getTasks();
        }



        /// <summary>
        /// Sends one CompleteTask request per item, in list order, and reloads after each one.
        /// Three items mean three PUTs and three calls to getTasks, and an empty list sends nothing
        /// and reloads nothing.
        /// </summary>
        private async void completeRems(List<ToDoListItems> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();

                JsonSerializerOptions optionsy = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await _httpClient.PutAsJsonAsync($"/CompleteTask", rem, optionsy, cancellation);

                var Date = (await result.Content.ReadFromJsonAsync<bool>(optionsy));

                // refresh tasks


                await getTasks();
            }

        }

        /// <summary>
        /// Same per-item pattern as completeRems, but against StartTask. Each item gets its own
        /// token refresh, request and reload.
        /// </summary>
        private async void startRems(List<ToDoListItems> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();

                JsonSerializerOptions optionsy = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await _httpClient.PutAsJsonAsync($"/StartTask", rem, optionsy, cancellation);

                var Date = (await result.Content.ReadFromJsonAsync<bool>(optionsy));

                // refresh tasks


                await getTasks();
            }
        }

        /// <summary>
        /// Handler for a row's View button. It asks DownloadJobsheetEmail for the PDF bytes of that
        /// row's form within the current job, then passes them to openPDF.
        /// </summary>
        private async void viewForm(Activities_Items_CustomFormDetailsNID args)
        {
            // need to download the PDF file

            await tasksDataGrid.ShowSpinnerAsync();
            // The request pairs the shown job's ActivityItemID with the clicked row's FormID.
            downloadJobSformsData thingC = new downloadJobSformsData();
            thingC.aaccIDs = PageData.ActivityItemID;
            thingC.FormIDs = args.FormID;
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.PostAsJsonAsync($"/DownloadJobsheetEmail", thingC, options, cancellation);
            var output = (await result.Content.ReadFromJsonAsync<byte[]>(options));

            // openPDF is async void, so this call returns at its first await and the spinner is
            // hidden before the dialog opens. A null reply opens nothing.
            openPDF(output, args.TitleText);

            await tasksDataGrid.HideSpinnerAsync();


            StateHasChanged();
        }

        public async void diagClosedPDF(bool args)
        {
            // re fresh widgets
            StateHasChanged();
        }

        /// <summary>
        /// Turns the bytes into a base64 data URI: every three bytes become four characters after
        /// the data:application/pdf;base64, prefix. The dialog is opened with that URI and the form
        /// title.
        /// </summary>
        private async void openPDF(byte[] args, string title)
        {
            if (args != null)
            {
                try
                {
                    string base64Pdf = "data:application/pdf;base64," + Convert.ToBase64String(args);
                    // Setting canshowpdf adds PDFDialog to the render tree, and the following
                    // render captures pdfDialog. The one-second delay gives that render time to
                    // finish before openDialog uses the reference.
                    canshowpdf = true;

                    // re fresh widgets
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);
                    pdfDialog.openDialog(base64Pdf, title);
                }
                catch (Exception e)
                {
                    // Any exception from the conversion, the render or the dialog call lands in
                    // this alert instead of escaping the async void method.
                    AlertDialogs.openDialog("Unable to download the invoice pdf", "Download Invoice");
                }

            }

        }


        /// <summary>
        /// Deletes the tasks one at a time through DeleteTask and reloads the list after each, like
        /// completeRems.
        /// </summary>
        private async void deleteRems(List<ToDoListItems> args)
        {

            foreach (var rem in args)
            {
                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();

                JsonSerializerOptions optionsy = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var result = await _httpClient.PutAsJsonAsync($"/DeleteTask", rem, optionsy, cancellation);

                var Date = (await result.Content.ReadFromJsonAsync<bool>(optionsy));

                // refresh tasks

                await getTasks();
            }
        }

        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {
        }

        private async void editTask(Activities_Items_CustomFormDetailsNID args)
        {
        }

        public void OnActionBegin(Syncfusion.Blazor.Grids.ActionEventArgs<Activities_Items_CustomFormDetailsNID> args)
        {
        }

        /// <summary>
        /// Records an Enter key press by setting avoidSaveOnEnter; nothing in this class clears it.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            // Reacts only to the menu item whose text is exactly "Print Forms".
            if (args.Item.Text == "Print Forms")
            {
                var expObj = await tasksDataGrid.GetSelectedRecordsAsync();

                await tasksDataGrid.ShowSpinnerAsync();

                await tasksDataGrid.HideSpinnerAsync();
            }
        }
        /// <summary>
        /// When this is true at first render, OnAfterRenderAsync loads selContact once and then
        /// sets it back to false.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public long selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        private async Task loadActionList()
        {
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void ClockClicked(ToDoListItems asset)
        {
            // here we need to open timer handle
            tpop._timesheetsCard.openDialog(null, asset.ToDoListItemId);
        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Loads the job by id through GetActivityItemById and hands it to setDataSources, which
        /// also fetches the grid rows. It then rebuilds FormDefs from GetCustomFormsMini and
        /// returns true whether or not a fetch ran.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            // The fetch is skipped only when PageData exists and its Equals reports a match with
            // the id.
            if (PageData == null || !PageData.Equals(selectedContactsid))
            {
                // get from API

                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();

                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // The id is appended as its decimal text, so 42 gives ?id=42.
                var thing = await _httpClient.GetFromJsonAsync<Activities_Items>($"/GetActivityItemById?id=" + selectedContactsid.ToString(), options, cancellation);

                await setDataSources(thing);

                FormDefs.Clear();


                await httpService.setToken();
                CancellationToken cancellations = new CancellationToken();

                JsonSerializerOptions options2 = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // Posts an empty string as the body; the returned list fully replaces the contents
                // of FormDefs.
                var result = await _httpClient.PostAsJsonAsync($"/GetCustomFormsMini", "", options2, cancellations);

                var forms = (await result.Content.ReadFromJsonAsync<List<MiniForm>>(options2));

                foreach (var x in forms)
                {
                    FormDefs.Add(x);
                }

            }

            return true;
        }

        /// <summary>
        /// Runs on every parameter or cascading-value update, keeping _isEditing in step with the
        /// cascaded editing flag.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Search button handler. It turns null text into empty text, shows the grid spinner, saves
        /// the text under searchJobsFormsText, then refetches. setDocs is what hides the spinner,
        /// and it runs only when both dates have values.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await tasksDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync("searchJobsFormsText", searchText);
            await getTasks();
        }

        public void Input(InputEventArgs args)
        {
            var text = args.Value;
        }

        /// <summary>
        /// Copies the committed text box value into searchText. Nothing is fetched until the search
        /// button calls searchEntity.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            string search = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Handles a new date range from a range picker. Both dates are stored on the component
        /// even if one is null, but they are saved and the list is refetched only when both are
        /// set.
        /// </summary>
        private async void onChange(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    await localStorage.SetItemAsync("searchJobsFormsStartValue", StartValue);

                    await localStorage.SetItemAsync("searchJobsFormsEndValue", EndValue);

                    await getTasks();

                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Replaces PageData and reloads its forms. PageData must be set before getTasks, because
        /// setDocs sends it as ParentID.
        /// </summary>
        public async Task<bool> setDataSources(Activities_Items selectedContacts)
        {

            PageData = selectedContacts;
            await getTasks();
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Posts the job and the search text to SearchJobQuoteCustomForms2 and wraps the reply in a
        /// new ObservableCollection. The date range is not part of this request.
        /// </summary>
        public async Task<bool> setDocs()
        {
            searchJobQuoteFormsData2 thing = new searchJobQuoteFormsData2();
            thing.ParentID = PageData;
            thing.SearchText = searchText;
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();

            JsonSerializerOptions optionsy = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var result = await _httpClient.PostAsJsonAsync($"/SearchJobQuoteCustomForms2", thing, optionsy, cancellation);
            var forms = (await result.Content.ReadFromJsonAsync<List<Activities_Items_CustomFormDetailsNID>>(optionsy));
            GridData = new ObservableCollection<Activities_Items_CustomFormDetailsNID>(forms);

            // The grid is not rendered before the first GridData arrives, so this is null during
            // the first load.
            if (tasksDataGrid != null)
            {
                await tasksDataGrid.HideSpinnerAsync();
            }


            StateHasChanged();

            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Forwards every call to the parent's fieldUpdatedCasc with true and ignores arg.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so the checkbox and isVisEx must stay in
        /// step. The parent receives the actual checked value with PanelGUID only when it is not
        /// null, and fieldUpdatedCasc is called in every case.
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

        /// <summary>
        /// Fetches only when both dates are set, and resets any date earlier than the fixed minimum
        /// first. A start of DateTime.MinValue becomes one year before now, and an end of
        /// DateTime.MinValue becomes now. Returns true either way.
        /// </summary>
        public async Task<bool> getTasks()
        {
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    DateTime minimum = new DateTime(1755, 8, 1, 0, 0, 0);
                    if (DateTime.Compare(StartValue.Value, minimum) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare(EndValue.Value, minimum) < 0)
                    {
                        EndValue = DateTime.Now;
                    }
                    await setDocs();
                }
            }
            return true;
        }

        /// <summary>
        /// All first-render setup lives here, since OnInitializedAsync is empty. The initial load
        /// runs before the saved search text and dates are read, so that first fetch uses the field
        /// defaults and the restored values apply from the next fetch.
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
                    await setDataForPage(selContact);
                }

                await loadActionList();

                toolBarForSpare = new List<string>() { "Search" };

                var serializedComponentState = await localStorage.GetItemAsync<string>("searchJobsFormsText");

                searchText = serializedComponentState;
                // A stored value that reads as the text "null" is treated as no value, and either
                // case ends up as an empty string.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }

                // Nothing after this restore calls StateHasChanged, so the search box shows the
                // restored text at the next render.
                searchName = searchText;

                // Each date is restored separately and only when a value was saved; onChange saves
                // them only in pairs.
                searchTaskStartValue = await localStorage.GetItemAsync<DateTime?>("searchJobsFormsStartValue");

                if (searchTaskStartValue.HasValue)
                {
                    StartValue = searchTaskStartValue;
                }

                searchTaskEndValue = await localStorage.GetItemAsync<DateTime?>("searchJobsFormsEndValue");

                if (searchTaskEndValue.HasValue)
                {
                    EndValue = searchTaskEndValue;
                }
            }
        }

        /// <summary>
        /// Releases only the object reference and leaves GridData and ActionItems as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Render-tree sequence numbers must stay fixed per source position for Blazor's diffing,
        /// so a new element needs its own unused number. The alert dialog and error toast come
        /// first, then the main container with the optional checkbox, the loader or the grid, and
        /// the PDF dialog.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // Reference captures fill their fields only after a render completes, so AlertDialogs
            // and ToastObjE are null before the first render.
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "id", "targetAssetsFormsPage");

            builder.OpenComponent<SfToast>(6);
            builder.AddComponentParameter(7, "Title", "Info");
            builder.AddComponentParameter(8, "CssClass", "ToastTopE");
            builder.AddComponentParameter(9, "Timeout", 1500);
            builder.AddComponentParameter(10, "ShowCloseButton", true);
            builder.AddComponentParameter(11, "ShowProgressBar", true);
            builder.AddComponentParameter(12, "Icon", "e-meeting");
            builder.AddComponentParameter(13, "Content", ToastContentE);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)BuildToastSettings);
            builder.AddComponentReferenceCapture(25, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // In editing mode only the tab-visibility checkbox appears above the grid, and the
            // save button further down is left out.
            if (_isEditing)
            {
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "row mt-3 ml-2");
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(30);
                builder.AddComponentParameter(31, "Label", "Tab Visibility");
                builder.AddComponentParameter(32, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddComponentParameter(33, "Checked", (bool?)isVisEx);
                builder.AddComponentParameter(34, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, new Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(exvisCheckChanged)));
                builder.AddComponentReferenceCapture(35, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.AddMarkupContent(36, "<div class=\"row mt-3 ml-1\"></div>\n\n    ");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "container-fluid mt-3");
            // CubeLoader is shown until setDocs first sets GridData; the grid and the save button
            // exist only after that.
            if (GridData == null)
            {
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(39);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfGrid<Activities_Items_CustomFormDetailsNID>>(40);
                builder.AddComponentParameter(41, "ID", "CompletedFormsDG");
                builder.AddComponentParameter(42, "AllowResizing", false);
                builder.AddComponentParameter(43, "GridLines", Syncfusion.Blazor.Grids.GridLine.None);
                builder.AddComponentParameter(44, "DataSource", GridData);
                builder.AddComponentParameter(45, "Height", "400px");
                builder.AddComponentParameter(46, "AllowPaging", true);
                builder.AddComponentParameter(47, "AllowSorting", false);
                builder.AddComponentParameter(48, "AllowFiltering", true);
                builder.AddAttribute(49, "ChildContent", (RenderFragment)BuildGridContent);
                builder.AddComponentReferenceCapture(158, value => tasksDataGrid = (SfGrid<Activities_Items_CustomFormDetailsNID>)value);
                builder.CloseComponent();

                if (!_isEditing)
                {
                    builder.OpenComponent<SfButton>(159);
                    // OnSaveClick is async void, wrapped as a plain Action for the click callback.
                    builder.AddComponentParameter(160, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnSaveClick)));
                    builder.AddComponentParameter(161, "Disabled", isdisab);
                    builder.AddComponentParameter(162, "CssClass", "e-success");
                    builder.AddAttribute(163, "ChildContent", (RenderFragment)(saveText => saveText.AddContent(164, "Save")));
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(165, "\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            builder.AddMarkupContent(166, @"<style>            html,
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

             .multiline{
        margin-top: 10px;
        width: 400px;

    }
</style>");

            // Built once openPDF sets canshowpdf; openPDF then opens it with the form's PDF.
            if (canshowpdf)
            {
                builder.OpenComponent<PDFDialog>(167);
                builder.AddComponentParameter(168, "dialogClosed", new Action<bool>(diagClosedPDF));
                builder.AddComponentReferenceCapture(169, value => pdfDialog = (PDFDialog)value);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Child content of the error toast: it fades in, fades out, and sits at the right edge.
        /// </summary>
        private void BuildToastSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ToastAnimationSettings>(15);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(17);
                animation.AddComponentParameter(18, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(20);
                animation.AddComponentParameter(21, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<ToastPosition>(23);
            builder.AddComponentParameter(24, "X", "Right");
            builder.CloseComponent();
        }

        /// <summary>
        /// Grid setup: only in-place editing is allowed, action begin and failure go to handlers,
        /// and a toolbar holds the search box. Paging shows ten rows, filters use menus, and
        /// multi-selection goes through the checkbox column only.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(50);
            builder.AddComponentParameter(51, "AllowAdding", false);
            builder.AddComponentParameter(52, "AllowEditing", true);
            builder.AddComponentParameter(53, "AllowDeleting", false);
            builder.AddComponentParameter(54, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<Activities_Items_CustomFormDetailsNID>>(56);
            builder.AddComponentParameter(57, "OnActionBegin", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<Activities_Items_CustomFormDetailsNID>>(this, new Action<Syncfusion.Blazor.Grids.ActionEventArgs<Activities_Items_CustomFormDetailsNID>>(OnActionBegin)));
            builder.AddComponentParameter(58, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, new Action<Syncfusion.Blazor.Grids.FailureEventArgs>(gridFailure)));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(60);
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(62);
                toolbar.AddAttribute(63, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(64);
                    items.AddComponentParameter(65, "Width", "120");
                    items.AddComponentParameter(66, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                    items.AddAttribute(67, "Template", (RenderFragment)BuildSearchTemplate);
                    items.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(89);
            builder.AddComponentParameter(90, "PageSize", 10);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(92);
            builder.AddComponentParameter(93, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(95);
            builder.AddComponentParameter(96, "CheckboxOnly", true);
            builder.AddComponentParameter(97, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
            builder.AddComponentParameter(98, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(100);
            builder.AddAttribute(101, "ChildContent", (RenderFragment)BuildGridColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// The text box binds searchName two-way and sends committed changes to searchChanged,
        /// which fills searchText. The icon button then runs searchEntity, so typing alone starts
        /// no search.
        /// </summary>
        private void BuildSearchTemplate(RenderTreeBuilder builder)
        {
            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "ml-4");
            builder.AddAttribute(70, "title", "Search using entered text");

            builder.OpenComponent<SfTextBox>(71);
            builder.AddComponentParameter(72, "Placeholder", "Search");
            builder.AddComponentParameter(73, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, new Action<ChangedEventArgs>(searchChanged)));
            builder.AddComponentParameter(74, "CssClass", "SearchOperationsDDDC");
            builder.AddComponentParameter(75, "ShowClearButton", true);
            builder.AddComponentParameter(76, "Input", EventCallback.Factory.Create<InputEventArgs>(this, new Action<InputEventArgs>(Input)));
            builder.AddComponentParameter(77, "Value", searchName);
            builder.AddComponentParameter(78, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => searchName = value)));
            builder.AddComponentParameter(79, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(80, value => searchBox = (SfTextBox)value);
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(82);
            builder.AddComponentParameter(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(searchEntity)));
            builder.AddComponentParameter(84, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddComponentParameter(85, "IsPrimary", true);
            builder.AddAttribute(86, "ChildContent", (RenderFragment)(icon => icon.AddMarkupContent(87, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Columns in order: the selection checkbox, the Edit and View buttons, the hidden FormID
        /// key, the form title, and the job name.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(102);
            builder.AddComponentParameter(103, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
            builder.AddComponentParameter(104, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            builder.AddComponentParameter(105, "AutoFit", false);
            builder.AddComponentParameter(106, "AllowResizing", false);
            builder.AddComponentParameter(107, "MinWidth", "50");
            builder.AddComponentParameter(108, "Width", "50");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(110);
            builder.AddComponentParameter(111, "HeaderText", "Edit");
            builder.AddComponentParameter(112, "Width", "80");
            builder.AddComponentParameter(113, "MinWidth", "80");
            builder.AddAttribute(114, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenElement(115, "div");
                cell.OpenComponent<SfButton>(116);
                cell.AddComponentParameter(117, "CssClass", "e-link");
                // Each cell template casts the grid's row context to the form type; the Edit
                // button passes that row to editTask.
                cell.AddComponentParameter(118, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => editTask(context as Activities_Items_CustomFormDetailsNID))));
                cell.AddAttribute(119, "ChildContent", (RenderFragment)(text => text.AddContent(120, "Edit")));
                cell.CloseComponent();
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(122);
            builder.AddComponentParameter(123, "HeaderText", "View");
            builder.AddComponentParameter(124, "Width", "80");
            builder.AddComponentParameter(125, "AllowEditing", false);
            builder.AddComponentParameter(126, "MinWidth", "100");
            builder.AddAttribute(127, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenElement(128, "div");
                cell.OpenComponent<SfButton>(129);
                cell.AddComponentParameter(130, "CssClass", "e-link");
                // View passes the clicked row to viewForm, which downloads that form's PDF and
                // opens it.
                cell.AddComponentParameter(131, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => viewForm(context as Activities_Items_CustomFormDetailsNID))));
                cell.AddAttribute(132, "ChildContent", (RenderFragment)(text => text.AddContent(133, "View")));
                cell.CloseComponent();
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(135);
            builder.AddComponentParameter(136, "Field", "FormID");
            builder.AddComponentParameter(137, "HeaderText", "FormID");
            // FormID is the hidden primary key the grid uses to identify rows during editing and
            // selection.
            builder.AddComponentParameter(138, "IsPrimaryKey", true);
            builder.AddComponentParameter(139, "Visible", false);
            builder.AddComponentParameter(140, "AllowEditing", false);
            builder.AddComponentParameter(141, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
            builder.AddComponentParameter(142, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(144);
            builder.AddComponentParameter(145, "Field", "TitleText");
            builder.AddComponentParameter(146, "HeaderText", "Form Name");
            builder.AddComponentParameter(147, "AllowEditing", false);
            builder.AddComponentParameter(148, "Width", "400");
            builder.AddComponentParameter(149, "Visible", true);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(151);
            builder.AddComponentParameter(152, "HeaderText", "Job Name");
            builder.AddComponentParameter(153, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            builder.AddComponentParameter(154, "Width", "400");
            builder.AddAttribute(155, "Template", (RenderFragment<object>)(context => cell =>
            {
                var form = context as Activities_Items_CustomFormDetailsNID;
                // Rows whose ActivityItem is null get an empty cell instead of a job name.
                if (form.ActivityItem != null)
                {
                    cell.OpenElement(156, "div");
                    cell.AddContent(157, form.ActivityItem.ActivityItemName);
                    cell.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Clears the shared lists and releases the object reference; the null check covers a
        /// component whose first render never ran.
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
        /// Same cleanup as DisposeAsync, for callers that dispose synchronously.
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
    }
}
