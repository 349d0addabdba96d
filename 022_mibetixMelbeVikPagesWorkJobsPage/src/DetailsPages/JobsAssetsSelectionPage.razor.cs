/*
 * Shows a modal dialog for picking equipment (assets) to attach to a job activity item, and hands
 * the picked assets back to the parent through the dialogClosed callback. A parent starts it by
 * calling openDialog, passing an activity item and the assets already attached. openDialog loads
 * the full item into curS, then searches through setDataForPage, getTasks and setDocs, and shows
 * the dialog. setDocs posts one search to /SearchCustomerAssets, scoped by the dropdown value
 * custsiteAssSel, and drops any asset already in initialassetslist before the grid shows the
 * results. The Add button passes the checked grid rows to dialogClosed. The Create New button
 * renders an AssetsCreate child, and its callback wraps the new asset in a one-item list for the
 * same dialogClosed.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

/// <summary>
/// Can be reached as a page at this route, but its working entry point is openDialog, which a
/// parent calls through a component reference; the dialog is built hidden until then.
/// </summary>
[Route("/Work/JobsPages/JobsAssetsSelectionPage")]
public class JobsAssetsSelectionPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and released by DisposeOld, DisposeAsync and Dispose; this class
    /// does not pass it to any JS call.
    /// </summary>
    DotNetObjectReference<JobsAssetsSelectionPage> ObjectReference;

    /// <summary>
    /// Pairs an optional hierarchy definition id with a display name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Captured only while canshowcreate is true, so it stays null until the user first presses
    /// Create New; CreateAssets has to let a render happen before it can use this reference.
    /// </summary>
    private mibetix.MelbeVik.Pages.Objects.AssetPages.AssetsCreate CreateDialog;

    /// <summary>
    /// Forwarded unchanged as a named CascadingValue around AssetsCreate, so the child receives the
    /// same list that reached this component.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField>? renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<mibetix.shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; }
    /// <summary>
    /// Filled by OnAfterRenderAsync on the first render from /getProfileData and passed to
    /// AssetsCreate as a parameter.
    /// </summary>
    public ProfileData profileData { get; set; }

    /// <summary>
    /// The three scopes the toolbar dropdown offers. Each Id becomes custsiteAssSel, and setDocs
    /// branches on it: 0 searches with parentid -1, 1 uses the activity's CustomerCref, and 2 uses
    /// its ClientCref. The list is cleared on disposal.
    /// </summary>
    List<custsiteAss> _custsiteAssets = new List<custsiteAss>() { new custsiteAss() { Id = 0, Name = "All Equipment" }, new custsiteAss() { Id = 1, Name = "Customers Equipment" }, new custsiteAss() { Id = 2, Name = "Sites Equipment" } };

    /// <summary>
    /// Copied into isVisEx only once, on the first render, so later changes from the parent do not
    /// reach isVisEx.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; } = false;

    /// <summary>
    /// Captured only when GridData is non-null at render time. setDocs checks it for null before
    /// hiding the spinner, but searchEntity and AddAssets call it directly, so they rely on the
    /// grid having rendered.
    /// </summary>
    SfGrid<MiniAsset> tasksDataGrid;
    public MatExpansionPanel accordionAI;
    public MatExpansionPanel accordionTask;

    /// <summary>
    /// setToken is awaited before every request made on _httpClient in this class.
    /// </summary>
    [Inject] HttpService httpService { get; set; }

    [Inject] private HttpClient _httpClient { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

    /// <summary>
    /// Copied into the private _isEditing each time parameters are set.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    [Parameter]
    public Action<bool>? additionalDetailsCreated { get; set; }

    /// <summary>
    /// Called by exvisCheckChanged with the checkbox state and PanelGUID; it is invoked without a
    /// null check, so a parent using that handler must supply it.
    /// </summary>
    [Parameter]
    public Action<bool, string>? expanderChanged { get; set; }

    [Parameter]
    public Action<bool>? tabRefresh { get; set; }

    private bool _isEditing { get; set; } = false;

    /// <summary>
    /// Gets or sets the selected duration.
    /// </summary>

    public TimeSpan? SelectedDuration { get; set; } = null;
    public TimeSpan? SelectedDurationDisplay { get; set; } = null;


    /// <summary>
    /// Reference to the scope dropdown inside the grid toolbar template, captured during render.
    /// </summary>
    private SfDropDownList<int, custsiteAss> custsiteAssFilterDD;

    /// <summary>
    /// Reset to a single "Search" entry each time openDialog runs.
    /// </summary>
    public List<string> toolBarForSpare = new List<string> { };

    /// <summary>
    /// Gets or sets the panel identifier.
    /// </summary>
    /// <value>
    /// The panel identifier.
    /// </value>
    [Parameter]
    public string PanelGUID { get; set; }


    /// <summary>
    /// Gets or sets the users l.
    /// </summary>

    public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();



    /// <summary>
    /// Reference to the alert dialog; when it closes, diagClosedAlert only re-renders.
    /// </summary>
    private AlertDialog AlertDialogs;
    /// <summary>
    /// Set to false by openDialog whenever a list of existing assets is supplied.
    /// </summary>
    private bool isNew;

    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// The error toast built at the top of BuildRenderTree, whose body text is ToastContentE.
    /// </summary>
    private SfToast? ToastObjE;

    /// <summary>
    /// The dialog object
    /// </summary>
    private SfDialog? DialogObj;

    private bool _isEnterprise { get; set; } = false;
    private bool _isHierarchy { get; set; } = false;

    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    public bool Checked { get; set; } = true;


    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    private EditForm? mainForm;

    private SfCheckBox<bool?> expanderCheckbox;

    [Parameter]
    public Action<bool>? contactCreated { get; set; }
    private string target { get; set; } = "#containerSpin";

    /// <summary>
    /// A fresh, empty entity created with the component.
    /// </summary>
    public Activities_Items_Day pageDataEntity = new Activities_Items_Day();
    public ValidationMessage<Activities_Items_Day>? valMessage;

    private SfSpinner? SpinnerObj;

    /// <summary>
    /// Two-way bound to the scope dropdown and read by setDocs. It starts at 0, so the first search
    /// covers all equipment; any value other than 0, 1 or 2 matches no branch.
    /// </summary>
    public int custsiteAssSel;
    /// <summary>
    /// The activity item loaded by openDialog. setDocs reads its ActivityItemID and
    /// Activity.CustomerCref or ClientCref, and assetCreated reads ActivityItemID, so openDialog
    /// must run before either a search or a create.
    /// </summary>
    private Activities_Items curS;
    private long? roT;
    private JobsGapsScheduler jobsGapsScheduler;
    /// <summary>
    /// Cleared to null at the start of every openDialog call.
    /// </summary>
    private DateTime? currentDay;
    private DateTime? searchTaskStartValue;
    private DateTime? searchTaskEndValue;

    /// <summary>
    /// Gets or sets the local storage.
    /// </summary>
    /// <value>
    /// The local storage.
    /// </value>
    [Inject] public ILocalStorageService localStorage { get; set; }


    /// <summary>
    /// Receives the chosen assets: the grid's selected rows from AddAssets, or a one-item list from
    /// assetCreated. Both call it without a null check, so the parent must set it.
    /// </summary>
    [Parameter]
    public Action<List<MiniAsset>> dialogClosed { get; set; }


    /// <summary>
    /// The default
    /// </summary>
    public string defVal = "";
    /// <summary>
    /// The name of
    /// </summary>
    public string nameOfString = "";

    /// <summary>
    /// Gets or sets a value indicating whether [first name field].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [first name field]; otherwise, <c>false</c>.
    /// </value>
    public bool firstNameField { get; set; } = false;

    /// <summary>
    /// Gets or sets the hierarchy defs.
    /// </summary>
    /// <value>
    /// The hierarchy defs.
    /// </value>
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();


    /// <summary>
    /// Stays null until the first search finishes; while it is null the dialog shows a CubeLoader
    /// instead of the grid. setDocs replaces it with a new collection on every search.
    /// </summary>
    public ObservableCollection<MiniAsset> GridData { get; set; } = null;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="JobsAssetsSelectionPage"/> is visible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if visible; otherwise, <c>false</c>.
    /// </value>
    public bool isVisEx { get; set; } = false;


    /// <summary>
    /// Called when [box change handler].
    /// </summary>
    /// <param name="arg">The argument.</param>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }


    /// <summary>
    /// Kept up to date by chkchanged only; AddAssets reads the grid's own selection, not this list.
    /// </summary>
    private List<MiniAsset> selectedList = new List<MiniAsset>();
    /// <summary>
    /// True appends the asset and false removes its first matching entry. Checking the same asset
    /// twice leaves two entries, and one uncheck removes only one of them.
    /// </summary>
    public async void chkchanged(bool args, MiniAsset args2)
    {
        if (args)
        {
            selectedList.Add(args2);
        }
        else
        {
            selectedList.Remove(args2);
        }
    }

    /// <summary>
    /// Both bounds are taken from the clock when the component is built, spanning one year back to
    /// one day ahead, and are sent as fromDate and toDate in every search. They are not refreshed
    /// later, so a dialog left open keeps the original window.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

    private string textVal { get; set; }

    /// <summary>
    /// Runs the search again whenever the scope dropdown reports a change, so the grid follows the
    /// selected scope. Being async void, it gives the dropdown nothing to await.
    /// </summary>
    private async void onRowassCustSiteChange(ChangeEventArgs<int, custsiteAss> args)
    {
        await getTasks();
    }

    private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
    {

    }

    public void OnActionBegin(ActionEventArgs<MiniAsset> args)
    {
    }

    #region dialogForCreateAssets

    /// <summary>
    /// Builds a minimal MiniAsset holding only the new AssetID and the current item's
    /// ActivityItemID, then sends it to the parent as a one-item list, as AddAssets does. The
    /// dialog is hidden without awaiting.
    /// </summary>
    public async void assetCreated(bool refresh, Assets asset)
    {
        MiniAsset myass = new MiniAsset()
        {
            AssetID = asset.AssetID,
            Activities_Items_ID = curS.ActivityItemID
        };
        List<MiniAsset> mini = new List<MiniAsset>();
        mini.Add(myass);
        dialogClosed.Invoke(mini);
        DialogObj.HideAsync();
    }

    #endregion

    private async void onRowUsersChange(int args)
    {
    }

    #region ResetFocus

    public async void setFocusedJobTitles(Boolean args)
    {}
    public async void setFocusedRegions(Boolean args)
    {}
    public async void setFocusedStockTax(Boolean args)
    {}
    public async void setFocusedStockCat(Boolean args)
    {}
    public async void setFocusedDepartments(Boolean args)
    {}

    public async void setFocusedDefaultPhone(Boolean args)
    {}
    public async void setFocusedDefaultEmail(Boolean args)
    {}


    #endregion



    #region MainGridData


    /// <summary>
    /// All three branches build the same request and differ only in parentid. For example, with
    /// custsiteAssSel 1 and a CustomerCref of 42, the post carries parentid 42, this item's id, the
    /// date window, MaxResults 1000 and the current searchText. The same serializer options are
    /// used to send and to read the response.
    /// </summary>
    public async Task<bool> setDocs()
    {
        List<MiniAsset> things = new List<MiniAsset>();

        searchCustAssets toSend;
        if (custsiteAssSel == 0)
        {
            toSend = new searchCustAssets
            {
                parentid = -1,
                activityItemId = curS.ActivityItemID,
                fromDate = StartValue,
                toDate = EndValue,
                MaxResults = 1000,
                searchText = searchText
            };
            // A token is set just before the post; the same step repeats in each branch.
            await httpService.setToken();
            //@IN:SearchCustomerAssets
            things = await (await _httpClient.PostAsJsonAsync("/SearchCustomerAssets",
                toSend,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<List<MiniAsset>>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
        }
        else if (custsiteAssSel == 1)
        {
            toSend = new searchCustAssets
            {
                parentid = curS.Activity.CustomerCref,
                activityItemId = curS.ActivityItemID,
                fromDate = StartValue,
                toDate = EndValue,
                MaxResults = 1000,

                searchText = searchText
            };
            await httpService.setToken();
            //@IN:SearchCustomerAssets
            things = await (await _httpClient.PostAsJsonAsync("/SearchCustomerAssets",
                toSend,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<List<MiniAsset>>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
        }
        else if (custsiteAssSel == 2)
        {
            toSend = new searchCustAssets
            {
                parentid = curS.Activity.ClientCref,
                activityItemId = curS.ActivityItemID,
                fromDate = StartValue,
                toDate = EndValue,
                MaxResults = 1000,
                searchText = searchText
            };
            await httpService.setToken();
            //@IN:SearchCustomerAssets
            things = await (await _httpClient.PostAsJsonAsync("/SearchCustomerAssets",
                toSend,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<List<MiniAsset>>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
        }

        // The result list is wrapped in a fresh ObservableCollection, so GridData is never the
        // same instance as the previous search's result.
        GridData = new ObservableCollection<MiniAsset>(things);

        // Drops every asset that is already attached. If the search returns AssetIDs 5, 7 and 9
        // and initialassetslist holds 7, the grid keeps 5 and 9. The loops run over ToList
        // snapshots because removing from a collection while enumerating that same collection
        // would throw. If 7 appears twice in the attached list, the second Remove finds nothing
        // and returns false, with no other effect.
        foreach(var asset in GridData.ToList())
        {
            foreach(var iass in initialassetslist.ToList())
            {
                if(asset.AssetID == iass.AssetID)
                {
                    GridData.Remove(asset);
                }
            }
        }

        // The grid is null when GridData was still null at the last render, as on the very first
        // search, and then there is no spinner to hide.
        if(tasksDataGrid != null)
        {
            await tasksDataGrid.HideSpinnerAsync();
        }

        // Re-renders so the grid picks up the new GridData as its DataSource, or so the grid
        // appears in place of the loader.
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// StartValue must hold a value here because .Value is read; the search itself is done by
    /// setDocs, and true is returned once it completes.
    /// </summary>
    public async Task<bool> getTasks()
    {
        DateTime d = new DateTime(1755, 8, 01, 0, 0, 0);
        int result = DateTime.Compare(StartValue.Value, d);
        await setDocs();
        return true;
    }

    #endregion

    #region ErrorDialogs

    /// <summary>
    /// Close handler for AlertDialog; it only refreshes the view.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    #endregion

    public string? searchName { get; set; }
    /// <summary>
    /// Loads the full activity item by id into curS, then searches when ro is given, restores the
    /// saved search text, and opens the modal. DialogObj must already have been captured by a
    /// render, or ShowAsync has no target.
    /// </summary>
    public async void openDialog(Activities_Items s, List< MiniAsset> ro  = null)
    {
        // Clears any skill entries left from the previous opening.
        SkillDefs.Clear();
        currentDay = null;
        await httpService.setToken();
        //@IN:GetActivityItemByIdOnlyActivity
        curS = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemByIdOnlyActivity?id=" + s.ActivityItemID,
            new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        

        // When ro is null, no search runs and initialassetslist and GridData keep whatever the
        // previous opening left.
        if(ro != null)
        {
            initialassetslist = ro;
            isNew = false;
            await setDataForPage(ro);
        }

        toolBarForSpare = new List<string> { "Search"};

        // The search text saved by searchEntity is restored after the search above has run. That
        // search used the searchText already in memory; the restored value fills the box and is
        // used from the next search on.
        string searchText2 = await localStorage.GetItemAsync<string>("searchJobsSelAssetsText");
        searchText = searchText2;
        // A stored value may come back as the literal text "null". It is treated like a missing
        // value and, as below, becomes an empty string.
        if (searchText == "null")
        {
            searchText = null;
        }

        if (searchText == null)
        {
            searchText = "";
        }
        // searchName is what the text box displays, so this makes the restored text visible.
        searchName = searchText;
        await DialogObj.ShowAsync();
    }

    List<CancellationTokenSource> tokenSource2list = new List<CancellationTokenSource>();
    
    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

    #region SearchFilterEntities
    /// <summary>
    /// The text sent with every search. The box's ValueChange sets it through searchChanged, and
    /// searchEntity saves it to local storage. It is kept apart from searchName, which only mirrors
    /// the box.
    /// </summary>
    string? searchText = "";

    /// <summary>
    /// Assets already attached to the job item. openDialog sets it from its ro argument, and
    /// setDocs removes these from every result.
    /// </summary>
    private List<MiniAsset> initialassetslist = new List<MiniAsset>();

    /// <summary>
    /// Stores the new text only; no search runs until the search button calls searchEntity.
    /// </summary>
    void searchChanged(ChangedEventArgs args)
    {
        var s = args.Value;
        searchText = args.Value;
    }

    #endregion


    public async void dClosed(bool args)
    {

    }

    /// <summary>
    /// Turns a null search text into an empty string, so an empty string rather than null is saved
    /// and sent. It then shows the grid spinner, saves the text under the same key openDialog
    /// reads, and reruns the search; setDocs hides the spinner again.
    /// </summary>
    public async void searchEntity()
    {
        if (searchText == null)
        {
            searchText = "";
        }
        await tasksDataGrid.ShowSpinnerAsync();
        await localStorage.SetItemAsync("searchJobsSelAssetsText", searchText);
        await getTasks();
    }

    /// <summary>
    /// Only the Enter key sets avoidSaveOnEnter; other keys leave it as it is.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public MiniAsset selContact { get; set; }

    protected override async Task OnInitializedAsync()
    {

    }

    /// <summary>
    /// Takes the rows currently checked in the grid and passes them to the parent in one call.
    /// Because setDocs filters results, these never include assets already in initialassetslist.
    /// The dialog is hidden without awaiting.
    /// </summary>
    public async void AddAssets(MouseEventArgs args)
    {
        var selectedRecords = await tasksDataGrid.GetSelectedRecordsAsync();
        dialogClosed.Invoke(selectedRecords);
        DialogObj.HideAsync();
    }

    public bool canshowcreate { get; set; } = false;
    /// <summary>
    /// Setting canshowcreate makes the next render include AssetsCreate, which captures
    /// CreateDialog. The one-second delay gives that render time to finish before openDialog is
    /// called on the child; if it has not finished, CreateDialog is still null. canshowcreate is
    /// not reset here, so the child stays in the tree afterwards.
    /// </summary>
    public async void CreateAssets(MouseEventArgs args)
    {
        canshowcreate = true;
        await this.InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        
        CreateDialog.openDialog();
    }

    private async Task loadActionList()
    {
        StateHasChanged();
    }

    private async void custvalchange(Guid? args)
    {
    }

    private async void contvalchange(long? args)
    {
   }

    private async void cvalsel()
    {
    }

    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
 
    }











    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Navigates in place only when openInNewTab is false.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (!openInNewTab)
        {
            NavigationManager.NavigateTo(url);
        }
    }

    /// <summary>
    /// Set to true by keypressH when Enter is pressed.
    /// </summary>
    bool avoidSaveOnEnter = false;


    public async void tabSelected()
    {
    }

    public async void tabSelectedReload()
    {
  
    }

    public bool canshowadditional = false;

    /// <summary>
    /// Reruns the search. The filtering in setDocs works from initialassetslist, which openDialog
    /// sets to this same list just before calling.
    /// </summary>
    public async Task<bool> setDataForPage(List<MiniAsset> miniAssets)
    {

        await getTasks();

        return true;
    }
  

    /// <summary>
    /// Copies the cascaded editing flag into the private field each time parameters arrive.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

    }

    public async Task<bool> setDropdownSources()
    {

        return true;
    }

    /// <summary>
    /// Toggles isVisEx whatever the event carries. It forwards the new checked state with PanelGUID
    /// only when Checked has a value, then re-renders.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked != null)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        StateHasChanged();
    }

    /// <summary>
    /// The one-time setup waits for the first render, so the component references captured during
    /// BuildRenderTree already exist by the time it runs.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            // The initial expander state comes from the parameter only at this point.
            isVisEx = isVisExp;

            CanRenderDetails = true;

                    Console.WriteLine("initcontdetails");

                    if (ExpanderChangedd)
                    {
                        ExpanderChangedd = false;
                    }

                    await loadActionList();
                    // The profile is loaded only after the first render. Until this request
                    // finishes profileData is null, but AssetsCreate is not rendered until Create
                    // New is pressed.
                    await httpService.setToken();
                    //@IN:/getProfileData
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData",
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
        }
    }

    public bool isLookingUp = false;
    private int?[] selectVals;

    public bool CanRenderDetails = false;

    private bool selDD = false;

    public async void setFocused(Boolean args)
    {
    
    }

    /// <summary>
    /// Releases the JS object reference if one was created; the null check keeps it from failing
    /// before the first render.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Builds the component tree by hand, with fixed sequence numbers, in this order: error toast,
    /// the optional create dialog, alert dialog, spinner target, spinner, the asset picker dialog,
    /// and a style block. The numbers must stay fixed for each position so Blazor can match
    /// elements between renders; they are not counters.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        builder.AddAttribute(7, "Content", ToastContentE);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
        {
            toast.OpenComponent<ToastAnimationSettings>(9);
            toast.AddAttribute(10, "ChildContent", (RenderFragment)(anim =>
            {
                anim.OpenComponent<ToastShowAnimationSettings>(11);
                anim.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                anim.CloseComponent();
                anim.OpenComponent<ToastHideAnimationSettings>(13);
                anim.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                anim.CloseComponent();
            }));
            toast.CloseComponent();
            toast.OpenComponent<ToastPosition>(15);
            toast.AddAttribute(16, "X", "Right");
            toast.CloseComponent();
        }));
        // The toast reference is captured here so code can reach the rendered toast.
        builder.AddComponentReferenceCapture(17, r => ToastObjE = (SfToast)r);
        builder.CloseComponent();

        // AssetsCreate is rendered only after Create New has been pressed, which keeps it out of
        // the tree until it is needed.
        if (canshowcreate)
        {
            // Re-publishes the two cascaded lists under their original names so the nested
            // AssetsCreate receives them as cascading parameters.
            builder.OpenComponent<CascadingValue<List<RenameField>>>(18);
            builder.AddAttribute(19, "Value", renameFields);
            builder.AddAttribute(20, "Name", "renameFields");
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(rename =>
            {
                rename.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(22);
                rename.AddAttribute(23, "Value", regionalVocab);
                rename.AddAttribute(24, "Name", "regionalVocab");
                rename.AddAttribute(25, "ChildContent", (RenderFragment)(vocab =>
                {
                    vocab.OpenComponent<mibetix.MelbeVik.Pages.Objects.AssetPages.AssetsCreate>(26);
                    vocab.AddAttribute(27, "profileData", profileData);
                    // When the child reports a created asset, assetCreated sends it to the parent
                    // and closes this dialog.
                    vocab.AddAttribute(28, "contactCreated", new Action<bool, Assets>(assetCreated));
                    vocab.AddComponentReferenceCapture(29, r => CreateDialog = (mibetix.MelbeVik.Pages.Objects.AssetPages.AssetsCreate)r);
                    vocab.CloseComponent();
                }));
                rename.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<AlertDialog>(30);
        builder.AddAttribute(31, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(32, r => AlertDialogs = (AlertDialog)r);
        builder.CloseComponent();

        // This element's id matches the "#containerSpin" value held in target.
        builder.AddMarkupContent(33, "<div id=\"containerSpin\"></div>\n");

        builder.OpenComponent<SfSpinner>(34);
        builder.AddAttribute(35, "Size", "80");
        builder.AddAttribute(36, "ChildContent", (RenderFragment)(spin =>
        {
            spin.OpenComponent<SpinnerTemplates>(37);
            spin.AddAttribute(38, "Template", (RenderFragment)(tmpl =>
            {
                tmpl.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(39);
                tmpl.CloseComponent();
            }));
            spin.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(40, r => SpinnerObj = (SfSpinner)r);
        builder.CloseComponent();

        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "id", "targetAssetSelectionPage");
        // The picker starts with Visible false and is opened only by openDialog's ShowAsync. It is
        // modal and cannot be dragged.
        builder.OpenComponent<SfDialog>(43);
        builder.AddAttribute(44, "ZIndex", 998d);
        builder.AddAttribute(45, "Width", "700px");
        builder.AddAttribute(46, "Height", "100%");
        builder.AddAttribute(47, "Visible", false);
        builder.AddAttribute(48, "IsModal", true);
        builder.AddAttribute(49, "AllowDragging", false);
        builder.AddAttribute(50, "ShowCloseIcon", true);
        builder.AddAttribute(51, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<DialogTemplates>(52);
            dialog.AddAttribute(53, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(54, "<div style=\"text-align: left;font-weight:350;\">Equipment Search Details</div>");
            }));
            dialog.AddAttribute(55, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(56, "div");
                content.AddAttribute(57, "class", "container-fluid");

                content.OpenElement(58, "div");
                content.AddAttribute(59, "class", "row mt-3 ml-1");
                content.AddAttribute(60, "style", "width: 90%");
                // The loader stands in until the first search assigns GridData; the grid and its
                // reference exist only from then on.
                if (GridData == null)
                {
                    content.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(61);
                    content.CloseComponent();
                }
                else
                {
                    content.OpenComponent<SfGrid<MiniAsset>>(62);
                    content.AddAttribute(63, "ID", "GenericVisitTasksDG");
                    content.AddAttribute(64, "AllowTextWrap", false);
                    content.AddAttribute(65, "GridLines", GridLine.Both);
                    content.AddAttribute(66, "DataSource", GridData);
                    content.AddAttribute(67, "Height", "400px");
                    content.AddAttribute(68, "AllowPaging", true);
                    content.AddAttribute(69, "AllowFiltering", false);
                    content.AddAttribute(70, "AllowSelection", true);
                    content.AddAttribute(71, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridEditSettings>(72);
                        grid.AddAttribute(73, "AllowAdding", false);
                        grid.AddAttribute(74, "AllowEditing", true);
                        grid.AddAttribute(75, "AllowDeleting", false);
                        grid.AddAttribute(76, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
                        grid.CloseComponent();

                        grid.OpenComponent<GridEvents<MiniAsset>>(77);
                        // Both grid events go to handlers on this component.
                        grid.AddAttribute(78, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<MiniAsset>>(this, OnActionBegin));
                        grid.AddAttribute(79, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, gridFailure));
                        grid.CloseComponent();

                        grid.OpenComponent<SfToolbar>(80);
                        grid.AddAttribute(81, "ChildContent", (RenderFragment)(toolbar =>
                        {
                            toolbar.OpenComponent<ToolbarItems>(82);
                            toolbar.AddAttribute(83, "ChildContent", (RenderFragment)(items =>
                            {
                                items.OpenComponent<ToolbarItem>(84);
                                items.AddAttribute(85, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                items.AddAttribute(86, "Template", (RenderFragment)(filterTmpl =>
                                {
                                    // The dropdown is bound two ways to custsiteAssSel through
                                    // Value, ValueChanged and ValueExpression, and its ValueChange
                                    // event also reruns the search.
                                    filterTmpl.OpenComponent<SfDropDownList<int, custsiteAss>>(87);
                                    filterTmpl.AddAttribute(88, "EnableVirtualization", false);
                                    filterTmpl.AddAttribute(89, "ShowClearButton", true);
                                    filterTmpl.AddAttribute(90, "Placeholder", "Statuses");
                                    filterTmpl.AddAttribute(91, "DataSource", _custsiteAssets);
                                    filterTmpl.AddAttribute(92, "Value", custsiteAssSel);
                                    filterTmpl.AddAttribute(93, "ValueChanged", EventCallback.Factory.Create<int>(this, value => custsiteAssSel = value));
                                    filterTmpl.AddAttribute(94, "ValueExpression", (Expression<Func<int>>)(() => custsiteAssSel));
                                    filterTmpl.AddAttribute(95, "ChildContent", (RenderFragment)(ddl =>
                                    {
                                        ddl.OpenComponent<DropDownListEvents<int, custsiteAss>>(96);
                                        ddl.AddAttribute(97, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, custsiteAss>>(this, onRowassCustSiteChange));
                                        ddl.CloseComponent();
                                        ddl.OpenComponent<DropDownListFieldSettings>(98);
                                        ddl.AddAttribute(99, "Value", "Id");
                                        ddl.AddAttribute(100, "Text", "Name");
                                        ddl.CloseComponent();
                                    }));
                                    filterTmpl.AddComponentReferenceCapture(101, r => custsiteAssFilterDD = (SfDropDownList<int, custsiteAss>)r);
                                    filterTmpl.CloseComponent();
                                }));
                                items.CloseComponent();

                                items.OpenComponent<ToolbarItem>(102);
                                items.AddAttribute(103, "Width", "120");
                                items.AddAttribute(104, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                items.AddAttribute(105, "Template", (RenderFragment)(searchTmpl =>
                                {
                                    searchTmpl.OpenElement(106, "div");
                                    searchTmpl.AddAttribute(107, "class", "ml-4");
                                    searchTmpl.AddAttribute(108, "title", "Search using entered text");
                                    // The box's Value is bound to searchName, while its
                                    // ValueChange copies the text into searchText for the next
                                    // search.
                                    searchTmpl.OpenComponent<SfTextBox>(109);
                                    searchTmpl.AddAttribute(110, "Placeholder", "Search");
                                    searchTmpl.AddAttribute(111, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                    searchTmpl.AddAttribute(112, "CssClass", "SearchOperationsDDDC");
                                    searchTmpl.AddAttribute(113, "ShowClearButton", true);
                                    searchTmpl.AddAttribute(114, "Value", searchName);
                                    searchTmpl.AddAttribute(115, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
                                    searchTmpl.AddAttribute(116, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                    searchTmpl.CloseComponent();
                                    // The search button is the only control here that starts a
                                    // text search, through searchEntity.
                                    searchTmpl.OpenComponent<SfButton>(117);
                                    searchTmpl.AddAttribute(118, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                    searchTmpl.AddAttribute(119, "CssClass", "mb-1 mt-1 e-flat");
                                    searchTmpl.AddAttribute(120, "IsPrimary", true);
                                    searchTmpl.AddAttribute(121, "ChildContent", (RenderFragment)(btn =>
                                    {
                                        btn.AddMarkupContent(122, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                    }));
                                    searchTmpl.CloseComponent();
                                    searchTmpl.CloseElement();
                                }));
                                items.CloseComponent();
                            }));
                            toolbar.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<GridPageSettings>(123);
                        // With MaxResults 1000 sent in each search, a full result fills up to 100
                        // pages of 10 rows.
                        grid.AddAttribute(124, "PageSize", 10);
                        grid.CloseComponent();

                        grid.OpenComponent<GridFilterSettings>(125);
                        grid.AddAttribute(126, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        grid.CloseComponent();

                        // Rows are picked with the checkbox column and several can be held at
                        // once; AddAssets reads this selection.
                        grid.OpenComponent<GridSelectionSettings>(127);
                        grid.AddAttribute(128, "CheckboxOnly", true);
                        grid.AddAttribute(129, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                        grid.AddAttribute(130, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(131);
                        grid.AddAttribute(132, "ChildContent", (RenderFragment)(cols =>
                        {
                            // A narrow checkbox column that carries the selection and binds to no
                            // field.
                            cols.OpenComponent<GridColumn>(133);
                            cols.AddAttribute(134, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            cols.AddAttribute(135, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            cols.AddAttribute(136, "AutoFit", false);
                            cols.AddAttribute(137, "AllowResizing", false);
                            cols.AddAttribute(138, "MinWidth", "50");
                            cols.AddAttribute(139, "Width", "50");
                            cols.CloseComponent();

                            cols.OpenComponent<GridColumn>(140);
                            // AssetID is the primary key, so each row from one search is told
                            // apart by its own asset even though they share the same job item id.
                            cols.AddAttribute(141, "Field", "AssetID");
                            cols.AddAttribute(142, "HeaderText", "ReminderItemID");
                            cols.AddAttribute(143, "IsPrimaryKey", true);
                            cols.AddAttribute(144, "Visible", false);
                            cols.AddAttribute(145, "AllowEditing", false);
                            cols.AddAttribute(146, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            cols.AddAttribute(147, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            cols.CloseComponent();

                            // The visible columns are read-only even though the edit settings
                            // allow editing, since each sets AllowEditing false.
                            cols.OpenComponent<GridColumn>(148);
                            cols.AddAttribute(149, "Field", "Name");
                            cols.AddAttribute(150, "HeaderText", "Name");
                            cols.AddAttribute(151, "AllowEditing", false);
                            cols.AddAttribute(152, "Width", "300");
                            cols.AddAttribute(153, "Visible", true);
                            cols.CloseComponent();

                            cols.OpenComponent<GridColumn>(154);
                            cols.AddAttribute(155, "Field", "SerialNumber");
                            cols.AddAttribute(156, "HeaderText", "Serial Number");
                            cols.AddAttribute(157, "Width", "140");
                            cols.AddAttribute(158, "AllowEditing", false);
                            cols.AddAttribute(159, "Visible", true);
                            cols.CloseComponent();

                            cols.OpenComponent<GridColumn>(160);
                            cols.AddAttribute(161, "Field", "Type");
                            cols.AddAttribute(162, "HeaderText", "Type");
                            cols.AddAttribute(163, "AllowEditing", false);
                            cols.AddAttribute(164, "Visible", true);
                            cols.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(165, r => tasksDataGrid = (SfGrid<MiniAsset>)r);
                    content.CloseComponent();
                }
                content.CloseElement();

                content.OpenElement(166, "div");
                content.AddAttribute(167, "class", "row mt-3 ml-1");
                content.OpenElement(168, "div");
                content.AddAttribute(169, "class", "ml-2");
                content.OpenComponent<SfButton>(170);
                // Opens the asset-creation form, described at CreateAssets.
                content.AddAttribute(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateAssets));
                content.AddAttribute(172, "CssClass", "e-success");
                content.AddAttribute(173, "ChildContent", (RenderFragment)(btn =>
                {
                    btn.AddContent(174, "Create New");
                }));
                content.CloseComponent();
                content.CloseElement();
                content.OpenElement(175, "div");
                content.AddAttribute(176, "class", "ml-2");
                content.OpenComponent<SfButton>(177);
                // Returns the checked rows to the parent through AddAssets.
                content.AddAttribute(178, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAssets));
                content.AddAttribute(179, "CssClass", "e-success");
                content.AddAttribute(180, "ChildContent", (RenderFragment)(btn =>
                {
                    btn.AddContent(181, "Add");
                }));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();
            }));
            dialog.CloseComponent();
            // Keeps the picker centred on both axes.
            dialog.OpenComponent<DialogPositionData>(182);
            dialog.AddAttribute(183, "X", "center");
            dialog.AddAttribute(184, "Y", "center");
            dialog.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(185, r => DialogObj = (SfDialog)r);
        builder.CloseComponent();
        builder.CloseElement();

        // This style block is raw markup and is not scoped to the component, so its rules apply to
        // the whole document while the component is rendered.
        builder.AddMarkupContent(186, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n    /* Solid border */\n    hr.solid {\n        border-top: 3px solid #bbb;\n    }\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassJobAssAddD {\n        max-width: 700px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-limits e-limit-first {\n        background-color: green;\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-limits e-limit-second {\n        background-color: yellow;\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container .e-slider .e-range {\n        height: 5px;\n    }\n\n    .e-control-wrapper.e-slider-container.e-horizontal .e-slider-track {\n        height: 5px;\n    }\n</style>");
    }

    /// <summary>
    /// Clears the grid data and the local lists, then releases the JS object reference; GridData is
    /// checked for null because it stays null when no search has run.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData!= null) {
            GridData.Clear();
        }
        _custsiteAssets.Clear();
        HierarchyDefs.Clear();
        UsersL.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Performs the same steps as DisposeAsync, so either disposal path leaves the component in the
    /// same state.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        _custsiteAssets.Clear();
        HierarchyDefs.Clear();
        UsersL.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
