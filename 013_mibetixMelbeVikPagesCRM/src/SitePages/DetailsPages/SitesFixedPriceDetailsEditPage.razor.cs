/*
 * A Blazor component with a hand-built render tree that shows a modal dialog for creating or
 * editing one customer's fixed price for a job type. A parent calls openDialog with a customer
 * and, when editing, an existing mapping. openDialog loads the job type list from
 * /GetActivityItemTypes, sets PageData as the form model and shows the dialog. On a valid submit,
 * HandleValidSubmit rejects a job type the customer already has. For a new mapping it posts to
 * /CreateCustomerJobTypesMapping and then puts the customer to /UpdateCustomer; for an existing
 * one it puts the mapping to /UpdateCustomerJobTypesMapping. curS, isNew and roT are set by
 * openDialog and read at submit, so openDialog must run first.
 */
namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{

	using System.Collections.ObjectModel;
	using System.Net.Http.Json;
	using System.Text.Json;
	using System.Text.Json.Serialization;
	using Accelist.FluentValidation.Blazor;
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Authorization;
	using Microsoft.AspNetCore.Components.Forms;
	using Microsoft.AspNetCore.Components.Rendering;
	using Microsoft.AspNetCore.Components.Web;
	using Microsoft.JSInterop;
	using Syncfusion.Blazor.Buttons;
	using Syncfusion.Blazor.Grids;
	using Syncfusion.Blazor.Navigations;
	using Syncfusion.Blazor.Notifications;
	using Syncfusion.Blazor.Popups;
	using Syncfusion.Blazor.Spinner;
	using Syncfusion.Blazor.SplitButtons;
	using UIComponents.Components.GenericControls.Dialogs;
	using UIComponents.Components.GenericControls.RenameField;
	using UIComponents.Components.GenericControls.TextBox;
	using mibetix.shared.ModelsCore;
	using mibetix.shared.ModelsEx;
	using ModelsCore = mibetix.shared.ModelsCore;
	using static System.Net.Mime.MediaTypeNames;

	[Route("/CRM/SitePages/SitesFixedPriceDetailsEditPage")]
	public class SitesFixedPriceDetailsEditPage : ComponentBase, IDisposable, IAsyncDisposable
	{

		/// <summary>
		/// Created on the first render; released by Dispose, DisposeAsync and DisposeOld.
		/// </summary>
		private DotNetObjectReference<SitesFixedPriceDetailsEditPage>? ObjectReference;

		/// <summary>
		/// Cleared when the component is disposed; the code here never adds to it.
		/// </summary>
		public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

		public bool Checked { get; set; } = true;
		[Inject]
		private HttpService httpService { get; set; }

		[Inject]
		private HttpClient _httpClient { get; set; }


		private string target { get; set; } = "#containerSpin";

		[CascadingParameter(Name = "renameFields")]
		List<RenameField> renameFields { get; set; }
		[CascadingParameter(Name = "regionalVocab")]
		List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
		/// <summary>
		/// Form model for the EditForm. openDialog replaces it with either the passed mapping
		/// object or a new mapping tied to the customer. For edits, the duplicate check at submit
		/// uses reference identity, so this must be the same instance that sits in the customer's
		/// collection to be excluded from that check.
		/// </summary>
		public Customers_Activities_Items_Types_Mapping PageData { get; set; } = new();
		[CascadingParameter(Name = "spareDropDowns")]
		IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
		[Parameter]
		public bool isVisExp { get; set; }

		[CascadingParameter(Name = "configItems")]
		private controlsConfigTemp ccT { get; set; }
		[CascadingParameter(Name = "layoutID")]
		private string layoutID { get; set; }
		/// <summary>
		/// Copied into _isEditing in OnParametersSetAsync. When true, the form shows label-renaming
		/// controls for admins instead of the input fields.
		/// </summary>
		[CascadingParameter(Name = "_isEditing")]
		private bool isEditing { get; set; }
		/// <summary>
		/// Invoked with true after a save succeeds, before the dialog hides. It is called without a
		/// null check, so the parent has to supply it.
		/// </summary>
		[Parameter]
		public Action<bool>? additionalDetailsCreated { get; set; }
		/// <summary>
		/// Receives the expander checkbox value together with PanelGUID.
		/// </summary>
		[Parameter]
		public Action<bool, string>? expanderChanged { get; set; }
		[Parameter]
		public Action<bool>? tabRefresh { get; set; }
		private bool _isEditing { get; set; }
		[Parameter]
		public string? PanelGUID { get; set; }
		private bool _isEnterprise { get; set; }
		private bool _isHierarchy { get; set; }
		[Inject]
		public PermissionsMethodsClient permMethods { get; set; }
		[Inject]
		public NavigationManager NavigationManager { get; set; }
		[Inject]
		public IJSRuntime JsRuntime { get; set; }
		[Parameter]
		public Action<bool>? contactCreated { get; set; }
		[Inject]
		public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
		[Parameter]
		public Action<bool>? dialogClosed { get; set; }


		public bool firstNameField { get; set; } = false;


		public bool isVisEx { get; set; }
		/// <summary>
		/// Raised by fieldUpdated and exvisCheckChanged, always with true.
		/// </summary>
		[Parameter]
		public Action<bool>? fieldUpdatedCasc { get; set; }
		/// <summary>
		/// Given to each RenameFieldGen as its updatedField callback. It ignores the argument and
		/// forwards true to the parent.
		/// </summary>
		public void fieldUpdated(bool arg)
		{
			fieldUpdatedCasc(true);
		}





		/// <summary>
		/// Builds the attribute set spread onto the form's fieldset. Without the EditSites
		/// permission it adds disabled=true, which in HTML disables every form control inside the
		/// fieldset. With the permission the dictionary stays empty and adds no attributes. It is
		/// rebuilt on every render, so a permission change shows after the next render.
		/// </summary>
		private Dictionary<string, object> DisableFormFunction()
		{
			Dictionary<string, object> CanEditRules = new Dictionary<string, object>();
			if (!permMethods.Permission.EditSites)
			{
				CanEditRules.Add("disabled", true);
			}

			return CanEditRules;
		}
		/// <summary>
		/// Only triggers a re-render; the change value is not read.
		/// </summary>
		private void OnChangeHandler(ChangeArgs<bool> arg)
		{

			StateHasChanged();
		}
		/// <summary>
		/// Captured from the rendered SfToast, which shows ToastContentE. It is shown on every
		/// failed save and stays null until the first render.
		/// </summary>
		private SfToast ToastObjE;
		string ToastContent { get; set; } = "Succesfully Saved";
		string ToastContentE { get; set; } = "Error Saving";
		private SfSpinner SpinnerObj;
		private string textVal { get; set; }

		/// <summary>
		/// Passed to each field as blurredPassMS. It builds a FieldIdentifier for the named
		/// property of PageData and tells the EditContext that this field changed and that
		/// validation state changed. That makes the validator re-run for the field and refreshes
		/// its messages. A null field name does nothing.
		/// </summary>
		public void setMessageStore(EditContext args, string fieldN)
		{
			if (fieldN != null)
			{
				FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);
				if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
				{
					args.NotifyFieldChanged(in fieldIdentifier);
					args.NotifyValidationStateChanged();
				}
			}
		}

		private async void onRowUsersChange(int args)
		{

		}
		/// <summary>
		/// Bound to the dialog's Closed event and reports the close to the parent with true.
		/// dialogClosed is called without a null check.
		/// </summary>
		public async void diaClose(CloseEventArgs arsg)
		{
			dialogClosed(true);
		}
		private DropDownListFieldNN<Activities_Items_Types> jobtypeDD;

		private PriceBandsDDDialog<PriceBands> priceBandsDDDialog;

		private AlertDialog AlertDialogs;

		/// <summary>
		/// Callback for the AlertDialog; it re-renders after the duplicate-job-type alert closes.
		/// </summary>
		public void diagClosedAlert(bool args)
		{



			StateHasChanged();

		}


		/// <summary>
		/// The focus handlers below have empty bodies; only setFocusedStockCat is wired, as the job
		/// type dropdown's focussedPassMS.
		/// </summary>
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
		/// Dropdown ValueChanged handler: stores the selected job type id and re-renders.
		/// CustomDropDownValueChanged writes the same property without re-rendering.
		/// </summary>
		public async void VChange(int args)
		{
			PageData.ActivityItemTypeID = args;
			StateHasChanged();
		}
		/// <summary>
		/// Customer whose fixed prices are edited. openDialog sets it; the duplicate check reads
		/// its mapping collection and the create request sends it.
		/// </summary>
		ModelsCore.Customers curS;
		/// <summary>
		/// Chooses the create path (true) or the update path (false) in HandleValidSubmit.
		/// </summary>
		bool isNew = false;
		/// <summary>
		/// Job type id of the mapping as it was when opened for edit. The duplicate check only runs
		/// when the current id differs from it. A successful save resets it to null.
		/// </summary>
		int? roT;

		private SfDialog DialogObjP;

		private EditForm mainForm;

		private SfCheckBox<bool?> expanderCheckbox;

		public Customers_Activities_Items_Types_Mapping pageDataEntity;

		public ValidationMessage<Customers_Activities_Items_Types_Mapping> valMessage;

		/// <summary>
		/// Entry point for the parent; it needs DialogObjP, which is captured during rendering.
		/// Example: with ro whose ActivityItemTypeID is 5, roT becomes 5, isNew becomes false, and
		/// setDataForPage loads job types and makes ro the model. With ro null, isNew becomes true,
		/// job types load, and a fresh mapping gets the customer's id and reference. Either way the
		/// dialog is then shown.
		/// </summary>
		public async void openDialog(ModelsCore.Customers s, ModelsCore.Customers_Activities_Items_Types_Mapping ro)
		{
			curS = s;
			if (ro != null)
			{
				roT = ro.ActivityItemTypeID;
			}
			if (ro != null)
			{
				isNew = false;
				await setDataForPage(ro);
			}
			else
			{
				isNew = true;
				await setDropdownSources();
				// The mapping keeps a reference to the customer; the create path later puts this
				// Customer object to /UpdateCustomer.
				PageData = new Customers_Activities_Items_Types_Mapping() { CustomerID = s.CustomerID, Customer = s };

			}

			await DialogObjP.ShowAsync();
		}
		/// <summary>
		/// Runs only when EditForm validation passes. It shows the spinner, checks for a duplicate
		/// job type, then saves by the isNew path. Every failure shows the error toast and returns
		/// with the dialog still open. On success it hides the spinner, notifies the parent and
		/// closes the dialog.
		/// </summary>
		private async void HandleValidSubmit()
		{
			if (SpinnerObj != null)
			{
				await SpinnerObj.ShowAsync();
			}


			if (isNew)
			{

				// New mapping: reject the job type if any existing mapping of the customer already
				// uses it. Example: the customer has job types 3 and 7; choosing 7 opens the alert
				// and stops the save.
				if (PageData != null && curS.Customers_Activities_Items_Types_Mapping.Any(sp => sp.ActivityItemTypeID == PageData.ActivityItemTypeID))
				{
					AlertDialogs.openDialog("Error", "Only one Job Type per Customer fixed price is allowed.");
					if (SpinnerObj != null)
					{
						await SpinnerObj.HideAsync();
					}
					return;
				}
			}
			else
			{
				if (PageData.ActivityItemTypeID != roT)
				{
					// Edit with a changed job type: any other mapping with the new id blocks the
					// save. The edited object is skipped by reference so it is not counted against
					// itself. Example: roT is 3, the user picks 7, and a sibling mapping holds 7,
					// so the alert opens.
					if (PageData != null && curS.Customers_Activities_Items_Types_Mapping.Any(sp => !ReferenceEquals(sp, PageData) && sp.ActivityItemTypeID == PageData.ActivityItemTypeID))
					{
						AlertDialogs.openDialog("Error", "Only one Job Type per Customer fixed price is allowed.");
						if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
						return;
					}
				}
			}
			var xx = PageData.ActivityItemTypeID;
			JsonSerializerOptions optionsy;
			if (isNew)
			{
				// Create request body: the new mapping and its customer together.
				createCustomerJobTypesMappingData customerJT = new createCustomerJobTypesMappingData();
				customerJT.custmap = PageData;
				customerJT.c = curS;
				// setToken is awaited before each HTTP call in this component.
				await httpService.setToken();

				// ReferenceHandler.Preserve writes and reads $id/$ref metadata, so cycles such as
				// mapping to Customer to its mappings serialize instead of failing. The response
				// is read with the same options.
				var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
				var responseJT = await _httpClient.PostAsJsonAsync("/CreateCustomerJobTypesMapping", customerJT, options);
				var res0 = await responseJT.Content.ReadFromJsonAsync<long>(options);

				// The create endpoint returns a long, and -1 is treated as failure.
				if (res0 == -1)
				{
					await ToastObjE.ShowAsync();
					if (SpinnerObj != null)
					{
						await SpinnerObj.HideAsync();
					}
					return;
				}
				// After the mapping is created, the customer object is sent to /UpdateCustomer. A
				// false result shows the error toast even though the mapping was already created.
				await httpService.setToken();
				optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
				HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData.Customer, optionsy);
				var res1 = await response.Content.ReadFromJsonAsync<bool>(optionsy);
				if (res1 == null || res1 == false)
				{
					await ToastObjE.ShowAsync();
					if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
					return;
				}

			}
			else
			{
				await httpService.setToken();
				optionsy = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
				// Edit path: the mapping itself is sent and a bool result is expected.
				HttpResponseMessage response = await _httpClient.PutAsJsonAsync("/UpdateCustomerJobTypesMapping", PageData, optionsy);
				var res = await response.Content.ReadFromJsonAsync<bool>(optionsy);
				if (res == null || res == false)
				{
					await ToastObjE.ShowAsync();
					if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
					return;
				}
				if (res == null || res == false)
				{
					await ToastObjE.ShowAsync();
					return;
				}

			}
			// Success path: spinner off, parent notified, roT cleared for the next open, dialog
			// hidden.
			if (SpinnerObj != null)
			{
				await SpinnerObj.HideAsync();
			}

			additionalDetailsCreated(true);
			roT = null;
			await DialogObjP.HideAsync();

			Console.WriteLine("OnValidSubmit");
		}
		/// <summary>
		/// Only logs; the form's ValidationSummary shows the messages.
		/// </summary>
		private async void HandleInValidSubmit()
		{
			Console.WriteLine("OnInvalidValidSubmit");
		}
		bool avoidSaveOnEnter = false;
		public bool isLookingUp;
		/// <summary>
		/// Attached to the form's keypress. Enter sets avoidSaveOnEnter and returns; other keys do
		/// nothing.
		/// </summary>
		public async void keypressH(KeyboardEventArgs args)
		{

			if (args.Key == "Enter")
			{
				avoidSaveOnEnter = true;
				return;
			}

		}


		[CascadingParameter]
		private Task<AuthenticationState>? authenticationStateTask { get; set; } = null;
		[Parameter]
		public bool ExpanderChangedd { get; set; }
		[Parameter]
		public int selContact { get; set; }
		/// <summary>
		/// Nothing loads at initialization; job types load each time openDialog runs.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
		}
		private async Task loadActionList()
		{
			StateHasChanged();

		}
		public async void MoreClick(MenuEventArgs args)
		{
		}

		public async void tabSelected()
		{
		}
		public async void tabSelectedReload()
		{
		}
		/// <summary>
		/// Wrapper for the edit path of openDialog; the result is always true.
		/// </summary>
		public async Task<bool> setDataForPage(ModelsCore.Customers_Activities_Items_Types_Mapping selectedCustActType)
		{

			await setDataSources(selectedCustActType);
			return true;
		}

		/// <summary>
		/// Re-copies the cascading editing flag each time parameters are set, so toggling editing
		/// mode changes which controls the form renders.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			_isEditing = isEditing;
		}
		/// <summary>
		/// Loads the dropdown source first, then switches the model and re-renders, so the dropdown
		/// has its items when the new value is bound.
		/// </summary>
		public async Task<bool> setDataSources(ModelsCore.Customers_Activities_Items_Types_Mapping selectedContacts)
		{

			await setDropdownSources();
			PageData = selectedContacts;
			StateHasChanged();
			return true;
		}
		/// <summary>
		/// Bound as the job type dropdown's DataSource. It is cleared and refilled in place, so the
		/// same instance stays bound across opens.
		/// </summary>
		private ObservableCollection<ModelsCore.Activities_Items_Types> _acttypes = new();


		/// <summary>
		/// Only the job type list is loaded; the result is always true.
		/// </summary>
		public async Task<bool> setDropdownSources()
		{


			await loadJobTypeList();



			return true;
		}



		/// <summary>
		/// Flips isVisEx whatever the checkbox value is. It passes the checked value with PanelGUID
		/// to expanderChanged only when the value is not null, then notifies fieldUpdatedCasc and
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
		/// While true, the dialog content renders a Skeleton instead of the form.
		/// </summary>
		public bool notloaded { get; set; } = true;
		public string defVal = "";
		public string nameOfString = "";
		/// <summary>
		/// On the first render only: it creates the object reference, copies isVisExp into isVisEx,
		/// clears ExpanderChangedd, waits 1500 ms, then sets notloaded to false and re-renders to
		/// show the form.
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
				await Task.Delay(1500);
				notloaded = false;
				StateHasChanged();
			}


		}


		public bool CanRenderDetails;

		bool selDD = false;
		private int?[] selectVals;

		public async void setFocused(bool args)
		{
		}

		/// <summary>
		/// Clearing first keeps repeated opens from adding job types twice. Items are appended one
		/// by one so the bound ObservableCollection raises a change for each.
		/// </summary>
		private async Task loadJobTypeList()
		{
			_acttypes.Clear();

			await httpService.setToken();
			var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
			var jtypelist = await _httpClient.GetFromJsonAsync<List<ModelsCore.Activities_Items_Types>>("/GetActivityItemTypes", options);



			foreach (var p in jtypelist)
			{
				_acttypes.Add(p);
			}
		}

		/// <summary>
		/// Builds the markup by hand. The numbers are Blazor sequence numbers used for diffing, and
		/// each must stay fixed to its position in this method. The order is: error toast, alert
		/// dialog, spinner, the dialog holding the form, then a style block. Each component
		/// reference is captured right after its attributes.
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
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
			{
				toastBuilder.OpenComponent<ToastAnimationSettings>(9);
				toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
				{
					animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
					animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
					animationBuilder.CloseComponent();
					animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
					animationBuilder.AddAttribute(15, "Effect", ToastEffect.FadeOut);
					animationBuilder.CloseComponent();
				}));
				toastBuilder.CloseComponent();
				toastBuilder.OpenComponent<ToastPosition>(17);
				toastBuilder.AddAttribute(18, "X", "Right");
				toastBuilder.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
			builder.CloseComponent();

			// Alert used for the duplicate-job-type message; its close re-renders this component.
			builder.OpenComponent<AlertDialog>(21);
			builder.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosedAlert));
			builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
			builder.CloseComponent();

			// Empty div with the id that the target field names.
			builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>");
			// Spinner shown during saves, with a cube loader as its template.
			builder.OpenComponent<SfSpinner>(25);
			builder.AddAttribute(26, "Size", "80");
			builder.AddAttribute(27, "ChildContent", (RenderFragment)(spinnerBuilder =>
			{
				spinnerBuilder.OpenComponent<SpinnerTemplates>(28);
				spinnerBuilder.AddAttribute(29, "Template", (RenderFragment)(templateBuilder =>
				{
					templateBuilder.OpenComponent<CubeLoader>(30);
					templateBuilder.CloseComponent();
				}));
				spinnerBuilder.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(31, value => SpinnerObj = (SfSpinner)value);
			builder.CloseComponent();

			builder.OpenElement(33, "div");
			builder.AddAttribute(34, "id", "targetSitesFixedPriceDetailsEditPage");
			builder.OpenComponent<SfDialog>(35);
			builder.AddAttribute(36, "ZIndex", 999d);
			builder.AddAttribute(37, "Width", "600px");
			builder.AddAttribute(38, "Height", "100%");
			builder.AddAttribute(39, "Visible", false);
			builder.AddAttribute(40, "IsModal", true);
			builder.AddAttribute(41, "ShowCloseIcon", true);
			builder.AddAttribute(42, "ChildContent", (RenderFragment)(dialogBuilder =>
			{
				dialogBuilder.OpenComponent<DialogEvents>(43);
				dialogBuilder.AddAttribute(44, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, new Action<CloseEventArgs>(diaClose)));
				dialogBuilder.CloseComponent();
				dialogBuilder.OpenComponent<DialogTemplates>(46);
				dialogBuilder.AddAttribute(47, "Header", (RenderFragment)(headerBuilder =>
				{
					headerBuilder.AddMarkupContent(48, "<div style=\"text-align: left;font-weight:350;\">Edit Job Type Fixed Price</div>");
				}));
				// Dialog body: a Skeleton until notloaded clears, otherwise the EditForm bound to
				// PageData.
				dialogBuilder.AddAttribute(49, "Content", (RenderFragment)(contentBuilder =>
				{
					if (notloaded)
					{
						contentBuilder.OpenComponent<Skeleton>(50);
						contentBuilder.CloseComponent();
						return;
					}
					contentBuilder.OpenComponent<EditForm>(51);
					contentBuilder.AddAttribute(52, "Model", PageData);
					// The submit handlers are wrapped as parameterless actions, so the EditContext
					// argument is dropped.
					contentBuilder.AddAttribute(53, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new System.Action(HandleValidSubmit)));
					contentBuilder.AddAttribute(54, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new System.Action(HandleInValidSubmit)));
					contentBuilder.AddAttribute(55, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
					contentBuilder.AddAttribute(56, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
					{
						formBuilder.OpenElement(57, "fieldset");
						formBuilder.AddMultipleAttributes(58, DisableFormFunction());
						formBuilder.OpenElement(59, "div");
						formBuilder.AddAttribute(60, "class", "container-fluid");

						formBuilder.OpenElement(61, "div");
						formBuilder.AddAttribute(62, "class", "row mt-3");
						// Each of the three fields follows the same pattern. When not editing, the
						// input control is shown. In editing mode admins get a RenameFieldGen to
						// rename that field's label, and other users get nothing for it.
						if (!_isEditing)
						{
							formBuilder.OpenComponent<DropDownListFieldNN<Activities_Items_Types>>(63);
							formBuilder.AddAttribute(64, "entityType", PageData.GetType());
							formBuilder.AddAttribute(65, "entityTypeOverride", "Sites");
							formBuilder.AddAttribute(66, "Disabled", permMethods.Permission.EditSites);
							formBuilder.AddAttribute(67, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(68, "renameFields", renameFields);
							formBuilder.AddAttribute(69, "canEdit", false);
							formBuilder.AddAttribute(70, "nameOfString", nameof(PageData.ActivityItemTypeID));
							// Both ValueChanged and CustomDropDownValueChanged write
							// ActivityItemTypeID; only VChange also re-renders.
							formBuilder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(VChange)));
							formBuilder.AddAttribute(72, "DataSource", _acttypes);
							formBuilder.AddAttribute(73, "itemText", "Name");
							formBuilder.AddAttribute(74, "itemValue", "ActivityItemTypeID");
							formBuilder.AddAttribute(75, "focussedPassMS", new Action<bool>(setFocusedStockCat));
							formBuilder.AddAttribute(76, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
							formBuilder.AddAttribute(77, "defaultNameOfString", "Job Type");
							formBuilder.AddAttribute(78, "CustomDropDownValue", PageData.ActivityItemTypeID);
							formBuilder.AddAttribute(79, "CustomDropDownValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(value => PageData.ActivityItemTypeID = value)));
							formBuilder.AddComponentReferenceCapture(80, value => jobtypeDD = (DropDownListFieldNN<Activities_Items_Types>)value);
							formBuilder.CloseComponent();
						}
						else if (permMethods.isAdmin())
						{
							formBuilder.OpenElement(81, "div");
							formBuilder.AddAttribute(82, "class", "col-md");
							formBuilder.OpenComponent<RenameFieldGen>(83);
							formBuilder.AddAttribute(84, "updatedField", new Action<bool>(fieldUpdated));
							formBuilder.AddAttribute(85, "entityType", PageData.GetType());
							formBuilder.AddAttribute(86, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(87, "renameFields", renameFields);
							formBuilder.AddAttribute(88, "defaultValue", "Job Type");
							formBuilder.AddAttribute(89, "nameOfString", nameof(PageData.ActivityItemTypeID));
							formBuilder.AddAttribute(90, "overrideName", "Sites");
							formBuilder.CloseComponent();
							formBuilder.CloseElement();
						}
						if (!_isEditing)
						{
							formBuilder.OpenComponent<NumericFieldCurrency>(91);
							formBuilder.AddAttribute(92, "entityType", PageData.GetType());
							formBuilder.AddAttribute(93, "entityTypeOverride", "Sites");
							formBuilder.AddAttribute(94, "Disabled", permMethods.Permission.EditSites);
							formBuilder.AddAttribute(95, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(96, "renameFields", renameFields);
							// Sets the minimum price the currency field accepts to zero.
							formBuilder.AddAttribute(97, "DDMin", 0m);
							formBuilder.AddAttribute(98, "nameOfString", nameof(PageData.FixedPrice));
							formBuilder.AddAttribute(99, "defaultNameOfString", "Fixed Price");
							formBuilder.AddAttribute(100, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
							formBuilder.AddAttribute(101, "CustomNumericValue", PageData.FixedPrice);
							formBuilder.AddAttribute(102, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, new Action<decimal?>(value => PageData.FixedPrice = value)));
							formBuilder.CloseComponent();
						}
						else if (permMethods.isAdmin())
						{
							formBuilder.OpenElement(103, "div");
							formBuilder.AddAttribute(104, "class", "col-md");
							formBuilder.OpenComponent<RenameFieldGen>(105);
							formBuilder.AddAttribute(106, "updatedField", new Action<bool>(fieldUpdated));
							formBuilder.AddAttribute(107, "entityType", PageData.GetType());
							formBuilder.AddAttribute(108, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(109, "renameFields", renameFields);
							formBuilder.AddAttribute(110, "defaultValue", "Price");
							formBuilder.AddAttribute(111, "nameOfString", nameof(PageData.FixedPrice));
							formBuilder.AddAttribute(112, "overrideName", "Sites");
							formBuilder.CloseComponent();
							formBuilder.CloseElement();
						}
						formBuilder.CloseElement();

						formBuilder.OpenElement(114, "div");
						formBuilder.AddAttribute(115, "class", "row mt-3");
						if (!_isEditing)
						{
							formBuilder.OpenComponent<TextboxField>(116);
							formBuilder.AddAttribute(117, "entityType", PageData.GetType());
							formBuilder.AddAttribute(118, "entityTypeOverride", "Sites");
							formBuilder.AddAttribute(119, "isMultiLine", true);
							formBuilder.AddAttribute(120, "Disabled", permMethods.Permission.EditSites);
							formBuilder.AddAttribute(121, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(122, "renameFields", renameFields);
							formBuilder.AddAttribute(123, "nameOfString", nameof(PageData.Description));
							formBuilder.AddAttribute(124, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
							formBuilder.AddAttribute(125, "defaultNameOfString", "Description");
							formBuilder.AddAttribute(126, "CustomTextValue", PageData.Description);
							formBuilder.AddAttribute(127, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PageData.Description = value)));
							formBuilder.CloseComponent();
						}
						else if (permMethods.isAdmin())
						{
							formBuilder.OpenElement(128, "div");
							formBuilder.AddAttribute(129, "class", "col-md");
							formBuilder.OpenComponent<RenameFieldGen>(130);
							formBuilder.AddAttribute(131, "updatedField", new Action<bool>(fieldUpdated));
							formBuilder.AddAttribute(132, "entityType", PageData.GetType());
							formBuilder.AddAttribute(133, "regionalVocab", regionalVocab);
							formBuilder.AddAttribute(134, "renameFields", renameFields);
							formBuilder.AddAttribute(135, "defaultValue", "Description");
							formBuilder.AddAttribute(136, "nameOfString", nameof(PageData.Description));
							formBuilder.AddAttribute(137, "overrideName", "Sites");
							formBuilder.CloseComponent();
							formBuilder.CloseElement();
						}
						formBuilder.CloseElement();
						formBuilder.CloseElement();
						// The validation summary and the Save submit button appear only outside
						// editing mode.
						if (!_isEditing)
						{
							formBuilder.OpenComponent<ValidationSummary>(138);
							formBuilder.CloseComponent();
							formBuilder.AddMarkupContent(139, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
						}
						formBuilder.CloseElement();
					}));
					contentBuilder.AddComponentReferenceCapture(140, value => mainForm = (EditForm)value);
					contentBuilder.CloseComponent();
				}));
				dialogBuilder.CloseComponent();
				dialogBuilder.OpenComponent<DialogPositionData>(142);
				dialogBuilder.AddAttribute(143, "X", "center");
				dialogBuilder.AddAttribute(144, "Y", "center");
				dialogBuilder.CloseComponent();
			}));
			// Dialog reference that openDialog shows and HandleValidSubmit hides; it stays null
			// before the first render.
			builder.AddComponentReferenceCapture(145, value => DialogObjP = (SfDialog)value);
			builder.CloseComponent();
			builder.CloseElement();

			// Page-wide styles, including the orange-red background of the ToastTopE class used by
			// the error toast.
			builder.AddMarkupContent(147, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassSiteSP {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
		}

		/// <summary>
		/// Holds a nullable hierarchy definition id and a name.
		/// </summary>
		public class HierarchySelectTemp
		{
			public int? HierarchyDefinitionID { get; set; }
			public string? Name { get; set; }



		}

		/// <summary>
		/// Pairs an integer id with display text.
		/// </summary>
		public class JobTypeL
		{
			public int ID { get; set; }
			public string Text { get; set; }
		}
		/// <summary>
		/// Releases only the object reference and leaves ActionItems untouched.
		/// </summary>
		public async void DisposeOld()
		{
			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}

		}
		/// <summary>
		/// Same steps as Dispose: clear the action list, then release the object reference created
		/// on the first render.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			ActionItems.Clear();

			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}


		}
		public void Dispose()
		{
			ActionItems.Clear();

			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}
		}
	}
}
