/*
 * Shows a customer record in a modal dialog with a tab strip of sub-pages: details, hierarchy,
 * address, properties, sales, linked items, spare fields, documents, reminders, notes, calls and
 * history. A parent opens it through openDialog with an entity ID and name. That call builds the
 * GenericPass handed to the generic sub-pages, reads an isConfig flag from browser local storage
 * when present, and then shows the dialog. When the tab control is created, or the editing switch
 * changes, runCheckVisOnAll recomputes two sets of per-tab visibility flags. Each flag combines
 * the tab's stored layout entry, a permission value and session subscription settings through
 * UpdateExpanderVisibilityNew and UnionVisibilityRules. Closing, cloning and deleting are reported
 * to the parent through Action parameters, and disposal releases the JS object reference and
 * raises dialogDisposed.
 */
using Blazored.LocalStorage;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;


using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection.Metadata;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
    [Route("/CRM/CustomerPages/CustomersDetails")]
    public partial class CustomersDetails : ComponentBase, IDisposable, IAsyncDisposable
    {



        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render and disposed by DisposeOld,
        /// DisposeAsync and Dispose; it stays null until that first render has run.
        /// </summary>
        private DotNetObjectReference<CustomersDetails> ObjectReference;
        private EditForm? mainForm;
        private SfDialog? DialogObj;
        private SfSwitch<bool> isEditingSw;
        private CustomersDetailsPage? customersDetailsPage;
        /// <summary>
        /// The generic sub-pages are typed on GenericPass, the same type as genericPageData, which
        /// openDialog rebuilds for each customer.
        /// </summary>
        private GenericHierarchyPage<GenericPass>? hierarchyDetailsPage;
        private CustomersAddressPage? customersAddressPage;
        private CustomersPropertiesDetailsPage? customersPropertiesDetailsPage;
        private CustomersSalesPage? customersSalesPage;
        private CustomersLinkedItemsPage? customersLinkedItemsPage;
        private CustomersSpareFieldsPage? customersSpareFieldsPage;
        private GenericDocumentsPage<GenericPass>? contactsDocumentsPage;
        private GenericRemindersPage<GenericPass>? contactsRemindersPage;
        private GenericNotesPage<GenericPass>? contactsNotesPage;
        private GenericCallsPage<GenericPass>? contactsCallsPage;
        private GenericHistoryPage<GenericPass>? contactsHistoryPage;
        private DropDownListField<MiniTaxCodes>? TaxCodeDD;
        [Parameter]
        public double zindex { get; set; } = 998;
        [Parameter]
        public string? margin { get; set; } = "CustDDialogClass";
        private DialogEffect animationEffect = DialogEffect.Zoom;
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };

        public SfButton CancelBtn = new SfButton() { Content = "No" };

        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService? httpService { get; set; }
        [Inject]
        private HttpClient? _httpClient { get; set; }


        /// <summary>
        /// openDialog sets this back to true each time the dialog is opened.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;

        #region Parameters Area
        /// <summary>
        /// Layout entries keyed by LayoutID, which the visibility checks and expanderCh look up.
        /// checkChanged replaces the cascaded list with a freshly fetched one. If the list is null,
        /// the lookups throw and runCheckVisOnAll leaves the remaining flags unchanged.
        /// </summary>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")] private List<Companies_LayoutInfo>? currentCompanyLayoutInfo { get; set; }




        /// <summary>
        /// Must be supplied by the parent: callClone invokes it without a null check, always
        /// passing true along with the order ID.
        /// </summary>
        [Parameter]
        public Action<bool, int?>? callClones { get; set; } = null!;

        /// <summary>
        /// Must be supplied by the parent: callDelete invokes it without a null check, always
        /// passing true along with the order ID.
        /// </summary>
        [Parameter]
        public Action<bool, int?>? callDeletes { get; set; } = null!;

        /// <summary>
        /// Receives pageDataEntity, the ID given to openDialog. It is invoked without a null check
        /// from closedD, diaClosed and OnOKClick.
        /// </summary>
        [Parameter]
        public Action<int>? dialogClosed { get; set; } = null!;

        /// <summary>
        /// Optional, unlike the other callbacks: Dispose and DisposeAsync check it for null before
        /// invoking it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogDisposed { get; set; } = null!;

        [Parameter]
        public bool issub { get; set; }

        /// <summary>
        /// Supplies the permission values that runCheckVisOnAll passes into each tab's visibility
        /// check.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; } = null!;

        public bool isLoaded { get; set; }

        public Customers PageData { get; set; }

        #endregion Parameters Area

        #region Functions
        [Inject] public ILocalStorageService localStorage { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        /// <summary>
        /// The customer ID from the latest openDialog call, reported back to the parent whenever
        /// the dialog closes.
        /// </summary>
        public int pageDataEntity = 0;
        /// <summary>
        /// Built in openDialog with the customer ID and the Customers type, so the generic tab
        /// pages can work for any entity type.
        /// </summary>
        public GenericPass genericPageData;
        public string pageDataName;
        private SfTab? mainTab;
        private TabItem? DetailsTabRef, HierarchyTabRef, AddressTabRef, PropertiesTabRef, SalesTabRef, SpareFieldsTabRef, LinkedTabRef, DocumentsTabRef = null!, RemidersTabRef, NotesTabRef, CallsTabRef, HistoryTabRef = null!;
        public SfTab? CustomersTab = null!;

        private SfSpinner? SpinnerObj;
        /// <summary>
        /// Set from the editing switch in checkChanged before visibility is recomputed, so
        /// SetExpanderVisibility sees the new mode.
        /// </summary>
        private bool _isEditing { get; set; }
        /// <summary>
        /// Only overwritten when local storage holds an "isConfig" key; otherwise it keeps its
        /// current value, which starts as false.
        /// </summary>
        public bool isConfig { get; set; }
        public controlsConfigTemp ccT { get; set; }
        [Parameter]
        public Action<bool> fieldUpdatedCascToList { get; set; } = null!;

        public void triggerSpinner(bool arg)
        {

        }

        /// <summary>
        /// On platforms other than Android and iOS, cancels internal navigation unless the target
        /// is an estimates or invoices list, the root "/", the base URI or a blob storage URL. On
        /// mobile, nothing is blocked.
        /// </summary>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                // string.Contains and Equals compare ordinally and case-sensitively. A target
                // ending in "estimateslist" passes, but one ending in "EstimatesList" or
                // "/CRM/CustomerPages/CustomersDetails" is prevented.
                if (!context.TargetLocation.Contains("estimateslist") &&
                !context.TargetLocation.Contains("invoiceslist") &&
                !context.TargetLocation.Equals("/") &&
                !context.TargetLocation.Equals(Navigation.BaseUri) &&
                !context.TargetLocation.Contains("blob.core.windows.net"))
                {
                    context.PreventNavigation();
                }

            }
        }

        /// <summary>
        /// Ignores its argument and always forwards true to the parent list.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList(true);
        }
        /// <summary>
        /// Prepares the shared page state before showing the dialog, so the sub-pages render
        /// against the new customer ID. ShowAsync is awaited last, after the local-storage read.
        /// </summary>
        public async Task openDialog(int cc, string nameC)
        {




            CanRenderDetails = true;
            pageDataName = nameC;
            pageDataEntity = cc;
            genericPageData = new GenericPass()
            {
                ID = cc,
                Type = typeof(mibetix.shared.ModelsCore.Customers)
            };
            IsExpander = true;


            // Checking for the key first avoids reading an absent setting. StateHasChanged runs
            // only when the key exists.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                var setting = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = setting;
                StateHasChanged();
            }
            await this.DialogObj.ShowAsync();
        }

        /// <summary>
        /// An async void event handler: the switch's caller cannot await it, and any exception
        /// after the first await is not returned to that caller.
        /// </summary>
        public async void checkChanged(ChangeEventArgs<bool> args)
        {

            // Must be assigned before runCheckVisOnAll, because SetExpanderVisibility reads it.
            _isEditing = args.Checked;
            await httpService!.setToken();

            // The interpolation inserts the constant 1, so the request is always
            // "/GetLayouts?panelID=1". Preserve reference handling reads $id and $ref metadata,
            // and case-sensitive matching means JSON property names must match exactly.
            this.currentCompanyLayoutInfo = await _httpClient!.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID={1}", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            await runCheckVisOnAll();

            StateHasChanged();
        }

        public async void refreshTab(bool args)
        {
        }


        /// <summary>
        /// Sends the changed visibility for one layout entry to "/SetLayout". The entry found here
        /// may be null when no LayoutID matches, in which case CLI goes out as null. The boolean
        /// reply is read into b but the local layout list is not updated; it is refreshed by the
        /// fetch in checkChanged.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {
            var CLI = this.currentCompanyLayoutInfo.FirstOrDefault(x => x.LayoutID == LayoutID);
            setLayoutData? ld = new setLayoutData()
            {
                layoutID = LayoutID,
                isVisible = isVisible,
                CLI = CLI
            };
            await httpService!.setToken();
            var response = await _httpClient!.PutAsJsonAsync("/SetLayout", ld, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            bool b = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

        }

        /// <summary>
        /// Only an explicit false hides, and null counts as allowed. In edit mode the layout flag
        /// is ignored and only the permission matters. Examples: (true, false) gives false; (true,
        /// false, isEditing: true) gives true; (null, null) gives true. It contains no await, so it
        /// completes synchronously.
        /// </summary>
        public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            if (isEditing == true)
            {
                if(viewPermission == false)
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
                if (layoutInfoVisibility == false)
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
        /// Reads three session values stored as UTF-8 text and turns them into a controlsConfigTemp
        /// for one tab. The 500-byte arrays are always replaced by the out arguments. A missing key
        /// leaves null, which Encoding.GetString rejects, and text that is not "True"/"False" or an
        /// integer makes Convert throw.
        /// </summary>
        public async Task<controlsConfigTemp?> UpdateExpanderVisibilityNew(updateExpVisNew lds)
        {
            #region Get Session or Cookie
            Byte[] SetSubs = new Byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out SetSubs);
            else
                AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out SetSubs);

            // Convert.ToBoolean(string) accepts "True" or "False" in any letter case.
            bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(Encoding.UTF8.GetString(SetSubs));

            Byte[] IsF = new Byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("IsFreemium", out IsF);
            else
                AppContext2.Current.Session.TryGetValue("IsFreemium", out IsF);

            bool IsFreemium = Convert.ToBoolean(Encoding.UTF8.GetString(IsF));

            Byte[] TOR = new Byte[500];
            if (AppContext3.isBlazor)
                AppContext3.Current.TryGetValue("TypeOfRates", out TOR);
            else
                AppContext2.Current.Session.TryGetValue("TypeOfRates", out TOR);

            int TypeOfRates = Convert.ToInt32(Encoding.UTF8.GetString(TOR));
            #endregion Get Session or Cookie
            controlsConfigTemp ccT = new controlsConfigTemp();





            // UnionVisibilityRules is called here without isEditing, so the stored layout flag
            // always counts in this method.
            bool? tempViewPermission = lds.viewPermission;
            // Tab names are matched with Contains. For the two rate tabs, the incoming
            // viewPermission is replaced by a value derived from the session settings.
            if (lds.tabName.Contains("ScheduleOfRatesExpander"))
            {
                // Example: with TypeOfRates = 1, mixed = false and freemium = true, this tab gets
                // permission true, while the charge-rates branch gets false. That false disables
                // the checkbox and forces IsVisible to false.
                tempViewPermission = TypeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                // The checkbox is enabled unless permission is explicitly false, so a null
                // permission leaves it enabled.
                ccT.IsVisibleCheckBoxEnabled = !(tempViewPermission == false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                ccT.IsVisible = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else if (lds.tabName.Contains("ChargeRatesExpander"))
            {
                // The complement of the schedule-of-rates rule on TypeOfRates. Both rate tabs are
                // hidden when neither the mixed nor the freemium flag is set.
                tempViewPermission = TypeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                ccT.IsVisibleCheckBoxEnabled = !(tempViewPermission == false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                ccT.IsVisible = await UnionVisibilityRules(tempViewPermission, lds.IsVisible) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else
            {
                ccT.IsVisibleCheckBoxEnabled = !(tempViewPermission == false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                ccT.IsVisible = await UnionVisibilityRules(tempViewPermission, lds.IsVisible);
            }

            return ccT;
        }

        #region Regular Visibility
        /// <summary>
        /// Visibility defaults to true when no layout entry matches or its IsVisible is null.
        /// Example: an entry with IsVisible false and perm null gives UnionVisibilityRules(null,
        /// false), which returns false.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing)
            {
                // CLI is dereferenced with the null-forgiving operator, so a null list throws
                // here.
                var info = CLI!.FirstOrDefault(x => x.LayoutID == layoutID);
                bool isVisible = true;
                if (info is not null)
                {
                    if (info.IsVisible != null)
                    {
                        isVisible = info.IsVisible.Value;
                    }
                }
                var updatelabelNumber = new updateExpVisNew() { layoutID = layoutID, IsVisible = isVisible, isAlwaysVisible = true, viewPermission = perm, tabName = tabName};

                controlsConfigTemp? ccT = await this.UpdateExpanderVisibilityNew(updatelabelNumber);

                // A null result counts as visible.
                return ccT is null || ccT.IsVisible;
            }
            else
            {
                var info = CLI!.FirstOrDefault(x => x.LayoutID == layoutID);
                bool isVisible = true;
                if (info is not null)
                {
                    if (info.IsVisible != null)
                    {
                        isVisible = info.IsVisible.Value;
                    }
                }
                var updatelabelNumber = new updateExpVisNew() { layoutID = layoutID, IsVisible = isVisible, isAlwaysVisible = true, viewPermission = perm, tabName = tabName };

                controlsConfigTemp? ccT = await this.UpdateExpanderVisibilityNew(updatelabelNumber);

                return ccT is null || ccT.IsVisible;
            }
        }

        private async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }
        #endregion

        #region Optimistic Visibility

        /// <summary>
        /// Does the same computation as SetExpanderVisibility, without consulting _isEditing.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var info = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            bool isVisible = true;
            if (info is not null)
            {
                if (info.IsVisible != null)
                {
                    isVisible = info.IsVisible.Value;
                }
            }
            var updatelabelNumber = new updateExpVisNew() { layoutID = layoutID, IsVisible = isVisible, isAlwaysVisible = true, viewPermission = perm, tabName = tabName };

            controlsConfigTemp? ccT = await this.UpdateExpanderVisibilityNew(updatelabelNumber);

            return ccT is null || ccT.IsVisible;
        }

        private async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }

        #endregion

        #region Common
        /// <summary>
        /// All flags start as true, so every tab shows before the first visibility pass and keeps
        /// its last value if a later pass fails.
        /// </summary>
        public bool Checked { get; set; } = true;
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

        /// <summary>
        /// The O flags are filled by the checkVisiblityO path in the second half of
        /// runCheckVisOnAll.
        /// </summary>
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
        #endregion
        /// <summary>
        /// Runs the checks one after another. If any check throws, the catch swallows it: flags
        /// already assigned keep their new values, later ones keep their previous values, and
        /// StateHasChanged is skipped.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            try
            {
                DetailsTabRefVis = await checkVisiblity("4BE55A28-1CD9-499D-8C26-4A775992F0EB", currentCompanyLayoutInfo!, "DetailsExpander");
                // Hierarchy and properties depend on the enterprise permission. Documents, calls,
                // notes and history use permission flags, and reminders awaits its own permission
                // lookup.
                HierarchyTabRefVis = await checkVisiblity("9E4305B7-7E1D-47B8-AE9A-20B0CD9D6A9B", currentCompanyLayoutInfo!, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                AddressTabRefVis = await checkVisiblity("34013ED9-BCAE-44A0-9528-0DA3D5755CD3", currentCompanyLayoutInfo!, "AddressExpander");
                PropertiesTabRefVis = await checkVisiblity("A1933CF1-4B12-415B-8C91-84A2B22B7B0F", currentCompanyLayoutInfo!, "PropertyExpander", permMethods.GetIsEnterprisePM());
                SalesTabRefVis = await checkVisiblity("18EC88EC-C01A-4B6D-8170-1311B8B915C3", currentCompanyLayoutInfo!, "SalesExpander");
                // The permission is false on Android and iOS, and an explicit false always hides,
                // so this tab never shows on those platforms.
                LinkedTabRefVis = await checkVisiblity("22165FA3-CC65-4C57-9B44-C9C869989DB8", currentCompanyLayoutInfo!, "LinkedExpander", !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                SpareFieldsTabRefVis = await checkVisiblity("24362480-FF0B-4078-92DB-EC35960FB35A", currentCompanyLayoutInfo!, "SpareFieldsExpander");
                DocumentsTabRefVis = await checkVisiblity("80B63137-883E-4837-A62C-2A552AD60428", currentCompanyLayoutInfo!, "DocumentsExpander", permMethods.Permission.ViewDocs);
                RemidersTabRefVis = await checkVisiblity("DEFB2156-1150-4C46-978B-F5E70F66CD61", currentCompanyLayoutInfo!, "RemindersExpander", await permMethods.GetReminderViewP());
                CallsTabRefVis = await checkVisiblity("234C4841-CBEB-4772-B0A6-FD5846D9E90F", currentCompanyLayoutInfo!, "CallsExpander", permMethods.Permission.ViewCalls);
                NotesTabRefVis = await checkVisiblity("A458994F-B747-4AD0-A1BC-7A2E58C2E693", currentCompanyLayoutInfo!, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVis = await checkVisiblity("E4A34443-2AB6-4C9B-9E95-8B3FDF25A590", currentCompanyLayoutInfo!, "HistoryExpander", permMethods.Permission.ViewHistory);

                DetailsTabRefVisO = await checkVisiblityO("4BE55A28-1CD9-499D-8C26-4A775992F0EB", currentCompanyLayoutInfo!, "DetailsExpander");
                HierarchyTabRefVisO = await checkVisiblityO("9E4305B7-7E1D-47B8-AE9A-20B0CD9D6A9B", currentCompanyLayoutInfo!, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                LinkedTabRefVisO = await checkVisiblityO("22165FA3-CC65-4C57-9B44-C9C869989DB8", currentCompanyLayoutInfo!, "LinkedExpander", !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                AddressTabRefVisO = await checkVisiblityO("34013ED9-BCAE-44A0-9528-0DA3D5755CD3", currentCompanyLayoutInfo!, "AddressExpander");
                PropertiesTabRefVisO = await checkVisiblity("A1933CF1-4B12-415B-8C91-84A2B22B7B0F", currentCompanyLayoutInfo!, "PropertyExpander", permMethods.GetIsEnterprisePM());
                SalesTabRefVisO = await checkVisiblityO("18EC88EC-C01A-4B6D-8170-1311B8B915C3", currentCompanyLayoutInfo!, "AddressExpander");
                SpareFieldsTabRefVisO = await checkVisiblityO("24362480-FF0B-4078-92DB-EC35960FB35A", currentCompanyLayoutInfo!, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO("80B63137-883E-4837-A62C-2A552AD60428", currentCompanyLayoutInfo!, "DocumentsExpander", permMethods.Permission.ViewDocs);
                RemidersTabRefVisO = await checkVisiblityO("DEFB2156-1150-4C46-978B-F5E70F66CD61", currentCompanyLayoutInfo!, "RemindersExpander", await permMethods.GetReminderViewP());
                CallsTabRefVisO = await checkVisiblityO("234C4841-CBEB-4772-B0A6-FD5846D9E90F", currentCompanyLayoutInfo!, "CallsExpander", permMethods.Permission.ViewCalls);
                NotesTabRefVisO = await checkVisiblityO("A458994F-B747-4AD0-A1BC-7A2E58C2E693", currentCompanyLayoutInfo!, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO("E4A34443-2AB6-4C9B-9E95-8B3FDF25A590", currentCompanyLayoutInfo!, "HistoryExpander", permMethods.Permission.ViewHistory);

                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }
        public async Task setPageData()
        {
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        // Triggers the event when the tab item is changing.
        public bool IsExpander { get; set; }

        /// <summary>
        /// Cancels any selection started by a swipe, so tabs change only through direct selection.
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
        /// Notifies the parent with the current ID before hiding the dialog.
        /// </summary>
        public async void closedD(bool args)
        {



            // Example: after openDialog(42, name), the parent receives 42 here.
            dialogClosed(pageDataEntity);
            await DialogObj.HideAsync();
        }

        public async void callClone(bool args, int? orderID)
        {
            callClones(true, orderID);
        }

        public async void callDelete(bool args, int? orderID)
        {
            callDeletes(true, orderID);
        }

        // Triggers the event when the tab item selected successfully.
        public void Selected(SelectEventArgs args)
        {
            // Marks swipe-driven selections as cancelled, matching Select.
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
        }

        // Triggers the event when adding the tab.
        public void Added(AddEventArgs args)
        {
        }

        // Triggers the event when the tab item get adding.
        public void Adding(AddEventArgs args)
        {
        }
        public bool IsChecked { get; set; }

        // Triggers the event after the tab control is rendered.
        public async Task Created(object args)
        {
            await runCheckVisOnAll();
            if (customersDetailsPage is not null)
            {
                customersDetailsPage.tabSelectedReload();
            }

            await Task.Delay(600);

            // Focus is attempted only when the input reference and its element have been captured.
            if (inputTextForFocus?.Element != null)
                await inputTextForFocus.Element.Value.FocusAsync();

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

        }

        /// <summary>
        /// Notifies the parent, then clears the details sub-page's data source so stale rows are
        /// not kept after closing.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {

            dialogClosed(pageDataEntity);
            if (customersDetailsPage is not null)
            {
                customersDetailsPage.clearDataSource();
            }
        }

        /// <summary>
        /// Hides the dialog first and notifies the parent afterwards, the reverse of the order in
        /// closedD.
        /// </summary>
        private async void OnOKClick()
        {
            await this.DialogObj.HideAsync();
            dialogClosed(pageDataEntity);
        }

        /// <summary>
        /// Hides the dialog without notifying the parent.
        /// </summary>
        private void OnCancelClick()
        {
            this.DialogObj.HideAsync();
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }


        protected override async Task OnInitializedAsync()
        {
        }
        protected override bool ShouldRender()
        {
            return true;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Creating the reference only on the first render keeps one reference for the
                // component's lifetime.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Disposes the JS object reference but does not raise dialogDisposed.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        

        /// <summary>
        /// Focused by Created after its delay, when set.
        /// </summary>
        private InputText? inputTextForFocus = null!;
        public string hidval { get; set; } = "";

        

        /// <summary>
        /// Disposes the object reference and raises dialogDisposed. Dispose does the same, so a
        /// caller that invokes both raises the callback twice.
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
        /// Mirrors DisposeAsync for synchronous disposal.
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
        #endregion Functions
    }
}
