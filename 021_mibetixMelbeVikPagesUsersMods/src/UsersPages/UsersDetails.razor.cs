/*
 * A routable Blazor component that shows one user's record in a Syncfusion dialog split into tabs,
 * each hosting a child page. A parent calls openDialog with an ID and name; the method stores
 * them, builds the GenericPass handed to the generic pages, reads the "isConfig" flag from local
 * storage and shows the dialog. On first render it fetches two server flags into static fields and
 * creates a .NET object reference for JS interop. The closing paths report pageDataEntity back
 * through dialogClosed, and disposal releases the object reference and signals dialogDisposed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages;
#nullable enable

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    [Route("/Work/UsersPages/UsersDetails")]
    public partial class UsersDetails : Microsoft.AspNetCore.Components.ComponentBase , IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Stays null until the first render creates it in OnAfterRenderAsync, so each dispose
        /// method checks for null before releasing it.
        /// </summary>
        private DotNetObjectReference<UsersDetails> ObjectReference = null!;

        private EditForm mainForm = null!;
        private SfDialog DialogObj = null!;
        SfSwitch<bool> isEditingSw;
        /// <summary>
        /// usersDetailsPage is the only child page this class calls into: it is reloaded on tab
        /// events and cleared when the dialog closes.
        /// </summary>
        UsersDetailsPage? usersDetailsPage;
        UsersAddressPage? usersAddressPage;
        UsersSkillsPage? usersSkillsPage;
        UsersJobTypesPage? usersJobTypesPage;
        UsersFormsPage? usersFormsPage;
        UsersCompletedFormsPage? usersCompletedFormsPage;
        UsersWHPage? usersWHPage;
        UsersPermissionsPage? usersPermissionsPage;
        UsersChargeRatesDetailsPage? usersChargeRatesDetailsPage;

        /// <summary>
        /// Generic tab pages, typed with GenericPass so they receive the ID and entity type built
        /// in openDialog.
        /// </summary>
        GenericDocumentsPage<GenericPass> usersDocumentsPage;
        GenericRemindersPage<GenericPass> usersRemindersPage;
        GenericNotesPage<GenericPass> usersNotesPage;
        GenericHistoryPage<GenericPass> usersHistoryPage;
        /// <summary>
        /// ID given to openDialog; every dialogClosed call passes it back so the parent knows which
        /// record closed.
        /// </summary>
        public int pageDataEntity;
        /// <summary>
        /// Rebuilt on each openDialog call with ID set to the record and Type set to ProfileData.
        /// </summary>
        public GenericPass genericPageData = null!;
        public string pageDataName = null!;
        SfTab mainTab = null!;
        private TabItem DetailsTabRef = null!;
        private TabItem HierarchyTabRef = null!;
        private TabItem AddressTabRef = null!;
        private TabItem SkillsetsTabRef = null!;
        private TabItem TypesTabRef = null!;
        private TabItem usersFormsRef = null!;
        private TabItem userscompletedFormsRef = null!;
        private TabItem ChargingTabRef = null!;

        private TabItem WarehousesTabRef = null!;
        private TabItem SpareFieldsTabRef = null!;
        private TabItem DocumentsTabRef = null!;

        private TabItem PermissionsTabRef = null!;

        private TabItem RemidersTabRef = null!;

        private TabItem NotesTabRef = null!;
        private TabItem HistoryTabRef = null!;

        public SfTab ConactsTab = null!;

        private SfSpinner SpinnerObj = null!;
        private InputText inputTextForFocus = null!;

        [Parameter]
        public string margin { get; set; } = "DDialogClassUser";
        [Parameter]
        public bool issub { get; set; }
        private DialogEffect animationEffect = DialogEffect.Zoom;
        [Parameter]
        public double zindex { get; set; } = 998;
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };
        /// <summary>
        /// These flags are static, so their values are shared by every instance of this component
        /// in the process; aistatus and formsstatus are written on first render.
        /// </summary>
        static Boolean invstatus = false;
        static Boolean eststatus = false;
        static Boolean projstatus = false;
        static Boolean assstatus = false;
        static Boolean aistatus = false;
        static Boolean formsstatus = false;
        static Boolean psstatus = false;
        static Boolean tsstatus = false;
        static Boolean repstatus = false;
        static Boolean cpstatus = false;
        static Boolean omstatus = false;
        static Boolean sostatus = false;
        static Boolean contstatus = false;

        /// <summary>
        /// setToken is awaited before each request made through _httpClient.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [CascadingParameter(Name = "currentCompanyLayoutInfo")]
        private List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>? currentCompanyLayoutInfo { get; set; }


        /// <summary>
        /// Receives pageDataEntity. diaClosed and OnOKClick call it with the null-forgiving
        /// operator, so a parent using those paths must supply it.
        /// </summary>
        [Parameter]
        public Action<int>? dialogClosed { get; set; }

        [Parameter]
        public Action<bool, int?>? callClones { get; set; }

        [Parameter]
        public Action<bool, int?>? callDeletes { get; set; }

        /// <summary>
        /// Called with true from both Dispose and DisposeAsync.
        /// </summary>
        [Parameter]
        public Action<bool>? dialogDisposed { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
        }

        public bool isLoaded { get; set; }
        public ProfileData PageData { get; set; } = null!;

        protected override bool ShouldRender()
        {
            return true;
        }

        [Inject] public ILocalStorageService localStorage { get; set; } = null!;

        public bool isConfig { get; set; }

        public controlsConfigTemp ccT { get; set; } = null!;


        /// <summary>
        /// Runs its work only on the first render. The token is set again before each of the two
        /// flag requests. The JSON options are case-sensitive, use preserved references and allow a
        /// depth of 128.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                formsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetFormsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                ObjectReference = DotNetObjectReference.Create(this);
            }

        }

        public List<SpareDropdownValues>? SpareDropdownListItems1 { get; set; }
        public List<SpareDropdownValues>? SpareDropdownListItems2 { get; set; }
        public List<SpareDropdownValues>? SpareDropdownListItems3 { get; set; }
        public List<SpareDropdownValues>? SpareDropdownListItems4 { get; set; }
        /// <summary>
        /// Loads every spare dropdown item in one request, then splits it by ParentID into four
        /// lists, e.g. an item with ParentID 58 lands only in SpareDropdownListItems2. If the
        /// response is null, the four lists keep their earlier values, which start as null.
        /// </summary>
        public async Task setDropDowns(ProfileData d)
        {
            await httpService.setToken();
            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            if (_spareDropDownValues != null)
            {
                SpareDropdownListItems1 = _spareDropDownValues.Where(x => x.ParentID == 57).ToList();
                SpareDropdownListItems2 = _spareDropDownValues.Where(x => x.ParentID == 58).ToList();
                SpareDropdownListItems3 = _spareDropDownValues.Where(x => x.ParentID == 59).ToList();
                SpareDropdownListItems4 = _spareDropDownValues.Where(x => x.ParentID == 60).ToList();

            }
        }

        private bool _isEditing { get; set; }


        [Parameter]
        public Action<bool>? fieldUpdatedCascToList { get; set; }

        /// <summary>
        /// Always forwards true, whatever arg is, and needs fieldUpdatedCascToList to be set.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList!(true);

        }

        public void triggerSpinner(bool arg)
        {

        }

        [Inject] private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }

        /// <summary>
        /// Stores the record identity and page data before anything awaits. An exception at any
        /// step is caught, and the dialog is then not shown.
        /// </summary>
        public async Task openDialog(int cc, string nameC)
        {

            try
            {

                CanRenderDetails = true;
                pageDataEntity = cc;
                pageDataName = nameC;
                genericPageData = new GenericPass()
                {
                    ID = cc,
                    Type = typeof(ProfileData)

                };
                IsExpander = true;

                // The key check comes first so that a missing key leaves isConfig at its previous
                // value. StateHasChanged runs before ShowAsync so the dialog renders with the
                // loaded setting.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    bool x = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = x;
                    StateHasChanged();
                }


              await DialogObj.ShowAsync();
            }
            catch (Exception e)
            {
            }

        }
        public bool IsExpander { get; set; }
        public bool IsChecked { get; set; }

        public bool Checked { get; set; } = true;

        public string hidval { get; set; } = "";

        public async void refreshTab(bool args)
        {

        }


        public async void expanderCh(bool isVisible, string LayoutID)
        {

        }



        /// <summary>
        /// The parent is notified before the dialog is hidden. Both steps are skipped when their
        /// target is null.
        /// </summary>
        public async void closedD(bool args)
        {
            try
            {

                if (dialogClosed != null)
                {
                    dialogClosed(pageDataEntity);
                }

                if (DialogObj != null)
                {
                    await DialogObj.HideAsync();
                }
            }
            catch (Exception e)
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
        /// A swipe-triggered tab change is cancelled, so only direct selection switches tabs.
        /// IsExpander is set to true either way.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            IsExpander = true;
        }

        /// <summary>
        /// Reloads the details page after each selection, so usersDetailsPage must already be
        /// assigned.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }

            usersDetailsPage!.tabSelectedReload();

        }


        /// <summary>
        /// Reloads the details page, then waits one second before moving focus to the input and
        /// hiding the spinner. The focus step runs only once the input has a rendered element.
        /// </summary>
        public async Task Created(object args)
        {

            if (usersDetailsPage != null)
            {
                usersDetailsPage.tabSelectedReload();
            }
            await Task.Delay(1000);

            if (inputTextForFocus?.Element.HasValue ?? false)
            {
                await inputTextForFocus.Element.Value.FocusAsync();
            }

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        public void Added(AddEventArgs args)
        {


        }
        public void Adding(AddEventArgs args)
        {

        }

        /// <summary>
        /// Except on iOS and Android, blocks navigation unless the target contains "estimateslist",
        /// "invoiceslist" or "blob.core.windows.net", or equals the base URI. For example, a
        /// browser move to ".../Work/Other" is prevented, while one to the base URI proceeds.
        /// </summary>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            if (!OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid() && !context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.BaseUri) && !context.TargetLocation.Contains("blob.core.windows.net"))

                context.PreventNavigation();
        }

        /// <summary>
        /// Passes true and the given orderID to callClones, ignoring args. callClones must be set.
        /// </summary>
        public async void callClone(bool args, int? orderID)
        {
            callClones!(true, orderID);
        }
        /// <summary>
        /// Passes true and the given orderID to callDeletes, ignoring args. callDeletes must be
        /// set.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {
            callDeletes!(true, orderID);
        }

        /// <summary>
        /// Handles the dialog's close event: it notifies the parent, then clears the details page's
        /// data so the next open does not show the previous record.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {

            dialogClosed!(pageDataEntity);
            if (usersDetailsPage != null)
            {
                usersDetailsPage.clearDataSource();
            }
        }

        /// <summary>
        /// Hides the dialog first, then reports pageDataEntity, the reverse of the order in
        /// closedD.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            dialogClosed!(pageDataEntity);

        }

        /// <summary>
        /// Hides the dialog without calling dialogClosed, so the parent is not notified on this
        /// path.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();

        }



        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }

        /// <summary>
        /// Set to true again on every openDialog call.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;

        /// <summary>
        /// Releases only the object reference and does not raise dialogDisposed.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the JS interop reference, then tells the parent through dialogDisposed that
        /// this dialog is gone.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }



        }

        /// <summary>
        /// Does the same as DisposeAsync, synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }




        }
    }
}
