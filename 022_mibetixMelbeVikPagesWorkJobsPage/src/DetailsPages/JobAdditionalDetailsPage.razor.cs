/*
 * Edits extra details of one job record (an Activities_Items) in a modal Syncfusion dialog: bill
 * type, PO number, chargeable flag, skillsets, sales person, contract, fault codes, fixed price
 * and status, plus two switches that post at once. A parent calls openDialog, which reloads the
 * lookup lists over HTTP, turns the job's mapping collections into arrays of selected IDs, assigns
 * the job to PageData through setDataForPage and setDataSources, and then shows the dialog. The
 * field controls write straight into PageData. A valid submit PUTs the whole object, notifies the
 * parent and hides the dialog. When the cascaded editing flag is set, admins see label-rename
 * controls instead of inputs. The first render reads a contract feature flag, then swaps a loading
 * skeleton for the real form.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Objects;
using mibetix.shared.ModelsEx.MiniEntities;
using System;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Http;
using System.Net.Http;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.DropDowns;
using System.Linq;
using Syncfusion.Blazor.Popups;
using MatBlazor;
using Syncfusion.Blazor.Kanban;
using Microsoft.JSInterop.Infrastructure;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using IAsyncDisposable = System.IAsyncDisposable;
using Syncfusion.Blazor.Data;
using mibetix.UIComponents.Components.GenericControls;
using Syncfusion.Blazor.Calendars;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using ActionEventArgs = Syncfusion.Blazor.Grids.ActionEventArgs;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    /// <summary>
    /// Reachable as a routed page, but most of its state arrives from a parent through parameters,
    /// cascading values and the public openDialog method. The whole render tree is built by hand in
    /// BuildRenderTree rather than from Razor markup.
    /// </summary>
    [Route("/Work/JobsPages/JobAdditionalDetailsPage")]
    public class JobAdditionalDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Cascaded label overrides. They are handed unchanged to every field control and to each
        /// rename control, and may be null when no ancestor supplies them.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }
        /// <summary>
        /// Cascaded regional wording, forwarded together with renameFields to the same controls.
        /// </summary>
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab>? regionalVocab { get; set; }
        /// <summary>
        /// Starting value for isVisEx. It is copied only once, on the first render, so later
        /// changes to this parameter do not reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// Awaited through setToken before every HTTP request in this class. Each request is issued
        /// on the injected _httpClient right after that call.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }
        /// <summary>
        /// All requests use relative paths such as "/GetActItemStatus", so they resolve against
        /// this client's base address.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp? ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }

        /// <summary>
        /// Cascaded edit-mode flag. OnParametersSetAsync copies it into _isEditing, and only that
        /// copy is read while rendering.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        /// <summary>
        /// Invoked with true after every save attempt, whether the server reported success or not.
        /// There is no null check, so a parent that renders this component must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }


        /// <summary>
        /// Receives the new checkbox value and this panel's PanelGUID from exvisCheckChanged. It is
        /// only called when the checkbox reports a non-null value.
        /// </summary>
        [Parameter]
        public Action<bool, string>? expanderChanged { get; set; }

        [Parameter]
        public Action<bool>? tabRefresh { get; set; }

        /// <summary>
        /// When true, each form row shows a RenameFieldGen control to admins in place of its input
        /// (and nothing to non-admins), and the Save button and validation summary are left out.
        /// </summary>
        private bool _isEditing { get; set; }

        /// <summary>
        /// Created on the first render. It is disposed by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<JobAdditionalDetailsPage> ObjectReference;

        /// <summary>
        /// Captured from the render tree. editStatus opens it, and its close callback reloads the
        /// status list.
        /// </summary>
        ActStatusDDDialog<Activities_Items_Status> actStatusDDDialog;

        /// <summary>
        /// Reference to the status dropdown, captured only when the form renders in non-editing
        /// mode. actitemStatusDialogClosed uses it to push a rebuilt status list into the control.
        /// </summary>
        DropDownListField<Activities_Items_Status> assStatusDD;
        /// <summary>
        /// Passed back to the parent through expanderChanged, so the parent can tell which panel's
        /// checkbox changed.
        /// </summary>
        [Parameter] //recieved from parent
        public string? PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        /// <summary>
        /// Drives the permission checks in this class. EditJobs controls the fieldset's disabled
        /// attribute and the fields' Disabled value, isAdmin decides whether rename controls appear
        /// in edit mode, GetContractViewP gates the contract row, and EditSites gates contract
        /// editing.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Invoked with true from diaClose whenever the Syncfusion dialog raises its Closed event.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Status options for the status dropdown. setStatuses replaces this with a new collection
        /// instead of filling the old one, which is why the dropdown has to be handed the new
        /// instance explicitly after the status dialog closes.
        /// </summary>
        public ObservableCollection<Activities_Items_Status> _Statuses { get; set; } = new ObservableCollection<Activities_Items_Status>();
        GenericEditListDialog<StockCategory> stockcategoryDialog;

        private string ToastContent { get; set; } = "Succesfully Saved";
        public bool firstNameField { get; set; }

        /// <summary>
        /// The job being edited. It is the EditForm model, and every field binding writes into it
        /// directly. setDataSources replaces it by reference with the object passed to openDialog,
        /// so edits land on the caller's instance.
        /// </summary>
        public Activities_Items PageData { get; set; } = new Activities_Items();
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Bill-type options, rebuilt from PageData.BillTypesCollection each time a job is loaded.
        /// They are empty when that collection or PageData is null.
        /// </summary>
        public ObservableCollection<TypeOfBillL> _billTypes { get; set; } = new ObservableCollection<TypeOfBillL>();
        /// <summary>
        /// Toggled by exvisCheckChanged on every checkbox change. It is seeded from isVisExp on the
        /// first render.
        /// </summary>
        public bool isVisEx { get; set; }
        /// <summary>
        /// Text of the error toast that HandleValidSubmit shows when the server returns false.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Data source of the sales-person dropdown. openDialog clears it, and setUsers then
        /// replaces it with the server's list.
        /// </summary>
        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        /// <summary>
        /// openDialog leaves at most one entry here: a summary of the job's contract, or an empty
        /// MiniContract when the contract lookup returns null.
        /// </summary>
        public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>();
        /// <summary>
        /// Cleared on dispose together with UsersL and _billTypes.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        public Syncfusion.Blazor.Buttons.SfSwitch<bool?> isReviewed;
        public Syncfusion.Blazor.Buttons.SfSwitch<bool?> isPencilled;
        /// <summary>
        /// The error toast, captured from the first block of BuildRenderTree.
        /// </summary>
        SfToast ToastObjE;
        private Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;
        public Activities_Items pageDataEntity;
        public ValidationMessage<Activities_Items> valMessage;

        /// <summary>
        /// These flags are static, so one value is shared by every instance of this component in
        /// the same process, not held per dialog.
        /// </summary>
        private static bool invstatus;
        private static bool eststatus;
        private static bool projstatus;
        private static bool assstatus;
        private static bool aistatus;
        private static bool formsstatus;
        private static bool psstatus;
        private static bool tsstatus;
        private static bool repstatus;
        private static bool cpstatus;
        private static bool omstatus;
        private static bool sostatus;
        /// <summary>
        /// Set on each first render from /GetContStatus. BuildFormFields reads it to decide whether
        /// the contract dropdown row appears at all.
        /// </summary>
        private static bool contstatus;
        private static int? charRateType;
        private static int? costRateType;

        /// <summary>
        /// Builds the attribute set that is splatted onto the form's fieldset. Without the EditJobs
        /// permission it holds disabled=true, which per HTML disables every native control inside
        /// the fieldset. With the permission the dictionary is empty and adds nothing.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditJobs)
                attributes.Add("disabled", true);
            return attributes;
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        private string target { get; set; } = "#containerSpin";
        /// <summary>
        /// Captured reference to the bill-type dropdown. It exists only when the form renders in
        /// non-editing mode.
        /// </summary>
        DropDownListField<TypeOfBillL> invTitleDD;

        /// <summary>
        /// Invoked by fieldUpdated and by exvisCheckChanged, always with true. It has no null
        /// check, so a parent must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Handed to each RenameFieldGen as updatedField. It ignores the value it receives and
        /// always tells the parent that something changed.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }


        string textVal { get; set; }
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();
        public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();
        public List<mibetix.shared.ModelsCore.FaultCodes> FaultsDefs { get; set; } = new List<mibetix.shared.ModelsCore.FaultCodes>();
        /// <summary>
        /// IDs of the selected skillsets. openDialog builds this from the job's skillset mappings
        /// (null when there are none), and the skills multiselect binds to it two-way through
        /// SyncValue.
        /// </summary>
        private int?[] selectVals;
        /// <summary>
        /// Same as selectVals, but for fault codes. It is built from the job's fault code mappings
        /// and bound to the fault codes multiselect.
        /// </summary>
        private int?[] selectFCVals;

        /// <summary>
        /// Passed to every field control as blurredPassMS and called when a control loses focus,
        /// with that control's EditContext and model property name. Marking the field as changed
        /// and then raising the validation-state event lets the form's validator re-check that one
        /// field and refresh its messages. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier valIdentifier2 = new FieldIdentifier(PageData, fieldN);
                if (valIdentifier2.FieldName != null
                    && valIdentifier2.Model != null)
                {
                    args.NotifyFieldChanged(valIdentifier2);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Requests every company user: an empty search string and null hierarchy and team filters
        /// go into the POST body. The returned MiniUser list replaces UsersL.
        /// </summary>
        public async Task setUsers()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            getProfileDataSimpleData getProfileDataSimp = new getProfileDataSimpleData();
            getProfileDataSimp.searcharg = "";
            getProfileDataSimp.HierarchyVal = null;
            getProfileDataSimp.teamID = null;
            // Property matching is case-sensitive and reference handling is Preserve. The same
            // settings are rebuilt for every request in this class, so payload property names must
            // match the model casing exactly, and $id/$ref metadata is written on requests and
            // resolved on responses.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The first await sends the POST and the second reads the body. The status code is
            // never checked, so an error body that is not a user list surfaces as an exception
            // from ReadFromJsonAsync.
            var resTempRes = await (await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", getProfileDataSimp, options)).Content.ReadFromJsonAsync<List<MiniUser>>(options);
            UsersL = resTempRes;
        }

        protected override async Task OnInitializedAsync()
        {

        }


        /// <summary>
        /// Bound to the dialog's Closed event in BuildRenderTree. It only forwards the close to the
        /// parent.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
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
        /// Passed to the status dropdown as editCalled. It opens the status editing dialog with the
        /// current status list and passes 1 as the first argument.
        /// </summary>
        public void editStatus(string args)
        {
            actStatusDDDialog.openDialog(1, _Statuses);
            StateHasChanged();
        }

        /// <summary>
        /// Runs when the status editing dialog closes. Because setStatuses swaps in a new
        /// collection, the dropdown is given that new instance through triggerBinding2, or it would
        /// keep showing the old list.
        /// </summary>
        public async void actitemStatusDialogClosed(bool args)
        {
            await setStatuses();
            assStatusDD.triggerBinding2(_Statuses);
        }

        public async void setFocusedStockType(bool args)
        {

        }

        /// <summary>
        /// Loads every job item status from the server. It is called by setDropdownSources on each
        /// job load and after the status dialog closes.
        /// </summary>
        public async Task setStatuses()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var resTempRes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Status>>("/GetActItemStatus", options);
            // Builds a new collection instead of refilling the old one. A null response would make
            // the ObservableCollection constructor throw.
            _Statuses = new ObservableCollection<Activities_Items_Status>(resTempRes);
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }


        /// <summary>
        /// Passed to the contract dropdown as popupLinkClick. isOpening makes a second click a
        /// no-op while the first request is still pending. The full contract is stored in
        /// selectedContract, and users without EditSites permission get an alert afterwards.
        /// </summary>
        protected async void EditContractClicked(long contractID)
        {
            if (!isOpening)
            {
                isOpening = true;
                await httpService.setToken();
                CancellationToken cancellationToken;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var resTempRes = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetAllContractData?c=" + contractID.ToString(), options);
                selectedContract = resTempRes;
                if (!permMethods.Permission.EditSites)
                { AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contract."); }
                isOpening = false;
            }
        }

        /// <summary>
        /// Runs when the Reviewed switch changes and posts the new state at once, apart from the
        /// Save button. The switch value travels in the isComplete field along with the whole
        /// PageData. The boolean result is read but not acted on, and a null Checked value would
        /// throw at .Value.
        /// </summary>
        public async void changedIsReviewed(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args != null)
            {
                await httpService.setToken();
                markJobStatusRevData markJobStatusRevData = new markJobStatusRevData();
                markJobStatusRevData.a = PageData;
                markJobStatusRevData.isComplete = args.Checked!.Value;
                CancellationToken cancellationToken;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var resTempRes = await (await _httpClient.PostAsJsonAsync("/MarkJobQuotesAsReviewed", markJobStatusRevData, options)).Content.ReadFromJsonAsync<bool>(options);

            }
            StateHasChanged();
        }

        /// <summary>
        /// Same immediate-post pattern as changedIsReviewed, for the Penciled In switch. Here the
        /// switch value is sent in isCancelled.
        /// </summary>
        public async void changedisPencilled(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args != null)
            {
                await httpService.setToken();
                markJobStatusPencilData markJobStatusPencilData = new markJobStatusPencilData();
                markJobStatusPencilData.a = PageData;
                markJobStatusPencilData.isCancelled = args.Checked!.Value;
                CancellationToken cancellationToken;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var resTempRes = await (await _httpClient.PostAsJsonAsync("/SetJobPenciledIn", markJobStatusPencilData, options)).Content.ReadFromJsonAsync<bool>(options);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Close callback of the alert dialog. It only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Main entry point for a parent. It resets and reloads every lookup, derives the selected
        /// IDs from the job's mappings, then loads the job and shows the dialog. Everything runs in
        /// sequence. A job with 3 skillset mappings and 2 fault code mappings costs 3 + 2 extra GET
        /// requests beyond the list fetches. With a null job, all mapping-based and lookup-based
        /// steps are skipped and both selection arrays end up null.
        /// </summary>
        public async void openDialog(Activities_Items ro)
        {
            // SkillDefs and FaultsDefs are emptied and refilled in place, so the list instances
            // already handed to the multiselect controls show the new items.
            SkillDefs.Clear();
            FaultsDefs.Clear();
            UsersL.Clear();
            ContractsL.Clear();
            await setUsers();
            await httpService.setToken();
            CancellationToken cancellationToken;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The full skillset list becomes the multiselect's DataSource. A null response would
            // throw in the foreach below.
            var resTempvals = await _httpClient.GetFromJsonAsync<List<Users_Skillsets>>("/GetSkillsets", options);
            foreach (var rec in resTempvals)
            {
                SkillDefs.Add(rec);
            }

            // Selection IDs are built only when the job already has skillset mappings; otherwise
            // selectVals is set to null, meaning nothing is selected.
            if (ro != null && ro.Activities_Items_Skillsets_Mapping != null && ro.Activities_Items_Skillsets_Mapping.Count > 0)
            {
                List<int?> selectValsT = new List<int?>();
                foreach (Activities_Items_Skillsets_Mapping HCL in ro.Activities_Items_Skillsets_Mapping)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken_;
                    JsonSerializerOptions options_ = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // One request per mapping. The fetched skillset is attached to the mapping
                    // object inside the job itself, so the caller's instance gains these
                    // navigation values.
                    var resTempRec = await _httpClient.GetFromJsonAsync<Users_Skillsets>("/GetSkillsetsAsync?skillsetID=" + HCL.SkillsetID.ToString(), options_);
                    HCL.Skillset = resTempRec;
                    int tempSkillPFId = HCL.Skillset.SkillsetID;
                    selectValsT.Add(tempSkillPFId);
                }
                // Mappings for skillsets 4 and 9 give two lookups and selectVals = [4, 9]. The IDs
                // come from the fetched records, not from the mapping's own SkillsetID.
                selectVals = selectValsT.ToArray();
            }
            else
            {
                selectVals = null;
            }



            await httpService.setToken();
            CancellationToken cancellationToken1;
            JsonSerializerOptions options1 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The full fault code list becomes the fault codes multiselect's DataSource, filled in
            // place like SkillDefs.
            var resPPAvalsT = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.FaultCodes>>("/GetFaultcodes", options1);
            foreach (var rec in resPPAvalsT)
            {
                FaultsDefs.Add(rec);
            }
            if (ro != null && ro.Activities_Items_FaultCodes_Mapping != null && ro.Activities_Items_FaultCodes_Mapping.Count > 0)
            {
                List<int?> selectValsT = new List<int?>();
                foreach (Activities_Items_FaultCodes_Mapping HCL in ro.Activities_Items_FaultCodes_Mapping)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken_;
                    JsonSerializerOptions options_ = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // One request per fault code mapping. The result is attached to the mapping
                    // and its FaultCodeID is collected into selectFCVals, in mapping order.
                    var resTempRec = await _httpClient.GetFromJsonAsync<FaultCodes>("/GetFaultcodesAsync?faultCodeID=" + HCL.FaultCodeID.ToString(), options_);
                    HCL.FaultCode = resTempRec;
                    int tempSkillPFId = HCL.FaultCode.FaultCodeID;

                    selectValsT.Add(tempSkillPFId);
                }
                selectFCVals = selectValsT.ToArray();
            }
            else
            {
                selectFCVals = null;
            }


            // When the job has a sales person, the user is fetched by the Guid sent as a string.
            // If a user is found, a second request asks for the profile data of that user's first
            // profile entry.
            if (ro != null)
            {
                if (ro.SalesPersonUserID != null)
                {
                    await httpService.setToken();
                    getUserStringData getUserStringData = new getUserStringData();
                    getUserStringData.userid = ro.SalesPersonUserID.ToString();

                    CancellationToken cancellationTokenU;
                    JsonSerializerOptions optionsU = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var tempuserGetT = await (await _httpClient.PostAsJsonAsync("/GetUsersForIDStringAsync", getUserStringData, optionsU)).Content.ReadFromJsonAsync<Users>(optionsU);
                    Users currentUserT = tempuserGetT;
                    if (currentUserT != null)
                    {
                        await httpService.setToken();
                        cancellationTokenU = default(CancellationToken);
                        optionsU = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var tempuserGetP = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", currentUserT.Profiles.FirstOrDefault()!.ProfileData.FirstOrDefault()!.ProfileDataID, optionsU)).Content.ReadFromJsonAsync<ProfileData>(optionsU);
                    }
                }
            }
            // When the job has a contract, ContractsL ends up holding exactly one MiniContract,
            // filled from the fetched contract or left empty when the server returns null.
            if (ro != null)
            {
                if (ro.ContractID != null)
                {
                    await httpService.setToken();
                    CancellationToken cancellationTokenG;
                    JsonSerializerOptions optionsO = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var tempuserGetC = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetContractByIDAsync?contractID=" + ro.ContractID.ToString(), optionsO);
                    ContractsL.Clear();
                    if (tempuserGetC != null)
                    {
                        MiniContract temp = new MiniContract();
                        temp.CustomerContractID = tempuserGetC.CustomerContractID;
                        temp.ContractTypeID = tempuserGetC.ContractTypeID;
                        // The contract type name is copied only when the type was included in the
                        // response; otherwise it stays at its default.
                        if (tempuserGetC.ContractType != null)
                        {
                            temp.ContractTypeName = tempuserGetC.ContractType.Name;
                        }
                        temp.Decsription = tempuserGetC.Decsription;
                        ContractsL.Add(temp);
                    }
                    else
                    {
                        ContractsL.Add(new MiniContract());
                    }
                }
            }

            // The job is loaded and the statuses refreshed before ShowAsync, so the dialog opens
            // with its data already in place.
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Compares by reference. Passing the same object that is already loaded skips the status
        /// reload and the reassignment. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Activities_Items selectedJob)
        {
            if (PageData != selectedJob)
            {
                await setDataSources(selectedJob);
            }
            return true;
        }

        /// <summary>
        /// Captured in BuildRenderTree. It starts hidden (Visible is false), is shown by openDialog
        /// and hidden after a save. It is null until the first render, so openDialog needs the
        /// component to have rendered once.
        /// </summary>
        SfDialog DialogObj;

        [Parameter]
        public long selContact { get; set; }
        private EditForm mainForm;

        /// <summary>
        /// Runs every time parameters are set, so a change of the cascaded edit flag switches the
        /// form between inputs and rename controls on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// EditForm calls this only after validation passes. The PUT sends the whole PageData,
        /// including the mapping collections rebuilt by skillsSet and faultsSet. The parent
        /// callback and the hiding of the dialog happen whether the save succeeded or not, and only
        /// a false result adds the error toast.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // SpinnerObj is captured inside the dialog content, so it can still be null if that
            // content has not rendered yet.
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            CancellationToken cancellationToken;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The server answers with a boolean. A body that does not parse as one throws here,
            // and then the spinner is never hidden.
            var resTemp = await (await _httpClient.PutAsJsonAsync("/UpdateJobAndSkillsetsToGCM", PageData, options)).Content.ReadFromJsonAsync<bool>(options);
            if (!resTemp)
            {
                await ToastObjE.ShowAsync();
            }
            additionalDetailsCreated(true);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }
        private SfSpinner SpinnerObj;
        /// <summary>
        /// The dialog stays open. The ValidationSummary rendered in the form shows the messages.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        private async void cvalsel()
        {

        }

        private async void custvalchange(Guid? args)
        {

        }

        private async void contvalchange(long? args)
        {

        }

        /// <summary>
        /// Callback of the skills multiselect, with the full current selection. It rebuilds the
        /// mapping collection from scratch, so deselected skills simply disappear. [3, 7] becomes
        /// two mappings for the current job with SkillsetID 3 and 7, and null leaves an empty
        /// collection. A null element inside the array would throw at the int cast.
        /// </summary>
        public async void skillsSet(int?[] args)
        {
            if (args != null)
            {
                PageData.Activities_Items_Skillsets_Mapping = new Collection<Activities_Items_Skillsets_Mapping>();
                foreach (var val in args)
                {
                    Activities_Items_Skillsets_Mapping a = new Activities_Items_Skillsets_Mapping();
                    a.ActivitiesItemID = PageData.ActivityItemID;
                    a.SkillsetID = (int)val;
                    PageData.Activities_Items_Skillsets_Mapping.Add(a);
                }
            }
            else
            {
                PageData.Activities_Items_Skillsets_Mapping = new Collection<Activities_Items_Skillsets_Mapping>();
            }
        }
        /// <summary>
        /// Enter key presses inside the form set avoidSaveOnEnter. No other key changes it, and
        /// nothing resets it in this class.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// Callback of the fault codes multiselect. Like skillsSet, it rebuilds the mapping
        /// collection from the full selection. For each code it also checks the company setting
        /// Job_CopyFaultDetails and, when that is true, merges the code's Details text into the job
        /// name. Selecting A ("Leak") then B ("Noise") on the name "Enter details here" gives
        /// "Leak", then "Leak. Noise"; re-selecting A later changes nothing because "Leak" is
        /// already contained.
        /// </summary>
        public async void faultsSet(int?[] args)
        {
            if (args != null)
            {
                PageData.Activities_Items_FaultCodes_Mapping = new Collection<Activities_Items_FaultCodes_Mapping>();
                foreach (var val in args)
                {
                    Activities_Items_FaultCodes_Mapping a = new Activities_Items_FaultCodes_Mapping();
                    a.ActivitiesItemID = PageData.ActivityItemID;
                    a.FaultCodeID = (int)val;
                    PageData.Activities_Items_FaultCodes_Mapping.Add(a);
                    await httpService.setToken();
                    CancellationToken cancellationToken;
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The company record is fetched again for every selected code on every
                    // selection change. A null response would throw when the property is read.
                    bool? copyFaultCs = (await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options)).Job_CopyFaultDetails;                    
                    if (copyFaultCs == true)
                    {
                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var fcResult = await _httpClient.GetFromJsonAsync<FaultCodes>("/GetFaultCodeByIdNoIncludes?id=" + val.ToString(), options);
                        // The placeholder name is replaced outright instead of having details
                        // appended to it.
                        if (PageData.ActivityItemName == "Enter details here")
                        {
                            if (!string.IsNullOrEmpty(fcResult.Details))
                            {
                                if (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(fcResult.Details)))
                                {
                                    PageData.ActivityItemName = fcResult.Details;
                                }
                            }
                        }
                        else
                        {
                            if (args != null)
                            {
                                if (!string.IsNullOrEmpty(fcResult.Details))
                                {
                                    if (PageData.ActivityItemName == null || (PageData.ActivityItemName != null && !PageData.ActivityItemName.Contains(fcResult.Details)))
                                    {
                                        // A null name takes this branch and becomes ". " followed
                                        // by the details, because string concatenation treats null
                                        // as empty.
                                        PageData.ActivityItemName = PageData.ActivityItemName + ". " + fcResult.Details;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // A null selection clears all fault code mappings and leaves the job name
                // untouched.
                PageData.Activities_Items_FaultCodes_Mapping = new Collection<Activities_Items_FaultCodes_Mapping>();
            }
        }

        /// <summary>
        /// Called on the first render. It only triggers a re-render.
        /// </summary>
        private async Task loadActionList()
        {
            StateHasChanged();
        }

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

        }

        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {

        }

        /// <summary>
        /// Refreshes the statuses before assigning the new job, then rebuilds the bill-type options
        /// from that job and re-renders. A null job gives an empty bill-type list instead of
        /// throwing.
        /// </summary>
        public async Task<bool> setDataSources(Activities_Items selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            _billTypes = new ObservableCollection<TypeOfBillL>(PageData?.BillTypesCollection ?? Enumerable.Empty<TypeOfBillL>());
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Currently only the status list is reloaded here. It is awaited before PageData changes,
        /// so the status dropdown has its options when the new job renders.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setStatuses();
            return true;
        }

        /// <summary>
        /// Flips isVisEx on every change, whatever the new value is. The parent hears about the
        /// expander only when Checked has a value, while fieldUpdatedCasc is always called.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        /// <summary>
        /// One-time setup after the first render. It creates the .NET object reference, seeds
        /// isVisEx, reads the contract feature flag, waits, and then lets the real form replace the
        /// skeleton.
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
                    // A true ExpanderChangedd is reset, but only on this first render.
                    ExpanderChangedd = false;
                }
                await loadActionList();

                await httpService.setToken();
                CancellationToken cancellationToken;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The result goes into a static field, so it also becomes the value seen by every
                // other instance of this component.
                var _resultC = await _httpClient.GetFromJsonAsync<bool>("/GetContStatus", options);
                contstatus = _resultC;
                // The skeleton stays up until the flag request has finished plus another 1500 ms.
                // The state change that follows re-renders the dialog content with the form.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }

        }
        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Guards EditContractClicked against overlapping runs. It is cleared only after the
        /// contract request finishes.
        /// </summary>
        private bool isOpening;
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        public bool CanRenderDetails;
        /// <summary>
        /// While true, BuildDialogContent renders only the spinner and a Skeleton. Only the
        /// first-render sequence in OnAfterRenderAsync sets it to false.
        /// </summary>
        public bool notloaded { get; set; } = true;

        private bool selDD = false;

        public void editCategory(string args)
        {
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }


        /// <summary>
        /// Shows the spinner, waits two seconds, then rebuilds the job's hierarchy lookups from the
        /// selected IDs with one request each. Duplicates are skipped, so [5, 5] yields a single
        /// lookup for definition 5. Convert.ToInt32 turns a null entry into 0, so id=0 is
        /// requested. A null selection clears all lookups.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            await SpinnerObj.ShowAsync();
            await Task.Delay(2000);
            if (args != null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (var HCLID in args)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken;
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var tempuserGetC = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options);

                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // The IDs are filled in only when PageData is exactly Activities_Items. A
                    // subclass instance would get a lookup holding default IDs.
                    if (PageData.GetType() == typeof(Activities_Items))
                    {
                        HCL.ActivityItemID = PageData.ActivityItemID;
                        HCL.CompanyHierarchyDefinitionsID = tempuserGetC.HierarchyDefinitionID;
                    }
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }
            else
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Replaces _cats with a new collection of every stock category, just as setStatuses does
        /// with its list.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var resTempRes = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options);
            _cats = new ObservableCollection<StockCategory>(resTempRes);
        }

        /// <summary>
        /// Releases only the .NET object reference and leaves the lists alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same cleanup as Dispose: it clears the cached lists and releases the .NET
        /// object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            UsersL.Clear();
            ActionItems.Clear();
            _billTypes.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            UsersL.Clear();
            ActionItems.Clear();
            _billTypes.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Emitted as raw markup at the end of the render tree. Because it is a style element in
        /// the page, its rules apply document-wide, including to html, body and every Syncfusion
        /// dialog, not only to this component.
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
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
</style>";

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer can diff frames between renders. The
        /// order is: error toast, status edit dialog, alert dialog, a wrapper div holding the modal
        /// dialog, then the styles. Component references are captured through
        /// AddComponentReferenceCapture and are only set after this tree first renders.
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
                toast.AddAttribute(10, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(11);
                    animation.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(13);
                    animation.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(15);
                toast.AddAttribute(16, "X", "Right");
                toast.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<ActStatusDDDialog<Activities_Items_Status>>(18);
            // Closing the status dialog reloads statuses through actitemStatusDialogClosed.
            builder.AddAttribute(19, "dialogClosed", new Action<bool>(actitemStatusDialogClosed));
            builder.AddComponentReferenceCapture(20, value => actStatusDDDialog = (ActStatusDDDialog<Activities_Items_Status>)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(21);
            builder.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "id", "targetJobsAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(26);
            builder.AddAttribute(27, "ZIndex", 999d);
            builder.AddAttribute(28, "Width", "600px");
            builder.AddAttribute(29, "Height", "100%");
            // The dialog starts hidden. openDialog shows it and HandleValidSubmit hides it through
            // DialogObj.
            builder.AddAttribute(30, "Visible", false);
            builder.AddAttribute(31, "IsModal", true);
            builder.AddAttribute(32, "AllowDragging", false);
            builder.AddAttribute(33, "ShowCloseIcon", true);
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(35);
                // Forwards the dialog's close to the parent through diaClose.
                dialog.AddAttribute(36, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialog.CloseComponent();
                dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(37);
                dialog.AddAttribute(38, "Header", (RenderFragment)(header =>
                    header.AddMarkupContent(39, "<div style=\"text-align: left;font-weight:350;\">Misc Details</div>")));
                // The content is a separate render fragment, so BuildDialogContent numbers its
                // frames from 0 in its own builder.
                dialog.AddAttribute(40, "Content", (RenderFragment)BuildDialogContent);
                dialog.CloseComponent();
                dialog.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(41);
                dialog.AddAttribute(42, "X", "center");
                dialog.AddAttribute(43, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(44, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(45, PageStyles);
        }

        /// <summary>
        /// The spinner is rendered before the loading check, so SpinnerObj gets captured even while
        /// only the skeleton shows.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder content)
        {
            content.OpenComponent<SfSpinner>(0);
            content.AddAttribute(1, "Size", "80");
            content.AddAttribute(2, "CssClass", "e-spin-overlay  overlaybg");
            content.AddAttribute(3, "ZIndex", "1500");
            content.AddAttribute(4, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(5);
                spinner.AddAttribute(6, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(7);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            content.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
            content.CloseComponent();

            if (notloaded)
            {
                content.OpenComponent<Skeleton>(9);
                content.CloseComponent();
                return;
            }

            content.OpenElement(10, "div");
            content.AddAttribute(11, "class", "row mt-3 ml-1");
            content.AddMarkupContent(12, "<span class=\"ml-1 mr-2\" style=\"color: white\"> Reviewed </span> ");
            // The Checked, CheckedChanged and CheckedExpression triple is the manual form of a
            // two-way Checked binding onto PageData.Reviewed. ValueChange additionally posts the
            // new state at once.
            content.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<bool?>>(13);
            content.AddAttribute(14, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, changedIsReviewed));
            content.AddAttribute(15, "Checked", PageData.Reviewed);
            content.AddAttribute(16, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.Reviewed = value));
            content.AddAttribute(17, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool?>>)(() => PageData.Reviewed));
            content.AddComponentReferenceCapture(18, value => isReviewed = (Syncfusion.Blazor.Buttons.SfSwitch<bool?>)value);
            content.CloseComponent();
            content.AddMarkupContent(19, "<span class=\"ml-1 mr-2\" style=\"color: white\"> Penciled In </span>");
            // Same pattern for PageData.PenciledIn. Its ValueChange runs changedisPencilled.
            content.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<bool?>>(20);
            content.AddAttribute(21, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, changedisPencilled));
            content.AddAttribute(22, "Checked", PageData.PenciledIn);
            content.AddAttribute(23, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.PenciledIn = value));
            content.AddAttribute(24, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool?>>)(() => PageData.PenciledIn));
            content.AddComponentReferenceCapture(25, value => isPencilled = (Syncfusion.Blazor.Buttons.SfSwitch<bool?>)value);
            content.CloseComponent();
            content.CloseElement();

            content.OpenComponent<EditForm>(26);
            // EditForm builds a new EditContext when Model changes by reference, so loading
            // another job also resets the validation state.
            content.AddAttribute(27, "Model", PageData);
            content.AddAttribute(28, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            content.AddAttribute(29, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            // Unmatched attributes on EditForm land on the rendered form element, so key presses
            // anywhere in the form reach keypressH.
            content.AddAttribute(30, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // The EditContext argument is ignored here. EditForm cascades the context to the field
            // controls and the validator inside.
            content.AddAttribute(31, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormFields));
            content.AddComponentReferenceCapture(32, value => mainForm = (EditForm)value);
            content.CloseComponent();
        }

        /// <summary>
        /// Each row follows the same rule. Outside edit mode it renders the input control, two-way
        /// bound to a PageData property. In edit mode admins get a rename control for that field's
        /// label, and anyone else gets nothing.
        /// </summary>
        private void BuildFormFields(RenderTreeBuilder form)
        {
            form.OpenElement(0, "fieldset");
            form.AddMultipleAttributes(1, DisableFormFunction());
            // Placed inside the form so it receives the form's cascaded EditContext.
            form.OpenComponent<FluentValidator>(2);
            form.CloseComponent();

            form.OpenElement(3, "div");
            form.AddAttribute(4, "class", "container-fluid");

            form.OpenElement(5, "div");
            form.AddAttribute(6, "class", "row mt-3");
            if (!_isEditing)
            {
                form.OpenComponent<DropDownListField<TypeOfBillL>>(7);
                form.AddAttribute(8, "entityType", PageData.GetType());
                form.AddAttribute(9, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(10, "TTContent", "Select whom you wish to invoice for the job");
                form.AddAttribute(11, "regionalVocab", regionalVocab);
                form.AddAttribute(12, "DDreadonly", false);
                form.AddAttribute(13, "renameFields", renameFields);
                form.AddAttribute(14, "canEdit", false);
                form.AddAttribute(15, "nameOfString", "TypeOfBill");
                form.AddAttribute(16, "DataSource", _billTypes);
                form.AddAttribute(17, "itemText", "Text");
                form.AddAttribute(18, "itemValue", "ID");
                form.AddAttribute(19, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                form.AddAttribute(20, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(21, "defaultNameOfString", "Invoice the");
                // CustomDropDownValue and CustomDropDownValueChanged together form a manual
                // two-way binding onto PageData.TypeOfBill. The other field controls below use the
                // same value and Changed pair.
                form.AddAttribute(22, "CustomDropDownValue", PageData.TypeOfBill);
                form.AddAttribute(23, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.TypeOfBill = value));
                form.AddComponentReferenceCapture(24, value => invTitleDD = (DropDownListField<TypeOfBillL>)value);
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                // The region gives AddRenameField its own sequence-number space, so the helper can
                // reuse 0 to 8 on each call without clashing with the numbers around it.
                form.OpenRegion(25);
                AddRenameField(form, "Invoice the", "TypeOfBill");
                form.CloseRegion();
            }
            form.CloseElement();

            form.OpenElement(26, "div");
            form.AddAttribute(27, "class", "row mt-3");
            if (!_isEditing)
            {
                form.OpenComponent<TextboxField>(28);
                form.AddAttribute(29, "entityType", PageData.GetType());
                form.AddAttribute(30, "isReadOnly", false);
                form.AddAttribute(31, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(32, "regionalVocab", regionalVocab);
                form.AddAttribute(33, "renameFields", renameFields);
                form.AddAttribute(34, "nameOfString", "PONumber");
                form.AddAttribute(35, "defaultNameOfString", "Purchase Order Number");
                form.AddAttribute(36, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(37, "CustomTextValue", PageData.PONumber);
                form.AddAttribute(38, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.PONumber = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(39);
                AddRenameField(form, "Purchase Order Number", "PONumber");
                form.CloseRegion();
            }
            if (!_isEditing)
            {
                form.OpenComponent<CheckBoxField>(40);
                form.AddAttribute(41, "entityType", PageData.GetType());
                form.AddAttribute(42, "regionalVocab", regionalVocab);
                form.AddAttribute(43, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(44, "renameFields", renameFields);
                form.AddAttribute(45, "nameOfString", "IsChargeable");
                form.AddAttribute(46, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(47, "defaultNameOfString", "Is Chargeable");
                form.AddAttribute(48, "CustomCheckBoxValue", PageData.IsChargeable);
                form.AddAttribute(49, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.IsChargeable = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(50);
                AddRenameField(form, "Is Chargeable", "IsChargeable");
                form.CloseRegion();
            }
            form.CloseElement();

            form.OpenElement(51, "div");
            form.AddAttribute(52, "class", "row mt-3");
            if (!_isEditing)
            {
                form.OpenComponent<SkillsMultiSelectField<int?[]>>(53);
                form.AddAttribute(54, "entityType", PageData.GetType());
                form.AddAttribute(55, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(56, "nameOfString", "Activities_Items_Skillsets_Mapping");
                // The selection reaches PageData through the skillsSet callback, while
                // SyncValue/SyncValueChanged keep selectVals in step for the next render.
                form.AddAttribute(57, "skillsSet", new Action<int?[]>(skillsSet));
                form.AddAttribute(58, "DataSource", SkillDefs);
                form.AddAttribute(59, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(60, "defaultNameOfString", "Skillsets");
                form.AddAttribute(61, "pageData", PageData);
                form.AddAttribute(62, "SyncValue", selectVals);
                form.AddAttribute(63, "SyncValueChanged", EventCallback.Factory.Create<int?[]>(this, value => selectVals = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(64);
                AddRenameField(form, "Skillsets", "Activities_Items_Skillsets_Mapping");
                form.CloseRegion();
            }
            if (!_isEditing)
            {
                form.OpenComponent<UsersDropDownListFieldUseID>(65);
                form.AddAttribute(66, "entityType", PageData.GetType());
                form.AddAttribute(67, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(68, "regionalVocab", regionalVocab);
                form.AddAttribute(69, "renameFields", renameFields);
                form.AddAttribute(70, "nameOfString", "SalesPersonUserID");
                form.AddAttribute(71, "CValueSelect", new Action(cvalsel));
                form.AddAttribute(72, "CValueChanged", new Action<Guid?>(custvalchange));
                form.AddAttribute(73, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(74, "defaultNameOfString", "Sales Person");
                form.AddAttribute(75, "pageData", PageData);
                form.AddAttribute(76, "DataSource", UsersL);
                form.AddAttribute(77, "CustomUValue", PageData.SalesPersonUserID);
                form.AddAttribute(78, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => PageData.SalesPersonUserID = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(79);
                AddRenameField(form, "Sales Person", "SalesPersonUserID");
                form.CloseRegion();
            }
            form.CloseElement();

            form.OpenElement(80, "div");
            form.AddAttribute(81, "class", "row mt-3");
            // The contract row shows only when the static contstatus flag is set and the user may
            // view contracts. Otherwise neither the dropdown nor its rename control appears.
            if (contstatus && permMethods.GetContractViewP())
            {
                if (!_isEditing)
                {
                    form.OpenComponent<ContractDropDownListField>(82);
                    form.AddAttribute(83, "entityType", PageData.GetType());
                    form.AddAttribute(84, "Disabled", permMethods.Permission.EditJobs);
                    form.AddAttribute(85, "regionalVocab", regionalVocab);
                    form.AddAttribute(86, "popupLinkClick", new Action<long>(EditContractClicked));
                    form.AddAttribute(87, "renameFields", renameFields);
                    form.AddAttribute(88, "nameOfString", "ContractID");
                    form.AddAttribute(89, "CValueChanged", new Action<long?>(contvalchange));
                    form.AddAttribute(90, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    form.AddAttribute(91, "defaultNameOfString", "Contract");
                    form.AddAttribute(92, "pageData", PageData);
                    form.AddAttribute(93, "CustomContractDropValue", PageData.ContractID);
                    form.AddAttribute(94, "CustomContractDropValueChanged", EventCallback.Factory.Create<long?>(this, value => PageData.ContractID = value));
                    form.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    form.OpenRegion(95);
                    AddRenameField(form, "Contract", "ContractID");
                    form.CloseRegion();
                }
            }
            if (!_isEditing)
            {
                form.OpenComponent<FaultCodesMultiSelectField<int?[]>>(96);
                form.AddAttribute(97, "entityType", PageData.GetType());
                form.AddAttribute(98, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(99, "nameOfString", "Activities_Items_FaultCodes_Mapping");
                form.AddAttribute(100, "faultsSet", new Action<int?[]>(faultsSet));
                form.AddAttribute(101, "DataSource", FaultsDefs);
                form.AddAttribute(102, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(103, "defaultNameOfString", "Fault Codes");
                form.AddAttribute(104, "pageData", PageData);
                form.AddAttribute(105, "SyncValue", selectFCVals);
                form.AddAttribute(106, "SyncValueChanged", EventCallback.Factory.Create<int?[]>(this, value => selectFCVals = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(107);
                AddRenameField(form, "Push to Accounts Package", "ReadyToPost");
                form.CloseRegion();
            }
            form.CloseElement();

            form.OpenElement(108, "div");
            form.AddAttribute(109, "class", "row mt-3");
            if (!_isEditing)
            {
                form.OpenComponent<NumericFieldCurrencyLong>(110);
                form.AddAttribute(111, "entityType", PageData.GetType());
                form.AddAttribute(112, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(113, "regionalVocab", regionalVocab);
                form.AddAttribute(114, "renameFields", renameFields);
                // The fixed price control is given a minimum of 0.
                form.AddAttribute(115, "DDMin", 0L);
                form.AddAttribute(116, "nameOfString", "JobFixedPrice");
                form.AddAttribute(117, "defaultNameOfString", "Fixed Price");
                form.AddAttribute(118, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(119, "CustomNumericValue", PageData.JobFixedPrice);
                form.AddAttribute(120, "CustomNumericValueChanged", EventCallback.Factory.Create<long?>(this, value => PageData.JobFixedPrice = value));
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(121);
                AddRenameField(form, "Price", "JobFixedPrice");
                form.CloseRegion();
            }
            if (!_isEditing)
            {
                form.OpenComponent<DropDownListField<Activities_Items_Status>>(122);
                form.AddAttribute(123, "entityType", PageData.GetType());
                form.AddAttribute(124, "regionalVocab", regionalVocab);
                form.AddAttribute(125, "Disabled", permMethods.Permission.EditJobs);
                form.AddAttribute(126, "renameFields", renameFields);
                form.AddAttribute(127, "editCalled", new Action<string>(editStatus));
                form.AddAttribute(128, "nameOfString", "Status");
                form.AddAttribute(129, "DataSource", _Statuses);
                form.AddAttribute(130, "itemText", "Name");
                form.AddAttribute(131, "itemValue", "ActivityItemStatusID");
                form.AddAttribute(132, "focussedPassMS", new Action<bool>(setFocusedStockType));
                form.AddAttribute(133, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                form.AddAttribute(134, "defaultNameOfString", "Status");
                form.AddAttribute(135, "CustomDropDownValue", PageData.Status);
                form.AddAttribute(136, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.Status = value));
                form.AddComponentReferenceCapture(137, value => assStatusDD = (DropDownListField<Activities_Items_Status>)value);
                form.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                form.OpenRegion(138);
                AddRenameField(form, "Type", "Status");
                form.CloseRegion();
            }
            form.CloseElement();

            form.CloseElement();

            // The Save button submits the EditForm, which validates and then calls
            // HandleValidSubmit or HandleInValidSubmit. It and the summary are left out in edit
            // mode.
            if (!_isEditing)
            {
                form.OpenComponent<ValidationSummary>(139);
                form.CloseComponent();
                form.AddMarkupContent(140, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
            form.CloseElement();
        }

        /// <summary>
        /// Renders one label-rename control in a column. Its change callback is fieldUpdated, which
        /// tells the parent a label changed. It must be called inside OpenRegion, because its
        /// sequence numbers start at 0 on each call.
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
        /// Pairs a hierarchy definition ID with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
    }
}
