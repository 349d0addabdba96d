/*
 * Runs a scheduling dialog that finds free time slots ("gaps") in staff calendars for one job and
 * marks them on a six-week month grid, with a morning and an afternoon status for each day.
 * openDialog stores the job, narrows the offered skillsets, sets SelectedDuration and the slider,
 * and draws the grid without analysis. The search button runs StartBuildCalendar, which loads
 * users, skillset and job-type mappings and then calls BuildCalendar, and that calls
 * checkAvailability for each grid day in turn. checkAvailability sorts UsersForUssignment into
 * JobTypeSkillUsers and JobTypeMissingSkillUsers, and findGaps then collects each user's blockers
 * (shift hours, visits, unavailability), merges them and records every gap at least
 * SelectedDuration long. setColoursStatus writes those gaps into the Day objects, and selectdateAM
 * or selectdatePM hands one half-day's gaps to the parent through passSelect.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using Console = System.Console;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.DropDowns;

using mibetix.UIComponents.Components.GenericControls.Dialogs;

using Microsoft.AspNetCore.Components.Web;

using mibetix.shared.ModelsEx;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using mibetix.MelbeVik.TimeSheetCard;


namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;




[Route("/Work/JobsPages/JobsGapsScheduler")]
public partial class JobsGapsScheduler : ComponentBase, IDisposable,IAsyncDisposable
{
    [Inject] private HttpService httpService { get; set; }
    /// <summary>
    /// Every HTTP request in this component goes through this client, and each one is preceded by
    /// an awaited httpService.setToken call.
    /// </summary>
    [Inject] private HttpClient _httpClient { get; set; }


    /// <summary>
    /// Cascading these through to the rendering components
    /// </summary>
    [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
    /// <summary>
    /// Passed down unchanged to the rendering components, together with renameFields.
    /// </summary>
    [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }



    /// <summary>
    /// Copied into isVisEx only on the first render, so later changes to this parameter do not move
    /// isVisEx.
    /// </summary>
    [Parameter] public bool isVisExp { get; set; }
    [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
    [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }
    /// <summary>
    /// Receives the new checked state of the expander checkbox together with PanelGUID; it is
    /// invoked from exvisCheckChanged.
    /// </summary>
    [Parameter] public Action<bool,string> expanderChanged { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }
    /// <summary>
    /// Invoked by selectdateAM and selectdatePM with the chosen date, the grid day Id, the gap
    /// start and end times and user IDs for one half of the day, and the current SelectedDuration.
    /// </summary>
    [Parameter] public Action<DateTime,int, List<TimeSpan?>, List<TimeSpan?>,List<Guid?>,TimeSpan?> passSelect { get; set; }
    [Parameter] public string PanelGUID { get; set; }
    private bool _isEditing { get; set; }



   


    /// <summary>
    /// Skillsets offered for selection; openDialog clears this list and refills it each time, after
    /// both the asset and the job filters have been applied.
    /// </summary>
    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

    public List<string> toolBarForSpare = new List<string>
             { };
   

    [Inject] IFileReaderService fileReaderService { get; set; }
    [Inject] TSPopup tpop { get; set; }

    /// <summary>
    /// Must be supplied by the parent, because diaClose invokes it without a null check.
    /// </summary>
    [Parameter] public Action<bool> dialogClosed { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
    [Inject] public PermissionsMethodsClient permMethods { get; set; }
    [Parameter] public Action<Tuple<DateTime, DateTime, Activities_Items_Day>> additionalDetailsCreated { get; set; }


    public bool firstNameField { get; set; } = false;



    /// <summary>
    /// The job being scheduled. findGaps sends it with each user to /GetVisitsBasedOnUserJob, and
    /// setMessageStore builds field identifiers on it.
    /// </summary>
    public Activities_Items PageData { get; set; } = new Activities_Items();


    public bool isVisEx { get; set; }
  
    /// <summary>
    /// Reports a closed dialog to the parent as true, whatever the close arguments contain.
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }
   

    /// <summary>
    /// Default search window of one year back to tomorrow. OnAfterRenderAsync may replace both
    /// values with ones saved in local storage, and getTasks resets values that fall before its
    /// cutoff date.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
   

    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        // isVisEx is flipped on every change event, while the parent is told only when the new
        // checked value is not null.
        isVisEx = !isVisEx;
        if (args.Checked != null)
            expanderChanged((bool)args.Checked,PanelGUID);
       

        StateHasChanged();
    }
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
       


        StateHasChanged();
    }

    /// <summary>
    /// Does nothing unless both StartValue and EndValue are set. It pulls either value that lies
    /// before the cutoff date back to a recent date and then re-renders through setDocs. It returns
    /// true in every case.
    /// </summary>
    public async Task<bool> getTasks()
    {

        if (StartValue != null)
        {
            if (EndValue != null)
            {
                DateTime dt = new DateTime(1755, 8, 1);
                // A start before the cutoff becomes one year ago, and an end before it becomes
                // now, so a cleared or defaulted picker still yields a usable range.
                if (DateTime.Compare((DateTime)StartValue, dt) < 0)
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }
                if (DateTime.Compare((DateTime)EndValue, dt) < 0)
                {
                    EndValue = DateTime.Now;
                }

                await setDocs();

            }
        }

        return true;
    }
  

   

    /// <summary>
    /// Caches filled once by StartBuildCalendar or StartBuildCalendarSingleDay.
    /// removeUserBasedonSkillandType filters them per user, so one of those two methods must run
    /// before any availability check.
    /// </summary>
    private List<Users_Skillsets_Mapping> allSkillsets;
    private List<Users_Activities_Items_Types_Mapping> allJobTypes;
    public List<Users_Skillsets_Mapping> AllSkillsets { get { return allSkillsets; } set { allSkillsets = value; } }
    public List<Users_Activities_Items_Types_Mapping> AllJobTypes { get { return allJobTypes; } set { allJobTypes = value; } }
    /// <summary>
    /// Once set, these flags are never cleared in this class, so each mapping list is fetched at
    /// most once per component instance.
    /// </summary>
    bool isSkillsetsLoaded;
    bool isJobTypesLoaded;
    /// <summary>
    /// Refreshes the user list and runs a full month analysis. Skillsets and job types load only on
    /// the first call, while calendar users are fetched again with an empty search text every time.
    /// The results are copied into UsersForUssignment, and BuildCalendar runs with analysis
    /// switched on.
    /// </summary>
    public async Task<bool> StartBuildCalendar()
    {
        // Clearing the list first keeps users from being duplicated when the search is repeated.
        if(UsersForUssignment != null) { UsersForUssignment.Clear(); }

        if (!isSkillsetsLoaded)
        {
            await httpService.setToken();
            // ReferenceHandler.Preserve makes the serializer read $id and $ref metadata, and
            // PropertyNameCaseInsensitive false requires the server's property names to match in
            // exact case; the same options appear on every request in this class.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            AllSkillsets = await _httpClient.GetFromJsonAsync<List<Users_Skillsets_Mapping>>("/GetAllUserSkillsets", options);
            isSkillsetsLoaded = true;
        }
        if (!isJobTypesLoaded)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            AllJobTypes = await _httpClient.GetFromJsonAsync<List<Users_Activities_Items_Types_Mapping>>("/GetAllUsersJobTypes2", options);
            isJobTypesLoaded = true;
        }
        await httpService.setToken();
        var options2 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var outPut = await _httpClient.GetFromJsonAsync<List<ProfileData>>("/GetCalendarUsers?searchText=", options2);

        // Each ProfileData is flattened into a CalendarUser, carrying its name, location, IDs,
        // working-hours flag and the start and end of shift one for each weekday.
        foreach (var pd in outPut.ToList())
        {
            CalendarUser cu = new CalendarUser();
            cu.FirstName = pd.FirstName;
            cu.SurName = pd.Surname;
            cu.IsTeamLeader = pd.IsTeamLeader;
            cu.IsonCall = pd.isOnCall;
            cu.Latitude = pd.Latitude;
            cu.Longitude = pd.Longitude;
            cu.ProfileDataID = pd.ProfileDataID;
            cu.RegionID = pd.RegionID;
            cu.TeamID = pd.TeamID;
            cu.UserName = pd.UserName;
            cu.WorkingHoursEnabled = pd.WorkingHoursEnabled;
            cu.WorkMobile = pd.WorkMobile;
            // pd.Profile must be present for every returned profile, otherwise this line throws a
            // NullReferenceException.
            cu.UserID = pd.Profile.UserID;
            cu.Shift1FriEnd = pd.Shift1FriEnd;
            cu.Shift1Fristart = pd.Shift1FriStart;
            cu.Shift1MonEnd = pd.Shift1MonEnd;

            cu.Shift1MonStart = pd.Shift1MonStart;
            cu.Shift1SatEnd = pd.Shift1SatEnd;
            cu.Shift1SatStart = pd.Shift1SatStart;
            cu.Shift1SunStart = pd.Shift1SunStart;
            cu.Shift1SunEnd = pd.Shift1SunEnd;
            cu.Shift1ThuEnd = pd.Shift1ThuEnd;
            cu.Shift1ThuStart = pd.Shift1ThuStart;
            cu.Shift1TueEnd = pd.Shift1TueEnd;
            cu.Shift1TueStart = pd.Shift1TueStart;
            cu.Shift1WedEnd = pd.Shift1WedEnd;
            cu.Shift1WedStart = pd.Shift1WedStart;

            UsersForUssignment.Add(cu);
        }




        // selyear and selmonth must already hold real values, as openDialog sets them. Casting a
        // null one throws, and the default year of 0 is rejected by the DateTime constructor.
        // selmonth is zero-based, hence the +1.
        int CurYear = (int)selyear;
        int CurMonth = (int)selmonth + 1;
        TimeSpan SelectedMinutes = TimeSpan.FromMinutes(0);
        // The slider's minutes become the required gap length. For example, 400 gives 6 h 40 min.
        TimeSpan MaxMinutes = TimeSpan.FromMinutes((double)SliderValues);
        SelectedDuration = MaxMinutes - SelectedMinutes;
        var Date = new DateTime(CurYear, CurMonth, 1);
        await BuildCalendar(Date, true);

        return true;
    }

    /// <summary>
    /// Prepares the same user and mapping state as StartBuildCalendar for one day. It takes the gap
    /// length directly from durationMins instead of the slider and does not rebuild Days, leaving
    /// the state that checkAvailability reads when singleday is true.
    /// </summary>
    public async Task<bool> StartBuildCalendarSingleDay(DateTime selectedDate, TimeSpan? durationMins)
    {
        if (UsersForUssignment != null) { UsersForUssignment.Clear(); }
        if (!isSkillsetsLoaded)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            AllSkillsets = await _httpClient.GetFromJsonAsync<List<Users_Skillsets_Mapping>>("/GetAllUserSkillsets", options);
            isSkillsetsLoaded = true;
        }
        if (!isJobTypesLoaded)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            AllJobTypes = await _httpClient.GetFromJsonAsync<List<Users_Activities_Items_Types_Mapping>>("/GetAllUsersJobTypes2", options);
            isJobTypesLoaded = true;
        }
        await httpService.setToken();
        var options2 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var outPut = await _httpClient.GetFromJsonAsync<List<ProfileData>>("/GetCalendarUsers?searchText=", options2);

        foreach (var pd in outPut.ToList())
        {
            CalendarUser cu = new CalendarUser();
            cu.FirstName = pd.FirstName;
            cu.SurName = pd.Surname;
            cu.IsTeamLeader = pd.IsTeamLeader;
            cu.IsonCall = pd.isOnCall;
            cu.Latitude = pd.Latitude;
            cu.Longitude = pd.Longitude;
            cu.ProfileDataID = pd.ProfileDataID;
            cu.RegionID = pd.RegionID;
            cu.TeamID = pd.TeamID;
            cu.UserName = pd.UserName;
            cu.WorkingHoursEnabled = pd.WorkingHoursEnabled;
            cu.WorkMobile = pd.WorkMobile;
            cu.UserID = pd.Profile.UserID;
            cu.Shift1FriEnd = pd.Shift1FriEnd;
            cu.Shift1Fristart = pd.Shift1FriStart;
            cu.Shift1MonEnd = pd.Shift1MonEnd;

            cu.Shift1MonStart = pd.Shift1MonStart;
            cu.Shift1SatEnd = pd.Shift1SatEnd;
            cu.Shift1SatStart = pd.Shift1SatStart;
            cu.Shift1SunStart = pd.Shift1SunStart;
            cu.Shift1SunEnd = pd.Shift1SunEnd;
            cu.Shift1ThuEnd = pd.Shift1ThuEnd;
            cu.Shift1ThuStart = pd.Shift1ThuStart;
            cu.Shift1TueEnd = pd.Shift1TueEnd;
            cu.Shift1TueStart = pd.Shift1TueStart;
            cu.Shift1WedEnd = pd.Shift1WedEnd;
            cu.Shift1WedStart = pd.Shift1WedStart;

            UsersForUssignment.Add(cu);
        }




        int CurYear = selectedDate.Year;
        int CurMonth = selectedDate.Month;

        // When durationMins is null, every comparison with SelectedDuration in findGaps is false,
        // so only a day with no blockers at all yields a gap.
        SelectedDuration = durationMins;
        var Date = new DateTime(CurYear, CurMonth, 1);

        return true;

    }



    /// <summary>
    /// Minimum gap length. Lifted comparisons with a null value return false, so null suppresses
    /// every gap check that compares against it.
    /// </summary>
    public TimeSpan? SelectedDuration { get; set; }
    /// <summary>
    /// Ignores the event arguments and reads SliderValues again, so it depends on the slider's
    /// binding having already updated that field.
    /// </summary>
    public async void changeDuration(SliderChangeEventArgs<int> args)
    {
        TimeSpan SelectedMinutes = TimeSpan.FromMinutes(0);
        TimeSpan MaxMinutes = TimeSpan.FromMinutes((double)SliderValues);
        SelectedDuration = MaxMinutes - SelectedMinutes;

    }

    /// <summary>
    /// Required gap length in minutes, shown on the slider. openDialog overwrites it with the job
    /// type's proposed duration when that is positive.
    /// </summary>
    public int SliderValues = 400;

    public double MinValue()
    {

        return 0;
    }

    /// <summary>
    /// 1440 minutes is one full day, the upper bound of the duration slider.
    /// </summary>
    public double MaxValue()

    {

        return 1440;



    }

    /* Render the Slider Ticks Label */
    public void TickesRendering(SliderTickEventArgs args)

    {

        // Tick labels show whole hours only. A tick at 125 minutes shows "02".
        string value = string.Format("{0:00}", Math.Floor((double)args.Value / 60));

        args.Text = value;

    }

    /* Render the Slider Tooltip Label*/

    public void TooltipChange(SliderTooltipEventArgs<int> args)

    {

        // The tooltip shows hours and minutes. 125 minutes gives "02:05".
        string value = string.Format("{0:00}:{1:00}", Math.Floor((double)args.Value / 60),

        (float)args.Value % 60);

        args.Text = value;

    }




    /// <summary>
    /// Rebuilds both user collections and then runs gap analysis for date d. The single-day path
    /// classifies users against singledayjob and returns the gaps found, or null if analysis
    /// failed. The month path classifies against PageData, writes its results straight into Days,
    /// and returns an empty list.
    /// </summary>
    public async Task<List<object[]>> checkAvailability(DateTime d, CancellationTokenSource tokenSource2,bool singleday, Activities_Items singledayjob = null)
    {
        // Both collections are cleared before reclassifying, so users from the previous day or job
        // do not carry over.
        JobTypeMissingSkillUsers.Clear();
        JobTypeSkillUsers.Clear();
        if (singleday)
        {
            await removeUserBasedonSkillandType(singledayjob);
        } else
        {
            await removeUserBasedonSkillandType(PageData);
        }
         
       


        List<object[]> actualGaps=new List<object[]> ();
        if (singleday)
        {
             actualGaps =await ProcessAvailableUsersSingleDay(d, PageData, tokenSource2);
        } else
        {
            await ProcessAvailableUsers(d, PageData, tokenSource2);
        }
        

        return actualGaps;


    }
    /// <summary>
    /// ToString("D") gives the enum's numeric value, so Sunday returns 0 and Saturday returns 6.
    /// </summary>
    private static int DayOfWeekNumber(DayOfWeek dow)
    {
        return Convert.ToInt32(dow.ToString("D"));
    }



    /// <summary>
    /// Holds one token source per BuildCalendar call. Each new call cancels all the earlier ones.
    /// </summary>
    private List<CancellationTokenSource> tokenSource2list = new List<CancellationTokenSource>();





    /// <summary>
    /// All calendar users loaded by the last StartBuildCalendar or StartBuildCalendarSingleDay
    /// call; removeUserBasedonSkillandType sorts them into the two job-match collections.
    /// </summary>
    public List<CalendarUser> UsersForUssignment = new List<CalendarUser>();



    /// <summary>
    /// Redraws the grid for the selected month and year without running availability analysis. It
    /// returns false and does nothing when either selection is null.
    /// </summary>
    private async Task<bool> RefreshCalendar()
    {
        if (selyear == null)
        {
            return false;
        }
        if (selmonth == null)
        {
            return false;
        }
        int CurYear = (int)selyear;
        int CurMonth = (int)selmonth + 1;
        TimeSpan SelectedMinutes = TimeSpan.FromMinutes(0);
        TimeSpan MaxMinutes = TimeSpan.FromMinutes((double)SliderValues);
        SelectedDuration = MaxMinutes - SelectedMinutes;
        var Date = new DateTime(CurYear, CurMonth, 1);
        // With calavail false the days are created but no gap search is made, so each day keeps
        // its default statuses.
        await BuildCalendar(Date, false);


        return true;

    }



    /// <summary>
    /// Builds 42 Day cells for the month of CurDate and, when calavail is true, analyses them one
    /// after another. It does nothing when UsersForUssignment is null.
    /// </summary>
    public async Task<bool> BuildCalendar(DateTime CurDate, bool calavail)
    {
        if (UsersForUssignment != null)
        {
            var ctDate = CurDate;
           

          

            // A fresh token for this run. Cancelling every older source makes a run still in
            // progress stop at its next IsCancellationRequested check in findGaps.
            CancellationTokenSource tokenSource2 = new CancellationTokenSource();
            tokenSource2list.Add(tokenSource2);

            // Kill other tasks
            foreach (var x in tokenSource2list.Where(x => x != tokenSource2list.Last()))
            {
                x.Cancel();
            }



            Days.Clear();
            foreach (var d in Days)
            {
                d.AfternoonStatus = 0;
                d.MorningStatus = 0;
            }

            var startDTDate = new DateTime(ctDate.Year, ctDate.Month, 1);


            // DayOfWeek numbers run from Sunday = 0 to Saturday = 6. The grid's columns run mon to sun,
            // so it starts on the Monday on or before the month's first day.
            var startDayNumber = DayOfWeekNumber(startDTDate.DayOfWeek);
            startDTDate = startDTDate.AddDays(-((startDayNumber + 6) % 7));




            // 42 cells give six full Monday-to-Sunday weeks, enough for any month whatever weekday
            // it starts on.
            for (var i = 1; i <= 42; i++)
            {



                // IsTargetMonth tells the grid which cells belong to neighbouring months; those
                // days are still created, enabled and analysed.
                var newDay = new mibetix.shared.ModelsEx.Day
                {
                    Id = i,
                    day = startDTDate.Day,
                    Date = startDTDate,
                    Enabled = true,
                    IsTargetMonth = ctDate.Month == startDTDate.Month,

                };
                newDay.PropertyChanged += Day_Changed;
                // startDTDate is always at midnight because it starts from the first of the month,
                // so comparing it with DateTime.Today matches exactly one cell at most.
                newDay.IsToday = (startDTDate == DateTime.Today);
                Days.Add(newDay);
                startDTDate = startDTDate.AddDays(1);
            }
            // Each day is awaited in turn, because checkAvailability clears and refills the shared
            // user collections that the previous day's analysis reads.
            if (calavail)
            {
                foreach (var currentDay in Days)
                {

                    await checkAvailability(currentDay.Date, tokenSource2, false);
                }
            }
        }



        return true;
    }

    /// <summary>
    /// Analyses one date on a standalone Day that is not part of the grid, and returns the raw gap
    /// entries built by setGapsArray.
    /// </summary>
    private async Task<List<object[]>> ProcessAvailableUsersSingleDay(DateTime? date, Activities_Items SelectedJob, CancellationTokenSource tokenSource2)
    {
        // Passing this Day as currentDayOverride lets findGaps run without the date being present
        // in Days.
        Day d = new Day();
        if (date != null)
            d.Date = (DateTime)date;

        var mins = SelectedDuration;


        CancellationToken capturedToken = tokenSource2.Token;
        try
        {
            // A null date makes this cast throw inside the try block, so that case also ends in
            // "Analysis Failed".
            var gaps =await   findGaps(JobTypeSkillUsers, JobTypeMissingSkillUsers, (DateTime)date, capturedToken, d);

            
            Console.WriteLine("calling findgaps");
            return gaps;
        }
        catch
        {
            Console.WriteLine("Analysis Failed");
            // Returns null on any failure rather than an empty list, so callers of
            // checkAvailability with singleday true must handle null.
            return null;
        }



    }
    /// <summary>
    /// Awaited by checkAvailability, so the next day does not clear the users while this one is
    /// analysed. Exceptions from findGaps are caught here and logged to the console.
    /// </summary>
    private async Task ProcessAvailableUsers(DateTime? date, Activities_Items SelectedJob, CancellationTokenSource tokenSource2)
    {


        var mins = SelectedDuration;




        CancellationToken capturedToken = tokenSource2.Token;
        try
        {
            // With no override, findGaps looks the date up in Days and leaves at once if no cell
            // has that exact date.
            await findGaps(JobTypeSkillUsers, JobTypeMissingSkillUsers, (DateTime)date, capturedToken);
            Console.WriteLine("calling findgaps");
        }
        catch
        {
            Console.WriteLine("Analysis Failed");
        }



    }

    /// <summary>
    /// Changing the month only redraws the grid; availability is recalculated only from the search
    /// button.
    /// </summary>
    private async void MonthlyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MonthlyL> args)
    {
        await RefreshCalendar();
    }

    private async void YearlyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, YearlyL> args)
    {
        await RefreshCalendar();
    }





    /// <summary>
    /// Finds free intervals for each user in AvailableUsers on cdate. Every blocked interval is
    /// gathered into a per-user list: non-working hours, the user's visits for PageData, and
    /// recorded unavailability. Contained intervals are dropped, partly overlapping ones are
    /// merged, and the list is then walked in start order. Each gap of at least SelectedDuration
    /// becomes one object[] entry, and all entries are applied to the Day through setColoursStatus
    /// at the end.
    /// </summary>
    public async Task<List<object[]>> findGaps(ObservableCollection<CalendarUser> AvailableUsers, ObservableCollection<CalendarUser> UnAvailableUsers, DateTime cdate, CancellationToken ct,Day currentDayOverride=null)
    {
        var actualGaps = new List<object[]>();
        actualGaps.Clear();
        CancellationToken capturedToken = ct;
        // The body runs at most once. It ends with break, and the earlier breaks leave it when the
        // token is already cancelled or no Day exists for the date; a token cancelled before entry
        // returns an empty list.
        while (!ct.IsCancellationRequested)
        {
            Day curVisibleDay;
            if (currentDayOverride == null)
            {
                // Exact DateTime equality is needed here, so cdate must carry the same midnight
                // time as the grid's dates.
                curVisibleDay = Days.FirstOrDefault(x => x.Date == cdate);
            } else
            {
                curVisibleDay=currentDayOverride;
            }


            if (curVisibleDay == null) { break; }
            // Status 4 marks both halves before any gaps are found. A half keeps 4 when no gap
            // touches it.
            curVisibleDay.MorningStatus = 4;
            curVisibleDay.AfternoonStatus = 4;



            //now have day and the user

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Unavailability for all users on this date is fetched once, then filtered per user by
            // ProfileDataID below.
            var requestResult = await _httpClient.PostAsJsonAsync(new Uri("/GetAllUsersUnavailability", UriKind.Relative), curVisibleDay.Date, options);
            var users_unavailable = await requestResult.Content.ReadFromJsonAsync<List<Users_Unavailable>>(options);





            // Iterating a snapshot keeps the loop safe even if the shared collection changes while
            // awaiting requests.
            foreach (var availableUser in AvailableUsers.ToList())
            {
                List<blockerAnalysis> blockerAnalysisList = new List<blockerAnalysis>();

                if (availableUser != null)
                {
                    Console.WriteLine(availableUser.FirstName);



                    // On cancellation the user loop stops, but gaps already found for earlier
                    // users are still applied to the day below.
                    if (ct.IsCancellationRequested) break;

                    // Setting SelectedWH just before testing it means shift blockers are added for
                    // every user whose WorkingHoursEnabled is true.
                    SelectedWH = true;
                    if (SelectedWH)
                    {
                        if (availableUser.WorkingHoursEnabled == true)
                        {
                            // A default DateTime has a time of day of 00:00, so a missing shift
                            // start or end counts as midnight.
                            var start = new DateTime();
                            var end = new DateTime();
                            switch (cdate.DayOfWeek)
                            {
                                case DayOfWeek.Monday:
                                    if (availableUser.Shift1MonStart != null)
                                        start = availableUser.Shift1MonStart.Value;

                                    if(availableUser.Shift1MonEnd!= null)
                                    end = availableUser.Shift1MonEnd.Value;
                                    break;
                                case DayOfWeek.Tuesday:
                                    if (availableUser.Shift1TueStart != null)
                                        start = availableUser.Shift1TueStart.Value;

                                    if (availableUser.Shift1TueEnd != null)
                                        end = availableUser.Shift1TueEnd.Value;
                                    break;
                                case DayOfWeek.Wednesday:
                                    if (availableUser.Shift1WedStart != null)
                                        start = availableUser.Shift1WedStart.Value;

                                    if (availableUser.Shift1WedEnd != null)
                                        end = availableUser.Shift1WedEnd.Value;
                                    break;
                                case DayOfWeek.Thursday:
                                    if (availableUser.Shift1ThuStart != null)
                                        start = availableUser.Shift1ThuStart.Value;

                                    if (availableUser.Shift1ThuEnd != null)
                                        end = availableUser.Shift1ThuEnd.Value;
                                    break;
                                case DayOfWeek.Friday:
                                    if (availableUser.Shift1Fristart != null)
                                        start = availableUser.Shift1Fristart.Value;

                                    if (availableUser.Shift1FriEnd != null)
                                        end = availableUser.Shift1FriEnd.Value;
                                    break;
                                case DayOfWeek.Saturday:
                                    if (availableUser.Shift1SatStart != null)
                                        start = availableUser.Shift1SatStart.Value;

                                    if (availableUser.Shift1SatEnd != null)
                                        end = availableUser.Shift1SatEnd.Value;
                                    break;
                                case DayOfWeek.Sunday:
                                    if (availableUser.Shift1SunStart != null)

                                        start = availableUser.Shift1SunStart.Value;
                                    if (availableUser.Shift1SunEnd != null)

                                        end = availableUser.Shift1SunEnd.Value;
                                    break;
                            }
                            TimeSpan t100 = new TimeSpan(0, 0, 0, 0);
                            TimeSpan t200 = TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59);
                            TimeSpan t300 = start.TimeOfDay;
                            TimeSpan t400 = t100;
                            TimeSpan t500 = end.TimeOfDay;
                            TimeSpan t600 = t200;

                            // t400 equals t100, so this test depends only on the shift end's time
                            // of day. An end at midnight, or a missing end, blocks the whole day
                            // from 00:00 to 23:59:59.
                            if (t400 == t100 && t500 == t100)
                            {
                                blockerAnalysis blockerAnalysisSunMorn = new blockerAnalysis();
                                blockerAnalysisSunMorn.StartTime = t500;
                                blockerAnalysisSunMorn.EndTime = t600;
                                blockerAnalysisSunMorn.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t500.Hours, t500.Minutes, t500.Seconds);
                                blockerAnalysisList.Add(blockerAnalysisSunMorn);
                            }
                            else
                            {
                                // Otherwise there are two blockers, from midnight to the shift
                                // start and from the shift end to 23:59:59. A shift of 08:00–17:00
                                // leaves 08:00–17:00 free; a missing start makes the first blocker
                                // zero length.
                                blockerAnalysis blockerAnalysisSunMorn2 = new blockerAnalysis();
                                blockerAnalysisSunMorn2.StartTime = t400;
                                blockerAnalysisSunMorn2.EndTime = t300;
                                blockerAnalysisSunMorn2.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t400.Hours, t400.Minutes, t400.Seconds);
                                blockerAnalysisList.Add(blockerAnalysisSunMorn2);

                                blockerAnalysis blockerAnalysisSunMorn3 = new blockerAnalysis();
                                blockerAnalysisSunMorn3.StartTime = t500;
                                blockerAnalysisSunMorn3.EndTime = t600;
                                blockerAnalysisSunMorn3.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t500.Hours, t500.Minutes, t500.Seconds);
                                blockerAnalysisList.Add(blockerAnalysisSunMorn3);
                            }



                        }
                    }
                    // Visits already linked to this user and the current job are fetched per user
                    // and added as blockers.
                    var getavailVisData = new getAvailVisitsData { ai = PageData, calu = availableUser, currentDate = cdate };
                    await httpService.setToken();
                    var options6 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,

                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var requestResult2 = await _httpClient.PostAsJsonAsync(new Uri("/GetVisitsBasedOnUserJob", UriKind.Relative), getavailVisData, options6);
                    var intersectingvisits = await requestResult2.Content.ReadFromJsonAsync<List<Activities_Items_Day>>(options6);


                    foreach (var civ in intersectingvisits)
                    {
                        blockerAnalysis blockerAnalysisSunMorn4 = new blockerAnalysis();
                        // StartTime and EndTime must be set on every returned visit; a null
                        // throws, and the calling Process method catches it.
                        blockerAnalysisSunMorn4.StartTime = civ.StartTime.Value.ToTimeSpan();
                        blockerAnalysisSunMorn4.EndTime = civ.EndTime.Value.ToTimeSpan();
                        // The visit date is kept at midnight, or null. A null date later makes the
                        // cast in the gap walk throw.
                        blockerAnalysisSunMorn4.DayItemDate = civ.DayItemDate == null ? null : ((DateOnly)civ.DayItemDate).ToDateTime(TimeOnly.Parse("00:00:00"));
                        blockerAnalysisList.Add(blockerAnalysisSunMorn4);
                    }
                    if (users_unavailable != null)
                    {
                        if (users_unavailable.Count > 0)
                        {
                            foreach (var day in users_unavailable.Where(x => x.ProfileDataID == availableUser.ProfileDataID))
                            {
                                // AM and PM together block the whole day, AM alone blocks
                                // 00:00–12:00, and PM alone blocks 12:00–23:59:59.
                                if (day.AM == true && day.PM == true)
                                {
                                    TimeSpan t1000 = new TimeSpan(0, 0, 0, 0);
                                    TimeSpan t2000 = TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59);
                                    blockerAnalysis blockerAnalysisSunMorn = new blockerAnalysis();
                                    blockerAnalysisSunMorn.StartTime = t1000;
                                    blockerAnalysisSunMorn.EndTime = t2000;
                                    blockerAnalysisSunMorn.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t1000.Hours, t1000.Minutes, t1000.Seconds);
                                    blockerAnalysisList.Add(blockerAnalysisSunMorn);
                                }
                                else if (day.AM == true && day.PM != true)
                                {



                                    TimeSpan t1000 = new TimeSpan(0, 0, 0, 0);
                                    TimeSpan t2000 = TimeSpan.FromHours(12) + TimeSpan.FromMinutes(0) + TimeSpan.FromSeconds(0);


                                    blockerAnalysis blockerAnalysisSunMorn2 = new blockerAnalysis();
                                    blockerAnalysisSunMorn2.StartTime = t1000;
                                    blockerAnalysisSunMorn2.EndTime = t2000;
                                    blockerAnalysisSunMorn2.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t1000.Hours, t1000.Minutes, t1000.Seconds);
                                    blockerAnalysisList.Add(blockerAnalysisSunMorn2);


                                }
                                else if (day.AM != true && day.PM == true)
                                {

                                    TimeSpan t1000 = TimeSpan.FromHours(12) + TimeSpan.FromMinutes(0) + TimeSpan.FromSeconds(0);
                                    TimeSpan t2000 = TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59);

                                    blockerAnalysis blockerAnalysisSunMorn3 = new blockerAnalysis();
                                    blockerAnalysisSunMorn3.StartTime = t1000;
                                    blockerAnalysisSunMorn3.EndTime = t2000;
                                    blockerAnalysisSunMorn3.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t1000.Hours, t1000.Minutes, t1000.Seconds);
                                    blockerAnalysisList.Add(blockerAnalysisSunMorn3);


                                }
                                else
                                {
                                    // When neither half flag is set, the tick fields are converted
                                    // as minutes. 540 and 600 give a 09:00–10:00 blocker; a null
                                    // value throws on the cast.
                                    TimeSpan t1000 = TimeSpan.FromMinutes((long)day.StartTimeTicks);
                                    TimeSpan t2000 = TimeSpan.FromMinutes((long)day.EndTimeTicks);

                                    blockerAnalysis blockerAnalysisSunMorn4 = new blockerAnalysis();
                                    blockerAnalysisSunMorn4.StartTime = t1000;
                                    blockerAnalysisSunMorn4.EndTime = t2000;
                                    blockerAnalysisSunMorn4.DayItemDate = new DateTime(cdate.Year, cdate.Month, cdate.Day, t1000.Hours, t1000.Minutes, t1000.Seconds);

                                    blockerAnalysisList.Add(blockerAnalysisSunMorn4);
                                }
                            }

                        }

                    }

                    var targetExists = curVisibleDay.Date;


                    // Drops blockers lying strictly inside another, with both comparisons strict,
                    // so a blocker sharing a start or an end is kept. OrderBy buffers the list
                    // when the loop begins, so removing items inside it does not break
                    // enumeration.
                    foreach (var BlockerAnalysis in blockerAnalysisList.OrderBy(x => x.StartTime))
                    {
                        // remove smaller and bigger inside others

                        var result = blockerAnalysisList.RemoveAll(x => x.StartTime > BlockerAnalysis.StartTime && x.EndTime < BlockerAnalysis.EndTime);
                        if (result > 0)
                        {

                            Console.WriteLine("removed overlapping");
                        }
                    }
                    // Merges partial overlaps. If this blocker starts inside an earlier one, it
                    // takes that one's start and the earlier one is removed; otherwise, if a later
                    // one starts inside it and runs past its end, it takes that one's end. For
                    // example, 00:00–08:00 and 07:00–10:00 become one blocker from 00:00 to 10:00.
                    foreach (var BlockerAnalysis in blockerAnalysisList.OrderBy(x => x.StartTime))
                    {
                        var furtherOverlap = blockerAnalysisList.FirstOrDefault(x => x.StartTime < BlockerAnalysis.StartTime && x.EndTime < BlockerAnalysis.EndTime && x.EndTime > BlockerAnalysis.StartTime);
                        if (furtherOverlap != null)
                        {
                            blockerAnalysisList.FirstOrDefault(x => x == BlockerAnalysis).StartTime = furtherOverlap.StartTime;

                            blockerAnalysisList.Remove(furtherOverlap);
                        }
                        else
                        {
                            var furtherOverlap2 = blockerAnalysisList.FirstOrDefault(x => x.EndTime > BlockerAnalysis.EndTime && x.StartTime < BlockerAnalysis.EndTime && x.StartTime > BlockerAnalysis.StartTime);
                            if (furtherOverlap2 != null)
                            {
                                blockerAnalysisList.FirstOrDefault(x => x == BlockerAnalysis).EndTime = furtherOverlap2.EndTime;

                                blockerAnalysisList.Remove(furtherOverlap2);
                            }
                        }
                    }
                    // gap analysis

                    var max = TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59);
                    // The day runs from 00:00 to 23:59:59, so a fully free day gives a single gap
                    // between those two times.
                    var min = new TimeSpan(0, 0, 0, 0);

                    if (blockerAnalysisList.Count() > 0)
                    {
                        blockerAnalysis prevTime = null;
                        // The walk below needs start order. prevTime tracks the blocker with the
                        // latest end seen so far.
                        var blockerAnalysisOrdered = blockerAnalysisList.OrderBy(x => x.StartTime).ToList();
                        foreach (var BlockerAnalysis in blockerAnalysisOrdered)
                        {
                            // Every blocker must carry a DayItemDate, because casting a null one
                            // throws here.
                            targetExists = (DateTime)BlockerAnalysis.DayItemDate;

                            if (BlockerAnalysis != blockerAnalysisOrdered.Last())
                            {


                                if (prevTime != null)
                                {
                                    // A gap is measured only when this blocker starts after the
                                    // previous one ends. A blocker that touches or overlaps it and
                                    // ends later becomes prevTime, so the next gap starts at its end.
                                    if (BlockerAnalysis.StartTime > prevTime.EndTime)
                                    {
                                        var firstLastTime = BlockerAnalysis.StartTime - prevTime.EndTime;

                                        if (firstLastTime >= SelectedDuration)
                                        {
                                            setGapsArray(curVisibleDay, prevTime.EndTime, BlockerAnalysis.StartTime, availableUser, UnAvailableUsers, actualGaps);

                                        }

                                        prevTime = BlockerAnalysis;
                                    }
                                    else if (BlockerAnalysis.EndTime > prevTime.EndTime)
                                    {
                                        prevTime = BlockerAnalysis;
                                    }
                                }
                                else
                                {

                                    // The earliest blocker produces the leading gap from midnight
                                    // to its start. A blocker starting at 00:00 gives a zero gap,
                                    // which passes only when SelectedDuration is zero.
                                    var firstLastTime = BlockerAnalysis.StartTime - min;

                                    if (firstLastTime >= SelectedDuration)
                                    {
                                        setGapsArray(curVisibleDay, min, BlockerAnalysis.StartTime, availableUser, UnAvailableUsers, actualGaps);

                                    }

                                    prevTime = BlockerAnalysis;
                                }
                            }
                            else
                            {

                                // For the last blocker the gap from prevTime is measured with no
                                // start-after-end test. An overlapping last blocker gives a
                                // negative span, which fails any non-negative SelectedDuration.
                                if (blockerAnalysisList.Count() > 1)
                                {
                                    if (prevTime != null)
                                    {

                                        var firstLastTime = BlockerAnalysis.StartTime - prevTime.EndTime;

                                        if (firstLastTime >= SelectedDuration)
                                        {


                                            setGapsArray(curVisibleDay, prevTime.EndTime, BlockerAnalysis.StartTime, availableUser, UnAvailableUsers, actualGaps);


                                        }

                                    }

                                    // The trailing gap runs from the last blocker's end to
                                    // 23:59:59. For blockers 00:00–08:00 and 17:00–23:59:59 with a
                                    // one-hour duration, only 08:00–17:00 is recorded.
                                    var lastTime = max - BlockerAnalysis.EndTime;

                                    if (lastTime >= SelectedDuration)
                                    {
                                        setGapsArray(curVisibleDay, BlockerAnalysis.EndTime, max, availableUser, UnAvailableUsers, actualGaps);
                                    }
                                }
                                else
                                {

                                    // A single blocker can leave gaps on both sides: before its
                                    // start and after its end.
                                    var firstFirst = BlockerAnalysis.StartTime - min;
                                    if (firstFirst >= SelectedDuration)
                                    {

                                        setGapsArray(curVisibleDay, min, BlockerAnalysis.StartTime, availableUser, UnAvailableUsers, actualGaps);
                                    }

                                    var lastTime = max - BlockerAnalysis.EndTime;

                                    if (lastTime >= SelectedDuration)
                                    {
                                        setGapsArray(curVisibleDay, BlockerAnalysis.EndTime, max, availableUser, UnAvailableUsers, actualGaps);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no blockers the whole day is recorded, without comparing against
                        // SelectedDuration.
                        setGapsArray(curVisibleDay, min, max, availableUser, UnAvailableUsers, actualGaps);
                    }


                }
            }


            // Gaps are applied only after every user has been processed. Each entry is laid out as
            // visit, Day, start, end, user and type, which is the order setGapsArray writes.
            foreach (var v in actualGaps)
            {
                setColoursStatus((Activities_Items_Day)v[0], (Day)v[1], (TimeSpan)v[2], (TimeSpan)v[3], (int)v[5],(CalendarUser)v[4]);
                StateHasChanged();
            }
            break;
        }
        return actualGaps;

    }

    /// <summary>
    /// Appends one gap entry to actualGaps. The type is 0 for a user absent from UnAvailableUsers
    /// and 2 for one present in it. It works synchronously despite being marked async.
    /// </summary>
    private async void setGapsArray(Day curVisibleDay, TimeSpan GapStartTime, TimeSpan GapEndTime, CalendarUser availableUser, ObservableCollection<CalendarUser> UnAvailableUsers, List<object[]> actualGaps)
    {
        var cd =new DateTime(curVisibleDay.Date.Year,curVisibleDay.Date.Month,curVisibleDay.Date.Day);
        if (!UnAvailableUsers.Contains(availableUser))
        {
            actualGaps.Add(new object[] { null, curVisibleDay, GapStartTime, GapEndTime, availableUser, 0 });
        }
        else
        {
            actualGaps.Add(new object[] { null, curVisibleDay, GapStartTime, GapEndTime, availableUser, 2 });
        }

    }


    /// <summary>
    /// Sets the day's status halves from one gap, with 12:00 as the dividing time. A gap of type 0
    /// sets status 3 and appends to the four parallel lists, while any other type only sets status
    /// 2. The lists are always appended together, so one index refers to the same gap in each.
    /// </summary>
    private void setColoursStatus(Activities_Items_Day previousVisit, Day curVisibleDay, TimeSpan GapStartTime, TimeSpan GapEndTime, int Types,CalendarUser CU)
    {
        TimeSpan t200 = TimeSpan.FromHours(12) + TimeSpan.FromMinutes(0) + TimeSpan.FromSeconds(0);
        // A gap starting at or after noon counts for the afternoon only.
        if (GapStartTime >= t200)
        {
            if(Types == 0)
            {
                curVisibleDay.AfternoonStatus = 3;
                curVisibleDay.GapStarttime.Add(GapStartTime);
                curVisibleDay.GapEndtime.Add(GapEndTime);
                curVisibleDay.userID.Add( CU.UserID );
                curVisibleDay.morningoraft.Add(false);
            }
            else
            {
                curVisibleDay.AfternoonStatus = 2;
            }
          
        }
        else
        {
            if (Types == 0)
            {
                curVisibleDay.MorningStatus = 3;
                curVisibleDay.GapStarttime.Add(GapStartTime);
                curVisibleDay.GapEndtime.Add(GapEndTime);
                curVisibleDay.userID.Add(CU.UserID);
                curVisibleDay.morningoraft.Add(true);
            }
            else
            {
                curVisibleDay.MorningStatus = 2;
            }




            // A morning gap also marks the afternoon when it ends later than noon plus
            // SelectedDuration. For example, a gap from 08:00 to 17:00 with one hour gives 13:00 <
            // 17:00, so both halves are marked and the gap is listed twice, once with morningoraft
            // true and once with false.
            if (t200 + SelectedDuration < GapEndTime)
            {


                if (Types == 0)
                {
                    curVisibleDay.AfternoonStatus = 3;
                    curVisibleDay.GapStarttime.Add(GapStartTime);
                    curVisibleDay.GapEndtime.Add(GapEndTime);
                    curVisibleDay.userID.Add(CU.UserID);
                    curVisibleDay.morningoraft.Add(false);
                }
                else
                {
                    curVisibleDay.AfternoonStatus = 2;
                }



            }
        }

    }
    private void Day_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
       
    }
    /// <summary>
    /// Marks the named PageData field as changed and then asks the form to refresh its validation
    /// messages; a null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var FI = new FieldIdentifier(PageData, fieldN);
            if (FI.FieldName != null && FI.Model != null)
            {
                args.NotifyFieldChanged(FI);

                args.NotifyValidationStateChanged();
            }
        }
    }


    AlertDialog AlertDialogs { get; set; }
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    
    SfSpinner SpinnerObj { get; set; }
    bool DlgVisible = false;

    bool isdisab = false;

    /// <summary>
    /// Fixed list items with Ids and texts numbered 10 to 31; openDialog copies it into DataSource
    /// each time.
    /// </summary>
    List<ListDataModel> DataSourceOG { get; set; } = new(Enumerable.Range(10, 22)
            .Select((index) => new ListDataModel() { Id = index.ToString(), Text = "Item " + index }).ToList());


    List<ListDataModel> DataSource { get; set; }








    /// <summary>
    /// Sorts UsersForUssignment for job e. A user goes into JobTypeSkillUsers only when both the
    /// job-type match and the skill match are true; every other combination goes into
    /// JobTypeMissingSkillUsers. AllJobTypes and AllSkillsets must already be loaded.
    /// </summary>
    private async Task<bool> removeUserBasedonSkillandType(Activities_Items e)
    {
        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // One server-wide flag, fetched once per call rather than per user.
        var skillMatch = await _httpClient.GetFromJsonAsync<bool?>("/GetUserForIDCheckForSkillsetsAndTypesAsync", options);


        foreach (var calendarUser in UsersForUssignment.ToList())
        {

            // Job-type mappings are matched on ProfileID and skillset mappings on UserID, both
            // compared with the calendar user's UserID.
            List<Users_Activities_Items_Types_Mapping> typesMapB = AllJobTypes.Where(x => x.ProfileID == calendarUser.UserID).ToList();

            var skillMapB = AllSkillsets.Where(x => x.UserID == calendarUser.UserID).ToList();
            // Unless the flag is true, the method returns on the first user before classifying
            // anyone, so both collections stay as checkAvailability left them, which is empty.
            if (skillMatch != true)
            {
                return true;
            }
            int? typeVal = null;
            var skillMatchB = true;
            var typeMatchB = true;

            if (e != null)
            {



                typeVal = e.ActivityItemTypeID;
                skillMatchB = CalcJobSkillsets(e, skillMapB);

            }

            // The type matches only when the job has an ActivityItemTypeID and the user has a
            // mapping for it; a null job, or a job without a type, never matches.
            if (typeVal != null)
            {
                if (typesMapB != null)
                {

                    if (typesMapB.FirstOrDefault(x => x.ActivityItemTypeID == typeVal) != null)
                    {
                        typeMatchB = true;
                    }
                    else
                    {
                        typeMatchB = false;
                    }
                }
                else
                {
                    typeMatchB = false;
                }

            }
            else
            {
                typeMatchB = false;
            }









            if (typeMatchB == true && skillMatchB == true)
            {
                JobTypeSkillUsers.Add(calendarUser);
            }



            if (typeMatchB == false && skillMatchB == true)
            {
                JobTypeMissingSkillUsers.Add(calendarUser);
            }

            if (skillMatchB == false && typeMatchB == true)
            {
                JobTypeMissingSkillUsers.Add(calendarUser);
            }
            if (skillMatchB == false && typeMatchB == false)
            {
                JobTypeMissingSkillUsers.Add(calendarUser);
            }

        }
        return true;


    }

    /// <summary>
    /// Returns true when the job has no skill mappings or selectVals is null. Otherwise the user's
    /// skills whose IDs appear in selectVals must be as many as selectVals, and the first of them
    /// that is not pending sets the result. For example, with selectVals {3, 5} and user skills 3
    /// (pending) and 5 (not pending), 3 sets false, then 5 sets true and ends the loop.
    /// </summary>
    private bool CalcJobSkillsets(Activities_Items a2, List<Users_Skillsets_Mapping> skills)
    {
        bool b = true;
        if (a2.Activities_Items_Skillsets_Mapping.Count > 0)
        {
            if (selectVals != null)
            {


                var validSelectVals = skills.Where(x => selectVals.Any(t => t.Value == x.SkillsetID));
                // both must be true here
                // retest the new skillsetID check if they dont match dont bother checking
                if (validSelectVals.Count() == selectVals.Count())
                {
                    // the new skillset check now goes here. check each item in the array and see if any are false
                    foreach (var i in validSelectVals)
                    {
                        if (i.Pending == null || i.Pending == false)
                        {
                            b = true;
                            break;
                        }
                        else
                        {
                            b = false;
                        }
                    }
                }
                else { b = false; }

            }
        }
        else
        {
            b = true;
        }
        return b;
    }


    /// <summary>
    /// Looks only at active assets, and the result is whatever the last visited mapping set. A
    /// pending skillset, a null skills list, or a skill the user already holds sets false and stops
    /// that asset's loop; a skill the user lacks sets true. An asset with no mappings sets false,
    /// which later assets can overwrite.
    /// </summary>
    private bool CalcSkillsets(Activities_Items a2, List<Users_Skillsets_Mapping> skills)
    {
        bool b = true;
        if (a2.Activities_Items_Assets.Count > 0)
        {
            foreach (var asset in a2.Activities_Items_Assets.Where(x => x.InActive == false || x.InActive == null))
            {
                if (asset.Asset.Assets_Skillsets_Mapping.Count < 1)
                {
                    b = false;
                }
                foreach (var sp in asset.Asset.Assets_Skillsets_Mapping)
                {

                    if (skills != null)
                    {
                        if (sp.Skillset.Pending == null || sp.Skillset.Pending == false)
                        {
                            if (skills.FirstOrDefault(x => x.SkillsetID == sp.SkillsetID) == null)
                            {
                                b = true;
                            }
                            else
                            {

                                b = false;
                                break;
                            }
                        }
                        else
                        {
                            b = false;
                            break;

                        }


                    }
                    else
                    {
                        b = false;
                        break;
                    }
                }
            }
        }
        else
        {
            b = true;
        }

        return b;
    }

    /// <summary>
    /// Copies the job's skill mappings. Distinct uses the type's default equality, and the result
    /// is never null.
    /// </summary>
    private List<Activities_Items_Skillsets_Mapping> JobSkillsets(Activities_Items a2)
    {
        List<Activities_Items_Skillsets_Mapping> skills = new List<Activities_Items_Skillsets_Mapping>();

        foreach (var sp in a2.Activities_Items_Skillsets_Mapping)
        {
            skills.Add(sp);
        }
        return skills.Distinct().ToList();
    }

    /// <summary>
    /// Returns null when the job has no asset links, which openDialog treats as no asset filter.
    /// When assets exist but are all inactive or have no mappings, it returns an empty list
    /// instead, and that filter then removes every skill.
    /// </summary>
    private List<Assets_Skillsets_Mapping> AssetSkillsets(Activities_Items a2)
    {
        List<Assets_Skillsets_Mapping> skills = new List<Assets_Skillsets_Mapping>();
        if (a2.Activities_Items_Assets.Count > 0)
        {
            foreach (var asset in a2.Activities_Items_Assets.Where(x => x.InActive == false || x.InActive == null))
            {
                foreach (var sp in asset.Asset.Assets_Skillsets_Mapping)
                {
                    skills.Add(sp);
                }
            }
        }
        else
        {
            return null;
        }
        return skills.Distinct().ToList();
    }

    /// <summary>
    /// The item texts here must match the strings tested in MoreClick exactly.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Complete Tasks" });
        ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Delete Tasks" });
    }

    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }

    public async void ClockClicked(ToDoListItems asset)
    {
        tpop._timesheetsCard.openDialog(null, asset.ToDoListItemId);
    }

    public async void CreateTask(MouseEventArgs args)
    {
        jobsVisitsEditPage.openDialog(PageData, null, null, null);
    }

    private async void editTask(Activities_Items_Day args)
    {
        jobsVisitsEditPage.openDialog(PageData, args, null, null);
    }

    /// <summary>
    /// Dispatches on the menu text and acts on the grid's currently selected records.
    /// </summary>
    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
        if (args.Item.Text == "Delete Tasks")
        {
            deleteRems(await tasksDataGrid.GetSelectedRecordsAsync());
        }
        if (args.Item.Text == "Complete Tasks")
        {
            var selected = await tasksDataGrid.GetSelectedRecordsAsync();
            completeRems(selected);
        }
    }

    public async void dClosed(bool args)
    {

    }

    /// <summary>
    /// Completes the records one by one, reloading after each PUT; the boolean in each response is
    /// read but not checked.
    /// </summary>
    private async void completeRems(List<ToDoListItems> args)
    {
        foreach (var rem in args)
        {
            await httpService.setToken();
            var ct = default(CancellationToken);
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var requestResult = await _httpClient.PutAsJsonAsync(new Uri("/CompleteTask", UriKind.Relative), rem, optionsy);
            await requestResult.Content.ReadFromJsonAsync<bool>(optionsy);

            await getTasks();
        }
    }

    /// <summary>
    /// Deletes the same way, one PUT per record followed by a reload.
    /// </summary>
    private async void deleteRems(List<ToDoListItems> args)
    {
        foreach (var rem in args)
        {
            await httpService.setToken();
            var ct = default(CancellationToken);
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,

                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var requestResult = await _httpClient.PutAsJsonAsync(new Uri("/DeleteTask", UriKind.Relative), rem, optionsy);
            await requestResult.Content.ReadFromJsonAsync<bool>(optionsy);

            await getTasks();
        }
    }

    private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
    {
    }


    public void OnActionBegin(ActionEventArgs<ToDoListItems> args)
    {
    }


    /// <summary>
    /// Only the Enter key sets avoidSaveOnEnter.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }

    }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public long selContact { get; set; }
    /// <summary>
    /// Clears the menu items and releases the JS object reference; DisposeAsync repeats the same
    /// steps.
    /// </summary>
    public void Dispose()
    {
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    protected override async Task OnInitializedAsync()
    {


    }


    DotNetObjectReference<JobsGapsScheduler> ObjectReference;
    
    public void skillsSet(int?[] args)
    {
     
    }
    JobsVisitsEditPage jobsVisitsEditPage;
    SfGrid<ToDoListItems> tasksDataGrid;

    SfDialog DialogObjP;
    /// <summary>
    /// Skillset IDs compared in CalcJobSkillsets; while this is null, every user passes the skill
    /// check.
    /// </summary>
    private int?[] selectVals;
    /// <summary>
    /// Opens the scheduler for job cur. It narrows SkillDefs to skillsets allowed by both the job's
    /// assets and the job itself, and takes SelectedDuration and the slider from the job type's
    /// proposed duration, defaulting to one hour. It stores the job in PageData and draws the
    /// current month without analysis. The spinner wraps the whole sequence.
    /// </summary>
    public async void openDialog(Activities_Items cur)
    {
        
        // skillsets on the asset filter the users
        await SpinnerObj.ShowAsync();

        curS = cur;


        SkillDefs.Clear();

        var skillsetsAllowed = AssetSkillsets(cur);

        var jobskillsetsAllowed = JobSkillsets(cur);

        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var skills = await _httpClient.GetFromJsonAsync<List<Users_Skillsets>>("/GetSkillsets", options);

        // if an equipment exists, filter skills
        foreach (var us in skills.ToList())
        {
            // Both filters iterate skills.ToList(), so skills.Remove can run inside the loop.
            // JobSkillsets never returns null, so the second filter always runs and leaves no
            // skills when the job has no skill mappings.
            bool found = false;
            if (skillsetsAllowed != null)
            {
                foreach (var sp in skillsetsAllowed)
                {
                    if (sp.SkillsetID == us.SkillsetID)
                    {
                        found = true;
                    }
                }
                if (found == false)
                {
                    skills.Remove(us);
                }
            }
        }


        // if skillsets exist, filter skills in the radio choices
        foreach (var us in skills.ToList())
        {
            bool found = false;
            if (jobskillsetsAllowed != null)
            {
                foreach (var sp in jobskillsetsAllowed)
                {
                    if (sp.SkillsetID == us.SkillsetID)
                    {
                        found = true;
                    }
                }
                if (found == false)
                {
                    skills.Remove(us);
                }
            }
        }
        foreach (var rem in skills.ToList())
        {
            SkillDefs.Add(rem);
        }

        if (curS.ActivityItemType != null)
        {
            if (curS.ActivityItemType.ProposedDuration != null)
            {
                // Whole hours plus the minutes component: a proposed 2.5 h gives 2 h 30 min, and
                // the slider becomes 150.
                SelectedDuration = new TimeSpan(0, Convert.ToInt32(Math.Floor(curS.ActivityItemType.ProposedDurationTS2.Value.TotalHours)), Convert.ToInt32(curS.ActivityItemType.ProposedDurationTS2.Value.Minutes), 0);
            }
            else
            {
                SelectedDuration = new TimeSpan(0, 1, 0, 0);
            }
        }
        else
        {
            SelectedDuration = new TimeSpan(0, 1, 0, 0);
        }
        // A zero-length duration leaves the slider at its previous value.
        if (Convert.ToInt32(SelectedDuration.Value.TotalMinutes) > 0)
        {
            SliderValues = Convert.ToInt32(SelectedDuration.Value.TotalMinutes);
        }
        await setDataForPage(cur);

        DataSource = new List<ListDataModel>(DataSourceOG);
        selyear = DateTime.Today.Year;
        // Months are zero-based to match the IDs in the months list.
        selmonth = DateTime.Today.Month - 1;

        var referenceDate = new DateTime(2013, 06, 13, 9, 0, 0);

        TimeSpan t = TimeSpan.FromMilliseconds(referenceDate.TimeOfDay.TotalMilliseconds);
        // Drawing the grid before showing the dialog means it opens with the current month laid
        // out.
        await RefreshCalendar();
        await DialogObjP.ShowAsync();


        await SpinnerObj.HideAsync();

    }


    public void clostA()
    {

        DialogObjP.HideAsync();
    }

    /// <summary>
    /// IDs 0–11 are the zero-based month numbers stored in selmonth.
    /// </summary>
    List<MonthlyL> months = new List<MonthlyL>()
        {
            new MonthlyL(){ID=0,Text="January"},new MonthlyL(){ID=1,Text="February"},new MonthlyL(){ID=2,Text="March"},
            new MonthlyL(){ID=3,Text="April"},new MonthlyL(){ID=4,Text="May"},new MonthlyL(){ID=5,Text="June"},
            new MonthlyL(){ID=6,Text="July"},new MonthlyL(){ID=7,Text="August"},new MonthlyL(){ID=8,Text="September"},
            new MonthlyL(){ID=9,Text="October"},new MonthlyL(){ID=10,Text="November"},new MonthlyL(){ID=11,Text="December"}
        };
    List<YearlyL> years = new List<YearlyL>();
    /// <summary>
    /// Zero-based month and full year of the displayed grid. The defaults of 0 must be replaced, as
    /// openDialog does, before any calendar build.
    /// </summary>
    public int? selmonth = 0;
    public int? selyear = 0;

    /// <summary>
    /// Keeps the gaps whose morningoraft entry is true, walking the four parallel lists by a shared
    /// index, so all four must have the same length. Null flags are left out of both halves.
    /// </summary>
    public void selectdateAM(DateTime selDate, int Id, List<TimeSpan?> gapStarttime, List<TimeSpan?> gapEndTime,List<Guid?> userID, List<bool?> morningoraft)
    {
        var ctr = 0;

        List<TimeSpan?> gapSTs = new List<TimeSpan?>();
        List<TimeSpan?> gapEDs = new List<TimeSpan?>();
        List<Guid?> userIDs = new List<Guid?>();
        foreach (var moa in morningoraft)
        {
            if (moa == true)
            {
                gapSTs.Add(gapStarttime[ctr]);
                gapEDs.Add(gapEndTime[ctr]);
                userIDs.Add(userID[ctr]);
            }
            ctr++;

        }

        passSelect(selDate,Id, gapSTs, gapEDs,userIDs,SelectedDuration);
    }
    /// <summary>
    /// Same as selectdateAM but keeps the entries flagged false, that is the afternoon gaps.
    /// </summary>
    public void selectdatePM(DateTime selDate, int Id, List<TimeSpan?> gapStarttime, List<TimeSpan?> gapEndTime, List<Guid?> userID, List<Nullable<bool>> morningoraft)
    {
        var ctr = 0;
        List<TimeSpan?> gapSTs = new List<TimeSpan?>();
        List<TimeSpan?> gapEDs = new List<TimeSpan?>();
        List<Guid?> userIDs = new List<Guid?>();
        foreach (var moa in morningoraft)
        {
            if (moa == false)
            {
                gapSTs.Add(gapStarttime[ctr]);
                gapEDs.Add(gapEndTime[ctr]);
                userIDs.Add(userID[ctr]);
            }
            ctr++;

        }
        passSelect(selDate, Id, gapSTs, gapEDs,userIDs, SelectedDuration);
    }
    /// <summary>
    /// The search button starts the full month analysis with the spinner showing.
    /// </summary>
    private async Task searchavai(MouseEventArgs args)
    {

        await SpinnerObj.ShowAsync();

        await StartBuildCalendar();
        await SpinnerObj.HideAsync();

    }

    public string defVal = "";
    public string nameOfString = "";
    public async Task<bool> setDataSources(Activities_Items selectedContacts)
    {
        PageData = selectedContacts;

        return true;

    }
    public async void tabSelected()
    {

    }

    public async void tabSelectedReload()
    {
       


    }





    /// <summary>
    /// Replaces PageData only when it is null or not Equal to the given job; the result is always
    /// true.
    /// </summary>
    public async Task<bool> setDataForPage(Activities_Items selectedContacts)
    {
        if ((PageData == null || !PageData.Equals(selectedContacts)))
        {
            await setDataSources(selectedContacts);

        }

        return true;
    }

    /// <summary>
    /// Copies the cascaded editing flag into the private field on every parameter update.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

    }


    private string searchText = "";

    /// <summary>
    /// Saves the search text under the same key that OnAfterRenderAsync reads back, then reloads.
    /// </summary>
    public async void searchEntity()
    {
        if (searchText == null) { searchText = ""; }
        await tasksDataGrid.ShowSpinnerAsync();
        await localStorage.SetItemAsync("searchGapsText", searchText);
        await getTasks();

    }
    DateTime? searchTaskStartValue;
    DateTime? searchTaskEndValue;
  
    public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
    {
        string val = args.Value;
    }

  
  
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

    public bool Checked { get; set; } = true;

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();






    /// <summary>
    /// Only triggers a re-render; always returns true.
    /// </summary>
    public async Task<bool> setDocs()
    {
        StateHasChanged();
        return true;
    }


    public async Task<bool> setDropdownSources()
    {
        return true;
    }
    SfCheckBox<bool?> expanderCheckbox;

    public ValidationMessage<Customers_Contacts> valMessage;
    SfTextBox searchBox { get; set; }



    public double minVal;
    public double maxVal;
    public bool SelectedWH;
    bool avoidSaveOnEnter;
    private Activities_Items curS;
    public bool Clicked;
    public bool isLookingUp;

  
    public bool CanRenderDetails;
    private bool selDD;
    private bool isPressing;
    /// <summary>
    /// Users matching both the job type and the skills, and every other user, as sorted by
    /// removeUserBasedonSkillandType; findGaps searches the first and uses the second to set each
    /// gap's type.
    /// </summary>
    public ObservableCollection<CalendarUser> JobTypeSkillUsers = new ObservableCollection<CalendarUser>();
    public ObservableCollection<CalendarUser> JobTypeMissingSkillUsers = new ObservableCollection<CalendarUser>();
   /// <summary>
   /// The 42 grid cells rebuilt by BuildCalendar; findGaps finds days here by exact date.
   /// </summary>
   public ObservableCollection<Day> Days = new ObservableCollection<Day>();
    public ObservableCollection<string> DayNames = new ObservableCollection<string>();


    /// <summary>
    /// First render only: it creates the JS reference, fills the year list, loads the menu,
    /// restores the saved search text and date range, and calls getTasks.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);


            // Offers the 100 years from 50 before the current year to 49 after it.
            for (int i = -50; i < 50; i++)
            {
                years.Add(new YearlyL() { ID = DateTime.Today.AddYears(i).Year, Text = DateTime.Today.AddYears(i).Year.ToString() });

            }
            isVisEx = isVisExp;

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd)
            {

                ExpanderChangedd = false;


            }
            await loadActionList();


            toolBarForSpare = new List<string>()
            {
                "Search"
            };



            searchText = await localStorage.GetItemAsync<string>("searchGapsText");
            // A stored literal "null" string is treated like a missing value, so searchText always
            // ends up non-null.
            if (searchText == "null") { searchText = null; }
            if (searchText == null) { searchText = ""; }
            searchName = searchText;


            searchTaskStartValue = await localStorage.GetItemAsync<DateTime?>("searchGapsStartValue");
            // Saved dates replace the defaults only when present, before getTasks checks them.
            if (searchTaskStartValue != null) { StartValue = searchTaskStartValue; }
            searchTaskEndValue = await localStorage.GetItemAsync<DateTime?>("searchGapsEndValue");
            if (searchTaskEndValue != null) { EndValue = searchTaskEndValue; }

            await getTasks();

        }

    }




    /// <summary>
    /// Releases the JS reference without clearing ActionItems.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public string searchName { get; set; }

    public async ValueTask DisposeAsync()
    {
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

}
