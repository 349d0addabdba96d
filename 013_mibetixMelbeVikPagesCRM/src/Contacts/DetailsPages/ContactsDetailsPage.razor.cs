/*
 * Shows and edits one CRM contact as a Blazor component whose markup is built in code. After the
 * first render it fetches the contact for selContact plus five lookup lists, then swaps a loading
 * skeleton for an EditForm bound to PageData. Every field writes straight into PageData, and the
 * whole object is sent back with a PUT on valid submit, on picking a parent customer, and after a
 * new customer is created. List-editing dialogs and the customer-create dialog appear only on
 * demand: a flag is set, the component re-renders so the dialog's reference is captured, and the
 * dialog is opened after a delay. In editing mode each field is replaced by a rename control for
 * admins, and hidden for everyone else.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages
{
	/// <summary>
	/// The component implements both IDisposable and IAsyncDisposable; both paths clear the same
	/// cached lists and release ObjectReference.
	/// </summary>
	[Route("/CRM/Contacts/ContactsDetailsPage")]
	public class ContactsDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
	{

		/// <summary>
		/// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld.
		/// </summary>
		private DotNetObjectReference<ContactsDetailsPage> ObjectReference;

		/// <summary>
		/// This is the EditForm model and the target of every field's change callback.
		/// setDataSources and clearDataSource replace it wholesale, so render code always reads
		/// PageData.X at render time instead of holding on to an older instance.
		/// </summary>
		public Customers_Contacts PageData { get; set; } = new Customers_Contacts();
		private string ToastContent { get; set; } = "Succesfully Saved";
		/// <summary>
		/// This text is shown by the error toast that saveSubmit raises when a save fails.
		/// </summary>
		private string ToastContentE { get; set; } = "Error Saving";
		/// <summary>
		/// The entries are filled by loadActionList, and their Text values must match the strings
		/// MoreClick compares against, or a menu choice does nothing.
		/// </summary>
		public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
		public bool Checked { get; set; } = true;



		private SfAccordion adddsExpander;

		/// <summary>
		/// This list is passed to every field and rename control, and it is cascaded again under
		/// the same name to the customer-create dialog.
		/// </summary>
		[CascadingParameter(Name = "renameFields")]
		private List<RenameField> renameFields { get; set; }

		[CascadingParameter(Name = "regionalVocab")]
		private List<RegionalVocab> regionalVocab { get; set; }


		protected async override Task OnInitializedAsync()
		{
		}


		/// <summary>
		/// Entries are appended without clearing, so each call adds four more; the first-render
		/// guard in OnAfterRenderAsync limits it to a single call.
		/// </summary>
		private async Task loadActionList()
		{
			ActionItems.Add(new DropDownMenuItem() { Text = "Email" });
			ActionItems.Add(new DropDownMenuItem() { Text = "Phone" });
			ActionItems.Add(new DropDownMenuItem() { Text = "Delete" });
			ActionItems.Add(new DropDownMenuItem() { Text = "Clone" });
		}


		/// <summary>
		/// This reference is null until canshowcreate has caused CustomersCreate to render and its
		/// reference capture has run.
		/// </summary>
		private CustomersCreate custCreateDialog;
		[Parameter]
		public bool isVisExp { get; set; }

		private GenericEditListDialog<Job_Titles> jobTitlesDialog;

		private GenericEditListDialog<Regions> regionTitlesDialog;

		private GenericEditListDialog<Departments> departmentTitlesDialog;

		private AlertDialog AlertDialogs;

		private DropDownListField<Job_Titles> jobTitleDD;

		private DropDownListField<Regions> regionDD;

		private DropDownListField<Departments> departmentDD;

		private SfDialog DialogObj;

		/// <summary>
		/// This is the customer dropdown's createPressed callback. Only the value 0 opens the
		/// create dialog, and any other value is ignored.
		/// </summary>
		private async void createCalled(int args)
		{
			if (args == 0)
			{
				openCreateCust();
			}
		}

		/// <summary>
		/// Once set, the flag is not cleared anywhere in this component, so CustomersCreate stays
		/// in the tree for later openings.
		/// </summary>
		public bool canshowcreate;



		/// <summary>
		/// The flag is set first and a render is forced, so CustomersCreate gets added and
		/// custCreateDialog captured. The one-second delay gives that render time to finish before
		/// the dialog is opened with this contact's ID and full name.
		/// </summary>
		public async void openCreateCust()
		{
			canshowcreate = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(1000);
			custCreateDialog.openDialog(PageData.ContactID, PageData.Fullname);


			StateHasChanged();
		}

		/// <summary>
		/// CustomersCreate calls this after it closes. A non-null customer is linked to the contact
		/// first. The contact is then saved either way and reloaded from the server, which also
		/// rebuilds CustomersSuppliers so the customer dropdown shows the linked customer.
		/// </summary>
		public async void custCreated(bool refresh, Customers customer)
		{
			if (customer != null)
			{
				PageData.CustomerID = customer.CustomerID;
				PageData.Customer = customer;
			}
			await saveSubmit();
			await setDataForPage(selContact);
			StateHasChanged();
		}



		/// <summary>
		/// The first render invokes this delegate with true without a null check, so a parent must
		/// supply it.
		/// </summary>
		[Parameter]
		public Action<bool> startSpinner { get; set; }

		/// <summary>
		/// This is invoked from the Actions menu with the current ContactID; the parent performs
		/// the clone.
		/// </summary>
		[Parameter]
		public Action<bool, int?> callClone { get; set; }

		/// <summary>
		/// This is invoked from the Actions menu with the current ContactID; the parent performs
		/// the delete.
		/// </summary>
		[Parameter]
		public Action<bool, int?> callDelete { get; set; }

		public bool isLookingUp;

		private async Task loadMoreList() { StateHasChanged(); }



		private EditForm mainForm;
		private SfCheckBox<bool?> expanderCheckbox;
		public Customers_Contacts pageDataEntity;
		public ValidationMessage<Customers_Contacts> valMessage;
		private SfToast ToastObjE;
		private SfSpinner SpinnerObj;



		public bool firstNameField { get; set; }
		public bool isVisEx { get; set; }
		private void OnChangeHandler(ChangeArgs<bool> arg)
		{
			StateHasChanged();
		}

		private string textVal { get; set; }

		/// <summary>
		/// The returned attributes are spread onto the form's fieldset. Any EditContacts value
		/// other than true adds disabled=true, which the browser applies to the native controls
		/// inside the fieldset. With that permission the dictionary is empty and no attribute is
		/// written.
		/// </summary>
		private Dictionary<string, object> DisableFormFunction()
		{
			var attr = new Dictionary<string, object>();
			if (permMethods.Permission.EditContacts != true)
			{
				attr.Add("disabled", true);
			}
			return attr;
		}

		[CascadingParameter(Name = "configItems")]
		private controlsConfigTemp ccT { get; set; }


		/// <summary>
		/// This delegate is invoked without a null check by fieldUpdated and exvisCheckChanged,
		/// always with true.
		/// </summary>
		[Parameter]
		public Action<bool> fieldUpdatedCasc { get; set; }
		public void fieldUpdated(bool arg)
		{
			fieldUpdatedCasc(true);
		}

		/// <summary>
		/// Fields call this on blur with their EditContext and property name. A field identifier on
		/// PageData is built, and field-changed and validation-state-changed are raised so
		/// validators and message components on that context refresh for the field.
		/// </summary>
		public void setMessageStore(EditContext args, string fieldN)
		{
			// The FieldIdentifier constructor rejects a null field name, so this check is what
			// keeps a nameless blur from throwing.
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



		private async void onRowUsersChange(int args)
		{
			// Picking a customer row saves immediately, outside the form's validation; its box shows the picked
			// customer's name, so the pick fetches that customer as the contact's Customer.
			PageData.CustomerID = args;
			// Picking row 17, for example, requests /GetCustomerById?id=17. An ID of 0 or less
			// makes no request and sets Customer to null, while CustomerID still receives that
			// value.
			await httpService.setToken();
			PageData.Customer = args > 0 ? await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args, new System.Text.Json.JsonSerializerOptions { ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve }) : null;

			// The save runs outside the form's validation, so an otherwise invalid contact is
			// still sent.
			await saveSubmit();
			StateHasChanged();
		}

		public async void setFocusedJobTitles(bool args)
		{
		}

		public async void setFocusedRegions(bool args)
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



		public async void diagClosedAlert(bool args)
		{
			StateHasChanged();
		}


		/// <summary>
		/// The save shows the spinner if it has rendered, attaches the token, and PUTs the whole
		/// PageData graph to /UpdateContact. Failure is signalled only through the toast; the
		/// method returns true whenever it completes.
		/// </summary>
		private async Task<bool> saveSubmit()
		{
			if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }

			await httpService.setToken();
			// A default CancellationToken can never be cancelled, so the request runs until the
			// HttpClient itself completes or times out.
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			// With Preserve, repeated or circular references in the contact graph are written as
			// $id/$ref metadata instead of failing serialization. A fresh JsonSerializerOptions
			// also keeps the declared property casing and matches names case-sensitively.
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;

			var response = await _httpClient.PutAsJsonAsync<Customers_Contacts>("/UpdateContact", PageData, options, CancellationToken);
			// The server answers with a bare JSON boolean. false shows the error toast; the
			// spinner is hidden on both paths. A non-success status shows the error toast without
			// reading the body.
			if (!response.IsSuccessStatusCode || !await response.Content.ReadFromJsonAsync<bool>(options))
			{
				await ToastObjE.ShowAsync();
				if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
			}
			else
			{
				if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
			}
			Console.WriteLine("OnValidSubmit");
			return true;
		}

		/// <summary>
		/// EditForm calls this only after validation passes. It is wrapped as a plain Action, so
		/// the EditContext argument is dropped.
		/// </summary>
		private async void HandleValidSubmit()
		{
			await saveSubmit();
			Console.WriteLine("OnValidSubmit");
		}

		/// <summary>
		/// An invalid submit saves nothing; it only writes to the console.
		/// </summary>
		private async void HandleInValidSubmit()
		{
			Console.WriteLine("OnInvalidValidSubmit");
		}

		private bool avoidSaveOnEnter;
		/// <summary>
		/// Only the Enter key sets the flag, and other keys leave it unchanged.
		/// </summary>
		public async void keypressH(KeyboardEventArgs args)
		{
			if (args.Key == "Enter") { avoidSaveOnEnter = true; }
		}



		public bool CanRenderDetails;
		[CascadingParameter]
		private Task<AuthenticationState> authenticationStateTask { get; set; }

		[Parameter]
		public bool ExpanderChangedd { get; set; }

		/// <summary>
		/// The contact loaded on the first render and again after a customer is created. Changing
		/// this parameter later does not reload by itself, because OnParametersSetAsync only copies
		/// isEditing.
		/// </summary>
		[Parameter]
		public int selContact { get; set; }

		private bool selDD = false;
		private int?[]? selectVals;


		/// <summary>
		/// Loading happens only on the first render. Until setDataForPage completes, notloaded is
		/// still true and the page renders the Skeleton; clearing it and calling StateHasChanged
		/// swaps in the form.
		/// </summary>
		protected async override Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				ObjectReference = DotNetObjectReference.Create(this);
				isVisEx = isVisExp;
				CanRenderDetails = true;
				Console.WriteLine("initcontdetails");
				// This clears a true value locally; a later parameter update from the parent can
				// set it again.
				if (ExpanderChangedd == true) { ExpanderChangedd = false; }



				await loadActionList();
				await loadMoreList();

				// The parent is told that loading has started before the awaited fetches begin.
				startSpinner(true);
				await setDataForPage(selContact);
				notloaded = false;
				StateHasChanged();
			}
		}

		[CascadingParameter(Name = "layoutID")]
		private string layoutID { get; set; }

		public async void setFocused(bool args)
		{
		}

		/// <summary>
		/// This follows the same pattern as openCreateCust: it sets rendertitles, forces a render
		/// so the job-title dialog is created and jobTitlesDialog captured, waits one second, then
		/// opens it with the current _jobTitles.
		/// </summary>
		public async void editJobtitle(string args)
		{
			rendertitles = true;
			await InvokeAsync(StateHasChanged);
			await Task.Delay(1000);

			jobTitlesDialog.openDialog(1, _jobTitles);
			StateHasChanged();
		}

		/// <summary>
		/// The contact's hierarchy lookups are rebuilt from the selected definition IDs, and a null
		/// array clears them. One request is made per ID, even for repeats, and nothing is saved
		/// here: the change reaches the server only on the next save. For example, [4, 4, 7] makes
		/// three requests but leaves two lookups, provided the server returns definitions 4 and 7.
		/// </summary>
		public async void hierarchySet(int?[]? args)
		{
			await SpinnerObj.ShowAsync();
			// The spinner is already visible during this two-second pause, before any list change
			// or request happens.
			await Task.Delay(2000);
			if (args == null)
			{
				PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
			}
			else
			{
				PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
				foreach(int HCLID in args)
				{
					await httpService.setToken();
					CancellationToken CancellationToken = new CancellationToken();
					var options = new System.Text.Json.JsonSerializerOptions();
					options.PropertyNameCaseInsensitive = false;
					options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
					options.MaxDepth = 128;
					var HCD = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), options, CancellationToken);
					HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
					// Only an exact Customers_Contacts instance has its ContactID and definition
					// ID copied onto the lookup. For any other runtime type the lookup keeps
					// default values, and the duplicate check below compares those defaults.
					if (PageData.GetType() == typeof(Customers_Contacts)) 
					{ HCL.ContactID = PageData.ContactID; HCL.CompanyHierarchyDefinitionsID = HCD.HierarchyDefinitionID; }
					//Undgå duplikerede ids i listen.
					if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
					{ PageData.HierarchyCompanyLookup.Add(HCL); }
				}
			}
			await SpinnerObj.HideAsync();
		}



		/// <summary>
		/// When true, the job-title list dialog is rendered. It is set by editJobtitle and stays
		/// set afterward.
		/// </summary>
		public bool rendertitles;

		/// <summary>
		/// This mirrors editJobtitle for regions, using rendertitlesDialog, regionTitlesDialog and
		/// _regions.
		/// </summary>
		public async void editRegion(string args)
		{
			rendertitlesDialog = true;

			await InvokeAsync(StateHasChanged);
			await Task.Delay(1000);

			regionTitlesDialog.openDialog(1, _regions);
			StateHasChanged();
		}

		/// <summary>
		/// When true, the region list dialog is rendered; despite its name, it does not control the
		/// job-title dialog.
		/// </summary>
		public bool rendertitlesDialog;

		/// <summary>
		/// This mirrors editJobtitle for departments, using renderdepDialog, departmentTitlesDialog
		/// and _departments.
		/// </summary>
		public async void editDepartment(string args)
		{
			renderdepDialog = true;

			await InvokeAsync(StateHasChanged);
			await Task.Delay(1000);

			departmentTitlesDialog.openDialog(1, _departments);
			StateHasChanged();
		}

		public bool renderdepDialog;

		public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

		/// <summary>
		/// A new ObservableCollection replaces the old one rather than being refilled. A dropdown
		/// still holding the old instance therefore needs the new one handed over explicitly, which
		/// the dialog-closed handlers do. A JSON null body makes the ObservableCollection
		/// constructor throw ArgumentNullException.
		/// </summary>
		public async Task setJobTitles()
		{
			await httpService.setToken();

			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var jobstitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, CancellationToken);
			_jobTitles = new ObservableCollection<Job_Titles>(jobstitles);
		}

		/// <summary>
		/// After the list dialog closes, the edited list is fetched again and passed to the
		/// job-title dropdown through its triggerBinding2 method, because the instance the dropdown
		/// holds has just been replaced.
		/// </summary>
		public async void jobtitlesDialogClosed(bool args)
		{
			await setJobTitles();

			jobTitleDD.triggerBinding2(_jobTitles);

		}

		public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
		/// <summary>
		/// This works the same way as setJobTitles, replacing _regions with a fresh collection from
		/// /GetRegions.
		/// </summary>
		public async Task setRegions()
		{
			await httpService.setToken();
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, CancellationToken);
			_regions = new ObservableCollection<Regions>(regions);
		}

		/// <summary>
		/// The region dropdown receives the refreshed collection directly, because the old instance
		/// it holds was just replaced.
		/// </summary>
		public async void regionsDialogClosed(bool args)
		{
			await setRegions();
			regionDD.triggerBinding2(_regions);
		}

		public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
		/// <summary>
		/// This works the same way as setJobTitles, replacing _departments with a fresh collection
		/// from /GetDepartments.
		/// </summary>
		public async Task setDepartments()
		{
			await httpService.setToken();
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var deps = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, CancellationToken);
			_departments = new ObservableCollection<Departments>(deps);
		}

		/// <summary>
		/// The department dropdown receives the refreshed collection directly, because the old
		/// instance it holds was just replaced.
		/// </summary>
		public async void departmentsDialogClosed(bool args)
		{
			await setDepartments();
			departmentDD.triggerBinding2(_departments);
		}



		public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<DefaultContactsPhoneMethods>();
		/// <summary>
		/// The phone-method list is fetched with the other lookups. Its dropdown has canEdit false,
		/// so it is refreshed only on load.
		/// </summary>
		public async Task setDefaultContactPhoneMethods()
		{
			await httpService.setToken();
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var data = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>("/GetDefaultContactPhones", options, CancellationToken);
			_defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(data);
		}

		public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new ObservableCollection<DefaultContactsEmailMethods>();
		/// <summary>
		/// This works the same way as the other lookup loaders, replacing
		/// _defaultContactEmailMethods from /GetDefaultContactEmails.
		/// </summary>
		public async Task setDefaultContactEmailMethods()
		{
			await httpService.setToken();
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var data = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>("/GetDefaultContactEmails", options, CancellationToken);
			_defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(data);
		}



		/// <summary>
		/// The action is chosen by comparing the clicked item's Text to the same literals
		/// loadActionList uses. Email and Phone check only for null, so an empty but non-null value
		/// still navigates to a bare "mailto:" or "tel:" link.
		/// </summary>
		public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
		{
			if (args.Item.Text == "Email")
			{
				if (PageData.WorkEmail != null)
				{
					await NavigateToUrlAsync("mailto:" + PageData.WorkEmail, true);
				}
				else
				{
					AlertDialogs.openDialog("Empty Email", "No email has been entered.");
				}
			}
			if (args.Item.Text == "Phone")
			{
				if (PageData.WorkPhone != null)
				{
					await NavigateToUrlAsync("tel:" + PageData.WorkPhone, true);
				}
				else
				{
					AlertDialogs.openDialog("Empty Phone", "No phone number has been entered.");
				}
			}
			if (args.Item.Text == "Delete")
			{
				callDelete(true, PageData.ContactID);
			}
			if (args.Item.Text == "Clone")
			{
				callClone(true, PageData.ContactID);
			}
		}


		/// <summary>
		/// A new instance is created on each JS navigation, and DisposeAsync disposes only the one
		/// held when the component goes away.
		/// </summary>
		public ScreenSizeJSInterop JSscreen { get; set; }

		/// <summary>
		/// On Android or iOS, or whenever openInNewTab is true, the URL goes to the JS interop
		/// openLink helper; otherwise NavigationManager navigates in-app. MoreClick always passes
		/// true, so mailto and tel links always take the interop path.
		/// </summary>
		public async Task NavigateToUrlAsync(string url, bool openInNewTab)
		{
			if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
			{
				JSscreen = new ScreenSizeJSInterop(JsRuntime);
				await JSscreen.openLink(url, "_self");
			}
			else if (openInNewTab)
			{
				JSscreen = new ScreenSizeJSInterop(JsRuntime);
				await JSscreen.openLink(url, "_self");
			}
			else
			{
				NavigationManager.NavigateTo(url, forceLoad: false, replace: false);
			}
		}


		[Parameter]
		public Action<bool, string> expanderChanged { get; set; }

		[Parameter]
		public Action<bool> tabRefresh { get; set; }




		public async void tabSelected()
		{
		}

		public async void tabSelectedReload()
		{
		}



		public int? selectedContactsid { get; set; }

		/// <summary>
		/// The full contact is fetched and the customer dropdown's source is rebuilt. Both cached
		/// lists are cleared before the result is checked, so a null result leaves them empty while
		/// PageData stays as it was. Return value is true whenever the method finishes.
		/// </summary>
		public async Task<bool> setDataForPage(int selectedContactsidi)
		{
			await httpService.setToken();
			CancellationToken CancellationToken = new CancellationToken();
			var options = new System.Text.Json.JsonSerializerOptions();
			options.PropertyNameCaseInsensitive = false;
			options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
			options.MaxDepth = 128;
			var selectedContactsData = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + selectedContactsidi, options, CancellationToken);
			CustomersSuppliers.Clear();
			HierarchyDefs.Clear();
			if (selectedContactsData != null)
			{
				// The entry is built only when both the foreign key and the loaded Customer object
				// are present. A contact with a CustomerID but no included Customer leaves the
				// dropdown source empty.
				if (selectedContactsData.CustomerID != null && selectedContactsData.Customer != null)
				{
					// The dropdown's data source holds at most this one summary of the linked
					// customer, so the current selection can be displayed without loading all
					// customers.
					MiniCustomer mcu = new MiniCustomer();
					mcu.CustomerRef = selectedContactsData.Customer.CustomerRef;
					mcu.CustomerName = selectedContactsData.Customer.CustomerNameFull;
					mcu.BillingAddress1 = selectedContactsData.Customer.BillingAddress1;
					mcu.BillingEmail = selectedContactsData.Customer.BillingEmail;
					mcu.CustomerID = selectedContactsData.Customer.CustomerID;
					mcu.BillingZipCode = selectedContactsData.Customer.BillingZipCode;
					mcu.Phone = selectedContactsData.Customer.Phone;
					CustomersSuppliers.Add(mcu);
				}
			}
			// This compares references, so a freshly deserialized contact always differs and the
			// dropdown sources are refetched on every load. If the server returns null, PageData
			// keeps its current value.
			if (selectedContactsData != null && PageData != selectedContactsData)
			{
				await setDataSources(selectedContactsData);
			}
			return true;
		}

		/// <summary>
		/// Each parameter update copies the cascaded editing flag into _isEditing, which is what
		/// BuildForm and AddFieldOrRename read while rendering.
		/// </summary>
		protected async override Task OnParametersSetAsync()
		{ _isEditing = isEditing; }

		[CascadingParameter(Name = "_isEditing")]
		private bool isEditing { get; set; }

		private bool _isEditing { get; set; }
		[Parameter]
		public string PanelGUID { get; set; }

		private bool _isEnterprise { get; set; }
		private bool _isHierarchy { get; set; }



		/// <summary>
		/// Permission.EditContacts, isAdmin and GetCustomerNewP are read during every render, so
		/// this service must be ready before the first render.
		/// </summary>
		[Inject]
		public PermissionsMethodsClient permMethods { get; set; }

		[Inject]
		public NavigationManager NavigationManager { get; set; }
		[Inject]
		public IJSRuntime JsRuntime { get; set; }

		/// <summary>
		/// This is passed to CustomersCreate as its profileData parameter.
		/// </summary>
		public ProfileData profileData { get; set; }

		[Parameter]
		public Action<bool> contactCreated { get; set; }

		[Inject]
		public ILocalStorageService localStorage { get; set; }

		[Inject]
		private HttpService httpService { get; set; }

		[Inject]
		private HttpClient _httpClient { get; set; }







		/// <summary>
		/// All five lookup lists are loaded before PageData is swapped. The next render therefore
		/// shows the new contact with dropdown sources already in place. If any fetch throws, the
		/// previous contact stays in PageData.
		/// </summary>
		public async Task<bool> setDataSources(Customers_Contacts selectedContacts)
		{
			await setDropdownSources();
			PageData = selectedContacts;
			return true;
		}

		/// <summary>
		/// The five lookup requests run one after another, each waiting for the previous one to
		/// finish.
		/// </summary>
		public async Task<bool> setDropdownSources()
		{
			await setJobTitles();
			await setRegions();
			await setDepartments();
			await setDefaultContactPhoneMethods();
			await setDefaultContactEmailMethods();
			return true;
		}

		/// <summary>
		/// Only the contact is replaced with a blank one; the lookup lists and CustomersSuppliers
		/// stay as they were.
		/// </summary>
		public void clearDataSource()
		{
			Customers_Contacts cnt = new Customers_Contacts();
			PageData = cnt;
		}

		/// <summary>
		/// isVisEx is toggled instead of being set from args.Checked. The parent is told the new
		/// checked state with this panel's PanelGUID only when the value is non-null.
		/// fieldUpdatedCasc is then signalled either way.
		/// </summary>
		public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
		{
			isVisEx = !isVisEx;
			if (args.Checked != null)
			{expanderChanged(args.Checked.Value, PanelGUID);}
			fieldUpdatedCasc(true);
			StateHasChanged();
		}

		/// <summary>
		/// This releases the interop reference on its own, without clearing any of the cached
		/// lists.
		/// </summary>
		public async void DisposeOld()
		{
			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}
		}

		/// <summary>
		/// The component draws, in order: the error toast, any list dialogs already requested, the
		/// alert dialog, the customer-create dialog when requested, the spinner, then either the
		/// Skeleton or the actions menu and form, and finally trailing markup and the style block.
		/// Sequence numbers are fixed literals, so the diff can match each branch across renders as
		/// the flags change.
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
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastContent =>
			{
				toastContent.OpenComponent<ToastAnimationSettings>(0);
				toastContent.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
				{
					animation.OpenComponent<ToastShowAnimationSettings>(0);
					animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
					animation.CloseComponent();
					animation.OpenComponent<ToastHideAnimationSettings>(2);
					animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
					animation.CloseComponent();
				}));
				toastContent.CloseComponent();
				toastContent.OpenComponent<ToastPosition>(2);
				toastContent.AddComponentParameter(3, "X", "Right");
				toastContent.CloseComponent();
			}));
			// The captured toast is the one saveSubmit shows on a failed save.
			builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
			builder.CloseComponent();

			if (rendertitles)
			{
				builder.OpenComponent<GenericEditListDialog<Job_Titles>>(10);
				builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(jobtitlesDialogClosed));
				builder.AddComponentReferenceCapture(12, value => jobTitlesDialog = (GenericEditListDialog<Job_Titles>)value);
				builder.CloseComponent();
			}
			if (rendertitlesDialog)
			{
				builder.OpenComponent<GenericEditListDialog<Regions>>(13);
				builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(regionsDialogClosed));
				builder.AddComponentReferenceCapture(15, value => regionTitlesDialog = (GenericEditListDialog<Regions>)value);
				builder.CloseComponent();
			}
			if (renderdepDialog)
			{
				builder.OpenComponent<GenericEditListDialog<Departments>>(16);
				builder.AddComponentParameter(17, "dialogClosed", new Action<bool>(departmentsDialogClosed));
				builder.AddComponentReferenceCapture(18, value => departmentTitlesDialog = (GenericEditListDialog<Departments>)value);
				builder.CloseComponent();
			}

			builder.OpenComponent<AlertDialog>(19);
			builder.AddComponentParameter(20, "dialogClosed", new Action<bool>(diagClosedAlert));
			builder.AddComponentReferenceCapture(21, value => AlertDialogs = (AlertDialog)value);
			builder.CloseComponent();

			// The create dialog receives the same two lists under the same cascade names this
			// component receives.
			if (canshowcreate)
			{
				builder.OpenComponent<CascadingValue<List<RenameField>>>(22);
				builder.AddComponentParameter(23, "Value", renameFields);
				builder.AddComponentParameter(24, "Name", "renameFields");
				builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(renameScope =>
				{
					renameScope.OpenComponent<CascadingValue<List<RegionalVocab>>>(0);
					renameScope.AddComponentParameter(1, "Value", regionalVocab);
					renameScope.AddComponentParameter(2, "Name", "regionalVocab");
					renameScope.AddComponentParameter(3, "ChildContent", (RenderFragment)(vocabScope =>
					{
						vocabScope.OpenComponent<CustomersCreate>(0);
						vocabScope.AddComponentParameter(1, "profileData", profileData);
						vocabScope.AddComponentParameter(2, "contactCreated", new Action<bool, Customers>(custCreated));
						vocabScope.AddComponentReferenceCapture(3, value => custCreateDialog = (CustomersCreate)value);
						vocabScope.CloseComponent();
					}));
					renameScope.CloseComponent();
				}));
				builder.CloseComponent();
			}

			builder.AddMarkupContent(26, "<div id=\"containerSpin\"></div>\n");
			builder.OpenComponent<SfSpinner>(27);
			builder.AddComponentParameter(28, "Size", "80");
			builder.AddAttribute(29, "ChildContent", (RenderFragment)(spinnerContent =>
			{
				spinnerContent.OpenComponent<SpinnerTemplates>(0);
				spinnerContent.AddAttribute(1, "Template", (RenderFragment)(template =>
				{
					template.OpenComponent<CubeLoader>(0);
					template.CloseComponent();
				}));
				spinnerContent.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(30, value => SpinnerObj = (SfSpinner)value);
			builder.CloseComponent();

			// notloaded stays true until the first load completes, so the form never renders
			// against the initial empty PageData.
			if (notloaded)
			{
				builder.OpenComponent<Skeleton>(31);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenElement(32, "div");
				builder.AddAttribute(33, "id", "targetDetailsPage");
				builder.OpenElement(34, "div");
				builder.AddAttribute(35, "class", "row mt-3 ml-1");
				builder.OpenComponent<SfDropDownButton>(36);
				builder.AddComponentParameter(37, "Content", "Actions");
				builder.AddComponentParameter(38, "Items", ActionItems);
				builder.AddAttribute(39, "ChildContent", (RenderFragment)(buttonContent =>
				{
					buttonContent.OpenComponent<DropDownButtonEvents>(0);
					// The menu selection is wrapped in an EventCallback with this component as
					// receiver, so a re-render follows once MoreClick returns.
					buttonContent.AddComponentParameter(1, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, new Action<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(MoreClick)));
					buttonContent.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();

				builder.OpenComponent<EditForm>(40);
				// Replacing PageData gives EditForm a new Model reference, and EditForm then
				// builds a fresh EditContext for it.
				builder.AddComponentParameter(41, "Model", PageData);
				builder.AddComponentParameter(42, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
				builder.AddComponentParameter(43, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
				// EditForm has no parameter by this name, so the handler lands in its captured
				// extra attributes and is rendered on the form element.
				builder.AddComponentParameter(44, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
				// The form content ignores the EditContext argument; fields reach the context
				// through the cascade EditForm provides.
				builder.AddAttribute(45, "ChildContent", (RenderFragment<EditContext>)(context => formContent => BuildForm(formContent)));
				builder.AddComponentReferenceCapture(46, value => mainForm = (EditForm)value);
				builder.CloseComponent();
				// This closes the targetDetailsPage div opened before the actions row.
				builder.CloseElement();
			}

			builder.AddMarkupContent(47, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
			// The style block is emitted as page markup, so its rules, including overflow hidden
			// on html and body, apply to the whole document while this component is shown.
			builder.AddMarkupContent(48, PageStyle);
		}

		/// <summary>
		/// The form is wrapped in a fieldset whose disabled state follows DisableFormFunction.
		/// Fields are laid out two per row through AddFieldOrRename, with the lookup dropdowns
		/// inside a "More" accordion. The Save button and validation summary appear only outside
		/// editing mode.
		/// </summary>
		private void BuildForm(RenderTreeBuilder form)
		{
			form.OpenElement(0, "fieldset");
			form.AddMultipleAttributes(1, DisableFormFunction());
			form.OpenComponent<FluentValidator>(2);
			form.CloseComponent();
			form.OpenElement(3, "div");
			form.AddAttribute(4, "class", "container-fluid");

			form.OpenElement(5, "div");
			form.AddAttribute(6, "class", "row mt-3");
			// AddTextBox uses sequence numbers 0 to 9 inside this region, so the validation
			// message continues at 10 and 11.
			AddFieldOrRename(form, 7, "Prefix", "Salutation", field =>
			{
				AddTextBox(field, "Prefix", "Salutation", PageData.Prefix, value => PageData.Prefix = value);
				field.OpenComponent<ValidationMessage<string>>(10);
				field.AddComponentParameter(11, "For", (Expression<Func<string>>)(() => PageData.Prefix));
				field.CloseComponent();
			});
			AddFieldOrRename(form, 8, "CustomerID", "Parent Customer/Site", AddCustomerField);
			form.CloseElement();

			form.OpenElement(9, "div");
			form.AddAttribute(10, "class", "row mt-3");
			// Each text box writes its value straight into PageData. Nothing is sent until the
			// form is submitted or a customer is picked.
			AddFieldOrRename(form, 11, "Firstname", "First Name", field => AddTextBox(field, "Firstname", "First Name", PageData.Firstname, value => PageData.Firstname = value));
			AddFieldOrRename(form, 12, "Surname", "Last Name", field => AddTextBox(field, "Surname", "Last Name", PageData.Surname, value => PageData.Surname = value));
			form.CloseElement();

			form.OpenElement(13, "div");
			form.AddAttribute(14, "class", "row mt-3");
			AddFieldOrRename(form, 15, "WorkPhone", "Phone", field => AddTextBox(field, "WorkPhone", "Phone", PageData.WorkPhone, value => PageData.WorkPhone = value));
			AddFieldOrRename(form, 16, "MobilePhone", "Mobile Phone", field => AddTextBox(field, "MobilePhone", "Mobile Phone", PageData.MobilePhone, value => PageData.MobilePhone = value));
			form.CloseElement();

			form.OpenElement(17, "div");
			form.AddAttribute(18, "class", "row mt-3");
			AddFieldOrRename(form, 19, "WorkFax", "Fax", field => AddTextBox(field, "WorkFax", "Fax", PageData.WorkFax, value => PageData.WorkFax = value));
			AddFieldOrRename(form, 20, "WorkEmail", "Email", field => AddTextBox(field, "WorkEmail", "Email", PageData.WorkEmail, value => PageData.WorkEmail = value));
			form.CloseElement();

			form.OpenElement(21, "div");
			form.AddAttribute(22, "class", "row mt-3");
			// The dropdowns whose references the dialog-closed handlers use are rendered inside
			// this accordion's content.
			form.OpenComponent<SfAccordion>(23);
			form.AddComponentParameter(24, "LoadOnDemand", false);
			form.AddAttribute(25, "ChildContent", (RenderFragment)(accordion =>
			{
				accordion.OpenComponent<AccordionItems>(0);
				accordion.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
				{
					items.OpenComponent<AccordionEvents>(0);
					items.CloseComponent();
					items.OpenComponent<AccordionItem>(1);
					items.AddAttribute(2, "HeaderTemplate", (RenderFragment)(header => header.AddMarkupContent(0, "<div style=\"color: white\">More</div>")));
					items.AddAttribute(3, "ContentTemplate", (RenderFragment)BuildMoreSection);
					items.CloseComponent();
				}));
				accordion.CloseComponent();
			}));
			form.AddComponentReferenceCapture(26, value => adddsExpander = (SfAccordion)value);
			form.CloseComponent();
			form.CloseElement();

			form.CloseElement();

			if (!_isEditing)
			{
				form.OpenElement(27, "div");
				// Mobile platforms get a different container class for the button row.
				form.AddAttribute(28, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
				// A native submit button makes EditForm validate, then call HandleValidSubmit or
				// HandleInValidSubmit.
				form.AddMarkupContent(29, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
				form.OpenComponent<ValidationSummary>(30);
				form.CloseComponent();
				form.CloseElement();
			}
			form.CloseElement();
		}

		/// <summary>
		/// Four dropdowns each write the chosen ID into PageData via CustomDropDownValueChanged and
		/// call setMessageStore on blur. The first three also receive an editCalled handler that
		/// opens the matching list dialog. The default-phone dropdown instead has canEdit false and
		/// a clear button.
		/// </summary>
		private void BuildMoreSection(RenderTreeBuilder section)
		{
			section.OpenElement(0, "div");
			section.AddAttribute(1, "class", "row mt-3 ml-1");
			AddFieldOrRename(section, 2, "JobTitleID", "Job Title", field =>
			{
				field.OpenComponent<DropDownListField<Job_Titles>>(0);
				field.AddComponentParameter(1, "entityType", PageData.GetType());
				field.AddComponentParameter(2, "Disabled", permMethods.Permission.EditContacts);
				field.AddComponentParameter(3, "regionalVocab", regionalVocab);
				field.AddComponentParameter(4, "renameFields", renameFields);
				field.AddComponentParameter(5, "nameOfString", "JobTitleID");
				// Each render passes whichever collection _jobTitles currently holds, so a
				// replaced list reaches the dropdown on the next render as well as through
				// triggerBinding2.
				field.AddComponentParameter(6, "DataSource", _jobTitles);
				field.AddComponentParameter(7, "itemText", "JobTitle");
				field.AddComponentParameter(8, "itemValue", "ID");
				field.AddComponentParameter(9, "focussedPassMS", new Action<bool>(setFocusedJobTitles));
				field.AddComponentParameter(10, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				field.AddComponentParameter(11, "editCalled", new Action<string>(editJobtitle));
				field.AddComponentParameter(12, "defaultNameOfString", "Job Title");
				field.AddComponentParameter(13, "CustomDropDownValue", PageData.JobTitleID);
				field.AddComponentParameter(14, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.JobTitleID = value)));
				// The dialog-closed handler needs this captured reference to push the refreshed
				// list.
				field.AddComponentReferenceCapture(15, value => jobTitleDD = (DropDownListField<Job_Titles>)value);
				field.CloseComponent();
			});
			AddFieldOrRename(section, 3, "RegionID", "Region", field =>
			{
				field.OpenComponent<DropDownListField<Regions>>(0);
				field.AddComponentParameter(1, "entityType", PageData.GetType());
				field.AddComponentParameter(2, "Disabled", permMethods.Permission.EditContacts);
				field.AddComponentParameter(3, "regionalVocab", regionalVocab);
				field.AddComponentParameter(4, "renameFields", renameFields);
				field.AddComponentParameter(5, "nameOfString", "RegionID");
				field.AddComponentParameter(6, "DataSource", _regions);
				field.AddComponentParameter(7, "itemText", "Name");
				field.AddComponentParameter(8, "itemValue", "RegionID");
				field.AddComponentParameter(9, "focussedPassMS", new Action<bool>(setFocusedRegions));
				field.AddComponentParameter(10, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				field.AddComponentParameter(11, "editCalled", new Action<string>(editRegion));
				field.AddComponentParameter(12, "defaultNameOfString", "Region");
				field.AddComponentParameter(13, "CustomDropDownValue", PageData.RegionID);
				field.AddComponentParameter(14, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.RegionID = value)));
				field.AddComponentReferenceCapture(15, value => regionDD = (DropDownListField<Regions>)value);
				field.CloseComponent();
			});
			section.CloseElement();

			section.OpenElement(4, "div");
			section.AddAttribute(5, "class", "row mt-3 ml-1");
			AddFieldOrRename(section, 6, "DepartmentID", "Departments", field =>
			{
				field.OpenComponent<DropDownListField<Departments>>(0);
				field.AddComponentParameter(1, "entityType", PageData.GetType());
				field.AddComponentParameter(2, "Disabled", permMethods.Permission.EditContacts);
				field.AddComponentParameter(3, "regionalVocab", regionalVocab);
				field.AddComponentParameter(4, "renameFields", renameFields);
				field.AddComponentParameter(5, "nameOfString", "DepartmentID");
				field.AddComponentParameter(6, "DataSource", _departments);
				field.AddComponentParameter(7, "itemText", "Department");
				field.AddComponentParameter(8, "itemValue", "DepartmentID");
				field.AddComponentParameter(9, "focussedPassMS", new Action<bool>(setFocusedDepartments));
				field.AddComponentParameter(10, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				field.AddComponentParameter(11, "editCalled", new Action<string>(editDepartment));
				field.AddComponentParameter(12, "defaultNameOfString", "Departments");
				field.AddComponentParameter(13, "CustomDropDownValue", PageData.DepartmentID);
				field.AddComponentParameter(14, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.DepartmentID = value)));
				field.AddComponentReferenceCapture(15, value => departmentDD = (DropDownListField<Departments>)value);
				field.CloseComponent();
			});
			AddFieldOrRename(section, 7, "DefaultPhone", "Default Contact Phone", field =>
			{
				field.OpenComponent<DropDownListField<DefaultContactsPhoneMethods>>(0);
				field.AddComponentParameter(1, "entityType", PageData.GetType());
				field.AddComponentParameter(2, "showClear", true);
				field.AddComponentParameter(3, "Disabled", permMethods.Permission.EditContacts);
				field.AddComponentParameter(4, "regionalVocab", regionalVocab);
				field.AddComponentParameter(5, "renameFields", renameFields);
				field.AddComponentParameter(6, "nameOfString", "DefaultPhone");
				field.AddComponentParameter(7, "DataSource", _defaultContactPhoneMethods);
				field.AddComponentParameter(8, "itemText", "Text");
				field.AddComponentParameter(9, "itemValue", "ID");
				field.AddComponentParameter(10, "canEdit", false);
				field.AddComponentParameter(11, "focussedPassMS", new Action<bool>(setFocusedDefaultPhone));
				field.AddComponentParameter(12, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				field.AddComponentParameter(13, "defaultNameOfString", "Preferred contact method");
				field.AddComponentParameter(14, "CustomDropDownValue", PageData.DefaultPhone);
				field.AddComponentParameter(15, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.DefaultPhone = value)));
				field.CloseComponent();
			});
			section.CloseElement();
		}

		/// <summary>
		/// The customer picker shows the linked customer's name, or an empty string when none is
		/// loaded. It has two change paths: CValueChanged runs onRowUsersChange, which fetches the
		/// customer and saves, while CustomCustDropValueChanged only sets CustomerID. A validation
		/// message for CustomerID follows the picker.
		/// </summary>
		private void AddCustomerField(RenderTreeBuilder field)
		{
			field.OpenComponent<CustSupDropDownListField>(0);
			field.AddComponentParameter(1, "BrowseDescription", PageData.Customer != null ? PageData.Customer.CustomerName : "");
			field.AddComponentParameter(2, "jobType", 0);
			field.AddComponentParameter(3, "Disabled", permMethods.Permission.EditContacts);
			field.AddComponentParameter(4, "createPressed", new Action<int>(createCalled));
			// The create option in the picker depends on the customer-creation permission from the
			// permissions service.
			field.AddComponentParameter(5, "canCreate", permMethods.GetCustomerNewP());
			field.AddComponentParameter(6, "entityType", PageData.GetType());
			field.AddComponentParameter(7, "regionalVocab", regionalVocab);
			field.AddComponentParameter(8, "searchT", (searchType?)default(searchType));
			field.AddComponentParameter(9, "CValueChanged", new Action<int>(onRowUsersChange));
			field.AddComponentParameter(10, "renameFields", renameFields);
			field.AddComponentParameter(11, "nameOfString", "CustomerID");
			field.AddComponentParameter(12, "DataSource", CustomersSuppliers);
			field.AddComponentParameter(13, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
			field.AddComponentParameter(14, "defaultNameOfString", "Parent Customer/Site");
			field.AddComponentParameter(15, "pageData", PageData);
			field.AddComponentParameter(16, "CustomCustDropValue", PageData.CustomerID);
			field.AddComponentParameter(17, "CustomCustDropValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.CustomerID = value)));
			field.CloseComponent();
			field.OpenComponent<ValidationMessage<int?>>(18);
			field.AddComponentParameter(19, "For", (Expression<Func<int?>>)(() => PageData.CustomerID));
			field.CloseComponent();
		}

		/// <summary>
		/// The text box uses sequence numbers 0 to 9 of the caller's region, so callers that add
		/// more content after it must start at 10. Because valueChanged is wrapped with this
		/// component as receiver, every edit also re-renders the page.
		/// </summary>
		private void AddTextBox(RenderTreeBuilder field, string fieldName, string defaultName, string value, Action<string> valueChanged)
		{
			field.OpenComponent<TextboxField>(0);
			field.AddComponentParameter(1, "entityType", PageData.GetType());
			field.AddComponentParameter(2, "regionalVocab", regionalVocab);
			field.AddComponentParameter(3, "Disabled", permMethods.Permission.EditContacts);
			field.AddComponentParameter(4, "renameFields", renameFields);
			field.AddComponentParameter(5, "nameOfString", fieldName);
			field.AddComponentParameter(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
			field.AddComponentParameter(7, "defaultNameOfString", defaultName);
			field.AddComponentParameter(8, "CustomTextValue", value);
			field.AddComponentParameter(9, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
			field.CloseComponent();
		}

		/// <summary>
		/// Each field sits in its own region, so every call can reuse the same inner sequence
		/// numbers without clashing. Outside editing mode the field itself is rendered. In editing
		/// mode admins get a RenameFieldGen for the field's name instead, and non-admins get
		/// nothing, so the field disappears.
		/// </summary>
		private void AddFieldOrRename(RenderTreeBuilder builder, int sequence, string fieldName, string renameDefault, RenderFragment field)
		{
			builder.OpenRegion(sequence);
			if (!_isEditing)
			{
				builder.AddContent(0, field);
			}
			else if (permMethods.isAdmin())
			{
				builder.OpenElement(1, "div");
				builder.AddAttribute(2, "class", "col-md");
				builder.OpenComponent<RenameFieldGen>(3);
				builder.AddComponentParameter(4, "updatedField", new Action<bool>(fieldUpdated));
				builder.AddComponentParameter(5, "entityType", PageData.GetType());
				builder.AddComponentParameter(6, "regionalVocab", regionalVocab);
				builder.AddComponentParameter(7, "renameFields", renameFields);
				builder.AddComponentParameter(8, "defaultValue", renameDefault);
				builder.AddComponentParameter(9, "nameOfString", fieldName);
				builder.CloseComponent();
				builder.CloseElement();
			}
			builder.CloseRegion();
		}

		/// <summary>
		/// Markup appended at the end of every render; the toast classes here colour the error
		/// toast, whose CssClass is ToastTopE.
		/// </summary>
		private const string PageStyle = @"<style>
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


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>";

		/// <summary>
		/// The last JS interop helper is disposed, then every cached list is emptied and the .NET
		/// object reference is released.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			if (JSscreen != null)
			{
				await JSscreen.DisposeAsync();
			}
			ActionItems.Clear();
			_jobTitles.Clear();
			_regions.Clear();
			_departments.Clear();
			_defaultContactPhoneMethods.Clear();
			_defaultContactEmailMethods.Clear();
			CustomersSuppliers.Clear();
			HierarchyDefs.Clear();
			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}
		}

		/// <summary>
		/// This clears the same lists and releases the same reference as DisposeAsync, but it does
		/// not dispose JSscreen.
		/// </summary>
		public async void Dispose()
		{
			ActionItems.Clear();
			_jobTitles.Clear();
			_regions.Clear();
			_departments.Clear();
			_defaultContactPhoneMethods.Clear();
			_defaultContactEmailMethods.Clear();
			CustomersSuppliers.Clear();
			HierarchyDefs.Clear();
			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}
		}

		public string defVal = "";
		public string nameOfString = "";

		/// <summary>
		/// This is the customer dropdown's data source. setDataForPage rebuilds it with at most one
		/// entry, the contact's current customer.
		/// </summary>
		public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
		/// <summary>
		/// The list is cleared on each load and on disposal; nothing in this component adds to it.
		/// </summary>
		public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

		/// <summary>
		/// It starts true so the first render shows the Skeleton. OnAfterRenderAsync sets it to
		/// false once the contact and lookups have loaded.
		/// </summary>
		public bool notloaded { get; set; } = true;


		/// <summary>
		/// A plain pair of an optional hierarchy definition ID and a display name.
		/// </summary>
		public class HierarchySelectTemp
		{
			public int? HierarchyDefinitionID { get; set; }
			public string Name { get; set; }
		}

		private string target { get; set; } = "#containerSpin";
	}
}
