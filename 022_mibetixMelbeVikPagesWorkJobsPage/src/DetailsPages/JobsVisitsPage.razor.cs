/*
 * Shows the visits (day items) of one job as a Kanban board whose columns follow each visit's
 * status and whose swimlanes follow its assignee, with an edit dialog and a gap scheduler dialog
 * as child components. On first render it restores the search text and date range from local
 * storage and loads visits through getTasks, which calls setVisits to fetch the job's visits and
 * turn each one into a TasksModel card. Dragging a card sets the visit's OnHold, InProgress and
 * Complete flags and date fields to match the target column and posts the visit back to the
 * server. Opening the edit dialog relies on an order of calls: canshowedit is set, the component
 * re-renders so JobsVisitsEditPage is created and its reference captured, and only then is
 * openDialog called. GridVisits, GridData and the static _users list are shared state that the
 * load, delete and dispose paths all read or clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Kanban;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Tewr.Blazor.FileReader;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.MelbeVik.TimeSheetCard;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Lists;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{

    /// <summary>
    /// TItem is the job handed in by the parent: job() and setVisits accept either an
    /// Activities_Items record or a value that Convert.ToInt64 turns into the job key.
    /// </summary>
    [Route("/Work/JobsPages/JobsVisitsPage")]
    public class JobsVisitsPage<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Id and display-name pair; loadUsersList builds one of these from each user the server
        /// returns.
        /// </summary>
        public class UserL
        {
            public Guid ID { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Passed to the edit page as its fieldUpdatedCasc callback and forwarded to this
        /// component's own fieldUpdatedCasc parameter, always with true whatever arg holds.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Only re-renders; the change value in arg is not read.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }

        /// <summary>
        /// Every server request in this file is preceded by await httpService.setToken(), so the
        /// HttpClient call goes out after that step completes.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Both cascading lists are cascaded again, under the same names, to the edit page and the
        /// gap scheduler in BuildRenderTree.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Created on first render and disposed by DisposeOld, Dispose and DisposeAsync; the null
        /// checks there cover disposal before any render.
        /// </summary>
        private DotNetObjectReference<JobsVisitsPage<TItem>> ObjectReference;

        /// <summary>
        /// Read once, on first render, into isVisEx; later changes to this parameter do not reach
        /// isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing on each parameter set; _isEditing decides whether the Tab
        /// Visibility checkbox is rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }

        [Parameter] public string PanelGUID { get; set; }

        private bool _isEditing { get; set; }

        /// <summary>
        /// Flipped by exvisCheckChanged and shown as the checkbox's Checked value.
        /// </summary>
        public bool isVisEx { get; set; } = false;
        public string searchName { get; set; }

        /// <summary>
        /// Null until setVisits first runs; while null the page renders the CubeLoader instead of
        /// the board.
        /// </summary>
        public List<Activities_Items_Day> GridData { get; set; }

        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Captured only while canshowedit is true, because the edit page is rendered only then;
        /// every open-edit path sets canshowedit and re-renders before using this field.
        /// </summary>
        JobsVisitsEditPage jobsVisitsEditPage;
        /// <summary>
        /// The gap scheduler is rendered on every pass, so this reference is available once the
        /// first render has completed.
        /// </summary>
        JobsGapsScheduler jobsGapsScheduler;

        AlertDialog AlertDialogs;
        SfDialog DialogObj;
        EditForm mainForm;
        public ValidationMessage<Customers_Contacts> valMessage;

        public string defVal;
        public string nameOfString;

        /// <summary>
        /// Column key the dragged card had when the drag began, compared in dragStopEventHandler.
        /// </summary>
        private string trackedStartStatus;
        public TimeSpan? CustomTimeValue;
        /// <summary>
        /// Set to true by each path that opens the edit dialog and not reset anywhere in this file,
        /// so the edit page stays in the render tree once it has been shown.
        /// </summary>
        public bool canshowedit;
        public bool canshowplan;
        public bool Clicked;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private bool isPressing;


        /// <summary>
        /// Records the first dragged card's Status before the move, so dragStopEventHandler can
        /// tell a card that really entered Open from one dropped back into Open.
        /// </summary>
        public void dragStartEventHandler(Syncfusion.Blazor.Kanban.DragEventArgs<TasksModel> args)
        {
            trackedStartStatus = args.Data[0].Status;
        }


        SfGrid<Activities_Items_Day> tasksDataGrid;


        public object UserIDEditParams;

  

        /// <summary>
        /// Reads the first dragged card's Status as the column it was dropped in, rewrites the
        /// visit's flags and dates to match, and posts the visit to /UpdateVisitItem; the bool
        /// reply is read but not used. Each status has its own if block, so exactly one block runs
        /// for a known status and none for any other value. The flags set here are the ones
        /// setVisits reads back, so after a reload the card lands in the column chosen here, as
        /// long as DayItemDate agrees.
        /// </summary>
        public async void dragStopEventHandler(Syncfusion.Blazor.Kanban.DragEventArgs<TasksModel> args)
        {
            Console.WriteLine(args.Data[0].Id);
            
            // Only a move into Open from another column, with a job loaded, is handled here;
            // dropping an Open card back into Open changes nothing.
            if (args.Data[0].Status == "Open" && trackedStartStatus != "Open" && PageData != null)
            {
                args.Data[0].day.OnHold = false;
                args.Data[0].day.InProgress = false;
                args.Data[0].day.Complete = false;
                // A non-null date with all three flags false is what setVisits maps to Open, so
                // stamping today's UTC date keeps the card in To Do after a reload.
                args.Data[0].day.DayItemDate = DateOnly.FromDateTime(DateTime.UtcNow);

                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", args.Data[0].day, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                // The job is fetched after the save and handed to the gap scheduler so a time slot
                // can be picked for the visit that has just become Open.
                dynamic dyn = await job();
                jobsGapsScheduler.openDialog(dyn);
            }
           
            // Clearing DayItemDate is what sends the card to Backlog on reload, because setVisits
            // checks for a null date before any flag.
            if (args.Data[0].Status == "Backlog")
            {
                args.Data[0].day.OnHold = false;
                args.Data[0].day.InProgress = false;
                args.Data[0].day.Complete = false;
                args.Data[0].day.DayItemDate = null;

                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", args.Data[0].day, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            }
            // DayItemDate is left unchanged here, so a visit without a date still maps to Backlog
            // on reload even though OnHold is now true.
            if (args.Data[0].Status == "OnHold")
            {

                args.Data[0].day.OnHold = true;
                args.Data[0].day.InProgress = false;
                args.Data[0].day.Complete = false;

                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", args.Data[0].day, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            }
            // Arrival is stamped in UTC; ArrivalTime keeps hours, minutes and seconds with
            // fractions dropped, for example 14:05:09.874 becomes 14:05:09, while ArrivalDate
            // keeps the full UTC timestamp.
            if (args.Data[0].Status == "InProgress")
            {
                args.Data[0].day.OnHold = false;
                args.Data[0].day.InProgress = true;
                args.Data[0].day.Complete = false;
                args.Data[0].day.ArrivalTime = TimeOnly.FromTimeSpan(new TimeSpan(DateTime.UtcNow.Hour, DateTime.UtcNow.Minute, DateTime.UtcNow.Second));
                args.Data[0].day.ArrivalDate = DateTime.UtcNow;
                
                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", args.Data[0].day, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            }
            // Departure is stamped the same way as arrival: DepartureTime is truncated to whole
            // seconds in UTC and DepartDate holds the full UTC timestamp.
            if (args.Data[0].Status == "Complete")
            {
                args.Data[0].day.OnHold = false;
                args.Data[0].day.InProgress = false;
                args.Data[0].day.Complete = true;
                args.Data[0].day.DepartureTime = TimeOnly.FromTimeSpan(new TimeSpan(DateTime.UtcNow.Hour, DateTime.UtcNow.Minute, DateTime.UtcNow.Second));
                args.Data[0].day.DepartDate = DateTime.UtcNow;
                
                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", args.Data[0].day, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            }
        }

        /// <summary>
        /// The job this tab shows: JobsDetails passes the job's key (TItem long), so the job is read
        /// by that key for the edit page and the gaps scheduler.
        /// </summary>
        private async Task<Activities_Items> job()
        {
            // A record that is already held is returned as it is, with no request sent.
            if (PageData is Activities_Items a) { return a; }
            await httpService.setToken();
            return await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + Convert.ToInt64(PageData), new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
        }

        /// <summary>
        /// The scheduler's passSelect callback; only selDate and Duration are used, and the edit
        /// dialog opens with no day item, so the visit it shows is a new one for that date and
        /// length. Id, the gap lists and userID are not read. Nothing happens without a job loaded.
        /// </summary>
        public async void passedGapSelection(DateTime selDate, int Id, List<TimeSpan?> gapStartTime, List<TimeSpan?> gapEndTime, List<Guid?> userID, TimeSpan? Duration)
        {
            if (PageData != null)
            {

                dynamic dyn = await job();

                canshowedit = true;
                // The re-render has to run first so JobsVisitsEditPage is created and its
                // reference captured. On platforms other than Android and iOS the code then waits
                // one second before calling openDialog.
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                jobsVisitsEditPage.openDialog(dyn, null, selDate, Duration);
            }
        
        }
        /// <summary>
        /// Bound to the alert dialog's dialogClosed callback; it only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }


        /// <summary>
        /// Raises a field-changed and a validation-state notification on args for the property
        /// named fieldN of PageData. With fieldN null it does nothing, and PageData serves as the
        /// FieldIdentifier model.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier id = new FieldIdentifier(PageData, fieldN);
                if (id.FieldName != null && id.Model != null)
                {
                    args.NotifyFieldChanged(id);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// Bound as the edit page's additionalDetailsCreated callback and has an empty body.
        /// </summary>
        public async void additionalDetailsCreated(bool refresh)
        {
            
        }


        /// <summary>
        /// The scheduler's additionalDetailsCreated callback: when a job is loaded it opens the
        /// edit dialog on the day item in Item3, using the same render-then-delay order as the
        /// other open paths. Item1 and Item2 are not read. The reload and board refresh after it
        /// run even when no job is loaded.
        /// </summary>
        public async void gapsDetailsCreated(Tuple<DateTime, DateTime, Activities_Items_Day> data)
        {

            if (PageData != null)
            {

                dynamic dyn = await job();

                canshowedit = true;
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                jobsVisitsEditPage.openDialog(dyn, data.Item3);
            }

            // Reloads visits from the server and refreshes the board so it shows the server's
            // current state.
            await getTasks();
            visitKB.Refresh();

        }
        /// <summary>
        /// Bound as dialogClosed on both the edit page and the gap scheduler, and has an empty
        /// body.
        /// </summary>
        public async void dClosed(bool args)
        {
          
        }

        /// <summary>
        /// Runs when the edit page reports a save: it closes the scheduler's dialog if the
        /// scheduler is rendered, reloads visits, refreshes the board, waits one second on
        /// platforms other than Android and iOS, then re-renders.
        /// </summary>
        public async void dSaved(bool args)
        {

            if (jobsGapsScheduler != null)
            { 
            jobsGapsScheduler.clostA();
            }
            await getTasks();
            visitKB.Refresh();
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await InvokeAsync(() => StateHasChanged());
        }

        /// <summary>
        /// Static, so one list is shared by every instance of the same closed
        /// JobsVisitsPage&lt;TItem&gt; type. loadUsersList appends without clearing first, so each
        /// call adds a further set of entries; Dispose and DisposeAsync empty it.
        /// </summary>
        static List<UserL> _users = new List<UserL>();
        /// <summary>
        /// Fetches all company users through one POST and appends an entry for each one, so a user
        /// with a null UserID is stored with Guid.Empty as its ID.
        /// </summary>
        private async Task loadUsersList()
        {


            await httpService.setToken();
            UserL ul;

            // An empty search string with no hierarchy and no team filter is sent, and the
            // endpoint's result is taken as the full user list.
            getProfileDataSimpleData dd = new() { searcharg = "", HierarchyVal = null, teamID = null };
            List<mibetix.shared.ModelsEx.MiniUser> result = await (await this._httpClient.PostAsJsonAsync<getProfileDataSimpleData>("/GetAllCompanyUsersMiniSimpleTask", dd, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<List<mibetix.shared.ModelsEx.MiniUser>>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            foreach (mibetix.shared.ModelsEx.MiniUser mu in result)
            {
                ul = new UserL();
                ul.ID = mu.UserID.GetValueOrDefault();
                ul.Text = mu.Fullname;
                _users.Add(ul);
            }
        }

        /// <summary>
        /// Posts the visit to /DeleteVisit, ignores the bool reply, and reloads through getTasks;
        /// setVisits re-renders at the end, which redraws the board from the rebuilt GridVisits.
        /// </summary>
        private async void deleteRem(Activities_Items_Day args)
        {
            await httpService.setToken();
            bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/DeleteVisit", args, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            await getTasks();
         
        }

        /// <summary>
        /// Deletes each visit in turn and runs a full reload after every delete, so three visits
        /// mean three delete requests and three complete reloads, each with its own per-user name
        /// lookups.
        /// </summary>
        private async void deleteRems(List<Activities_Items_Day> args)
        {
            foreach (Activities_Items_Day rem in args)
            {
                await httpService.setToken();
                bool data = await (await this._httpClient.PostAsJsonAsync<Activities_Items_Day>("/DeleteVisit", rem, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                await getTasks();

            }

        }



        /// <summary>
        /// Bound to nothing shown here and has an empty body.
        /// </summary>
        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {
        }

        /// <summary>
        /// Set to a single "Search" entry on first render.
        /// </summary>
        public List<string> toolBarForSpare;

        #region Additional Functions

        private bool avoidSaveOnEnter;

        /// <summary>
        /// An Enter key sets avoidSaveOnEnter to true; no other key changes it.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter") avoidSaveOnEnter = true;
        }

        #endregion Additional Functions

        /// <summary>
        /// When true at first render it is set back to false and selContact is loaded through
        /// setDataForPage, before the stored filters are restored.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; }

        [Parameter] public TItem selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        public bool firstNameField { get; set; }

        /// <summary>
        /// Invoked by exvisCheckChanged with the checkbox state and PanelGUID.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        /// <summary>
        /// Invoked directly, with no null check, by fieldUpdated and exvisCheckChanged, so the
        /// parent must supply it.
        /// </summary>
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }

        [Inject] private IFileReaderService fileReaderService { get; set; }
        [Inject] private mibetix.MelbeVik.TimeSheetCard.TSPopup tpop { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Backing field for PageData; setDataSources is the place in this file that assigns it.
        /// </summary>
        TItem _PageData;

        public TItem PageData
        {
            get
            {
                return _PageData;
            }
            set
            {
                _PageData = value;
            }
        }

        /// <summary>
        /// The default range runs from one year ago to tomorrow, and stored values replace it on
        /// first render. getTasks loads visits only when both ends are set, while setVisits sends
        /// only the job key to the server.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// loadActionList appends two entries to this list on first render; the dispose methods
        /// clear it.
        /// </summary>
        public System.Collections.Generic.List<DropDownMenuItem> ActionItems = new System.Collections.Generic.List<DropDownMenuItem>();

        private async Task loadActionList()
        {
            // MoreClick matches these texts exactly. It has a branch for "Show Availability" and
            // none for "Auto assign to next Available".
            ActionItems.Add(new DropDownMenuItem() { Text = "Auto assign to next Available" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Show Availability" });

        }


        /// <summary>
        /// Sets Clicked to true; nothing in this file sets it back.
        /// </summary>
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// The Create button's handler: it opens the edit dialog for the current job with no day
        /// item, which is the path for adding a visit. It does nothing when no job is loaded.
        /// </summary>
        public async void CreateTask(MouseEventArgs args)
        {


            if (PageData != null)
            {

                dynamic dyn = await job();

                canshowedit = true;
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                jobsVisitsEditPage.openDialog(dyn, null);
            }
        }
        /// <summary>
        /// Opens the edit dialog on the card's own day item, with the same render-then-delay order
        /// as CreateTask.
        /// </summary>
        private async void editTask(Activities_Items_Day args)
        {

            if (PageData != null)
            {

                dynamic dyn = await job();

                canshowedit = true;
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                jobsVisitsEditPage.openDialog(dyn, args);
            }
        }

        /// <summary>
        /// Opens the gap scheduler for the current job when "Show Availability" is chosen and a job
        /// is loaded; other menu texts do nothing.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

            if (args.Item.Text == "Show Availability")
            {



                if (PageData != null)
                {

                    dynamic dyn = await job();

                    jobsGapsScheduler.openDialog(dyn);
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
        /// Reloads only when no job is held yet or the new value is not equal to the held one by
        /// TItem's Equals. For example, passing key 42 twice calls setDataSources only the first
        /// time. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(TItem selectedContacts)
        {
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }

            return true;
        }

        /// <summary>
        /// Copies the cascading edit flag on each parameter update, so the checkbox row follows the
        /// parent's edit state on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            this._isEditing = isEditing;
        }

        #region Search

        string searchText;
        SfTextBox searchBox;
        /// <summary>
        /// A null search is stored as an empty string before it is written to local storage under
        /// searchVisitsText, which is the key first render reads back; then visits are reloaded.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            await localStorage.SetItemAsync("searchVisitsText", searchText);
            await getTasks();
        }

        /// <summary>
        /// Reads the typed value into a local and keeps nothing.
        /// </summary>
        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            string val = args.Value;
        }

        /// <summary>
        /// Updates searchText only; the value is persisted when searchEntity runs.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            string val = args.Value;
            searchText = args.Value;
        }

        SfKanban<TasksModel> visitKB;

        /// <summary>
        /// Takes both ends of the picked range; only when both are non-null are they persisted and
        /// visits reloaded. Clearing the picker leaves both ends null, and getTasks then skips
        /// loading until a full range is picked.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null && EndValue != null)
            {
                await localStorage.SetItemAsync("searchVisitsStartValue", StartValue);
                await localStorage.SetItemAsync("searchVisitsEndValue", EndValue);
                await getTasks();
                this.StateHasChanged();
            }
        }


 


        #endregion Search

        /// <summary>
        /// Sets the job and loads the user list, then re-renders; it does not load visits, which
        /// come from getTasks.
        /// </summary>
        public async Task<bool> setDataSources(TItem selectedContacts)
        {
            PageData = selectedContacts;
           
            await setDropdownSources();
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// The board's DataSource; setVisits clears and refills this same list instance instead of
        /// replacing it, so the board keeps the reference it was given.
        /// </summary>
        public List<TasksModel> GridVisits = new List<TasksModel>();

        public async Task<bool> setVisits()
        {
            // SelectedJobID is the job record's ActivityItemID, or PageData itself as a long (the
            // key JobsDetails passes); an unset PageData asks for job 0, as an unset key does.
            dynamic dyn = PageData is Activities_Items a ? a.ActivityItemID : Convert.ToInt64(PageData);
            await httpService.setToken();
            // One GET returns all visits for the job key, deserialised with preserved references
            // to match the server's JSON.
            List<Activities_Items_Day> visits = await this._httpClient.GetFromJsonAsync<List<Activities_Items_Day>>("/GetVisitsBasedOnJob?SelectedJobID=" + (long)dyn, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            // GridVisits is emptied before rebuilding, so a reload does not duplicate cards.
            GridVisits.Clear();
            if (GridData != null)
            {
                GridData.Clear();
            }

            // GridData becomes a new list copied from the response; once it is non-null,
            // BuildRenderTree shows the board in place of the loader.
            GridData = new List<Activities_Items_Day>(visits);

            // Each visit with a UserID costs one extra POST to fetch the assignee's name, read as
            // the raw response body. For example, 10 visits with 7 assigned cost 1 + 7 requests.
            // Unassigned visits get the swimlane name "Not Assigned".
            foreach (Activities_Items_Day data in GridData.ToList())
            {
                string userName = "Not Assigned";
                if (data.UserID!=null)
                {
                    getUserStringData dd = new getUserStringData() { userid = data.UserID.ToString() };
                    await httpService.setToken();
                    userName = await (await this._httpClient.PostAsJsonAsync<getUserStringData>("/GetUserForIDJustNameAsync", dd, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadAsStringAsync();
                 
                }

                // The order of checks sets the column: a null date means Backlog whatever the
                // flags, then InProgress, OnHold and Complete in that order, and any other dated
                // visit is Open. A dated visit with both OnHold and Complete true goes to OnHold.
                // The final branch is reached only with a non-null date, so every visit gets
                // exactly one card.
                if (data.DayItemDate == null)
                {
                    GridVisits.Add(new TasksModel { Id = data.DayItemId.ToString(), Title = data.Title, Status="Backlog", day = data, Summary = data.kanbanNotes, Assignee = userName });
                }
                else if (data.InProgress == true)
                {
                    GridVisits.Add(new TasksModel { Id = data.DayItemId.ToString(), Title = data.Title, Status = "InProgress", day = data, Summary = data.kanbanNotes, Assignee = userName });
                }
                else if (data.OnHold == true)
                {
                    GridVisits.Add(new TasksModel { Id = data.DayItemId.ToString(), Title = data.Title, Status = "OnHold", day = data, Summary = data.kanbanNotes, Assignee = userName });
                }
                else if (data.Complete == true)
                {
                    GridVisits.Add(new TasksModel { Id = data.DayItemId.ToString(), Title = data.Title, Status = "Complete", day = data, Summary = data.kanbanNotes, Assignee = userName });
                }
                else if (data.DayItemDate != null)
                {
                    GridVisits.Add(new TasksModel { Id = data.DayItemId.ToString(), Title = data.Title, Status = "Open", day = data, Summary = data.kanbanNotes, Assignee = userName });
                }
            }
          
            // Re-renders so the board and the loader/board switch pick up the rebuilt lists.
            StateHasChanged();

            return true;

        }
        /// <summary>
        /// Loads only the user list and always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {           
            await loadUsersList();
            return true;
        }

        SfCheckBox<bool?> expanderCheckbox;
        /// <summary>
        /// isVisEx is flipped whatever the event carries, so it can drift from args.Checked if the
        /// two start out different. expanderChanged is called only when Checked is non-null, and
        /// fieldUpdatedCasc is always called. Both are invoked without a null check, so the parent
        /// must supply them.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }
        bool DlgVisible = false;
        /// <summary>
        /// Passed as the Create button's Disabled value; nothing in this file sets it, so it stays
        /// false.
        /// </summary>
        bool isdisab = false;
        /// <summary>
        /// Loads visits only when both range ends are set. An end earlier than 1 August 1755 is
        /// replaced: the start with one year ago and the end with now. For example, a start of
        /// DateTime.MinValue becomes today minus one year. It always returns true.
        /// </summary>
        public async Task<bool> getTasks()
        {

            if (StartValue != null && EndValue != null)
            {
                DateTime dtTest = new DateTime(1755, 8, 1, 0, 0, 0);
                if (DateTime.Compare((DateTime)StartValue, dtTest) < 0)
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }
                if (DateTime.Compare((DateTime)EndValue, dtTest) < 0)
                {
                    EndValue = DateTime.Now;
                }

                await setVisits();
            }
       

            return true;
        }
        DateTime? searchTaskStartValue = null;
        DateTime? searchTaskEndValue = null;
        /// <summary>
        /// The first render runs these steps in order: create the object reference, copy isVisExp,
        /// load selContact if requested, fill the action menu, restore search text and dates from
        /// local storage, load visits, refresh the board if it exists, and re-render. Later renders
        /// do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;
                CanRenderDetails=true;
                Console.WriteLine("initcontdetails");
 
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }

                await this.loadActionList();

                toolBarForSpare = new List<string>() { "Search" };
                string val2 = await localStorage.GetItemAsync<string>("searchVisitsText");
                searchText = val2;
                // A stored literal "null" string is treated as no search text, and both cases end
                // up as an empty string.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;
                DateTime? val = await localStorage.GetItemAsync<DateTime?>("searchVisitsStartValue");
                searchTaskStartValue = val;
                // A stored start date replaces the default; with nothing stored, the one-year-ago
                // default stays.
                if (searchTaskStartValue != null)
                {
                    StartValue = searchTaskStartValue;
                }
                val = await localStorage.GetItemAsync<DateTime?>("searchVisitsEndValue");
                searchTaskEndValue = val;
                if (searchTaskEndValue != null)
                {
                    EndValue = searchTaskEndValue;
                }

                await getTasks();
                // visitKB stays null until the board has been rendered, which needs GridData to be
                // non-null, so the refresh is skipped when the board is not there yet.
                if (visitKB != null)
                {
                    visitKB.Refresh();
                }
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                await InvokeAsync(() => StateHasChanged());
            }
        }

        /// <summary>
        /// Disposes the JS object reference only; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the markup by hand with fixed sequence numbers from 0 to 103 used in order;
        /// keeping each number tied to the same call lets the renderer diff correctly. The alert
        /// dialog and gap scheduler are always emitted, the edit page only while canshowedit is
        /// true, and the board only once GridData is loaded.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The edit page is added to the tree only once an open-edit path has set canshowedit,
            // which is why those paths re-render before calling openDialog.
            if (canshowedit)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(3);
                builder.AddAttribute(4, "Value", renameFields);
                builder.AddAttribute(5, "Name", "renameFields");
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(renameBuilder =>
                {
                    renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(7);
                    renameBuilder.AddAttribute(8, "Value", regionalVocab);
                    renameBuilder.AddAttribute(9, "Name", "regionalVocab");
                    renameBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(vocabBuilder =>
                    {
                        vocabBuilder.OpenComponent<JobsVisitsEditPage>(11);
                        vocabBuilder.AddAttribute(12, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                        vocabBuilder.AddAttribute(13, "additionalDetailsCreated", new Action<bool>(additionalDetailsCreated));
                        vocabBuilder.AddAttribute(14, "dialogClosed", new Action<bool>(dClosed));
                        vocabBuilder.AddAttribute(15, "dialogSaved", new Action<bool>(dSaved));
                        vocabBuilder.AddComponentReferenceCapture(16, value => jobsVisitsEditPage = (JobsVisitsEditPage)value);
                        vocabBuilder.CloseComponent();
                    }));
                    renameBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // The gap scheduler is always rendered, so MoreClick and dragStopEventHandler can call
            // jobsGapsScheduler.openDialog without first re-rendering.
            builder.OpenComponent<CascadingValue<List<RenameField>>>(17);
            builder.AddAttribute(18, "Value", renameFields);
            builder.AddAttribute(19, "Name", "renameFields");
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(renameBuilder =>
            {
                renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(21);
                renameBuilder.AddAttribute(22, "Value", regionalVocab);
                renameBuilder.AddAttribute(23, "Name", "regionalVocab");
                renameBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(vocabBuilder =>
                {
                    vocabBuilder.OpenComponent<JobsGapsScheduler>(25);
                    vocabBuilder.AddAttribute(26, "additionalDetailsCreated", new Action<Tuple<DateTime, DateTime, Activities_Items_Day>>(gapsDetailsCreated));
                    vocabBuilder.AddAttribute(27, "dialogClosed", new Action<bool>(dClosed));
                    vocabBuilder.AddAttribute(28, "passSelect", new Action<DateTime, int, List<TimeSpan?>, List<TimeSpan?>, List<Guid?>, TimeSpan?>(passedGapSelection));
                    vocabBuilder.AddComponentReferenceCapture(29, value => jobsGapsScheduler = (JobsGapsScheduler)value);
                    vocabBuilder.CloseComponent();
                }));
                renameBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "id", "targetJobsVisitsPage");

            // The visibility checkbox appears only while the cascading edit flag is set.
            if (_isEditing)
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "row mt-3 ml-2");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(36);
                builder.AddAttribute(37, "Label", "Tab Visibility");
                builder.AddAttribute(38, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddAttribute(39, "Checked", (bool?)isVisEx);
                builder.AddAttribute(40, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(41, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "row mt-3 ml-1");

            builder.OpenElement(44, "div");
            builder.OpenComponent<SfDropDownButton>(45);
            builder.AddAttribute(46, "Content", "Actions");
            builder.AddAttribute(47, "Items", ActionItems);
            builder.AddAttribute(48, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                menuBuilder.OpenComponent<DropDownButtonEvents>(49);
                menuBuilder.AddAttribute(50, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreClick));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "ml-2");
            builder.OpenComponent<SfButton>(53);
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateTask));
            builder.AddAttribute(55, "Disabled", isdisab);
            builder.AddAttribute(56, "CssClass", "e-success");
            builder.AddAttribute(57, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(58, "Create")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "container-fluid mt-3");
            // GridData is null only before the first load, so the loader shows until setVisits has
            // run once.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(61);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfKanban<TasksModel>>(62);
                // The board groups cards by TasksModel.Status, whose values are the column keys
                // set in setVisits and read in dragStopEventHandler.
                builder.AddAttribute(63, "KeyField", "Status");
                builder.AddAttribute(64, "DataSource", GridVisits);
                builder.AddAttribute(65, "EnableTooltip", true);
                builder.AddAttribute(66, "ChildContent", (RenderFragment)(kanbanBuilder =>
                {
                    kanbanBuilder.OpenComponent<KanbanColumns>(67);
                    kanbanBuilder.AddAttribute(68, "ChildContent", (RenderFragment)(columnsBuilder =>
                    {
                        // Each column gets a key and a list of transition columns; the Backlog
                        // column's list holds only Open, and the Complete column's list holds
                        // InProgress and OnHold.
                        AddKanbanColumn(columnsBuilder, 69, "Backlog", "Backlog", new List<string>() { "Open" });
                        AddKanbanColumn(columnsBuilder, 70, "To Do", "Open", new List<string>() { "NotStarted", "Backlog", "InProgress", "Complete", "OnHold" });
                        AddKanbanColumn(columnsBuilder, 71, "On Hold", "OnHold", new List<string>() { "NotStarted", "Backlog", "InProgress", "Complete" });
                        AddKanbanColumn(columnsBuilder, 72, "In Progress", "InProgress", new List<string>() { "NotStarted", "Backlog", "InProgress", "Complete", "OnHold" });
                        AddKanbanColumn(columnsBuilder, 73, "Complete", "Complete", new List<string>() { "InProgress", "OnHold" });
                    }));
                    kanbanBuilder.CloseComponent();

                    kanbanBuilder.OpenComponent<KanbanCardSettings>(74);
                    kanbanBuilder.AddAttribute(75, "HeaderField", "Id");
                    kanbanBuilder.AddAttribute(76, "ContentField", "Summary");
                    // The card template casts the context to TasksModel and shows its id, title,
                    // date and start and end times, with Edit and Delete buttons bound to that
                    // card's day item.
                    kanbanBuilder.AddAttribute(77, "Template", (RenderFragment<object>)(context => cardBuilder =>
                    {
                        TasksModel card = (TasksModel)context;
                        cardBuilder.OpenElement(78, "div");
                        cardBuilder.AddAttribute(79, "class", "e-card-content");
                        cardBuilder.OpenElement(80, "table");
                        cardBuilder.AddAttribute(81, "class", "card-template-wrap");
                        cardBuilder.OpenElement(82, "tbody");

                        AddCardRow(cardBuilder, 83, "Id:", card.Id);
                        AddCardRow(cardBuilder, 84, "Title:", card.Title);
                        AddCardRow(cardBuilder, 85, "Date:", card.day.DayItemDate);
                        AddCardRow(cardBuilder, 86, "Start Time:", card.day.StartTime);
                        AddCardRow(cardBuilder, 87, "End Time:", card.day.EndTime);

                        cardBuilder.OpenElement(88, "tr");
                        cardBuilder.OpenComponent<SfButton>(89);
                        cardBuilder.AddAttribute(90, "Content", "Edit");
                        // Each lambda captures its own card, so the buttons act on the visit shown
                        // on that card.
                        cardBuilder.AddAttribute(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editTask(card.day)));
                        cardBuilder.CloseComponent();
                        cardBuilder.OpenComponent<SfButton>(92);
                        cardBuilder.AddAttribute(93, "CssClass", "ml-2");
                        cardBuilder.AddAttribute(94, "Content", "Delete");
                        cardBuilder.AddAttribute(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteRem(card.day)));
                        cardBuilder.CloseComponent();
                        cardBuilder.CloseElement();

                        cardBuilder.CloseElement();
                        cardBuilder.CloseElement();
                        cardBuilder.CloseElement();
                    }));
                    kanbanBuilder.CloseComponent();

                    kanbanBuilder.OpenComponent<KanbanSwimlaneSettings>(96);
                    // Swimlanes are keyed by Assignee, which setVisits fills with the looked-up
                    // name or "Not Assigned".
                    kanbanBuilder.AddAttribute(97, "KeyField", "Assignee");
                    kanbanBuilder.CloseComponent();

                    kanbanBuilder.OpenComponent<KanbanEvents<TasksModel>>(98);
                    // DragStart and DragStop are wired as a pair: the start handler stores the old
                    // column and the stop handler compares it with the new one.
                    kanbanBuilder.AddAttribute(99, "DragStart", EventCallback.Factory.Create<Syncfusion.Blazor.Kanban.DragEventArgs<TasksModel>>(this, dragStartEventHandler));
                    kanbanBuilder.AddAttribute(100, "DragStop", EventCallback.Factory.Create<Syncfusion.Blazor.Kanban.DragEventArgs<TasksModel>>(this, dragStopEventHandler));
                    kanbanBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(101, value => visitKB = (SfKanban<TasksModel>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();

            // A fixed spacer and a style block are emitted as raw markup on every render.
            builder.AddMarkupContent(102, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(103, @"<style>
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

    .e-card {
        background: #e0e0e0 !important;
    }

    .e-kanban .e-kanban-content .e-content-row .e-content-cells .e-card-wrapper .e-card.e-card-color {
        background: #e0e0e0 !important;
    }

    .e-kanban .e-kanban-content {
        color: black;
    }

    .e-kanban .e-kanban-header .e-header-cells
    {
        color:white;
    }

    kanban .e-kanban-content .e-content-row .e-content-cells .e-card-container .e-card .e-card-content {
        color: black;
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
        }

        /// <summary>
        /// OpenRegion gives each column its own sequence space, so the numbers 0 to 3 inside can
        /// repeat for every column without clashing with the caller's numbers.
        /// </summary>
        private void AddKanbanColumn(RenderTreeBuilder builder, int sequence, string headerText, string keyField, List<string> transitionColumns)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<KanbanColumn>(0);
            builder.AddAttribute(1, "HeaderText", headerText);
            builder.AddAttribute(2, "KeyField", new List<string>() { keyField });
            builder.AddAttribute(3, "TransitionColumns", transitionColumns);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one table row inside its own region; label is inserted as raw markup and value as
        /// text content.
        /// </summary>
        private void AddCardRow(RenderTreeBuilder builder, int sequence, string label, object value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");
            builder.AddMarkupContent(1, "<td class=\"CardHeader\" style=\"background: transparent; color:black\">" + label + "</td>");
            builder.OpenElement(2, "td");
            builder.AddAttribute(3, "style", "background: transparent; color:black");
            builder.AddContent(4, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }



        /// <summary>
        /// Clears GridData, the static _users list, and ActionItems, and disposes the object
        /// reference. Because _users is static, clearing it also empties the list for every live
        /// instance of the same closed type.
        /// </summary>
        public async ValueTask DisposeAsync()
        {


             if (GridData != null)
                {
                GridData.Clear();
                }


            _users.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }


        }

        /// <summary>
        /// Does the same clean-up as DisposeAsync, so either disposal path leaves the lists empty
        /// and the object reference disposed.
        /// </summary>
        public async void Dispose()
        {

            if (GridData != null)
            {
                GridData.Clear();
            }

           
            _users.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }



        }
    }
}
