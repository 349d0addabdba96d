/*
 * Shows one job (an Activities_Items record) in a modal dialog with status badges and an edit
 * form, and saves it back through HTTP endpoints. A parent calls openDialog with a job, which
 * reloads the user, skillset and fault-code lists, loads the job's mappings and contract, hands
 * the job to setDataForPage and then shows the dialog. setDataSources makes the job the PageData
 * model and fetches the invoice and progress texts that colour the two badge buttons.
 * BuildRenderTree builds the toast, alert, spinner and dialog by hand; the dialog body stays a
 * skeleton until the first-render handler clears notloaded after a 1500 ms delay. On a valid
 * submit the model is PUT back, a failure toast is shown if the server answers false, and the
 * parent is told through additionalDetailsCreated. Every HTTP request in the class is preceded by
 * awaiting httpService.setToken().
 */
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;



namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    /// <summary>
    /// Routable at this path. Both Dispose and DisposeAsync do the same clearing work, so it does
    /// not matter which one the renderer calls.
    /// </summary>
    [Route("/Work/JobsPages/JobSummaryDetailsPage")]
    public class JobSummaryDetailsPage:ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created once in the first-render branch of OnAfterRenderAsync and released by
        /// DisposeOld, Dispose and DisposeAsync, each of which checks for null first.
        /// </summary>
        private DotNetObjectReference<JobSummaryDetailsPage>? ObjectReference;
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the component
        /// has rendered once; EditContractClicked uses it to show the permission alert.
        /// </summary>
        AlertDialog? AlertDialogs;

        #nullable disable
		[Inject]
		private mibetix.shared.ModelsEx.HttpService httpService { get; set; }  
        [Inject]
        private HttpClient _httpClient { get; set; }
		/// <summary>
		/// Passed unchanged, together with regionalVocab, to every field component and to each
		/// RenameFieldGen, which use them to resolve field labels.
		/// </summary>
		[CascadingParameter(Name = "renameFields")]
		private List<RenameField> renameFields { get; set; }
		[CascadingParameter(Name = "regionalVocab")]
		private List<RegionalVocab> regionalVocab { get; set; }

		/// <summary>
		/// Read only once, on first render, when it is copied into isVisEx; later parameter updates
		/// do not change isVisEx.
		/// </summary>
		[Parameter]
		public bool isVisExp { get; set; }
		[CascadingParameter(Name = "configItems")]
		private controlsConfigTemp ccT { get; set; }
		[CascadingParameter(Name = "layoutID")]
		private string layoutID { get; set; }


		/// <summary>
		/// Copied into _isEditing by OnParametersSetAsync each time parameters are set. The private
		/// copy decides whether BuildFormFields renders input fields (false) or admin rename
		/// controls (true).
		/// </summary>
		[CascadingParameter(Name = "_isEditing")]
		private bool isEditing { get; set; }

        /// <summary>
        /// Invoked with true by HandleValidSubmit after every valid submit, whether or not the
        /// server reported success. The parent must supply it, because Invoke on a null delegate
        /// throws.
        /// </summary>
        [Parameter]
		public Action<bool> additionalDetailsCreated { get; set; }
		/// <summary>
		/// Called by exvisCheckChanged with the checkbox's new value and PanelGUID, so a parent
		/// hosting several panels can tell which one changed.
		/// </summary>
		[Parameter]
		public Action<bool, string> expanderChanged { get; set; }
		private bool _isEditing { get; set; } = false;
        [Parameter]
		public Action<bool> tabRefresh { get; set; }
		/// <summary>
		/// Identifies this panel to the expanderChanged handler; it is passed through without being
		/// read here.
		/// </summary>
		[Parameter]
        public string PanelGUID { get; set; }
        /// <summary>
        /// Captured from the SfToast rendered first in BuildRenderTree; HandleValidSubmit shows it
        /// when the save endpoint returns false.
        /// </summary>
        private SfToast ToastObjE;
        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Text of the only toast that is rendered, which is the one styled with the orangered
        /// ToastTopE class.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        bool _isEnterprise { get; set; } = false;



		bool _isHierarchy { get; set; } = false;

		/// <summary>
		/// Permission.EditJobs decides through DisableFormFunction whether the whole fieldset is
		/// disabled, and isAdmin() decides whether rename controls appear in editing mode.
		/// Permission.EditSites is checked in EditContractClicked.
		/// </summary>
		[Inject]
		public PermissionsMethodsClient permMethods { get; set; }
		[Inject]
		public NavigationManager NavigationManager { get; set; }
		[Inject]
		public IJSRuntime JsRuntime { get; set; }
		[Parameter]
		public Action<bool> contactCreated { get; set; }

		[Inject]
		public ILocalStorageService localStorage { get; set; }
         /// <summary>
         /// Raised by diaClose when the SfDialog's Closed event fires, whether the dialog was
         /// dismissed by its close icon or hidden after a save.
         /// </summary>
         [Parameter]
		public Action<bool> dialogClosed { get; set; }

		public bool firstNameField { get; set; } = false;
		/// <summary>
		/// Starts from isVisExp on first render and is flipped on each change of the expander
		/// checkbox.
		/// </summary>
		public bool isVisEx { get; set; } = false;



        [Parameter]
		public Action<bool> fieldUpdatedCasc { get; set; }
		/// <summary>
		/// Passed as the updatedField callback to every RenameFieldGen. It ignores its argument and
		/// always forwards true, so the parent only learns that some label changed, not which one.
		/// </summary>
		public void fieldUpdated(bool arg)
		{
			fieldUpdatedCasc.Invoke(true);
		}




		void OnChangeHandler(ChangeArgs<bool> arg){
			StateHasChanged();
		}

		/// <summary>
		/// Returns the attribute set that BuildFormFields spreads onto the fieldset. For a user
		/// without EditJobs it returns {"disabled": true}; an HTML fieldset with that attribute
		/// disables every form control inside it, including the Save button. Otherwise the
		/// dictionary is empty and no attribute is written.
		/// </summary>
		Dictionary<string, object> DisableFormFunction()
		{
			var dict = new Dictionary<string, object>();
			
			if(!permMethods.Permission.EditJobs){
				dict.Add("disabled", true);
			}
			return dict;
		}
		private string textVal { get; set; }
		/// <summary>
		/// Passed as blurredPassMS to each field component. Building a FieldIdentifier on the
		/// current PageData for the named property and calling NotifyFieldChanged makes the
		/// EditContext run field-level validation for that one property. The following
		/// NotifyValidationStateChanged makes ValidationSummary and messages redraw. A null name
		/// does nothing.
		/// </summary>
		public void setMessageStore(EditContext args, string fieldN)
		{
			
				if(fieldN != null){
					// The model must be PageData itself, the same object the EditForm is bound to;
					// an identifier built on another object would not match the form's validation
					// messages.
					var fi = new FieldIdentifier(PageData, fieldN);
					if ((fi.FieldName != null) && (fi.Model != null))
            {
                args.NotifyFieldChanged(fi);
                args.NotifyValidationStateChanged();

            }
				}


		}


		/// <summary>
		/// Bound to DialogEvents.Closed in BuildRenderTree and only relays the close to the parent.
		/// </summary>
		public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg){
            dialogClosed.Invoke(true);
        }


		private async void onRowUsersChange(int args){
			
		}
		public async void setFocusedJobTitles(bool args){
	
		}
		public async void setFocusedRegions(bool args){
	
		}
		public async void setFocusedStockTax(bool args){
		}
		public async void setFocusedStockCat(bool args){
		}
		public async void setFocusedDepartments(bool args){
		}
		public async void setFocusedDefaultPhone(bool args){
	
		}
		public async void setFocusedDefaultEmail(bool args){
	
		}
		/// <summary>
		/// Re-entry guard: while a contract is being fetched, further clicks are ignored until the
		/// flag is reset.
		/// </summary>
		bool isOpening = false;
		/// <summary>
		/// Loads the full contract into selectedContract. The permission check comes after the
		/// fetch, so the data is loaded even when the user is then told they cannot edit it.
		/// </summary>
		protected async void EditContractClicked(long contractID)
		{


			if (!isOpening)
			{
				isOpening = true;
				await httpService.setToken();
			// Every JSON call in this class passes options like these. Exact, case-sensitive
			// property names are required; ReferenceHandler.Preserve reads and writes $id/$ref
			// metadata, so shared or cyclic object graphs round-trip; MaxDepth caps nesting at
			// 128. Passing these options replaces the HttpClient JSON extensions' web defaults, so
			// request bodies use the C# property names as written rather than camelCase.
			selectedContract = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetAllContractData?c=" + contractID.ToString(),new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
            });
			if(!permMethods.Permission.EditSites){
				AlertDialogs.openDialog("No Permission","You do not have permission to edit a contract.");
        }
				isOpening = false;
			}

        }	
		/// <summary>
		/// Passed to AlertDialog as dialogClosed; it only redraws after the alert closes.
		/// </summary>
		public async  void diagClosedAlert(bool args){
			StateHasChanged();
		}
		/// <summary>
		/// The order matters: lookup lists are filled, the mapping selections are resolved, and the
		/// contract list is built before setDataForPage swaps the model, and the dialog is shown
		/// last, so it opens fully populated. DialogObj is only set after the first render, so this
		/// must not be called before then.
		/// </summary>
		public async void openDialog(Activities_Items ro)
		{

			

            // Clearing first keeps entries from a previously opened job from piling up. ContractsL
            // stays empty when the new job has no ContractID.
            SkillDefs.Clear();
            FaultsDefs.Clear();
			UsersL.Clear();
			ContractsL.Clear();
			await setUsers();
			await httpService.setToken();
            // The whole skillset catalogue is reloaded on every open.
            foreach(var item  in await _httpClient.GetFromJsonAsync<List<Users_Skillsets>>("/GetSkillsets",new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			}))
			{
				SkillDefs.Add(item);
			}
			// Each mapped skillset is fetched one by one, and its navigation property is filled on
			// the caller's mapping object. The IDs are collected in mapping order: mappings to
			// skillsets 3 and 7 make two requests and give selectVals = [3, 7]. A job with no
			// mappings gives null, meaning no preselection.
			if (ro != null && ro.Activities_Items_Skillsets_Mapping != null && ro.Activities_Items_Skillsets_Mapping.Count > 0){
				var selectValsT = new List<int?>();
				foreach(var item in ro.Activities_Items_Skillsets_Mapping){
					await httpService.setToken();
					item.Skillset = await _httpClient.GetFromJsonAsync<Users_Skillsets>("/GetSkillsetsAsync?skillsetID=" + item.SkillsetID.ToString(),new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
					var val = item.Skillset.SkillsetID;
					selectValsT.Add(val);

				}
				selectVals = selectValsT.ToArray();
			}else{
				selectVals = null;
			}


            await httpService.setToken();
            foreach (var item in await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.FaultCodes>>("/GetFaultcodes",new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }))
            {
                FaultsDefs.Add(item);
            }
            // Same pattern as the skillsets: each mapped fault code is fetched, attached to its
            // mapping, and its ID is added to selectFCVals, or selectFCVals becomes null when the
            // job has none.
            if (ro != null && ro.Activities_Items_FaultCodes_Mapping != null && ro.Activities_Items_FaultCodes_Mapping.Count > 0)
            {
                var selectValsT = new List<int?>();
                foreach (var item in ro.Activities_Items_FaultCodes_Mapping)
                {
                    await httpService.setToken();
                    item.FaultCode = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.FaultCodes>("/GetFaultcodesAsync?faultCodeID=" + item.FaultCodeID.ToString(),new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    var val = item.FaultCode.FaultCodeID;
                    selectValsT.Add(val);
                }
                selectFCVals = selectValsT.ToArray();
            }else{
                selectFCVals = null;
            }

            if (ro != null)
			{
				// Only the team leader with a value is looked up. The lookup uses the first
				// profile and its first ProfileData entry, and is skipped when the user has no
				// such entry. The profile response is read but not stored.
				if (ro.AssignedUser.HasValue)
				{
					await httpService.setToken();
					var rspe = await _httpClient.PostAsJsonAsync($"/GetUsersForIDStringAsync", new mibetix.shared.ModelsAuthCore.getUserStringData
					{
						userid = ro.AssignedUser.ToString()
					}, new System.Text.Json.JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128
					});

					var currentUserT = await rspe.Content.ReadFromJsonAsync<Users>(new System.Text.Json.JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						MaxDepth = 128
					});
					if (currentUserT != null && currentUserT.Profiles?.FirstOrDefault()?.ProfileData?.FirstOrDefault() != null)
					{
						await httpService.setToken();
						var rsp = await _httpClient.PostAsJsonAsync($"/GetProfileDataByIdAsync", currentUserT.Profiles.FirstOrDefault().ProfileData.FirstOrDefault().ProfileDataID, new System.Text.Json.JsonSerializerOptions
						{
							PropertyNameCaseInsensitive = false,
							ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
							MaxDepth = 128
						});


						await rsp.Content.ReadFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>(new System.Text.Json.JsonSerializerOptions
						{
						    PropertyNameCaseInsensitive = false,
						    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
						    MaxDepth = 128
						});


					}
				}
			}
            if (ro != null)
            {
                // Builds a one-item list for the contract selector. When the lookup returns null,
                // an empty MiniContract placeholder is added instead, so the list still holds
                // exactly one entry.
                if (ro.ContractID.HasValue)
                {
                    await httpService.setToken();
                    var rsp = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetContractByIDAsync?contractID=" + ro.ContractID.ToString(),new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    ContractsL.Clear();
                    if (rsp != null)
                    {
                        // Only four fields are copied. ContractTypeName stays unset when the
                        // response carries no ContractType.
                        mibetix.shared.ModelsEx.MiniContract bb = new mibetix.shared.ModelsEx.MiniContract();
                        bb.CustomerContractID = rsp.CustomerContractID;
                        bb.ContractTypeID = rsp.ContractTypeID;
                        if (rsp.ContractType != null)
                        {
                            bb.ContractTypeName = rsp.ContractType.Name;
                        }
                        bb.Decsription = rsp.Decsription;
                        ContractsL.Add(bb);
                    }
                    else
                    {
                        ContractsL.Add(new mibetix.shared.ModelsEx.MiniContract());
                    }
                }
            }
            // Runs after the lookups so the badge requests see the newly assigned job.
            await setDataForPage(ro);

			await DialogObj.ShowAsync();


			

		}


		/// <summary>
		/// Replaces UsersL with the full company user list: an empty search string and null
		/// hierarchy and team values. UsersL is the DataSource of the team leader dropdown.
		/// openDialog awaits this before any other request.
		/// </summary>
		public async Task setUsers(){


			await httpService.setToken();
			UsersL = await (await _httpClient.PostAsJsonAsync($"/GetAllCompanyUsersMiniSimpleTask", new mibetix.shared.ModelsAuthCore.getProfileDataSimpleData
			{
				searcharg = "",
				HierarchyVal =	null,
				teamID = null
			}, new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			})).Content.ReadFromJsonAsync<List<MiniUser>>(new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			});
		}
				/// <summary>
				/// Called by EditForm only after validation passes. The endpoint answers with a
				/// JSON boolean; false shows the error toast. The dialog is then hidden and the
				/// parent notified in both cases, so a failed save also closes the form.
				/// </summary>
				private async void HandleValidSubmit()
		{
		
			await httpService.setToken();
			if(!await (await _httpClient.PutAsJsonAsync("/UpdateJobAndSkillsetsToGCM", PageData, new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			})).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			})){
				await ToastObjE.ShowAsync();

			}
			additionalDetailsCreated.Invoke(true);
				await DialogObj.HideAsync();
			Console.WriteLine("OnValidSubmit");
		}

		/// <summary>
		/// Only logs. The dialog stays open and ValidationSummary shows the messages.
		/// </summary>
		private async void HandleInValidSubmit()
		{
			Console.WriteLine("OnInvalidValidSubmit");
		}

		bool avoidSaveOnEnter = false;
		/// <summary>
		/// Attached to the form's keypress event. It sets avoidSaveOnEnter when Enter is pressed
		/// and leaves it unchanged for any other key.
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
        public bool ExpanderChangedd { get; set; } = false;



		[Parameter]
		public long selContact { get; set; } = 0;

		protected override async Task OnInitializedAsync()
		{
		}
		

		private async void cvalsel(){}
		private async void custvalchange(Guid? args)
        {

        }
		private async void contvalchange(long? args)
        {

        }

		
		

		/// <summary>
		/// Rebuilds the skillset mappings from the selected IDs, replacing the collection rather
		/// than editing it, so deselected skills drop out. A null selection yields an empty
		/// collection. Example: [2, 5] gives two rows, each with ActivitiesItemID =
		/// PageData.ActivityItemID. Elements must be non-null, because the int loop variable
		/// unboxes each one.
		/// </summary>
		public async void skillsSet(int?[] args){
			if(args == null){
				PageData.Activities_Items_Skillsets_Mapping = new Collection<Activities_Items_Skillsets_Mapping>();
			}else{
				PageData.Activities_Items_Skillsets_Mapping = new Collection<Activities_Items_Skillsets_Mapping>();
				foreach (int val in args){
					var t = new Activities_Items_Skillsets_Mapping();
					t.ActivitiesItemID = PageData.ActivityItemID;
					t.SkillsetID = val;
					PageData.Activities_Items_Skillsets_Mapping.Add(t);
				}
			}
		}

        /// <summary>
        /// Rebuilds the fault-code mappings like skillsSet. For each selected code it also reads
        /// the company's Job_CopyFaultDetails flag and, when that is true, merges the code's
        /// Details text into ActivityItemName. Because the whole selection is processed on every
        /// change, the Contains checks are what stop text from being added twice.
        /// </summary>
        public async void faultsSet(int?[] args)
        {
            if (args == null)
            {
                PageData.Activities_Items_FaultCodes_Mapping = new Collection<Activities_Items_FaultCodes_Mapping>();
            }
            else
            {
                PageData.Activities_Items_FaultCodes_Mapping = new Collection<Activities_Items_FaultCodes_Mapping>();
                foreach (int fcID in args)
                {
                    var t = new Activities_Items_FaultCodes_Mapping();
                    t.ActivitiesItemID = PageData.ActivityItemID;
                    t.FaultCodeID = fcID;
                    PageData.Activities_Items_FaultCodes_Mapping.Add(t);
                    await httpService.setToken();
					if((await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany",new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    }))
                .Job_CopyFaultDetails ==true){
                    await httpService.setToken();
                    var fCode = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.FaultCodes>("/GetFaultCodeByIdNoIncludes?id=" + fcID.ToString(),new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // The placeholder name is replaced outright. Further codes are then appended:
                    // selecting codes whose details are "X" and "Y" turns "Enter details here"
                    // into "X" and then "X. Y".
                    if(PageData.ActivityItemName == "Enter details here"){

                        if(!string.IsNullOrEmpty(fCode.Details) && (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(fCode.Details))))  {
                        PageData.ActivityItemName = fCode.Details;
						}
					}else{
						// For a name that already holds text, the details are appended with ". "
						// unless already present. "Leak" with details "Pipe burst" becomes "Leak.
						// Pipe burst", and reselecting the same code leaves it unchanged.
						if(args != null && !string.IsNullOrEmpty(fCode.Details))  {
						if(PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(fCode.Details)))
						{
						PageData.ActivityItemName = PageData.ActivityItemName + ". " + fCode.Details;

						}
					}
                    }
                    }
                }
            }
        }





		private async Task loadActionList(){
			StateHasChanged();
		}


		 public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
        }
		public async void tabSelected(){
		}
		public async void tabSelectedReload(){
		}		



		/// <summary>
		/// The comparison is by reference. Reopening with the very object already shown skips
		/// setDataSources, so the badges are not refreshed, although openDialog has already
		/// reloaded the lists. The first open always loads, because PageData starts as a fresh
		/// instance. The method always returns true.
		/// </summary>
		public async Task<bool> setDataForPage(mibetix.shared.ModelsCore.Activities_Items selectedJob)
		{
			if (PageData != selectedJob)
			{
				
				await setDataSources(selectedJob);

			}


			return true;
		}



		/// <summary>
		/// Keeps the private editing flag in step with the cascaded value on every parameter
		/// update; BuildFormFields reads only the private copy.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			_isEditing = isEditing;
	

		}
		/// <summary>
		/// Label and CSS class of the invoice badge. They keep their previous values when a
		/// response is empty, so they carry over between jobs in that case.
		/// </summary>
		private string invCVal = "";
		private string invClass = "";
		/// <summary>
		/// The gross total is fetched first and written into PageData.GrossSum, so the following
		/// PUT body carries the fresh value. The float-to-double conversion keeps float precision:
		/// 0.1f becomes 0.100000001490116. The status comes back as plain text, not JSON. Four
		/// exact, case-sensitive texts map to classes. Any other non-empty text updates the label
		/// but leaves the previous class. The method returns true in both branches.
		/// </summary>
		private async Task<bool> InitInvoiceCircle(){
			
			if(PageData != null){
				await httpService.setToken();
				var rsp1 = await _httpClient.GetFromJsonAsync<float>("/calculateJobTotalGross?jobid=" + PageData.ActivityItemID.ToString(),new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128
				});
				PageData.GrossSum= Convert.ToDouble(rsp1); 

				await httpService.setToken();
				var rsp2 = await (await _httpClient.PutAsJsonAsync<Activities_Items>("/GetInvoiceStatusTextMain", PageData, new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128
				})).Content.ReadAsStringAsync();
				if(rsp2 == "Not Paid"){
					invClass = "Invstatus-notpaid";
				}else if(rsp2 == "Partial Paid"){
					invClass = "Invstatus-partial";
				}else if(rsp2 == "Over Paid"){
					invClass = "Invstatus-over";
				}else if(rsp2 == "Fully Paid"){
					invClass = "Invstatus-fully";
				}

				if(!string.IsNullOrEmpty(rsp2)){
					invCVal = rsp2;
				}

				return true;
			}
			return true;
		}
		private string progClass = "";
		private string progCVal = "";
				/// <summary>
				/// Captured from the two badge buttons in BuildFormFields; their look comes only
				/// from progClass/invClass and their text from progCVal/invCVal at render time.
				/// </summary>
				private SfButton ProgressIndicator;
				private SfButton InvoiceIndicator;
		/// <summary>
		/// POSTs the job and reads the reply as plain text. Twelve exact, case-sensitive texts map
		/// to status-* classes defined in the style block in BuildRenderTree. Any other non-empty
		/// text sets the label but keeps the old class; an empty reply keeps both.
		/// </summary>
		private async Task<bool> InitProgressCircle(){
			if(PageData != null){
				await httpService.setToken();
				var rsp2 = await (await _httpClient.PostAsJsonAsync<Activities_Items>("/GetJobText", PageData, new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128
				})).Content.ReadAsStringAsync();
				if(rsp2 == "Complete"){
					progClass = "status-complete";
				}else if(rsp2 == "Awaiting Completion"){
					progClass = "status-awaiting";
				}else if(rsp2 == "Penciled In"){
					progClass = "status-penciledin";
				}else if(rsp2 == "Due Time Missed"){
					progClass = "status-missed";
				}else if(rsp2 == "Not Completed By Due Time"){
					progClass = "status-notcompletedintime";
				}else if(rsp2 == "Due Time Expiring"){
					progClass = "status-expiring";
				}else if(rsp2 == "Another Service Required"){
					progClass = "status-anotherservice";
				}else if(rsp2 == "Further Work is Required"){
					progClass = "status-furtherwork";
				}else if(rsp2 == "Cancelled"){
					progClass = "status-cancelled";
				}else if(rsp2 == "Lost"){
					progClass = "status-lost";
				}else if(rsp2 == "Unassigned"){
					progClass = "status-unassigned";
				}else if(rsp2 == "Request"){
					progClass = "status-request";
				}

				if(!string.IsNullOrEmpty(rsp2)){
					progCVal = rsp2;
				}

				return true;
			}
			return true;
		}
		/// <summary>
		/// PageData must be assigned before the two badge initialisers run, because both read it.
		/// When the model reference changes, EditForm creates a new EditContext on the next render,
		/// which drops validation state left from the previous job. StateHasChanged redraws the
		/// form with the new values.
		/// </summary>
		public async Task<bool> setDataSources(mibetix.shared.ModelsCore.Activities_Items selectedContacts)
		{
			await setDropdownSources();
			PageData = selectedContacts;
			await InitInvoiceCircle();
			await InitProgressCircle();
			StateHasChanged();
			return true;
		}		
		public async Task<bool> setDropdownSources()
		{

			return true;
		}


		/// <summary>
		/// isVisEx is flipped whatever the arguments say. The parent hears only a definite value:
		/// checking forwards (true, PanelGUID), while a null Checked state just toggles and
		/// redraws.
		/// </summary>
		public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
		{
			isVisEx = !isVisEx;
			if(args.Checked.HasValue){
				expanderChanged.Invoke(args.Checked.Value, PanelGUID);

			};
			StateHasChanged();
		}
		/// <summary>
		/// Starts as an empty job so the form has a model before any job is opened. setDataSources
		/// then assigns the caller's object itself, so the field bindings edit that same instance
		/// in place, even before Save is pressed.
		/// </summary>
		public mibetix.shared.ModelsCore.Activities_Items PageData { get; set; } = new mibetix.shared.ModelsCore.Activities_Items();



		/// <summary>
		/// Team leader dropdown source; replaced by setUsers and cleared on dispose.
		/// </summary>
		public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
		public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>();
		public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

		/// <summary>
		/// All work happens only on the first render. After the status fetch, a 1500 ms wait comes
		/// before notloaded is cleared. Changes made here do not trigger a render on their own, so
		/// StateHasChanged is needed to swap the dialog's skeleton for the form. A dialog opened
		/// before then shows the skeleton until the delay ends.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{


			if (firstRender)
			{
				ObjectReference = DotNetObjectReference.Create(this);


				isVisEx = isVisExp;
				CanRenderDetails = true;
				Console.WriteLine("initcontdetails");


				// Resets a set parameter to false locally; the value is not used anywhere else on
				// this path.
				if (ExpanderChangedd)
				{
					ExpanderChangedd = false;

				}
				await loadActionList();
				await httpService.setToken();
				contstatus = await _httpClient.GetFromJsonAsync<bool>("/GetContStatus",new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128
				});

				await Task.Delay(1500);
				notloaded = false;
				StateHasChanged();

			}


		}

		/// <summary>
		/// Defines whether the checkbox is Checked or not.
		/// </summary>
		/// 
		public bool Checked { get; set; } = true;

		private string target { get; set; } = "#containerSpin";

		public async void setFocused(bool args){}

		/// <summary>
		/// Shows the spinner, waits 2000 ms except on Android and iOS, then rebuilds the hierarchy
		/// lookups from the selected IDs, fetching each definition. Entries are filled only when
		/// PageData's runtime type is exactly Activities_Items. A definition already in the list is
		/// skipped, so [4, 4] yields one entry. A null selection clears the list. The spinner is
		/// hidden when the loop finishes.
		/// </summary>
		public async void hierarchySet(int?[] args)
		{
			await SpinnerObj.ShowAsync();
			if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()){
				await Task.Delay(2000);
			}
			if(args == null){
				PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
			}else{
				PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
				foreach (int HCLID in args){
				await httpService.setToken();
				var hcd = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(),new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128
				});
                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    if (PageData.GetType() == typeof(Activities_Items)){
                         HCL.AssetID = PageData.AssetID;
                        HCL.CompanyHierarchyDefinitionsID = hcd.HierarchyDefinitionID;
					}
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
   
				}
			}
				await SpinnerObj.HideAsync();
		}
		public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
		public string defVal = "";
		public string nameOfString = "";
		/// <summary>
		/// Loads the stock categories and replaces _cats with a new collection instead of refilling
		/// the old one, so anything still holding the previous instance does not see the new items.
		/// </summary>
		public async Task setCategories(){
			await httpService.setToken();
			var vt = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory",new System.Text.Json.JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = false,
				ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
				MaxDepth = 128
			});
			_cats = new ObservableCollection<StockCategory>(vt);
		}

		/// <summary>
		/// Releases the JS object reference. The null check makes it a no-op before the first
		/// render.
		/// </summary>
		public async void DisposeOld()
		{
			if (ObjectReference != null)
			{
				ObjectReference?.Dispose();
			}
		}

		#region Change Validation

		public bool CanRenderDetails = false;

		public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
		public class HierarchySelectTemp
		{
			public int? HierarchyDefinitionID { get; set; }
			public string Name { get; set; }
		}
		/// <summary>
		/// Filled by EditContractClicked with the full contract graph.
		/// </summary>
		public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();
		/// <summary>
		/// Full catalogues refilled on each openDialog; selectVals and selectFCVals hold the
		/// preselected IDs within them, where null means nothing is selected.
		/// </summary>
		public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();
		public List<FaultCodes> FaultsDefs { get; set; } = new List<FaultCodes>();
		bool selDD = false;
		private int?[] selectVals;
		private int?[] selectFCVals;

        /// <summary>
        /// Captured from the SfDialog in BuildRenderTree. openDialog shows it and HandleValidSubmit
        /// hides it; the dialog is rendered with Visible false, so this reference is the only way
        /// it opens.
        /// </summary>
        private SfDialog DialogObj;
		private EditForm mainForm;
		private SfCheckBox<bool?> expanderCheckbox;
		public Activities_Items pageDataEntity;
        public ValidationMessage<Activities_Items> valMessage;
        /// <summary>
        /// While true, BuildDialogContent renders only a Skeleton. The first-render handler sets it
        /// to false once, after its delay.
        /// </summary>
        public bool notloaded { get; set; } = true;

		  /// <summary>
		  /// Overlay driven by hierarchySet; it renders next to the #containerSpin div.
		  /// </summary>
		  private SfSpinner SpinnerObj;
      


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
        private static int? charRateType = null;
        private static int? costRateType = null;
        public bool isLookingUp = false;

		#endregion

		/// <summary>
		/// Builds the markup by hand in this order: error toast, alert dialog, spinner, dialog,
		/// global style. Sequence numbers must stay constant for each call site so the renderer can
		/// diff between renders. On each component, reference captures come after all of its
		/// attributes, because the builder rejects attributes added after child frames.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Error toast: closes itself after 1500 ms, fades in and out, sits at the right, and
			// is coloured by ToastTopE from the style block.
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

			builder.OpenComponent<AlertDialog>(21);
			builder.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosedAlert));
			builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
			builder.CloseComponent();

			// The div gives the spinner a container element with a known id.
			builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>");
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
			builder.AddAttribute(34, "id", "targetAssetAdditionalDetailsPage");
			// Modal, 600 px wide, not draggable, hidden at start. Its content is a method group
			// turned into a RenderFragment, so BuildDialogContent runs again each time the dialog
			// content renders and always reads the current notloaded and PageData.
			builder.OpenComponent<SfDialog>(35);
			builder.AddAttribute(36, "ZIndex", 999d);
			builder.AddAttribute(37, "Width", "600px");
			builder.AddAttribute(38, "Height", "100%");
			builder.AddAttribute(39, "Visible", false);
			builder.AddAttribute(40, "IsModal", true);
			builder.AddAttribute(41, "AllowDragging", false);
			builder.AddAttribute(42, "ShowCloseIcon", true);
			builder.AddAttribute(43, "ChildContent", (RenderFragment)(dialogBuilder =>
			{
				dialogBuilder.OpenComponent<DialogEvents>(44);
				dialogBuilder.AddAttribute(45, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
				dialogBuilder.CloseComponent();
				dialogBuilder.OpenComponent<DialogTemplates>(47);
				dialogBuilder.AddAttribute(48, "Header", (RenderFragment)(headerBuilder =>
				{
					headerBuilder.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">Job Summary</div>");
				}));
				dialogBuilder.AddAttribute(50, "Content", (RenderFragment)BuildDialogContent);
				dialogBuilder.CloseComponent();
				dialogBuilder.OpenComponent<DialogPositionData>(216);
				dialogBuilder.AddAttribute(217, "X", "center");
				dialogBuilder.AddAttribute(218, "Y", "center");
				dialogBuilder.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(219, value => DialogObj = (SfDialog)value);
			builder.CloseComponent();
			builder.CloseElement();

			// Page-wide styles. The status-* and Invstatus-* rules give the colours for the
			// classes chosen by InitProgressCircle and InitInvoiceCircle; for example "Lost" maps
			// to status-lost, shown as white text on black.
			builder.AddMarkupContent(221, @"<style>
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

    .DialogClassAssAddD {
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


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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

    .status-complete {
        background-color: darkseagreen;
        color: #1a1a1a !important;
    }



    .status-awaiting {
        background-color: bisque;
        color: #1a1a1a !important;
    }

    .status-penciledin {
        background-color: mediumpurple;
        color: #1a1a1a !important;
    }

    .status-missed {
        background-color: indianred;
        color: #1a1a1a !important;
    }

    .status-notcompletedintime {
        background-color: brown;
        color: #1a1a1a !important;
    }

    .status-expiring {
        background-color: blueviolet;
        color: #1a1a1a !important;
    }

    .status-anotherservice {
        background-color: darkorange;
        color: #1a1a1a !important;
    }

    .status-furtherwork {
        background-color: yellowgreen;
        color: #1a1a1a !important;
    }


    .status-cancelled {
        background-color: dimgray;
        color: white !important;
    }

    .status-lost {
        background-color: black;
        color: white !important;
    }

    .status-unassigned {
        background-color: lightseagreen;
        color: #1a1a1a !important;
    }

    .status-request {
        background-color: orangered;
        color: #1a1a1a !important;
    }


    .Invstatus-notpaid {
        background-color: orangered;
        color: #1a1a1a !important;
    }

    .Invstatus-partial {
        background-color: darkorange;
        color: #1a1a1a !important;
    }

    .Invstatus-over {
        background-color: blue;
        color: #1a1a1a !important;
    }

    .Invstatus-fully {
        background-color: green;
        color: #1a1a1a !important;
    }
</style>");
		}

		/// <summary>
		/// EditForm passes unmatched attributes to its form element, so the onkeypress handler
		/// lands on the HTML form and sees key presses from every field.
		/// </summary>
		private void BuildDialogContent(RenderTreeBuilder contentBuilder)
		{
			if (notloaded)
			{
				contentBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(51);
				contentBuilder.CloseComponent();
				return;
			}
			contentBuilder.OpenComponent<EditForm>(52);
			contentBuilder.AddAttribute(53, "Model", PageData);
			contentBuilder.AddAttribute(54, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
			contentBuilder.AddAttribute(55, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
			contentBuilder.AddAttribute(56, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
			// The EditContext passed to the lambda is ignored; EditForm also cascades that
			// context, which is how the field components and setMessageStore receive it.
			contentBuilder.AddAttribute(57, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormFields));
			contentBuilder.AddComponentReferenceCapture(214, value => mainForm = (EditForm)value);
			contentBuilder.CloseComponent();
		}

		/// <summary>
		/// Each field follows the same pattern. In view mode (_isEditing false) an input component
		/// is bound to a PageData property through a value plus a changed callback. In editing mode
		/// only admins get a RenameFieldGen for that label, and other users get nothing in that
		/// slot. The Save button and summary exist only in view mode.
		/// </summary>
		private void BuildFormFields(RenderTreeBuilder formBuilder)
		{
			formBuilder.OpenElement(58, "fieldset");
			formBuilder.AddMultipleAttributes(59, DisableFormFunction());
			formBuilder.OpenComponent<FluentValidator>(60);
			formBuilder.CloseComponent();

			formBuilder.OpenElement(62, "div");
			formBuilder.AddAttribute(63, "class", "container-fluid");

			formBuilder.OpenElement(64, "div");
			formBuilder.AddAttribute(65, "class", "row mt-3 ml-1");
			formBuilder.OpenComponent<SfButton>(66);
			formBuilder.AddAttribute(67, "type", "button");
			formBuilder.AddAttribute(68, "CssClass", progClass);
			formBuilder.AddAttribute(69, "ChildContent", (RenderFragment)(buttonBuilder =>
			{
				buttonBuilder.AddContent(70, progCVal);
			}));
			formBuilder.AddComponentReferenceCapture(71, value => ProgressIndicator = (SfButton)value);
			formBuilder.CloseComponent();
			formBuilder.OpenComponent<SfButton>(73);
			formBuilder.AddAttribute(74, "type", "button");
			formBuilder.AddAttribute(75, "CssClass", invClass);
			formBuilder.AddAttribute(76, "ChildContent", (RenderFragment)(buttonBuilder =>
			{
				buttonBuilder.AddContent(77, invCVal);
			}));
			formBuilder.AddComponentReferenceCapture(78, value => InvoiceIndicator = (SfButton)value);
			formBuilder.CloseComponent();
			formBuilder.CloseElement();

			formBuilder.OpenElement(80, "div");
			formBuilder.AddAttribute(81, "class", "row mt-3");
			if (!_isEditing)
			{
				formBuilder.OpenComponent<DateTimePickerField>(82);
				formBuilder.AddAttribute(83, "entityType", PageData.GetType());
				formBuilder.AddAttribute(84, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(85, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(86, "renameFields", renameFields);
				formBuilder.AddAttribute(87, "nameOfString", nameof(PageData.ProposedDate));
				formBuilder.AddAttribute(88, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(89, "defaultNameOfString", "Proposed Date and Time");
				formBuilder.AddAttribute(90, "CustomDateTimeValue", PageData.ProposedDate);
				// EventCallback.Factory.Create with this as receiver makes this component redraw
				// after each change is written into PageData.
				formBuilder.AddAttribute(91, "CustomDateTimeValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => PageData.ProposedDate = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				// AddRenameField reuses sequence numbers 0 to 8 at each call. Wrapping each call
				// in its own region gives those numbers a separate sequence space, so the calls do
				// not collide with this method's numbers or with each other.
				formBuilder.OpenRegion(92);
				AddRenameField(formBuilder, "Proposed Date and Time", nameof(PageData.ProposedDate));
				formBuilder.CloseRegion();
			}
			if (!_isEditing)
			{
				formBuilder.OpenComponent<UsersDropDownListFieldUseID>(101);
				formBuilder.AddAttribute(102, "entityType", PageData.GetType());
				formBuilder.AddAttribute(103, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(104, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(105, "renameFields", renameFields);
				formBuilder.AddAttribute(106, "nameOfString", nameof(PageData.AssignedUser));
				formBuilder.AddAttribute(107, "CValueSelect", new Action(cvalsel));
				formBuilder.AddAttribute(108, "CValueChanged", new Action<Guid?>(custvalchange));
				formBuilder.AddAttribute(109, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(110, "defaultNameOfString", "Team Leader");
				formBuilder.AddAttribute(111, "pageData", PageData);
				formBuilder.AddAttribute(112, "DataSource", UsersL);
				formBuilder.AddAttribute(113, "CustomUValue", PageData.AssignedUser);
				formBuilder.AddAttribute(114, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => PageData.AssignedUser = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				formBuilder.OpenRegion(115);
				AddRenameField(formBuilder, "Team Leader", nameof(PageData.AssignedUser));
				formBuilder.CloseRegion();
			}
			formBuilder.CloseElement();

			formBuilder.OpenElement(125, "div");
			formBuilder.AddAttribute(126, "class", "row mt-3");
			if (!_isEditing)
			{
				formBuilder.OpenComponent<RichTextboxInventoryField>(127);
				formBuilder.AddAttribute(128, "entityType", PageData.GetType());
				formBuilder.AddAttribute(129, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(130, "isReadOnly", false);
				formBuilder.AddAttribute(131, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(132, "renameFields", renameFields);
				formBuilder.AddAttribute(133, "nameOfString", nameof(PageData.ActivityItemDetails));
				formBuilder.AddAttribute(134, "defaultNameOfString", "Description of work done");
				formBuilder.AddAttribute(135, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(136, "CustomTextValue", PageData.ActivityItemDetails);
				formBuilder.AddAttribute(137, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.ActivityItemDetails = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				formBuilder.OpenRegion(138);
				AddRenameField(formBuilder, "Description of work done", nameof(PageData.ActivityItemDetails));
				formBuilder.CloseRegion();
			}
			if (!_isEditing)
			{
				formBuilder.OpenComponent<RichTextboxInventoryField>(147);
				formBuilder.AddAttribute(148, "entityType", PageData.GetType());
				formBuilder.AddAttribute(149, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(150, "isReadOnly", false);
				formBuilder.AddAttribute(151, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(152, "renameFields", renameFields);
				formBuilder.AddAttribute(153, "nameOfString", nameof(PageData.FurtherworksDesc));
				formBuilder.AddAttribute(154, "defaultNameOfString", "Further works");
				formBuilder.AddAttribute(155, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(156, "CustomTextValue", PageData.FurtherworksDesc);
				formBuilder.AddAttribute(157, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.FurtherworksDesc = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				formBuilder.OpenRegion(158);
				AddRenameField(formBuilder, "Further works", nameof(PageData.FurtherworksDesc));
				formBuilder.CloseRegion();
			}
			formBuilder.CloseElement();

			formBuilder.OpenElement(168, "div");
			formBuilder.AddAttribute(169, "class", "row mt-3");
			if (!_isEditing)
			{
				// Order number and invoice number are shown read-only; their changed callbacks
				// write back only if the component raises them.
				formBuilder.OpenComponent<TextboxField>(170);
				formBuilder.AddAttribute(171, "entityType", PageData.GetType());
				formBuilder.AddAttribute(172, "isMultiLine", false);
				formBuilder.AddAttribute(173, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(174, "isReadOnly", true);
				formBuilder.AddAttribute(175, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(176, "renameFields", renameFields);
				formBuilder.AddAttribute(177, "nameOfString", nameof(PageData.CustomerOrderNumber));
				formBuilder.AddAttribute(178, "defaultNameOfString", "Order Number");
				formBuilder.AddAttribute(179, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(180, "CustomTextValue", PageData.CustomerOrderNumber);
				formBuilder.AddAttribute(181, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.CustomerOrderNumber = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				formBuilder.OpenRegion(182);
				AddRenameField(formBuilder, "Order Number", nameof(PageData.CustomerOrderNumber));
				formBuilder.CloseRegion();
			}
			if (!_isEditing)
			{
				formBuilder.OpenComponent<TextboxField>(191);
				formBuilder.AddAttribute(192, "entityType", PageData.GetType());
				formBuilder.AddAttribute(193, "isMultiLine", false);
				formBuilder.AddAttribute(194, "Disabled", permMethods.Permission.EditJobs);
				formBuilder.AddAttribute(195, "isReadOnly", true);
				formBuilder.AddAttribute(196, "regionalVocab", regionalVocab);
				formBuilder.AddAttribute(197, "renameFields", renameFields);
				formBuilder.AddAttribute(198, "nameOfString", nameof(PageData.InvoicesNoString));
				formBuilder.AddAttribute(199, "defaultNameOfString", "Invoice No");
				formBuilder.AddAttribute(200, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
				formBuilder.AddAttribute(201, "CustomTextValue", PageData.InvoicesNoString);
				formBuilder.AddAttribute(202, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.InvoicesNoString = value));
				formBuilder.CloseComponent();
			}
			else if (permMethods.isAdmin())
			{
				formBuilder.OpenRegion(203);
				AddRenameField(formBuilder, "Invoice No", nameof(PageData.InvoicesNoString));
				formBuilder.CloseRegion();
			}
			formBuilder.CloseElement();

			formBuilder.CloseElement();
			// The submit button sits inside the fieldset, so a user without EditJobs cannot press
			// it. Pressing it makes EditForm validate and then call HandleValidSubmit or
			// HandleInValidSubmit.
			if (!_isEditing)
			{
				formBuilder.OpenComponent<ValidationSummary>(212);
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(213, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
			}
			formBuilder.CloseElement();
		}

		/// <summary>
		/// Renders one rename control in a col-md column for the given field and default label.
		/// Label changes are reported back through fieldUpdated.
		/// </summary>
		private void AddRenameField(RenderTreeBuilder builder, string defaultValue, string fieldName)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-md");
			builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(2);
			builder.AddAttribute(3, "updatedField", new Action<bool>(fieldUpdated));
			builder.AddAttribute(4, "entityType", PageData.GetType());
			builder.AddAttribute(5, "regionalVocab", regionalVocab);
			builder.AddAttribute(6, "renameFields", renameFields);
			builder.AddAttribute(7, "defaultValue", defaultValue);
			builder.AddAttribute(8, "nameOfString", fieldName);
			builder.CloseComponent();
			builder.CloseElement();
		}

			/// <summary>
			/// Empties the lists and releases the JS object reference. Clearing UsersL twice does
			/// no harm.
			/// </summary>
			public void Dispose()
			{


				HierarchyDefs.Clear();
				UsersL.Clear();
				ContractsL.Clear();
				_cats.Clear();
					UsersL.Clear();

				ActionItems.Clear();

				if (ObjectReference != null)
				{
					ObjectReference?.Dispose();
				}
			}
		
			/// <summary>
			/// Does the same synchronous clearing as Dispose and awaits nothing; it completes
			/// synchronously.
			/// </summary>
			public async ValueTask DisposeAsync()
			{
			
				HierarchyDefs.Clear();
				
				UsersL.Clear();
				ContractsL.Clear();
				_cats.Clear();
					UsersL.Clear();

				ActionItems.Clear();
				
				if (ObjectReference != null)
				{
					ObjectReference?.Dispose();
				}
			}
	}
}
