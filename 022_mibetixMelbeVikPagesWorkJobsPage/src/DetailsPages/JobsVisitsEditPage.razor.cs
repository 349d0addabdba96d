/*
 * Shows a modal dialog for creating or editing one visit day of a job, with a slot planner and a
 * task picker around a validated form. openDialog must run before the dialog is useful: it loads
 * the job into curS, reloads users, restores search settings from browser local storage, picks a
 * new or existing PageData and a proposed duration, and only then calls DialogObj.ShowAsync. The
 * planner asks the JobsGapsScheduler child for free gaps on currentDay, turns them into gapp
 * entries in gapspro, and selectSlot copies a chosen slot's times and user into PageData. Task
 * checkboxes keep mapping lists on the task rows and on PageData in step. HandleValidSubmit posts
 * a create (after an overlap check) or an update, then notifies the parent through callback
 * parameters and hides the dialog.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Blazored.LocalStorage;


namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

/// <summary>
/// The page is routable, but its SfDialog starts hidden, so nothing is visible until a caller
/// holding a reference to this component calls openDialog.
/// </summary>
[Route("/Work/JobsPages/JobsVisitsEditPage")]
public class JobsVisitsEditPage : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Each request this component sends through _httpClient is preceded by an awaited
    /// httpService.setToken() call, so that ordering must be kept when adding new calls.
    /// </summary>
    [Inject]
    HttpService httpService { get; set; }

    /// <summary>
    /// Endpoints are relative paths resolved against this client's base address. Every call builds
    /// the same JsonSerializerOptions: case-sensitive property names, ReferenceHandler.Preserve
    /// (which writes and reads $id/$ref metadata, so the server must use a matching format) and a
    /// maximum depth of 128.
    /// </summary>
    [Inject]
    HttpClient _httpClient { get; set; }


    /// <summary>
    /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld; each of
    /// these checks for null first, so a component disposed before its first render skips the
    /// release.
    /// </summary>
    private DotNetObjectReference<JobsVisitsEditPage> ObjectReference;
    /// <summary>
    /// Received by cascade name and handed on in two ways: as parameters to each field and rename
    /// component, and re-cascaded under the same name around the JobsGapsScheduler child.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    List<RegionalVocab> regionalVocab { get; set; }


    /// <summary>
    /// Read only once, on the first render, when it seeds isVisEx; later changes from the parent do
    /// not reach isVisEx.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; } = false;
    [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
    /// <summary>
    /// The cascaded editing flag is copied into _isEditing by OnParametersSetAsync, and the render
    /// tree reads only the copy.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
    /// <summary>
    /// Invoked with true after every submit that gets past the overlap check, whether or not the
    /// server reported success.
    /// </summary>
    [Parameter] public System.Action<bool> additionalDetailsCreated { get; set; }
    /// <summary>
    /// Called from exvisCheckChanged with the checkbox's new value and this component's PanelGUID,
    /// so the parent can tell which panel changed.
    /// </summary>
    [Parameter] public System.Action<bool, string> expanderChanged { get; set; }
    [Parameter] public System.Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// When true, each form row shows a RenameFieldGen (for admins only) in place of its input, and
    /// the Save button and the per-slot Select buttons are left out.
    /// </summary>
    private bool _isEditing { get; set; } = false;
    /// <summary>
    /// Reset to a single "Search" entry each time openDialog runs.
    /// </summary>
    public List<String> toolBarForSpare = new List<string>();
    /// <summary>
    /// Captured by reference during rendering, and stays null until GridData is non-null and the
    /// grid has rendered; setDocs checks for null before hiding the grid spinner.
    /// </summary>
    private SfGrid<ToDoListItems> tasksDataGrid;

    /// <summary>
    /// The AI Planner panel, captured during rendering; selectSlot toggles it after applying a
    /// slot.
    /// </summary>
    public MatExpansionPanel accordionAI;
    public MatExpansionPanel accordionTask;

    /// <summary>
    /// Shows both the booking-conflict message on submit and the no-slots message from the quick
    /// pick.
    /// </summary>
    private AlertDialog AlertDialogs;
    private EditForm mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    public Activities_Items_Day pageDataEntity;
    public ValidationMessage<Activities_Items_Day> valMessage;

    /// <summary>
    /// Proposed visit length. openDialog sets it from the job type, from a passed duration or to
    /// one hour; processGaps and changeDuration recompute it from SliderValues, so a slider value
    /// of 90 gives 01:30.
    /// </summary>
    public TimeSpan? SelectedDuration { get; set; } = null;
    /// <summary>
    /// Written only by processGaps, alongside SelectedDuration, and read by changeDuration2 when a
    /// gap's start is moved back from its end.
    /// </summary>
    public TimeSpan? SelectedDurationDisplay { get; set; } = null;



    /// <summary>
    /// Data source for the user dropdown. setUsers replaces the whole list with the company users,
    /// and selectSlot then cuts it down to the single user of the chosen slot.
    /// </summary>
    public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
    [Parameter]
    public string PanelGUID { get; set; }
    private bool _isEnterprise { get; set; } = false;
    private bool _isHierarchy { get; set; } = false;
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public System.Action<bool> contactCreated { get; set; }
    [Inject]
    public ILocalStorageService localStorage { get; set; }
    /// <summary>
    /// Invoked by diaClose when the SfDialog raises its Closed event.
    /// </summary>
    [Parameter]
    public System.Action<bool> dialogClosed { get; set; }
    /// <summary>
    /// Invoked after a submit has posted its create or update and the dialog has been hidden.
    /// </summary>
    [Parameter]
    public System.Action<bool> dialogSaved { get; set; }

    public bool firstNameField { get; set; } = false;

    /// <summary>
    /// Null until the first task search completes; while it is null the Tasks panel shows a loader
    /// and no grid. setDocs replaces it with a new collection each time, which rebinds the grid's
    /// data source.
    /// </summary>
    public ObservableCollection<ToDoListItems> GridData { get; set; }

    /// <summary>
    /// Set from isVisExp on the first render and flipped on every exvisCheckChanged call.
    /// </summary>
    public bool isVisEx { get; set; } = false;
    private string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// Text of the error toast that is shown when a create or update returns false.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";

    [Parameter]
    public System.Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Wired as updatedField on every RenameFieldGen in the form, so any field rename is reported
    /// to the parent as true, whatever argument the child passes.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);

    }

    /// <summary>
    /// Builds the attributes spread onto the form's fieldset on each render. Without the EditJobs
    /// permission it adds disabled=true, and by HTML rules that disables the native controls inside
    /// the fieldset. With the permission it returns an empty dictionary, so no attribute is added.
    /// </summary>
    private Dictionary<string,object> DisableFormFunction()
    {
        var htmlAttributes = new Dictionary<string, object>();

        if (!permMethods.Permission.EditJobs)
            htmlAttributes.Add("disabled", true);

        return htmlAttributes;
    }
    

    public bool Checked { get; set; } = true;
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Runs when a task row's checkbox changes. It keeps two lists in step: the task's own
    /// mappings, which decide whether the grid checkbox renders as checked, and PageData's
    /// mappings, which go to the server with the visit on submit. Checking adds a mapping of this
    /// task to PageData.DayItemId to both; unchecking removes the first matching mapping from each.
    /// Nothing is saved until the form is submitted.
    /// </summary>
    public async void chkchanged(bool args, ToDoListItems args2)
    {
        if (args == true)
        {
            args2.Activities_Items_Day_Task_Mapping.Add(new Activities_Items_Day_Task_Mapping { TaskID = args2.ToDoListItemId, DayID = PageData.DayItemId });
            PageData.Activities_Items_Day_Task_Mapping.Add(new Activities_Items_Day_Task_Mapping { TaskID = args2.ToDoListItemId, DayID = PageData.DayItemId });
        }
        else
        {
            var item = args2.Activities_Items_Day_Task_Mapping.FirstOrDefault(x => (x.DayID == PageData.DayItemId && x.TaskID == args2.ToDoListItemId));
            args2.Activities_Items_Day_Task_Mapping.Remove(item);
            var item2 = PageData.Activities_Items_Day_Task_Mapping.FirstOrDefault(x => (x.DayID == PageData.DayItemId && x.TaskID == args2.ToDoListItemId));
            PageData.Activities_Items_Day_Task_Mapping.Remove(item2);
        }
    }
    private string textVal { get; set; }
    /// <summary>
    /// Passed as blurredPassMS to the form fields, which call it with the form's EditContext and
    /// their field name. It builds a FieldIdentifier on PageData for that name and raises
    /// field-changed and validation-state-changed, so the validator re-checks the field and the
    /// messages refresh. A null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN is not null)
        {
            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fieldIdentifier);
                args.NotifyValidationStateChanged();

            }

        }
    }

    /// <summary>
    /// Only requests a re-render; it is awaited once during the first render.
    /// </summary>
    private async Task loadActionList()
    {
        StateHasChanged();
    }
    private async void gridFailure(FailureEventArgs args)
    {
    }
    public void OnActionBegin(ActionEventArgs<ToDoListItems> args)
    {
    }
    /// <summary>
    /// Relays any close of the SfDialog to the parent as dialogClosed(true).
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed(true);
    }

    private async void onRowUsersChange(int args)
    {

    }






    public async void setFocusedJobTitles(bool args)
    {

    }


    public async void setFocusedRegions(bool args)
    {

    }

    public async void setFocusedStockTax(bool args)
    {

    }
    public async void setFocusedStockCat(bool args)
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
    /// Loads the task rows for the Tasks grid. It posts the current job id (curS must already be
    /// loaded by openDialog), the StartValue to EndValue range, searchText and a cap of 1000
    /// results, then wraps the returned list in a new ObservableCollection. It hides the grid
    /// spinner that searchEntity showed and re-renders.
    /// </summary>
    public async Task<bool> setDocs()
    {
        await httpService.setToken();
        var searchobj = new searechTasksforjobvisit { ParentID = curS.ActivityItemID, toDate = EndValue, fromDate = StartValue, MaxResults = 1000, SearchText = searchText };
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        var returnval = await _httpClient.PostAsJsonAsync<searechTasksforjobvisit>("/SearchTasksForJobVisit", searchobj, options);
        List<ToDoListItems>? removelist = await returnval.Content.ReadFromJsonAsync<List<ToDoListItems>>(options);
        GridData = new ObservableCollection<ToDoListItems>(removelist);

        if (tasksDataGrid != null) 
        { 
            await tasksDataGrid.HideSpinnerAsync();
        }


        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Runs the task search only when both range ends are set and PageData is non-null; otherwise
    /// it returns true without loading anything. Either end that falls before the fixed bound in
    /// lowestdate is replaced first: the start by now minus one year, the end by now. For example,
    /// a StartValue of DateTime.MinValue becomes a date one year back before setDocs is called.
    /// </summary>
    public async Task<bool> getTasks()
    {
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                if (PageData != null)
                {
                    var lowestdate = new DateTime(1755, 08, 01, 00, 00, 00);
                    if (DateTime.Compare(StartValue.Value, lowestdate) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }

                    if (DateTime.Compare(EndValue.Value, lowestdate) < 0)
                    {
                        EndValue = DateTime.Now;
                    }

                    await setDocs();
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Default range, from one year before until one day after the moment the component is created.
    /// openDialog replaces either end with the value saved in local storage when one exists.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
    private string searchText = "";


    /// <summary>
    /// Handler for the range picker's ValueChange. Only when both ends are set does it save them
    /// under the local storage keys that openDialog reads back, reload the tasks and re-render, so
    /// a half-picked range changes nothing.
    /// </summary>
    private async void onChange(RangePickerEventArgs<DateTime?> args)
    {
        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                await localStorage.SetItemAsync<DateTime?>("searchTaskVisitStartValue", StartValue);
                await localStorage.SetItemAsync<DateTime?>("searchTaskVisitEndValue", EndValue);
                await getTasks();
                this.StateHasChanged();
            }
        }

    }



    /// <summary>
    /// Captured during rendering; openDialog shows it and HandleValidSubmit hides it.
    /// </summary>
    SfDialog DialogObj;
    /// <summary>
    /// Re-renders after the alert dialog is closed.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }




    /// <summary>
    /// Bound to the search textbox's Value so a restored search shows in the box; the text actually
    /// sent to the server is searchText, which searchChanged updates.
    /// </summary>
    public string searchName { get; set; }
    /// <summary>
    /// Prepares and shows the dialog for an existing visit (ro) or a new one (ro null) on job s.
    /// _currentDay fixes the day for slot searches and wins over ro's own date. _passedDuration,
    /// when given, replaces the job type's proposed duration and, for a new visit, also prefills
    /// the visit date.
    /// </summary>
    public async void openDialog(Activities_Items s, Activities_Items_Day? ro = null, DateTime? _currentDay = null, TimeSpan? _passedDuration = null)
    {
        // The user list is cleared and then reloaded by setUsers, which assigns a new list object,
        // so the dropdown never shows users left over from an earlier opening.
        SkillDefs.Clear();
        UsersL.Clear();
        await setUsers();
        // currentDay is reset so a day from a previous opening does not carry over; it is then set
        // from ro's date and from _currentDay.
        currentDay = null;

        await httpService.setToken();

        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        // The job is fetched again by id and replaces curS, which setDocs, processGaps and the
        // create request all read later.
        var returnvalS = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemByIdNoIncludes?id=" + s.ActivityItemID, options);
        curS = returnvalS;
        if (ro is not null)
        {
            roT = ro.DayItemId;
            // A DateOnly becomes a DateTime at midnight; a visit without a date leaves currentDay
            // null, so the slot searches are skipped.
            currentDay = ro.DayItemDate.HasValue ? ro.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) : null;
        }
        if (_currentDay is not null)
        {
            currentDay = _currentDay;
        }
        // The branch taken here sets isNew, which later decides whether HandleValidSubmit creates
        // or updates the visit.
        if (ro != null)
        {
            isNew = false;
            await setDataForPage(ro);
        }
        else
        {
            isNew = true;
            await setDropdownSources();
            // A new visit starts as an empty Activities_Items_Day linked to the job by
            // ActivityItemId; its date is prefilled only when a duration was passed as well.
            Activities_Items_Day selectcompany = new Activities_Items_Day();
            selectcompany.ActivityItemId = s.ActivityItemID;
            PageData = selectcompany;


            if (_passedDuration is not null)
            {
                PageData.DayItemDate = currentDay.HasValue ? DateOnly.FromDateTime(currentDay.Value) : null;
            }

        }
        // With no passed duration, the proposed duration comes from the job type: for example, a
        // ProposedDurationTS2 of 1:30 gives 90 minutes, and new TimeSpan(0, 0, 90, 0) normalises
        // to 01:30. A missing type or a missing ProposedDuration falls back to one hour.
        if (_passedDuration is null)
        {
            if (curS.ActivityItemType is not null)
            {
                if (curS.ActivityItemType.ProposedDuration is not null)
                    SelectedDuration = new TimeSpan(0, 0, Convert.ToInt32(curS.ActivityItemType.ProposedDurationTS2.Value.TotalMinutes), 0);
                else
                    SelectedDuration = new TimeSpan(0, 1, 0, 0);
            }
            else
                SelectedDuration = new TimeSpan(0, 1, 0, 0);

            // The slider is updated only for a positive whole-minute value, so a zero duration
            // keeps the previous SliderValues. Convert.ToInt32 rounds half to even, so 90.5
            // minutes becomes 90.
            if (Convert.ToInt32(SelectedDuration.Value.TotalMinutes) > 0)
                SliderValues = Convert.ToInt32(SelectedDuration.Value.TotalMinutes);
        }
        else
        {
            SelectedDuration = _passedDuration;
            if (Convert.ToInt32(SelectedDuration.Value.TotalMinutes) > 0)
                SliderValues = Convert.ToInt32(SelectedDuration.Value.TotalMinutes);
        }

        // Slots from an earlier opening are dropped, so the planner lists "No available slots
        // found" until a new search runs.
        gapspro.Clear();
        toolBarForSpare = new List<string>() { "Search" };

        // A stored literal "null" string is normalised to null and then to an empty string, so
        // searchText and searchName are never null from here on.
        var resultText = await localStorage.GetItemAsync<string>("searchTaskVisitText");
        searchText = resultText;
        if (searchText == "null")
            searchText = null;
        if (searchText is null)
        {
            searchText = "";
        }
        searchName = searchText;


        // Stored range ends override the defaults only when they are present; otherwise the
        // StartValue and EndValue from before are kept.
        DateTime? resultST = await localStorage.GetItemAsync<DateTime?>("searchTaskVisitStartValue");
        searchTaskStartValue = resultST;
        if (searchTaskStartValue.HasValue)
        {
            StartValue = searchTaskStartValue;
        }
        DateTime? resultET = await localStorage.GetItemAsync<DateTime?>("searchTaskVisitEndValue");
        searchTaskEndValue = resultET;
        if (searchTaskEndValue.HasValue)
        {
            EndValue = searchTaskEndValue;
        }





        // Shown last, after curS, PageData, the duration and the search settings are all in place,
        // so the first visible render has complete data.
        await DialogObj.ShowAsync();
    }




    /// <summary>
    /// Updates only searchText; the search itself runs when the search button calls searchEntity,
    /// which also turns null into an empty string.
    /// </summary>
    private void searchChanged(ChangedEventArgs args)
    {
        if (args.Value is not null)
            searchText = args.Value;
        else
            searchText = null;
    }




    /// <summary>
    /// Hold the range ends last read from local storage in openDialog.
    /// </summary>
    private DateTime? searchTaskStartValue = null;
    private DateTime? searchTaskEndValue = null;







    /// <summary>
    /// Proposed duration in minutes, bound to the planner slider, which runs from 0 to MaxValue()
    /// (1440) in steps of 10. processGaps reads it as the length of each slot.
    /// </summary>
    public int SliderValues { get; set; }

    /// <summary>
    /// Tooltip for a slot's range slider, whose values are milliseconds since midnight. Each end
    /// becomes a TimeSpan and gets AM or PM by its hour, with the hour kept in 24-hour form; the
    /// first matching branch wins, so hour 11 counts as AM. For example, [32400000, 37800000] gives
    /// "09:00 AM-10:30", because the first branch adds no suffix to the end time. Only hours and
    /// minutes are printed; the extra Format arguments are ignored.
    /// </summary>
    public void TooltipChange2(SliderTooltipEventArgs<int[]> args)
    {
        TimeSpan ts1 = TimeSpan.FromMilliseconds(args.Value[0]);
        TimeSpan ts2 = TimeSpan.FromMilliseconds(args.Value[1]);
        if (ts1.Hours <= 11 && ts2.Hours <= 11)
        {
            string string1 = string.Format("{0:D2}:{1:D2} AM-",
            ts1.Hours,
            ts1.Minutes,
            ts1.Seconds,
            ts1.Milliseconds);
            string string2 = string.Format("{0:D2}:{1:D2}",
            ts2.Hours,
            ts2.Minutes,
            ts2.Seconds,
            ts2.Milliseconds);
            args.Text = string1 + string2;
        }
        else if (ts1.Hours <= 11 && ts2.Hours >= 11)
        {
            string string1 = string.Format("{0:D2}:{1:D2} AM-",
            ts1.Hours,
            ts1.Minutes,
            ts1.Seconds,
            ts1.Milliseconds);
            string string2 = string.Format("{0:D2}:{1:D2} PM",
            ts2.Hours,
            ts2.Minutes,
            ts2.Seconds,
            ts2.Milliseconds);
            args.Text = string1 + string2;
        }
        else if (ts1.Hours >= 11 && ts2.Hours >= 11)
        {
            string string1 = string.Format("{0:D2}:{1:D2} PM-",
            ts1.Hours,
            ts1.Minutes,
            ts1.Seconds,
            ts1.Milliseconds);
            string string2 = string.Format("{0:D2}:{1:D2} PM",
            ts2.Hours,
            ts2.Minutes,
            ts2.Seconds,
            ts2.Milliseconds);
            args.Text = string1 + string2;
        }
        else if (ts1.Hours >= 11 && ts2.Hours <= 11)
        {
            string string1 = string.Format("{0:D2}:{1:D2} PM-",
            ts1.Hours,
            ts1.Minutes,
            ts1.Seconds,
            ts1.Milliseconds);
            string string2 = string.Format("{0:D2}:{1:D2} AM",
            ts2.Hours,
            ts2.Minutes,
            ts2.Seconds,
            ts2.Milliseconds);
            args.Text = string1 + string2;
        }
    }
    /// <summary>
    /// Tick labels for a slot slider, written as hour, dot, unpadded minutes and a suffix, with PM
    /// used only when the hour is above 11. For example, 09:00 prints "9.0 AM" and 13:30 prints
    /// "13.30 PM".
    /// </summary>
    public void TickesRendering2(SliderTickEventArgs args)
    {
        TimeSpan ts = TimeSpan.FromMilliseconds(args.Value);

        args.Text = ts.Hours > 11 ? ts.Hours.ToString() + "." + ts.Minutes.ToString() + " PM" : ts.Hours.ToString() + "." + ts.Minutes.ToString() + " AM";
    }



    public async void gapsDetailsCreated(Tuple<DateTime, DateTime, Activities_Items_Day> data)
    {
    }

    public async void dClosed(bool args)
    {


    }

    public async void passedGapSelection(DateTime selDate, int Id, List<TimeSpan?> gapStartTime, List<TimeSpan?> gapEndTime, List<Guid?> userID, TimeSpan? duration)
    {
    }

    /// <summary>
    /// "Quick pick": recomputes slots for currentDay at the slider duration, applies the earliest
    /// one and submits at once. When currentDay is null, no search runs, and any slots still in
    /// gapspro from an earlier search in this opening are used instead. With no slots at all, an
    /// alert is shown and nothing is saved.
    /// </summary>
    async Task selectSlotQP()
    {
        await SpinnerObj.ShowAsync();
        if (currentDay.HasValue)
        {
            CancellationTokenSource tokenSource2 = new CancellationTokenSource();
            // Each search gets a new token source, which is kept in tokenSource2list and passed to
            // the scheduler.
            tokenSource2list.Add(tokenSource2);
            await processGaps(currentDay.Value, tokenSource2, true);
        }

        await SpinnerObj.HideAsync();
        if (gapspro.Count() > 0)
        {
            // gapspro is sorted by GapStartTime in processGaps, so the first entry is the earliest
            // slot; selectSlot is awaited so PageData holds the slot's times and user before
            // submitting.
            await selectSlot(gapspro.FirstOrDefault());
            // Called without await, so the submit continues on its own after this method returns,
            // while the spinner is already hidden.
            HandleValidSubmit();
        }
        else
        { 
            AlertDialogs.openDialog("Nothing available", "No slots are avaiable for the chosen date and propsed duration.");
        }
    }

    /// <summary>
    /// Applies a slot to PageData. The slider values are milliseconds since midnight, so [32400000,
    /// 37800000] becomes a 09:00 start and a 10:30 end, including any adjustment the user made by
    /// dragging. It then loads the slot user's account and its first profile's first ProfileData,
    /// cuts UsersL down to that one user (or to a blank MiniUser when no profile was found), sets
    /// PageData.UserID and toggles the planner panel.
    /// </summary>
    async Task selectSlot(gapp gap)
    {

        PageData.StartTime = TimeOnly.FromTimeSpan(TimeSpan.FromMilliseconds(gap.currentVal[0]));
        PageData.EndTime = TimeOnly.FromTimeSpan(TimeSpan.FromMilliseconds(gap.currentVal[1]));
        if (currentDay.HasValue)
            PageData.DayItemDate = DateOnly.FromDateTime(currentDay.Value);


        await httpService.setToken();
        var searchargu = new getUserStringData { userid = gap.availableUser.UserID.ToString() };
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        var currperU = await _httpClient.PostAsJsonAsync<getUserStringData>("/GetUsersForIDStringAsync", searchargu, options);
        Users? currentUserT = await currperU!.Content.ReadFromJsonAsync<Users>(options);

        ProfileData? currentPerson = null;

        if (currentUserT is not null)
        {
            await httpService.setToken();
            var currperT = await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", currentUserT.Profiles.FirstOrDefault().ProfileData.FirstOrDefault().ProfileDataID, options);
            currentPerson = await currperT!.Content.ReadFromJsonAsync<ProfileData>(options);
        }
        // The dropdown list is rebuilt to hold only the chosen user, so the selected UserID has a
        // matching entry with a name to display.
        UsersL.Clear();

        if (currentPerson is not null)
        {
            var defuis = new MiniUser();
            defuis.ProfileDataID = currentPerson.ProfileID;
            defuis.UserID = gap.availableUser.UserID;
            defuis.Fullname = currentPerson.Fullname;
            defuis.WorkPhone = currentPerson.WorkPhone;
            UsersL.Add(defuis);
        }
        else
        {
            MiniUser ttdef=new MiniUser();
            UsersL.Add(ttdef);
        }

        PageData.UserID = gap.availableUser.UserID;

        await accordionAI.ToggleAsync();
        StateHasChanged();
    }









    /// <summary>
    /// "Discover Availability": the same search as the quick pick, without applying a slot; it
    /// refreshes the slot list shown under the button.
    /// </summary>
    async Task searchavai(MouseEventArgs args)
    {
        await SpinnerObj.ShowAsync();
        if (currentDay.HasValue)
        {
            CancellationTokenSource tokenSource2 = new CancellationTokenSource();
            tokenSource2list.Add(tokenSource2);
            await processGaps(currentDay.Value, tokenSource2, true);
        }

        await SpinnerObj.HideAsync();
    }
    /// <summary>
    /// Turns the scheduler's availability rows into gapp entries. The duration comes from
    /// SliderValues in minutes (ts1 is zero, so the difference is just ts4). Row items are read by
    /// position: 1 is the Day, 2 and 3 are the gap's start and end TimeSpans, 4 is the CalendarUser
    /// and 5 an int type. Always returns true.
    /// </summary>
    private async Task<bool> processGaps(DateTime currentDay, CancellationTokenSource tokenSource2, bool issingleDay)
    {

        TimeSpan ts1 = TimeSpan.FromMinutes(0);
        TimeSpan ts4 = TimeSpan.FromMinutes(SliderValues);
        SelectedDuration = ts4 - ts1;
        SelectedDurationDisplay = ts4 - ts1;

        // The single-day calendar is first built for the date and duration, and only then queried
        // for availability with the job in curS.
        await jobsGapsScheduler.StartBuildCalendarSingleDay(currentDay.Date, SelectedDuration);
        gaps = await jobsGapsScheduler.checkAvailability(currentDay, tokenSource2, issingleDay, curS);
        gapspro.Clear();


        // coun numbers the slots 1, 2, 3 in the order the scheduler returned them; since the list
        // is sorted by start afterwards, the "Slot n" labels need not appear in order.
        int coun = 1;
        foreach (var smt in gaps)
        {
            // The initial range runs from the gap start for exactly the selected duration, in
            // milliseconds: a 09:00 start (32400000) with 90 minutes (5400000) gives [32400000,
            // 37800000]. A whole day, 86400000 ms, fits in an int.
            int[] cure = new int[] { (int)((TimeSpan)smt[2]).TotalMilliseconds, (int)(((TimeSpan)smt[2]).TotalMilliseconds + ((TimeSpan)SelectedDuration).TotalMilliseconds) };
            gapspro.Add(new gapp { coun = coun, availableUser = (CalendarUser)smt[4], curVisibleDay = (Day)smt[1], GapStartTime = (TimeSpan)smt[2], GapEndTime = (TimeSpan)smt[3], type = (int)smt[5], currentVal = cure });
            coun++;
        }
        gapspro = gapspro.OrderBy(x => x.GapStartTime).ToList();
        return true;
    }

    /// <summary>
    /// Sets the day used by later slot searches without re-rendering.
    /// </summary>
    public async void dateChanged(DateTime? args)
    {
        
        currentDay = args;
    }

    /// <summary>
    /// Handler for the Tasks panel: opening it loads the tasks behind the spinner, and closing it
    /// does nothing.
    /// </summary>
    public async void expanderTOpen(bool args)
    {
        if (args)
        {
            await SpinnerObj.ShowAsync();
            await getTasks();
            await SpinnerObj.HideAsync();
        }
    }
    /// <summary>
    /// Search button handler. It turns a null searchText into an empty string, shows the grid
    /// spinner (which setDocs hides after loading), saves the text to local storage for the next
    /// openDialog, and reloads the tasks.
    /// </summary>
    public async void searchEntity()
    {

        if (searchText is null)
        {
            searchText = "";
        }

        await tasksDataGrid.ShowSpinnerAsync();


        await localStorage.SetItemAsync<string>("searchTaskVisitText", searchText);


        await getTasks();
    }
    public bool canshowgaps = false;
    /// <summary>
    /// Handler for the AI Planner panel: opening it searches slots for currentDay behind the
    /// spinner; with no day set, only the spinner is shown and hidden.
    /// </summary>
    public async void expanderOpen(bool args)
    {
        if (args)
        {
            await SpinnerObj.ShowAsync();
            if (currentDay.HasValue)
            {
                CancellationTokenSource tokenSource2 = new CancellationTokenSource();
                tokenSource2list.Add(tokenSource2);
                await processGaps(currentDay.Value, tokenSource2, true);
            }
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Gap bounds are given to the slot slider in milliseconds, the same unit as gapp.currentVal,
    /// so Min, Max and Value match.
    /// </summary>
    public double MinValue2(TimeSpan ts1)
    {
        return ts1.TotalMilliseconds;
    }
    public double MaxValue2(TimeSpan ts2)
    {
        return ts2.TotalMilliseconds;
    }
    private SfToast ToastObjE;

    /// <summary>
    /// Set to true by keypressH when Enter is pressed inside the form.
    /// </summary>
    private bool avoidSaveOnEnter = false;
    /// <summary>
    /// Saves the form after validation has passed. For a new visit it loads the selected user's
    /// ProfileData, then posts PageData to the overlap check; if boolret is true it shows the first
    /// conflicting job's name and returns, leaving the dialog open and nothing saved. Otherwise it
    /// posts the create, or, for an existing visit, the update. A false result shows the error
    /// toast, but the parent is still notified and the dialog still hides.
    /// </summary>
    private async void HandleValidSubmit()
    {
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        if (isNew)
        {
            var argd = new getUserStringData { userid = PageData.UserID.ToString() };
            await httpService.setToken();
            var currper = await _httpClient.PostAsJsonAsync<getUserStringData>("/GetUserPDCmpForID", argd, options);
            ProfileData? currentPerson = await currper!.Content.ReadFromJsonAsync<ProfileData>(options);


            await httpService.setToken();
            var returnval = await _httpClient.PostAsJsonAsync<Activities_Items_Day>("/CheckForOverlappingVisits", PageData, options);
            checkOverlapDataRet? confres = await returnval!.Content.ReadFromJsonAsync<checkOverlapDataRet>(options);
            if (confres is not null)
            {
                if (confres.boolret ==true)
                {
                    List<string> names = new List<string>();
                    // Every conflicting visit's job name is collected, but only the first one is
                    // shown, so with two conflicts the message names a single job.
                    foreach(Activities_Items_Day ai in confres.vistsdays)
                    {
                        names.Add(ai.ActivityItem.ActivityItemName);
                    }
                    AlertDialogs.openDialog("Booking Conflict", "This visit for this user conflicts with another job named: " + names.FirstOrDefault());
                    return;
                }
            }

            await httpService.setToken();
            // The create request carries the visit date at midnight (or null), the job in curS,
            // the user's ProfileData and the visit itself, including any task mappings added
            // through chkchanged.
            var createUrl = await _httpClient.PostAsJsonAsync<createVisitItemforJob>("/CreateVisitItemForCurrentJob", new createVisitItemforJob { neededDate = PageData.DayItemDate.HasValue ? PageData.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) : null, ai = curS, pd = currentPerson, visitday = PageData }, options);
            var createContact = await createUrl.Content.ReadFromJsonAsync<bool>(options);
            if (!createContact)
            {
                await ToastObjE.ShowAsync();
            }
        }
        else
        {
            await httpService.setToken();
            var createUrl = await _httpClient.PostAsJsonAsync<Activities_Items_Day>("/UpdateVisitItem", PageData, options);
            var updateContact = await createUrl.Content.ReadFromJsonAsync<bool>(options);
            if (!updateContact)
            {
                await ToastObjE.ShowAsync();
            }
        }

        // The parent is notified before the hide and dialogSaved after it, in both the create and
        // the update path.
        additionalDetailsCreated(true);
        await DialogObj.HideAsync();
        dialogSaved(true);

        Console.WriteLine("OnValidSubmit");

    }
    /// <summary>
    /// Upper bound of the duration slider in minutes: 1440 is 24 hours.
    /// </summary>
    public double MaxValue()
    {
        return 1440;
    }
    /// <summary>
    /// Posts an empty search with no hierarchy or team filter and assigns the result as a new
    /// UsersL list, replacing the list object that openDialog cleared.
    /// </summary>
    public async Task setUsers()
    {
        await httpService.setToken();
        var searchargs = new getProfileDataSimpleData();
        searchargs.searcharg = "";
        searchargs.HierarchyVal = null;
        searchargs.teamID = null;

        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };


        var userL = await _httpClient.PostAsJsonAsync<getProfileDataSimpleData>("/GetAllCompanyUsersMiniSimpleTask",
            searchargs, options);

        List<MiniUser>? datar = await userL!.Content.ReadFromJsonAsync<List<MiniUser>>(options);
        UsersL = datar;
    }

    /// <summary>
    /// Tooltip for the duration slider, in minutes: 95 gives Floor(1.58) = 1 and 95 % 60 = 35,
    /// printed as "01:35".
    /// </summary>
    public void TooltipChange(SliderTooltipEventArgs<int> args)
    {
        // Used to Customize the tool tip text 
        string String1 = string.Format("{0:00}:{1:00}", Math.Floor(args.Value / 60.0), args.Value % 60);
        args.Text = String1;
    }


    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }


    /// <summary>
    /// Duration slider ticks show only whole hours, so 150 minutes is labelled "02".
    /// </summary>
    public void TickesRendering(SliderTickEventArgs args)
    {
        // Used to draw Customize the Tics
        string String1 = string.Format("{0:00}", Math.Floor(args.Value / 60.0));
        args.Text = String1;
    }
    /// <summary>
    /// Moves a gap's start so the gap ends at GapEndTime and lasts SelectedDurationDisplay: a 17:00
    /// end with 01:30 gives a 15:30 start.
    /// </summary>
    public async void changeDuration2(gapp gap, SliderTickRenderedEventArgs args)
    {
        gap.GapStartTime = gap.GapEndTime - SelectedDurationDisplay.Value;
    }
    /// <summary>
    /// Recomputes SelectedDuration from the bound SliderValues when the slider reports a change;
    /// 120 minutes gives 02:00.
    /// </summary>
    public async void changeDuration(SliderChangeEventArgs<int> args)
    {
        TimeSpan ts1 = TimeSpan.FromMinutes(0);
        TimeSpan ts4 = TimeSpan.FromMinutes(SliderValues);
        SelectedDuration = ts4 - ts1;
    }
    /// <summary>
    /// Only the Enter key sets the flag; other keys leave it unchanged.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }
    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

    #region JS

    /// <summary>
    /// Reset to false during the first render if the parent passed true.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; }
    #endregion JS



    #region Setup

    [Parameter]
    public ToDoListItems? selContact { get; set; }



    protected override async Task OnInitializedAsync()
    {
    }

    #endregion Setup

    private async void custvalchange(Guid? args)
    {
    }

    private async void contvalchange(long? args)
    {
    }

    private async void cvalsel()
    {
    }

    #region ActionButtons

    public async void MoreClick(MenuEventArgs args)
    {

    }

    #endregion ActionButtons
    public async void tabSelected()
    {
    }
    public async void tabSelectedReload()
    {
    }

    /// <summary>
    /// Prepares an existing visit. If it has a UserID, its account and first profile's ProfileData
    /// are looked up, with a token set before each request. Then setDataSources makes it the form
    /// model, unless it is already PageData. Always returns true.
    /// </summary>
    public async Task<bool> setDataForPage(Activities_Items_Day selectedInventory)
    {
        if (selectedInventory is not null)
        {
            if (selectedInventory.UserID is not null)
            {
                await httpService.setToken();
                var searchargu = new getUserStringData { userid = selectedInventory.UserID.ToString() };
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var currperU = await _httpClient.PostAsJsonAsync<getUserStringData>("/GetUsersForIDStringAsync", searchargu, options);
                Users? currentUserT = await currperU!.Content.ReadFromJsonAsync<Users>(options);
                if (currentUserT is not null)
                {
                    await httpService.setToken();
                    var currperT = await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", currentUserT.Profiles.FirstOrDefault().ProfileData.FirstOrDefault().ProfileDataID, options);
                    ProfileData? currentPerson = await currperT!.Content.ReadFromJsonAsync<ProfileData>(options);
                }
            }
        }






        if (PageData != selectedInventory)
        {
            await setDataSources(selectedInventory);
        }
        return true;
    }
    /// <summary>
    /// Runs on every parameter update, so a change in the cascaded editing flag switches the form
    /// between input and rename mode on the next render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;


    }

    /// <summary>
    /// Makes the given visit the form model and re-renders; setDropdownSources is awaited first so
    /// any dropdown data is ready before the form uses the new model.
    /// </summary>
    public async Task<bool> setDataSources(Activities_Items_Day selectedContacts)
    {

        await setDropdownSources();

        PageData = selectedContacts;

        StateHasChanged();




        return true;
    }

    public async Task<bool> setDropdownSources()
    {

        return true;
    }



    /// <summary>
    /// isVisEx flips on every call, whatever the checkbox value. The parent is told the new value,
    /// with PanelGUID, only when Checked has a value.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }


        StateHasChanged();
    }
    /// <summary>
    /// On the first render only: creates the object reference, copies isVisExp, sets the flags and
    /// re-renders through loadActionList. It then waits 1.5 seconds before clearing notloaded, and
    /// until then the dialog body shows a Skeleton in place of the form.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd == true)
            {
                ExpanderChangedd = false;
            }
            await loadActionList();



            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }
    public async void setFocused(bool args)
    {

    }



    /// <summary>
    /// Releases the object reference outside of component disposal; calling it before the first
    /// render does nothing.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose(); //Needed to prevent memory leaking
        }
    }

    /// <summary>
    /// Hand-built render tree. Each sequence number belongs to one source position and is what the
    /// renderer's diff uses to match frames between renders, so numbers must stay fixed and unique
    /// when frames are added or moved. Top-level order: error toast, cascading values around the
    /// gap scheduler, alert dialog, spinner, the visit dialog holding the form, then a style block.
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
        builder.AddComponentParameter(7, "Content", ToastContentE);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenComponent<ToastAnimationSettings>(9);
            builder2.AddAttribute(10, "ChildContent", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<ToastShowAnimationSettings>(11);
                builder3.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                builder3.CloseComponent();
                builder3.OpenComponent<ToastHideAnimationSettings>(14);
                builder3.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                builder3.CloseComponent();
            }));
            builder2.CloseComponent();
            builder2.OpenComponent<ToastPosition>(17);
            builder2.AddComponentParameter(18, "X", "Right");
            builder2.CloseComponent();
        }));
        // Reference captures such as this one assign their fields only after the component is
        // rendered, so ToastObjE, AlertDialogs, SpinnerObj, DialogObj and jobsGapsScheduler are
        // null before the first render.
        builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // Re-cascades both vocabularies by name so that JobsGapsScheduler, and anything it
        // renders, receive the same values this component got.
        builder.OpenComponent<CascadingValue<List<RenameField>>>(21);
        builder.AddComponentParameter(22, "Value", renameFields);
        builder.AddComponentParameter(23, "Name", "renameFields");
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenComponent<CascadingValue<List<RegionalVocab>>>(25);
            builder2.AddComponentParameter(26, "Value", regionalVocab);
            builder2.AddComponentParameter(27, "Name", "regionalVocab");
            builder2.AddAttribute(28, "ChildContent", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<JobsGapsScheduler>(29);
                // The scheduler's callbacks are wired to this component's handlers; its reference
                // is what processGaps uses to build the calendar and check availability.
                builder3.AddComponentParameter(30, "additionalDetailsCreated", (System.Action<Tuple<DateTime, DateTime, Activities_Items_Day>>)gapsDetailsCreated);
                builder3.AddComponentParameter(31, "dialogClosed", (System.Action<bool>)dClosed);
                builder3.AddComponentParameter(32, "passSelect", (System.Action<DateTime, int, List<TimeSpan?>, List<TimeSpan?>, List<Guid?>, TimeSpan?>)passedGapSelection);
                builder3.AddComponentReferenceCapture(33, value => jobsGapsScheduler = (JobsGapsScheduler)value);
                builder3.CloseComponent();
            }));
            builder2.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<AlertDialog>(35);
        builder.AddComponentParameter(36, "dialogClosed", (System.Action<bool>)diagClosedAlert);
        builder.AddComponentReferenceCapture(37, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // The id of this empty div matches the target field value "#containerSpin".
        builder.AddMarkupContent(38, "<div id=\"containerSpin\"></div>\n");
        builder.OpenComponent<SfSpinner>(39);
        builder.AddComponentParameter(40, "Size", "80");
        builder.AddAttribute(41, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenComponent<SpinnerTemplates>(42);
            builder2.AddAttribute(43, "Template", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<CubeLoader>(44);
                builder3.CloseComponent();
            }));
            builder2.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(45, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "id", "targetAssetAdditionalDetailsPage");
        builder.OpenComponent<SfDialog>(49);
        builder.AddComponentParameter(50, "ZIndex", 1000d);
        builder.AddComponentParameter(51, "Width", "700px");
        builder.AddComponentParameter(52, "Height", "100%");
        // The dialog starts hidden and is opened only through DialogObj.ShowAsync in openDialog,
        // so nothing shows just from rendering.
        builder.AddComponentParameter(53, "Visible", false);
        builder.AddComponentParameter(54, "IsModal", true);
        builder.AddComponentParameter(55, "AllowDragging", false);
        builder.AddComponentParameter(56, "ShowCloseIcon", true);
        builder.AddAttribute(57, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenComponent<DialogEvents>(58);
            builder2.AddComponentParameter(59, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            builder2.CloseComponent();
            builder2.OpenComponent<DialogTemplates>(61);
            builder2.AddAttribute(62, "Header", (RenderFragment)(builder3 =>
            {
                builder3.AddMarkupContent(63, "<div style=\"text-align: left;font-weight:350;\">Visit Details</div>");
            }));
            builder2.AddAttribute(64, "Content", (RenderFragment)(builder3 =>
            {
                // While notloaded is true the body is a Skeleton, so the form and its reference
                // are not rendered until the delayed first-render step finishes.
                if (notloaded)
                {
                    builder3.OpenComponent<Skeleton>(65);
                    builder3.CloseComponent();
                }
                else
                {
                    builder3.OpenComponent<EditForm>(66);
                    // EditForm builds a new EditContext when the Model instance changes, so
                    // assigning a different PageData resets validation state for the form.
                    builder3.AddComponentParameter(67, "Model", PageData);
                    // FluentValidator inside the form decides which of the two submit handlers
                    // runs.
                    builder3.AddComponentParameter(68, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                    builder3.AddComponentParameter(69, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                    // Passed on to the form element, so an Enter key press anywhere in the form
                    // reaches keypressH.
                    builder3.AddComponentParameter(70, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                    builder3.AddAttribute(71, "ChildContent", (RenderFragment<EditContext>)(context => builder4 =>
                    {
                        builder4.OpenElement(72, "fieldset");
                        // Spreads the permission-based attributes from DisableFormFunction onto
                        // the fieldset around all of the form's content.
                        builder4.AddMultipleAttributes(73, DisableFormFunction());
                        builder4.OpenComponent<FluentValidator>(74);
                        builder4.CloseComponent();
                        builder4.OpenElement(76, "div");
                        builder4.AddAttribute(77, "class", "container-fluid");

                        builder4.OpenElement(78, "div");
                        builder4.AddAttribute(79, "class", "row mt-3");
                        // In edit mode an admin sees a rename control for the date label;
                        // otherwise this row is empty.
                        if (_isEditing && permMethods.isAdmin())
                        {
                            builder4.OpenElement(80, "div");
                            builder4.AddAttribute(81, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(82);
                            builder4.AddComponentParameter(83, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(84, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(85, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(86, "renameFields", renameFields);
                            builder4.AddComponentParameter(87, "defaultValue", "Date");
                            builder4.AddComponentParameter(88, "nameOfString", nameof(PageData.DayItemDate));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(90, "div");
                        builder4.AddAttribute(91, "class", "row mt-3 mb-4");
                        // Each field row below follows one pattern: outside edit mode the input is
                        // shown; in edit mode only admins get a RenameFieldGen for that field, and
                        // everyone else sees nothing in that spot.
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<TextboxField>(92);
                            builder4.AddComponentParameter(93, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(94, "isMultiLine", true);
                            builder4.AddComponentParameter(95, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(96, "renameFields", renameFields);
                            builder4.AddComponentParameter(97, "nameOfString", nameof(PageData.Title));
                            builder4.AddComponentParameter(98, "defaultNameOfString", "Title");
                            builder4.AddComponentParameter(99, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(100, "CustomTextValue", PageData.Title);
                            builder4.AddComponentParameter(101, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, newValue => PageData.Title = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(102, "div");
                            builder4.AddAttribute(103, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(104);
                            builder4.AddComponentParameter(105, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(106, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(107, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(108, "renameFields", renameFields);
                            builder4.AddComponentParameter(109, "defaultValue", "Notes");
                            builder4.AddComponentParameter(110, "nameOfString", nameof(PageData.Title));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(112, "div");
                        builder4.AddAttribute(113, "class", "row mt-3 mb-3");
                        builder4.OpenComponent<SfButton>(114);
                        builder4.AddComponentParameter(115, "type", "button");
                        builder4.AddComponentParameter(116, "Content", "Quick pick next available time");
                        // A button of type button, so clicking it does not submit the form; the
                        // quick pick submits by itself through HandleValidSubmit.
                        builder4.AddComponentParameter(117, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selectSlotQP()));
                        builder4.CloseComponent();
                        builder4.CloseElement();

                        builder4.OpenComponent<MatAccordion>(119);
                        builder4.AddComponentParameter(120, "Style", "width: 100%;");
                        builder4.AddAttribute(121, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MatExpansionPanel>(122);
                            // Expanding this panel runs a slot search through expanderOpen.
                            builder5.AddComponentParameter(123, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanderOpen));
                            builder5.AddComponentParameter(124, "Style", "background: #303030;  ");
                            builder5.AddAttribute(125, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                builder6.OpenComponent<MatExpansionPanelSummary>(126);
                                builder6.AddAttribute(127, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenComponent<MatExpansionPanelHeader>(128);
                                    builder7.AddAttribute(129, "ChildContent", (RenderFragment)(builder8 =>
                                    {
                                        builder8.AddContent(130, "AI Planner");
                                    }));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                                builder6.OpenComponent<MatExpansionPanelDetails>(132);
                                builder6.AddAttribute(133, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenElement(134, "div");
                                    builder7.AddAttribute(135, "class", "row mt-3 ml-1");
                                    builder7.AddAttribute(136, "style", "width: 90%");
                                    builder7.OpenElement(137, "label");
                                    builder7.AddAttribute(138, "class", "labeltext userselect mb-4");
                                    builder7.AddContent(139, "Proposed Duration = ");
                                    // The label uses the same minutes-to-"HH:MM" arithmetic as
                                    // TooltipChange, so 90 shows as "01:30".
                                    builder7.AddContent(140, string.Format("{0:00}:{1:00}", Math.Floor(SliderValues / 60.0), SliderValues % 60));
                                    builder7.CloseElement();
                                    builder7.OpenComponent<SfSlider<int>>(142);
                                    builder7.AddComponentParameter(143, "Max", MaxValue());
                                    builder7.AddComponentParameter(144, "Step", 10d);
                                    // A single-value slider from 0 to 1440 minutes in steps of 10,
                                    // bound two-way to SliderValues.
                                    builder7.AddComponentParameter(145, "Type", Syncfusion.Blazor.Inputs.SliderType.MinRange);
                                    builder7.AddComponentParameter(146, "Value", SliderValues);
                                    builder7.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<int>(this, newValue => SliderValues = newValue));
                                    builder7.AddComponentParameter(148, "ValueExpression", (Expression<Func<int>>)(() => SliderValues));
                                    builder7.AddAttribute(149, "ChildContent", (RenderFragment)(builder8 =>
                                    {
                                        builder8.OpenComponent<SliderEvents<int>>(150);
                                        builder8.AddComponentParameter(151, "OnTooltipChange", EventCallback.Factory.Create<SliderTooltipEventArgs<int>>(this, TooltipChange));
                                        builder8.AddComponentParameter(152, "TicksRendering", EventCallback.Factory.Create<SliderTickEventArgs>(this, TickesRendering));
                                        builder8.AddComponentParameter(153, "OnChange", EventCallback.Factory.Create<SliderChangeEventArgs<int>>(this, changeDuration));
                                        builder8.CloseComponent();
                                        builder8.OpenComponent<SliderTicks>(155);
                                        builder8.AddComponentParameter(156, "Placement", Syncfusion.Blazor.Inputs.Placement.After);
                                        builder8.AddComponentParameter(157, "Format", "#");
                                        builder8.AddComponentParameter(158, "LargeStep", 60d);
                                        builder8.AddComponentParameter(159, "SmallStep", 10d);
                                        builder8.AddComponentParameter(160, "ShowSmallTicks", true);
                                        builder8.CloseComponent();
                                        builder8.OpenComponent<SliderTooltip>(162);
                                        builder8.AddComponentParameter(163, "Placement", Syncfusion.Blazor.Inputs.TooltipPlacement.Before);
                                        builder8.AddComponentParameter(164, "IsVisible", true);
                                        builder8.AddComponentParameter(165, "Format", "##");
                                        builder8.CloseComponent();
                                    }));
                                    builder7.CloseComponent();
                                    builder7.CloseElement();

                                    builder7.OpenElement(167, "div");
                                    builder7.AddAttribute(168, "class", "row mt-3 ml-1");
                                    builder7.OpenComponent<SfButton>(169);
                                    builder7.AddComponentParameter(170, "type", "button");
                                    builder7.AddComponentParameter(171, "Content", "Discover Availability");
                                    builder7.AddComponentParameter(172, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, searchavai));
                                    builder7.CloseComponent();
                                    builder7.CloseElement();
                                    if (gapspro.Count == 0)
                                    {
                                        builder7.AddMarkupContent(173, "<label class=\"userselect mb-4\">No available slots found</label>");
                                    }
                                    // One range slider per slot. Min and Max are the gap's bounds
                                    // in milliseconds; Step 600000 is 10 minutes and LargeStep
                                    // 3600000 is one hour. The limits lock both handles inside the
                                    // gap, and Value is bound two-way to gap.currentVal, which
                                    // selectSlot later reads.
                                    foreach (var gap in gapspro)
                                    {
                                        builder7.OpenElement(174, "div");
                                        builder7.AddAttribute(175, "class", "row mt-3");
                                        builder7.OpenElement(176, "div");
                                        builder7.AddAttribute(177, "style", "width: 90%; margin-left:20px");
                                        builder7.OpenElement(178, "label");
                                        builder7.AddAttribute(179, "class", "userselect mb-4");
                                        builder7.AddContent(180, "Slot ");
                                        builder7.AddContent(181, gap.coun.ToString());
                                        builder7.AddContent(182, " for ");
                                        builder7.AddContent(183, gap.availableUser.Fullname);
                                        builder7.CloseElement();
                                        builder7.OpenComponent<SfSlider<int[]>>(185);
                                        builder7.AddComponentParameter(186, "Min", MinValue2(gap.GapStartTime));
                                        builder7.AddComponentParameter(187, "Max", MaxValue2(gap.GapEndTime));
                                        builder7.AddComponentParameter(188, "Step", 600000d);
                                        builder7.AddComponentParameter(189, "Type", Syncfusion.Blazor.Inputs.SliderType.Range);
                                        builder7.AddComponentParameter(190, "Value", gap.currentVal);
                                        builder7.AddComponentParameter(191, "ValueChanged", EventCallback.Factory.Create<int[]>(this, newValue => gap.currentVal = newValue));
                                        builder7.AddComponentParameter(192, "ValueExpression", (Expression<Func<int[]>>)(() => gap.currentVal));
                                        builder7.AddAttribute(193, "ChildContent", (RenderFragment)(builder8 =>
                                        {
                                            builder8.OpenComponent<SliderEvents<int[]>>(194);
                                            builder8.AddComponentParameter(195, "OnTooltipChange", EventCallback.Factory.Create<SliderTooltipEventArgs<int[]>>(this, TooltipChange2));
                                            builder8.AddComponentParameter(196, "TicksRendering", EventCallback.Factory.Create<SliderTickEventArgs>(this, TickesRendering2));
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<SliderTicks>(198);
                                            builder8.AddComponentParameter(199, "Placement", Syncfusion.Blazor.Inputs.Placement.After);
                                            builder8.AddComponentParameter(200, "LargeStep", 3600000d);
                                            builder8.AddComponentParameter(201, "SmallStep", 600000d);
                                            builder8.AddComponentParameter(202, "ShowSmallTicks", true);
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<SliderTooltip>(204);
                                            builder8.AddComponentParameter(205, "IsVisible", true);
                                            builder8.AddComponentParameter(206, "Placement", Syncfusion.Blazor.Inputs.TooltipPlacement.After);
                                            builder8.AddComponentParameter(207, "ShowOn", Syncfusion.Blazor.Inputs.TooltipShowOn.Hover);
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<SliderLimits>(209);
                                            builder8.AddComponentParameter(210, "Enabled", true);
                                            builder8.AddComponentParameter(211, "MinStart", (double?)gap.GapStartTime.TotalMilliseconds);
                                            builder8.AddComponentParameter(212, "MinEnd", (double?)gap.GapEndTime.TotalMilliseconds);
                                            builder8.AddComponentParameter(213, "MaxStart", (double?)gap.GapStartTime.TotalMilliseconds);
                                            builder8.AddComponentParameter(214, "MaxEnd", (double?)gap.GapEndTime.TotalMilliseconds);
                                            builder8.CloseComponent();
                                        }));
                                        builder7.CloseComponent();
                                        builder7.CloseElement();
                                        builder7.CloseElement();
                                        builder7.OpenElement(215, "div");
                                        builder7.AddAttribute(216, "class", "row mt-3");
                                        if (!_isEditing)
                                        {
                                            builder7.OpenComponent<SfButton>(217);
                                            builder7.AddComponentParameter(218, "type", "button");
                                            builder7.AddComponentParameter(219, "Content", "Select");
                                            // foreach gives each pass its own gap variable, so
                                            // each Select button applies its own slot. The buttons
                                            // are not rendered in edit mode.
                                            builder7.AddComponentParameter(220, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selectSlot(gap)));
                                            builder7.CloseComponent();
                                        }
                                        builder7.CloseElement();
                                    }
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.AddComponentReferenceCapture(221, value => accordionAI = (MatExpansionPanel)value);
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();

                        builder4.OpenElement(223, "div");
                        builder4.AddAttribute(224, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            // Outside edit mode the start time picker writes straight into
                            // PageData.StartTime, the same field that selectSlot fills from a
                            // chosen slot.
                            builder4.OpenComponent<TimeSpanPickerField>(225);
                            builder4.AddComponentParameter(226, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(227, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(228, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(229, "renameFields", renameFields);
                            builder4.AddComponentParameter(230, "nameOfString", nameof(PageData.StartTime));
                            builder4.AddComponentParameter(231, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(232, "defaultNameOfString", "Start Time");
                            builder4.AddComponentParameter(233, "CustomTimeValue", PageData.StartTime);
                            builder4.AddComponentParameter(234, "CustomTimeValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => PageData.StartTime = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(235, "div");
                            builder4.AddAttribute(236, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(237);
                            builder4.AddComponentParameter(238, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(239, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(240, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(241, "renameFields", renameFields);
                            builder4.AddComponentParameter(242, "defaultValue", "Start Time");
                            builder4.AddComponentParameter(243, "nameOfString", nameof(PageData.StartTime));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<TimeSpanPickerField>(244);
                            builder4.AddComponentParameter(245, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(246, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(247, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(248, "renameFields", renameFields);
                            builder4.AddComponentParameter(249, "nameOfString", nameof(PageData.EndTime));
                            builder4.AddComponentParameter(250, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(251, "defaultNameOfString", "End Time");
                            builder4.AddComponentParameter(252, "CustomTimeValue", PageData.EndTime);
                            builder4.AddComponentParameter(253, "CustomTimeValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => PageData.EndTime = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(254, "div");
                            builder4.AddAttribute(255, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(256);
                            builder4.AddComponentParameter(257, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(258, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(259, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(260, "renameFields", renameFields);
                            builder4.AddComponentParameter(261, "defaultValue", "End Time");
                            builder4.AddComponentParameter(262, "nameOfString", nameof(PageData.EndTime));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(264, "div");
                        builder4.AddAttribute(265, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<TimeSpanPickerField>(266);
                            builder4.AddComponentParameter(267, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(268, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(269, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(270, "renameFields", renameFields);
                            builder4.AddComponentParameter(271, "nameOfString", nameof(PageData.ArrivalTime));
                            builder4.AddComponentParameter(272, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(273, "defaultNameOfString", "Arrival Time");
                            builder4.AddComponentParameter(274, "CustomTimeValue", PageData.ArrivalTime);
                            builder4.AddComponentParameter(275, "CustomTimeValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => PageData.ArrivalTime = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(276, "div");
                            builder4.AddAttribute(277, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(278);
                            builder4.AddComponentParameter(279, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(280, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(281, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(282, "renameFields", renameFields);
                            builder4.AddComponentParameter(283, "defaultValue", "Arrival Time");
                            builder4.AddComponentParameter(284, "nameOfString", nameof(PageData.ArrivalTime));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<TimeSpanPickerField>(285);
                            builder4.AddComponentParameter(286, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(287, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(288, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(289, "renameFields", renameFields);
                            builder4.AddComponentParameter(290, "nameOfString", nameof(PageData.ActualDuration));
                            builder4.AddComponentParameter(291, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(292, "defaultNameOfString", "Actual Duration");
                            builder4.AddComponentParameter(293, "CustomTimeValue", PageData.ActualDuration);
                            builder4.AddComponentParameter(294, "CustomTimeValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => PageData.ActualDuration = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(295, "div");
                            builder4.AddAttribute(296, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(297);
                            builder4.AddComponentParameter(298, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(299, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(300, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(301, "renameFields", renameFields);
                            builder4.AddComponentParameter(302, "defaultValue", "Actual Duration");
                            builder4.AddComponentParameter(303, "nameOfString", nameof(PageData.ActualDuration));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(305, "div");
                        builder4.AddAttribute(306, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            // The dropdown's DataSource is UsersL, so after a slot is selected it
                            // offers only that slot's user; its value is bound to PageData.UserID.
                            builder4.OpenComponent<UsersDropDownListFieldUseID>(307);
                            builder4.AddComponentParameter(308, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(309, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(310, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(311, "renameFields", renameFields);
                            builder4.AddComponentParameter(312, "nameOfString", nameof(PageData.UserID));
                            builder4.AddComponentParameter(313, "CValueSelect", (System.Action)cvalsel);
                            builder4.AddComponentParameter(314, "CValueChanged", (System.Action<Guid?>)custvalchange);
                            builder4.AddComponentParameter(315, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(316, "defaultNameOfString", "User");
                            builder4.AddComponentParameter(317, "pageData", PageData);
                            builder4.AddComponentParameter(318, "DataSource", UsersL);
                            builder4.AddComponentParameter(319, "CustomUValue", PageData.UserID);
                            builder4.AddComponentParameter(320, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, newValue => PageData.UserID = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(321, "div");
                            builder4.AddAttribute(322, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(323);
                            builder4.AddComponentParameter(324, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(325, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(326, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(327, "renameFields", renameFields);
                            builder4.AddComponentParameter(328, "defaultValue", "User");
                            builder4.AddComponentParameter(329, "nameOfString", nameof(PageData.UserID));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(331, "div");
                        builder4.AddAttribute(332, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<CheckBoxField>(333);
                            builder4.AddComponentParameter(334, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(335, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(336, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(337, "renameFields", renameFields);
                            builder4.AddComponentParameter(338, "nameOfString", nameof(PageData.InProgress));
                            builder4.AddComponentParameter(339, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(340, "defaultNameOfString", "In Progress");
                            builder4.AddComponentParameter(341, "CustomCheckBoxValue", PageData.InProgress);
                            builder4.AddComponentParameter(342, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, newValue => PageData.InProgress = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(343, "div");
                            builder4.AddAttribute(344, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(345);
                            builder4.AddComponentParameter(346, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(347, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(348, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(349, "renameFields", renameFields);
                            builder4.AddComponentParameter(350, "defaultValue", "In Progress");
                            builder4.AddComponentParameter(351, "nameOfString", nameof(PageData.InProgress));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<CheckBoxField>(352);
                            builder4.AddComponentParameter(353, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(354, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(355, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(356, "renameFields", renameFields);
                            builder4.AddComponentParameter(357, "nameOfString", nameof(PageData.OnHold));
                            builder4.AddComponentParameter(358, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(359, "defaultNameOfString", "On Hold");
                            builder4.AddComponentParameter(360, "CustomCheckBoxValue", PageData.OnHold);
                            builder4.AddComponentParameter(361, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, newValue => PageData.OnHold = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(362, "div");
                            builder4.AddAttribute(363, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(364);
                            builder4.AddComponentParameter(365, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(366, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(367, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(368, "renameFields", renameFields);
                            builder4.AddComponentParameter(369, "defaultValue", "On Hold");
                            builder4.AddComponentParameter(370, "nameOfString", nameof(PageData.OnHold));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(372, "div");
                        builder4.AddAttribute(373, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<CheckBoxField>(374);
                            builder4.AddComponentParameter(375, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(376, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(377, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(378, "renameFields", renameFields);
                            builder4.AddComponentParameter(379, "nameOfString", nameof(PageData.Complete));
                            builder4.AddComponentParameter(380, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(381, "defaultNameOfString", "Is Complete");
                            builder4.AddComponentParameter(382, "CustomCheckBoxValue", PageData.Complete);
                            builder4.AddComponentParameter(383, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, newValue => PageData.Complete = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(384, "div");
                            builder4.AddAttribute(385, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(386);
                            builder4.AddComponentParameter(387, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(388, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(389, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(390, "renameFields", renameFields);
                            builder4.AddComponentParameter(391, "defaultValue", "Is Complete");
                            builder4.AddComponentParameter(392, "nameOfString", nameof(PageData.Complete));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        builder4.OpenElement(394, "div");
                        builder4.AddAttribute(395, "class", "row mt-3 mb-4");
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<TextboxField>(396);
                            builder4.AddComponentParameter(397, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(398, "isMultiLine", true);
                            builder4.AddComponentParameter(399, "Disabled", permMethods.Permission.EditJobs);
                            builder4.AddComponentParameter(400, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(401, "renameFields", renameFields);
                            builder4.AddComponentParameter(402, "nameOfString", nameof(PageData.Notes));
                            builder4.AddComponentParameter(403, "defaultNameOfString", "Notes");
                            builder4.AddComponentParameter(404, "blurredPassMS", (System.Action<EditContext, string>)setMessageStore);
                            builder4.AddComponentParameter(405, "CustomTextValue", PageData.Notes);
                            builder4.AddComponentParameter(406, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, newValue => PageData.Notes = newValue));
                            builder4.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            builder4.OpenElement(407, "div");
                            builder4.AddAttribute(408, "class", "col-md");
                            builder4.OpenComponent<RenameFieldGen>(409);
                            builder4.AddComponentParameter(410, "updatedField", (System.Action<bool>)fieldUpdated);
                            builder4.AddComponentParameter(411, "entityType", PageData.GetType());
                            builder4.AddComponentParameter(412, "regionalVocab", regionalVocab);
                            builder4.AddComponentParameter(413, "renameFields", renameFields);
                            builder4.AddComponentParameter(414, "defaultValue", "Notes");
                            builder4.AddComponentParameter(415, "nameOfString", nameof(PageData.Notes));
                            builder4.CloseComponent();
                            builder4.CloseElement();
                        }
                        builder4.CloseElement();

                        // Tasks panel; expanding it loads task rows through expanderTOpen.
                        builder4.OpenComponent<MatAccordion>(417);
                        builder4.AddComponentParameter(418, "Style", "width: 100%;");
                        builder4.AddAttribute(419, "ChildContent", (RenderFragment)(builder5 =>
                        {
                            builder5.OpenComponent<MatExpansionPanel>(420);
                            builder5.AddComponentParameter(421, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanderTOpen));
                            builder5.AddComponentParameter(422, "Style", "background: #303030;");
                            builder5.AddAttribute(423, "ChildContent", (RenderFragment)(builder6 =>
                            {
                                builder6.OpenComponent<MatExpansionPanelSummary>(424);
                                builder6.AddAttribute(425, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenComponent<MatExpansionPanelHeader>(426);
                                    builder7.AddAttribute(427, "ChildContent", (RenderFragment)(builder8 =>
                                    {
                                        builder8.AddContent(428, "Tasks");
                                    }));
                                    builder7.CloseComponent();
                                }));
                                builder6.CloseComponent();
                                builder6.OpenComponent<MatExpansionPanelDetails>(430);
                                builder6.AddAttribute(431, "ChildContent", (RenderFragment)(builder7 =>
                                {
                                    builder7.OpenElement(432, "div");
                                    builder7.AddAttribute(433, "class", "row mt-3 ml-1");
                                    builder7.AddAttribute(434, "style", "width: 90%");
                                    // A loader is shown until the first task search has assigned
                                    // GridData.
                                    if (GridData == null)
                                    {
                                        builder7.OpenComponent<CubeLoader>(435);
                                        builder7.CloseComponent();
                                    }
                                    else
                                    {
                                        builder7.OpenComponent<SfGrid<ToDoListItems>>(436);
                                        builder7.AddComponentParameter(437, "ID", "GenericVisitTasksDG");
                                        builder7.AddComponentParameter(438, "AllowTextWrap", false);
                                        builder7.AddComponentParameter(439, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                                        builder7.AddComponentParameter(440, "DataSource", GridData);
                                        builder7.AddComponentParameter(441, "Height", "400px");
                                        builder7.AddComponentParameter(442, "AllowPaging", true);
                                        builder7.AddComponentParameter(443, "AllowSorting", false);
                                        builder7.AddComponentParameter(444, "AllowFiltering", true);
                                        builder7.AddAttribute(445, "ChildContent", (RenderFragment)(builder8 =>
                                        {
                                            builder8.OpenComponent<GridEditSettings>(446);
                                            builder8.AddComponentParameter(447, "AllowAdding", false);
                                            builder8.AddComponentParameter(448, "AllowEditing", true);
                                            builder8.AddComponentParameter(449, "AllowDeleting", false);
                                            builder8.AddComponentParameter(450, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<GridEvents<ToDoListItems>>(452);
                                            builder8.AddComponentParameter(453, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ToDoListItems>>(this, OnActionBegin));
                                            builder8.AddComponentParameter(454, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                                            builder8.CloseComponent();

                                            builder8.OpenComponent<SfToolbar>(456);
                                            builder8.AddAttribute(457, "ChildContent", (RenderFragment)(builder9 =>
                                            {
                                                builder9.OpenComponent<ToolbarItems>(458);
                                                builder9.AddAttribute(459, "ChildContent", (RenderFragment)(builder10 =>
                                                {
                                                    builder10.OpenComponent<ToolbarItem>(460);
                                                    builder10.AddComponentParameter(461, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                                    builder10.AddAttribute(462, "Template", (RenderFragment)(builder11 =>
                                                    {
                                                        // The range picker is bound two-way to StartValue
                                                        // and EndValue, and its ValueChange handler onChange
                                                        // also saves the range and reloads the tasks.
                                                        builder11.OpenComponent<SfDateRangePicker<DateTime?>>(463);
                                                        builder11.AddComponentParameter(464, "Placeholder", "Choose a Range");
                                                        builder11.AddComponentParameter(465, "ShowClearButton", false);
                                                        builder11.AddComponentParameter(466, "StrictMode", true);
                                                        builder11.AddComponentParameter(467, "StartDate", StartValue);
                                                        builder11.AddComponentParameter(468, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, newValue => StartValue = newValue));
                                                        builder11.AddComponentParameter(469, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
                                                        builder11.AddComponentParameter(470, "EndDate", EndValue);
                                                        builder11.AddComponentParameter(471, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, newValue => EndValue = newValue));
                                                        builder11.AddComponentParameter(472, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
                                                        builder11.AddAttribute(473, "ChildContent", (RenderFragment)(builder12 =>
                                                        {
                                                            builder12.OpenComponent<DateRangePickerEvents<DateTime?>>(474);
                                                            builder12.AddComponentParameter(475, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                                                            builder12.CloseComponent();
                                                        }));
                                                        builder11.CloseComponent();
                                                    }));
                                                    builder10.CloseComponent();

                                                    builder10.OpenComponent<ToolbarItem>(477);
                                                    builder10.AddComponentParameter(478, "Width", "120");
                                                    builder10.AddComponentParameter(479, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                                    builder10.AddComponentParameter(480, "TooltipText", "Search using entered text");
                                                    builder10.AddAttribute(481, "Template", (RenderFragment)(builder11 =>
                                                    {
                                                        builder11.OpenElement(482, "div");
                                                        builder11.AddAttribute(483, "class", "ml-4");
                                                        // The textbox is bound to searchName, while its
                                                        // ValueChange updates searchText; the search itself
                                                        // runs only when the button next to it calls
                                                        // searchEntity.
                                                        builder11.OpenComponent<SfTextBox>(484);
                                                        builder11.AddComponentParameter(485, "Placeholder", "Search");
                                                        builder11.AddComponentParameter(486, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                                        builder11.AddComponentParameter(487, "CssClass", "SearchOperationsDDDC");
                                                        builder11.AddComponentParameter(488, "ShowClearButton", true);
                                                        builder11.AddComponentParameter(489, "Value", searchName);
                                                        builder11.AddComponentParameter(490, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => searchName = newValue));
                                                        builder11.AddComponentParameter(491, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                                        builder11.CloseComponent();
                                                        builder11.OpenComponent<SfButton>(493);
                                                        builder11.AddComponentParameter(494, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                                        builder11.AddComponentParameter(495, "CssClass", "mb-1 mt-1 e-flat");
                                                        builder11.AddComponentParameter(496, "IsPrimary", true);
                                                        builder11.AddAttribute(497, "ChildContent", (RenderFragment)(builder12 =>
                                                        {
                                                            builder12.AddMarkupContent(498, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                                        }));
                                                        builder11.CloseComponent();
                                                        builder11.CloseElement();
                                                    }));
                                                    builder10.CloseComponent();
                                                }));
                                                builder9.CloseComponent();
                                            }));
                                            builder8.CloseComponent();

                                            builder8.OpenComponent<GridPageSettings>(500);
                                            builder8.AddComponentParameter(501, "PageSize", 10);
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<GridFilterSettings>(503);
                                            builder8.AddComponentParameter(504, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                                            builder8.CloseComponent();
                                            builder8.OpenComponent<GridSelectionSettings>(506);
                                            builder8.AddComponentParameter(507, "CheckboxOnly", true);
                                            builder8.AddComponentParameter(508, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                                            builder8.AddComponentParameter(509, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                                            builder8.CloseComponent();

                                            builder8.OpenComponent<GridColumns>(511);
                                            builder8.AddAttribute(512, "ChildContent", (RenderFragment)(builder9 =>
                                            {
                                                builder9.OpenComponent<GridColumn>(513);
                                                builder9.AddComponentParameter(514, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                                                builder9.AddComponentParameter(515, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                                builder9.AddComponentParameter(516, "AutoFit", false);
                                                builder9.AddComponentParameter(517, "AllowResizing", false);
                                                builder9.AddComponentParameter(518, "MinWidth", "50");
                                                builder9.AddComponentParameter(519, "Width", "50");
                                                // Custom checkbox column: a row is checked when its
                                                // task already has a mapping to the current visit's
                                                // DayItemId, and each change goes to chkchanged with
                                                // that row's task.
                                                builder9.AddAttribute(520, "Template", (RenderFragment<object>)(rowItem => builder10 =>
                                                {
                                                    var task = (ToDoListItems)rowItem;
                                                    builder10.OpenComponent<SfCheckBox<bool>>(521);
                                                    builder10.AddComponentParameter(522, "Checked", task.Activities_Items_Day_Task_Mapping.Any(x => x.DayID == PageData.DayItemId));
                                                    builder10.AddComponentParameter(523, "CheckedChanged", EventCallback.Factory.Create<bool>(this, isChecked => chkchanged(isChecked, task)));
                                                    builder10.CloseComponent();
                                                }));
                                                builder9.CloseComponent();

                                                builder9.OpenComponent<GridColumn>(525);
                                                builder9.AddComponentParameter(526, "Field", "ToDoListItemId");
                                                builder9.AddComponentParameter(527, "HeaderText", "DaysVisitsMappingID");
                                                builder9.AddComponentParameter(528, "IsPrimaryKey", true);
                                                builder9.AddComponentParameter(529, "Visible", false);
                                                builder9.AddComponentParameter(530, "AllowEditing", false);
                                                builder9.AddComponentParameter(531, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                                                builder9.AddComponentParameter(532, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                builder9.CloseComponent();

                                                builder9.OpenComponent<GridColumn>(534);
                                                builder9.AddComponentParameter(535, "Field", "Name");
                                                builder9.AddComponentParameter(536, "HeaderText", "Name");
                                                builder9.AddComponentParameter(537, "AllowEditing", false);
                                                builder9.AddComponentParameter(538, "Width", "100");
                                                builder9.AddComponentParameter(539, "Visible", true);
                                                builder9.CloseComponent();

                                                builder9.OpenComponent<GridColumn>(541);
                                                builder9.AddComponentParameter(542, "Field", "EstimatedTime");
                                                builder9.AddComponentParameter(543, "HeaderText", "Estimated Date");
                                                builder9.AddComponentParameter(544, "Width", "140");
                                                builder9.AddComponentParameter(545, "Type", Syncfusion.Blazor.Grids.ColumnType.DateTime);
                                                builder9.AddComponentParameter(546, "AllowEditing", false);
                                                builder9.AddComponentParameter(547, "Visible", true);
                                                builder9.CloseComponent();

                                                builder9.OpenComponent<GridColumn>(549);
                                                builder9.AddComponentParameter(550, "Field", "Description");
                                                builder9.AddComponentParameter(551, "HeaderText", "Description");
                                                builder9.AddComponentParameter(552, "Width", "140");
                                                builder9.AddComponentParameter(553, "AllowEditing", false);
                                                builder9.AddComponentParameter(554, "Visible", true);
                                                builder9.CloseComponent();
                                            }));
                                            builder8.CloseComponent();
                                        }));
                                        builder7.AddComponentReferenceCapture(555, value => tasksDataGrid = (SfGrid<ToDoListItems>)value);
                                        builder7.CloseComponent();
                                    }
                                    builder7.CloseElement();
                                }));
                                builder6.CloseComponent();
                            }));
                            builder5.AddComponentReferenceCapture(556, value => accordionTask = (MatExpansionPanel)value);
                            builder5.CloseComponent();
                        }));
                        builder4.CloseComponent();
                        builder4.CloseElement();
                        // Outside edit mode the validation summary and a submit-type Save button
                        // are shown; pressing Save validates the form and then runs
                        // HandleValidSubmit or HandleInValidSubmit.
                        if (!_isEditing)
                        {
                            builder4.OpenComponent<ValidationSummary>(557);
                            builder4.CloseComponent();
                            builder4.AddMarkupContent(558, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                        }
                        builder4.CloseElement();
                    }));
                    builder3.AddComponentReferenceCapture(559, value => mainForm = (EditForm)value);
                    builder3.CloseComponent();
                }
            }));
            builder2.CloseComponent();
            builder2.OpenComponent<DialogPositionData>(561);
            builder2.AddComponentParameter(562, "X", "center");
            builder2.AddComponentParameter(563, "Y", "center");
            builder2.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(564, value => DialogObj = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        // Page-level styles, including the red background of the ToastTopE error toast and the 5px
        // track height of the slot sliders.
        builder.AddMarkupContent(566, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n    /* Solid border */\n    hr.solid {\n        border-top: 3px solid #bbb;\n    }\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAssAddD {\n        max-width: 700px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-limits e-limit-first {\n        background-color: green;\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-limits e-limit-second {\n        background-color: yellow;\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container .e-slider .e-range {\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-slider-track {\n        height: 5px;\n    }\n</style>");
    }

    /// <summary>
    /// Because the component implements IAsyncDisposable, the Blazor renderer calls this method,
    /// not Dispose, when the component is removed. It empties the task collection, the lookup lists
    /// and the action items, then releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        HierarchyDefs.Clear();
        UsersL.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose(); //Needed to prevent memory leaking
        }
    }

    /// <summary>
    /// Does the same cleanup as DisposeAsync for callers that dispose through IDisposable.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        HierarchyDefs.Clear();
        UsersL.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose(); //Needed to prevent memory leaking
        }
    }
    /// <summary>
    /// Starts as an empty visit so the form always has a non-null model; openDialog replaces it
    /// with a new or an existing visit.
    /// </summary>
    public Activities_Items_Day PageData { get; set; } = new Activities_Items_Day();

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    public string defVal = "";

    public string nameOfString = "";
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();



    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

    private string target { get; set; } = "#containerSpin";


    private SfSpinner SpinnerObj;

    /// <summary>
    /// Collects every token source made for a slot search during this component's lifetime.
    /// </summary>
    private List<CancellationTokenSource> tokenSource2list = new List<CancellationTokenSource>();


    /// <summary>
    /// The job loaded by openDialog; the task search, the slot availability check and the create
    /// request all read it, so those paths need openDialog to have run first.
    /// </summary>
    Activities_Items curS;

    /// <summary>
    /// Raw availability rows from the scheduler, each an object array read by position in
    /// processGaps.
    /// </summary>
    public List<object[]> gaps = new List<object[]>();
    /// <summary>
    /// Slot entries built from gaps, sorted by start time; the planner renders one slider per
    /// entry.
    /// </summary>
    public List<gapp> gapspro = new List<gapp>();

    private JobsGapsScheduler jobsGapsScheduler;

    public int[] RangeVal = new int[2];

    /// <summary>
    /// Day used by every slot search; when it is null, the searches are skipped.
    /// </summary>
    private DateTime? currentDay = null;



    /// <summary>
    /// Cleared 1.5 seconds after the first render, which swaps the dialog body from the Skeleton to
    /// the form.
    /// </summary>
    public bool notloaded { get; set; } = true;



    /// <summary>
    /// Id of the existing visit passed to openDialog.
    /// </summary>
    private Nullable<long> roT = null;


    public bool isLookingUp = false;

    /// <summary>
    /// Set by openDialog: true sends HandleValidSubmit down the overlap-check-and-create path,
    /// false down the update path.
    /// </summary>
    private bool isNew;

    public bool CanRenderDetails = false;
    private bool selDD=false;
    private int?[] selectVals = null;

}
