/*
 * Edits one user's profile and permission flags, and copies that user's permissions to other
 * users. setDataForPage loads a user by ID: it first reloads the user-type and stage dropdown
 * sources, then replaces PageData with the server's copy, and HandleValidSubmit stamps LastUpdated
 * and PUTs PageData back. Picking a user type overwrites the permissions from a template class
 * through reflection. The multi-select fills _usersList, which startCopy sends after saving the
 * current user. The first render fetches eight module status flags into static fields, builds the
 * action menu and loads the company user list. Every request first awaits httpService.setToken()
 * and builds its own JsonSerializerOptions with reference preservation.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
using mibetix.shared.ModelsEx;
using mibetix.shared.PermissionTemplates;
using Syncfusion.Blazor;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersPermissionsDetailsPage")]
    public partial class UsersPermissionsPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on the first render, after all the status flags have loaded, and released by
        /// DisposeOld.
        /// </summary>
        private DotNetObjectReference<UsersPermissionsPage> ObjectReference;
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Only forces a re-render so markup bound to the changed value updates; the argument
            // is not read.
            StateHasChanged();
        }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        // cascading page items
        SfMultiSelect<int?[], MiniUser> userFilterDD;
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string? layoutID { get; set; }
        /// <summary>
        /// Cascaded under the name "_isEditing", which is not the private _isEditing property
        /// below; OnParametersSetAsync copies this value into that property every time parameters
        /// are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; } = false;
        public SfDropDownList<int?, PermissionsTemplates> UserTypesDD;
        //Spinner
        SfSpinner SpinnerObj;
        //Show Hide Right panel
        [Parameter] public Action<bool, string?>? expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        public int? selectUsertype { get; set; }
        private bool _isEditing { get; set; } = false;
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool> contactCreated { get; set; }
        AlertDialog AlertDialogs;
        SfDialog DialogObj;
        private EditForm mainForm;
        [Inject] public ILocalStorageService localStorage { get; set; }
        SfCheckBox<bool?> expanderCheckbox;
        public ProfileData pageDataEntity;
        public ValidationMessage<ProfileData> valMessage;
        public Boolean firstNameField { get; set; } = false;
        SfToast ToastObj2;
        DropDownListField<contractLength> contractPeriodDD;
        DropDownListField<Stage> StageDD;
        SfToast ToastObjE2;
        SfToast ToastObjE;
        /// <summary>
        /// keypressH sets this to true when Enter is pressed.
        /// </summary>
        private bool avoidSaveOnEnter = false;
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// When the parent passes true, the first render clears it and loads the user given by
        /// selContact.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; } = false;
        [Parameter] public int selContact { get; set; }
        public int?[] userToCopyTo;
        public bool isLookingUp = false;
        public bool isVisEx { get; set; }
        [Parameter] public string? PanelGUID { get; set; }
        /// <summary>
        /// Becomes true on the first render, before any data or status flag has loaded.
        /// </summary>
        public bool CanRenderDetails = false;
        private bool selDD = false;
        /// <summary>
        /// These flags are static, so every instance of this page in the process shares them and
        /// sees the values from the latest first render. The first render assigns the invoicing,
        /// estimates, projects, assets, AI, PS, TS and SO flags.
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
        private static bool contstatus;
        protected override async Task OnInitializedAsync()
        {
        }
        public void Select(SelectingEventArgs args)
        {
            // A tab change started by a swipe is cancelled, so only a direct selection changes the
            // tab.
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
        }
        public void setMessageStore(EditContext args, string fieldN)
        {
            // FieldIdentifier's constructor rejects a null field name, so the null check has to
            // come before it is built.
            if (fieldN != null)
            {
                FieldIdentifier recipeField = new FieldIdentifier(PageData, fieldN);
                if (recipeField.FieldName != null && recipeField.Model != null)
                {
                    // Marks the named PageData property as changed, then raises the
                    // validation-state event so validation messages bound to that field re-render.
                    args.NotifyFieldChanged(recipeField);
                    args.NotifyValidationStateChanged();
                }
            }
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
        /// Replaces _permissionsTemplatesMethods with the list from /GetUserTypes;
        /// setDropdownSources calls this before every user load.
        /// </summary>
        public async Task setUserTypesMethods()
        {
            await httpService.setToken();
            // A default token can never be cancelled, so the request runs until the server or
            // HttpClient ends it.
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions localJsonSerializerOptions = new JsonSerializerOptions();
            // Case-sensitive matching with no naming policy means JSON property names must match
            // the C# names exactly. Preserve reads and writes $id/$ref metadata, so shared or
            // circular references survive the round trip. Every request in this class repeats
            // these settings.
            localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
            localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
            // GetFromJsonAsync throws on a non-success status, so a failed load leaves the
            // previous collection in place.
            var puCache = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes.PermissionsTemplates>>("/GetUserTypes", localJsonSerializerOptions, cancellationToken);
            _permissionsTemplatesMethods = new ObservableCollection<mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes.PermissionsTemplates>(puCache);
        }

        public async void setFocusedStage(bool args)
        {
        }

        //Submit
        private async void HandleValidSubmit()
        {
            // The spinner reference may not be set yet, so it is shown and hidden only when
            // present.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            // Stamped in UTC before the PUT, so the server receives the new time together with the
            // rest of PageData.
            PageData.Permissions.LastUpdated = DateTime.UtcNow;
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions localJsonSerializerOptions = new JsonSerializerOptions();
            localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
            localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
            var response = await _httpClient.PutAsJsonAsync("/UpdateUserAndPerms", PageData, localJsonSerializerOptions, cancellationToken);
            // The server answers with a bool. Only an error status or a false answer shows the
            // error toast; a true answer shows nothing here.
            if (!response.IsSuccessStatusCode || !await response.Content.ReadFromJsonAsync<bool>(localJsonSerializerOptions))
            {
                await ToastObjE.ShowAsync();
            }
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        public async void diagClosedAlert(bool args)
        {
            // Only re-renders; the argument is not read.
            StateHasChanged();
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        public async void keypressH(KeyboardEventArgs args)
        {
            // Only Enter sets the flag; other keys leave it as it is.
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }



        }

        /// <summary>
        /// Shallow reflection copy. For each public property of the target, the source property
        /// with the same case-sensitive name is looked up, and when it exists and has a setter, its
        /// value is written to the target. Target properties without a match keep their values, and
        /// reference-typed values are shared rather than cloned. For example, a template whose
        /// property A returns true sets Permissions.A to true.
        /// </summary>
        public void CopyPropertiesTo(object fromObject, object toObject)
        {
            PropertyInfo[] toObjectProperties = toObject.GetType().GetProperties();
            foreach (PropertyInfo propTo in toObjectProperties)
            {
                PropertyInfo propFrom = fromObject.GetType().GetProperty(propTo.Name);
                if (propFrom != null && propFrom.CanWrite)
                {
                    propTo.SetValue(toObject, propFrom.GetValue(fromObject, null), null);
                }
            }
        }

        /// <summary>
        /// Applies a preset to the loaded user. A value of 0 uses the office template, 1 the field
        /// template and 2 the planner template. Each preset also turns reminders on, and marks the
        /// user as an engineer only for the field template (the users list reads its type from
        /// IsEngineer). A null value or any other number leaves the permissions unchanged.
        /// </summary>
        public async void usertypechange(ChangeEventArgs<int?, PermissionsTemplates> args)
        {
            if (args.Value != null)
            {
                // Runs for every non-null value, so a value such as 3 leaves the permissions alone
                // but still sets IsEngineer to false; only 1 sets it to true.
                PageData.IsEngineer = args.Value == 1;
                if (args.Value == 0)
                {
                    // A fresh template instance supplies its default property values, and those
                    // overwrite every matching permission property.
                    OfficeTemplate officeTemplate = new OfficeTemplate();
                    CopyPropertiesTo(officeTemplate, PageData.Permissions);
                    PageData.IsReminderEnabled = true;

                }
                if (args.Value == 1)
                {
                    FieldTemplate officeTemplate = new FieldTemplate();
                    CopyPropertiesTo(officeTemplate, PageData.Permissions);
                    PageData.IsReminderEnabled = true;
                }
                if (args.Value == 2)
                {
                    PlannerTemplate officeTemplate = new PlannerTemplate();
                    CopyPropertiesTo(officeTemplate, PageData.Permissions);
                    PageData.IsReminderEnabled = true;
                }
            }


        }

        private async Task<bool> copyJobPermissionsClosed(List<MiniUser> l)
        {
            // A null list returns false before any request is sent. An empty list still saves the
            // user and posts an empty ID list.
            if (l != null)
            {
                // The user is saved with a fresh LastUpdated stamp before the copy request is
                // posted.
                PageData.Permissions.LastUpdated = DateTime.UtcNow;
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                var response = await _httpClient.PutAsJsonAsync("/UpdateUserAndPerms", PageData, localJsonSerializerOptions, cancellationToken);
                // Only the body is read here, not the status code. True shows the success toast
                // and false shows the error toast, and the copy request is sent either way.
                if (!await response.Content.ReadFromJsonAsync<bool>(localJsonSerializerOptions))
                {
                    await ToastObjE2.ShowAsync();
                }
                else
                {
                    await ToastObj2.ShowAsync();
                }
                // Builds a comma-separated ID list: users 4 and 9 give "4,9," and the trailing
                // comma is then cut to leave "4,9". With no users the length is zero and the
                // Remove is skipped.
                string usersIdsList = "";
                foreach (var el in l)
                {
                    usersIdsList = usersIdsList + el.ProfileDataID.ToString() + ",";
                }
                if (usersIdsList.Length > 0)
                    usersIdsList = usersIdsList.Remove(usersIdsList.Length - 1);

                await httpService.setToken();
                CancellationToken cancellationToken2 = new CancellationToken();
                // Names the loaded user as the source and the joined IDs as the targets.
                mobileinterfacePermsData m = new mobileinterfacePermsData
                {
                    profileDataIdFrom = PageData.ProfileDataID,
                    profileDataIdsToList = usersIdsList,
                    editType = 2
                };

                JsonSerializerOptions localJsonSerializerOptions2 = new JsonSerializerOptions();
                localJsonSerializerOptions2.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions2.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions2.MaxDepth = 128;

                var response2 = await _httpClient.PostAsJsonAsync("/CopyMobileInterfacePermissions", m, localJsonSerializerOptions2, cancellationToken2);
                // The answer is read but not used; the method returns true once both requests
                // complete.
                await response2.Content.ReadFromJsonAsync<bool>(localJsonSerializerOptions2);
                return true;
            }
            else return false;
        }



        private async void startCopy(MouseEventArgs args)
        {
            // Sends whatever _usersList holds at the moment of the click; onRowUsersChange keeps
            // it in step with the multi-select.
            await SpinnerObj.ShowAsync();
            await copyJobPermissionsClosed(_usersList);
            await SpinnerObj.HideAsync();
        }


        private async void rowsSelectT(SelectEventArgs<MiniUser> args)
        {
        }


        public async void tabSelected()
        {

        }


        /// <summary>
        /// Replaces _stages with the list from /GetStages, which setDropdownSources loads right
        /// after the user types.
        /// </summary>
        public async Task setStage()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions localJsonSerializerOptions = new JsonSerializerOptions();
            localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
            localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
            var puCache = await _httpClient.GetFromJsonAsync<List<Stage>>("/GetStages", localJsonSerializerOptions, cancellationToken);
            _stages = new ObservableCollection<Stage>(puCache);
        }

        public async void tabSelectedReload()
        {
        }

        public async Task<bool> setDataForPage(int selectedContacts)
        {
            // Reloads only when the requested ID differs from the loaded user. With user 12
            // loaded, a request for 12 does nothing, while one for 15 reloads the dropdown sources
            // and the user. PageData must not be null here, and the result is always true.
            if (PageData.ProfileDataID != selectedContacts)
            {
                await setDataSources(selectedContacts);

            }
            return true;
        }

        public async Task setUsers()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            // Posts an empty search text with null hierarchy and team values. The returned list
            // replaces UsersL, which onRowUsersChange resolves selected IDs against.
            getProfileDataSimpleData g1 = new getProfileDataSimpleData
            {
                searcharg = "",
                HierarchyVal = null,
                teamID = null
            };
            JsonSerializerOptions localJsonSerializerOptions7 = new JsonSerializerOptions();
            localJsonSerializerOptions7.PropertyNameCaseInsensitive = false;
            localJsonSerializerOptions7.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions7.MaxDepth = 128;
            var response = await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", g1, localJsonSerializerOptions7, cancellationToken);
            var cvm = await response.Content.ReadFromJsonAsync<List<MiniUser>>(localJsonSerializerOptions7);
            UsersL = new ObservableCollection<MiniUser>(cvm);

        }

        public async void MoreClick(MenuEventArgs args)
        {
            // Items are matched by their text, so this must equal the text loadActionList adds.
            if (args.Item.Text == "Copy to other user")
            {

            }
        }
        //check nulls in dropdowns
        private async void onRowUsersChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            // The list is rebuilt on every change, so it mirrors the current selection; a null or
            // empty selection leaves it empty.
            _usersList.Clear();
            if (args != null && args.Value != null && args.Value.Count() > 0)
            {
                foreach (var reg in args.Value)
                {
                    // Each ID is looked up in UsersL. A null ID converts to 0, and an ID that
                    // isn't found adds a null entry.
                    _usersList.Add(UsersL.FirstOrDefault(x => x.ProfileDataID == Convert.ToInt32(reg)));
                }
            }

        }

        private async Task loadActionList()
        {
            // Adds one entry on each call; the first render calls it once.
            ActionItems.Add(new DropDownMenuItem() { Text = "Copy to other user" });
        }

        public async Task<bool> setDataSources(int selectedContactsid)
        {
            //setting dropdownsources
            await setDropdownSources();
            // The dropdown sources are reloaded on every user load, before the user is fetched.
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions localJsonSerializerOptions7 = new JsonSerializerOptions();
            localJsonSerializerOptions7.PropertyNameCaseInsensitive = false;
            localJsonSerializerOptions7.ReferenceHandler = ReferenceHandler.Preserve;
            localJsonSerializerOptions7.MaxDepth = 128;
            var personalprofiledataCache = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + selectedContactsid, localJsonSerializerOptions7, cancellationToken);
            // The fetched user replaces PageData whole, so unsaved edits to the previous user are
            // dropped, and StateHasChanged re-renders the form with the new model.
            PageData = personalprofiledataCache;

            StateHasChanged();
            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            // The two loads run one after the other: user types first, then stages.
            await setUserTypesMethods();
            await setStage();
            return true;
        }

        public void clearDataSource()
        {
            // A blank ProfileData replaces the loaded user, so the next setDataForPage call
            // compares against the blank object's ID.
            ProfileData pd = new ProfileData();
            PageData = pd;
        }

        /**
         * IDisposables
         */

        /**
       * This generally, will remove the reference to the dotnetobject and let the garbage collector destroy it.
       */
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                // Releases the interop reference created on the first render.
                ObjectReference?.Dispose();
            }

        }
        //Record changes
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        public void fieldUpdated(bool arg)
        {
            // The argument is ignored and true is always forwarded; the parent must supply
            // fieldUpdatedCasc, or invoking a null delegate throws.
            fieldUpdatedCasc.Invoke(true);
        }
        //Expander toggle
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            // isVisEx flips whatever the checkbox reports. expanderChanged receives the checkbox's
            // own value with PanelGUID, and only when that value is not null. The parent must
            // supply both expanderChanged and fieldUpdatedCasc.
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
                expanderChanged(args.Checked.Value, PanelGUID);
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Everything below runs once per component instance.
            if (firstRender)
            {
                // The parameter seeds the local visibility flag, which exvisCheckChanged toggles
                // afterwards.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    // The flag is cleared, then the user given by selContact is loaded, before any
                    // status flag is fetched.
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                //loading invoicing
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                // The eight status flags are fetched one after another, each with fresh options
                // and its own setToken call. A failing request throws and stops the rest of this
                // method, including the interop reference, the action list and the user list.
                invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", localJsonSerializerOptions, cancellationToken);
                //loading estimates
                await httpService.setToken();
                CancellationToken cancellationToken2 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", localJsonSerializerOptions, cancellationToken2);

                //loading projects
                await httpService.setToken();
                CancellationToken cancellationToken3 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", localJsonSerializerOptions, cancellationToken3);
                //loading assets
                await httpService.setToken();
                CancellationToken cancellationToken4 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", localJsonSerializerOptions, cancellationToken4);
                //loading ai
                await httpService.setToken();
                CancellationToken cancellationToken5 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", localJsonSerializerOptions, cancellationToken5);
                //loading installs
                await httpService.setToken();
                CancellationToken cancellationToken6 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                psstatus = await _httpClient.GetFromJsonAsync<bool>("/GetPSStatus", localJsonSerializerOptions, cancellationToken6);
                //loading timesheet
                await httpService.setToken();
                CancellationToken cancellationToken7 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", localJsonSerializerOptions, cancellationToken7);
                //loading salesorders
                await httpService.setToken();
                CancellationToken cancellationToken8 = new CancellationToken();
                localJsonSerializerOptions = new JsonSerializerOptions();
                localJsonSerializerOptions.PropertyNameCaseInsensitive = false;
                localJsonSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve; localJsonSerializerOptions.MaxDepth = 128;
                sostatus = await _httpClient.GetFromJsonAsync<bool>("/GetSOStatus", localJsonSerializerOptions, cancellationToken8);
                // Created only after all eight status loads finish, so it stays null until then.
                ObjectReference = DotNetObjectReference.Create(this);

                await loadActionList();
                // Loads UsersL, the list that the copy multi-select resolves its selected IDs
                // against.
                await setUsers();




                // Changes made after the first render do not show until StateHasChanged queues
                // another render.
                StateHasChanged();

            }

        }
    }

}
