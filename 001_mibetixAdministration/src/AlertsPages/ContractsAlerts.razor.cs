/*
 * A Blazor page that loads one company-wide notifications record and lets an administrator switch
 * email and SMS alerts on or off for contract expiry, for internal contacts and for customers. On
 * first render it fetches an enterprise flag, the company country, a local-storage flag, activity
 * item types and the record itself. After a fixed delay it swaps the skeleton for the form. The
 * template buttons turn on a dialog, wait for its reference, and open it. When a dialog closes,
 * the edited text is written into the record by property name and the whole record is PUT back.
 * Submitting the form PUTs the same record. Any failed save shows the error toast.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Recurly;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Data;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Linq.Expressions;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components.Rendering;
using RenameField = mibetix.shared.ModelsCore.RenameField;



namespace mibetix.Administration.AlertsPages
{
/// <summary>
/// Page component whose markup is built by hand in BuildRenderTree. It implements both IDisposable
/// and IAsyncDisposable with identical cleanup bodies. When both are present, Blazor's renderer
/// calls only DisposeAsync.
/// </summary>
[Route("/Admin/AlertsPages/ContractsAlerts")]
public class ContractsAlerts : ComponentBase, IDisposable, IAsyncDisposable
{
SfButton editBut;
/// <summary>
/// Assigned by the reference capture on the SfToast in BuildRenderTree. The save handlers call
/// ShowAsync on it, so it must have rendered before any save result arrives.
/// </summary>
SfToast ToastObjE;

 /// <summary>
 /// Stays null until renderSMS is true and the dialog has rendered once. editSMSTemplateContracts
 /// polls until it is set.
 /// </summary>
 private SMSTemplateDialog? sMSTemplateDialogContracts;
        /// <summary>
        /// Stays null until renderEmail is true and the dialog has rendered.
        /// editEmailTemplateContracts waits on it in the same way.
        /// </summary>
        private EmailTemplateDialog? emailTemplateDialogContracts;
	        private AlertDialog? AlertDialogs;
	/// <summary>
	/// Created on the first render in OnAfterRenderAsync. Dispose, DisposeAsync and DisposeOld each
	/// release it when it is set.
	/// </summary>
	DotNetObjectReference<ContractsAlerts> ObjectReference;
        /// <summary>
        /// The jobtitles, regions and departments dialog-closed handlers pass their reloaded
        /// collections to triggerBinding2 on these dropdown fields.
        /// </summary>
        private DropDownListField<Job_Titles>? jobTitleDD;
        private DropDownListField<Regions>? regionDD;
        private DropDownListField<Departments>? departmentDD;

        public SfDropDownList<int, ReduceInvMethods> reduceonDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        public Companies_Notifications pageDataEntity;
        public ValidationMessage<Companies_Notifications> valMessage;
        private SfSpinner SpinnerObj;
		
		/// <summary>
/// Toast Content String
/// Used to specify the text to be displayed in the SfToast Notification
/// </summary>
string ToastContent { get; set; } = "Succesfully Saved";
/// <summary>
/// Toast Content String
/// Used to specify the text to be displayed in the SfToast Notification
/// </summary>
string ToastContentE { get; set; } = "Error Saving";
		/// <summary>
		/// Every request in this component first awaits setToken on this service and only then
		/// calls _httpClient.
		/// </summary>
		[Inject]          HttpService httpService { get; set; }
		[Inject]          HttpClient _httpClient { get; set; }
		 [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }
        SfDialog? DialogObj;
        private EditForm? mainForm;
		private SfCheckBox<bool>? expanderCheckbox;

private  SfDropDownList<long, CountryListItem> countryPicker;
 
  /// <summary>
  /// Four fixed entries whose IDs do not follow list order; USA has ID 3 but comes after the United
  /// Kingdom with ID 4. Code that matches by ID must not rely on position.
  /// </summary>
  private List<CountryListItem> rowCountryData = new List<CountryListItem>
        {
            new CountryListItem { ID = 1, Text = "Australia" },
            new CountryListItem { ID = 2, Text = "Canada" },
            new CountryListItem { ID = 4, Text = "United Kingdom" },
            new CountryListItem { ID = 3, Text = "USA" }

        };
        /// <summary>
        /// Simple ID and display-text pair used as the item type of the country list and the
        /// country picker.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
		 /// <summary>
		 /// Copied into isVisEx once, on the first render. Later changes to this parameter do not
		 /// reach isVisEx.
		 /// </summary>
		 [Parameter]
        public bool isVisExp { get; set; }
	[CascadingParameter(Name = "configItems")]
		private controlsConfigTemp ccT { get; set; }
		[CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
		/// <summary>
		/// Copied into _isEditing on every parameter set. When it is false, the form adds a
		/// validation summary and a Save button.
		/// </summary>
		[CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
		/// <summary>
		/// Invoked by exvisCheckChanged with no null check, so the parent must supply it before the
		/// checkbox can change.
		/// </summary>
		[Parameter]      public Action<bool, string> expanderChanged { get; set; }
		[Parameter]      public Action<bool> tabRefresh { get; set; }
		/// <summary>
		/// Matches the id of the empty div that BuildRenderTree emits just before the spinner.
		/// </summary>
		private string target { get; set; } = "#containerSpin";
    public ObservableCollection<inheritenceData> inhData { get; set; }

		/// <summary>
/// Boolean variabe used to identify view mode 
/// </summary>       
 private bool _isEditing { get; set; }


    
 
/// <summary>
/// Starts true so BuildRenderTree shows the Skeleton. It becomes false only at the end of the
/// first-render load, after the 1.5 second delay.
/// </summary>
public bool notloaded { get; set; } = true;
public		 List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
public		 List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

		public List<Activities_Items_Types> _actItemTypes { get; set; }=new List<Activities_Items_Types>();
/// <summary>
/// True when either the customer or the site email flag on PageData is true. OnAfterRenderAsync and
/// checkRefEmail recompute it.
/// </summary>
private bool customerEmailAl;
/// <summary>
/// The SMS counterpart of customerEmailAl, recomputed from the customer and site SMS flags.
/// </summary>
private bool customerSMSAl;

		public ObservableCollection<TaxCodes> _taxCodes { get; set; }=new ObservableCollection<TaxCodes>();
		public ObservableCollection<Job_Titles> _jobTitles { get; set; }=new ObservableCollection<Job_Titles>();
       	public ObservableCollection<Regions> _regions { get; set; }=new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; }=new ObservableCollection<Departments>();
		public ObservableCollection<string> _defaultContactPhoneMethods { get; set; }=new ObservableCollection<string>();
		public ObservableCollection<string> _defaultContactEmailMethods { get; set; }= new ObservableCollection<string>();

        /// <summary>
        /// The record being edited and the EditForm model. setDataSources and clearDataSource
        /// replace the whole object, and the form picks up the new instance on the next render.
        /// </summary>
        public Companies_Notifications PageData { get; set; } = new Companies_Notifications();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        public bool isConfig;
        public long countryID;

        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
{
{ "class", "tooltip_style" },
{ "autocorrect", "off" },
{ "spellcheck", "false" },
{ "autocomplete", "new-password" }
};
		  private bool _isEnterprise { get; set; }
				[Inject]
        public PermissionsMethodsClient permMethods { get; set; }
				[Inject]
        public NavigationManager NavigationManager { get; set; }
				[Inject]
        public IJSRuntime JsRuntime { get; set; }
		
		/// <summary>
		/// Set true by keypressH when Enter is pressed inside the form.
		/// </summary>
		private bool avoidSaveOnEnter = false;
		[Parameter]
        public Action<bool> contactCreated { get; set; }

		[Inject]
        public ILocalStorageService localStorage { get; set; }
		public bool firstNameField { get; set; } = false;
		public bool isLookingUp;
		public bool CanRenderDetails;
        /// <summary>
        /// Only re-renders the component. The switch value itself is not read here.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
			
        
			this.StateHasChanged();
    
        }

private bool selDD=false;
private int?[] selectVals;

		string textVal {get;set;}
		/// <summary>
		/// Tells an EditContext that a named field of PageData has changed, so field validators run
		/// again and messages refresh. For example, fieldN "InformCustomer" builds
		/// FieldIdentifier(PageData, "InformCustomer"). A null fieldN does nothing.
		/// </summary>
		public void setMessageStore(EditContext args,string fieldN)
		{
if (fieldN != null)
	{

		// The identifier always targets the current PageData, whatever model the EditContext was
		// built with.
		FieldIdentifier fgEvt = new FieldIdentifier(PageData, fieldN);

      if (fgEvt.FieldName != null && fgEvt.Model != null)
      {
        // The field notification runs field-level validation. The state-changed call then makes
        // validation message components redraw.
        args.NotifyFieldChanged(fgEvt);
        args.NotifyValidationStateChanged();



      }
	}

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
/// The alert dialog reports its close here. The only effect is a re-render.
/// </summary>
public async void diagClosedAlert(bool args)
{
	this.StateHasChanged();
}
 public async void diagChangeClosedAlert(bool args)
 {
	 this.StateHasChanged();
 }
 
    /// <summary>
/// Method to set Itemtypes List
/// </summary>
/// <remarks>
/// This method populates the list of activity item types
/// </remarks>
	public async Task setActItemTypes()
	{
	// Replaces _actItemTypes with the server list. A non-success status makes GetFromJsonAsync
	// throw, and nothing here catches it.
	await httpService.setToken();

            CancellationToken cts = new CancellationToken();
             var options = new JsonSerializerOptions();
            // Case-sensitive property matching means the JSON member names must match the C#
            // property casing exactly. Preserve reads the $id and $ref metadata, so shared or
            // cyclic references come back as shared objects.
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;
           // A JSON null body sets the list to null, so later calls on _actItemTypes, including
           // Clear in Dispose, would throw.
           this._actItemTypes= await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cts);
		   

	}
	 /// <summary>
	 /// Reloads the activity item types after their edit dialog closes, so new entries appear.
	 /// </summary>
	 public async void acttypesDialogClosed(bool args)
    {
await setActItemTypes();
 
    }
	 public async void taxcodesDialogClosed(bool args)
    {

    }
	[Parameter]
		public bool ExpanderChangedd {get;set;}
	[Parameter]
		public Companies_Notifications selContact { get; set; }

		protected override async Task OnInitializedAsync() {



		}

		 /// <summary>
		 /// Appends two menu items on every call. It runs once, on the first render, so a second
		 /// call would add duplicates.
		 /// </summary>
		 private async Task loadActionList()
        {

              this.ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            this.ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });
            StateHasChanged();
        }
		[Inject]
		public ScreenSizeJSInterop JSscreen {set;get;}
		/// <summary>
		/// On Android or iOS, or when openInNewTab is true, the link opens through the JS interop
		/// helper with target _self. In these branches it replaces the injected JSscreen with a new
		/// instance bound to JsRuntime.
		/// </summary>
		public async Task NavigateToUrlAsync(string url, bool openInNewTab)
{
    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        await JSscreen.openLink(url, "_self");
    } else	if(openInNewTab == true) {
		JSscreen = new ScreenSizeJSInterop(JsRuntime);
                      await JSscreen.openLink(url, "_self");
	} else {
		// Client-side navigation without a full reload. The third argument, replace, is false, so
		// a new history entry is pushed.
		NavigationManager.NavigateTo(url, forceLoad: false,false);
	}
}

public async void tabSelected()
{


      
   
}
public async void tabSelectedReload()
{


   
   
}



	/// <summary>
/// Method to Set Page Data
/// </summary>
/// <remarks>
/// This method loads the dropdown sources and the notification settings
/// </remarks>
public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
{
    // clear previous contacts before adding new selection from table
    this.CustomersSuppliers.Clear();
    
	            // call methods to set up data sources then set data
     await setDropdownSources();


            // Dropdown sources load first, then PageData is replaced from the server. The method
            // returns true on its only path; failures surface as exceptions from the awaited
            // calls.
            await setDataSources();
	
	return true;

}

		protected override async Task OnParametersSetAsync()
        {
            // The cascading value goes into a private copy that RenderFormContent reads to decide
            // whether to show the Save button.
            _isEditing = isEditing;
        }

		/// <summary>
/// Method to set data for all data containers
/// </summary>
/// <remarks>
/// This method populates the datasources for objects that use data sources
/// </remarks>
public async Task<bool> setDataSources()
{
		await httpService.setToken();

            CancellationToken cts = new CancellationToken();
             var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            // Overwrites the whole PageData object. A JSON null body leaves PageData null, and the
            // flag checks in OnAfterRenderAsync would then throw.
            this.PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications", options, cts);

			this.StateHasChanged();

return true;
}

public async Task<bool> setDropdownSources()
{
	// Only the activity item types are loaded as a dropdown source. The job title, region and
	// department lists load only when their dialogs close.
	await setActItemTypes();
	        return true;
}
/// <summary>
/// Both selContact and PageData end up pointing to the same empty record, so edits through one are
/// seen through the other.
/// </summary>
public void clearDataSource()
{
	       // reset data
        selContact=new Companies_Notifications();
        this.PageData = selContact;

	
}
	public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {

		// Flips the current value rather than copying args.Checked. The parent then receives
		// args.Checked together with a fixed identifier string.
		isVisEx=!isVisEx;
		expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
		this.StateHasChanged();

        }
		public bool isVisEx { get; set; }

	/// <summary>
/// Method to set data after page has Rendered
/// </summary>
/// <remarks>
/// This method allows data to be set for elements that are not available in the OnInitialized Method with a delay
/// </remarks>
      protected override async Task OnAfterRenderAsync(bool firstRender)
    {
       
        // All loading happens only on the first render. The order is menu items, enterprise flag,
        // company country, local-storage flag, then the page data. Each request sets the token
        // again first.
        if (firstRender)
        {
			ObjectReference = DotNetObjectReference.Create(this);
			
			isVisEx =  isVisExp;

			CanRenderDetails=true;

			
            System.Console.WriteLine("initcontdetails");

			await loadActionList();

						await httpService.setToken();

            CancellationToken cts = new CancellationToken();
             var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;
			 bool _isCloudMail = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, cts);
             // The GetIsEnterprise result is kept in _isEnterprise.
             _isEnterprise = _isCloudMail;


						await httpService.setToken();

            cts = new CancellationToken();
             options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;
     var GetCompCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, cts);
			// A JSON null body makes GetCompCountry null, and reading CountryID then throws a
			// NullReferenceException.
			countryID=GetCompCountry.CountryID;

			// isConfig changes only when the key exists. Otherwise it keeps its default of false.
			if(await localStorage.ContainKeyAsync("isConfig"))
{
    bool valueStrInv = await localStorage.GetItemAsync<bool>("isConfig");
   
    isConfig=valueStrInv;


}


		    
			 
	 			await setDataForPage(selContact);

// && binds tighter than ||, so this reads (customer flag true) or (site flag true). For example,
// InformCustomer null and InformSite true gives true, while both null or false gives false.
if ((PageData.InformCustomer.HasValue) && (PageData.InformCustomer.Value) || ((PageData.InformSite.HasValue) && (PageData.InformSite.Value) ))
        {
            customerEmailAl = true;
        }
        else
        {
            customerEmailAl = false;
        }
		
		if ((PageData.InformCustomerSMS.HasValue) && (PageData.InformCustomerSMS.Value) || ((PageData.InformSiteSMS.HasValue) && (PageData.InformSiteSMS.Value) ))
        {
            customerSMSAl = true;
        }
        else
        {
            customerSMSAl = false;
        }
	            
   // The skeleton stays visible at least 1.5 seconds after the data arrives. An explicit
   // StateHasChanged is needed because finishing OnAfterRenderAsync does not trigger a render by
   // itself.
   await Task.Delay(1500);

        notloaded = false;

		StateHasChanged();
      }
    }
	/// <summary>
	/// Recomputes customerSMSAl from PageData rather than from args. The result is correct only
	/// once the bound SMS flags hold their new values.
	/// </summary>
	public async void checkRefSMS(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
if ((PageData.InformCustomerSMS.HasValue) && (PageData.InformCustomerSMS.Value) || ((PageData.InformSiteSMS.HasValue) && (PageData.InformSiteSMS.Value) ))
        {
            customerSMSAl = true;
        }
        else
        {
            customerSMSAl = false;
        }

        StateHasChanged();
    }
	
	/// <summary>
	/// The email counterpart of checkRefSMS, recomputed from the customer and site email flags on
	/// PageData.
	/// </summary>
	public async void checkRefEmail(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
if ((PageData.InformCustomer.HasValue) && (PageData.InformCustomer.Value) || ((PageData.InformSite.HasValue) && (PageData.InformSite.Value) ))
        {
            customerEmailAl = true;
        }
        else
        {
            customerEmailAl = false;
        }

        StateHasChanged();
    }
	
	public async void setFocused(bool args)
{

	
}
	public bool renderEmail;
	public bool renderSMS;
	/// <summary>
	/// Mounts the email dialog on demand. renderEmail makes BuildRenderTree emit it, and the
	/// reference capture then fills emailTemplateDialogContracts. renderEmail is never set back to
	/// false, so later calls find the dialog already mounted.
	/// </summary>
	public async void editEmailTemplateContracts(string editEmailTemplate, string propName, string subName, string subject)
        {
			renderEmail=true;
			// InvokeAsync routes the render request through the renderer's dispatcher. This
			// matters because an async void event can resume outside it.
			await InvokeAsync(StateHasChanged);
			if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
			await Task.Delay(1000);
			}
			// Task.Yield hands control back so the pending render can complete and capture the
			// reference. The loop keeps spinning until that happens.
			while (emailTemplateDialogContracts == null)
			{
				await Task.Yield();
			}
				// Passes the current template text and subject, plus the property names that
				// emailTemplateDialogClosed will write back to.
				await emailTemplateDialogContracts.openDialog(editEmailTemplate, 4, propName, subName, subject);
				StateHasChanged();
            

        }
        /// <summary>
        /// Same mount-wait-open sequence as the email editor, but for the SMS dialog, with only the
        /// template property name passed through.
        /// </summary>
        public async void editSMSTemplateContracts(string editSMSTemplate, string propName)
        {
			renderSMS=true;
			await InvokeAsync(StateHasChanged);
			if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
			await Task.Delay(1000);
	}
			while (sMSTemplateDialogContracts == null)
			{
				await Task.Yield();
			}
	        await sMSTemplateDialogContracts.openDialog(editSMSTemplate, 4, propName);
			StateHasChanged();

        }

		 public async Task setJobTitles()
    {
        await httpService.setToken();

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    var JTs = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cts);
                // Wraps the result in a new collection. A JSON null body makes the
                // ObservableCollection constructor throw ArgumentNullException.
                this._jobTitles = new ObservableCollection<Job_Titles>(JTs);
    }

    public async void jobtitlesDialogClosed(bool args)
    {
        await setJobTitles();
        // The dropdown gets the new collection instance explicitly, because assigning the field
        // alone does not update a component already bound to the old one.
        jobTitleDD.triggerBinding2(_jobTitles);
    }
	
	 public async Task setRegions()
    {
        await httpService.setToken();

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    var RTs = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cts);
                this._regions = new ObservableCollection<Regions>(RTs);
    }

    public async void regionsDialogClosed(bool args)
    {
        await setRegions();
        regionDD.triggerBinding2(_regions);
    }
	
	public async Task setDepartments()
    {
        await httpService.setToken();

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    var TTypes = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cts);
                this._departments = new ObservableCollection<Departments>(TTypes);
    }
	    /// <summary>
	    /// Called by the email dialog with the edited text and subject. Both are written into
	    /// PageData through reflection, using the property names captured by nameof in
	    /// RenderFormContent. A name that matches no property makes GetProperty return null, and
	    /// SetValue then throws.
	    /// </summary>
	    public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
    {
		this.PageData.GetType().GetProperty(propName).SetValue(this.PageData, text, null);
		this.PageData.GetType().GetProperty(subName).SetValue(this.PageData, subject, null);
		
			await httpService.setToken();

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    bool ifSaved;
                    try
                    {
                        var response = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", this.PageData, options);
                        // A save counts only if the status is successful and the body is the JSON
                        // value true. && skips reading the body when the status fails.
                        ifSaved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>();
                    }
                    catch (Exception)
                    {
                        ifSaved = false;
                    }
                    if (ifSaved == false)
                    {
                        // Only failure is reported. A successful save shows no toast.
                        await ToastObjE.ShowAsync();
                    }
    }
	    public async void sMSTemplateDialogClosed(bool args, string text, string propName)
    {
		// Writes the SMS text back to the property named by the dialog, then saves the whole
		// record exactly as emailTemplateDialogClosed does.
		this.PageData.GetType().GetProperty(propName).SetValue(this.PageData, text, null);
		
			await httpService.setToken();

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    bool ifSaved;
                    try
                    {
                        var response = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", this.PageData, options);
                        ifSaved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>();
                    }
                    catch (Exception)
                    {
                        ifSaved = false;
                    }
                    if (ifSaved == false)
                    {
                        await ToastObjE.ShowAsync();
                    }
    }

    public async void departmentsDialogClosed(bool args)
    {
        await setDepartments();
        // Reload first, then rebind, so the dropdown receives the newly created collection.
        departmentDD.triggerBinding2(_departments);
    }

	private async void HandleValidSubmit()
        {

                    CancellationToken cts = new CancellationToken();
                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
	
// The token is set after the first options block. The request uses the second, identical block.
await httpService.setToken();

                    cts = new CancellationToken();
                    options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    bool isSaved;
                    try
                    {
                        // The whole PageData record is sent, including any template text already
                        // written by the dialog handlers.
                        var responses = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", this.PageData, options);
                        isSaved = responses.IsSuccessStatusCode && await responses.Content.ReadFromJsonAsync<bool>();
                    }
                    catch (Exception)
                    {
                        isSaved = false;
                    }
	// The body must be a JSON boolean. An error status, false or a failed request shows the error toast; success shows nothing.
	if (isSaved) { 

}                 
                        
						else
						{
						
                         await ToastObjE.ShowAsync();

				 }
            	
                // Logged after either outcome, once the request and any toast have finished.
                Console.WriteLine("OnValidSubmit");
               
        }

        /// <summary>
        /// Invalid submits only log. Messages come from the FluentValidator and the
        /// ValidationSummary in the form.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

		

		public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
				avoidSaveOnEnter=true;
	}
        }

    /// <summary>
    /// Method to Dispose of Page
    /// </summary>
    /// <remarks>
    /// This method disposes of the DotNetObjectReference Object.
    /// </remarks>
    public async void DisposeOld()
    {
        // Releases the interop reference that was created on the first render.
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Builds the markup by hand. Sequence numbers are fixed per source position, so the diff can
    /// match frames across renders even when the conditional dialogs appear or disappear. The SMS
    /// and email dialogs appear only once their flags are set. The alert dialog, toast and spinner
    /// are always present. The skeleton and the form are mutually exclusive, chosen by notloaded.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (renderSMS)
        {
            builder.OpenComponent<SMSTemplateDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool, string, string>(sMSTemplateDialogClosed));
            // The capture runs after the dialog has rendered. This assignment is what ends the
            // polling loop in editSMSTemplateContracts.
            builder.AddComponentReferenceCapture(2, component => sMSTemplateDialogContracts = (SMSTemplateDialog)component);
            builder.CloseComponent();
        }

        if (renderEmail)
        {
            builder.OpenComponent<EmailTemplateDialog>(3);
            builder.AddAttribute(4, "dialogClosed", new Action<bool, string, string, string, string>(emailTemplateDialogClosed));
            builder.AddComponentReferenceCapture(5, component => emailTemplateDialogContracts = (EmailTemplateDialog)component);
            builder.CloseComponent();
        }

        builder.OpenComponent<AlertDialog>(6);
        builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(8, component => AlertDialogs = (AlertDialog)component);
        builder.CloseComponent();

        builder.OpenComponent<SfToast>(9);
        builder.AddAttribute(10, "Title", "Info");
        builder.AddAttribute(11, "CssClass", "ToastTopE");
        // The toast closes itself after 1500 ms.
        builder.AddAttribute(12, "Timeout", 1500);
        builder.AddAttribute(13, "ShowCloseButton", true);
        builder.AddAttribute(14, "ShowProgressBar", true);
        builder.AddAttribute(15, "Icon", "e-meeting");
        builder.AddAttribute(16, "Content", ToastContentE);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)RenderToastSettings);
        builder.AddComponentReferenceCapture(18, component => ToastObjE = (SfToast)component);
        builder.CloseComponent();

        // This div's id matches the target field.
        builder.AddMarkupContent(19, "<div id=\"containerSpin\"></div>");
        builder.OpenComponent<SfSpinner>(20);
        builder.AddAttribute(21, "Size", "80");
        builder.AddAttribute(22, "ChildContent", (RenderFragment)RenderSpinnerTemplates);
        builder.AddComponentReferenceCapture(23, component => SpinnerObj = (SfSpinner)component);
        builder.CloseComponent();

        if (notloaded)
        {
            builder.OpenComponent<Skeleton>(24);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "id", "targetContractsAlertsPage");
            builder.OpenComponent<EditForm>(27);
            builder.AddAttribute(28, "Model", PageData);
            // The Action overload ignores the EditContext argument. Because the handler is async
            // void, the re-render that EventCallback triggers happens when the handler reaches its
            // first await, not after the save finishes.
            builder.AddAttribute(29, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            builder.AddAttribute(30, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            builder.AddAttribute(31, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
            // The EditContext supplied by EditForm is ignored. The method group converts to a
            // RenderFragment that always renders RenderFormContent.
            builder.AddAttribute(32, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.AddComponentReferenceCapture(33, component => mainForm = (EditForm)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.AddMarkupContent(34, PageStyles);
    }

    private void RenderToastSettings(RenderTreeBuilder toastBuilder)
    {
        toastBuilder.OpenComponent<ToastAnimationSettings>(0);
        toastBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
        {
            animationBuilder.OpenComponent<ToastShowAnimationSettings>(0);
            animationBuilder.AddAttribute(1, "Effect", ToastEffect.FadeIn);
            animationBuilder.CloseComponent();
            animationBuilder.OpenComponent<ToastHideAnimationSettings>(2);
            animationBuilder.AddAttribute(3, "Effect", ToastEffect.FadeOut);
            animationBuilder.CloseComponent();
        }));
        toastBuilder.CloseComponent();

        toastBuilder.OpenComponent<ToastPosition>(2);
        toastBuilder.AddAttribute(3, "X", "Right");
        toastBuilder.CloseComponent();
    }

    private void RenderSpinnerTemplates(RenderTreeBuilder spinnerBuilder)
    {
        spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
        spinnerBuilder.AddAttribute(1, "Template", (RenderFragment)(templateBuilder =>
        {
            templateBuilder.OpenComponent<CubeLoader>(0);
            templateBuilder.CloseComponent();
        }));
        spinnerBuilder.CloseComponent();
    }

    private void RenderFormContent(RenderTreeBuilder formBuilder)
    {
        // Adds FluentValidator to the form's EditContext, so valid and invalid submits depend on
        // its rules.
        formBuilder.OpenComponent<FluentValidator>(0);
        formBuilder.CloseComponent();

        formBuilder.OpenElement(1, "div");
        formBuilder.AddAttribute(2, "class", "ml-1");
        formBuilder.AddMarkupContent(3, "<div class=\"row mt-3 ml-1\"><div><h5>Contracts Alerts</h5></div></div>");

        formBuilder.OpenElement(4, "div");
        // The outer div scrolls horizontally at 90% of the viewport width. The inner div is fixed
        // at 940px, so columns line up with the header widths: 250px label, 60px switch, 25px gap,
        // 60px switch.
        formBuilder.AddAttribute(5, "style", "overflow-x:auto; width:90vw");
        formBuilder.OpenElement(6, "div");
        formBuilder.AddAttribute(7, "style", "width:940px");

        formBuilder.AddMarkupContent(8,
            "<div class=\"row mt-3 ml-1\">" +
            "<div style=\"width:250px\"></div>" +
            "<div style=\"width:60px\"><div class=\"wizard-title \">Email</div></div>" +
            "<div style=\"width:25px\"></div>" +
            "<div style=\"width:60px\"><div class=\"wizard-title \">SMS</div></div>" +
            "</div>");

        formBuilder.AddMarkupContent(9, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert internal contacts on contract expiry:</h6></div></div>");
        // The setters and getter expressions read the PageData field each time they run, so they
        // always act on the current record. The edit lambdas also read the template text at click
        // time, not at render time.
        RenderAlertRow(formBuilder, 10, "Send to Internal Contacts:",
            PageData.InformOfficeServiceContractExpire,
            value => PageData.InformOfficeServiceContractExpire = value,
            () => PageData.InformOfficeServiceContractExpire,
            PageData.InformOfficeServiceContractExpireSMS,
            value => PageData.InformOfficeServiceContractExpireSMS = value,
            () => PageData.InformOfficeServiceContractExpireSMS,
            () => editEmailTemplateContracts(PageData.InformOfficeServiceContractExpireEmailTemplate,
                nameof(Companies_Notifications.InformOfficeServiceContractExpireEmailTemplate),
                nameof(Companies_Notifications.InformOfficeServiceContractExpireEmailTemplateSubject),
                PageData.InformOfficeServiceContractExpireEmailTemplateSubject),
            () => editSMSTemplateContracts(PageData.InformOfficeServiceContractExpireSMSTemplate,
                nameof(Companies_Notifications.InformOfficeServiceContractExpireSMSTemplate)));

        formBuilder.AddMarkupContent(11, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert customer on contract expiry:</h6></div></div>");
        // Same row layout as above, bound to the customer contract-expiry flags and their
        // templates.
        RenderAlertRow(formBuilder, 12, "Send to Customer:",
            PageData.InformCustomerServiceDateExpire,
            value => PageData.InformCustomerServiceDateExpire = value,
            () => PageData.InformCustomerServiceDateExpire,
            PageData.InformCustomerServiceDateExpireSMS,
            value => PageData.InformCustomerServiceDateExpireSMS = value,
            () => PageData.InformCustomerServiceDateExpireSMS,
            () => editEmailTemplateContracts(PageData.InformCustomerServiceDateExpireEmailTemplate,
                nameof(Companies_Notifications.InformCustomerServiceDateExpireEmailTemplate),
                nameof(Companies_Notifications.InformCustomerServiceDateExpireEmailTemplateSubject),
                PageData.InformCustomerServiceDateExpireEmailTemplateSubject),
            () => editSMSTemplateContracts(PageData.InformCustomerServiceDateExpireSMSTemplate,
                nameof(Companies_Notifications.InformCustomerServiceDateExpireSMSTemplate)));

        formBuilder.CloseElement();
        formBuilder.CloseElement();
        formBuilder.CloseElement();

        // The Save button is a submit button, so clicking it runs EditForm validation and then
        // HandleValidSubmit or HandleInValidSubmit.
        if (!_isEditing)
        {
            formBuilder.OpenComponent<ValidationSummary>(13);
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(14, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
        }
    }

    /// <summary>
    /// Renders one label, the email and SMS switches, and the two template buttons. OpenRegion
    /// gives the row its own sequence-number scope, so each call can reuse 0 to 7 without clashing
    /// with the caller's numbers.
    /// </summary>
    private void RenderAlertRow(RenderTreeBuilder rowBuilder, int sequence, string label,
        bool? emailValue, Action<bool?> setEmail, Expression<Func<bool?>> emailExpression,
        bool? smsValue, Action<bool?> setSms, Expression<Func<bool?>> smsExpression,
        Action editEmail, Action editSms)
    {
        rowBuilder.OpenRegion(sequence);
        rowBuilder.OpenElement(0, "div");
        rowBuilder.AddAttribute(1, "class", "row mt-3 ml-1");
        rowBuilder.AddMarkupContent(2, "<div style=\"width:250px\"><div class=\"wizard-title \">" + label + "</div></div>");
        RenderSwitchCell(rowBuilder, 3, emailValue, setEmail, emailExpression);
        rowBuilder.AddMarkupContent(4, "<div style=\"width:25px\"></div>");
        RenderSwitchCell(rowBuilder, 5, smsValue, setSms, smsExpression);
        RenderTemplateButtonCell(rowBuilder, 6, "Email Template", editEmail);
        RenderTemplateButtonCell(rowBuilder, 7, "sms Template", editSms);
        rowBuilder.CloseElement();
        rowBuilder.CloseRegion();
    }

    /// <summary>
    /// Checked, CheckedChanged and CheckedExpression together are what a two-way binding on the
    /// switch produces. The expression lets validation identify which PageData field the switch
    /// edits.
    /// </summary>
    private void RenderSwitchCell(RenderTreeBuilder cellBuilder, int sequence, bool? value, Action<bool?> setter, Expression<Func<bool?>> expression)
    {
        cellBuilder.OpenRegion(sequence);
        cellBuilder.OpenElement(0, "div");
        cellBuilder.AddAttribute(1, "style", "width:60px");
        cellBuilder.OpenComponent<SfSwitch<bool?>>(2);
        cellBuilder.AddAttribute(3, "Checked", value);
        cellBuilder.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, setter));
        cellBuilder.AddAttribute(5, "CheckedExpression", expression);
        cellBuilder.CloseComponent();
        cellBuilder.CloseElement();
        cellBuilder.CloseRegion();
    }

    /// <summary>
    /// type="button" keeps a click from submitting the EditForm. Preventing the default keypress
    /// action stops Enter on the focused button from acting on the form. The click arguments are
    /// ignored, and onClick runs with this component as the render target.
    /// </summary>
    private void RenderTemplateButtonCell(RenderTreeBuilder cellBuilder, int sequence, string caption, Action onClick)
    {
        cellBuilder.OpenRegion(sequence);
        cellBuilder.OpenElement(0, "div");
        cellBuilder.AddAttribute(1, "style", "width:250px");
        cellBuilder.OpenComponent<SfButton>(2);
        cellBuilder.AddAttribute(3, "type", (object)"button");
        cellBuilder.AddEventPreventDefaultAttribute(4, "onkeypress", true);
        cellBuilder.AddAttribute(5, "Content", (object)caption);
        cellBuilder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        cellBuilder.CloseComponent();
        cellBuilder.CloseElement();
        cellBuilder.CloseRegion();
    }

    /// <summary>
    /// Emitted as raw markup at the end of every render, so these rules stay in the page while the
    /// component is mounted.
    /// </summary>
    private const string PageStyles = @"<style>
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

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }

    .wizard-title {
        color: white;
    }

    .e-edit-06::before {
        content: '\e7a3';
    }

    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }

    .e-plus::before {
        content: '\e7f9';
    }
</style>";

    /// <summary>
    /// Clears every list and collection and releases the interop reference. Because the component
    /// also implements IAsyncDisposable, Blazor calls this method instead of Dispose.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        ActionItems.Clear();
        _actItemTypes.Clear();
        _taxCodes.Clear();
        _jobTitles.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        CustomersSuppliers.Clear();
        HierarchyDefs.Clear();
        rowCountryData.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Performs the same cleanup as DisposeAsync, for callers that dispose the component
    /// synchronously.
    /// </summary>
    public void Dispose()
    {
        ActionItems.Clear();
        _actItemTypes.Clear();
        _taxCodes.Clear();
        _jobTitles.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        CustomersSuppliers.Clear();
        HierarchyDefs.Clear();
        rowCountryData.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
}
