/*
 * Shows the assets attached to one job activity item in a paged grid, and lets the user add assets
 * through a selection dialog, complete them or delete them, one at a time or in batches. On the
 * first render the component reads the saved search text and date window from browser local
 * storage. It then loads the activity item into PageData and fetches the asset list into GridData.
 * Every change is sent to the server as a JSON request. The list is then searched again, so the
 * grid always shows the server's current state. The markup is built by hand in BuildRenderTree,
 * and the grid, dialog and toast references it captures there are used by the event handlers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Generic;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using System.Text.Json;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.ObjectModel;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Popups;
using System.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;
using System.Xml.Linq;
using mibetix.shared.ModelsAuthCore;
using Tewr.Blazor.FileReader;
using Blazored.LocalStorage;
using System.Xml.Schema;
using System.Linq.Expressions;
using System.Security.Policy;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

/// <summary>
/// Routable page component. It also takes parameters and cascading values from a host, including
/// the activity item id, the editing flag and callbacks for the visibility checkbox.
/// </summary>
[Route("/Work/JobsPages/JobsAssetsPages")]
public class JobsAssetsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// setToken is awaited before every request this component sends through _httpClient.
    /// </summary>
    [Inject] HttpService? httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }


    /// <summary>
    /// Not read here except to pass it on to the selection dialog, which gets it through a
    /// CascadingValue of the same name in BuildRenderTree.
    /// </summary>
    [CascadingParameter(Name = "renameFields")] private List<RenameField>? renameFields { get; set; }
    /// <summary>
    /// Passed on to the selection dialog in the same way as renameFields, under the name
    /// "regionalVocab".
    /// </summary>
    [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab>? regionalVocab { get; set; }
    /// <summary>
    /// Copied into isVisEx once, on the first render. Later changes to this parameter do not change
    /// the checkbox state.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")] private controlsConfigTemp? ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
 
    /// <summary>
    /// Copied into _isEditing in OnParametersSetAsync. The render reads only the copy.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
    /// <summary>
    /// Called by exvisCheckChanged with the new checked value and PanelGUID. The call has no null
    /// check, so a host that lets the Tab Visibility checkbox show must supply this callback.
    /// </summary>
    [Parameter]
    public Action<bool, string>? expanderChanged { get; set; }
    [Parameter]
    public Action<bool>? tabRefresh { get; set; }
    string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// Text of the error toast. It is shown when an asset update from the selection dialog fails or
    /// returns false.
    /// </summary>
    string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Sent back as the second argument of expanderChanged.
    /// </summary>
    [Parameter]
    public string PanelGUID { get; set; }
    /// <summary>
    /// Stays null until setDocs first completes. While it is null, the render shows a CubeLoader
    /// instead of the grid. Each reload replaces the whole collection with a new one.
    /// </summary>
    public ObservableCollection<MiniAsset>? GridData { get; set; }

    /// <summary>
    /// Decides whether the Tab Visibility checkbox row is rendered.
    /// </summary>
    private bool _isEditing { get; set; }



    [Inject] IFileReaderService fileReaderService { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }

    /// <summary>
    /// Holds the search text and the start and end dates under three "searchJobsAss…" keys, so the
    /// filter is restored the next time the component renders for the first time.
    /// </summary>
    [Inject] public ILocalStorageService localStorage { get; set; }
    /// <summary>
    /// Created on the first render and disposed in Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<JobsAssetsPage> ObjectReference { get; set; }
    public bool firstNameField { get; set; }
    /// <summary>
    /// The activity item whose assets are listed. Its ActivityItemID becomes the ParentID of each
    /// search, so setDocs needs it to be set first.
    /// </summary>
    public Activities_Items? PageData { get; set; }

    public List<string> toolBarForSpare = new List<string>();

    /// <summary>
    /// By default the search window starts one year before load time and ends one day after it.
    /// Stored values or the date picker can replace these. getTasks fetches only when both dates
    /// have a value.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

    public bool isVisEx { get; set; } = false;




    /// <summary>
    /// Filled with "Complete" and "Delete" by loadActionList. MoreClick chooses its action by
    /// comparing against exactly these Text values, so changing one text without the other stops
    /// that action from running.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    /// <summary>
    /// Captured only while canshowselection is true, because that is the only time the dialog is
    /// rendered.
    /// </summary>
    JobsAssetsSelectionPage? jobsAssetsSelectionPage { get; set; }
    /// <summary>
    /// Captured in BuildRenderTree and shown by dClosed when the update does not succeed.
    /// </summary>
    public SfToast? ToastObjE;


    /// <summary>
    /// Captured only once GridData is non-null, so it is null before the first load. The search
    /// button lives in this grid's toolbar, so searchEntity can run only after the grid exists.
    /// </summary>
    SfGrid<MiniAsset> jobsAssetsDataGrid { get; set; }

    SfCheckBox<bool?> expanderCheckbox { get; set; }



    public bool Checked { get; set; } = true;

    public ValidationMessage<Customers_Contacts> valMessage;

    private bool DlgVisible;
    public string defVal = "";
    public string nameOfString = "";
    private Syncfusion.Blazor.Inputs.SfTextBox searchBox;
    /// <summary>
    /// Filter text sent as SearchText. ValueChange in the toolbar text box updates it, and
    /// searchEntity saves it and runs the search. Null is turned into an empty string before use.
    /// </summary>
    private string searchText { get; set; } = "";


    private AlertDialog AlertDialogs;
    private bool isdisab = false;
    private bool avoidSaveOnEnter = false;
    private bool selDD = false;
    private bool isPressing = false;

    public bool Clicked = false;


    /// <summary>
    /// Becomes true on the first Add click and is never reset here. From then on the selection
    /// dialog stays in the render tree.
    /// </summary>
    public bool canshowselection = false;
    public bool isLookingUp = false;
    public bool CanRenderDetails = false;
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    #region Initialisation and Kick-Off Table
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {

        StateHasChanged();

    }
    /// <summary>
    /// Raises a field-changed notice and a validation-state-changed notice on the given EditContext
    /// for the named property of PageData. Nothing happens when fieldN is null.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var identifier = new FieldIdentifier(this.PageData, fieldN);
            if (identifier.FieldName != null && identifier.Model != null)
            {

                args.NotifyFieldChanged(identifier);
                args.NotifyValidationStateChanged();

            }
        }
    }



    /// <summary>
    /// Callback from the AlertDialog. It only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {

        StateHasChanged();



    }
    /// <summary>
    /// Callback from the selection page. It searches again so GridData is refreshed, then asks the
    /// grid to redraw.
    /// </summary>
    public async void additionalDetailsCreated(bool refresh)
    {

        await getTasks();
        jobsAssetsDataGrid.Refresh();
    }

    /// <summary>
    /// Marks one asset complete. It PUTs the asset to /CompleteJobAsset, reads the reply as a bool
    /// and then reloads the list, whatever the reply says.
    /// </summary>
    private async void completeRem(MiniAsset args)
    {
        await httpService.setToken();
        CancellationToken token = new CancellationToken();
        JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        // Preserve writes and expects $id and $ref metadata for shared object references, so the
        // server must use the same JSON reference format. Because PropertyNameCaseInsensitive is
        // false, property names must match exactly in case.
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;



        var responseMessd = await _httpClient.PutAsJsonAsync<MiniAsset>("/CompleteJobAsset", args, optionsy, token);
        var responseMess = await responseMessd.Content.ReadFromJsonAsync<bool>(optionsy);
        await getTasks();

    }
    /// <summary>
    /// Runs one request per selected asset, one after another, and reloads the list after each one.
    /// For example, three selected rows produce three PUTs and three search POSTs.
    /// </summary>
    private async void completeRems(List<MiniAsset> args)
    {
        foreach (var rem in args)
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
            optionsy.PropertyNameCaseInsensitive = false;
            optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionsy.MaxDepth = 128;

            var responseMessd = await _httpClient.PutAsJsonAsync<MiniAsset>("/CompleteJobAsset", rem, optionsy, token);
            var responseMess = await responseMessd.Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();

        }
    }

    /// <summary>
    /// Deletes one asset from the job. It sends the asset with a POST, not an HTTP DELETE, then
    /// reloads the list.
    /// </summary>
    private async void deleteRem(MiniAsset args)
    {
        await httpService.setToken();
        CancellationToken token = new CancellationToken();
        JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;

       
        var responseMessd = await _httpClient.PostAsJsonAsync<MiniAsset>("/DeleteJobAsset", args, optionsy, token);
        var responseMess = await responseMessd.Content.ReadFromJsonAsync<bool>(optionsy);
        await getTasks();

    }

    /// <summary>
    /// Batch form of deleteRem. It sends one POST per asset in order and searches again after each.
    /// </summary>
    private async void deleteRems(List<MiniAsset> args)
    {
        foreach (var rem in args)
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
            optionsy.PropertyNameCaseInsensitive = false;
            optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionsy.MaxDepth = 128;

           
            var responseMessd = await _httpClient.PostAsJsonAsync<MiniAsset>("/DeleteJobAsset", rem, optionsy, token);
            var responseMess = await responseMessd.Content.ReadFromJsonAsync<bool>(optionsy);
            await getTasks();

        }
    }
    private async void gridFailure(FailureEventArgs args)
    {

    }

    public void OnActionBegin(ActionEventArgs<MiniAsset> args)
    {
       


    }

    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }



    /// <summary>
    /// Reset to false on the first render.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;
    /// <summary>
    /// Id of the activity item to load. It is read once, on the first render. Changing it later
    /// does not reload the page.
    /// </summary>
    [Parameter]
    public long selContact { get; set; }

    /// <summary>
    /// All loading happens in OnAfterRenderAsync instead, where the local storage reads, which go
    /// through JS interop, can run.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }
    /// <summary>
    /// Appends the two menu entries. It is called only on the first render, so the entries are not
    /// added twice.
    /// </summary>
    private async Task loadActionList()
    {
            ActionItems.Add(new DropDownMenuItem() { Text = "Complete" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete" });

    }

    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }


    /// <summary>
    /// Handler for the Add button. It first sets canshowselection and re-renders so the selection
    /// dialog is created and its reference is captured. It then waits one second, or just yields on
    /// Android and iOS, before using that reference. If the dialog or GridData is still null, it
    /// returns silently. Otherwise the dialog opens with the current item and a copied list of the
    /// assets already shown.
    /// </summary>
    public async void CreateTask(MouseEventArgs args)
    {
        canshowselection = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        else
        {
            await Task.Yield();
        }
        if (jobsAssetsSelectionPage == null || GridData == null)
        {
            return;
        }
        jobsAssetsSelectionPage.openDialog(PageData, GridData.ToList());
    }

    /// <summary>
    /// Called when the selection dialog closes with the chosen assets. It wraps the activity item
    /// and that list into one request, PUTs it to /UpdateAssetJobItem, shows the error toast on
    /// failure, then reloads and re-renders.
    /// </summary>
    public async void dClosed(List<MiniAsset> args)
    {
        await httpService.setToken();
        updateAssetJobItemData newItem = new updateAssetJobItemData(){ ai = PageData, asset = args };
        CancellationToken token = new CancellationToken();
        JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;

        var response = await _httpClient.PutAsJsonAsync<updateAssetJobItemData>("/UpdateAssetJobItem", newItem, optionsy, token);
        // Because of the short-circuit &&, the body is read as a bool only when the status code is
        // a success.
        bool respY = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(optionsy);

        // A false reply or an error status shows the error toast. The list reloads in every case.
        if(respY == false)
        {
            await ToastObjE.ShowAsync();
        }

        await getTasks();
        StateHasChanged();
    }

    /// <summary>
    /// Handler for the Actions menu. It acts on the rows ticked in the grid's checkbox column. The
    /// batch methods are async void and are not awaited, so this handler returns before their
    /// requests finish.
    /// </summary>
    public async void MoreClick(MenuEventArgs args)
    {


        if (args.Item.Text == "Delete")
        {
            deleteRems(await jobsAssetsDataGrid.GetSelectedRecordsAsync());
        }
        if(args.Item.Text == "Complete")
        {
           var selitems =  await jobsAssetsDataGrid.GetSelectedRecordsAsync();
            completeRems(selitems);
        }


    }
    public async void tabSelected()
    {

    }

    public async void tabSelectedReload()
    {
    }
    #endregion



    #region Startup Methods (Kick-off)

    /// <summary>
    /// Fetches the activity item by id and passes it to setDataSources, which fetches it again and
    /// stores it in PageData. It returns true on every path.
    /// </summary>
    public async Task<bool> setDataForPage(long selectedContactsid)
    {
        if (PageData == null || !PageData.Equals(selectedContactsid))
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
            optionsy.PropertyNameCaseInsensitive = false;
            optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionsy.MaxDepth = 128;

            // The id is added to the query string as decimal text. For example, 42 gives
            // "/GetActivityItemById?id=42".
            Activities_Items selectedContacts = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + selectedContactsid.ToString(), optionsy, token);
            await setDataSources(selectedContacts);





        }

        return true;


    }


    /// <summary>
    /// Runs on every parameter update, so the checkbox row follows the host's current editing flag
    /// on the next render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

    }


    /// <summary>
    /// Handler for the toolbar search button. It shows the grid spinner, saves the text to local
    /// storage and searches again. setDocs hides the spinner once the list has loaded.
    /// </summary>
    public async void searchEntity()
    {
        if(searchText == null)
        {
            searchText = "";
        }

        await jobsAssetsDataGrid.ShowSpinnerAsync();

        await localStorage.SetItemAsync("searchJobsAssText", searchText);
        await getTasks();
        
        
    }
    public void Input(InputEventArgs args)
    {
        var newValue = args.Value;
    }



    /// <summary>
    /// Two-way bound to the search text box's Value and set from the saved text on the first
    /// render. It is kept apart from searchText, which changes only through ValueChange.
    /// </summary>
    public string searchName { get; set; }




    /// <summary>
    /// Holds the start and end dates read from local storage on the first render. They are copied
    /// to StartValue and EndValue only when they have a value.
    /// </summary>
    private Nullable<DateTime> searchTaskStartValue;
    private Nullable<DateTime> searchTaskEndValue;

    /// <summary>
    /// Only records the committed text. Nothing is fetched until the search button is clicked.
    /// </summary>
    private void searchChanged(ChangedEventArgs args)
    {
        var newValue = args.Value;
        searchText = args.Value;
    }

    /// <summary>
    /// Date range handler. Both dates are always copied. They are saved and the list reloaded only
    /// when both have a value, so clearing the range leaves the stored dates as they were.
    /// </summary>
    private async void onChange(RangePickerEventArgs<Nullable<DateTime>> args)
    {
        StartValue = args.StartDate;
        EndValue = args.EndDate;

        if(StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                await localStorage.SetItemAsync("searchJobsAssStartValue", StartValue);
                await localStorage.SetItemAsync("searchJobsAssEndValue", EndValue);

                await getTasks();

                StateHasChanged();
            }
        }

       
    }



    #endregion
    #region Data Methods
    //Methods That associate with Getting data and setting


    public async Task<bool> setDataSources(Activities_Items selectedContacts)
    {
        // setDataSources fetches the item again from the Address endpoint by the ActivityItemID it
        // was given, stores that reply in PageData and re-renders. It returns true.
        await httpService.setToken();
        CancellationToken token = new CancellationToken();
        JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;


        selectedContacts = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemByIdAddress?id=" + selectedContacts.ActivityItemID.ToString(), optionsy, token);

  




        PageData = selectedContacts;
        StateHasChanged();
        return true;
    }
    /// <summary>
    /// Builds a search for the assets of PageData within the date window and text, capped at 1000
    /// rows. It POSTs the search to /SearchJobAssetsMini and puts the reply into a new
    /// ObservableCollection. At the grid's 10 rows per page, that is at most 100 pages. A JSON null
    /// reply would make the ObservableCollection constructor throw.
    /// </summary>
    public async Task<bool> setDocs()
    {
        searchJobAssetsData newItem = new searchJobAssetsData() { ParentID = PageData.ActivityItemID, fromDate = StartValue, toDate = EndValue,  MaxResults=1000, SearchText = searchText };
        await httpService.setToken();
        CancellationToken token = new CancellationToken();
        JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
        options.PropertyNameCaseInsensitive = false;
        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        options.MaxDepth = 128;


        var response = await _httpClient.PostAsJsonAsync<searchJobAssetsData>("/SearchJobAssetsMini", newItem, options, token);
        var responseMel = await response.Content.ReadFromJsonAsync<List<MiniAsset>>(options);



        GridData = new ObservableCollection<MiniAsset>(responseMel);
        // On the first load the grid does not exist yet, because it is rendered only once GridData
        // is set. In that case only StateHasChanged runs, which swaps the loader for the grid.
        if (jobsAssetsDataGrid != null)
        {

            await jobsAssetsDataGrid.HideSpinnerAsync();
        }


        StateHasChanged();
        return true;
    }


    public async Task<bool> setDropdownSources()
    {


        return true;
    }
    #endregion
    #region Custom Control Methods

    [Parameter]
    public Action<bool>? fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Forwards to fieldUpdatedCasc with true, whatever the argument. That callback has no null
    /// check.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
   
    }
    #endregion



    /// <summary>
    /// Handler for the Tab Visibility checkbox. It toggles the local flag, reports the new checked
    /// value and PanelGUID to the host when a value is present, signals fieldUpdatedCasc and
    /// re-renders.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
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
    /// Loads the grid only when both ends of the date window are set. It returns true either way.
    /// </summary>
    public async Task<bool> getTasks()
    {
        if(StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                DateTime differentDate = new DateTime(1755, 8, 1, 0, 0, 0);
                int x1 = DateTime.Compare(StartValue.Value, differentDate);
                await setDocs();

            }
        }
       
        return true;
    }
    /// <summary>
    /// Setup runs once, in this order: menu entries, saved search text, saved dates, then the
    /// activity item and finally the asset list. The item must load before the list because setDocs
    /// reads PageData.ActivityItemID.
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
            string? s = await localStorage.GetItemAsync<string>("searchJobsAssText");
            searchText = s;
            // A stored literal "null" string is treated like a missing value, and both end up as
            // an empty string.
            if (searchText == "null")
            {
                searchText = null;
            }
            if (searchText == null)
            {
                searchText = "";
            }

            searchName = searchText;

            // Saved dates replace the default one-year window only when they were stored.
            searchTaskStartValue = await localStorage.GetItemAsync<Nullable<DateTime>>("searchJobsAssStartValue");
              if (searchTaskStartValue.HasValue)
            {
                  StartValue = searchTaskStartValue;
            }

                searchTaskEndValue = await localStorage.GetItemAsync<Nullable<DateTime>>("searchJobsAssEndValue");
                if (searchTaskEndValue.HasValue)
                {
                    EndValue = searchTaskEndValue;
                }



            await setDataForPage(selContact);
            await getTasks();

        }
    }

    #region Layout

    /// <summary>
    /// Builds the page by hand: alert dialog, the optional selection dialog, error toast, editing
    /// checkbox, Actions menu and Add button, then the loader or the grid. The sequence numbers are
    /// fixed literals that Blazor's diffing uses to match output across renders, so each must stay
    /// tied to its source position and never be computed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlertDialog>(0);
        builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // The selection dialog is wrapped in two CascadingValues so it gets the same renameFields
        // and regionalVocab this component received.
        if (canshowselection)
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
                    vocabBuilder.OpenComponent<JobsAssetsSelectionPage>(11);
                    vocabBuilder.AddAttribute(12, "additionalDetailsCreated", new Action<bool>(additionalDetailsCreated));
                    vocabBuilder.AddAttribute(13, "dialogClosed", new Action<List<MiniAsset>>(dClosed));
                    vocabBuilder.AddComponentReferenceCapture(14, value => jobsAssetsSelectionPage = (JobsAssetsSelectionPage)value);
                    vocabBuilder.CloseComponent();
                }));
                renameBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Error toast with a 1500 ms timeout. Its CssClass ToastTopE matches the orange-red rule
        // in the style block at the end of the render.
        builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(15);
        builder.AddAttribute(16, "Title", "Info");
        builder.AddAttribute(17, "CssClass", "ToastTopE");
        builder.AddAttribute(18, "Timeout", 1500);
        builder.AddAttribute(19, "ShowCloseButton", true);
        builder.AddAttribute(20, "ShowProgressBar", true);
        builder.AddAttribute(21, "Icon", "e-meeting");
        builder.AddAttribute(22, "Content", ToastContentE);
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(toastBuilder =>
        {
            toastBuilder.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(24);
            toastBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(animationBuilder =>
            {
                animationBuilder.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(26);
                animationBuilder.AddAttribute(27, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                animationBuilder.CloseComponent();
                animationBuilder.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(28);
                animationBuilder.AddAttribute(29, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                animationBuilder.CloseComponent();
            }));
            toastBuilder.CloseComponent();
            toastBuilder.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(30);
            toastBuilder.AddAttribute(31, "X", "Right");
            toastBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(32, value => ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)value);
        builder.CloseComponent();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "id", "targetJobsAssetsPage");
        // The visibility checkbox row appears only while editing.
        if (_isEditing)
        {
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "row mt-3 ml-2");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col-md");
            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool?>>(39);
            builder.AddAttribute(40, "Label", "Tab Visibility");
            builder.AddAttribute(41, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
            builder.AddAttribute(42, "Checked", (bool?)isVisEx);
            builder.AddAttribute(43, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
            builder.AddComponentReferenceCapture(44, value => expanderCheckbox = (Syncfusion.Blazor.Buttons.SfCheckBox<bool?>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "row mt-3 ml-1");
        builder.OpenElement(47, "div");
        builder.OpenComponent<Syncfusion.Blazor.SplitButtons.SfDropDownButton>(48);
        builder.AddAttribute(49, "Content", "Actions");
        // The list is filled only after the first render, so the menu entries show from the next
        // render onward.
        builder.AddAttribute(50, "Items", ActionItems);
        builder.AddAttribute(51, "ChildContent", (RenderFragment)(menuBuilder =>
        {
            menuBuilder.OpenComponent<Syncfusion.Blazor.SplitButtons.DropDownButtonEvents>(52);
            menuBuilder.AddAttribute(53, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreClick));
            menuBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "ml-2");
        builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(56);
        builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateTask));
        builder.AddAttribute(58, "Disabled", isdisab);
        builder.AddAttribute(59, "CssClass", "e-success");
        builder.AddAttribute(60, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
            buttonBuilder.AddContent(61, "Add");
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "container-fluid mt-3");
        // GridData is null until the first search completes, and the loader fills that gap.
        if (GridData == null)
        {
            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(64);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SfGrid<MiniAsset>>(65);
            builder.AddAttribute(66, "ID", "GenericJobsAssetsDG");
            builder.AddAttribute(67, "AllowTextWrap", false);
            builder.AddAttribute(68, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
            // The grid is bound to the current collection. Because setDocs replaces the collection
            // instead of changing it, the new rows reach the grid through the StateHasChanged that
            // follows.
            builder.AddAttribute(69, "DataSource", GridData);
            builder.AddAttribute(70, "Height", "400px");
            builder.AddAttribute(71, "AllowPaging", true);
            builder.AddAttribute(72, "AllowSorting", false);
            builder.AddAttribute(73, "AllowFiltering", true);
            builder.AddAttribute(74, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEditSettings>(75);
                gridBuilder.AddAttribute(76, "AllowAdding", false);
                gridBuilder.AddAttribute(77, "AllowEditing", true);
                gridBuilder.AddAttribute(78, "AllowDeleting", false);
                gridBuilder.AddAttribute(79, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridEvents<MiniAsset>>(80);
                gridBuilder.AddAttribute(81, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<MiniAsset>>(this, OnActionBegin));
                gridBuilder.AddAttribute(82, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(83);
                gridBuilder.AddAttribute(84, "ChildContent", (RenderFragment)(toolbarBuilder =>
                {
                    toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(85);
                    toolbarBuilder.AddAttribute(86, "ChildContent", (RenderFragment)(itemsBuilder =>
                    {
                        itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(87);
                        itemsBuilder.AddAttribute(88, "Width", "120");
                        itemsBuilder.AddAttribute(89, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        // Search box template in the toolbar. Value, ValueChanged and
                        // ValueExpression bind it to searchName. ValueChange feeds searchText, and
                        // the button next to it runs searchEntity.
                        itemsBuilder.AddAttribute(90, "Template", (RenderFragment)(searchBuilder =>
                        {
                            searchBuilder.OpenElement(91, "div");
                            searchBuilder.AddAttribute(92, "class", "ml-4");
                            searchBuilder.AddAttribute(93, "title", "Search using entered text");
                            searchBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(94);
                            searchBuilder.AddAttribute(95, "Placeholder", "Search");
                            searchBuilder.AddAttribute(96, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                            searchBuilder.AddAttribute(97, "CssClass", "SearchOperationsDDDC");
                            searchBuilder.AddAttribute(98, "ShowClearButton", true);
                            searchBuilder.AddAttribute(99, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                            searchBuilder.AddAttribute(100, "Value", searchName);
                            searchBuilder.AddAttribute(101, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => searchName = value));
                            searchBuilder.AddAttribute(102, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                            searchBuilder.AddComponentReferenceCapture(103, value => searchBox = (Syncfusion.Blazor.Inputs.SfTextBox)value);
                            searchBuilder.CloseComponent();
                            searchBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(104);
                            searchBuilder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                            searchBuilder.AddAttribute(106, "CssClass", "mb-1 mt-1 e-flat");
                            searchBuilder.AddAttribute(107, "IsPrimary", true);
                            searchBuilder.AddAttribute(108, "ChildContent", (RenderFragment)(iconBuilder =>
                            {
                                iconBuilder.AddMarkupContent(109, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                            }));
                            searchBuilder.CloseComponent();
                            searchBuilder.CloseElement();
                        }));
                        itemsBuilder.CloseComponent();
                    }));
                    toolbarBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridPageSettings>(110);
                gridBuilder.AddAttribute(111, "PageSize", 10);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridFilterSettings>(112);
                gridBuilder.AddAttribute(113, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridSelectionSettings>(114);
                // Rows can be selected only with the checkbox, several at a time.
                // GetSelectedRecordsAsync in MoreClick returns this selection.
                gridBuilder.AddAttribute(115, "CheckboxOnly", true);
                gridBuilder.AddAttribute(116, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                gridBuilder.AddAttribute(117, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(118);
                gridBuilder.AddAttribute(119, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(120);
                    columnsBuilder.AddAttribute(121, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                    columnsBuilder.AddAttribute(122, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columnsBuilder.AddAttribute(123, "AutoFit", false);
                    columnsBuilder.AddAttribute(124, "AllowResizing", false);
                    columnsBuilder.AddAttribute(125, "MinWidth", "50");
                    columnsBuilder.AddAttribute(126, "Width", "50");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(127);
                    columnsBuilder.AddAttribute(128, "HeaderText", "Delete");
                    columnsBuilder.AddAttribute(129, "Width", "80");
                    columnsBuilder.AddAttribute(130, "AllowEditing", false);
                    columnsBuilder.AddAttribute(131, "MinWidth", "100");
                    columnsBuilder.AddAttribute(132, "Template", (RenderFragment<object>)(context => deleteBuilder =>
                    {
                        deleteBuilder.OpenElement(133, "div");
                        deleteBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(134);
                        deleteBuilder.AddAttribute(135, "CssClass", "e-link");
                        // The template context is the row's MiniAsset, which is handed to
                        // deleteRem.
                        deleteBuilder.AddAttribute(136, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteRem(context as MiniAsset)));
                        deleteBuilder.AddAttribute(137, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(138, "Delete");
                        }));
                        deleteBuilder.CloseComponent();
                        deleteBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(139);
                    // Hidden primary key column, which the grid uses to identify rows.
                    columnsBuilder.AddAttribute(140, "Field", "Activities_Items_ID");
                    columnsBuilder.AddAttribute(141, "HeaderText", "ReminderItemID");
                    columnsBuilder.AddAttribute(142, "IsPrimaryKey", true);
                    columnsBuilder.AddAttribute(143, "Visible", false);
                    columnsBuilder.AddAttribute(144, "AllowEditing", false);
                    columnsBuilder.AddAttribute(145, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                    columnsBuilder.AddAttribute(146, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(147);
                    columnsBuilder.AddAttribute(148, "Field", "Name");
                    columnsBuilder.AddAttribute(149, "HeaderText", "Name");
                    columnsBuilder.AddAttribute(150, "AllowEditing", false);
                    columnsBuilder.AddAttribute(151, "Width", "400");
                    columnsBuilder.AddAttribute(152, "Visible", true);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(153);
                    columnsBuilder.AddAttribute(154, "Field", "SerialNumber");
                    columnsBuilder.AddAttribute(155, "HeaderText", "Serial Number");
                    columnsBuilder.AddAttribute(156, "Width", "140");
                    columnsBuilder.AddAttribute(157, "AllowEditing", false);
                    columnsBuilder.AddAttribute(158, "Visible", true);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(159);
                    columnsBuilder.AddAttribute(160, "HeaderText", "Complete");
                    columnsBuilder.AddAttribute(161, "Width", "150");
                    columnsBuilder.AddAttribute(162, "AllowEditing", false);
                    columnsBuilder.AddAttribute(163, "MinWidth", "150");
                    columnsBuilder.AddAttribute(164, "Template", (RenderFragment<object>)(context => completeBuilder =>
                    {
                        var asset = context as MiniAsset;
                        completeBuilder.OpenElement(165, "div");
                        // Exactly one button shows per row. If IsComplete is null, only the active
                        // Complete button is shown. If it is false, the active button is shown and
                        // the second check adds nothing. If it is true, only the disabled
                        // Completed button is shown.
                        if (!asset.IsComplete.HasValue || !asset.IsComplete.Value)
                        {
                            completeBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(166);
                            completeBuilder.AddAttribute(167, "CssClass", "e-link");
                            completeBuilder.AddAttribute(168, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => completeRem(asset)));
                            completeBuilder.AddAttribute(169, "ChildContent", (RenderFragment)(textBuilder =>
                            {
                                textBuilder.AddContent(170, "Complete");
                            }));
                            completeBuilder.CloseComponent();
                        }
                        if (asset.IsComplete.HasValue)
                        {
                            if (asset.IsComplete.Value)
                            {
                                completeBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(171);
                                completeBuilder.AddAttribute(172, "CssClass", "e-link");
                                completeBuilder.AddAttribute(173, "Disabled", true);
                                completeBuilder.AddAttribute(174, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => completeRem(asset)));
                                completeBuilder.AddAttribute(175, "ChildContent", (RenderFragment)(textBuilder =>
                                {
                                    textBuilder.AddContent(176, "Completed");
                                }));
                                completeBuilder.CloseComponent();
                            }
                        }
                        completeBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(177);
                    columnsBuilder.AddAttribute(178, "Field", "IsEquipment");
                    columnsBuilder.AddAttribute(179, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                    columnsBuilder.AddAttribute(180, "DisplayAsCheckBox", true);
                    columnsBuilder.AddAttribute(181, "HeaderText", "Equipment");
                    columnsBuilder.AddAttribute(182, "AllowEditing", false);
                    columnsBuilder.AddAttribute(183, "Visible", true);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(184);
                    columnsBuilder.AddAttribute(185, "Field", "IsVehicle");
                    columnsBuilder.AddAttribute(186, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                    columnsBuilder.AddAttribute(187, "DisplayAsCheckBox", true);
                    columnsBuilder.AddAttribute(188, "HeaderText", "Vehicle");
                    columnsBuilder.AddAttribute(189, "AllowEditing", false);
                    columnsBuilder.AddAttribute(190, "Visible", true);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(191);
                    columnsBuilder.AddAttribute(192, "Field", "Type");
                    columnsBuilder.AddAttribute(193, "HeaderText", "Type");
                    columnsBuilder.AddAttribute(194, "AllowEditing", false);
                    columnsBuilder.AddAttribute(195, "Visible", true);
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(196, value => jobsAssetsDataGrid = (SfGrid<MiniAsset>)value);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();

        // This style block is emitted on every render. Its html and body rules hide overflow
        // across the whole page while the component is shown.
        builder.AddMarkupContent(197, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
        builder.AddMarkupContent(198, @"<style>
            html,
            body,
            #container {
                height: 100%;
                overflow: hidden;
                width: 100%;
            }

            .ToastTop {
                background-color: forestgreen !important;
            }

            .ToastTopE {
                background-color: orangered !important;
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

            .multiline {
                margin-top: 10px;
                width: 400px;
            }
</style>");
    }

    #endregion

    #region iNType Methods


    /// <summary>
    /// Clears the grid data and menu entries, then releases the .NET object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        ActionItems.Clear();


        if (ObjectReference != null ) { ObjectReference?.Dispose(); }
    }
    /// <summary>
    /// Only releases the object reference.
    /// </summary>
    public async void DisposeOld()
    {

        if (ObjectReference != null) { ObjectReference?.Dispose(); }

    }




    /// <summary>
    /// Performs the same clean-up as DisposeAsync for callers that use IDisposable.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        ActionItems.Clear();
        if (ObjectReference != null) { ObjectReference?.Dispose(); }

    }



    #endregion
}
