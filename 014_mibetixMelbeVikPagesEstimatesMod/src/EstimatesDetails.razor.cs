/*
 * Hosts an estimate or request in a modal SfDialog whose tabs carry the estimate's child pages,
 * and builds that markup by hand in BuildRenderTree. A parent calls openDialog to store the order
 * ID and mode and show the dialog. When the tab control fires Created, runCheckVisOnAll turns
 * company layout records, permissions and session values into per-tab visibility flags through
 * UpdateExpanderVisibilityNew. Child pages report events through Action delegates, and this
 * component routes them to other children: the details page to the parts page, and the parts page
 * to a TakeOffPage that is added to the tree on demand. Closing asks the parts page about unsaved
 * work, then notifies the parent and clears the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.TakeOffs;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    [Route("/Work/EstimatesPages/EstimatesDetails")]
	public class EstimatesDetails : ComponentBase, IDisposable, IAsyncDisposable
	{
        /// <summary>
        /// Layout records, matched by LayoutID in the visibility checks and in expanderCh.
        /// checkChanged replaces this list with a fresh fetch, so after that it no longer tracks
        /// the cascaded value. If it is null, CLI.Where throws inside the visibility checks, and
        /// runCheckVisOnAll's catch stops at that point.
        /// </summary>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")]
        List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }
        /// <summary>
        /// Receives the details page's "typeChange" callback and has the parts page rerender. It is
        /// async void, so the details page does not wait for it. The null check is needed because
        /// the parts page reference exists only once its tab content has rendered.
        /// </summary>
        public async void typeChanged(bool arg)
        {
            if(estimatesPartsPage != null)
            {
                await estimatesPartsPage.forceRerender();                
            }
        }

        /// <summary>
        /// Receives the details page's "propChange" callback and passes the flag on to the parts
        /// page's quotePropChange.
        /// </summary>
        public async void propChange(bool arg)
        {
            if (estimatesPartsPage != null)
            {
                await estimatesPartsPage.quotePropChange(arg);
            }
        }
        /// <summary>
        /// Receives the details page's "addressChanged" callback and reloads the address page for
        /// the current pageDataEntity. It does nothing if the Location tab has not rendered yet.
        /// </summary>
        public async void changedAddress(bool arg)
        {
            if (estimatesAddressPage != null)
            {
                await estimatesAddressPage.setDataForPage(pageDataEntity);
            }
        }

        /// <summary>
        /// Shared "fieldUpdatedCasc" callback for every child page. It discards the child's flag
        /// and passes true to the parent's fieldUpdatedCascToList, which must therefore be supplied
        /// whenever a child can report a change.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList(true);
        }

        /// <summary>
        /// TakeOffPage's "dialogClosedForUplodd" callback, passed on to the parts page's editMPlans
        /// with the same flag and item ID.
        /// </summary>
        public async void takeOffsPageDialogClosedAlertFU(bool args, long? quoteItemID)
        {
            if(estimatesPartsPage != null)
            {
                await estimatesPartsPage.editMPlans(args, quoteItemID);
            }
        }

        /// <summary>
        /// Receives the parts page's "closiClick" and forwards it to the take-off page. It acts
        /// only once a TakeOffPage reference has been captured.
        /// </summary>
        public async void clickClose(bool args)
        {
            if(TakeOffPageDetailsPage != null)
            {
                await TakeOffPageDetailsPage.closi();
            }
        }

        /// <summary>
        /// Receives the parts page's "maxiClick" and asks the captured take-off page to maximise.
        /// </summary>
        public async void clickFab(bool args)
        {
            if (TakeOffPageDetailsPage != null)
            {
                await TakeOffPageDetailsPage.maxi();
            }
        }

        /// <summary>
        /// TakeOffPage's "dialogMinim" callback. The parts page method is synchronous, so nothing
        /// is awaited here.
        /// </summary>
        public async void dialogMinims(bool args)
        {
            if (estimatesPartsPage != null)
            {
                estimatesPartsPage.dialogMinimsP(args);
            }
        }

        /// <summary>
        /// TakeOffPage's "dialogClosed" callback. A normal close writes the measured quantity onto
        /// the order item; a scale-only close just has the parts page refresh its scale. Unless
        /// continuing is exactly true, the TakeOffPage is then removed from the render tree.
        /// Example: (null, 42, false, null, false) calls setQuanity(0.0f, 42), sets
        /// canRenderTakeOff to false and rerenders, which drops the take-off component.
        /// </summary>
        public async void takeOffsPageDialogClosedAlert(float? args, long? quoteItemID, bool? scaleOnly, bool? isChange, bool? continuing = false)
        {
            // A missing measurement becomes 0.0f, so setQuanity never receives null.
            args = (args == null) ? 0.0f : args;

            // Null scaleOnly counts as a normal close. Without a quoteItemID there is no item to
            // write to, and nothing is updated.
            if (scaleOnly != true)
            {
                if(quoteItemID != null)
                {
                    if (estimatesPartsPage != null)
                    {
                        await estimatesPartsPage.setQuanity(args, quoteItemID);
                    }
                }
            }
            else
            {
                if (estimatesPartsPage != null)
                {
                    estimatesPartsPage.triggerResfreshScale();
                }
            }

            // Both null and the default false remove the take-off page. Only a caller that
            // explicitly continues keeps it mounted.
            if (continuing != true)
            {
                canRenderTakeOff = false;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Set by openDialog. Until then the dialog content renders at most the configuration
        /// switch and returns before building any tabs.
        /// </summary>
        public bool CanRenderDetails { get; set; } = false;

        public bool isLoaded { get; set; } = false;

        #region tab defs

        /// <summary>
        /// Per-tab visibility fed into each TabItem's Visible attribute. Every tab except the first
        /// is ORed with _isEditing. All flags stay true until runCheckVisOnAll replaces them.
        /// </summary>
        public bool DetailsTabRefVis { get; set; } = true;
        public bool AddressTabRefVis { get; set; } = true;
        public bool HierarchyTabRefVis { get; set; } = true;
        public bool InvoicesTabRefVis { get; set; } = true;
        public bool QuoteReqTabRefVis { get; set; } = true;

        public bool PricingTabRefVis { get; set; } = true;

        public bool SalesPricingTabRefVis { get; set; } = true;
        public bool InventoryWarehouseTabRefVis { get; set; } = true;
        public bool GenericCallsPageTabRefVis { get; set; } = true;
        public bool EstimatePartsPageTabRefVis { get; set; } = true;

        public bool JobAssetsPageTabRefVis { get; set; } = true;

        public bool JobTimesheetsPageTabRefVis { get; set; } = true;
        public bool JobTasksPageTabRefVis { get; set; } = true;
        public bool JobVisitsPageTabRefVis { get; set; } = true;
        public bool JobFormsPageTabRefVis { get; set; } = true;
        public bool JobQuoteRequestsPageTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool ImagesTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;



        /// <summary>
        /// Second set of flags, computed from the same layout IDs and permissions through
        /// checkVisiblityO. They are passed to the child pages as "isVisExp" rather than
        /// controlling the tabs themselves.
        /// </summary>
        public bool DetailsTabRefVisO { get; set; } = true;
        public bool AddressTabRefVisO { get; set; } = true;
        public bool HierarchyTabRefVisO { get; set; } = true;
        public bool PricingTabRefVisO { get; set; } = true;

        public bool SalesPricingTabRefVisO { get; set; } = true;
        public bool InventoryWarehouseTabRefVisO { get; set; } = true;
        public bool GenericCallsPageTabRefVisO { get; set; } = true;
        public bool JobQuoteRequestsPageTabRefVisO { get; set; } = true;
        public bool EstimatePartsPageTabRefVisO { get; set; } = true;
        public bool JobTimesheetsPageTabRefVisO { get; set; } = true;
        public bool JobAssetsPageTabRefVisO { get; set; } = true;
        public bool JobTasksPageTabRefVisO { get; set; } = true;
        public bool JobVisitsPageTabRefVisO { get; set; } = true;
        public bool JobFormsPageTabRefVisO { get; set; } = true;
        public bool InvoicesTabRefVisO { get; set; } = true;
        public bool QuoteReqTabRefVisO { get; set; } = true;
        public bool SpareFieldsTabRefVisO { get; set; } = true;
        public bool DocumentsTabRefVisO { get; set; } = true;
        public bool ImagesTabRefVisO { get; set; } = true;
        public bool RemidersTabRefVisO { get; set; } = true;
        public bool NotesTabRefVisO { get; set; } = true;
        public bool HistoryTabRefVisO { get; set; } = true;

        /// <summary>
        /// Filled by the reference capture in addTab when a tab renders. A field stays null for any
        /// tab the current layout branch does not render.
        /// </summary>
        private TabItem DetailsTabRef;
        private TabItem AddressTabRef;
        private TabItem HierarchyTabRef;
        private TabItem InvoicesTabRef;
        private TabItem QuoteReqTabRef;
        private TabItem PricingTabRef;
        private TabItem SalesPricingTabRef;
        private TabItem InventoryWarehouseTabRef;
        private TabItem GenericCallsPageTabRef;
        private TabItem JobVisitsPageTabRef;
        private TabItem EstimatePartsPageTabRef;
        private TabItem JobTasksPageTabRef;
        private TabItem JobAssetsPageTabRef;
        private TabItem JobTimesheetsPageTabRef;
        private TabItem JobFormsPageTabRef;
        private TabItem JobQuoteRequestsPageTabRef;
        private TabItem SpareFieldsTabRef;
        private TabItem DocumentsTabRef;
        private TabItem ImagesTabRef;
        private TabItem RemidersTabRef;
        private TabItem NotesTabRef;
        private TabItem HistoryTabRef;

        private SfTab mainTab;
        /// <summary>
        /// Captured from whichever SfTab branch rendered. continueToChangeTab and Created use it to
        /// select tabs programmatically.
        /// </summary>
        public SfTab InventoryTab;

        #endregion

        /// <summary>
        /// Static, so one set of values is shared by every instance of this component. Each
        /// instance overwrites them on its first render from /GetAllStatus. Of these,
        /// runCheckVisOnAll reads only formsstatus, as the permission for the forms and
        /// quote-request checks.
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

        /// <summary>
        /// Recomputes every visibility flag, first the tab set and then the child-page ("O") set,
        /// and rerenders once at the end. In request mode (isReq true) the Details, Address, Calls
        /// and Reminders flags are forced false without a lookup. Every other flag comes from a
        /// layout record plus an optional permission. The calls run one after another, so an
        /// exception leaves earlier flags updated and later ones unchanged. The catch also skips
        /// StateHasChanged.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            try
            {
                var id = pageDataEntity;


                #region tabs

                // isReq is nullable, and only an explicit true means request mode. Null behaves
                // like an estimate.
                if (isReq == true)
                {
                    DetailsTabRefVis = false;
                }
                else
                {
                    DetailsTabRefVis = await checkVisiblity($"475AFAC1-320F-4CC5-8F7F-5064FEEB5EB9", currentCompanyLayoutInfo, "DetailsExpander");

                }
                if (isReq == true)
                {
                    AddressTabRefVis = false;
                }
                else
                {
                    AddressTabRefVis = await checkVisiblity($"5C0E8916-D678-4283-85A3-6FF89981D031", currentCompanyLayoutInfo, "AddressExpander");

                }



                // The enterprise check is the permission here, so a false result hides the
                // Companies tab whatever the layout says.
                HierarchyTabRefVis = await checkVisiblity($"095C6F75-E8F4-4415-9B56-1655FE1CBB12", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());

                InvoicesTabRefVis = await checkVisiblity($"8237D2AC-4544-4DF7-8AF6-0E42FCBCFA15", currentCompanyLayoutInfo, "ContractsExpander");


                if (isReq == true)
                {
                    GenericCallsPageTabRefVis = false;
                }
                else
                {
                    GenericCallsPageTabRefVis = await checkVisiblity($"D062FB86-F5F9-4354-96BD-87B43A92F0E0", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);

                }

                EstimatePartsPageTabRefVis = await checkVisiblity($"086A5DD8-5D57-4EBE-AA4D-D0DE749D78FF", currentCompanyLayoutInfo, "JobPartsExpander");

                // formsstatus is the static flag loaded on first render. While it is false,
                // UnionVisibilityRules hides both this tab and the quote-requests tab.
                JobFormsPageTabRefVis = await checkVisiblity($"D5501617-3412-4CED-B354-47C9BA63718B", currentCompanyLayoutInfo, "JobFormsExpander", formsstatus);
                JobQuoteRequestsPageTabRefVis = await checkVisiblity($"68A9606C-0327-4091-952B-7894B5BD9CE5", currentCompanyLayoutInfo, "JobQuoteRequestExpander", formsstatus);
                SpareFieldsTabRefVis = await checkVisiblity($"25E37B6E-C0F8-43BC-AA47-68CDDA4EB80B", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVis = await checkVisiblity($"17B75EE9-2EE9-4AF9-AC1F-93E7C922BD12", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                if (isReq == true)
                {
                    RemidersTabRefVis = false;
                }
                else
                {
                    // The reminder permission is fetched asynchronously before the layout check
                    // runs.
                    RemidersTabRefVis = await checkVisiblity($"FC6CBF0A-76E8-4CEB-B57A-10DC6C398EE1", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());

                }
                NotesTabRefVis = await checkVisiblity($"4983A8E8-98A0-49F4-87C5-034C22D60181", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVis = await checkVisiblity($"5FD63365-5502-4525-8691-51A626022B19", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);



                #endregion
                #region tabsO
                // Repeats the same decisions for the "O" flags through checkVisiblityO, so both
                // sets come out of the same inputs.
                if (isReq == true)
                {
                    DetailsTabRefVisO = false;
                }
                else
                {
                    DetailsTabRefVisO = await checkVisiblityO($"475AFAC1-320F-4CC5-8F7F-5064FEEB5EB9", currentCompanyLayoutInfo, "DetailsExpander");

                }
                if (isReq == true)
                {
                    AddressTabRefVisO = false;
                }
                else
                {
                    AddressTabRefVisO = await checkVisiblityO($"5C0E8916-D678-4283-85A3-6FF89981D031", currentCompanyLayoutInfo, "AddressExpander");

                }



                HierarchyTabRefVisO = await checkVisiblityO($"095C6F75-E8F4-4415-9B56-1655FE1CBB12", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());

                InvoicesTabRefVisO = await checkVisiblityO($"8237D2AC-4544-4DF7-8AF6-0E42FCBCFA15", currentCompanyLayoutInfo, "ContractsExpander");


                if (isReq == true)
                {
                    GenericCallsPageTabRefVisO = false;
                }
                else
                {
                    GenericCallsPageTabRefVisO = await checkVisiblityO($"D062FB86-F5F9-4354-96BD-87B43A92F0E0", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission.ViewCalls);

                }


                EstimatePartsPageTabRefVisO = await checkVisiblityO($"086A5DD8-5D57-4EBE-AA4D-D0DE749D78FF", currentCompanyLayoutInfo, "JobPartsExpander");

                JobFormsPageTabRefVisO = await checkVisiblityO($"D5501617-3412-4CED-B354-47C9BA63718B", currentCompanyLayoutInfo, "JobFormsExpander", formsstatus);
                JobQuoteRequestsPageTabRefVisO = await checkVisiblityO($"68A9606C-0327-4091-952B-7894B5BD9CE5", currentCompanyLayoutInfo, "JobQuoteRequestExpander", formsstatus);



                SpareFieldsTabRefVisO = await checkVisiblityO($"25E37B6E-C0F8-43BC-AA47-68CDDA4EB80B", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO($"17B75EE9-2EE9-4AF9-AC1F-93E7C922BD12", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                if (isReq == true)
                {
                    RemidersTabRefVisO = false;
                }
                else
                {
                    RemidersTabRefVisO = await checkVisiblityO($"FC6CBF0A-76E8-4CEB-B57A-10DC6C398EE1", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());

                }
                NotesTabRefVisO = await checkVisiblityO($"4983A8E8-98A0-49F4-87C5-034C22D60181", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO($"5FD63365-5502-4525-8691-51A626022B19", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);


                #endregion

                // A single rerender after all flags are set, so the tabs do not flicker one by
                // one.
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }
        public async Task setPageData()
        {
        }
        [CascadingParameter]
        private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// setToken is awaited before each of this component's HttpClient calls (status fetch,
        /// layout save, layout reload).
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Releases the JS interop reference created on first render, if there is one.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        [Inject]
        private NavigationManager Navigation { get; set; }
        /// <summary>
        /// Required by the parent, since it is invoked without a null check. It receives
        /// pageDataEntity and a flag: diaClosed and OnOKClick pass false, and closedD (the parts
        /// page's close request) passes true.
        /// </summary>
        [Parameter]
        public Action<long, bool> dialogClosed { get; set; }

        /// <summary>
        /// Optional. Dispose and DisposeAsync each invoke it with true when it is set.
        /// </summary>
        [Parameter]
        public Action<bool> dialogDisposed { get; set; }

        /// <summary>
        /// Source of the view permissions and the enterprise and reminder checks used in
        /// runCheckVisOnAll.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Child page references set by the reference captures in BuildRenderTree. Each stays null
        /// until its tab content has rendered, which is why most routing methods check for null
        /// first.
        /// </summary>
        private EstimatesPartsPage estimatesPartsPage;
        private EstimatesDetailsPage estimatesDetailsPage;
        private EstimatesAddressPage estimatesAddressPage;
        private EstimatesSpareFieldsPage estimatesSpareFieldsPage;
        private GenericCallsPage<GenericPass> genericCallsPage;
        private GenericHierarchyPage<GenericPass> hierarchyDetailsPage;
        private GenericDocumentsPage<GenericPass> contactsDocumentsPage;
        private GenericImagesPage<GenericPass> contactsImagesPage;
        private GenericRemindersPage<GenericPass> contactsRemindersPage;
        private GenericNotesPage<GenericPass> contactsNotesPage;
        private GenericHistoryPage<GenericPass> contactsHistoryPage;
        protected override void OnInitialized()
        {
            base.OnInitialized();


        }
        /// <summary>
        /// Every StateHasChanged leads to a rerender, which the many delegate-driven updates here
        /// rely on.
        /// </summary>
        protected override bool ShouldRender()
        {
            return true;
        }
        /// <summary>
        /// Runs once. It loads the module status flags into the static fields and then creates the
        /// DotNetObjectReference that the dispose methods release. Later renders do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                // Preserve expects $id/$ref reference metadata in the JSON. Case-sensitive names
                // mean the server's property names must match exactly.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // A null body would make the following property reads throw, so the endpoint is
                // expected to return an object.
                var taxes = await System.Net.Http.Json.HttpClientJsonExtensions.GetFromJsonAsync<AllStatuses>(_httpClient, "/GetAllStatus", options);

                invstatus = taxes.GetInvoicingStatus;
                eststatus = taxes.GetEstimatesStatus;
                projstatus = taxes.SetProjectsStatus;
                assstatus = taxes.GetAssetsStatus;
                aistatus = taxes.GetAIStatus;

                psstatus = taxes.GetPSStatus;
                tsstatus = taxes.GetTSStatus;
                formsstatus = taxes.GetFormsStatus;
                sostatus = taxes.GetSOStatus;
                // Created only after the statuses load, so DisposeOld and the dispose methods
                // check it for null.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Loaded from the local storage key "isConfig" in openDialog. When true, the dialog shows
        /// the "Configure Screen" switch. If the key is absent, the previous value is kept.
        /// </summary>
        public bool isConfig { get; set; }

        /// <summary>
        /// Cascaded as "configItems" into each tab's content by withLayoutCascades.
        /// </summary>
        public controlsConfigTemp ccT { get; set; }

        /// <summary>
        /// Set by the Configure Screen switch. While true, every tab after the first is shown
        /// regardless of its flag, and children receive it as the cascading value "_isEditing".
        /// </summary>
        private bool _isEditing { get; set; }

        [Parameter]
        public Action<bool> fieldUpdatedCascToList { get; set; }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Captured by addSpinner. It is shown while a take-off loads and hidden after tab
        /// creation, take-off loading and dialog close.
        /// </summary>
        private SfSpinner? SpinnerObj;
        /// <summary>
        /// Invisible input (class "invi") that Created focuses 600 ms after the tabs are created.
        /// </summary>
        private InputText inputTextForFocus;
        public string hidval { get; set; } = "";
        /// <summary>
        /// True selects the request layout (Costings, Documents, Notes, Audit Log) and the header
        /// "Request - name". Null or false gives the estimate layout with nine tabs and the header
        /// "Estimate - id".
        /// </summary>
        public bool? isReq { get; set; }
        public bool isCreate { get; set; }
        /// <summary>
        /// With isReq false, isSub true and subStatus 0, Created switches to tab index 1 (Details)
        /// instead of Materials.
        /// </summary>
        public int subStatus { get; set; }
        public bool isSub { get; set; }
        /// <summary>
        /// When useAI is true, Created opens the parts page's AI view, passing useMulti.
        /// </summary>
        public bool useAI { get; set; }
        public bool useMulti { get; set; }
        /// <summary>
        /// Passed to the parts page (estimate layout only) and to the details page as "countests".
        /// </summary>
        public int estscounnt { get; set; }
        public int SelectingIndexT { get; set; }

        /// <summary>
        /// Passed to child pages as "ExpanderChangedd". openDialog and each tab selection set it to
        /// true.
        /// </summary>
        public bool IsExpander { get; set; }
        /// <summary>
        /// Callback the parts page uses after its save warning is resolved. An index of -1 is the
        /// value diaOnClose passes, so it means hide the dialog. Any other index selects that tab
        /// and has the details page refresh. The parts page is dereferenced without a check, since
        /// only that page holds this callback.
        /// </summary>
        private async void continueToChangeTab(bool arg, int SelectingIndex)
        {
            SelectingIndexT = SelectingIndex;
            estimatesPartsPage.isEditingItem = false;
            if (SelectingIndex != -1)
            {
                await InventoryTab.SelectAsync(SelectingIndexT);
                IsExpander = true;

                if (estimatesDetailsPage != null)
                {
                    estimatesDetailsPage.tabChange();
                }
            }
            else
            {
                await DialogObj.HideAsync();
            }
        }
        /// <summary>
        /// Tab Selecting handler. Swipes are cancelled. Otherwise the parts page's openSaveWarning
        /// decides, and returning true cancels the switch. The parts page can later finish the
        /// switch through continueToChangeTab with the same index. The refresh steps below run
        /// whether or not the switch was cancelled.
        /// </summary>
        public async Task Select(SelectingEventArgs args)
        {
            if (args.IsSwiped == true)
            {
                args.Cancel = true;
            }
            else
            {
                if (estimatesPartsPage != null)
                {
                args.Cancel = await estimatesPartsPage.openSaveWarning(args.SelectingIndex);

                }

            }


            IsExpander = true;

            if (estimatesDetailsPage != null)
            {
                if (estimatesPartsPage != null)
                {
                    // A pending quote reload has both the details and parts pages reload their
                    // templates. The flag is then cleared, so the reload happens once per request.
                    if(estimatesPartsPage.needsQuoteReload == true)
                    {
                        estimatesDetailsPage.tabChangeTempsReload();
                        estimatesPartsPage.tabChangeTempsReload();
                        estimatesPartsPage.needsQuoteReload = false;
                    }
                    else
                    {
                        estimatesDetailsPage.tabChange();
                    }
                }
                else
                {
                    estimatesDetailsPage.tabChange();
                }


            }
            if (estimatesPartsPage != null)
            {
                // Index 0 is the parts tab in both layouts (Materials or Costings), so moving to
                // it opens the parts view and any other index closes it.
                if (args.SelectingIndex == 0)
                {
                    estimatesPartsPage.tabChangeOpen();
                }
                else
                {
                    estimatesPartsPage.tabChangeClose();
                }
            }
        }

        public int tabID { get; set; }
        /// <summary>
        /// Records the selected tab index in tabID.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped == true)
            {
                args.Cancel = true;
            }
            tabID = args.SelectedIndex;

        }

        public Boolean IsChecked { get; set; }
        public void Added(AddEventArgs args)
        {

        }
        public void Adding(AddEventArgs args)
        {

        }

        #region isEditing methods


        /// <summary>
        /// Fired when the SfTab is created, which happens only after openDialog allows the tabs to
        /// render. It computes visibility, optionally jumps to Details, reloads the details page,
        /// then waits 600 ms before focusing the hidden input and hiding the spinner. Last, when
        /// useAI is set, it opens the AI view, which needs the parts page to have been captured by
        /// then.
        /// </summary>
        public async Task Created(object args)
        {
            await runCheckVisOnAll();

            if (isReq == false && isSub == true && subStatus == 0)
            {
                await InventoryTab.SelectAsync(1);
            }
            if (estimatesDetailsPage != null)
            {
                estimatesDetailsPage.tabSelectedReload();
            }

            // The delay gives the freshly created tabs time to render before focus moves to the
            // hidden input.
            await Task.Delay(600);

            if (inputTextForFocus?.Element != null)
            {
                await inputTextForFocus.Element.Value.FocusAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }


            if (useAI == true)
            {
                estimatesPartsPage.showAI(useMulti);

            }

        }

        /// <summary>
        /// BeforeClose handler. The parts page's save warning gets -1, and a true result cancels
        /// the close. The dialog can then be hidden later through continueToChangeTab(-1). With no
        /// parts page rendered, the close goes ahead.
        /// </summary>
        public async Task diaOnClose(Syncfusion.Blazor.Popups.BeforeCloseEventArgs args)
        {
            if (estimatesPartsPage != null)
            {
                args.Cancel = await estimatesPartsPage.openSaveWarning(-1);

            }
        }

        /// <summary>
        /// Dialog z-index, 998 unless the parent sets it.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new SfButton() { Content = "No" };

        /// <summary>
        /// CSS class applied to the dialog. The embedded style block defines DDialogClassEst and
        /// DDialogClassEstSub.
        /// </summary>
        [Parameter]
        public string margin { get; set; } = "DDialogClassEst";

        /// <summary>
        /// Used only when issub is true. Otherwise the dialog slides in from the top.
        /// </summary>
        private DialogEffect animationEffect = DialogEffect.Zoom;

        /// <summary>
        /// Must be set before the details page triggers a clone. callClone always passes true plus
        /// the order ID, ignoring its own flag.
        /// </summary>
        [Parameter]
        public Action<bool, long?> callClones { get; set; }

        public async void callClone(bool args, long? orderID)
        {
            callClones(true, orderID);
        }
        /// <summary>
        /// Same contract as callClones, for deletion.
        /// </summary>
        [Parameter]
        public Action<bool, long?> callDeletes { get; set; }

        public async void callDelete(bool args, long? orderID)
        {
            callDeletes(true, orderID);
        }
        /// <summary>
        /// Runs after the dialog has closed. It hard-closes any take-off page, swallowing errors so
        /// the steps after it still run. It then tells the parent with false, clears the details
        /// page's data source, empties the parts page's tax code, measure and category lists,
        /// disposes the parts page, and hides the spinner.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {

            try
            {
                if(TakeOffPageDetailsPage != null)
                {
                    await TakeOffPageDetailsPage.hardClose();
                }
           
            }
            catch (Exception ex)
            {
             
            }

            dialogClosed(pageDataEntity, false);
            if (estimatesDetailsPage != null)
            {
                estimatesDetailsPage.clearDataSource();
            }
            if (estimatesPartsPage != null)
            {
                // The lists are cleared before the parts page disposes itself, so stale lookup
                // data is gone if that instance renders again.
                estimatesPartsPage._taxCodes.Clear();
                estimatesPartsPage._Measures.Clear();
                estimatesPartsPage._ordercats.Clear();

                await estimatesPartsPage.DisposeAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            
        }

        /// <summary>
        /// Hides the dialog first, then tells the parent with false.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            dialogClosed(pageDataEntity, false);
        }

        /// <summary>
        /// Starts hiding the dialog without awaiting it and does not notify the parent.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        #endregion

        #region GenericPage

        /// <summary>
        /// Identity handed to the generic screens as "selContact": the order ID tagged with
        /// typeof(Orders). Estimate-specific pages get the raw pageDataEntity instead.
        /// </summary>
        public GenericPass? genericPageData;


        #endregion
        #region singleFields
        /// <summary>
        /// Header text sources: the name for requests, and the order ID as a string for estimates.
        /// </summary>
        public string pageDataNameUDR;
        public string pageDataNameOrderID;
        #endregion

        /// <summary>
        /// Entry point for the parent. It stores the mode flags and order ID, enables tab rendering
        /// and shows the dialog, returning true once ShowAsync completes. _estscounnt defaults to
        /// 0, but an explicit null makes .Value throw. Example: openDialog(1234, "Roof", false,
        /// false, 0, true) gives the header "Estimate - 1234". Because isSub is true and subStatus
        /// is 0, Created then selects the Details tab.
        /// </summary>
        public async Task<bool> openDialog(long cc, string nameC, bool? _isReq, bool _isCreate, int _subStatus, bool _isSub, bool _useAI = false, bool _useMulti = false, int? _estscounnt = 0)
        {
            useMulti = _useMulti;
            useAI = _useAI;
            isReq = _isReq;
            isCreate = _isCreate;
            subStatus = _subStatus;
            isSub = _isSub;
            estscounnt = _estscounnt.Value;
            CanRenderDetails = true;
            pageDataNameUDR = nameC;
            pageDataNameOrderID = cc.ToString();
            pageDataEntity = cc;
            genericPageData = new GenericPass() { ID = cc, Type = typeof(Orders) };
            IsExpander = true;


            // The flag is read only when the key exists, and a rerender is requested so the config
            // switch appears before the dialog opens.
            if (await localStorage.ContainKeyAsync("isConfig") == true)
            {
                var isConfigL = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = isConfigL;
                StateHasChanged();

            }

            await DialogObj.ShowAsync();

            return true;


        }
        /// <summary>
        /// Takes the first layout record whose LayoutID matches. Its IsVisible is used when set,
        /// and visibility defaults to true when there is no record or the value is null. The
        /// request then goes through UpdateExpanderVisibilityNew, and the method returns true when
        /// the result is null or visible. Example: a record with IsVisible false, perm null and
        /// tabName "NotesExpander" gives UnionVisibilityRules(null, false), which is false.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var findT = CLI.Where(x => x.LayoutID == layoutID);

            bool lol = true;

            var firstOrDefault = findT.FirstOrDefault();
            if (firstOrDefault != null)
            {
                if (firstOrDefault.IsVisible != null)
                {
                    lol = (bool)firstOrDefault.IsVisible;
                }
            }
            var ld = new updateExpVisNew
            {
                layoutID = layoutID,
                IsVisible = lol,
                isAlwaysVisible = true,
                viewPermission = perm,
                tabName = tabName

            };

            var poat = await UpdateExpanderVisibilityNew(ld);

            return poat == null || poat.IsVisible == true;
        }
        /// <summary>
        /// Same lookup and defaulting as SetExpanderVisibilityO. In either _isEditing state the
        /// request is built with the same values. Showing tabs while editing is done in
        /// BuildRenderTree, which ORs each tab's flag with _isEditing.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var findT = CLI.Where(x => x.LayoutID == layoutID);

            if (_isEditing == true)
            {
                bool lol = true;

                var firstOrDefault = findT.FirstOrDefault();
                if (firstOrDefault != null)
                {
                    if (firstOrDefault.IsVisible != null)
                    {
                        lol = (bool)firstOrDefault.IsVisible;
                    }
                }
                var ldT = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = lol,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName

                };

                var poatT = await UpdateExpanderVisibilityNew(ldT);

                if (poatT == null || poatT.IsVisible == true)
                    return true;
                else
                    return false;
            }
            else
            {
                bool lol = true;

                var firstOrDefault = findT.FirstOrDefault();
                if (firstOrDefault != null)
                {
                    if (firstOrDefault.IsVisible != null)
                    {
                        lol = (bool)firstOrDefault.IsVisible;
                    }
                }
                var ld = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = lol,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName

                };

                var poat = await UpdateExpanderVisibilityNew(ld);

                if (poat == null || poat.IsVisible == true) return true;

                return false;
            }



        }
        /// <summary>
        /// Thin wrapper feeding the "O" flags.
        /// </summary>
        private async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);

        }

        /// <summary>
        /// Thin wrapper feeding the tab flags.
        /// </summary>
        private async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);

        }


        /// <summary>
        /// Only an explicit false hides anything, and null counts as allowed. Outside editing,
        /// either a false permission or a false layout value hides the item. While editing, only
        /// the permission matters. Examples: (null, false, null) gives false, (null, false, true)
        /// gives true, and (false, true, true) gives false. UpdateExpanderVisibilityNew never
        /// passes isEditing, so it always gets the outside-editing rule.
        /// </summary>
        public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            if (isEditing != true)
            {
                if (viewPermission == false)
                {
                    return false;
                }

                if (layoutInfoVisibility == false)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (viewPermission == false)
                {
                    return false;
                }
                return true;
            }

        }


        /// <summary>
        /// Reads three UTF-8 session values, mixed-subscription and freemium as booleans and the
        /// rate type as an integer. They come from AppContext3 when running under Blazor and from
        /// AppContext2's session otherwise. Tab names containing "ScheduleOfRatesExpander" or
        /// "ChargeRatesExpander" replace the caller's permission with a rule built from these
        /// values. Every other name, including all those runCheckVisOnAll uses, goes through
        /// UnionVisibilityRules with the caller's permission. The result also says whether the
        /// visibility checkbox is enabled.
        /// </summary>
        public async Task<controlsConfigTemp> UpdateExpanderVisibilityNew(updateExpVisNew lds)
        {

            // TryGetValue assigns its out argument, so this 500-byte array is replaced by whatever
            // the lookup yields.
            byte[] IsMixedTypeOfSubscriptionPreferredv = new byte[500];
            if (AppContext3.isBlazor == true)
            {
                AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out IsMixedTypeOfSubscriptionPreferredv);

            }
            else
            {
                AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out IsMixedTypeOfSubscriptionPreferredv);

            }
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws
            // FormatException, which ends the whole runCheckVisOnAll pass at its catch.
            bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(IsMixedTypeOfSubscriptionPreferredv));


            byte[] freemiumsByte = new byte[500];
            if (AppContext3.isBlazor == true)
            {
                AppContext3.Current.TryGetValue("IsFreemium", out freemiumsByte);

            }
            else
            {
                AppContext2.Current.Session.TryGetValue("IsFreemium", out freemiumsByte);

            }



            bool IsFreemium = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(freemiumsByte));



            byte[] _SOByte = new byte[500];

            if (AppContext3.isBlazor == true)
            {
                AppContext3.Current.TryGetValue("TypeOfRates", out _SOByte);

            }
            else
            {
                AppContext2.Current.Session.TryGetValue("TypeOfRates", out _SOByte);

            }

            // Parsed as a base-10 integer. The value 1 selects schedule-of-rates and anything else
            // selects charge rates.
            int TypeOfRates = Convert.ToInt32(System.Text.Encoding.UTF8.GetString(_SOByte));



            var ccT = new controlsConfigTemp();

            bool? tempViewPermission = lds.viewPermission;


            bool j;

            // Example: TypeOfRates 1, mixed false, freemium true and layout visible true make
            // schedule-of-rates visible and charge-rates hidden, because the charge rule needs a
            // TypeOfRates other than 1. With both mixed and freemium false, both stay hidden
            // whatever the layout says.
            if (lds.tabName.Contains("ScheduleOfRatesExpander"))
            {
                tempViewPermission = (TypeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred == true || IsFreemium == true)) ? true : false;
                j = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && ((IsMixedTypeOfSubscriptionPreferred == true || IsFreemium == true) ? true : false);

            }
            else
            if (lds.tabName.Contains("ChargeRatesExpander"))
            {
                tempViewPermission = (TypeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred == true || IsFreemium == true)) ? true : false;

                j = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && ((IsMixedTypeOfSubscriptionPreferred == true || IsFreemium == true) ? true : false);

            }
            else
            {
                j = await UnionVisibilityRules(tempViewPermission, lds.IsVisible);
            }

            // The checkbox is disabled only for an explicit false permission, and null leaves it
            // enabled. IsEnabled follows the same value.
            ccT.IsVisibleCheckBoxEnabled = (tempViewPermission == false) ? false : true;
            ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
            ccT.IsVisible = j;
            return ccT;
        }


        /// <summary>
        /// Chooses the dialog animation: Zoom when true, SlideTop when false.
        /// </summary>
        [Parameter]
        public bool issub { get; set; }
        public Orders PageData { get; set; }

        /// <summary>
        /// Order ID from openDialog. It is passed as "selContact" to the estimate pages, used by
        /// the take-off canvas, and returned to the parent through dialogClosed.
        /// </summary>
        public long pageDataEntity { get; set; }

        public async void refreshTab(bool args)
        {


        }

        public bool rendertabs;

        /// <summary>
        /// JS interop handle to this component, created on first render and released on dispose.
        /// </summary>
        DotNetObjectReference<EstimatesDetails>? ObjectReference;
        private EditForm mainForm;
        private Syncfusion.Blazor.Popups.SfDialog? DialogObj;
        private SfSwitch<bool>? isEditingSw;

        /// <summary>
        /// Captured whenever canRenderTakeOff puts a TakeOffPage in the tree. The field is not
        /// cleared when that component is removed.
        /// </summary>
        TakeOffPage TakeOffPageDetailsPage;

        /// <summary>
        /// The parts page's "tackOffButon" callback. It hands off to listViewTakeOffClicked without
        /// waiting for it.
        /// </summary>
        public async void tackofButton(int? measureUnitType, long? orderItemID, int? measureUnitUnit, string itemName)
        {
            listViewTakeOffClicked(measureUnitType, orderItemID, measureUnitUnit, itemName);
        }

        /// <summary>
        /// The parts page's "ScaleButton" callback. unitID is passed by name because
        /// listViewScaleOnlyClicked takes itemName before it, and that keeps its default "".
        /// </summary>
        public async void scaleButton(int PageN, long DocID, string byteData, int _imageWidth, int _imageHeight, float? currentScale = null, int? unitID = null)
        {
            listViewScaleOnlyClicked(PageN, DocID, byteData, _imageWidth, _imageHeight, currentScale, unitID: unitID);
        }

        /// <summary>
        /// Controls whether TakeOffPage is part of the render tree. It is set true before opening a
        /// take-off, and set false on close unless the close says it is continuing.
        /// </summary>
        public bool canRenderTakeOff { get; set; }
        public void triggerSpinner(bool arg)
        {

        }
        /// <summary>
        /// Removes the take-off page from the tree on the next render.
        /// </summary>
        public async void listViewTakeOffClosedClicked()
        {
            canRenderTakeOff = false;
            StateHasChanged();



        }

        /// <summary>
        /// The parts page's "dialogClosed" callback. The parent is told with true before the dialog
        /// starts hiding.
        /// </summary>
        public async void closedD(bool args)
        {
            dialogClosed(pageDataEntity, true);
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// Opens the take-off page in scale-only mode. It first makes sure TakeOffPage is rendered,
        /// awaiting the rerender. Outside Android and iOS it then waits 1.5 s so the new component
        /// can come up before its methods are called. It then starts the canvas with only the order
        /// ID and scale flag, loads the page image without awaiting, and opens the take-off dialog.
        /// </summary>
        public async void listViewScaleOnlyClicked(int PageN, long docID, string byteData, int _imageWidth, int _imageHeight, float? currentScale = null, string itemName = "", int? unitID = null)
        {
            canRenderTakeOff = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1500);
            }
            await TakeOffPageDetailsPage.startCanvas(null, null, null, null, pageDataEntity, null, true, null, null, null, "", false);

            TakeOffPageDetailsPage.startCanvasAfterPage(true, byteData, PageN, _imageWidth, _imageHeight, docID, currentScale, true, false, "Description", unitID: unitID);

            await TakeOffPageDetailsPage.openDialog();
        }
        /// <summary>
        /// Trigger when click the list view on the dialog.
        /// </summary>
        /// <param name="args"></param>
        public async void listViewTakeOffClicked(int? unitofMeasureType, long? orderItemID, int? unitofMeasureUnit, string itemName)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            if (orderItemID != null)
            {
                if (this.canRenderTakeOff == false)
                {
                    canRenderTakeOff = true;
                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1500);
                    }
                }
                // This branch starts a fresh canvas for the item with the measure type, unit and
                // name, then opens the take-off dialog.
                if (TakeOffPageDetailsPage.dOpened == true)
                { await TakeOffPageDetailsPage.startCanvas(null, orderItemID.Value, unitofMeasureType, unitofMeasureUnit, pageDataEntity, null, false, null, null, null, itemName); await TakeOffPageDetailsPage.openDialog(); }
                else
                {
                    if (TakeOffPageDetailsPage.orderItemID == orderItemID)
                    {
                        await TakeOffPageDetailsPage.maxi();

                    }
                    else
                    {
                        await TakeOffPageDetailsPage.maxiLoad(orderItemID, null, null, null, unitofMeasureUnit, unitofMeasureType);

                    }
                }





            }
            else
            {
                if (this.canRenderTakeOff == false)
                {
                    canRenderTakeOff = true;
                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1500);
                    }
                }

                // Same decision without an item ID. The trailing true arguments go to startCanvas
                // and maxiLoad in place of an item.
                if (TakeOffPageDetailsPage.dOpened == true)
                {
                    await TakeOffPageDetailsPage.startCanvas(null, null, unitofMeasureType, unitofMeasureUnit, pageDataEntity, null, false, null, null, null, itemName, true); await TakeOffPageDetailsPage.openDialog();

                }
                else
                {
                    await TakeOffPageDetailsPage.maxiLoad(null, null, null, null, unitofMeasureUnit, unitofMeasureType, true);
                }

            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }

        /// <summary>
        /// Children's "expanderChanged" callback. It sends the new visibility, the layout ID and
        /// the first matching layout record (null if none) to PUT /SetLayout. The boolean reply is
        /// read but not used. The local layout list is left as it is until checkChanged fetches it
        /// again.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {
            var findT = currentCompanyLayoutInfo.Where(x => x.LayoutID == LayoutID);
            var ld = new setLayoutData
            {
                layoutID = LayoutID,
                isVisible = isVisible,
                CLI = findT.FirstOrDefault()
            };

            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/SetLayout", ld, options);
            await response.Content.ReadFromJsonAsync<bool>(options);
        }


        /// <summary>
        /// Handles the Configure Screen switch. It records the editing state, reloads the layout
        /// records for panel 13, recomputes all visibility flags and rerenders, so the tabs reflect
        /// the saved layout.
        /// </summary>
        public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            currentCompanyLayoutInfo = await System.Net.Http.Json.HttpClientJsonExtensions.GetFromJsonAsync<List<Companies_LayoutInfo>>(_httpClient, "/GetLayouts?panelID=13", options);

            await runCheckVisOnAll();
            StateHasChanged();


        }
        public bool Checked { get; set; } = true;

        /// <summary>
        /// On platforms other than Android and iOS, in-app navigation is blocked unless the target
        /// contains "estimateslist", "invoiceslist" or "blob.core.windows.net", or equals the base
        /// URI. The checks are case-sensitive. Example: base + "estimateslist?id=5" is allowed,
        /// while base + "jobs" is prevented. On Android and iOS nothing is blocked.
        /// </summary>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                if (!context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.BaseUri) && !context.TargetLocation.Contains("blob.core.windows.net"))
                {
                    context.PreventNavigation();
                }
            }


        }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Builds the whole view in code. The helpers below open a region at their given sequence,
        /// so sequence numbers inside each region can restart at 0 while the diff stays stable
        /// between renders. Tab content is composed from RenderFragments that read the current
        /// fields at render time, so a field change followed by StateHasChanged updates the
        /// children's parameters.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // On Android and iOS tabs load dynamically and overflow into a popup. Elsewhere
            // content loads on demand and the header scrolls.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            RenderFragment tabHeader(string text) => headerBuilder =>
            {
                headerBuilder.OpenComponent<TabHeader>(0);
                headerBuilder.AddAttribute(1, "Text", text);
                headerBuilder.CloseComponent();
            };

            // Wraps tab content in three named cascades: "configItems" (ccT), "_isEditing", and
            // "layoutID" set to an empty string. Children read them by these names, so renaming
            // any of them breaks the link.
            RenderFragment withLayoutCascades(RenderFragment content) => configBuilder =>
            {
                configBuilder.OpenComponent<CascadingValue<controlsConfigTemp>>(0);
                configBuilder.AddAttribute(1, "Value", ccT);
                configBuilder.AddAttribute(2, "Name", "configItems");
                configBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(editingBuilder =>
                {
                    editingBuilder.OpenComponent<CascadingValue<bool>>(0);
                    editingBuilder.AddAttribute(1, "Value", _isEditing);
                    editingBuilder.AddAttribute(2, "Name", "_isEditing");
                    editingBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(layoutBuilder =>
                    {
                        layoutBuilder.OpenComponent<CascadingValue<string>>(0);
                        layoutBuilder.AddAttribute(1, "Value", string.Empty);
                        layoutBuilder.AddAttribute(2, "Name", "layoutID");
                        layoutBuilder.AddAttribute(3, "ChildContent", content);
                        layoutBuilder.CloseComponent();
                    }));
                    editingBuilder.CloseComponent();
                }));
                configBuilder.CloseComponent();
            };

            // Adds one TabItem inside its own region. The id and CssClass attributes are set only
            // when not null, the header and the cascaded content are attached, and the TabItem is
            // handed to captureTab.
            void addTab(RenderTreeBuilder tabsBuilder, int sequence, string headerText, bool visible, string cssClass, string id, RenderFragment content, Action<TabItem> captureTab)
            {
                tabsBuilder.OpenRegion(sequence);
                tabsBuilder.OpenComponent<TabItem>(0);
                if (id != null)
                {
                    tabsBuilder.AddAttribute(1, "id", id);
                }
                tabsBuilder.AddAttribute(2, "Visible", visible);
                if (cssClass != null)
                {
                    tabsBuilder.AddAttribute(3, "CssClass", cssClass);
                }
                tabsBuilder.AddAttribute(4, "ChildContent", tabHeader(headerText));
                tabsBuilder.AddAttribute(5, "ContentTemplate", withLayoutCascades(content));
                tabsBuilder.AddComponentReferenceCapture(6, value => captureTab((TabItem)value));
                tabsBuilder.CloseComponent();
                tabsBuilder.CloseRegion();
            }

            // Adds the overlay spinner and captures it into SpinnerObj. In the estimate layout it
            // sits beside the tab control, and in the request layout it sits inside the tab's
            // content.
            void addSpinner(RenderTreeBuilder target, int sequence)
            {
                target.OpenRegion(sequence);
                target.OpenComponent<SfSpinner>(0);
                target.AddAttribute(1, "Size", "80");
                target.AddAttribute(2, "ZIndex", "100001");
                target.AddAttribute(3, "CssClass", "e-spin-overlay overlaybg");
                target.AddAttribute(4, "ChildContent", (RenderFragment)(spinnerBuilder =>
                {
                    spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
                    spinnerBuilder.AddAttribute(1, "Template", (RenderFragment)(templateBuilder =>
                    {
                        templateBuilder.OpenComponent<CubeLoader>(0);
                        templateBuilder.CloseComponent();
                    }));
                    spinnerBuilder.CloseComponent();
                }));
                target.AddComponentReferenceCapture(5, value => SpinnerObj = (SfSpinner)value);
                target.CloseComponent();
                target.CloseRegion();
            }

            // Turns off tab switch animations and wires the tab events to Select, Selected,
            // Created, Added and Adding.
            void addTabBehaviour(RenderTreeBuilder target, int sequence)
            {
                target.OpenRegion(sequence);
                target.OpenComponent<TabAnimationSettings>(0);
                target.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<TabAnimationPrevious>(0);
                    animationBuilder.AddAttribute(1, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<TabAnimationNext>(2);
                    animationBuilder.AddAttribute(3, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();
                }));
                target.CloseComponent();
                target.OpenComponent<TabEvents>(2);
                target.AddAttribute(3, "Selecting", EventCallback.Factory.Create<SelectingEventArgs>(this, Select));
                target.AddAttribute(4, "Selected", EventCallback.Factory.Create<SelectEventArgs>(this, Selected));
                target.AddAttribute(5, "Created", EventCallback.Factory.Create<object>(this, Created));
                target.AddAttribute(6, "Added", EventCallback.Factory.Create<AddEventArgs>(this, Added));
                target.AddAttribute(7, "Adding", EventCallback.Factory.Create<AddEventArgs>(this, Adding));
                target.CloseComponent();
                target.CloseRegion();
            }

            // Builds a generic tab screen with the shared identity, the layout ID as "PanelGUID",
            // its "O" visibility flag and the common callbacks. "fieldUpdatedCasc" is added only
            // when withFieldUpdate is true, which the Notes tab passes as false.
            RenderFragment genericScreen<TScreen>(string panelGUID, bool isVisExp, bool withFieldUpdate, Action<TScreen> captureScreen) where TScreen : IComponent => screenBuilder =>
            {
                screenBuilder.OpenComponent<TScreen>(0);
                if (withFieldUpdate)
                {
                    screenBuilder.AddAttribute(1, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
                }
                screenBuilder.AddAttribute(2, "PanelGUID", panelGUID);
                screenBuilder.AddAttribute(3, "selContact", genericPageData);
                screenBuilder.AddAttribute(4, "ExpanderChangedd", IsExpander);
                screenBuilder.AddAttribute(5, "isVisExp", isVisExp);
                screenBuilder.AddAttribute(6, "expanderChanged", new Action<bool, string>(expanderCh));
                screenBuilder.AddAttribute(7, "tabRefresh", new Action<bool>(refreshTab));
                screenBuilder.AddComponentReferenceCapture(8, value => captureScreen((TScreen)value));
                screenBuilder.CloseComponent();
            };

            // Parts page content. "countests" is added only in the estimate layout (withCount
            // true). The page also gets the callbacks that drive the take-off page and tab
            // switching.
            RenderFragment partsContent(bool withCount) => partsBuilder =>
            {
                partsBuilder.OpenComponent<EstimatesPartsPage>(0);
                partsBuilder.AddAttribute(1, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
                partsBuilder.AddAttribute(2, "continueToChangeTab", new Action<bool, int>(continueToChangeTab));
                partsBuilder.AddAttribute(3, "PanelGUID", "086A5DD8-5D57-4EBE-AA4D-D0DE749D78FF");
                partsBuilder.AddAttribute(4, "dialogClosed", new Action<bool>(closedD));
                partsBuilder.AddAttribute(5, "selContact", pageDataEntity);
                partsBuilder.AddAttribute(6, "ExpanderChangedd", IsExpander);
                partsBuilder.AddAttribute(7, "isVisExp", EstimatePartsPageTabRefVisO);
                partsBuilder.AddAttribute(8, "expanderChanged", new Action<bool, string>(expanderCh));
                partsBuilder.AddAttribute(9, "tabRefresh", new Action<bool>(refreshTab));
                partsBuilder.AddAttribute(10, "tackOffButon", new Action<int?, long?, int?, string>(tackofButton));
                partsBuilder.AddAttribute(11, "ScaleButton", new Action<int, long, string, int, int, float?, int?>(scaleButton));
                partsBuilder.AddAttribute(12, "maxiClick", new Action<bool>(clickFab));
                partsBuilder.AddAttribute(13, "closiClick", new Action<bool>(clickClose));
                if (withCount)
                {
                    partsBuilder.AddAttribute(14, "countests", estscounnt);
                }
                partsBuilder.AddComponentReferenceCapture(15, value => estimatesPartsPage = (EstimatesPartsPage)value);
                partsBuilder.CloseComponent();
            };

            // Details page content, wired to the clone, delete, type, property and address
            // callbacks that this component routes on.
            RenderFragment detailsContent = detailsBuilder =>
            {
                detailsBuilder.OpenComponent<EstimatesDetailsPage>(0);
                detailsBuilder.AddAttribute(1, "startSpinner", new Action<bool>(triggerSpinner));
                detailsBuilder.AddAttribute(2, "callClone", new Action<bool, long?>(callClone));
                detailsBuilder.AddAttribute(3, "callDelete", new Action<bool, long?>(callDelete));
                detailsBuilder.AddAttribute(4, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
                detailsBuilder.AddAttribute(5, "typeChange", new Action<bool>(typeChanged));
                detailsBuilder.AddAttribute(6, "propChange", new Action<bool>(propChange));
                detailsBuilder.AddAttribute(7, "addressChanged", new Action<bool>(changedAddress));
                detailsBuilder.AddAttribute(8, "PanelGUID", "475AFAC1-320F-4CC5-8F7F-5064FEEB5EB9");
                detailsBuilder.AddAttribute(9, "selContact", pageDataEntity);
                detailsBuilder.AddAttribute(10, "ExpanderChangedd", IsExpander);
                detailsBuilder.AddAttribute(11, "isVisExp", DetailsTabRefVisO);
                detailsBuilder.AddAttribute(12, "expanderChanged", new Action<bool, string>(expanderCh));
                detailsBuilder.AddAttribute(13, "tabRefresh", new Action<bool>(refreshTab));
                detailsBuilder.AddAttribute(14, "countests", estscounnt);
                detailsBuilder.AddComponentReferenceCapture(15, value => estimatesDetailsPage = (EstimatesDetailsPage)value);
                detailsBuilder.CloseComponent();
            };

            RenderFragment addressContent = addressBuilder =>
            {
                addressBuilder.OpenComponent<EstimatesAddressPage>(0);
                addressBuilder.AddAttribute(1, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
                addressBuilder.AddAttribute(2, "PanelGUID", "5C0E8916-D678-4283-85A3-6FF89981D031");
                addressBuilder.AddAttribute(3, "selContact", pageDataEntity);
                addressBuilder.AddAttribute(4, "ExpanderChangedd", IsExpander);
                addressBuilder.AddAttribute(5, "isVisExp", AddressTabRefVisO);
                addressBuilder.AddAttribute(6, "expanderChanged", new Action<bool, string>(expanderCh));
                addressBuilder.AddAttribute(7, "tabRefresh", new Action<bool>(refreshTab));
                addressBuilder.AddComponentReferenceCapture(8, value => estimatesAddressPage = (EstimatesAddressPage)value);
                addressBuilder.CloseComponent();
            };

            RenderFragment spareFieldsContent = spareBuilder =>
            {
                spareBuilder.OpenComponent<EstimatesSpareFieldsPage>(0);
                spareBuilder.AddAttribute(1, "startSpinner", new Action<bool>(triggerSpinner));
                spareBuilder.AddAttribute(2, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
                spareBuilder.AddAttribute(3, "PanelGUID", "25E37B6E-C0F8-43BC-AA47-68CDDA4EB80B");
                spareBuilder.AddAttribute(4, "selContact", pageDataEntity);
                spareBuilder.AddAttribute(5, "ExpanderChangedd", IsExpander);
                spareBuilder.AddAttribute(6, "isVisExp", SpareFieldsTabRefVisO);
                spareBuilder.AddAttribute(7, "expanderChanged", new Action<bool, string>(expanderCh));
                spareBuilder.AddAttribute(8, "tabRefresh", new Action<bool>(refreshTab));
                spareBuilder.AddComponentReferenceCapture(9, value => estimatesSpareFieldsPage = (EstimatesSpareFieldsPage)value);
                spareBuilder.CloseComponent();
            };

            // Asks for confirmation before leaving the app and filters in-app navigation through
            // OnBeforeInternalNavigation.
            builder.OpenComponent<NavigationLock>(0);
            builder.AddAttribute(1, "ConfirmExternalNavigation", true);
            builder.AddAttribute(2, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, OnBeforeInternalNavigation));
            builder.CloseComponent();

            // The take-off page is rendered outside the dialog, only while canRenderTakeOff is
            // true.
            if (canRenderTakeOff)
            {
                builder.OpenComponent<TakeOffPage>(3);
                builder.AddAttribute(4, "dialogClosed", new Action<float?, long?, bool?, bool?, bool?>(takeOffsPageDialogClosedAlert));
                builder.AddAttribute(5, "dialogClosedForUplodd", new Action<bool, long?>(takeOffsPageDialogClosedAlertFU));
                builder.AddAttribute(6, "dialogMinim", new Action<bool>(dialogMinims));
                builder.AddComponentReferenceCapture(7, value => TakeOffPageDetailsPage = (TakeOffPage)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<SfDialog>(8);
            builder.AddAttribute(9, "ZIndex", zindex);
            builder.AddAttribute(10, "CssClass", margin);
            // The dialog starts hidden, and openDialog opens it with ShowAsync.
            builder.AddAttribute(11, "Visible", false);
            builder.AddAttribute(12, "IsModal", true);
            builder.AddAttribute(13, "ShowCloseIcon", true);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogAnimationSettings>(15);
                dialogBuilder.AddAttribute(16, "Effect", issub ? animationEffect : DialogEffect.SlideTop);
                dialogBuilder.AddAttribute(17, "Duration", 400d);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogEvents>(21);
                dialogBuilder.AddAttribute(22, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClosed));
                dialogBuilder.AddAttribute(23, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, diaOnClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(25);
                // The header shows "Request - " plus the name in request mode, and "Estimate - "
                // plus the order ID otherwise.
                dialogBuilder.AddAttribute(26, "Header", (RenderFragment)(headerBuilder =>
                {
                    if (isReq == true)
                    {
                        headerBuilder.OpenElement(27, "div");
                        headerBuilder.AddAttribute(28, "style", "text-align: left;");
                        headerBuilder.AddContent(29, "Request - ");
                        headerBuilder.AddContent(30, pageDataNameUDR);
                        headerBuilder.CloseElement();
                    }
                    else
                    {
                        headerBuilder.OpenElement(31, "div");
                        headerBuilder.AddAttribute(32, "style", "text-align: left;");
                        headerBuilder.AddContent(33, "Estimate - ");
                        headerBuilder.AddContent(34, pageDataNameOrderID);
                        headerBuilder.CloseElement();
                    }
                }));
                dialogBuilder.AddAttribute(35, "Content", (RenderFragment)(contentBuilder =>
                {
                    if (isConfig)
                    {
                        contentBuilder.OpenElement(36, "div");
                        contentBuilder.AddAttribute(37, "class", "row mt-1 mb-3 ml-1");
                        contentBuilder.OpenElement(38, "div");
                        contentBuilder.AddAttribute(39, "class", "col-md");
                        contentBuilder.AddMarkupContent(40, "<span class=\"mr-2\"> Configure Screen </span> ");
                        contentBuilder.OpenComponent<SfSwitch<bool>>(41);
                        contentBuilder.AddAttribute(42, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, checkChanged));
                        contentBuilder.AddAttribute(43, "Name", "isEditing");
                        contentBuilder.AddComponentReferenceCapture(44, value => isEditingSw = (SfSwitch<bool>)value);
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                        contentBuilder.CloseElement();
                    }

                    // Before openDialog runs, only the optional config switch renders, so no tab,
                    // child page or Created event exists yet.
                    if (!CanRenderDetails)
                    {
                        return;
                    }

                    if (isReq != true)
                    {
                        addSpinner(contentBuilder, 45);

                        // Zero-size input bound to hidval. Created focuses it.
                        contentBuilder.OpenComponent<InputText>(54);
                        contentBuilder.AddAttribute(55, "class", "invi");
                        contentBuilder.AddAttribute(56, "Value", hidval);
                        contentBuilder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => hidval = value));
                        contentBuilder.AddAttribute(58, "ValueExpression", (Expression<Func<string>>)(() => hidval));
                        contentBuilder.AddComponentReferenceCapture(59, value => inputTextForFocus = (InputText)value);
                        contentBuilder.CloseComponent();

                        contentBuilder.OpenComponent<SfTab>(60);
                        contentBuilder.AddAttribute(61, "LoadOn", isMobile ? ContentLoad.Dynamic : ContentLoad.Demand);
                        contentBuilder.AddAttribute(62, "OverflowMode", isMobile ? OverflowMode.Popup : OverflowMode.Scrollable);
                        contentBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(tabBuilder =>
                        {
                            addTabBehaviour(tabBuilder, 64);

                            tabBuilder.OpenComponent<TabItems>(79);
                            tabBuilder.AddAttribute(80, "ChildContent", (RenderFragment)(itemsBuilder =>
                            {
                                // Materials uses only its own flag, so configure mode does not
                                // force it visible. Details carries the element id "mainDialogs".
                                addTab(itemsBuilder, 0, "Materials", EstimatePartsPageTabRefVis, "maintabs", null, partsContent(true), tab => EstimatePartsPageTabRef = tab);
                                addTab(itemsBuilder, 1, "Details", _isEditing || DetailsTabRefVis, "maintabs", "mainDialogs", detailsContent, tab => DetailsTabRef = tab);
                                addTab(itemsBuilder, 2, "Location", _isEditing || AddressTabRefVis, null, null, addressContent, tab => AddressTabRef = tab);
                                addTab(itemsBuilder, 3, "Documents", _isEditing || DocumentsTabRefVis, "TabLayout", null,
                                    genericScreen<GenericDocumentsPage<GenericPass>>("17B75EE9-2EE9-4AF9-AC1F-93E7C922BD12", DocumentsTabRefVisO, true, page => contactsDocumentsPage = page),
                                    tab => DocumentsTabRef = tab);
                                addTab(itemsBuilder, 4, "Reminders", _isEditing || RemidersTabRefVis, null, null,
                                    genericScreen<GenericRemindersPage<GenericPass>>("FC6CBF0A-76E8-4CEB-B57A-10DC6C398EE1", RemidersTabRefVisO, true, page => contactsRemindersPage = page),
                                    tab => RemidersTabRef = tab);
                                addTab(itemsBuilder, 5, "Notes", _isEditing || NotesTabRefVis, null, null,
                                    genericScreen<GenericNotesPage<GenericPass>>("4983A8E8-98A0-49F4-87C5-034C22D60181", NotesTabRefVisO, false, page => contactsNotesPage = page),
                                    tab => NotesTabRef = tab);
                                addTab(itemsBuilder, 6, "Companies", _isEditing || HierarchyTabRefVis, null, null,
                                    genericScreen<GenericHierarchyPage<GenericPass>>("095C6F75-E8F4-4415-9B56-1655FE1CBB12", HierarchyTabRefVisO, true, page => hierarchyDetailsPage = page),
                                    tab => HierarchyTabRef = tab);
                                addTab(itemsBuilder, 7, "Spare Fields", _isEditing || SpareFieldsTabRefVis, null, null, spareFieldsContent, tab => SpareFieldsTabRef = tab);
                                addTab(itemsBuilder, 8, "Audit Log", _isEditing || HistoryTabRefVis, null, null,
                                    genericScreen<GenericHistoryPage<GenericPass>>("5FD63365-5502-4525-8691-51A626022B19", HistoryTabRefVisO, true, page => contactsHistoryPage = page),
                                    tab => HistoryTabRef = tab);
                            }));
                            tabBuilder.CloseComponent();
                        }));
                        // The same field is captured in both branches, so InventoryTab always
                        // refers to the tab control that is currently rendered.
                        contentBuilder.AddComponentReferenceCapture(359, value => InventoryTab = (SfTab)value);
                        contentBuilder.CloseComponent();
                    }
                    else
                    {
                        // Request layout with four tabs, always scrolling its header.
                        contentBuilder.OpenComponent<SfTab>(360);
                        contentBuilder.AddAttribute(361, "LoadOn", isMobile ? ContentLoad.Dynamic : ContentLoad.Demand);
                        contentBuilder.AddAttribute(362, "OverflowMode", OverflowMode.Scrollable);
                        contentBuilder.AddAttribute(363, "ChildContent", (RenderFragment)(tabBuilder =>
                        {
                            addSpinner(tabBuilder, 364);
                            addTabBehaviour(tabBuilder, 374);

                            tabBuilder.OpenComponent<TabItems>(389);
                            tabBuilder.AddAttribute(390, "ChildContent", (RenderFragment)(itemsBuilder =>
                            {
                                addTab(itemsBuilder, 0, "Costings", EstimatePartsPageTabRefVis, null, null, partsContent(false), tab => EstimatePartsPageTabRef = tab);
                                addTab(itemsBuilder, 1, "Documents", _isEditing || DocumentsTabRefVis, "TabLayout", null,
                                    genericScreen<GenericDocumentsPage<GenericPass>>("17B75EE9-2EE9-4AF9-AC1F-93E7C922BD12", DocumentsTabRefVisO, true, page => contactsDocumentsPage = page),
                                    tab => DocumentsTabRef = tab);
                                addTab(itemsBuilder, 2, "Notes", _isEditing || NotesTabRefVis, null, null,
                                    genericScreen<GenericNotesPage<GenericPass>>("4983A8E8-98A0-49F4-87C5-034C22D60181", NotesTabRefVisO, false, page => contactsNotesPage = page),
                                    tab => NotesTabRef = tab);
                                addTab(itemsBuilder, 3, "Audit Log", _isEditing || HistoryTabRefVis, null, null,
                                    genericScreen<GenericHistoryPage<GenericPass>>("5FD63365-5502-4525-8691-51A626022B19", HistoryTabRefVisO, true, page => contactsHistoryPage = page),
                                    tab => HistoryTabRef = tab);
                            }));
                            tabBuilder.CloseComponent();
                        }));
                        contentBuilder.AddComponentReferenceCapture(512, value => InventoryTab = (SfTab)value);
                        contentBuilder.CloseComponent();
                    }
                }));
                dialogBuilder.CloseComponent();

                // Positions the dialog at the top right.
                dialogBuilder.OpenComponent<DialogPositionData>(514);
                dialogBuilder.AddAttribute(515, "X", "right");
                dialogBuilder.AddAttribute(516, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(517, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            // Global styles that are active while this component is rendered. They hide page
            // overflow on html and body, size the tab area, style the dialog classes and make the
            // "invi" input invisible.
            builder.AddMarkupContent(519, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


.maintabs .e-tab-wrap .e-text-wrap .e-tab-text {
    font-size: 14px !important;

  text-align: center;
  -webkit-animation: glow 1s ease-in-out infinite alternate;
  -moz-animation: glow 1s ease-in-out infinite alternate;
  animation: glow 1s ease-in-out infinite alternate;
}



@-webkit-keyframes glow {
  from {
            text-shadow: 0 0 0.3px #4caf50, 0 0 0.5px #4caf50, 0 0 0.7px #4caf50, 0 0 1px #4caf50, 0 0 2px #4caf50, 0 0 3px #4caf50, 0 0 4px #4caf50;
  }
  to {
            text-shadow: 0 0 0.3px #4caf50, 0 0 1px #4caf50, 0 0 1.5px #4caf50, 0 0 3px #4caf50, 0 0 4px #4caf50, 0 0 6px #4caf50, 0 0 8px #4caf50
  }
}

    .DDialogClassEst .e-dlg-header-content {
        background-color: #237bc5 !important;
        border-bottom-right-radius: 17px;
        margin: 4px;
    }


    .e-tab > .e-content {
        height: calc(100% - -20px);
        overflow-y: auto !important;
        overflow-x: hidden;
    }

    .e-tab {
        height: calc(100% - 66px) !important;
    }

    tempInvis {
        visibility: hidden;
    }

    .DDialogClassEst {
        margin-left: 1px;
        margin-right: 2px;
        height: 100%;
        max-height:none !important;
    }


    .DDialogClassEstSub {
        margin-left: 10px;
        width: calc(100% - 40px) !important;
        margin-right: 10px;
        margin-top: 10px;
        top: 10px !important;
        height: 100%;
         max-height:none !important;
    }

    .invi{
        width: 0px !important;
        height: 0px !important;
        visibility: hidden;
        padding: 0px !important;
        border: none;
        display: block;
    line-height: 0px;

    }


        .overlaybg{
 background-color: #42424255 !important;
 height:110%;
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
</style>");
        }

        /// <summary>
        /// Releases the interop reference and tells the parent with true. DisposeAsync does the
        /// same, so the parent gets the notification from whichever runs, and twice if both do.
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
    }
}
