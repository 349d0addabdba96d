/*
 * A Blazor page that lists timesheet entries in a Syncfusion grid and restores the user's last
 * filters before loading any rows. Nothing is loaded during initialisation. The whole startup runs
 * in OnAfterRenderAsync on the first render. It fetches company settings, syncs permissions with
 * local storage, loads layouts, rename data and lookup lists, then reads the quick view, page
 * size, date range and search text back from local storage. It loads the grid through
 * quickViewUpdateAsync unless the trial has ended. The dialog callbacks reload the grid the same
 * way, always passing the current QuickViewVal converted to an int.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Timers;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Tewr.Blazor.FileReader;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.TimeSheetCard;
using Timer = System.Timers.Timer;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
	[Route("/Work/TimesheetPages/TimesheetsList")]
	public partial class TimesheetsList : ComponentBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// Created on the first render, just after the layouts are fetched, so that JavaScript can
		/// call back into this component instance.
		/// </summary>
		private DotNetObjectReference<TimesheetsList>? ObjectReference;
		[Inject]
		private mibetix.shared.ModelsEx.HttpService? httpService { get; set; }

		[Inject]
		private HttpClient? _httpClient { get; set; }

		private bool _isEnterprise { get; set; }

		/// <summary>
		/// Queried only when _isEnterprise is true, so for other companies it keeps its default of
		/// false.
		/// </summary>
		private bool _isHierarchy { get; set; }

		[Inject]
		private IJSRuntime? JsRuntime { get; set; }

		[CascadingParameter(Name = "MenuState")]
		protected bool menuState { get; set; }

		[Inject]
		private TSPopup? tpop { get; set; }
		/// <summary>
		/// Sent as the ID query value to /GetRenameFieldsForModule, so it selects which module's
		/// rename entries come back.
		/// </summary>
		private string modName = "Timesheets";
		public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();

		private SfGrid<Activities_Items_Timesheet>? mainDataGrid;

		public ObservableCollection<MiniUser> UsersL { get; set; }

		private ToolbarItem? ExcelExport;

		private ToolbarItem PrintExport;

		private ToolbarItem BatchOperations;

		private ToolbarItem columnChooser;

		private string ToastContent { get; set; }

		private string? ToastContentE { get; set; }

		private SfDropDownButton? BatchOperationsDD;

		private SfButton? SaveOperationsB;

		public Countries companyCountry { get; set; }

		public List<RegionalVocab> regionalVocab { get; set; }


		private SfDropDownButton? DDfilter;

		private SfDropDownList<string, Filter>? QuickViewDD;

		private SfDropDownList<string, Filter>? rowFilterDD;

		private SfDropDownList<int?, HierarchyDefinitions>? hierarchyFilterDD;

		private UsersDropDownListField? userDDList;
		/// <summary>
		/// Restored from the "rowUserHierarchyFiltersTS" local storage key, and only for enterprise
		/// companies, after setHierarchy has run.
		/// </summary>
		public int? HierarchyVal;

		private SfButton? newButton;

		private SfTextBox? searchBox;

		public List<RenameField>? renameFields { get; set; }

		private SfSwitch<bool>? hasContract;

		public List<Activities_Items_Timesheet> selectedConts { get; set; }

		public long selectedCont { get; set; } = 0;

		public ProfileData? profileData { get; set; }

		private TimesheetsDelete? DeleteDialog;

		private SfToast? ToastObjE;

		private SfDropDownList<int?, MiniUser>? userFilterDD;

		public AlertDialog AlertDialogs;

		public bool exportPerms { get; set; }
		public bool CanRender { get; set; }

		/// <summary>
		/// Both flags start true and OnInitializedAsync sets them true again, so the New and Save
		/// controls stay disabled until other code clears these flags.
		/// </summary>
		public bool newDisabled = true;
		public bool saveDisabled = true;

		public string QuickViewVal;

		public string rowVal;

		public int? rowUserVal;

		public string[] rowRegionVal;

		public string[] rowStageVal;

		public string[] rowLeadSourceVal;

		public string[] rowLeadStatusVal;

		public string[] rowPotentialStatusVal;

		public string[] rowCustomerTypesVal;

		private bool loaded;

		private bool initited = false;

		/// <summary>
		/// Derived from rowVal on the first render: a stored "20" gives 20, and nothing stored
		/// gives the default 10.
		/// </summary>
		private int maxResults;

		private string searchText;

		private SfSpinner? SpinnerObj;

		public ObservableCollection<Activities_Items_Timesheet> GridData { get; set; }

		public List<Activities_Items_Timesheet> entityData { get; set; }

		[CascadingParameter]
		private Task<AuthenticationState>? authenticationStateTask { get; set; }

		[Inject]
		public Microsoft.AspNetCore.Components.NavigationManager uriHelper { get; set; }

		[Inject]
		public ILocalStorageService localStorage { get; set; }

		[Inject]
		public shared.ModelsEx.PermissionsMethodsClient permissionsMethods { get; set; }

		public List<DropDownMenuItem> ActionItems = new();

		public List<DropDownMenuItem> batchItems = new();

		// The page-size choices, as on the users list.
		private List<Filter> rowFilterData = new() { new Filter() { ID = "10", Text = "10" }, new Filter() { ID = "15", Text = "15" }, new Filter() { ID = "20", Text = "20" }, new Filter() { ID = "30", Text = "30" }, new Filter() { ID = "40", Text = "40" } };

		public List<Filter> quickViewData = new();

		public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

		/// <summary>
		/// Only resets the two button flags. All server and local-storage loading waits for the
		/// first OnAfterRenderAsync.
		/// </summary>
		protected async override Task OnInitializedAsync()
		{
			newDisabled = true;
			saveDisabled = true;
		}

		public object SupplierIDEditParams;
		public object AssetIDEditParams;
		public object TSTypeIDEditParams;
		public object CustomerIDEditParams;
		public object UserIDEditParams;
		private Companies_TimeChargeVis companies_TimeChargeVis = new Companies_TimeChargeVis();

		private SfTooltip? tooltipref;

		private string? currentTooltipText;

		public int windowHeight;

		public int windowWidth;

		public List<renameFieldsDatasRet> allRenameFields = new();
		public List<renameFieldsDataRet> allRenameFieldsVis = new();
		public bool canRenderDropdowns = false;
		public bool CanRenderCreate { get; set; } = false;
		public bool CanRenderDelete { get; set; } = false;
		public bool CanRenderClone { get; set; } = false;
		public bool CanRenderDetails { get; set; } = false;

		public bool hasContractBool { get; set; } = false;

		public bool enableHasContract { get; set; } = false;

		public bool ReferenceColumn { get; set; } = false;
		public bool StartTimeColumn { get; set; } = false;
		public bool EndTimeColumn { get; set; } = false;
		public bool BillableColumn { get; set; } = false;

		/// <summary>
		/// Stays null until the first render. If nothing valid is stored, StartValue becomes now
		/// minus four years and EndValue becomes now plus four years.
		/// </summary>
		public DateTime? StartValue { get; set; }
		public DateTime? EndValue { get; set; }

		/// <summary>
		/// Stores the new range only when both ends are set, so a half-picked range is never
		/// persisted. Because the method is async void, its caller cannot await the two storage
		/// writes.
		/// </summary>
		private async void onChange(RangePickerEventArgs<DateTime?>? args)
		{
			StartValue = args.StartDate;
			EndValue = args.EndDate;

			if (StartValue != null)
			{
				if (EndValue != null)
				{
					await localStorage.SetItemAsync("searchTSListStartValue", StartValue);
					await localStorage.SetItemAsync("searchTSListEndValue", EndValue);
					this.StateHasChanged();
				}
			}
		}

		public string searchName { get; set; }

		/// <summary>
		/// Reloads the grid with the current quick view whatever the refresh argument holds.
		/// </summary>
		public async void customersCreated(bool refresh)
		{
			await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
			this.StateHasChanged();
		}

		/// <summary>
		/// Re-renders the table when an entry is deleted in the popup.
		/// </summary>
		public async void deleteDialogClosed(bool refresh)
		{
			// The order is: clear the grid selection, hide the batch controls, then reload, so no
			// rows are still selected when the new data arrives.
			await mainDataGrid.ClearRowSelectionAsync();
			await hideBatch();
			await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
			this.StateHasChanged();
		}

		public async void cloneDialogClosed(bool refresh)
		{
			await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
			this.StateHasChanged();
		}

		public async void detailsDialogClosed(bool refresh)
		{
			// After reloading rows it also refetches the layouts with the same request that the
			// first render makes, so changes made in the details dialog show up.
			await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
			//refresh curr company layout
			await httpService.setToken();
			// ReferenceHandler.Preserve lets the $id/$ref metadata the server may emit be resolved
			// into shared objects. The other options keep property matching case-sensitive and
			// allow nesting 128 levels deep. Every request in this page builds these same options.
			JsonSerializerOptions x = new JsonSerializerOptions();
			x.PropertyNameCaseInsensitive = false;
			x.ReferenceHandler = ReferenceHandler.Preserve;
			x.MaxDepth = 128;
			currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", x);
			this.StateHasChanged();
		}
		/// <summary>
		/// Rebuilds timeSheetRefs from scratch, adding one entry per enabled time kind in a fixed
		/// order. Ref holds a property name and ID the pivot key. For example, if only
		/// NormalTimeVis and Time15Vis are true, the list becomes {1, "Normal Time",
		/// "ActualDuration"} then {7, "1.5x Time", "Time1_5"}. It has no await, so it completes
		/// synchronously and always returns true.
		/// </summary>
		public async Task<bool> buildTimeSheetPivot()
		{
			timeSheetRefs.Clear();
			if (companies_TimeChargeVis.NormalTimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 1;
				x.Text = "Normal Time";
				x.Ref = "ActualDuration";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.OvertimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 2;
				x.Text = "Overtime";
				x.Ref = "Overtime";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.DoubleTimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 3;
				x.Text = "Double Time";
				x.Ref = "DoubleTime";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.TravelTimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 4;
				x.Text = "Travel Time";
				x.Ref = "TravelTime";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.BreakTimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 5;
				x.Text = "Break Time";
				x.Ref = "BreakTime";
				timeSheetRefs.Add(x);
			}
			// The entries are added in this order, not ID order: Idle Time goes in with ID 8 and
			// Ref "Time1_75", before IDs 6 and 7.
			if (companies_TimeChargeVis.IdleTimeVis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 8;
				x.Text = "Idle Time";
				x.Ref = "Time1_75";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.Time125Vis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 6;
				x.Text = "1.25x Time";
				x.Ref = "Time1_25";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.Time15Vis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 7;
				x.Text = "1.5x Time";
				x.Ref = "Time1_5";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.Time2Vis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 9;
				x.Text = "2.0x Time";
				x.Ref = "Time2_0";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.Time225Vis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 10;
				x.Text = "2.25x Time";
				x.Ref = "Time2_25";
				timeSheetRefs.Add(x);
			}
			if (companies_TimeChargeVis.time25Vis.Value == true)
			{
				MiniTimesheetRef x = new MiniTimesheetRef();
				x.ID = 11;
				x.Text = "2.5x Time";
				x.Ref = "Time2_5";
				timeSheetRefs.Add(x);
			}
			return true;
		}
		/// <summary>
		/// Refreshes the token, then returns the raw response body as the name. Any exception from
		/// the request returns null instead of propagating.
		/// </summary>
		public async Task<string> getDropDownName(int value)
		{
			await httpService.setToken();
			try
			{
				return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value);
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		private bool arefiltersOn { get; set; }

		/// <summary>
		/// Builds the tooltip text as job name, a dash, then notes. For example, "Pump repair" and
		/// "New seal" give "Pump repair - New seal". A null part concatenates as an empty string.
		/// </summary>
		private async void tooltipopened(Activities_Items_Timesheet ts)
		{
			string text = ts.JobName + " - " + ts.Notes;

			currentTooltipText = text;
		}

		public mibetix.shared.ModelsAuthCore.compDetailsData company;
		private WrapperSubscriptionDialog? wrapSub;
		public bool canshowSub;
		/// <summary>
		/// The first-render steps are ordered: the time-charge flags and company details must be
		/// loaded before buildTimeSheetPivot and the trial check use them. Filters must be restored
		/// before quickViewUpdateAsync reads them. Every request is preceded by
		/// httpService.setToken().
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				// Records this route as the last module the user opened.
				await localStorage.SetItemAsStringAsync("LastUserModule", "/Work/TimesheetPages/TimesheetsList");
				await httpService.setToken();
				JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", options);
				
				await httpService.setToken();
				options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				bool _checkE = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options);
				_isEnterprise = _checkE;
				if (_isEnterprise == true)
				{
					await httpService.setToken();
					options = new JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					bool _checkHE = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", options);
					_isHierarchy = _checkHE;
				}
				// The cached permissions from local storage are compared below with the server's
				// last-update time.
				var getModPerms = localStorage.GetItemAsync<PermissionsMini>("perms");
				var perms = await getModPerms;

				await httpService.setToken();
				options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);
				//If The local Storage is empty
				//set it from the one from the server
				//If it's already in local storage, just check if it needs updating
				//Update it when it does

				//check local and server to see if anything has been updated since the last time
				await httpService.setToken();
				options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				var getLastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", options);
				// If nothing is cached or the server time differs from the cached LastUpdated,
				// fresh permissions are fetched and cached. Otherwise the cached copy is posted
				// back through /setInitialPermissions.
				if (perms == null || getLastUpdate != perms.LastUpdated)
				{
					await httpService.setToken();
					options = new JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					var initialPermissions = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options);
					await localStorage.SetItemAsync("perms", initialPermissions);

				}
				else
				{
					await httpService.setToken();
					options = new JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					var result = await (await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, options)).Content.ReadFromJsonAsync<bool>(options);
				}


				await httpService.setToken();
				options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", options);
				ObjectReference = DotNetObjectReference.Create(this);

				// CanRender starts false, so on the first render this block always runs. It
				// becomes true only after the grid loads in the non-expired branch.
				if (CanRender != true)
				{
					await httpService.setToken();
					options = new JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, options);
					// Reflection collects every public property name of
					// Activities_Items_Timesheet. The same list is passed to GetRenamedFieldsVis
					// now and to GetRenamedFields at the end of this block.
					PropertyInfo[] properties = typeof(Activities_Items_Timesheet).GetProperties();
					List<string> propertiesToPass = new List<string>();
					foreach (PropertyInfo prop in properties)
					{
						propertiesToPass.Add(prop.Name);
					}
					await GetRenamedFieldsVis(false, typeof(Activities_Items_Timesheet), renameFields, propertiesToPass);
					await httpService.setToken();
					options = new JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options);
					// Regional vocabulary is requested only when the company has a country.
					// Otherwise regionalVocab stays null when GetRenamedFields receives it.
					if (company.countryID != null)
					{
						await httpService.setToken();
						options = new JsonSerializerOptions();
						options.PropertyNameCaseInsensitive = false;
						options.ReferenceHandler = ReferenceHandler.Preserve;
						options.MaxDepth = 128;
						regionalVocab = await (await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID, options)).Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
					}

					await loadActionList();

					await loadBatchList();

					await setUsers();

					// A saved user filter is restored before the lists load.
					var getUserVal = await localStorage.GetItemAsync<int?>("rowUserFiltersTS");
					if (getUserVal != null)
					{
						rowUserVal = getUserVal;
						arefiltersOn = true;
					}

					// The pivot entries are built from companies_TimeChargeVis, which was fetched
					// at the start of this method.
					await buildTimeSheetPivot();

					await loadSuppliersList();

					await loadAssetsList();

					await loadCustomersList();

					await GetRenamedFields("", typeof(Activities_Items_Timesheet), regionalVocab, renameFields, propertiesToPass);
				}


				if (_isEnterprise == true)
				{
					await setHierarchy();

					var getHierarchyVal = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersTS");
					if (getHierarchyVal != null)
					{
						HierarchyVal = Convert.ToInt32(getHierarchyVal);
						arefiltersOn = true;
					}
				}

				await loadUsersList();

				// The literal string "null" counts as nothing stored, and the fallback quick view
				// is "0". The value is later passed through Convert.ToInt32, so it must hold an
				// integer.
				var getQuickViewVal = await localStorage.GetItemAsync<string>("QuickViewTS");
				if (getQuickViewVal == "null")
				{
					getQuickViewVal = null;
				}
				if (getQuickViewVal != null)
				{
					QuickViewVal = getQuickViewVal;
				}
				else
				{
					QuickViewVal = ("0");
				}

				// A missing or "null" page size falls back to "10", and that default is written
				// back so later reads find it.
				var getRowVal = await localStorage.GetItemAsync<string>("rowFilterTS");
				if (getRowVal == "null")
				{
					getRowVal = null;
				}
				if (getRowVal != null)
				{
					rowVal = getRowVal;
					maxResults = Convert.ToInt32(rowVal);
				}
				else
				{
					rowVal = ("10");
					await localStorage.SetItemAsync("rowFilterTS", rowVal);
					maxResults = Convert.ToInt32(rowVal);
				}

				arefiltersOn = false;

				

					// A stored start outside 1754-01-01 to 9998-12-30, or no stored start at all,
					// becomes now minus four years. For example, a stored 0001-01-01 is replaced.
					var getStartTime = await localStorage.GetItemAsync<DateTime?>("searchTSListStartValue");
				if (getStartTime != null)
				{
					StartValue = getStartTime;
					if (StartValue < new DateTime(1754, 1, 1))
					{
						StartValue = DateTime.Now.AddYears(-4);
					}
					if (StartValue > new DateTime(9998, 12, 30))
					{
						StartValue = DateTime.Now.AddYears(-4);
					}
				}
				else
				{
					StartValue = DateTime.Now.AddYears(-4);
				}

				// The end date follows the same bounds, but it falls back to now plus four years.
				var getEndTime = await localStorage.GetItemAsync<DateTime?>("searchTSListEndValue");
				if (getEndTime != null)
				{
					EndValue = getEndTime;
					if (EndValue < new DateTime(1754, 1, 1))
					{
						EndValue = DateTime.Now.AddYears(4);
					}
					if (EndValue > new DateTime(9998, 12, 30))
					{
						EndValue = DateTime.Now.AddYears(4);
					}
				}
				else
				{
					EndValue = DateTime.Now.AddYears(4);
				}

				
					// The search text treats null and the string "null" alike and turns both into
					// "". It then copies the text to searchName.
					var getSearch = await localStorage.GetItemAsync<string>("searchTextTS");
				searchText = getSearch;
				if (searchText == "null")
				{
					searchText = null;
				}
				if (searchText == null)
				{
					searchText = "";
				}
				searchName = searchText;

				// TimeSpan.Days truncates toward zero. With 2 days 5 hours left Days is 2, but
				// with 12 hours left or any past date it is below 1. The grid is blanked only when
				// that holds, SubscriptionStatus is 0 and isSub is not true. In that case the
				// spinner is hidden and CanRender stays false.
				var sub = company.TrialEndDate - DateTime.Now;

				if (sub.Days < 1 && company.SubscriptionStatus == 0 && company.isSub != true)
				{
					GridData = new ObservableCollection<Activities_Items_Timesheet>();

					if (SpinnerObj != null)
					{
						await SpinnerObj.HideAsync();
					}

				}
				else
				{
				await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
				CanRender = true;
				}
				

				StateHasChanged();

			}
		}

		/// <summary>
		/// Adds nothing beyond the base implementation.
		/// </summary>
		protected async override void OnAfterRender(bool firstRender)
		{
			base.OnAfterRender(firstRender);
		}

		/// <summary>
		/// Looks up the visibility entry whose typeName equals fieldName. If that entry is marked
		/// isUpdated, its value wins. Otherwise the passed value is returned unchanged. For
		/// example, an updated entry with value false hides a field even when value is true. _type
		/// and renameFields play no part in the result.
		/// </summary>
		public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
		{
			renameFieldsDataRet renameVal = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
			if (renameVal != null && renameVal.isUpdated == true)
			{
				return renameVal.value;
			}
			if (value == true)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Starts as two zeros.
		/// </summary>
		public int[] TotalValue = new int[]{ 0, 0 };
		private bool isOpening;

		public bool InitialRender = false;
		public bool hasRendered = false;
		public bool Clicked = false;

		public bool IsFiltered;
		private decimal totalCount;
		private decimal noPages;
		/// <summary>
		/// Page numbering starts at 1.
		/// </summary>
		private int currentPage = 1;
		public List<int> pages = new List<int>();
		private bool butdis = false;
		private bool shouldClose = false;

		private bool isPressing = false;
		public bool Closed = false;

		public int CCg = 0;

		private int countSuppliers;

		private int countRecentsuppliers;
	}
}
