using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Tewr.Blazor.FileReader;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using mibetix.UIComponents.Components.GenericControls.Screens;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    /// <summary>
    /// Implements both IDisposable and IAsyncDisposable; both paths release the JS object reference
    /// and tell the parent through dialogDisposed.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryDetails")]
    public class InventoryDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every request this component sends through _httpClient (openDialog, checkChanged,
        /// expanderCh and the first render) is preceded by an awaited setToken call on this
        /// service.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; } = null!;

        [Inject]
        private HttpClient _httpClient { get; set; } = null!;

        /// <summary>
        /// Created once per instance on the first render and released by Dispose, DisposeAsync and
        /// DisposeOld.
        /// </summary>
        private DotNetObjectReference<InventoryDetails> ObjectReference = null!;
        private EditForm mainForm = null!;
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree, so it is null until the
        /// first render; openDialog, closedD, OnOKClick and OnCancelClick all rely on it.
        /// </summary>
        SfDialog DialogObj { get; set; } = null!;
        /// <summary>
        /// Captured only when isConfig is true, because the switch is rendered only inside that
        /// branch of BuildDialogBody.
        /// </summary>
        SfSwitch<bool> isEditingSw = null!;

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; } = null!;
        /// <summary>
        /// Invoked by callClone, which always passes true as the first argument whatever the
        /// details page sent.
        /// </summary>
        [Parameter]
        public Action<bool, long?> callClones { get; set; } = null!;
        [Parameter]
        public Action<bool, long?> callDeletes { get; set; } = null!;
        /// <summary>
        /// Looked up by LayoutID in the visibility checks and in expanderCh; checkChanged replaces
        /// it with rows fetched for panel 8.
        /// </summary>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")]
        List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; } = null!;

        #region Page properties


        /// <summary>
        /// Set to true by openDialog and on every tab Selecting event, and passed to each page as
        /// ExpanderChangedd when the tab content renders.
        /// </summary>
        public bool IsExpander { get; set; } = false;


        /// <summary>
        /// Reset to true each time openDialog runs.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;

        /// <summary>
        /// Passed to the Sales Pricing and Costing pages as recalculateMain, so a price change on
        /// either tab refreshes the price on the Details page; the null-conditional call does
        /// nothing if the Details page has not been captured yet.
        /// </summary>
        public void RecalculateMain(bool arg)
        {
            inventoryDetailsPage?.refreshPrice();
        }


        #region tab panels ovj


        /// <summary>
        /// Captured when the Details tab content renders; Select, Created, RecalculateMain and
        /// diaClosed call into it.
        /// </summary>
        DetailsPages.InventoryDetailsPage inventoryDetailsPage = null!;

        DetailsPages.InventoryPricingPage inventoryPricingPage = null!;
        DetailsPages.InventorySalesPricingPage inventorySalesPricingPage = null!;
        
        DetailsPages.InventoryWarehousePage inventoryWarehousePage = null!;
        DetailsPages.InventoryTraceablePage inventoryTraceablePage = null!;
        DetailsPages.InventoryAlternatesPage inventoryAlternatesPage = null!;
        DetailsPages.InventoryAlternateSuppliersPage inventoryAlternateSuppliersPage = null!;
        /// <summary>
        /// Unlike the inventory-specific pages, this and the other generic pages receive
        /// genericPageData rather than the numeric pageDataEntity.
        /// </summary>
        GenericHierarchyPage<GenericPass> hierarchyDetailsPage = null!;


        InventorySpareFieldsPage contactsSpareFieldsPage = null!;

        GenericDocumentsPage<GenericPass> contactsDocumentsPage = null!;
        GenericImagesPage<GenericPass> contactsImagesPage = null!;
        GenericRemindersPage<GenericPass> contactsRemindersPage = null!;
        GenericNotesPage<GenericPass> contactsNotesPage = null!;
        GenericHistoryPage<GenericPass> contactsHistoryPage = null!;

        /// <summary>
        /// Rebuilt by openDialog with ID set to the item id and Type set to Stock; passed as
        /// selContact to the Images, Documents, Reminders, Notes, Companies and Audit Log pages.
        /// </summary>
        public GenericPass genericPageData = null!;

        /// <summary>
        /// Shown in the dialog header after stockTypeProcessed and a " - " separator.
        /// </summary>
        public string pageDataName = null!;


        #endregion Page properties





        Syncfusion.Blazor.Navigations.SfTab mainTab = null!;
        /// <summary>
        /// Each TabItem field is filled by the capture callback that BuildTabItems hands to AddTab
        /// for that tab.
        /// </summary>
        Syncfusion.Blazor.Navigations.TabItem DetailsTabRef = null!;

       
        Syncfusion.Blazor.Navigations.TabItem HierarchyTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem PricingTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem AltnernatesTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem AltnernatesSuppliersTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem SalesPricingTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem InventoryWarehouseTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem TraceableInventoryWarehouseTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem SpareFieldsTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem DocumentsTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem ImagesTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem RemidersTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem NotesTabRef = null!;
        Syncfusion.Blazor.Navigations.TabItem HistoryTabRef = null!;





        /// <summary>
        /// Captured from the SfTab rendered in BuildDialogBody.
        /// </summary>
        public Syncfusion.Blazor.Navigations.SfTab InventoryTab = null!;





        /// <summary>
        /// Static, so a value loaded by any instance's first render is seen by every instance in
        /// the process; of these flags only aistatus is fed into the visibility checks here.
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
        /// Captured in BuildDialogBody and hidden at the end of Created once the tabs are ready.
        /// </summary>
        SfSpinner SpinnerObj = null!;


        /// <summary>
        ///  0 - None
        ///  1 - Raw Material
        ///  2 - Finished Product
        ///  3 - Composite Group
        ///  4 - Non Stock
        /// </summary>
        public int stockType = 0;

        /// <summary>
        /// Fetched from /GetisSub in openDialog before visibility is computed, and used as the
        /// permission for both the Alternates and Alternate Suppliers tabs.
        /// </summary>
        public bool isSubscribed = false;


        #endregion Page properties




        #region Inputs and communications in/out

        /// <summary>
        /// This is when assembly is used in estimates, etc
        /// </summary>
        [Parameter]
        public bool issub { get; set; } = false;


        /// <summary>
        /// When adding, copy and delet queries requested, this is how it is handled.
        /// </summary>
        [Parameter]
        public Action<long> dialogClosed { get; set; } = null!;

        /// <summary>
        /// Invoked with true from Dispose and DisposeAsync, only when the parent supplied it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogDisposed { get; set; } = null!;




        public bool isLoaded { get; set; } = false;



        /// <summary>
        /// PageData 
        /// </summary>
        public Stock PageData { get; set; } = null!;

        /// <summary>
        /// Header text shown before the item name, for example "Raw Material - Bolt".
        /// </summary>
        public string stockTypeProcessed { get; set; } = null!;

        #endregion Inputs and communications in/out



        #region permissions and such

        /// <summary>
        /// Supplies the per-tab permissions: the enterprise flag for Companies, ViewDocs, the
        /// reminder view permission, ViewNotes and ViewHistory.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; } = null!;

        #endregion permissions and such




        #region Injects and basics.

        /// <summary>
        /// The id passed to openDialog; handed back to the parent through dialogClosed and given as
        /// selContact to the inventory-specific pages.
        /// </summary>
        public long pageDataEntity { get; set; } = 0;

        [Inject]
        public ILocalStorageService localStorage { get; set; } = null!;


        /// <summary>
        /// Updated from the "isConfig" local-storage entry in openDialog; when true the dialog body
        /// shows the Configure Screen switch.
        /// </summary>
        public bool isConfig { get; set; } = false;
        /// <summary>
        /// Cascaded to every tab page under the name "configItems"; UpdateExpanderVisibilityNew
        /// builds and returns a local of the same name and does not assign this property.
        /// </summary>
        public controlsConfigTemp? ccT { get; set; }
        /// <summary>
        /// Set by the Configure Screen switch; while true every tab is shown regardless of its Vis
        /// flag, and the value is cascaded to pages as "_isEditing".
        /// </summary>
        private bool _isEditing { get; set; }


        /// <summary>
        /// Completes synchronously because it awaits nothing. Examples: (false, true, true) gives
        /// false and (null, false, true) gives true; without edit mode (true, false) gives false
        /// and (null, null) gives true. The callers in this file pass only two arguments, so the
        /// edit-mode branch is not reached from here.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            // Edge case: edit mode only hides on an explicit permission deny
            if (isEditing == true)
            {
                return viewPermission != false;
            }

            // Edge case: explicit deny
            if (viewPermission == false || layoutInfoVisibility == false)
            {
                return false;
            }

            // Normal case: show unless explicitly hid
            return true;
        }

        /// <summary>
        /// Reads three session values (mixed-subscription preference, freemium flag, rates type),
        /// each from AppContext3 when isBlazor is set and otherwise from the AppContext2 session,
        /// decodes them as UTF-8 text and converts them, then derives visibility and whether the
        /// expander checkbox is enabled.
        /// </summary>
        public async Task<controlsConfigTemp> UpdateExpanderVisibilityNew(updateExpVisNew lds)
        {




            // The out parameter of TryGetValue always replaces this array, so its 500-byte size
            // places no limit on the stored value.
            byte[] valueMixed = new byte[500];
            if (mibetix.shared.Helpers.AppContext3.isBlazor)
            {
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue(
               "IsMixedTypeOfSubscriptionPreferred",
               out valueMixed);

            }
            else
            {
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue(
               "IsMixedTypeOfSubscriptionPreferred",
              out valueMixed);

            }

            // Convert and output
            bool IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(valueMixed));




            byte[] valueFreemium = new byte[500];
            if (mibetix.shared.Helpers.AppContext3.isBlazor)
            {
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue(
               "IsFreemium",
               out valueFreemium);
            }
            else
            {
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue(
               "IsFreemium",
              out valueFreemium);
            }

            // Convert and output
            bool IsFreemium = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(valueFreemium));



            // Decoded text must be an integer; a rates type of 1 selects the schedule-of-rates
            // expander and any other value the charge-rates expander.
            byte[] value = new byte[500];


            if (mibetix.shared.Helpers.AppContext3.isBlazor)
            {
                mibetix.shared.Helpers.AppContext3.Current.TryGetValue(
               "TypeOfRates",
               out value);
            }
            else
            {
                mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue(
               "TypeOfRates",
              out value);
            }

            // Convert and output
            int TypeOfRates = Convert.ToInt32(System.Text.Encoding.UTF8.GetString(value));


            controlsConfigTemp ccT = new controlsConfigTemp();

            // Starts as the caller's permission and is replaced only for the two rate expanders,
            // where it is derived from the session values instead.
            bool? tempViewPermission = lds.viewPermission;

            bool v = false;
            bool? x;
            // Example: TypeOfRates 1, mixed false, freemium true and layout visibility true give
            // permission true and visible true; TypeOfRates 2 gives permission false and hides it.
            // None of the tab names passed by runCheckVisOnAll contains either rate marker, so
            // this dialog's tabs go to the final else branch.
            if(lds.tabName.Contains("ScheduleOfRatesExpander") == true)
            {
                tempViewPermission = TypeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                var permCheck = tempViewPermission;
                var lic = lds.IsVisible;
                
                v = await UnionVisibilityRules(permCheck, lic) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);

            }
            else if (lds.tabName.Contains("ChargeRatesExpander") == true)
            {
                // The complement of the branch above: shown for any rates type other than 1, still
                // only when the mixed-subscription or freemium flag is set.
                tempViewPermission = TypeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);

                var permCheck = tempViewPermission;
                var lic = lds.IsVisible;
                
                v = await UnionVisibilityRules(permCheck, lic) && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }
            else
            {
                var permCheck = tempViewPermission;
                var lic = lds.IsVisible;
               
                // Plain case: only the caller's permission and the stored layout visibility
                // decide, so a missing permission (null) leaves the layout setting in charge.
                v = await UnionVisibilityRules(permCheck, lic);
            }



            // The checkbox is disabled only for an explicit false permission: null gives enabled,
            // true gives enabled, false gives disabled; IsEnabled mirrors it.
            x = tempViewPermission;
            ccT.IsVisibleCheckBoxEnabled = !(x.GetValueOrDefault() == false && x.HasValue);
            ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
            ccT.IsVisible = v;

            return ccT;

        }

        /// <summary>
        /// Finds the first layout row with the given ID, defaults visibility to true when the row
        /// is missing or its IsVisible is null, and returns the IsVisible computed by
        /// UpdateExpanderVisibilityNew. The editing and non-editing branches perform the same
        /// steps, so the result does not depend on _isEditing; edit mode affects tabs through the
        /// "_isEditing ||" terms in BuildTabItems.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing == true)
            {
                // With duplicate LayoutIDs the first row wins; a null CLI makes FirstOrDefault
                // throw ArgumentNullException, which runCheckVisOnAll catches.
                Companies_LayoutInfo clait = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool visible = true;
                if (clait != null)
                {
                    if (clait.IsVisible.HasValue == true)
                    {
                        visible = clait.IsVisible.Value;
                    }
                }
                updateExpVisNew lds = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = visible,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                var u = await UpdateExpanderVisibilityNew(lds);


                if (u != null)
                {
                    if (u.IsVisible == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return true;
                }
            }
            else
            {

                Companies_LayoutInfo clait = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool visible = true;
                if (clait != null)
                {
                    if (clait.IsVisible.HasValue == true)
                    {
                        visible = clait.IsVisible.Value;
                    }
                }

                updateExpVisNew lds = new updateExpVisNew
                {
                    layoutID = layoutID,
                    IsVisible = visible,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                var u = await UpdateExpanderVisibilityNew(lds);



                if (u != null)
                {
                    if (u.IsVisible == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Wrapper that fills the Vis flag set, which decides whether each TabItem is shown.
        /// </summary>
        private async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Same computation as SetExpanderVisibility without the editing branch; its results fill
        /// the VisO set that each page receives as isVisExp.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {


            Companies_LayoutInfo clait = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            bool visible = true;
            if (clait != null)
            {
                if (clait.IsVisible.HasValue == true)
                {
                    visible = clait.IsVisible.Value;
                }
            }

            updateExpVisNew lds = new updateExpVisNew
            {
                layoutID = layoutID,
                IsVisible = visible,
                isAlwaysVisible = true,
                viewPermission = perm,
                tabName = tabName
            };

            var u = await UpdateExpanderVisibilityNew(lds);



            if (u != null)
            {
                if (u.IsVisible == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return true;
            }


        }

        /// <summary>
        /// Wrapper that fills the VisO flag set.
        /// </summary>
        private async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Computes both flag sets for all fourteen tabs, applies the stock-type overrides after
        /// both so they take precedence, then re-renders. Any exception, such as a session value
        /// that fails to parse or a null layout list, ends the pass silently and leaves the flags
        /// assigned so far together with earlier values for the rest.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            try
            {

                // Each layout ID here must match the PanelGUID given to the same tab's page in
                // BuildTabItems so that stored layout rows and page expander changes refer to the
                // same panel. Alternates and Alternate Suppliers share one tab name but use
                // different layout IDs.
                DetailsTabRefVis = await checkVisiblity("5D232F7A-DACF-46E1-97C8-4AF2DA4CEE91", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVis = await checkVisiblity("6FE9D732-00C6-4204-8B7B-24ED960CD153", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                PricingTabRefVis = await checkVisiblity("8669C6A5-5CAE-453F-AD6C-94BA1CE9F89E", currentCompanyLayoutInfo, "CostingsExpander");
                AltnernatesTabRefVis = await checkVisiblity("5807D356-826E-4755-A314-508C5F7B161C", currentCompanyLayoutInfo, "AlternatesExpander", isSubscribed);
                AltnernatesSuppliersTabRefVis = await checkVisiblity("7F197AB3-76E1-43E2-AE71-B23D5D90B44E", currentCompanyLayoutInfo, "AlternatesExpander", isSubscribed);
                // The Vis check for Traceable Items passes no permission, while its VisO check
                // below passes aistatus, so the two flags can differ for this tab.
                TraceableInventoryWarehouseTabRefVis = await checkVisiblity("1E7DF2B4-9669-4481-8EAB-54C4770F5E98", currentCompanyLayoutInfo, "TransfersExpander");
                InventoryWarehouseTabRefVis = await checkVisiblity("476AB302-63FC-41D2-B816-00D977660D43", currentCompanyLayoutInfo, "WarehousingExpander", aistatus);
                SalesPricingTabRefVis = await checkVisiblity("235E95F2-3DC4-4830-9374-937DAB5A3EAE", currentCompanyLayoutInfo, "PricesExpander", aistatus);
                SpareFieldsTabRefVis = await checkVisiblity("ECE29192-6D4B-484B-A255-24189B4E91E8", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVis = await checkVisiblity("F7B82930-4156-43C3-B349-7BE05B85ED24", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                ImagesTabRefVis = await checkVisiblity("89C0A12B-283E-4FF6-ACDD-ABA73B0E11DF", currentCompanyLayoutInfo, "ImagesExpander");
                // The reminder permission is awaited inline, so it is fetched once for each of the
                // two passes.
                RemidersTabRefVis = await checkVisiblity("084FF123-48B0-4689-A403-0A16458D7A12", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                NotesTabRefVis = await checkVisiblity("92F06712-BBF8-4316-B0F7-91274246EDFD", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVis = await checkVisiblity("7CD17896-2366-4C90-BBC2-98CFFB34E4D5", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);




                DetailsTabRefVisO = await checkVisiblityO("5D232F7A-DACF-46E1-97C8-4AF2DA4CEE91", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVisO = await checkVisiblityO("6FE9D732-00C6-4204-8B7B-24ED960CD153", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                PricingTabRefVisO = await checkVisiblityO("8669C6A5-5CAE-453F-AD6C-94BA1CE9F89E", currentCompanyLayoutInfo, "CostingsExpander");
                TraceableInventoryWarehouseTabRefVisO = await checkVisiblityO("1E7DF2B4-9669-4481-8EAB-54C4770F5E98", currentCompanyLayoutInfo, "TransfersExpander", aistatus);
                AltnernatesTabRefVisO = await checkVisiblityO("5807D356-826E-4755-A314-508C5F7B161C", currentCompanyLayoutInfo, "AlternatesExpander", isSubscribed);
                AltnernatesSuppliersTabRefVisO = await checkVisiblityO("7F197AB3-76E1-43E2-AE71-B23D5D90B44E", currentCompanyLayoutInfo, "AlternatesExpander", isSubscribed);
                InventoryWarehouseTabRefVisO = await checkVisiblityO("476AB302-63FC-41D2-B816-00D977660D43", currentCompanyLayoutInfo, "WarehousingExpander", aistatus);
                SalesPricingTabRefVisO = await checkVisiblityO("235E95F2-3DC4-4830-9374-937DAB5A3EAE", currentCompanyLayoutInfo, "PricesExpander", aistatus);
                SpareFieldsTabRefVisO = await checkVisiblityO("ECE29192-6D4B-484B-A255-24189B4E91E8", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO("F7B82930-4156-43C3-B349-7BE05B85ED24", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission.ViewDocs);
                ImagesTabRefVisO = await checkVisiblityO("89C0A12B-283E-4FF6-ACDD-ABA73B0E11DF", currentCompanyLayoutInfo, "ImagesExpander");
                RemidersTabRefVisO = await checkVisiblityO("084FF123-48B0-4689-A403-0A16458D7A12", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                NotesTabRefVisO = await checkVisiblityO("92F06712-BBF8-4316-B0F7-91274246EDFD", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO("7CD17896-2366-4C90-BBC2-98CFFB34E4D5", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission.ViewHistory);

                // Overrides by stock type: 1 and 2 hide Locations and Traceable Items; 3 hides
                // Costing, Locations, Sales Pricing and Traceable Items; 4 forces nothing off; 0
                // hides only Traceable Items. Example: stockType 3 leaves Details visible but
                // removes four tabs whatever the layout rows say.
                if (stockType == 3)
                {
                    PricingTabRefVisO = false;
                    PricingTabRefVis = false;
                }
                if (stockType == 2 || stockType == 1 || stockType == 3)
                {
                    InventoryWarehouseTabRefVisO = false;
                    InventoryWarehouseTabRefVis = false;
                }
                if (stockType == 3)
                {
                    SalesPricingTabRefVisO = false;
                    SalesPricingTabRefVis = false;
                }

                if (stockType != 4)
                {
                    TraceableInventoryWarehouseTabRefVisO = false;
                    TraceableInventoryWarehouseTabRefVis = false;
                }






                // Re-renders so BuildTabItems reads the new flags.
                StateHasChanged();
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// As well as guarddirtyform, this prevents someone navigating away accidentially.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {

            // On platforms other than Android and iOS, internal navigation is blocked unless the
            // target contains "estimateslist" or "invoiceslist", equals the base URI exactly, or
            // points at the Azure blob storage host. Example: base URI plus "contacts" is blocked,
            // base URI plus "invoiceslist?id=3" proceeds; on Android and iOS nothing is blocked
            // here.
            if (OperatingSystem.IsAndroid() == false
                        && OperatingSystem.IsIOS() == false)

            {
                if (context.TargetLocation.Contains("estimateslist") == false
                    && context.TargetLocation.Contains("invoiceslist") == false
                    && context.TargetLocation.Equals(Navigation.BaseUri) == false
                    && context.TargetLocation.Contains("blob.core.windows.net") == false)
                {
                    context.PreventNavigation();
                }
            }
        }


        public async Task setPageData()
        {


        }

        #endregion settings....



        #region Configure Page

        /// <summary>
        /// Only re-renders the component after a switch change.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Handles the tab Selecting event: swipe-started changes are cancelled, but IsExpander is
        /// still set and the Details page is still told about the tab change, so
        /// inventoryDetailsPage must have been captured before any tab selection.
        /// </summary>
        public void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;//Swipe action is cancelled.
            }
            IsExpander = true;

            inventoryDetailsPage.tabChange();

        }

        //SelectEventArgs
        public void Selected(Syncfusion.Blazor.Navigations.SelectEventArgs args)
        {
            // Cancels tab changes that come from a swipe, leaving only taps or clicks to switch
            // tabs.
            if (args.IsSwiped)
            {
                args.Cancel = true;//Swipe action is cancelled.
            }
        }

        public void Added(Syncfusion.Blazor.Navigations.AddEventArgs args)
        {

        }
        public void Adding(Syncfusion.Blazor.Navigations.AddEventArgs args)
        {

        }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Runs when the SfTab is created: recomputes visibility, asks the Details page to reload
        /// its selected tab, waits 600 ms, focuses the hidden input and hides the spinner. The
        /// focus ValueTask is not awaited, so hiding the spinner does not wait for the focus to
        /// complete.
        /// </summary>
        public async Task Created(object args)
        {
            await runCheckVisOnAll();
            inventoryDetailsPage.tabSelectedReload();

            await Task.Delay(600);
            
            
            // inputTextForFocus is the zero-size "invi" input; its Element stays null until that
            // input has rendered.
            if(inputTextForFocus?.Element is not null)
            {
                ValueTask e = ((ElementReference)inputTextForFocus.Element).FocusAsync();
            }
            if(SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }


        }


        #endregion Configure Page





        #region Dealing with Assemblies inside estimates, etc

        /// <summary>
        /// Wired to the dialog's Closed event: reports the item id to the parent, then clears the
        /// Details page's data source if that page exists.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            dialogClosed(pageDataEntity);

            if (inventoryDetailsPage != null)
            {
                inventoryDetailsPage.clearDataSource();
            }
        }
        /// <summary>
        /// Passed to the Details page as callClone; forwards the order id with true as the first
        /// argument regardless of args.
        /// </summary>
        public async void callClone(bool args, long? orderID)
        {
            callClones(true, orderID);
        }
        /// <summary>
        /// Passed to the Details page as callDelete; forwards the order id with true as the first
        /// argument regardless of args.
        /// </summary>
        public async void callDelete(bool args, long? orderID)
        {
            callDeletes(true, orderID);
        }
        /// <summary>
        /// Reports the item id to the parent before hiding the dialog.
        /// </summary>
        public async void closedD(bool args)
        {
            dialogClosed(pageDataEntity);
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// Hides the dialog first and reports the item id afterwards, the reverse of closedD.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();

            dialogClosed(pageDataEntity);
        }

        /// <summary>
        /// Starts hiding the dialog without awaiting it and does not call dialogClosed itself.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        #endregion Dealing with Assemblies inside estimates, etc

        #region Field Callbacks

        /// <summary>
        /// if there is a re calc we would need it in here to recalc.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCascToList { get; set; } = null!;
        /// <summary>
        /// Passed to every page as fieldUpdatedCasc; any field change on any tab is forwarded to
        /// the parent list as true.
        /// </summary>
        public void CascFieldUpdate(bool arg)
        {
            fieldUpdatedCascToList(true);
        }

        /// <summary>
        /// Passed to the Details and Costing pages as startSpinner; the body is empty, so those
        /// calls change nothing here.
        /// </summary>
        public void triggerSpinner(bool arg)
        {
        }



        #endregion Field Callbacks

        #region DialogOpen

        /// <summary>
        /// OPens the Dialog
        /// cc - pageDataEntity
        /// </summary>
        /// <returns></returns>
        public async Task openDialog(long cc, string nameC, string StockTypeTT, int _stockType)
        {

            // Order matters: stockType and isSubscribed are set before runCheckVisOnAll because
            // the overrides and the Alternates permissions read them, and visibility is computed
            // before ShowAsync so the dialog opens with the right tabs. Example: openDialog(42,
            // "Bolt", "Raw Material", 1) gives the header "Raw Material - Bolt",
            // genericPageData.ID 42, and hides Locations and Traceable Items. A failing request
            // throws out of this method and the dialog is not shown.
            await httpService.setToken();

            // Case-sensitive property names, Preserve reference handling ($id/$ref metadata) and a
            // depth limit of 128; the same options are rebuilt for each request in this class.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,

            };

            isSubscribed = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options);




            stockType = _stockType;


            //New page text to be used, so we can open many pages and have 1 dialog that knows whats open.
            pageDataName = nameC;
            pageDataEntity = cc;
            stockTypeProcessed = StockTypeTT;

            // Re-enables detail rendering for the newly opened item.
            CanRenderDetails = true;


            genericPageData = new GenericPass() { ID = cc, Type = typeof(Stock) };

            IsExpander = true;

            // isConfig changes only when the key exists; otherwise it keeps its previous value,
            // false on a fresh instance.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                bool isC2 = await localStorage.GetItemAsync<bool>("isConfig");

                isConfig = isC2;

                StateHasChanged();
            }

            // Runs before the tab strip's own Created handler, which recomputes visibility again.
            await runCheckVisOnAll();

            await DialogObj.ShowAsync();


        }

       
        /// <summary>
        /// Handler for the Configure Screen switch: edit mode is stored first so the recomputed
        /// visibility and the cascaded "_isEditing" value see it, then the layout rows for panel 8
        /// are reloaded, visibility is recomputed and the component re-renders. Being async void,
        /// the caller does not wait for it to finish.
        /// </summary>
        public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;

            await httpService.setToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,

            };

            // Replaces the cascaded layout rows with freshly fetched ones, so changes saved by
            // expanderCh are picked up here.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=8", options);

            
           await runCheckVisOnAll();


            StateHasChanged();
        }
        /// <summary>
        /// Passed to every page as tabRefresh; the body is empty.
        /// </summary>
        public async void refreshTab(bool args)
        {
        }

        /// <summary>
        /// Passed to every page as expanderChanged: finds the layout row for the ID (null when none
        /// matches), sends it with the new visibility to /SetLayout and reads the boolean reply.
        /// The local layout list and visibility flags are not updated here; checkChanged reloads
        /// them.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {

            Companies_LayoutInfo clait = currentCompanyLayoutInfo.FirstOrDefault(x => x.LayoutID == LayoutID);

            setLayoutData ld = new setLayoutData() { layoutID = LayoutID, isVisible = isVisible, CLI = clait };


            await httpService.setToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,

            };

            var response = await _httpClient.PutAsJsonAsync<setLayoutData>("/SetLayout", ld, options);


            bool results2 = await response.Content.ReadFromJsonAsync<bool>(options);

        }





        #endregion DialogOpen

        #region on initiation and close

        /// <summary>
        /// Used for its BaseUri in the navigation filter.
        /// </summary>
        [Inject] NavigationManager Navigation { get; set; } = null!;
        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }
        #endregion on initiation and close

        /// <summary>
        /// Passed to the dialog's ZIndex; the spinner inside uses 3000 so it sits above the dialog.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };

        /// <summary>
        /// CSS class for the dialog; the default matches the .DDialogClassInventory rules in
        /// DialogStyles, which also define a DDialogClassInventorySub variant.
        /// </summary>
        [Parameter]
        public string margin { get; set; } = "DDialogClassInventory";

        /// <summary>
        /// Used as the open animation only when issub is true; otherwise the dialog slides from the
        /// top.
        /// </summary>
        Syncfusion.Blazor.Popups.DialogEffect animationEffect = Syncfusion.Blazor.Popups.DialogEffect.Zoom;



        #region tab visibility options

        /// <summary>
        /// Vis set: decides TabItem visibility, OR-ed with _isEditing in BuildTabItems; defaults to
        /// true so tabs show until the first visibility pass.
        /// </summary>
        public bool DetailsTabRefVis { get; set; } = true;

        public bool HierarchyTabRefVis { get; set; } = true;
        public bool PricingTabRefVis { get; set; } = true;
        public bool AltnernatesTabRefVis { get; set; } = true;
        public bool AltnernatesSuppliersTabRefVis { get; set; } = true;
        public bool SalesPricingTabRefVis { get; set; } = true;
        public bool InventoryWarehouseTabRefVis { get; set; } = true;
        public bool TraceableInventoryWarehouseTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool ImagesTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;


        /// <summary>
        /// VisO set: passed into each page as isVisExp and not affected by edit mode.
        /// </summary>
        public bool DetailsTabRefVisO { get; set; } = true;

        public bool HierarchyTabRefVisO { get; set; } = true;
        public bool PricingTabRefVisO { get; set; } = true;
        public bool AltnernatesTabRefVisO { get; set; } = true;
        public bool AltnernatesSuppliersTabRefVisO { get; set; } = true;
        public bool SalesPricingTabRefVisO { get; set; } = true;
        public bool InventoryWarehouseTabRefVisO { get; set; } = true;
        public bool TraceableInventoryWarehouseTabRefVisO { get; set; } = true;
        public bool SpareFieldsTabRefVisO { get; set; } = true;
        public bool DocumentsTabRefVisO { get; set; } = true;
        public bool ImagesTabRefVisO { get; set; } = true;
        public bool RemidersTabRefVisO { get; set; } = true;
        public bool NotesTabRefVisO { get; set; } = true;
        public bool HistoryTabRefVisO { get; set; } = true;






        #endregion tab visibility options

        #region oninitiations

        protected override async Task OnInitializedAsync()
        {
          
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        #endregion oninitiations


        #region AFTERREDER

        protected override bool ShouldRender()
        {
            return true;
        }
        /// <summary>
        /// On the first render only, loads module statuses into the static flags and creates the JS
        /// object reference. A visibility pass that runs before this request completes reads the
        /// previous values of aistatus, which start at false.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                await httpService.setToken();

                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,

                };

                AllStatuses? s = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", options);


                // Eight of the static flags are filled here; aistatus is the one the visibility
                // checks use.
                invstatus = s.GetInvoicingStatus;
                eststatus = s.GetEstimatesStatus;
                projstatus = s.SetProjectsStatus;
                assstatus = s.GetAssetsStatus;
                aistatus = s.GetAIStatus;
                psstatus = s.GetPSStatus;
                tsstatus = s.GetTSStatus;
                sostatus = s.GetSOStatus;





                ObjectReference = DotNetObjectReference.Create(this);


            }
        }



        #endregion AFTERREDER

        public bool Checked { get; set; } = true;




        #region Dispose and closing stuff.....





        /// <summary>
        /// Releases the JS object reference without notifying the parent, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            

        }
        #endregion Dispose and closing stuff.....



        #region Layout

        /// <summary>
        /// Sequence numbers are fixed literals so the renderer's diff matches frames across
        /// renders. The NavigationLock comes first, then the modal dialog, then the shared styles
        /// as raw markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavigationLock>(0);
            // Makes the browser ask for confirmation before navigating to an external URL, in
            // addition to the internal-navigation filter below.
            builder.AddAttribute(1, "ConfirmExternalNavigation", true);
            builder.AddAttribute(2, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, OnBeforeInternalNavigation));
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "ZIndex", zindex);
            builder.AddAttribute(5, "CssClass", margin);
            // The dialog starts hidden and is opened by the ShowAsync call in openDialog.
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(10, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            // The style block is emitted on every render and includes page-wide rules for html and
            // body that hide overflow while this component is on the page.
            builder.AddMarkupContent(11, DialogStyles);
        }

        /// <summary>
        /// Builds the dialog's animation, Closed event, header and body templates, and top-right
        /// position.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogAnimationSettings>(0);
            // Zoom for sub-dialogs (issub), slide from the top otherwise, both over 400 ms.
            builder.AddAttribute(1, "Effect", issub ? animationEffect : Syncfusion.Blazor.Popups.DialogEffect.SlideTop);
            builder.AddAttribute(2, "Duration", 400d);
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(3);
            builder.AddAttribute(4, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClosed));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(5);
            builder.AddAttribute(6, "Header", (RenderFragment)BuildDialogHeader);
            builder.AddAttribute(7, "Content", (RenderFragment)BuildDialogBody);
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(8);
            builder.AddAttribute(9, "X", "right");
            builder.AddAttribute(10, "Y", "top");
            builder.CloseComponent();
        }

        private void BuildDialogHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "text-align: left;");
            // Header reads stock type, a dash, then the item name, all set by openDialog.
            builder.AddContent(2, stockTypeProcessed);
            builder.AddContent(3, " - ");
            builder.AddContent(4, pageDataName);
            builder.CloseElement();
        }

        /// <summary>
        /// The configuration row takes sequence numbers 0 to 8 and the rest start at 10, so numbers
        /// stay distinct whether or not the isConfig branch renders.
        /// </summary>
        private void BuildDialogBody(RenderTreeBuilder builder)
        {
            if (isConfig)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row mt-1 mb-3 ml-1");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col-md");
                builder.AddMarkupContent(4, "<span class=\"mr-2\"> Configure Screen </span> ");
                builder.OpenComponent<SfSwitch<bool>>(5);
                // Turning the switch calls checkChanged, which toggles edit mode and reloads
                // layout rows.
                builder.AddAttribute(6, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, checkChanged));
                builder.AddAttribute(7, "Name", "isEditing");
                builder.AddComponentReferenceCapture(8, value => isEditingSw = (SfSwitch<bool>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Overlay spinner drawn with the CubeLoader template; Created hides it after the tabs
            // are ready.
            builder.OpenComponent<SfSpinner>(10);
            builder.AddAttribute(11, "Size", "80");
            builder.AddAttribute(12, "ZIndex", "3000");
            builder.AddAttribute(13, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(0);
                spinnerBuilder.AddAttribute(1, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(0);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(15, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // Zero-size input (class "invi") kept only as a focus target for Created; hidval is
            // bound two-way through ValueChanged and ValueExpression.
            builder.OpenComponent<InputText>(20);
            builder.AddAttribute(21, "class", "invi");
            builder.AddAttribute(22, "Value", hidval);
            builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => hidval = value));
            builder.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => hidval));
            builder.AddComponentReferenceCapture(25, value => inputTextForFocus = (InputText)value);
            builder.CloseComponent();

            // These checks report the operating system the .NET runtime itself runs on.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfTab>(30);
            // On Android and iOS tab content loads dynamically and extra tabs go into a popup;
            // elsewhere content loads on demand and the strip scrolls.
            builder.AddAttribute(31, "LoadOn", isMobile ? Syncfusion.Blazor.Navigations.ContentLoad.Dynamic : Syncfusion.Blazor.Navigations.ContentLoad.Demand);
            builder.AddAttribute(32, "OverflowMode", isMobile ? Syncfusion.Blazor.Navigations.OverflowMode.Popup : Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
            builder.AddAttribute(33, "ChildContent", (RenderFragment)BuildTabContent);
            builder.AddComponentReferenceCapture(34, value => InventoryTab = (Syncfusion.Blazor.Navigations.SfTab)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Turns off the tab-switch animation in both directions, wires the tab events and adds the
        /// tab items.
        /// </summary>
        private void BuildTabContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationSettings>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(animationBuilder =>
            {
                animationBuilder.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationPrevious>(0);
                animationBuilder.AddAttribute(1, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                animationBuilder.CloseComponent();
                animationBuilder.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationNext>(2);
                animationBuilder.AddAttribute(3, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                animationBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.TabEvents>(2);
            builder.AddAttribute(3, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
            builder.AddAttribute(4, "Selected", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectEventArgs>(this, Selected));
            // Created is wired here, so visibility is recomputed when the tab strip is created as
            // well as in openDialog.
            builder.AddAttribute(5, "Created", EventCallback.Factory.Create<object>(this, Created));
            builder.AddAttribute(6, "Added", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.AddEventArgs>(this, Added));
            builder.AddAttribute(7, "Adding", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.AddEventArgs>(this, Adding));
            builder.CloseComponent();

            builder.OpenComponent<Syncfusion.Blazor.Navigations.TabItems>(8);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildTabItems);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each tab is shown when edit mode is on or its Vis flag is true, and its page receives
        /// the matching VisO flag. Inventory-specific pages get pageDataEntity as selContact;
        /// generic pages get genericPageData.
        /// </summary>
        private void BuildTabItems(RenderTreeBuilder builder)
        {
            // The Details tab alone carries the "mainDialogs" id and receives the spinner, clone
            // and delete callbacks.
            AddTab(builder, 0, "Details", _isEditing || DetailsTabRefVis,
                content => AddPage<DetailsPages.InventoryDetailsPage>(content, "5D232F7A-DACF-46E1-97C8-4AF2DA4CEE91", pageDataEntity, DetailsTabRefVisO,
                    value => inventoryDetailsPage = value,
                    parameters =>
                    {
                        parameters.AddAttribute(1, "startSpinner", new Action<bool>(triggerSpinner));
                        parameters.AddAttribute(2, "callClone", new Action<bool, long?>(callClone));
                        parameters.AddAttribute(3, "callDelete", new Action<bool, long?>(callDelete));
                    }),
                tab => DetailsTabRef = tab, id: "mainDialogs");

            AddTab(builder, 1, "Traceable Items", _isEditing || TraceableInventoryWarehouseTabRefVis,
                content => AddPage<DetailsPages.InventoryTraceablePage>(content, "1E7DF2B4-9669-4481-8EAB-54C4770F5E98", pageDataEntity, TraceableInventoryWarehouseTabRefVisO,
                    value => inventoryTraceablePage = value),
                tab => TraceableInventoryWarehouseTabRef = tab);

            AddTab(builder, 2, "Alternate Suppliers", _isEditing || AltnernatesSuppliersTabRefVis,
                content => AddPage<DetailsPages.InventoryAlternateSuppliersPage>(content, "7F197AB3-76E1-43E2-AE71-B23D5D90B44E", pageDataEntity, AltnernatesSuppliersTabRefVisO,
                    value => inventoryAlternateSuppliersPage = value),
                tab => AltnernatesSuppliersTabRef = tab);

            AddTab(builder, 3, "Alternates", _isEditing || AltnernatesTabRefVis,
                content => AddPage<DetailsPages.InventoryAlternatesPage>(content, "5807D356-826E-4755-A314-508C5F7B161C", pageDataEntity, AltnernatesTabRefVisO,
                    value => inventoryAlternatesPage = value),
                tab => AltnernatesTabRef = tab);

            // Sales Pricing receives recalculateMain so its changes refresh the price on the
            // Details page.
            AddTab(builder, 4, "Sales Pricing", _isEditing || SalesPricingTabRefVis,
                content => AddPage<DetailsPages.InventorySalesPricingPage>(content, "235E95F2-3DC4-4830-9374-937DAB5A3EAE", pageDataEntity, SalesPricingTabRefVisO,
                    value => inventorySalesPricingPage = value,
                    parameters => parameters.AddAttribute(4, "recalculateMain", new Action<bool>(RecalculateMain))),
                tab => SalesPricingTabRef = tab);

            // Extra parameters use sequence numbers below 10 so they stay apart from the shared
            // ones AddPage adds at 10 to 17.
            AddTab(builder, 5, "Costing", _isEditing || PricingTabRefVis,
                content => AddPage<DetailsPages.InventoryPricingPage>(content, "8669C6A5-5CAE-453F-AD6C-94BA1CE9F89E", pageDataEntity, PricingTabRefVisO,
                    value => inventoryPricingPage = value,
                    parameters =>
                    {
                        parameters.AddAttribute(1, "startSpinner", new Action<bool>(triggerSpinner));
                        parameters.AddAttribute(4, "recalculateMain", new Action<bool>(RecalculateMain));
                    }),
                tab => PricingTabRef = tab);

            // Images and Documents get the "TabLayout" CSS class; the other tabs get none.
            AddTab(builder, 6, "Images", _isEditing || ImagesTabRefVis,
                content => AddPage<GenericImagesPage<GenericPass>>(content, "89C0A12B-283E-4FF6-ACDD-ABA73B0E11DF", genericPageData, ImagesTabRefVisO,
                    value => contactsImagesPage = value),
                tab => ImagesTabRef = tab, cssClass: "TabLayout");

            AddTab(builder, 7, "Documents", _isEditing || DocumentsTabRefVis,
                content => AddPage<GenericDocumentsPage<GenericPass>>(content, "F7B82930-4156-43C3-B349-7BE05B85ED24", genericPageData, DocumentsTabRefVisO,
                    value => contactsDocumentsPage = value),
                tab => DocumentsTabRef = tab, cssClass: "TabLayout");

            AddTab(builder, 8, "Reminders", _isEditing || RemidersTabRefVis,
                content => AddPage<GenericRemindersPage<GenericPass>>(content, "084FF123-48B0-4689-A403-0A16458D7A12", genericPageData, RemidersTabRefVisO,
                    value => contactsRemindersPage = value),
                tab => RemidersTabRef = tab);

            AddTab(builder, 9, "Notes", _isEditing || NotesTabRefVis,
                content => AddPage<GenericNotesPage<GenericPass>>(content, "92F06712-BBF8-4316-B0F7-91274246EDFD", genericPageData, NotesTabRefVisO,
                    value => contactsNotesPage = value),
                tab => NotesTabRef = tab);

            AddTab(builder, 10, "Companies", _isEditing || HierarchyTabRefVis,
                content => AddPage<GenericHierarchyPage<GenericPass>>(content, "6FE9D732-00C6-4204-8B7B-24ED960CD153", genericPageData, HierarchyTabRefVisO,
                    value => hierarchyDetailsPage = value),
                tab => HierarchyTabRef = tab);

            AddTab(builder, 11, "Spare Fields", _isEditing || SpareFieldsTabRefVis,
                content => AddPage<DetailsPages.InventorySpareFieldsPage>(content, "ECE29192-6D4B-484B-A255-24189B4E91E8", pageDataEntity, SpareFieldsTabRefVisO,
                    value => contactsSpareFieldsPage = value),
                tab => SpareFieldsTabRef = tab);

            AddTab(builder, 12, "Audit Log", _isEditing || HistoryTabRefVis,
                content => AddPage<GenericHistoryPage<GenericPass>>(content, "7CD17896-2366-4C90-BBC2-98CFFB34E4D5", genericPageData, HistoryTabRefVisO,
                    value => contactsHistoryPage = value),
                tab => HistoryTabRef = tab);

            AddTab(builder, 13, "Locations", _isEditing || InventoryWarehouseTabRefVis,
                content => AddPage<DetailsPages.InventoryWarehousePage>(content, "476AB302-63FC-41D2-B816-00D977660D43", pageDataEntity, InventoryWarehouseTabRefVisO,
                    value => inventoryWarehousePage = value),
                tab => InventoryWarehouseTabRef = tab);
        }

        /// <summary>
        /// One tab with its header and the page wrapped in the layout cascades.
        /// </summary>
        private void AddTab(RenderTreeBuilder builder, int sequence, string header, bool visible, RenderFragment content, Action<Syncfusion.Blazor.Navigations.TabItem> capture, string? id = null, string? cssClass = null)
        {
            // The region gives each tab its own sequence-number space, so the inner numbers 0 to 6
            // can repeat across tabs without confusing the diff.
            builder.OpenRegion(sequence);
            builder.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(0);
            // The id and CssClass attributes are added only when supplied, so tabs without them
            // render no such attributes.
            if (id != null)
            {
                builder.AddAttribute(1, "id", id);
            }
            if (cssClass != null)
            {
                builder.AddAttribute(2, "CssClass", cssClass);
            }
            builder.AddAttribute(3, "Visible", visible);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<Syncfusion.Blazor.Navigations.TabHeader>(0);
                headerBuilder.AddAttribute(1, "Text", header);
                headerBuilder.CloseComponent();
            }));
            // The page is wrapped in the cascading values it reads for configuration, edit mode
            // and layout ID.
            builder.AddAttribute(5, "ContentTemplate", WithLayoutCascades(content));
            builder.AddComponentReferenceCapture(6, value => capture((Syncfusion.Blazor.Navigations.TabItem)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Nests three named cascading values around a page: "configItems" carries ccT,
        /// "_isEditing" carries the edit-mode flag at render time, and "layoutID" carries an empty
        /// string. The names must match the CascadingParameter names the pages declare.
        /// </summary>
        private RenderFragment WithLayoutCascades(RenderFragment content) => builder =>
        {
            builder.OpenComponent<CascadingValue<controlsConfigTemp>>(0);
            builder.AddAttribute(1, "Value", ccT);
            builder.AddAttribute(2, "Name", "configItems");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(editingBuilder =>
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
            builder.CloseComponent();
        };

        /// <summary>
        /// A details page with the parameters every tab page shares.
        /// </summary>
        private void AddPage<TPage>(RenderTreeBuilder builder, string panelGuid, object selContact, bool isVisExp, Action<TPage> capture, Action<RenderTreeBuilder>? extraParameters = null)
            where TPage : IComponent
        {
            // Attributes are added in order: extra parameters, the shared callbacks and values,
            // then the reference capture, which must follow all attributes.
            builder.OpenComponent<TPage>(0);
            extraParameters?.Invoke(builder);
            builder.AddAttribute(10, "fieldUpdatedCasc", new Action<bool>(CascFieldUpdate));
            builder.AddAttribute(11, "PanelGUID", panelGuid);
            builder.AddAttribute(12, "selContact", selContact);
            // Passes the value of IsExpander at the moment the tab content renders.
            builder.AddAttribute(13, "ExpanderChangedd", IsExpander);
            builder.AddAttribute(14, "isVisExp", isVisExp);
            builder.AddAttribute(15, "expanderChanged", new Action<bool, string>(expanderCh));
            builder.AddAttribute(16, "tabRefresh", new Action<bool>(refreshTab));
            builder.AddComponentReferenceCapture(17, value => capture((TPage)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// The "invi" rule keeps the focus input invisible, "overlaybg" darkens the spinner
        /// backdrop, and the DDialogClassInventory rules style the default dialog class set by
        /// margin.
        /// </summary>
        private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
    }

    .DDialogClassInventory .e-dlg-header-content {
        background-color: #313536 !important;
        border-bottom-right-radius: 17px;
        margin: 4px;
    }

    .DDialogClassInventory {
        margin-left: 1px;
        margin-right: 2px;
        height: 100%;
        max-height: none !important;
    }

    .DDialogClassInventorySub {
        margin-left: 10px;
        width: calc(100% - 40px) !important;
        margin-right: 10px;
        margin-top: 10px;
        top: 10px !important;
        height: 100%;
        max-height: none !important;
    }

    .invi {
        width: 0px !important;
        height: 0px !important;
        visibility: hidden;
        padding: 0px !important;
        border: none;
        display: block;
        line-height: 0px;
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
</style>";

        #endregion Layout



        /// <summary>
        /// Releases the JS object reference and then tells the parent the dialog is gone.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            // Notifies the parent only when it supplied a dialogDisposed callback.
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }
        }

        /// <summary>
        /// Performs the same two steps as DisposeAsync; it awaits nothing, so it runs to completion
        /// synchronously.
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
        /// Value bound to the hidden focus input; it carries no item data.
        /// </summary>
        public string hidval { get; set; } = "";
        InputText inputTextForFocus = null!;
    }
}
