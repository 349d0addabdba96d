/*
 * Drives a contact details dialog with tabbed sub-pages. openDialog records the contact id and
 * name, reads an "isConfig" flag from local storage and shows the dialog. After the first render,
 * runCheckVisOnAll works out a visibility flag for each tab by combining stored layout entries,
 * permissions and subscription values held in the app context. Turning the editing switch reloads
 * the layouts from the server and recomputes those flags, and expanderCh saves one layout's
 * visibility back. Closing the dialog reports the contact id to the parent through dialogClosed,
 * and disposal releases the JS interop reference and raises dialogDisposed.
 */
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static Syncfusion.Blazor.Navigations.TabItem;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Security.AccessControl;
using System.Text.Json;
using System.Text.Json.Serialization;

#pragma warning disable CA1416

namespace mibetix.MelbeVik.Pages.CRM.Contacts
{
    [Route("/CRM/Contacts/ContactsDetails")]
    public partial class ContactsDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Null until the first render, when OnAfterRenderAsync creates it. The dispose methods
        /// release it, so each of them checks for null first.
        /// </summary>
        DotNetObjectReference<ContactsDetails> ObjectReference;
        public SfButton OkBtn = new() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new() { Content = "No" };

        private EditForm mainForm;
        private SfDialog DialogObj;
        private SfSwitch<bool> isEditingSw;

        [Inject] private HttpService httpService { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }

        public void triggerSpinner(bool arg)
        {
        }

        private ContactsDetailsPage contactsDetailsPage;
        private GenericHierarchyPage<GenericPass> hierarchyDetailsPage;

        private ContactsAddressPage contactsAddressPage;
        private ContactsSpareFieldsPage contactsSpareFieldsPage;
        private GenericDocumentsPage<GenericPass> contactsDocumentsPage;
        private GenericRemindersPage<GenericPass> contactsRemindersPage;
        private GenericNotesPage<GenericPass> contactsNotesPage;
        private GenericHistoryPage<GenericPass> contactsHistoryPage;

        /// <summary>
        /// Set by openDialog and handed back unchanged through every dialogClosed call, so the
        /// parent learns which contact the dialog was showing.
        /// </summary>
        public int pageDataEntity;
        /// <summary>
        /// Pairs the contact id with the Customers_Contacts type for the generic sub-pages such as
        /// hierarchy, documents, reminders, notes and history.
        /// </summary>
        public GenericPass genericPageData;
        public string pageDataName;

        private SfTab mainTab { get; set; }
        private TabItem DetailsTabRef { get; set; }
        private TabItem HierarchyTabRef { get; set; }
        private TabItem AddressTabRef { get; set; }
        private TabItem SpareFieldsTabRef { get; set; }
        private TabItem DocumentsTabRef { get; set; }
        private TabItem RemidersTabRef { get; set; }
        private TabItem NotesTabRef { get; set; }
        private TabItem HistoryTabRef { get; set; }
        public SfTab ConactsTab;

        private SfSpinner SpinnerObj;
        private InputText inputTextForFocus;

        /// <summary>
        /// Invoked by callClone with true and the id it receives, so the parent must supply it
        /// before a clone is triggered.
        /// </summary>
        [Parameter]
        public Action<bool, int?> callClones { get; set; }

        [Parameter]
        public Action<bool, int?> callDeletes { get; set; }

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        /// <summary>
        /// Starts as the cascaded value, but checkChanged overwrites it with a list fetched from
        /// the server. runCheckVisOnAll always reads whichever list is current.
        /// </summary>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")]
        private List<Companies_LayoutInfo>? currentCompanyLayoutInfo { get; set; }

        /// <summary>
        /// openDialog sets this back to true on every call.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;

        [Parameter]
        public bool issub { get; set; } = false;

        /// <summary>
        /// Receives the contact id and a flag. closedD passes true, while diaClosed and OnOKClick
        /// pass false.
        /// </summary>
        [Parameter]
        public Action<int, bool> dialogClosed { get; set; }

        [Parameter]
        public Action<bool> dialogDisposed { get; set; }

        [Parameter]
        public string margin { get; set; } = "DDialogClassContact";

        Syncfusion.Blazor.Popups.DialogEffect animationEffect = Syncfusion.Blazor.Popups.DialogEffect.Zoom;

        [Parameter]
        public double zindex { get; set; } = 998;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public bool isLoaded { get; set; } = false;
        public Customers_Contacts PageData { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        public bool isConfig { get; set; } = false;
        public controlsConfigTemp ccT { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Set only by the editing switch in checkChanged. SetExpanderVisibility branches on it.
        /// </summary>
        private bool _isEditing { get; set; } = false;

        [Parameter]
        public Action<bool> fieldUpdatedCascToList { get; set; }

        /// <summary>
        /// Ignores its argument and always forwards true to the list through
        /// fieldUpdatedCascToList, so the parent must set that parameter.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList(true);
        }

        /// <summary>
        /// Stores the id and name before ShowAsync, so the dialog content binds to the new contact
        /// as it opens. DialogObj must already be captured by rendering.
        /// </summary>
        public async Task openDialog(int cc, string nameC)
        {
            CanRenderDetails = true;
            pageDataName = nameC;
            pageDataEntity = cc;

            genericPageData = new GenericPass() { ID = cc, Type = typeof(Customers_Contacts) };

            IsExpander = true;
            // When the key is absent, isConfig keeps whatever value it had from an earlier open.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                var isConf = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = isConf;
                StateHasChanged();
            }

            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Stores the switch state first so that the recomputation below runs in the new mode.
        /// </summary>
        public async void checkChanged(ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;
            await httpService.setToken();
            // With ReferenceHandler.Preserve the JSON may carry $id/$ref metadata for shared
            // objects. Property names are matched case-sensitively, and nesting may go up to 128
            // levels.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Replaces the cascaded layout list with the entries for panel 5. Visibility is
            // recomputed against this fresh list.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", options);
            await runCheckVisOnAll();
            StateHasChanged();
        }

        public async void refreshTab(bool args)
        {
        }

        /// <summary>
        /// Looks up the stored entry for LayoutID, which is null when there is none. It sends that
        /// entry with the new visibility as a PUT to /SetLayout and reads the response body as a
        /// bool.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {
            Companies_LayoutInfo xCLI = currentCompanyLayoutInfo.FirstOrDefault(x => x.LayoutID == LayoutID);

            setLayoutData ld = new setLayoutData
            {
                layoutID = LayoutID,
                isVisible = isVisible,
                CLI = xCLI
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponse = await _httpClient.PutAsJsonAsync("/SetLayout", ld, options);
            var result = await httpResponse.Content.ReadFromJsonAsync<bool>(options);
        }


        /// <summary>
        /// In editing mode (isEditing true) only an explicit denial hides the item. Otherwise a
        /// denied permission hides it, and then only an explicit false from the layout does. Null
        /// counts as allowed or visible throughout. Examples: (null, false) gives false; (null,
        /// false, true) gives true; (false, true) gives false.
        /// </summary>
        public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            if (isEditing == true)
                return viewPermission != false;

            if (viewPermission == false)
                return false;
            else
                return layoutInfoVisibility != false;
        }

        public async Task<controlsConfigTemp> UpdateExpanderVisibilityNew(updateExpVisNew lds)
        {

            // Each buffer is replaced by whatever TryGetValue assigns to its out argument. The
            // stored bytes are decoded as UTF-8 text and parsed, so Convert.ToBoolean expects the
            // text "True" or "False".
            byte[] bytes = new byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out bytes);
            else
                AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out bytes);
            bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(bytes));

            byte[] bytesFree = new byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("IsFreemium", out bytesFree);
            else
                AppContext2.Current.Session.TryGetValue("IsFreemium", out bytesFree);
            bool IsFreemium = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(bytesFree));

            byte[] bytestypeOfRates = new byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("TypeOfRates", out bytestypeOfRates);
            else
                AppContext2.Current.Session.TryGetValue("TypeOfRates", out bytestypeOfRates);
            // The rate type is stored as decimal text. Only the value 1 is tested below, to choose
            // between the two rate expanders.
            int typeOfRates = Convert.ToInt32(System.Text.Encoding.UTF8.GetString(bytestypeOfRates));

            controlsConfigTemp ccT = new();

            bool? tempViewPermission = lds.viewPermission;
            var newViewP = false;

            // Matching uses Contains, so any tabName holding this substring counts. For this
            // expander the caller's permission is replaced by one built from subscription values.
            // Example: typeOfRates 1 with IsFreemium true gives a permission of true, and the
            // result then follows lds.IsVisible.
            if (lds.tabName.Contains("ScheduleOfRatesExpander"))
            {
                tempViewPermission = typeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                newViewP = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else if (lds.tabName.Contains("ChargeRatesExpander"))
            {
                // This is the mirror of the rule above: any rate type other than 1, under a mixed
                // or freemium subscription.
                tempViewPermission = typeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                newViewP = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else
            {
                // Every tab name used in this class ends up here. The caller's permission is
                // combined with the stored layout visibility.
                newViewP = await UnionVisibilityRules(tempViewPermission, lds.IsVisible);
            }

            // The checkbox is disabled only by an explicit denial, so a null permission leaves it
            // enabled. IsEnabled copies the same value.
            ccT.IsVisibleCheckBoxEnabled = tempViewPermission == false ? false : true;
            ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
            ccT.IsVisible = newViewP;

            return ccT;
        }

        /// <summary>
        /// A missing layout entry, or one whose IsVisible is null, counts as visible. CLI must not
        /// be null, because FirstOrDefault throws on a null source. The result is true when no
        /// config comes back or when the config reports the item as visible.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing == true)
            {
                var xCLI = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                var IsVisible = true;
                if (xCLI != null)
                {
                    if (xCLI.IsVisible != null)
                        IsVisible = (bool)xCLI.IsVisible;
                }

                updateExpVisNew lds = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = IsVisible,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                controlsConfigTemp ccT = await UpdateExpanderVisibilityNew(lds);
                return ccT == null || ccT.IsVisible == true;
            }
            else
            {
                var xCLI = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                var IsVisible = true;
                if (xCLI != null)
                {
                    if (xCLI.IsVisible != null)
                        IsVisible = (bool)xCLI.IsVisible;
                }

                updateExpVisNew lds = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = IsVisible,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                controlsConfigTemp ccT = await UpdateExpanderVisibilityNew(lds);
                return ccT == null || ccT.IsVisible == true;
            }
        }

        /// <summary>
        /// One flag per tab, computed by runCheckVisOnAll. They start true, so every tab shows
        /// until the first computation finishes.
        /// </summary>
        public bool DetailsTabRefVis { get; set; } = true;
        public bool HierarchyTabRefVis { get; set; } = true;
        public bool AddressTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;

        private async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Counterparts of the flags above. They are filled through SetExpanderVisibilityO, which
        /// does not consult _isEditing.
        /// </summary>
        public bool DetailsTabRefVisO { get; set; } = true;
        public bool HierarchyTabRefVisO { get; set; } = true;
        public bool AddressTabRefVisO { get; set; } = true;
        public bool SpareFieldsTabRefVisO { get; set; } = true;
        public bool DocumentsTabRefVisO { get; set; } = true;
        public bool RemidersTabRefVisO { get; set; } = true;
        public bool NotesTabRefVisO { get; set; } = true;
        public bool HistoryTabRefVisO { get; set; } = true;


        /// <summary>
        /// Applies the same lookup, defaults and result rule as SetExpanderVisibility, with no
        /// editing-mode branch.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var xCLI = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            var IsVisible = true;
            if (xCLI != null)
            {
                if (xCLI.IsVisible != null)
                    IsVisible = (bool)xCLI.IsVisible;
            }

            updateExpVisNew lds = new updateExpVisNew
            {
                layoutID = layoutID,
                IsVisible = IsVisible,
                isAlwaysVisible = true,
                viewPermission = perm,
                tabName = tabName
            };

            controlsConfigTemp ccT = await UpdateExpanderVisibilityNew(lds);
            return ccT == null || ccT.IsVisible == true;
        }

        private async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Pairs each tab's layout id with its expander name and a permission value. Details,
        /// Address and SpareFields pass none, so null counts as allowed. The awaits run in order
        /// and StateHasChanged runs once at the end. If any step throws, for example on a null
        /// layout list or unparsable session text, the remaining flags keep their previous values
        /// and no re-render is requested.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            try
            {
                DetailsTabRefVis = await checkVisiblity("4C1F8809-93B9-4975-AE34-0D464D39974A", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVis = await checkVisiblity("4A1F5809-93B9-4935-AE12-0D464D36944A", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                AddressTabRefVis = await checkVisiblity("164AAD3E-DA57-43EA-94BA-A93F0ECDCEA2", currentCompanyLayoutInfo, "AddressExpander");
                SpareFieldsTabRefVis = await checkVisiblity("BBC015E5-6201-4166-8B6A-F4167308AB5D", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVis = await checkVisiblity("AC011414-FA86-4A80-B6DF-878F4763C779", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                RemidersTabRefVis = await checkVisiblity("08E196E4-B41C-4F05-A247-062C053A8997", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                NotesTabRefVis = await checkVisiblity("D8B62E5C-E58F-4741-A6FB-D96AF693E6DC", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVis = await checkVisiblity("CF95292F-E0EA-490B-894B-B13ABB9483A4", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);


                DetailsTabRefVisO = await checkVisiblityO("4C1F8809-93B9-4975-AE34-0D464D39974A", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVisO = await checkVisiblityO("4A1F5809-93B9-4935-AE12-0D464D36944A", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                AddressTabRefVisO = await checkVisiblityO("164AAD3E-DA57-43EA-94BA-A93F0ECDCEA2", currentCompanyLayoutInfo, "AddressExpander");
                SpareFieldsTabRefVisO = await checkVisiblityO("BBC015E5-6201-4166-8B6A-F4167308AB5D", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO("AC011414-FA86-4A80-B6DF-878F4763C779", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                RemidersTabRefVisO = await checkVisiblityO("08E196E4-B41C-4F05-A247-062C053A8997", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                NotesTabRefVisO = await checkVisiblityO("D8B62E5C-E58F-4741-A6FB-D96AF693E6DC", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO("CF95292F-E0EA-490B-894B-B13ABB9483A4", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);

                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }

        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            // On Android and iOS every navigation goes through. Elsewhere it is cancelled unless
            // the target contains one of the listed list paths or the blob storage host, or equals
            // the base URI. Example: a desktop move to /CRM/Contacts is prevented.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && !context.TargetLocation.Contains("estimateslist")
                && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.BaseUri)
                && !context.TargetLocation.Contains("blob.core.windows.net"))
            {
                context.PreventNavigation();
            }
        }

        public async Task setPageData()
        {
        }


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Tells the parent (with flag true) before hiding the dialog.
        /// </summary>
        public async void closedD(bool args)
        {
            dialogClosed(pageDataEntity, true);
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// An index of -1 means hide the dialog. Any other index selects that tab and sets
        /// IsExpander.
        /// </summary>
        private async void continueToChangeTab(bool arg, int SelectingIndex)
        {
            if (SelectingIndex != -1)
            {
                await ConactsTab.SelectAsync(SelectingIndex);
                IsExpander = true;
            }
            else
            {
                await DialogObj.HideAsync();
            }
        }

        public bool IsExpander { get; set; } = false;
        /// <summary>
        /// Selections made by swiping are cancelled, so tabs change only by click or by code.
        /// IsExpander is set even when the selection is cancelled.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped == true)
                args.Cancel = true;

            IsExpander = true;
        }

        /// <summary>
        /// Reloads the details page after every tab selection. contactsDetailsPage must have been
        /// captured by then.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped == true)
                args.Cancel = true;

            contactsDetailsPage.tabSelectedReload();
        }

        public async void diaOnClose(BeforeCloseEventArgs args)
        {
        }

        public async void callClone(bool args, int? orderID)
        {
            callClones(true, orderID);
        }

        public async void callDelete(bool args, int? orderID)
        {
            callDeletes(true, orderID);
        }

        /// <summary>
        /// Reports the close with flag false, then clears the details page's data when that page
        /// was rendered.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {
            dialogClosed(pageDataEntity, false);
            if (contactsDetailsPage != null)
            {
                contactsDetailsPage.clearDataSource();
            }
        }

        /// <summary>
        /// Any tab being added triggers the same details reload as a tab selection.
        /// </summary>
        public void Added(AddEventArgs args)
        {
            contactsDetailsPage.tabSelectedReload();
        }

        public void Adding(AddEventArgs args)
        {
            contactsDetailsPage.tabSelectedReload();
        }


        public bool IsChecked { get; set; }

        [CascadingParameter]
        private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }
        protected override bool ShouldRender()
        {
            return true;
        }

        /// <summary>
        /// Async version of the created event handler
        /// </summary>
        public async Task Created(object args)
        {
            // Waits 200 ms so the details page is rendered before it reloads. It then waits
            // another 600 ms before giving focus to the input, and focuses only if that input's
            // element has been captured.
            await Task.Delay(200);
            contactsDetailsPage.tabSelectedReload();
            await Task.Delay(600);
            if (inputTextForFocus?.Element != null)
                await inputTextForFocus.Element.Value.FocusAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Visibility runs only after the first render, when component references and injected
            // services are available. The interop reference is created just once here.
            if (firstRender)
            {
                await runCheckVisOnAll();

                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        /// <summary>
        /// Hides the dialog first, then reports the close to the parent with flag false.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            dialogClosed(pageDataEntity, false);
        }

        /// <summary>
        /// Hides the dialog without notifying the parent.
        /// </summary>
        private void OnCancelClick()
        {
            //Hides the dialog
            DialogObj.HideAsync();
        }

        public string hidval { get; set; } = "";

        public List<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public List<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public List<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public List<SpareDropdownValues> SpareDropdownListItems4 { get; set; }

        /// <summary>
        /// Fetches every spare dropdown item in one request and splits them into four lists by
        /// ParentID, one per contact spare field. Items with any other ParentID are dropped. When
        /// the response is null, the four lists keep their previous values, which are null at
        /// first.
        /// </summary>
        public async Task setDropDowns(Customers_Contacts d)
        {

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            _spareDropDownValues = await _httpClient.GetFromJsonAsync
                <List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", options);

            if (_spareDropDownValues != null)
            {
                SpareDropdownListItems1 = _spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare1).ToList();
                SpareDropdownListItems2 = _spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare2).ToList();
                SpareDropdownListItems3 = _spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare3).ToList();
                SpareDropdownListItems4 = _spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare4).ToList();
            }
        }

        /// <summary>
        /// Releases the interop reference without raising dialogDisposed.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the interop reference and then notifies the parent through dialogDisposed when
        /// that callback is set.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
                dialogDisposed(true);
        }

        /// <summary>
        /// Does the same as DisposeAsync, for callers that use IDisposable.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
                dialogDisposed(true);
        }

    }
}
