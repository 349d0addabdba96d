/*
 * Builds, in code, a modal Syncfusion dialog that shows one job across seventeen tabs, each
 * hosting a child page bound to the job's ID or to a GenericPass that wraps it. A parent calls
 * openDialog to set the entity, optionally read the isConfig flag from local storage, and show the
 * dialog. The tab control's Created event then runs runCheckVisOnAll, which turns layout records,
 * permissions, shared feature statuses and session subscription values into a pair of visibility
 * flags per tab. Turning on the configure switch enters editing mode, reloads the layouts and
 * reruns that pass; in editing mode every tab except Parts is shown. Pages report layout changes
 * through expanderCh, and closing the dialog notifies the parent and clears cached page data.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.UIComponents;

namespace mibetix.MelbeVik.Pages.Work.JobsPages;

[Microsoft.AspNetCore.Components.Route("/Work/JobsPages/JobsDetails")]
public class JobsDetails : ComponentBase, IAsyncDisposable, IDisposable
    {

    /// <summary>
    /// Used only for its BaseUri, which OnBeforeInternalNavigation compares against the navigation
    /// target.
    /// </summary>
    [Microsoft.AspNetCore.Components.Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }
 
    /// <summary>
    /// Created in OnAfterRenderAsync and released by Dispose, DisposeAsync and DisposeOld; nothing
    /// in this class passes it to JavaScript.
    /// </summary>
    private DotNetObjectReference<JobsDetails> ObjectReference;

    public bool rendertabs;

    /// <summary>
    /// Layout records for the current company, looked up by LayoutID in expanderCh and in the
    /// visibility methods; checkChanged replaces it with a fresh list from the server. A null list
    /// makes those lookups throw ArgumentNullException from FirstOrDefault.
    /// </summary>
    [CascadingParameter(Name = "currentCompanyLayoutInfo")]
    private List<ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

    /// <summary>
    /// setToken is awaited before every request made through _httpClient in this class, so each
    /// request carries a current token; keep that pairing when adding calls.
    /// </summary>
    [Microsoft.AspNetCore.Components.Inject] private ModelsEx.HttpService httpService { get; set; }

    [Microsoft.AspNetCore.Components.Inject] private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Invoked by callClone and callDelete with true and the job item from the Details page; if the
    /// parent leaves one unset, the matching forward throws NullReferenceException.
    /// </summary>
    [Parameter] public Action<bool, ModelsCore.Activities_Items> callClones { get; set; }
    [Parameter] public Action<bool,ModelsCore.Activities_Items> callDeletes { get; set; }

    /// <summary>
    /// Receives pageDataEntity when the dialog closes, from diaClosed, closedD and OnOKClick.
    /// </summary>
    [Parameter] public Action<long> dialogClosed { get; set; }


    /// <summary>
    /// Invoked with true from Dispose and DisposeAsync, only when a handler is set.
    /// </summary>
    [Parameter] public Action<bool> dialogDisposed { get; set; }

    /// <summary>
    /// Passed straight to the dialog's ZIndex on each render.
    /// </summary>
    [Parameter] public double zindex { get; set; } = 998;

    /// <summary>
    /// CSS class for the dialog; the default matches the DDialogClassJob rule in DialogStyles, and
    /// DDialogClassJobSub is the other dialog class that block defines.
    /// </summary>
    [Parameter] public string margin { get; set; } = "DDialogClassJob";

    /// <summary>
    /// Used for the open animation only when issub is true; otherwise SlideTop is used.
    /// </summary>
    private DialogEffect animationEffect = DialogEffect.Zoom;

    public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
    public SfButton CancelBtn = new SfButton() { Content = "No" };


    [Inject]
    public ModelsEx.PermissionsMethodsClient permMethods { get; set; }



    private Microsoft.AspNetCore.Components.Forms.EditForm mainForm;

     
    /// <summary>
    /// Feature switches held as static fields, so one set of values is shared by every instance of
    /// this component in the process, and the last instance to render overwrites them.
    /// OnAfterRenderAsync fills nine of them on first render. runCheckVisOnAll reads assstatus,
    /// tsstatus and formsstatus as the permission for the Equipment, Timesheets and Forms tabs.
    /// Until their requests finish, each is false.
    /// </summary>
    private static bool invstatus = false;
    private static bool eststatus = false;
    private static bool projstatus = false;
    private static bool assstatus = false;
    private static bool aistatus = false;
    private static bool formsstatus = false;
    private static bool psstatus = false;
    private static bool tsstatus = false;
    private static bool repstatus = false;
    private static bool cpstatus = false;
    private static bool omstatus = false;
    private static bool sostatus = false;
    private static bool contstatus = false;
    
    /// <summary>
    /// Handed to the Details page as startSpinner; the body is empty, so calls have no effect.
    /// </summary>
    public void triggerSpinner(bool arg)
    {
    }
    //--------NEW---------
    [Parameter]
    public Action<bool> fieldUpdatedCascToList { get; set; }
    /// <summary>
    /// Given to every tab page as fieldUpdatedCasc. It ignores arg and always forwards true to
    /// fieldUpdatedCascToList, which must be set or the call throws NullReferenceException.
    /// </summary>
    public void CascFieldUpdate(bool arg)
    {
        fieldUpdatedCascToList(true);
    }
    /// <summary>
    /// Captured from the overlay spinner in BuildDialogContent; Created hides it once the tabs are
    /// set up, and the null check there covers the case where the capture has not happened yet.
    /// </summary>
    SfSpinner SpinnerObj;

    /// <summary>
    /// Captured from the zero-size InputText in BuildDialogContent, so that Created can move
    /// keyboard focus into the dialog.
    /// </summary>
    private InputText inputTextForFocus;

    /// <summary>
    /// Two-way bound value of that hidden input; nothing else in this class reads it.
    /// </summary>
    public string hidval { get; set; } = "";

    //---DIALOG---
     
    private SfDialog DialogObj;

    /// <summary>
    /// Reference to the Configure Screen switch, captured only when isConfig caused it to render.
    /// </summary>
    private SfSwitch<bool> isEditingSw;

    //--------- GENERIC PAGE INFO -----------
    
    public string pageDataName;

   
    /// <summary>
    /// True selects the Zoom open animation from animationEffect; false selects SlideTop.
    /// </summary>
    [Parameter] public bool issub { get; set; } = false;

    public bool isLoaded { get; set; }

    public ModelsCore.Activities_Items PageData { get; set; }

    //--------TABS------
    public bool CanRenderDetails { get; set; } = true;


    SfTab mainTab;

    /// <summary>
    /// Each tab has a pair of flags. The plain Vis flag decides whether its TabItem is shown, and
    /// BuildTabItems ORs it with _isEditing. The VisO flag is passed to the tab's page as isVisExp.
    /// All of them start true, so every tab is visible until runCheckVisOnAll first replaces them.
    /// </summary>
    private TabItem DetailsTabRef;
    public bool DetailsTabRefVis { get; set; } = true;
    public bool DetailsTabRefVisO { get; set; } = true;
    private TabItem AddressTabRef;
    public bool AddressTabRefVis { get; set; } = true;
    public bool AddressTabRefVisO { get; set; } = true;
    private TabItem HierarchyTabRef;
    public bool HierarchyTabRefVis { get; set; } = true;
    public bool HierarchyTabRefVisO { get; set; } = true;

	private TabItem LinkedItemsTabRef;
	public bool LinkedItemsTabRefVis { get; set; } = true;
	public bool LinkedItemsTabRefVisO { get; set; } = true;

    private TabItem PricingTabRef;
    public bool PricingTabRefVis { get; set; } = true;
	public bool PricingTabRefVisO { get; set; } = true;
	private TabItem SalesPricingTabRef;
	public bool SalesPricingTabRefVis { get; set; } = true;
	public bool SalesPricingTabRefVisO { get; set; } = true;

	private TabItem InventoryWarehouseTabRef;
	public bool InventoryWarehouseTabRefVis { get; set; } = true;
	public bool InventoryWarehouseTabRefVisO { get; set; } = true;

	//----- NEW FOR JOB---------------
	private TabItem GenericCallsPageTabRef;
	public bool GenericCallsPageTabRefVis { get; set; } = true;
	public bool GenericCallsPageTabRefVisO { get; set; } = true;

	/// <summary>
	/// The Visits pair is not assigned by runCheckVisOnAll, so both flags keep their default of
	/// true.
	/// </summary>
	private TabItem JobVisitsPageTabRef;
	public bool JobVisitsPageTabRefVis { get; set; } = true;
	public bool JobVisitsPageTabRefVisO { get; set; } = true;

	private TabItem JobPartsPageTabRef;
	public bool JobPartsPageTabRefVis { get; set; } = true;
	public bool JobPartsPageTabRefVisO { get; set; } = true;

	private TabItem JobTasksPageTabRef;
	public bool JobTasksPageTabRefVis { get; set; } = true;
	public bool JobTasksPageTabRefVisO { get; set; } = true;

	private TabItem JobAssetsPageTabRef;
	public bool JobAssetsPageTabRefVis { get; set; } = true;
	public bool JobAssetsPageTabRefVisO { get; set; } = true;

	private TabItem JobTimesheetsPageTabRef;
	public bool JobTimesheetsPageTabRefVis { get; set; } = true;
	public bool JobTimesheetsPageTabRefVisO { get; set; } = true;

	private TabItem JobFormsPageTabRef;
	public bool JobFormsPageTabRefVis { get; set; } = true;
	public bool JobFormsPageTabRefVisO { get; set; } = true;


	private TabItem SpareFieldsTabRef;
	public bool SpareFieldsTabRefVis { get; set; } = true;
	public bool SpareFieldsTabRefVisO { get; set; } = true;
	private TabItem DocumentsTabRef;
	public bool DocumentsTabRefVis { get; set; } = true;
	public bool DocumentsTabRefVisO { get; set; } = true;
	private TabItem ImagesTabRef;
	public bool ImagesTabRefVis { get; set; } = true;
	public bool ImagesTabRefVisO { get; set; } = true;
	private TabItem RemidersTabRef;
	public bool RemidersTabRefVis { get; set; } = true;
	public bool RemidersTabRefVisO { get; set; } = true;

	private TabItem NotesTabRef;
	public bool NotesTabRefVis { get; set; } = true;
	public bool NotesTabRefVisO { get; set; } = true;
	private TabItem HistoryTabRef;
	public bool HistoryTabRefVis { get; set; } = true;
	public bool HistoryTabRefVisO { get; set; } = true;

	public bool Checked { get; set; } = true;

	/// <summary>
	/// Captured from the SfTab rendered in BuildDialogContent.
	/// </summary>
	public SfTab InventoryTab;

	/// <summary>
	/// Passed to each page as ExpanderChangedd; set true by openDialog and by every tab selection
	/// attempt, and never reset in this class.
	/// </summary>
	public bool IsExpander { get; set; }


	/// <summary>
	/// A swiped selection is cancelled so swipes do not change tabs, but IsExpander is set either
	/// way.
	/// </summary>
	public async void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
	{
		if (args.IsSwiped)
		{
			args.Cancel = true;
		}
		IsExpander = true;
	}
	/// <summary>
	/// Cancels swiped selections, then asks the Details page to reload whichever tab was picked.
	/// jobDetailsPage must already be captured, or this throws NullReferenceException.
	/// </summary>
	public void Selected(Syncfusion.Blazor.Navigations.SelectEventArgs args)
	{
		if (args.IsSwiped)
		{
			args.Cancel = true;
		}

		jobDetailsPage.tabSelectedReload();
	}
	/// <summary>
	/// Wired to the tab control's Added and Adding events; both handlers are empty.
	/// </summary>
	public void Added(Syncfusion.Blazor.Navigations.AddEventArgs args)
	{

	}
	public void Adding(Syncfusion.Blazor.Navigations.AddEventArgs args)
	{
	}


	/// <summary>
	/// Filled by component reference captures in BuildTabItems. When tabs load on demand, a
	/// reference stays null until its tab has rendered, which is why diaClosed checks before using
	/// them.
	/// </summary>
	JobsDetailsPage jobDetailsPage;
	JobsAddressPage jobAddressPage;
	JobsPartsPage jobsPartsPage;

	JobsVisitsPage<long> jobsVisitsPage;

	JobsTasksPage<long> jobsTasksPage;
	JobsAssetsPage jobsAssetsPage;
	JobsTimesheetsPage jobsTimeSheetsPage;
	JobsFormsPage jobsFormsPage;


    GenericCallsPage<ModelsCore.GenericPass> genericCallsPage;

    GenericHierarchyPage<ModelsCore.GenericPass> hierarchyDetailsPage;

	JobsLinkedItemsPage jobsLinkedItemsPage;

	JobsSpareFieldsPage jobsSpareFieldsPage;




	/// <summary>
	/// ID of the job being shown. openDialog sets it; it is passed as selContact to the
	/// job-specific pages and reported back through dialogClosed.
	/// </summary>
	public long pageDataEntity { get; set; }
    /// <summary>
    /// The shared generic pages receive genericPageData, the job ID wrapped together with the
    /// Activities_Items type, rather than the raw ID; genericPageData is null until openDialog
    /// runs.
    /// </summary>
    GenericDocumentsPage<ModelsCore.GenericPass> contactsDocumentsPage;
    GenericImagesPage<ModelsCore.GenericPass> contactsImagesPage;
    GenericRemindersPage<ModelsCore.GenericPass> contactsRemindersPage;
    GenericNotesPage<ModelsCore.GenericPass> contactsNotesPage;
    GenericHistoryPage<ModelsCore.GenericPass> contactsHistoryPage;


    //-------------------new-------------
    public ModelsCore.GenericPass genericPageData;


    /// <summary>
    /// Entry point a parent uses to show a job. It stores the header name and the ID, builds
    /// genericPageData and sets IsExpander. isConfig is refreshed from local storage only when the
    /// key exists; otherwise the previous value stays. DialogObj comes from a render-time capture,
    /// so the component must have rendered before this is called. Example: openDialog(42, "Boiler
    /// service") gives the header "Jobs - Boiler service" and a genericPageData with ID 42.
    /// </summary>
    public async Task openDialog(long cc, string nameC)
    {
        CanRenderDetails = true;

        this.pageDataName = nameC;

        pageDataEntity = cc;
        genericPageData = new ModelsCore.GenericPass { ID = cc, Type = typeof(ModelsCore.Activities_Items) };


        IsExpander = true;


        // StateHasChanged rerenders before the dialog opens, so the Configure Screen switch
        // appears or disappears to match the stored flag.
        if (await localStorage.ContainKeyAsync("isConfig"))
        {
            var val = await localStorage.GetItemAsync<bool>("isConfig");
            isConfig = val;
            StateHasChanged();
        }

        await DialogObj.ShowAsync();
    }

    [Microsoft.AspNetCore.Components.Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// When true, BuildDialogContent renders the Configure Screen switch above the tabs.
    /// </summary>
    public bool isConfig { get; set; } = false;

    /// <summary>
    /// Cascaded to every tab page under the name configItems. UpdateExpanderVisibilityNew returns
    /// its own local of the same name and does not set this property.
    /// </summary>
    public ModelsEx.controlsConfigTemp ccT { get; set; }

    /// <summary>
    /// Builds new options on each call. Property names match case-sensitively, Preserve reference
    /// handling reads and writes $id/$ref metadata, and nesting beyond 128 levels fails. Every
    /// request in this class uses these options.
    /// </summary>
    private static JsonSerializerOptions JsonOptions()
    {
        return new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
    }

    /// <summary>
    /// Handler for the Configure Screen switch. The new state is stored first, so the rerun of
    /// runCheckVisOnAll and the cascaded _isEditing both see it. The layout list is then fetched
    /// again from /GetLayouts and replaces currentCompanyLayoutInfo before visibility is
    /// recomputed. Because this is an async void handler, a failed request is not reported back to
    /// the switch.
    /// </summary>
    public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        _isEditing = args.Checked;

        await httpService.setToken();
        currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=9", JsonOptions());

        await runCheckVisOnAll();
        StateHasChanged();
    }

    /// <summary>
    /// Editing mode. While true, BuildTabItems shows every tab except Parts whatever its flag says,
    /// and the value is cascaded to pages as _isEditing.
    /// </summary>
    private bool _isEditing { get; set; }

    public async void refreshTab(bool args)
    {

    }

    /// <summary>
    /// Callback given to pages as expanderChanged. It pairs the new visibility with the matching
    /// layout record (null when none matches) and PUTs both to /SetLayout. The bool in the reply is
    /// read but updates no local state, so tab flags change only on the next runCheckVisOnAll.
    /// </summary>
    public async void expanderCh(bool isVisible, string LayoutID)
	{
		ModelsAuthCore.Companies_LayoutInfo cl = currentCompanyLayoutInfo.FirstOrDefault(x => x.LayoutID == LayoutID);

		ModelsEx.setLayoutData ld = new ModelsEx.setLayoutData
		{
			layoutID = LayoutID,
			isVisible = isVisible,
			CLI = cl
		};

		await httpService.setToken();
		var options = JsonOptions();
		var ldR = await _httpClient.PutAsJsonAsync("/SetLayout", ld, options);
		var ResultAsString = await ldR.Content.ReadFromJsonAsync<bool>(options);

	}

	/// <summary>
	/// Combines a permission with a stored layout visibility, and null counts as allowed for both.
	/// A false permission always hides. In editing mode the layout setting is ignored; otherwise a
	/// false layout setting also hides. Examples: (null, false) gives false; (null, false, true)
	/// gives true; (false, true, true) gives false. Nothing is awaited, so it completes
	/// synchronously.
	/// </summary>
	public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = default(bool?))
	{
		if (isEditing == true)
		{
			if (viewPermission == false)
			{
				return false;
			}
			return true;
		}


		if (viewPermission == false)
		{
			return false;
		}
		if (layoutInfoVisibility == false)
		{
			return false;
		}

		return true;

	}
	/// <summary>
	/// Reads three subscription values, from AppContext3.Current under Blazor or from the session
	/// otherwise, each stored as UTF-8 text. The two booleans go through Convert.ToBoolean, which
	/// accepts only true/false text, and the rate type goes through Convert.ToInt32; any other text
	/// throws FormatException. The result is a fresh controlsConfigTemp local to this call.
	/// </summary>
	public async Task<ModelsEx.controlsConfigTemp> UpdateExpanderVisibilityNew(ModelsEx.updateExpVisNew lds)
	{
		//NEW FOR MIXED
		byte[] resultM = new byte[500];
		if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out resultM); } else { AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out resultM); };

		bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(Encoding.UTF8.GetString(resultM));
		byte[] resultF = new byte[500];
		if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("IsFreemium", out resultF); } else { AppContext2.Current.Session.TryGetValue("IsFreemium", out resultF); };

		bool IsFreemium = Convert.ToBoolean(Encoding.UTF8.GetString(resultF));

		byte[] resultRT = new byte[500];
		if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("TypeOfRates", out resultRT); } else { AppContext2.Current.Session.TryGetValue("TypeOfRates", out resultRT); };
		int typeOFRates = Convert.ToInt32(Encoding.UTF8.GetString(resultRT));
		var ccT = new ModelsEx.controlsConfigTemp();

		bool? tempViewPermission = lds.viewPermission;
		bool isVis = false;

		// The two rate expanders override the passed permission. Schedule of rates needs rate type
		// 1, charge rates needs any other type, and both need a mixed or freemium subscription.
		// Example: type 1 with freemium true and layout visible true gives permission true and
		// isVis true, while type 2 gives permission false and isVis false. None of the tab names
		// that runCheckVisOnAll passes contain these strings, so its calls take the else branch.
		if (lds.tabName.Contains("ScheduleOfRatesExpander"))
		{
			tempViewPermission = (typeOFRates == 1) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
			isVis = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
		}
		else if (lds.tabName.Contains("ChargeRatesExpander"))
		{
			tempViewPermission = (typeOFRates != 1) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
			isVis = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
		}
		else
		{
			isVis = await UnionVisibilityRules(tempViewPermission, lds.IsVisible);
		}

		// A permission of false disables both the visible checkbox and the control; null or true
		// leaves them enabled.
		ccT.IsVisibleCheckBoxEnabled = !(tempViewPermission == false);
		ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
		ccT.IsVisible = isVis;

		return ccT;


	}

	/// <summary>
	/// Finds the tab's layout record and takes its IsVisible, defaulting to true when there is no
	/// record or the value is null. It then passes that value, the permission and the tab name to
	/// UpdateExpanderVisibilityNew and returns the result's IsVisible. Both branches of the
	/// _isEditing test build the same request, and UnionVisibilityRules is reached without
	/// isEditing, so editing mode is applied only later in BuildTabItems.
	/// </summary>
	public async Task<bool> SetExpanderVisibility(string layoutID, List<ModelsAuthCore.Companies_LayoutInfo> CLI,string tabName, bool? perm=null)
	{

		if (_isEditing)
		{

			ModelsAuthCore.Companies_LayoutInfo cl = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
			bool v = true;
			if (cl != null)
			{
				if (cl.IsVisible != null)
				{
					v = (bool)cl.IsVisible;
				}
			}

			ModelsEx.updateExpVisNew lds = new ModelsEx.updateExpVisNew
			{
				layoutID = layoutID,
				IsVisible = v,
				isAlwaysVisible = true,
				viewPermission = perm,
                tabName = tabName
			};

			var configItems = await UpdateExpanderVisibilityNew(lds);
			return configItems == null ? true : configItems.IsVisible;

			 
			

		}
		else
		{
			ModelsAuthCore.Companies_LayoutInfo cl = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
			bool v = true;
			if (cl != null)
			{
				if (cl.IsVisible != null)
				{
					v = (bool)cl.IsVisible;
				}
			}

			ModelsEx.updateExpVisNew lds = new ModelsEx.updateExpVisNew
			{
				layoutID = layoutID,
				IsVisible = v,
				isAlwaysVisible = true,
				viewPermission = perm,
                tabName = tabName
            };

			var configItems = await UpdateExpanderVisibilityNew(lds);

			return configItems == null ? true : configItems.IsVisible;
		}

	}

	/// <summary>
	/// Forwards the Details page's clone request to the parent as (true, item); the incoming bool
	/// is ignored.
	/// </summary>
	public async void callClone(bool args, ModelsCore.Activities_Items orderID)
    {
        callClones(true, orderID);
    }

    /// <summary>
    /// Same forwarding for delete, through callDeletes.
    /// </summary>
    public async void callDelete(bool args, ModelsCore.Activities_Items orderID)
    {
        callDeletes(true,orderID);
    }

    /// <summary>
    /// Thin wrapper used to compute the plain Vis flags.
    /// </summary>
    private async Task<bool> checkVisiblity(string layoutID, List<ModelsAuthCore.Companies_LayoutInfo> CLI,string tabName, bool? perm = null)
    {
        return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
    }

    /// <summary>
    /// Reports the entity to the parent before hiding, so the parent is told even if hiding fails.
    /// </summary>
    public async void closedD(bool args)
    {
        dialogClosed(pageDataEntity);
        await DialogObj.HideAsync();
    }



    /// <summary>
    /// Same lookup and evaluation as SetExpanderVisibility, without the editing test;
    /// checkVisiblityO uses it for most of the VisO flags.
    /// </summary>
    public async Task<bool> SetExpanderVisibilityO(string layoutID, List<ModelsAuthCore.Companies_LayoutInfo> CLI,string tabName, bool? perm = null)
	{

		ModelsAuthCore.Companies_LayoutInfo cl = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
		bool v = true;
		if (cl != null)
		{
			if (cl.IsVisible != null)
			{
				v = (bool)cl.IsVisible;
			}
		}

		ModelsEx.updateExpVisNew lds = new ModelsEx.updateExpVisNew
		{
			layoutID = layoutID,
			IsVisible = v,
			isAlwaysVisible = true,
			viewPermission = perm,
            tabName = tabName
		};

		var configItems = await UpdateExpanderVisibilityNew(lds);
		return configItems == null ? true : configItems.IsVisible;

	}


    private async Task<bool> checkVisiblityO(string layoutID, List<ModelsAuthCore.Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
    {
        return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
    }

    /// <summary>
    /// Recomputes every tab's flag pair from the layout records and permissions. Each call takes
    /// the tab's layout ID, the current layout list, a tab name and an optional permission. The
    /// permissions used are enterprise status for Companies, the user's view rights for Calls,
    /// Documents, Notes and History, the reminder permission, and the shared feature statuses for
    /// Equipment, Timesheets and Forms. Each of the 32 calls re-reads the session values, and all
    /// Vis flags are set before any VisO flag.
    /// </summary>
    private async Task runCheckVisOnAll()
    {
        try
        {
            //--ORIGINAL
            DetailsTabRefVis = await checkVisiblity("E847851C-F26A-42B3-9DED-DB5C86CB889E", currentCompanyLayoutInfo, "DetailsExpander");
            AddressTabRefVis = await checkVisiblity("A823F7C3-026C-4BBE-ACA9-0310FAEA031B", currentCompanyLayoutInfo, "AddressExpander");
            HierarchyTabRefVis = await checkVisiblity("06AD6E08-7A47-4FA0-A14A-8150C0E7C159", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
            LinkedItemsTabRefVis = await checkVisiblity("A8DBD01D-CABA-403D-975A-9F43E3DD9D65", currentCompanyLayoutInfo, "ContractsExpander");

            GenericCallsPageTabRefVis = await checkVisiblity("C35759E8-47CF-4651-9031-9969ED7381FC", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);


            JobPartsPageTabRefVis = await checkVisiblity("85710E9D-3BD1-4B8C-8385-23022C9D0ACB", currentCompanyLayoutInfo, "JobPartsExpander");

            JobAssetsPageTabRefVis = await checkVisiblity("460DABF4-555F-4CAF-BFF8-8EACFB15F7CF", currentCompanyLayoutInfo, "JobAssetsExpander", assstatus);

            JobTimesheetsPageTabRefVis = await checkVisiblity("076CFEF2-EDAE-4CBB-8AD2-41CB713C7D79", currentCompanyLayoutInfo, "JobTimesheetsExpander", tsstatus);

            JobTasksPageTabRefVis = await checkVisiblity("BCB2B131-93F6-4E6E-9C5B-CDAEA7265F4A", currentCompanyLayoutInfo, "JobTasksExpander");

            JobFormsPageTabRefVis = await checkVisiblity("8ED7C7E5-3C83-4E57-B361-D0224DED9AF6", currentCompanyLayoutInfo, "JobFormsExpander", formsstatus);


            SpareFieldsTabRefVis = await checkVisiblity("36D21203-7D73-439A-B206-94349286CA20", currentCompanyLayoutInfo, "SpareFieldsExpander");

            DocumentsTabRefVis = await checkVisiblity("47D43B06-B1E3-43D9-94D2-D24B831726E2", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);


            ImagesTabRefVis = await checkVisiblity("E4F7DAE8-E85B-4851-92FF-A45C36B1E824", currentCompanyLayoutInfo, "ImagesExpander");

            RemidersTabRefVis = await checkVisiblity("5F0A5675-7526-400F-BD14-1F03238AA231", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());

            NotesTabRefVis = await checkVisiblity("3B23FF89-76F5-4EB4-90F8-853A81F2D037", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);


            HistoryTabRefVis = await checkVisiblity("9DDAFE4F-1696-4155-85B3-B5AA44E9BB71", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);

            //-- NEW

            DetailsTabRefVisO = await checkVisiblityO("E847851C-F26A-42B3-9DED-DB5C86CB889E", currentCompanyLayoutInfo, "DetailsExpander");
            AddressTabRefVisO = await checkVisiblityO("A823F7C3-026C-4BBE-ACA9-0310FAEA031B", currentCompanyLayoutInfo, "AddressExpander");
            HierarchyTabRefVisO = await checkVisiblityO("06AD6E08-7A47-4FA0-A14A-8150C0E7C159", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
            LinkedItemsTabRefVisO = await checkVisiblityO("A8DBD01D-CABA-403D-975A-9F43E3DD9D65", currentCompanyLayoutInfo, "ContractsExpander");
            JobAssetsPageTabRefVisO = await checkVisiblity("460DABF4-555F-4CAF-BFF8-8EACFB15F7CF", currentCompanyLayoutInfo, "JobAssetsExpander", assstatus);

            JobTimesheetsPageTabRefVisO = await checkVisiblity("076CFEF2-EDAE-4CBB-8AD2-41CB713C7D79", currentCompanyLayoutInfo, "JobTimesheetsExpander", tsstatus);

            GenericCallsPageTabRefVisO = await checkVisiblity("C35759E8-47CF-4651-9031-9969ED7381FC", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);

            JobPartsPageTabRefVisO = await checkVisiblity("85710E9D-3BD1-4B8C-8385-23022C9D0ACB", currentCompanyLayoutInfo, "JobPartsExpander");

            JobTasksPageTabRefVisO = await checkVisiblity("BCB2B131-93F6-4E6E-9C5B-CDAEA7265F4A", currentCompanyLayoutInfo, "JobTasksExpander");

            JobFormsPageTabRefVisO = await checkVisiblity("8ED7C7E5-3C83-4E57-B361-D0224DED9AF6", currentCompanyLayoutInfo, "JobFormsExpander", formsstatus);



            SpareFieldsTabRefVisO = await checkVisiblityO("36D21203-7D73-439A-B206-94349286CA20", currentCompanyLayoutInfo, "SpareFieldsExpander");

            DocumentsTabRefVisO = await checkVisiblityO("47D43B06-B1E3-43D9-94D2-D24B831726E2", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);


            ImagesTabRefVisO = await checkVisiblityO("E4F7DAE8-E85B-4851-92FF-A45C36B1E824", currentCompanyLayoutInfo, "ImagesExpander");

            RemidersTabRefVisO = await checkVisiblityO("5F0A5675-7526-400F-BD14-1F03238AA231", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());

            NotesTabRefVisO = await checkVisiblityO("3B23FF89-76F5-4EB4-90F8-853A81F2D037", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);

            HistoryTabRefVisO = await checkVisiblityO("9DDAFE4F-1696-4155-85B3-B5AA44E9BB71", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);



            // Reached only when every call succeeded. On any exception the empty catch swallows
            // it: flags assigned so far keep their new values, the rest stay unchanged, and no
            // rerender is requested.
            StateHasChanged();
        }
        catch (Exception d)
        {

        }
    }

    

    public async Task setPageData()
{
}



private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
{
    StateHasChanged();
}


/// <summary>
/// On desktop, every in-app navigation is cancelled while this component is rendered. The
/// exceptions are targets containing "estimateslist", "invoiceslist" or "blob.core.windows.net", or
/// exactly the site root. On Android and iOS nothing is blocked.
/// </summary>
private async Task OnBeforeInternalNavigation(LocationChangingContext context)
{
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()
        && !context.TargetLocation.Contains("estimateslist")
        && !context.TargetLocation.Contains("invoiceslist")
        && !context.TargetLocation.Equals(Navigation.BaseUri)
        && !context.TargetLocation.Contains("blob.core.windows.net"))
    {
        context.PreventNavigation();
    }
}




/// <summary>
/// Closed handler from DialogEvents. It reports the entity to the parent, then empties the Parts
/// page's stock, grid, tax code and measure lists and the Details page's data source, so that data
/// is not carried into the next job opened in this instance. The null checks cover pages whose tabs
/// never rendered.
/// </summary>
public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
{
    dialogClosed(pageDataEntity);

    if (jobsPartsPage != null)
    {
        jobsPartsPage._stocks.Clear();
        jobsPartsPage.QuoteItemsGridData.Clear();
        jobsPartsPage._taxCodes.Clear();
        jobsPartsPage._Measures.Clear();

    }
    if (jobDetailsPage != null)
        jobDetailsPage.clearDataSource();

}

 

/// <summary>
/// Hides first, then reports the entity to the parent.
/// </summary>
private async void OnOKClick()
{
    await DialogObj.HideAsync();
    dialogClosed(pageDataEntity);
}

/// <summary>
/// Starts hiding without awaiting and does not call dialogClosed itself.
/// </summary>
private  void OnCancelClick()
{ 
        
         DialogObj.HideAsync();
        
}


[CascadingParameter]
private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>? authenticationStateTask { get; set; }
protected override async Task OnInitializedAsync()
{


}

protected override void OnInitialized()
{
    base.OnInitialized();
}


protected override bool ShouldRender()
{
    return true;
}
/// <summary>
/// The Blazor renderer calls DisposeAsync for components that implement IAsyncDisposable, so this
/// synchronous version serves callers that hold the IDisposable interface. Both versions release
/// ObjectReference and tell the parent through dialogDisposed.
/// </summary>
public void Dispose()
{
    if (ObjectReference != null)
    {
        ObjectReference?.Dispose();
    }
        if (dialogDisposed != null)
        {
            this.dialogDisposed(true);
        }
}

    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
        if (dialogDisposed != null)
        {
            this.dialogDisposed(true);
        }
    }

    /// <summary>
    /// Releases ObjectReference without notifying the parent.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// On first render only, nine feature statuses are fetched one after another, with the token
    /// refreshed before each request, and stored in the shared static fields. A failed request
    /// throws out of this method and leaves the later statuses at their previous values.
    /// </summary>
    protected async override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await httpService.setToken();
            invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", JsonOptions());
            await httpService.setToken();
            eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", JsonOptions());
            await httpService.setToken();
            projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", JsonOptions());
            await httpService.setToken();
            assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", JsonOptions());
            await httpService.setToken();
            aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", JsonOptions());
            await httpService.setToken();
            psstatus = await _httpClient.GetFromJsonAsync<bool>("/GetPSStatus", JsonOptions());
            await httpService.setToken();
            tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", JsonOptions());
            await httpService.setToken();
            formsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetFormsStatus", JsonOptions());
            await httpService.setToken();
            sostatus = await _httpClient.GetFromJsonAsync<bool>("/GetSOStatus", JsonOptions());
        }
        // The reference kept here is the one the dispose methods release.
        ObjectReference = DotNetObjectReference.Create(this);
    }
	public bool IsChecked { get; set; }
	/// <summary>
	/// Created handler of the tab control, and the point where visibility is first computed for
	/// this instance. After runCheckVisOnAll the Details page reloads, so jobDetailsPage must be
	/// captured by then. A 400 ms pause, the same as the dialog animation Duration, comes before
	/// focus moves to the hidden input so keyboard input lands inside the dialog. Focus failures
	/// are swallowed, and the spinner is hidden last.
	/// </summary>
	public async Task Created(object args)
	{
	
		await runCheckVisOnAll();
        jobDetailsPage.tabSelectedReload();


        await Task.Delay(400);

        try
        {
            if (this.inputTextForFocus.Element != null)
                await this.inputTextForFocus.Element.Value.FocusAsync();


        }
        catch (Exception c)
        {

        }
        if (SpinnerObj != null)
        { 
            await SpinnerObj.HideAsync();
        }
	}

    //---LAYOUT---
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // NavigationLock asks the browser to confirm leaving for external URLs and routes in-app
        // navigation through OnBeforeInternalNavigation.
        builder.OpenComponent<NavigationLock>(0);
        builder.AddAttribute(1, "ConfirmExternalNavigation", true);
        builder.AddAttribute(2, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, OnBeforeInternalNavigation));
        builder.CloseComponent();

        // Rendered hidden; openDialog shows it with ShowAsync.
        builder.OpenComponent<SfDialog>(3);
        builder.AddAttribute(4, "ZIndex", zindex);
        builder.AddAttribute(5, "CssClass", margin);
        builder.AddAttribute(6, "Visible", false);
        builder.AddAttribute(7, "IsModal", true);
        builder.AddAttribute(8, "ShowCloseIcon", true);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialog =>
        {
            // The two branches use different sequence numbers (0–2 and 3–5), so the diff treats
            // them as different frames when issub changes.
            if (issub)
            {
                dialog.OpenComponent<DialogAnimationSettings>(0);
                dialog.AddAttribute(1, "Effect", animationEffect);
                dialog.AddAttribute(2, "Duration", 400d);
                dialog.CloseComponent();
            }
            else
            {
                dialog.OpenComponent<DialogAnimationSettings>(3);
                dialog.AddAttribute(4, "Effect", DialogEffect.SlideTop);
                dialog.AddAttribute(5, "Duration", 400d);
                dialog.CloseComponent();
            }

            // Closed is wired to diaClosed, which notifies the parent and clears page data.
            dialog.OpenComponent<DialogEvents>(6);
            dialog.AddAttribute(7, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClosed));
            dialog.CloseComponent();

            dialog.OpenComponent<DialogTemplates>(8);
            // The header reads "Jobs - " followed by pageDataName, e.g. "Jobs - Boiler service".
            dialog.AddAttribute(9, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(0, "div");
                header.AddAttribute(1, "style", "text-align: left;");
                header.AddContent(2, "Jobs - ");
                header.AddContent(3, pageDataName);
                header.CloseElement();
            }));
            dialog.AddAttribute(10, "Content", (RenderFragment)BuildDialogContent);
            dialog.CloseComponent();

            // Pins the dialog to the top-right corner.
            dialog.OpenComponent<DialogPositionData>(11);
            dialog.AddAttribute(12, "X", "right");
            dialog.AddAttribute(13, "Y", "top");
            dialog.CloseComponent();
        }));
        // This capture supplies the DialogObj that openDialog, closedD and the OK and Cancel
        // handlers use.
        builder.AddComponentReferenceCapture(10, reference => DialogObj = (SfDialog)reference);
        builder.CloseComponent();

        // Style block rendered after the dialog on every render. It includes page-wide rules for
        // html and body, which apply to the whole document while this component is on screen.
        builder.AddMarkupContent(11, DialogStyles);
    }

    /// <summary>
    /// Dialog body, in order: the optional Configure Screen switch, the overlay spinner with a
    /// CubeLoader template, the hidden input used as a focus target, then the tab control.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder content)
    {
        if (isConfig)
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "row mt-1 mb-3 ml-1");
            content.OpenElement(2, "div");
            content.AddAttribute(3, "class", "col-md");
            content.AddMarkupContent(4, "<span class=\"mr-2\"> Configure Screen </span> ");
            content.OpenComponent<SfSwitch<bool>>(5);
            content.AddAttribute(6, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, checkChanged));
            content.AddAttribute(7, "Name", "isEditing");
            content.AddComponentReferenceCapture(8, reference => isEditingSw = (SfSwitch<bool>)reference);
            content.CloseComponent();
            content.CloseElement();
            content.CloseElement();
        }

        content.OpenComponent<SfSpinner>(9);
        content.AddAttribute(10, "Size", "80");
        content.AddAttribute(11, "ZIndex", "3000");
        content.AddAttribute(12, "CssClass", "e-spin-overlay overlaybg");
        content.AddAttribute(13, "ChildContent", (RenderFragment)(spinner =>
        {
            spinner.OpenComponent<SpinnerTemplates>(0);
            spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
                template.CloseComponent();
            }));
            spinner.CloseComponent();
        }));
        content.AddComponentReferenceCapture(14, reference => SpinnerObj = (SfSpinner)reference);
        content.CloseComponent();

        content.OpenComponent<InputText>(15);
        content.AddAttribute(16, "class", "invi");
        content.AddAttribute(17, "Value", hidval);
        // InputText needs ValueExpression to identify the bound field; ValueChanged writes typed
        // text back to hidval.
        content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => hidval = value)));
        content.AddAttribute(19, "ValueExpression", (Expression<Func<string>>)(() => hidval));
        content.AddComponentReferenceCapture(20, reference => inputTextForFocus = (InputText)reference);
        content.CloseComponent();

        // The OperatingSystem checks are true only when the process itself runs on Android or iOS.
        // There, tabs load dynamically with popup overflow; elsewhere they load on demand with
        // scrolling overflow.
        bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
        content.OpenComponent<SfTab>(21);
        content.AddAttribute(22, "LoadOn", isMobile ? ContentLoad.Dynamic : ContentLoad.Demand);
        content.AddAttribute(23, "OverflowMode", isMobile ? Syncfusion.Blazor.Navigations.OverflowMode.Popup : Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
        content.AddAttribute(24, "ChildContent", (RenderFragment)BuildTabContent);
        content.AddComponentReferenceCapture(25, reference => InventoryTab = (SfTab)reference);
        content.CloseComponent();
    }

    /// <summary>
    /// Tab-switching animations are turned off in both directions, then the tab events are wired to
    /// the handlers above and the items are built.
    /// </summary>
    private void BuildTabContent(RenderTreeBuilder tabs)
    {
        tabs.OpenComponent<TabAnimationSettings>(0);
        tabs.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
        {
            animation.OpenComponent<TabAnimationPrevious>(0);
            animation.AddAttribute(1, "Effect", Syncfusion.Blazor.AnimationEffect.None);
            animation.CloseComponent();
            animation.OpenComponent<TabAnimationNext>(2);
            animation.AddAttribute(3, "Effect", Syncfusion.Blazor.AnimationEffect.None);
            animation.CloseComponent();
        }));
        tabs.CloseComponent();

        tabs.OpenComponent<TabEvents>(2);
        tabs.AddAttribute(3, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
        tabs.AddAttribute(4, "Selected", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectEventArgs>(this, Selected));
        tabs.AddAttribute(5, "Created", EventCallback.Factory.Create<object>(this, Created));
        tabs.AddAttribute(6, "Added", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.AddEventArgs>(this, Added));
        tabs.AddAttribute(7, "Adding", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.AddEventArgs>(this, Adding));
        tabs.CloseComponent();

        tabs.OpenComponent<TabItems>(8);
        tabs.AddAttribute(9, "ChildContent", (RenderFragment)BuildTabItems);
        tabs.CloseComponent();
    }

    /// <summary>
    /// Builds seventeen tabs in a fixed order. Each is visible when _isEditing is on or its Vis
    /// flag is true, except Parts, which uses its flag alone. Job-specific pages receive
    /// pageDataEntity and shared pages receive genericPageData. Except for Visits, each layout ID
    /// here matches the one runCheckVisOnAll uses for the same tab.
    /// </summary>
    private void BuildTabItems(RenderTreeBuilder items)
    {
        // Details is built inline because it takes three extra callbacks. Its attributes use
        // sequences 1–3, the shared parameters use 10–16 and the capture uses 20, which keeps them
        // ascending.
        AddTabItem(items, 0, _isEditing || DetailsTabRefVis, "Details", null, page =>
        {
            page.OpenComponent<JobsDetailsPage>(0);
            page.AddAttribute(1, "callClone", new Action<bool, ModelsCore.Activities_Items>(callClone));
            page.AddAttribute(2, "callDelete", new Action<bool, ModelsCore.Activities_Items>(callDelete));
            page.AddAttribute(3, "startSpinner", new Action<bool>(triggerSpinner));
            AddPageParameters(page, "E847851C-F26A-42B3-9DED-DB5C86CB889E", pageDataEntity, DetailsTabRefVisO);
            page.AddComponentReferenceCapture(20, reference => jobDetailsPage = (JobsDetailsPage)reference);
            page.CloseComponent();
        }, tab => DetailsTabRef = tab);

        AddTabItem(items, 1, _isEditing || AddressTabRefVis, "Location", null,
            PageContent<JobsAddressPage>("A823F7C3-026C-4BBE-ACA9-0310FAEA031B", pageDataEntity, AddressTabRefVisO, page => jobAddressPage = page),
            tab => AddressTabRef = tab);

        AddTabItem(items, 2, _isEditing || JobVisitsPageTabRefVis, "Visits", null,
            PageContent<JobsVisitsPage<long>>("CB96AEF2-DE3F-474D-80A7-7D4F8DA54943", pageDataEntity, JobTasksPageTabRefVisO, page => jobsVisitsPage = page),
            tab => JobVisitsPageTabRef = tab);

        AddTabItem(items, 3, JobPartsPageTabRefVis, "Parts", null,
            PageContent<JobsPartsPage>("85710E9D-3BD1-4B8C-8385-23022C9D0ACB", pageDataEntity, JobPartsPageTabRefVisO, page => jobsPartsPage = page),
            tab => JobPartsPageTabRef = tab);

        AddTabItem(items, 4, _isEditing || JobTasksPageTabRefVis, "Tasks", null,
            PageContent<JobsTasksPage<long>>("BCB2B131-93F6-4E6E-9C5B-CDAEA7265F4A", pageDataEntity, JobTasksPageTabRefVisO, page => jobsTasksPage = page),
            tab => JobTasksPageTabRef = tab);

        AddTabItem(items, 5, _isEditing || JobTimesheetsPageTabRefVis, "Timesheets", null,
            PageContent<JobsTimesheetsPage>("076CFEF2-EDAE-4CBB-8AD2-41CB713C7D79", pageDataEntity, JobTimesheetsPageTabRefVisO, page => jobsTimeSheetsPage = page),
            tab => JobTimesheetsPageTabRef = tab);

        AddTabItem(items, 6, _isEditing || JobAssetsPageTabRefVis, "Equipment", null,
            PageContent<JobsAssetsPage>("460DABF4-555F-4CAF-BFF8-8EACFB15F7CF", pageDataEntity, JobAssetsPageTabRefVisO, page => jobsAssetsPage = page),
            tab => JobAssetsPageTabRef = tab);

        AddTabItem(items, 7, _isEditing || JobFormsPageTabRefVis, "Forms", null,
            PageContent<JobsFormsPage>("8ED7C7E5-3C83-4E57-B361-D0224DED9AF6", pageDataEntity, JobFormsPageTabRefVisO, page => jobsFormsPage = page),
            tab => JobFormsPageTabRef = tab);

        AddTabItem(items, 8, _isEditing || GenericCallsPageTabRefVis, "Calls", null,
            PageContent<GenericCallsPage<ModelsCore.GenericPass>>("C35759E8-47CF-4651-9031-9969ED7381FC", genericPageData, GenericCallsPageTabRefVisO, page => genericCallsPage = page),
            tab => GenericCallsPageTabRef = tab);

        AddTabItem(items, 9, _isEditing || ImagesTabRefVis, "Images", "TabLayout",
            PageContent<GenericImagesPage<ModelsCore.GenericPass>>("E4F7DAE8-E85B-4851-92FF-A45C36B1E824", genericPageData, ImagesTabRefVisO, page => contactsImagesPage = page),
            tab => ImagesTabRef = tab);

        AddTabItem(items, 10, _isEditing || DocumentsTabRefVis, "Documents", "TabLayout",
            PageContent<GenericDocumentsPage<ModelsCore.GenericPass>>("47D43B06-B1E3-43D9-94D2-D24B831726E2", genericPageData, DocumentsTabRefVisO, page => contactsDocumentsPage = page),
            tab => DocumentsTabRef = tab);

        AddTabItem(items, 11, _isEditing || RemidersTabRefVis, "Reminders", null,
            PageContent<GenericRemindersPage<ModelsCore.GenericPass>>("5F0A5675-7526-400F-BD14-1F03238AA231", genericPageData, RemidersTabRefVisO, page => contactsRemindersPage = page),
            tab => RemidersTabRef = tab);

        AddTabItem(items, 12, _isEditing || NotesTabRefVis, "Notes", null,
            PageContent<GenericNotesPage<ModelsCore.GenericPass>>("3B23FF89-76F5-4EB4-90F8-853A81F2D037", genericPageData, NotesTabRefVisO, page => contactsNotesPage = page),
            tab => NotesTabRef = tab);

        AddTabItem(items, 13, _isEditing || HierarchyTabRefVis, "Companies", null,
            PageContent<GenericHierarchyPage<ModelsCore.GenericPass>>("06AD6E08-7A47-4FA0-A14A-8150C0E7C159", genericPageData, HierarchyTabRefVisO, page => hierarchyDetailsPage = page),
            tab => HierarchyTabRef = tab);

        AddTabItem(items, 14, _isEditing || LinkedItemsTabRefVis, "Linked Items", null,
            PageContent<JobsLinkedItemsPage>("A8DBD01D-CABA-403D-975A-9F43E3DD9D65", pageDataEntity, LinkedItemsTabRefVisO, page => jobsLinkedItemsPage = page),
            tab => LinkedItemsTabRef = tab);

        AddTabItem(items, 15, _isEditing || SpareFieldsTabRefVis, "Spare Fields", null,
            PageContent<JobsSpareFieldsPage>("36D21203-7D73-439A-B206-94349286CA20", pageDataEntity, SpareFieldsTabRefVisO, page => jobsSpareFieldsPage = page),
            tab => SpareFieldsTabRef = tab);

        AddTabItem(items, 16, _isEditing || HistoryTabRefVis, "Audit Log", null,
            PageContent<GenericHistoryPage<ModelsCore.GenericPass>>("9DDAFE4F-1696-4155-85B3-B5AA44E9BB71", genericPageData, HistoryTabRefVisO, page => contactsHistoryPage = page),
            tab => HistoryTabRef = tab);
    }

    /// <summary>
    /// Each tab is wrapped in its own region, so inner sequence numbers restart at 0 per tab and
    /// the sequence argument identifies the tab. CssClass is added only when supplied, so null
    /// leaves the attribute out. ContentTemplate wraps the page in the layout cascades, and the
    /// capture hands the TabItem to the caller's setter.
    /// </summary>
    private void AddTabItem(RenderTreeBuilder builder, int sequence, bool visible, string headerText, string cssClass, RenderFragment pageContent, Action<TabItem> captureTab)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TabItem>(0);
        if (cssClass != null)
        {
            builder.AddAttribute(1, "CssClass", cssClass);
        }
        builder.AddAttribute(2, "Visible", visible);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<TabHeader>(0);
            header.AddAttribute(1, "Text", headerText);
            header.CloseComponent();
        }));
        builder.AddAttribute(4, "ContentTemplate", (RenderFragment)(template => AddLayoutCascade(template, pageContent)));
        builder.AddComponentReferenceCapture(5, reference => captureTab((TabItem)reference));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Nests three named cascading values around a page: ccT as configItems, the current _isEditing
    /// as _isEditing, and an empty string as layoutID. Pages read them by those names, and each
    /// rerender passes the current values down.
    /// </summary>
    private void AddLayoutCascade(RenderTreeBuilder builder, RenderFragment pageContent)
    {
        builder.OpenComponent<CascadingValue<ModelsEx.controlsConfigTemp>>(0);
        builder.AddAttribute(1, "Value", ccT);
        builder.AddAttribute(2, "Name", "configItems");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(editing =>
        {
            editing.OpenComponent<CascadingValue<bool>>(0);
            editing.AddAttribute(1, "Value", _isEditing);
            editing.AddAttribute(2, "Name", "_isEditing");
            editing.AddAttribute(3, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<CascadingValue<string>>(0);
                layout.AddAttribute(1, "Value", string.Empty);
                layout.AddAttribute(2, "Name", "layoutID");
                layout.AddAttribute(3, "ChildContent", pageContent);
                layout.CloseComponent();
            }));
            editing.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Returns a fragment that renders TPage with the shared parameters and hands the component
    /// reference to capturePage once it exists. selContact is typed object so the same helper
    /// serves both long IDs and GenericPass values.
    /// </summary>
    private RenderFragment PageContent<TPage>(string panelGuid, object selContact, bool isVisExp, Action<TPage> capturePage) where TPage : IComponent
    {
        return page =>
        {
            page.OpenComponent<TPage>(0);
            AddPageParameters(page, panelGuid, selContact, isVisExp);
            page.AddComponentReferenceCapture(20, reference => capturePage((TPage)reference));
            page.CloseComponent();
        };
    }

    /// <summary>
    /// Parameters every tab page receives; the names must match the pages' parameter names.
    /// Sequences 10–16 leave room below for page-specific attributes and above for the capture at
    /// 20.
    /// </summary>
    private void AddPageParameters(RenderTreeBuilder builder, string panelGuid, object selContact, bool isVisExp)
    {
        builder.AddAttribute(10, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
        builder.AddAttribute(11, "PanelGUID", panelGuid);
        builder.AddAttribute(12, "selContact", selContact);
        builder.AddAttribute(13, "ExpanderChangedd", IsExpander);
        builder.AddAttribute(14, "isVisExp", isVisExp);
        builder.AddAttribute(15, "expanderChanged", new Action<bool, string>(expanderCh));
        builder.AddAttribute(16, "tabRefresh", new Action<bool>(refreshTab));
    }

    /// <summary>
    /// Style sheet emitted as raw markup by BuildRenderTree; its rules are global, not scoped to
    /// this component.
    /// </summary>
    private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }




    .e-tab > .e-content {
        height: calc(100% - -20px);
        overflow-y: auto !important;
        overflow-x: hidden;
    }

    .e-tab {
        height: calc(100% - 66px) !important;
    }

    tempInvis {
        visibility: hidden;
    }


    .invi {
        width: 0px !important;
        height: 0px !important;
        visibility: hidden;
        padding: 0px !important;
        border: none;
        display: block;
        line-height: 0px;
    }


    .DDialogClassJob {
        margin-left: 1px;
        margin-right: 2px;
        height: 100%;
        max-height:none !important;
    }


    .DDialogClassJobSub {
        margin-left: 10px;
        width: calc(100% - 40px) !important;
        margin-right: 10px;
        margin-top: 10px;
        top: 10px !important;
        height: 100%;
        max-height:none !important;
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


       .overlaybg{
 background-color: #42424255 !important;
 height:110%;
    }

    td {
        padding: 4px;
    }
</style>";
}
