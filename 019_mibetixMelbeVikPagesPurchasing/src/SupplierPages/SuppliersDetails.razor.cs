/*
 * Shows a supplier details dialog whose tab strip hides or shows each tab based on per-company
 * layout records, user permissions and subscription values held in app or session context.
 * openDialog stores the entity id and name, builds a GenericPass typed as Customers, reads the
 * isConfig flag from local storage and shows the dialog. The tab control's Created handler then
 * selects the first tab, runs runCheckVisOnAll, reloads the details child page and focuses an
 * input. runCheckVisOnAll passes each tab's layout ID through checkVisiblity or checkVisiblityO,
 * then SetExpanderVisibility, into UpdateExpanderVisibilityNew, which merges stored visibility and
 * permission in UnionVisibilityRules. The close handlers report pageDataEntity back through
 * dialogClosed, and disposal releases the JS object reference and raises dialogDisposed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    [Route("/Purchasing/SupplierPages/SuppliersDetails")]
    public partial class SuppliersDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once on first render so JavaScript interop can call back into this instance;
        /// DisposeOld, Dispose and DisposeAsync each release it if it was created.
        /// </summary>
        DotNetObjectReference<SuppliersDetails> ObjectReference;
        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Set back to true every time openDialog runs.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;
        private EditForm mainForm;
        private SfDialog DialogObj;

        private Syncfusion.Blazor.Buttons.SfSwitch<bool> isEditingSw;
        /// <summary>
        /// Child details page, typed as the CRM customers details page. Select and Selected call
        /// into it without a null check, so they rely on the reference already being bound by a
        /// render; Created and diaClosed check for null first.
        /// </summary>
        private mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages.CustomersDetailsPage suppliersDetailsPage;
        private UIComponents.Components.GenericControls.Screens.GenericHierarchyPage<mibetix.shared.ModelsCore.GenericPass> hierarchyDetailsPage;

        private mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages.CustomersAddressPage suppliersAddressPage;
        private mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages.SuppliersPropertiesDetailsPage suppliersPropertiesDetailsPage;
        private mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages.SuppliersLinkedItemsPage suppliersLinkedItemsPage;
        private mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages.SuppliersSpareFieldsPage suppliersSpareFieldsPage;
        private UIComponents.Components.GenericControls.Screens.GenericDocumentsPage<mibetix.shared.ModelsCore.GenericPass> contactsDocumentsPage;
        private UIComponents.Components.GenericControls.Screens.GenericRemindersPage<mibetix.shared.ModelsCore.GenericPass> contactsRemindersPage;
        private UIComponents.Components.GenericControls.Screens.GenericNotesPage<mibetix.shared.ModelsCore.GenericPass> contactsNotesPage;
        private UIComponents.Components.GenericControls.Screens.GenericCallsPage<mibetix.shared.ModelsCore.GenericPass> contactsCallsPage;
        private UIComponents.Components.GenericControls.Screens.GenericHistoryPage<mibetix.shared.ModelsCore.GenericPass> contactsHistoryPage;


        private UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniTaxCodes> TaxCodeDD;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Entity id set by openDialog; every close path (closedD, diaClosed, OnOKClick) passes it
        /// to dialogClosed.
        /// </summary>
        public int pageDataEntity;
        /// <summary>
        /// Rebuilt on each openDialog call with the opened ID and the Customers type.
        /// </summary>
        public mibetix.shared.ModelsCore.GenericPass genericPageData;
        private SfTab mainTab { get; set; }
        private TabItem DetailsTabRef { get; set; }
        private TabItem HierarchyTabRef { get; set; }
        private TabItem AddressTabRef { get; set; }
        private TabItem PropertiesTabRef { get; set; }
        private TabItem SalesTabRef { get; set; }
        private TabItem SpareFieldsTabRef { get; set; }
        private TabItem LinkedTabRef { get; set; }
        private TabItem DocumentsTabRef { get; set; }
        private TabItem RemidersTabRef { get; set; }
        private TabItem NotesTabRef { get; set; }
        private TabItem CallsTabRef { get; set; }
        private TabItem HistoryTabRef { get; set; }
        private SfSpinner SpinnerObj { get; set; }

        public SfTab CustomersTab;

        /// <summary>
        /// Cascaded from the layout, but checkChanged overwrites it with a fresh server fetch.
        /// expanderCh and the visibility pass search it by LayoutID, so a null list makes
        /// FirstOrDefault throw ArgumentNullException.
        /// </summary>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")] private List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        public string pageDataName;

        public bool IsExpander { get; set; }
        /// <summary>
        /// Cancels selection when it comes from a swipe. The method does not return after
        /// cancelling, so IsExpander is still set and tabChange still runs on the details page.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            IsExpander = true;
            suppliersDetailsPage.tabChange();
        }
        [Parameter]
        public Action<int> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> dialogDisposed { get; set; }
        /// <summary>
        /// Notifies the parent before awaiting HideAsync. dialogClosed must be supplied, or Invoke
        /// throws NullReferenceException.
        /// </summary>
        public async void closedD(bool args)
        {
            dialogClosed.Invoke(pageDataEntity);

            await DialogObj.HideAsync();
        }
        [Parameter]
        public bool issub { get; set; } = false;
        InputText inputTextForFocus;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Parameter]
        public Action<bool, int?> callClones { get; set; }
        [Parameter]
        public Action<bool, int?> callDeletes { get; set; }
        /// <summary>
        /// Passes true to callClones no matter what args holds, and forwards orderID unchanged.
        /// </summary>
        public async void callClone(bool args, int? orderID)
        {
            callClones.Invoke(true, orderID);
        }
        /// <summary>
        /// Same forwarding pattern as callClone, sent to callDeletes.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {
            callDeletes.Invoke(true, orderID);
        }
        [Parameter]
        public string margin { get; set; } = "SupDDialogClass";
        /// <summary>
        /// Swipe selections are cancelled here as well, but tabSelectedReload still runs on the
        /// details page afterwards.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            suppliersDetailsPage.tabSelectedReload();

        }
        public void Added(AddEventArgs args)
        {

        }
        public void Adding(AddEventArgs args)
        {


        }

        public bool IsChecked { get; set; }
        /// <summary>
        /// Runs in a fixed order: select the first tab, compute all tab visibilities, reload the
        /// details page, wait, focus, then hide the spinner.
        /// </summary>
        public async Task Created(object args)
        {
            await CustomersTab.SelectAsync(0);
            await runCheckVisOnAll();
            if (suppliersDetailsPage != null)
            {
                suppliersDetailsPage.tabSelectedReload();
            }

            // The 600 ms wait comes before both the focus attempt and HideAsync on the spinner, so
            // the spinner stays visible for at least that long after visibility is computed.
            await Task.Delay(600);
            // Element is an ElementReference?; the focus runs only when the input has rendered and
            // exposes one.
            if (inputTextForFocus?.Element != null)
            {
                await inputTextForFocus.Element.Value.FocusAsync();
            }
            if (SpinnerObj is not null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        [Parameter]
        public double zindex { get; set; } = 998;
        /// <summary>
        /// Handles the dialog's close event. It tells the parent which entity was open, then clears
        /// the details page data source so stale rows are not left for the next open.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            dialogClosed.Invoke(pageDataEntity);
            if (suppliersDetailsPage != null)
            {
                suppliersDetailsPage.clearDataSource();
            }
        }

        public bool isLoaded { get; set; }
        public mibetix.shared.ModelsCore.Customers PageData { get; set; }

        /// <summary>
        /// Hides first and notifies afterwards, the reverse of closedD.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            dialogClosed.Invoke(pageDataEntity);
        }

        /// <summary>
        /// HideAsync is not awaited, and dialogClosed is not invoked directly here.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {
        }
        

        public bool isConfig { get; set; }
        protected override bool ShouldRender()
        {
            return true;
        }
        /// <summary>
        /// Guarded by firstRender so the object reference is created only once per component
        /// instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        public mibetix.shared.ModelsEx.controlsConfigTemp ccT { get; set; }
        public List<mibetix.shared.ModelsCore.SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public List<mibetix.shared.ModelsCore.SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public List<mibetix.shared.ModelsCore.SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public List<mibetix.shared.ModelsCore.SpareDropdownValues> SpareDropdownListItems4 { get; set; }
        private bool _isEditing { get; set; } = false;


        [Inject] public ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> fieldUpdatedCascToList { get; set; }
        /// <summary>
        /// Forwards true to the list callback and ignores arg; fieldUpdatedCascToList must be set
        /// or this throws.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList.Invoke(true);
        }
        /// <summary>
        /// Checks the changed.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            // Stores the switch state before the layouts are reloaded. SetExpanderVisibility reads
            // this field when it picks its branch.
            _isEditing = args.Checked;
            // Sets the token on the HTTP service before the layout request goes out.
            await httpService.setToken();
            // ReferenceHandler.Preserve lets the deserializer resolve $id/$ref metadata in the
            // payload. Property names must match case exactly, and object nesting may go up to 128
            // levels.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

            // Replaces the cascaded layout list for this component with the server's current
            // records for panelID 4.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=4", options);
            // Recomputes every tab's visibility from the new list; StateHasChanged then re-renders
            // with the results.
            await runCheckVisOnAll();

            StateHasChanged();
        }

        /// <summary>
        /// On platforms other than Android and iOS, blocks an internal navigation unless the target
        /// contains estimateslist or invoiceslist, contains blob.core.windows.net, or is exactly
        /// the base URI. For example, BaseUri + "Purchasing/Other" is prevented. On Android and iOS
        /// nothing is blocked.
        /// </summary>
        async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            // prevent the internal navigation
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                if (!context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.BaseUri) && !context.TargetLocation.Contains("blob.core.windows.net"))
                {
                    context.PreventNavigation();
                }
            }

        }


        public async Task setPageData()
        {
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        public void triggerSpinner(bool arg)
        {
        }

        /// <summary>
        /// Loads the dialog state before showing it, so child pages see the new ID and name when
        /// the dialog opens.
        /// </summary>
        public async Task openDialog(int cc, string nameC)
        {
            CanRenderDetails = true;
            pageDataName = nameC;
            pageDataEntity = cc;
            genericPageData = new mibetix.shared.ModelsCore.GenericPass { ID = cc, Type = typeof(mibetix.shared.ModelsCore.Customers) };
            IsExpander = true;
            // isConfig changes only when the key exists; otherwise it keeps its previous value,
            // false on a fresh instance.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                // Re-renders straight away so the config state is applied before ShowAsync.
                bool s = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = s;
                StateHasChanged();
            }
            await DialogObj.ShowAsync();
        }

        public bool DetailsTabRefVis { get; set; } = true;
        public bool HierarchyTabRefVis { get; set; } = true;

        public bool AddressTabRefVis { get; set; } = true;
        public bool PropertiesTabRefVis { get; set; } = true;
        public bool SalesTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool LinkedTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool CallsTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;


        public bool DetailsTabRefVisO { get; set; } = true;
        public bool HierarchyTabRefVisO { get; set; } = true;

        public bool AddressTabRefVisO { get; set; } = true;
        public bool PropertiesTabRefVisO { get; set; } = true;
        public bool SalesTabRefVisO { get; set; } = true;

        public bool SpareFieldsTabRefVisO { get; set; } = true;
        public bool LinkedTabRefVisO { get; set; } = true;
        public bool DocumentsTabRefVisO { get; set; } = true;
        public bool RemidersTabRefVisO { get; set; } = true;
        public bool NotesTabRefVisO { get; set; } = true;
        public bool CallsTabRefVisO { get; set; } = true;
        public bool HistoryTabRefVisO { get; set; } = true;

        public string hidval { get; set; } = "";

        /// <summary>
        /// Built in code with Yes and No labels.
        /// </summary>
        public SfButton OkBtn = new SfButton { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "No" };

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Besides releasing the object reference, signals dialogDisposed when a parent has
        /// supplied one.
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
        /// <summary>
        /// Performs the same two steps as Dispose.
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


        private DialogEffect animationEffect = DialogEffect.Zoom;


        public async void refreshTab(bool args)
        {
        }

        /// <summary>
        /// Saves one layout's visibility by sending a PUT to /SetLayout. It pairs the layout ID and
        /// flag with the matching record from currentCompanyLayoutInfo, which is null when no
        /// record matches. The response body is read as a boolean.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {
            var CLI = currentCompanyLayoutInfo.FirstOrDefault(x => x.LayoutID == LayoutID);
            var ld = new mibetix.shared.ModelsEx.setLayoutData { layoutID = LayoutID, isVisible = isVisible, CLI = CLI };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.PutAsJsonAsync("/SetLayout", ld, options);
            bool g = await result.Content.ReadFromJsonAsync<bool>(options);
        }

        /// <summary>
        /// Merges permission and stored visibility, treating null as visible. Outside edit mode,
        /// either value being false hides the item: (true, false) gives false and (null, null)
        /// gives true. With isEditing true, only viewPermission counts: (true, false, true) gives
        /// true.
        /// </summary>
        public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            if (isEditing != true)
            {
                if (viewPermission == false)
                {
                    return false;
                }
                else if (layoutInfoVisibility == false)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (viewPermission == false)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }

        }

        /// <summary>
        /// Reads three values as UTF-8 byte arrays: from AppContext3 when running under Blazor,
        /// otherwise from the AppContext2 session. It then parses them and works out the visible
        /// and enabled state for one expander.
        /// </summary>
        public async Task<controlsConfigTemp> UpdateExpanderVisibilityNew(mibetix.shared.ModelsEx.updateExpVisNew lds)
        {
            byte[] r1 = new byte[500];
            byte[] r2 = new byte[500];
            byte[] r3 = new byte[500];
            if (mibetix.shared.Helpers.AppContext3.isBlazor)
            {
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out r1);
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue("IsFreemium", out r2);
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue("TypeOfRates", out r3);
            }
            else
            {
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out  r1);
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("IsFreemium", out  r2);
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("TypeOfRates", out  r3);
            }
            // Convert.ToBoolean needs text such as "True" or "False", and Convert.ToInt32 needs a
            // decimal integer. Any other text throws FormatException, and a failed lookup that
            // leaves an array null makes GetString throw.
            bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(r1));
            bool IsFreemium = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(r2));
            int TypeOfRates = Convert.ToInt32(System.Text.Encoding.UTF8.GetString(r3));
            bool? tempViewPermission = lds.viewPermission;
            mibetix.shared.ModelsEx.controlsConfigTemp ccT = new mibetix.shared.ModelsEx.controlsConfigTemp();
            bool x;
            // For the schedule-of-rates expander, the passed permission is replaced. Example:
            // TypeOfRates 1 with IsFreemium true gives permission true, so x equals the stored
            // visibility. TypeOfRates 2 gives permission false, so x is false.
            if (lds.tabName.Contains("ScheduleOfRatesExpander"))
            {
                tempViewPermission = TypeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                x = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);

            }
            else if (lds.tabName.Contains("ChargeRatesExpander"))
            {
                // This is the reverse of the case above. Example: TypeOfRates 2 with
                // IsMixedTypeOfSubscriptionPreferred true gives permission true, while TypeOfRates
                // 1 hides the expander.
                tempViewPermission = TypeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                x = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else
            {
                // For other tabs, the caller's permission is used unchanged, with isEditing left
                // null.
                x = await UnionVisibilityRules(tempViewPermission, lds.IsVisible);
            }


            // The checkbox is disabled only when permission is explicitly false; a null permission
            // leaves it enabled.
            ccT.IsVisibleCheckBoxEnabled = tempViewPermission == false ? false : true;
            ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
            ccT.IsVisible = x;
            return ccT;
        }
        /// <summary>
        /// Looks up the layout record by ID. A missing record or a null IsVisible counts as
        /// visible. Example: a record with IsVisible false and perm true returns false, and no
        /// record with perm null returns true.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing)
            {
                // Both branches build the same request from the layout record and return the
                // computed IsVisible.
                var tLIs = CLI.FirstOrDefault(x => x.LayoutID == layoutID);

                bool s = true;
                if (tLIs != null)
                {
                    if (tLIs.IsVisible != null)
                    {
                        s = (bool)tLIs.IsVisible;
                    }
                }


                // isAlwaysVisible is always sent as true; tabName chooses the special rate cases
                // in UpdateExpanderVisibilityNew.
                var lds = new mibetix.shared.ModelsEx.updateExpVisNew { layoutID = layoutID, IsVisible = s, isAlwaysVisible = true, viewPermission = perm, tabName = tabName };
                var ccT = await UpdateExpanderVisibilityNew(lds);

                if (ccT == null)
                {
                    return true;
                }
                else
                {
                    return ccT.IsVisible;
                }
            }
            else
            {
                var tLIs = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool s = true;
                if (tLIs != null)
                {
                    if (tLIs.IsVisible != null)
                    {
                        s = (bool)tLIs.IsVisible;
                    }
                }


                var lds = new mibetix.shared.ModelsEx.updateExpVisNew { layoutID = layoutID, IsVisible = s, isAlwaysVisible = true, viewPermission = perm, tabName = tabName };
                var ccT = await UpdateExpanderVisibilityNew(lds);

                if (ccT == null)
                {
                    return true;
                }
                else
                {
                    return ccT.IsVisible;
                }

            }
        }


        /// <summary>
        /// Thin wrapper that runCheckVisOnAll uses to fill the *TabRefVis properties.
        /// </summary>
        private async Task<bool> checkVisiblity(string layoutID, List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Works out visibility from the layout record and permission without consulting
        /// _isEditing. runCheckVisOnAll stores the results in the *TabRefVisO properties.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {

            var tLIs = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            bool s = true;
            if (tLIs != null)
            {
                if (tLIs.IsVisible != null)
                {
                    s = (bool)tLIs.IsVisible;
                }
            }

            var lds = new mibetix.shared.ModelsEx.updateExpVisNew { layoutID = layoutID, IsVisible = s, isAlwaysVisible = true, viewPermission = perm, tabName = tabName };
            var ccT = await UpdateExpanderVisibilityNew(lds);

            if (ccT == null)
            {
                return true;
            }
            else
            {
                return ccT.IsVisible;
            }
        }


        private async Task<bool> checkVisiblityO(string layoutID, List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Awaits each check in turn, first the *TabRefVis set and then the *TabRefVisO set. Any
        /// exception, such as a null layout list or unparseable context text, is swallowed. The
        /// remaining properties then keep their earlier values (true by default), and
        /// StateHasChanged is skipped.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            try
            {
                DetailsTabRefVis = await checkVisiblity("BF2EEA77-E2E9-42B0-8F10-2AF49B3B1AD0", currentCompanyLayoutInfo, "DetailsExpander");
                // Hierarchy and Properties use the enterprise flag from permMethods as their
                // permission.
                HierarchyTabRefVis = await checkVisiblity("C8D7B74F-599E-46FC-A8B2-9C006F4D5967", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                AddressTabRefVis = await checkVisiblity("C897C1EE-D682-4C2D-A5D2-1AB618CC33C5", currentCompanyLayoutInfo, "AddressExpander");
                PropertiesTabRefVis = await checkVisiblity("F93A01F0-D0FD-4444-B464-92C03A1C8158", currentCompanyLayoutInfo, "PropertyExpander", permMethods.GetIsEnterprisePM());
                // The Linked tab's permission is false on Android and iOS, so it is hidden there.
                LinkedTabRefVis = await checkVisiblity("1F7DAED2-1694-45DB-ADBC-6A9AB91DA5BF", currentCompanyLayoutInfo, "LinkedExpander", !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                SpareFieldsTabRefVis = await checkVisiblity("504403B5-C90A-4ABE-9006-C0DD78DAECDA", currentCompanyLayoutInfo, "SpareFieldsExpander");
                
                // Documents, Calls, Notes and History each take their permission from the matching
                // view flag on permMethods.Permission.
                DocumentsTabRefVis = await checkVisiblity("23C4C11F-AAE8-4B2B-A3D5-34C7CC4013E1", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);

                var temp1CLI = currentCompanyLayoutInfo;
                // The reminders permission comes from an async call, so it is awaited before its
                // check.
                bool viewPersmission = await permMethods.GetReminderViewP();
                RemidersTabRefVis = await checkVisiblity("362938ED-11E5-4340-B219-5112C0D9DBE6", temp1CLI, "RemindersExpander", viewPersmission); 

                
                CallsTabRefVis = await checkVisiblity("EE67BD01-34A0-4632-86C6-76DAAD1F9FB9", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);
                NotesTabRefVis = await checkVisiblity("46819B19-6D75-41F6-AE48-9CB20E721B11", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVis = await checkVisiblity("F57A3E04-0ABE-4230-9814-C1C1836AE752", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);



                DetailsTabRefVisO = await checkVisiblityO("BF2EEA77-E2E9-42B0-8F10-2AF49B3B1AD0", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVisO = await checkVisiblityO("C8D7B74F-599E-46FC-A8B2-9C006F4D5967", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                LinkedTabRefVisO = await checkVisiblityO("1F7DAED2-1694-45DB-ADBC-6A9AB91DA5BF", currentCompanyLayoutInfo, "LinkedExpander", !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                AddressTabRefVisO = await checkVisiblityO("C897C1EE-D682-4C2D-A5D2-1AB618CC33C5", currentCompanyLayoutInfo, "AddressExpander");
                PropertiesTabRefVisO = await checkVisiblity("F93A01F0-D0FD-4444-B464-92C03A1C8158", currentCompanyLayoutInfo, "PropertyExpander", permMethods.GetIsEnterprisePM());
                SpareFieldsTabRefVisO = await checkVisiblityO("504403B5-C90A-4ABE-9006-C0DD78DAECDA", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO("23C4C11F-AAE8-4B2B-A3D5-34C7CC4013E1", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);

                var temp2CLI = currentCompanyLayoutInfo;
                // Fetched again for the second set instead of reusing viewPersmission.
                bool viewPersmission2 = await permMethods.GetReminderViewP();
                RemidersTabRefVisO = await checkVisiblityO("362938ED-11E5-4340-B219-5112C0D9DBE6", temp2CLI, "RemindersExpander", viewPersmission2);
                
                CallsTabRefVisO = await checkVisiblityO("EE67BD01-34A0-4632-86C6-76DAAD1F9FB9", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);
                NotesTabRefVisO = await checkVisiblityO("46819B19-6D75-41F6-AE48-9CB20E721B11", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO("F57A3E04-0ABE-4230-9814-C1C1836AE752", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);


                // Re-renders once, after every visibility property has been assigned.
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }
        

    }
}
