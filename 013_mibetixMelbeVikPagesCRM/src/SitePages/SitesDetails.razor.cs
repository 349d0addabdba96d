#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.JSInterop;
    using Microsoft.Extensions.Localization;
    using mibetix.MelbeVik;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.IO;
    using Microsoft.AspNetCore.Components.Authorization;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Charts;
    using System.Security.Claims;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Notifications;
    using System.Net.Http.Json;
    using mibetix.shared.ModelsEx;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.Helpers;
    using mibetix.shared.ModelsAuthCore;
    using Syncfusion.Blazor.Calendars;
    using static System.Net.Mime.MediaTypeNames;
    using mibetix.UIComponents.Components.GenericControls.Screens;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using Syncfusion.Blazor.SplitButtons;
    using Syncfusion.Blazor.Popups;
    using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
    using Syncfusion.Blazor.Buttons;
    using System.Text.Json;
    using Syncfusion.Blazor.Lists;
    using Blazored.LocalStorage;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Forms;
    using Syncfusion.Blazor.Spinner;
    using System.Net.Http;

    /// <summary>
    /// The sites details class.
    /// </summary>
    [Route("/CRM/SitePages/SitesDetails")]
    public partial class SitesDetails : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Gets or sets the zindex.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;

        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        [Parameter]
        public string margin { get; set; } = "SiteDDialogClass";

        /// <summary>
        /// Gets or sets the navigation.
        /// </summary>
        [Inject]
        NavigationManager? Navigation { get; set; }

        /// <summary>
        /// The object reference.
        /// </summary>
        /// <returns>The object reference.</returns>
        private DotNetObjectReference<SitesDetails>? ObjectReference { get; set; }

        /// <summary>
        /// The animation effect.
        /// </summary>
        private DialogEffect animationEffect = DialogEffect.Zoom;

        /// <summary>
        /// Gets or sets a value indicating whether the ok btn.
        /// </summary>
        public SfButton OkBtn = new SfButton { Content = "Yes", IsPrimary = true };

        /// <summary>
        /// Gets or sets the cancel btn.
        /// </summary>
        public SfButton CancelBtn = new SfButton { Content = "No" };

        /// <summary>
        /// Gets or sets a value indicating whether the can render details.
        /// </summary>
        public bool CanRenderDetails { get; set; } = true;
        /// <summary>
        /// Gets or sets a value indicating whether the checked.
        /// </summary>
        public bool Checked { get; set; } = true;
        /// <summary>
        /// The main form.
        /// </summary>
        /// <returns>The edit form.</returns>
        private EditForm? mainForm { get; set; }
        SfDialog? DialogObj;
        SfSwitch<bool>? isEditingSw;

        /// <summary>
        /// The tab pages.
        /// </summary>
        private GenericHierarchyPage<GenericPass>? hierarchyDetailsPage;
        private SitesAddressPage? sitesAddressPage;
        private SitesSalesPage? sitesSalesPage;
        private SitesPropertiesDetailsPage? sitesPropertiesDetailsPage;
        private SitesLinkedItemsPage? sitesLinkedItemsPage;
        private SitesSpareFieldsPage? sitesSpareFieldsPage;
        private GenericDocumentsPage<GenericPass>? contactsDocumentsPage;
        private GenericRemindersPage<GenericPass>? contactsRemindersPage;
        private GenericNotesPage<GenericPass>? contactsNotesPage;
        private GenericCallsPage<GenericPass>? contactsCallsPage;
        private GenericHistoryPage<GenericPass>? contactsHistoryPage;
        private DropDownListField<MiniTaxCodes>? TaxCodeDD;

        /// <summary>
        /// The tab and its items.
        /// </summary>
        private SfTab? mainTab;
        private TabItem? DetailsTabRef;
        private TabItem? HierarchyTabRef;
        private TabItem? AddressTabRef;
        private TabItem? SalesTabRef;
        private TabItem? PropertiesTabRef;
        private TabItem? SpareFieldsTabRef;
        private TabItem? LinkedTabRef;
        private TabItem? DocumentsTabRef;
        private TabItem? RemidersTabRef;
        private TabItem? NotesTabRef;
        private TabItem? CallsTabRef;
        private TabItem? HistoryTabRef;

        /// <summary>
        /// The spinner.
        /// </summary>
        private SfSpinner? SpinnerObj;

        /// <summary>
        /// The hidden input that takes the focus.
        /// </summary>
        private Microsoft.AspNetCore.Components.Forms.InputText? inputTextForFocus;

        /// <summary>
        /// Gets or sets the value of the hidden input.
        /// </summary>
        public string hidval { get; set; } = "";

        /// <summary>
        /// Gets or sets the config items cascaded to the tab pages.
        /// </summary>
        public controlsConfigTemp? ccT { get; set; }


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
        /// <summary>
        /// Gets the http service.
        /// </summary>
        /// <returns>The http service.</returns>
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Gets the http 2.
        /// </summary>
        /// <returns>The http client.</returns>
        [Inject]
        HttpClient? _httpClient { get; set; }

        /// <summary>
        /// Gets the call clone.
        /// </summary>
        /// <returns>The bool.</returns>
        [Parameter]
        public Action<bool, int?>? callClones { get; set; }

        /// <summary>
        /// Gets the call delete.
        /// </summary>
        /// <returns>The bool.</returns>
        [Parameter]
        public Action<bool, int?>? callDeletes { get; set; }

        /// <summary>
        /// Gets the current company layout info.
        /// </summary>
        /// <returns>The list.</returns>
        [CascadingParameter(Name = "currentCompanyLayoutInfo")]
        List<Companies_LayoutInfo>? currentCompanyLayoutInfo { get; set; }

        /// <summary>
        /// Gets or sets the dialog closed.
        /// </summary>
        /// <returns>The string.</returns>
        [Parameter]
        public Action<int>? dialogClosed { get; set; }

        /// <summary>
        /// Gets or sets the dialog closed.
        /// </summary>
        /// <returns>The string.</returns>
        [Parameter]
        public Action<bool>? dialogDisposed { get; set; }

        /// <summary>
        /// Gets or sets the issub.
        /// </summary>
        [Parameter]
        public bool issub { get; set; } = false;
        /// <summary>
        /// Gets the perm methods.
        /// </summary>
        /// <returns>The permissions methods client.</returns>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        /// <summary>
        /// Runs the check visibility on all.
        /// </summary>
        private async Task runCheckVisOnAll()
        {
            // Recomputes both sets of flags for all twelve tabs. Each row pairs a tab with its
            // panel GUID, which must match the PanelGUID given to that tab's page in the markup,
            // and with the expander name that UpdateExpanderVisibilityNew matches on.
            try
            {
                // Vis flags drive TabItem.Visible, which is also forced true while _isEditing is
                // set.
                DetailsTabRefVis = await checkVisiblity("0A0D95D9-6B2C-40F9-9FCF-9BA3C8F09FAA", currentCompanyLayoutInfo, "DetailsExpander");
                // Hierarchy and property tabs are gated on an enterprise plan; linked items are
                // hidden on Android and iOS; documents, reminders, calls, notes and history follow
                // the user's view permissions. Tabs passing no permission are gated by layout
                // only.
                HierarchyTabRefVis = await checkVisiblity("2B728724-1CCB-4067-BE5B-5EB5ADD9129B", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                AddressTabRefVis = await checkVisiblity("E2E94D15-47C0-4500-8354-EC8DFA4223BF", currentCompanyLayoutInfo, "AddressExpander");
                PropertiesTabRefVis = await checkVisiblity("EDD4FD16-1AED-4725-BC3F-B47EF035C5B1", currentCompanyLayoutInfo, "PropertyExpander", permMethods.GetIsEnterprisePM());
                SalesTabRefVis = await checkVisiblity("6C463FC3-3873-46E0-AC39-0373F911069E", currentCompanyLayoutInfo, "SalesExpander");
               LinkedTabRefVis = await checkVisiblity("7CCEBA20-520A-4736-9A61-6EE0F701F947", currentCompanyLayoutInfo, "LinkedExpander", !(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()));
                SpareFieldsTabRefVis = await checkVisiblity("EE8694E4-2855-4B64-86BE-8D3F4F975A80", currentCompanyLayoutInfo, "SpareFieldsExpander");
                // Permission is asserted non-null. If it or any other step throws, the catch below
                // ends the pass and flags not reached yet keep their earlier values.
                DocumentsTabRefVis = await checkVisiblity("90082EE8-D7E7-494B-9E50-C375D138FF6B", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission!.ViewDocs);
                RemidersTabRefVis = await checkVisiblity("3635F7E1-B0C2-4761-BFA6-465792B9AAD7", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                CallsTabRefVis = await checkVisiblity("ED2C1CAE-B303-43A6-B45B-3B5D2A0D087B", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission!.ViewCalls);
                NotesTabRefVis = await checkVisiblity("4CAD4E43-D57F-43E5-BD29-58A0ABB93F32", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission!.ViewNotes);
                HistoryTabRefVis = await checkVisiblity("16440B69-AEFF-4EA1-B845-9B2FD097D858", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission!.ViewHistory);




                // VisO flags ignore configure mode and are passed to each page as isVisExp.
                DetailsTabRefVisO = await checkVisiblityO("0A0D95D9-6B2C-40F9-9FCF-9BA3C8F09FAA", currentCompanyLayoutInfo, "DetailsExpander");
                HierarchyTabRefVisO = await checkVisiblityO("2B728724-1CCB-4067-BE5B-5EB5ADD9129B", currentCompanyLayoutInfo, "HierarchyExpander", permMethods.GetIsEnterprisePM());
                LinkedTabRefVisO = await checkVisiblityO("7CCEBA20-520A-4736-9A61-6EE0F701F947", currentCompanyLayoutInfo, "LinkedExpander", !(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()));
                AddressTabRefVisO = await checkVisiblityO("E2E94D15-47C0-4500-8354-EC8DFA4223BF", currentCompanyLayoutInfo, "AddressExpander");
                PropertiesTabRefVisO = await checkVisiblity("EDD4FD16-1AED-4725-BC3F-B47EF035C5B1", currentCompanyLayoutInfo, "PropertyExpander", permMethods.GetIsEnterprisePM());
                SalesTabRefVisO = await checkVisiblityO("6C463FC3-3873-46E0-AC39-0373F911069E", currentCompanyLayoutInfo, "AddressExpander");
                SpareFieldsTabRefVisO = await checkVisiblityO("EE8694E4-2855-4B64-86BE-8D3F4F975A80", currentCompanyLayoutInfo, "SpareFieldsExpander");
                DocumentsTabRefVisO = await checkVisiblityO("90082EE8-D7E7-494B-9E50-C375D138FF6B", currentCompanyLayoutInfo, "DocumentsExpander", permMethods.Permission!.ViewDocs);
                RemidersTabRefVisO = await checkVisiblityO("3635F7E1-B0C2-4761-BFA6-465792B9AAD7", currentCompanyLayoutInfo, "RemindersExpander", await permMethods.GetReminderViewP());
                CallsTabRefVisO = await checkVisiblityO("ED2C1CAE-B303-43A6-B45B-3B5D2A0D087B", currentCompanyLayoutInfo, "CallsExpander", permMethods.Permission!.ViewCalls);
                NotesTabRefVisO = await checkVisiblityO("4CAD4E43-D57F-43E5-BD29-58A0ABB93F32", currentCompanyLayoutInfo, "NotesExpander", permMethods.Permission!.ViewNotes);
                HistoryTabRefVisO = await checkVisiblityO("16440B69-AEFF-4EA1-B845-9B2FD097D858", currentCompanyLayoutInfo, "HistoryExpander", permMethods.Permission!.ViewHistory);
                // Flags are plain properties set after awaits, so a re-render is requested
                // explicitly.
                StateHasChanged();

            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Gets or sets a value indicating whether the is editing.
        /// </summary>
        /// <returns>The bool.</returns>
        private bool _isEditing { get; set; }
        /// <summary>
        /// Gets or sets the field updated casc to list.
        /// </summary>
        /// <returns>The bool.</returns>
        [Parameter]
        public Action<bool>? fieldUpdatedCascToList { get; set; } = null;

        /// <summary>
        /// Triggers the spinner.
        /// </summary>
        /// <param name="arg">The value.</param>
        /// <returns>A task containing the void.</returns>
        public void triggerSpinner(bool arg)
        {
        }

        /// <summary>
        /// Casc the field update.
        /// </summary>
        /// <param name="arg">The value.</param>
        /// <returns>A task containing the void.</returns>
        public void CascFieldUpdate(bool arg)
        {
            // Invoked without a null check, so a parent that does not set fieldUpdatedCascToList
            // gets a NullReferenceException on the first field update.
            fieldUpdatedCascToList(true);
        }
        /// <summary>
        /// The is loaded.
        /// </summary>
        /// <returns>A list of bool.</returns>
        public bool isLoaded { get; set; }

        /// <summary>
        /// Gets or sets the page data.
        /// </summary>
        /// <returns>The customers.</returns>
        public Customers? PageData { get; set; }
        public int pageDataEntity;
        public GenericPass genericPageData;
        public string? pageDataName;

        /// <summary>
        /// Opens the dialog.
        /// </summary>
        /// <param name="cc">The cc.</param>
        /// <returns>A task containing the void.</returns>
        public async Task openDialog(int cc, string nameC)
        {
            // State must be set before ShowAsync, because the tab pages bind to pageDataEntity and
            // genericPageData when they render.
            CanRenderDetails = true;
            pageDataName = nameC;
            pageDataEntity = cc;
            // Generic pages get the ID typed as Customers, while the site-specific pages get the
            // bare int.
            genericPageData = new GenericPass { ID = cc, Type = typeof(Customers) };
           
               IsExpander = true;
            // isConfig is taken from local storage only when the key exists; otherwise it keeps
            // its value from the last open.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                var isconf = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig =isconf;
                StateHasChanged();
            }
            // DialogObj is set by @ref, so this is only valid after the first render.
            await DialogObj!.ShowAsync();

        }

        /// <summary>
        /// Gets or sets the local storage.
        /// </summary>
        /// <returns>The local storage service.</returns>
        [Inject]
        public ILocalStorageService? localStorage { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the is config.
        /// </summary>
        /// <returns>The bool.</returns>
        public bool isConfig { get; set; }


        /// <summary>
        /// Runs when the Configure Screen switch flips. The layouts are fetched again before the
        /// flags are recomputed, so that changes saved through expanderCh show up. It is async
        /// void, so exceptions from the fetch are not seen by the caller.
        /// </summary>
        public async void checkChanged(ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;
            await httpService.setToken();

            // Panel 3 is the layout set for this dialog. Preserve reference handling means the
            // server's JSON must carry $id/$ref metadata to deserialize the same way.
            currentCompanyLayoutInfo = await _httpClient!.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=3",
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                }
                );
            await runCheckVisOnAll();


            StateHasChanged();
        }
        public async void refreshTab(bool args)
        {
        }



        /// <summary>
        /// Saves one tab's visibility. CLI carries the existing layout row, or null when the
        /// company has none yet for this LayoutID. The cascaded list must already be loaded or the
        /// lookup throws.
        /// </summary>
        public async void expanderCh(bool isVisible, string LayoutID)
        {
            var isExist = currentCompanyLayoutInfo!.FirstOrDefault(x => x.LayoutID == LayoutID);
            setLayoutData ld = new()
            {
                layoutID = LayoutID,
                isVisible = isVisible,
                CLI = isExist
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Uses the same serializer options as the fetch so the $id/$ref form matches both
            // ways; the returned boolean is read but not acted on.
            var _ = await _httpClient!.PutAsJsonAsync("/SetLayout", ld, options);
            var stringConfig = await _.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// Merges a permission flag with a saved layout flag. A null on either side counts as
        /// allowed, so only an explicit false hides. Outside configure mode both must allow:
        /// permission true and layout false gives false. In configure mode the layout flag is
        /// ignored, so a tab hidden by layout stays reachable while permission true or null still
        /// gives true.
        /// </summary>
        public async Task<bool> UnionVisibilityRules(bool? viewPermission, bool? layoutInfoVisibility, bool? isEditing = null)
        {
            // Only an explicit true means configure mode; null and false both fall through to the
            // combined rule.
            if (isEditing == true)
            {
                return viewPermission != false;
            }

            return (viewPermission != false) && (layoutInfoVisibility != false);
        }


        /// <summary>
        /// Builds the config for one tab from its permission, its saved visibility and three
        /// session values. IsVisible is the final visibility; IsVisibleCheckBoxEnabled and
        /// IsEnabled are false only when permission is explicitly false.
        /// </summary>
        public async Task<controlsConfigTemp?> UpdateExpanderVisibilityNew(updateExpVisNew lds)
        {
            // On both branches the value is read from the session as UTF-8 text and parsed, so it
            // must read as "True" or "False" (any case). Other text throws FormatException.
            // TryGetValue resets the out buffer when the key is missing, which makes GetString
            // throw, so the preset 500-byte array is never what gets decoded.
            var exist2 = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out exist2);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("IsMixedTypeOfSubscriptionPreferred", out exist2);
            }
            var IsMixedTypeOfSubscriptionPreferred = Convert.ToBoolean(Encoding.UTF8.GetString(exist2));

            var exist23 = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("IsFreemium", out exist23);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("IsFreemium", out exist23);
            }
            var IsFreemium = Convert.ToBoolean(Encoding.UTF8.GetString(exist23));

            var existScheduleOfRates = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("TypeOfRates", out existScheduleOfRates);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("TypeOfRates", out existScheduleOfRates);
            }
            // TypeOfRates must be integer text such as "1"; it picks which of the two rate tabs
            // may show.
            var TypeOfRates = Convert.ToInt32(Encoding.UTF8.GetString(existScheduleOfRates));



            controlsConfigTemp ccT = new();

            // Matching uses Contains on the tab name, so any name holding this text takes this
            // branch and its passed-in permission is overwritten.
            if (lds.tabName.Contains("ScheduleOfRatesExpander"))
            {
                // Schedule of rates is allowed only for rate type 1 and only on a mixed or
                // freemium subscription. With TypeOfRates 2 or on a plain subscription it is
                // hidden whatever the layout says.
                lds.viewPermission = TypeOfRates == 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                var v = await UnionVisibilityRules(lds.viewPermission, lds.IsVisible, null);
                ccT.IsVisibleCheckBoxEnabled = (lds.viewPermission != false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                // The subscription test is applied again on top of the union result.
                ccT.IsVisible = v && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);


            }
            else if (lds.tabName.Contains("ChargeRatesExpander"))
            {
                // The counterpart of the branch above: charge rates show for every rate type
                // except 1, again only on a mixed or freemium subscription.
                lds.viewPermission = TypeOfRates != 1 && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
                var v =await UnionVisibilityRules(lds.viewPermission, lds.IsVisible, null);
                ccT.IsVisibleCheckBoxEnabled = (lds.viewPermission != false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                ccT.IsVisible = v && (IsMixedTypeOfSubscriptionPreferred || IsFreemium);
            }

            else
            {
                // Every other tab keeps the permission it was given; isEditing is left at null, so
                // the layout flag always counts here.
                var v = await UnionVisibilityRules(lds.viewPermission, lds.IsVisible);
                ccT.IsVisibleCheckBoxEnabled = (lds.viewPermission != false);
                ccT.IsEnabled = ccT.IsVisibleCheckBoxEnabled;
                ccT.IsVisible = v;
            }
          


            return ccT;

        }

        /// <summary>
        /// Works out whether a tab shows. A layout row that is missing, or whose IsVisible is null,
        /// counts as visible. When no config comes back the result is visible in configure mode and
        /// hidden outside it.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing)
            {
                // CLI is dereferenced without a check, so the caller must pass a non-null list.
                var isExist = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool stateOfVisibility = true;
                if (isExist != null)
                {
                    if (isExist.IsVisible.HasValue)
                    {
                        stateOfVisibility = isExist.IsVisible.Value;
                    }
                }
                updateExpVisNew lds = new()
                {
                    layoutID = layoutID,

                    IsVisible = stateOfVisibility,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                var state = await UpdateExpanderVisibilityNew(lds);
                return state == null || state.IsVisible;

            }
            var isExist2 = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            bool stateOfVisibility2 = true;
            if (isExist2 != null)
            {
                if (isExist2.IsVisible.HasValue)
                {
                    stateOfVisibility2 = isExist2.IsVisible.Value;
                }
            }
            updateExpVisNew lds2 = new()
            {
                layoutID = layoutID,
                IsVisible = stateOfVisibility2,
                isAlwaysVisible = true,
                viewPermission = perm,
                tabName = tabName
            };

            var state2 = await UpdateExpanderVisibilityNew(lds2);
            return state2 != null && state2.IsVisible;
        }
        /// <summary>
        /// Thin wrapper; the list is passed on as it is, so a null list throws in the lookup.
        /// </summary>
        async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo>? CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }






        /// <summary>
        /// Same layout lookup as SetExpanderVisibility, but it ignores configure mode and treats no
        /// config as visible. Its result feeds isVisExp on each tab page, kept apart from the Vis
        /// flags that drive TabItem.Visible.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var isExist = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool stateOfVisibility = true;
                if (isExist != null)
                {
                    if (isExist.IsVisible.HasValue)
                    {
                        stateOfVisibility = isExist.IsVisible.Value;
                    }
                }
                updateExpVisNew lds = new()
                {
                    layoutID = layoutID,

                    IsVisible = stateOfVisibility,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };

                var state = await UpdateExpanderVisibilityNew(lds);
                return state == null || state.IsVisible;
        }
        async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo>? CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }


        /// <summary>
        /// Determines whether this instance set page data.
        /// </summary>
        /// <returns>A task containing the void.</returns>
        public async Task setPageData()
        {

        }

        /// <summary>
        /// Called when the on change handler is triggered.
        /// </summary>
        /// <param name="arg">The value.</param>
        /// <returns>A task.</returns>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the is expander.
        /// </summary>
        /// <returns>The bool.</returns>
        public bool IsExpander { get; set; }

        /// <summary>
        /// Determines the select.
        /// </summary>
        /// <param name="args">The args.</param>
        public void Select(SelectingEventArgs args)
        {
            // For swipe action, cancel the event
            if (args.IsSwiped)
            {
                // Swiping must not change tabs; cancelling keeps the current one.
                args.Cancel = true;
            }
            IsExpander = true;
        }

        /// <summary>
        /// Distats the closed.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns>A task containing the void.</returns>
        public async void closedD(bool args)
        {
            // The parent is told the site ID before the dialog hides. OnOKClick does it the other
            // way round, hiding first.
            dialogClosed!(pageDataEntity);
            await DialogObj!.HideAsync();


        }
        public async void callClone(bool args, int? orderID)
        {
            // The parent must supply callClones; it is invoked without a null check.
            callClones!(true, orderID);
        }
        public async void callDelete(bool args, int? orderID)
        {
            callDeletes!(true, orderID);
        }





        private SitesDetailsPage? sitesDetailsPage;
        /// <summary>
        /// Selected the.
        /// </summary>
        /// <param name="args">The args.</param>
        public void Selected(SelectEventArgs args)
        {
            // For swipe action, cancel the event
            if (args.IsSwiped)
            {
                // Selected fires after the change, and the details page is reloaded on every tab
                // switch. sitesDetailsPage must exist, which holds only once the Details tab has
                // rendered.
                args.Cancel = true;
            }

            sitesDetailsPage!.tabSelectedReload();
        }

        /// <summary>
        /// Adds the.
        /// </summary>
        /// <param name="args">The args.</param>
        public void Added(AddEventArgs args)
        {
        }

        /// <summary>
        /// The tab const variable.
        /// </summary>
        public SfTab? SitesTab;

        /// <summary>
        /// Adds the args.
        /// </summary>
        /// <param name="args">The args.</param>
        public void Adding(AddEventArgs args)
        {
        }

        /// <summary>
        /// Called when the on before internal navigation is triggered.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>A task.</returns>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            // On desktop every internal navigation away from this page is blocked except to the
            // estimate list, the invoice list, the root, or Azure blob storage links. On Android
            // and iOS nothing is blocked.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && !context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.BaseUri) && !context.TargetLocation.Contains("blob.core.windows.net"))
            {
                context.PreventNavigation();
            }
        }
        /// <summary>
        /// Createds the args.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns>A task containing the void.</returns>
        public async Task Created(object args)
        {
            // Tab creation is the first point at which flags can be computed and the details page
            // reloaded.
            await runCheckVisOnAll();
            if (sitesDetailsPage != null)
            {
                sitesDetailsPage.tabSelectedReload();
            }

            // Waits 600 ms before focusing the hidden input, then hides the spinner, so focus
            // lands after the tab content is laid out.
            await Task.Delay(600);

            // Element is only set once the input has rendered; without the check FocusAsync would
            // be called on a missing element.
            if (inputTextForFocus?.Element.HasValue == true)
            {
                await inputTextForFocus.Element.Value.FocusAsync();
            }
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Distats the closed.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <returns>A task containing the void.</returns>
        public async void diaClosed(CloseEventArgs? args)
        {
            // Runs on every close, including the close icon, so the parent always gets the closed
            // ID and the details page drops its data before the next open.
            dialogClosed!(pageDataEntity);
            if (sitesDetailsPage != null)
            { 
                sitesDetailsPage!.clearDataSource();
            }
        }
        /// <summary>
        /// Called when the ok click is triggered.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj!.HideAsync();
            dialogClosed!(pageDataEntity);

        }

        /// <summary>
        /// Called when the cancel click is triggered.
        /// </summary>
        private void OnCancelClick()
        {
            _ = DialogObj!.HideAsync();
        }

        /// <summary>
        /// The authentication state task.
        /// </summary>
        /// <returns>The task.</returns>
        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }

        /// <summary>
        /// Called when the initialized async is triggered.
        /// </summary>
        /// <returns>A task containing the void.</returns>
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Determines whether the ongoing should render.
        /// </summary>
        /// <returns>A task containing the bool.</returns>
        protected override bool ShouldRender()
        {
            return true;
        }

        /// <summary>
        /// Called when the after render async is triggered.
        /// </summary>
        /// <param name="firstRender">The first render.</param>
        /// <returns>A task containing the void.</returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created once on the first render and released in both dispose paths.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        /// <summary>
        /// Disposes the .
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// The dispose async.
        /// </summary>
        /// <returns>A task containing the value task.</returns>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            // DisposeAsync and Dispose both raise dialogDisposed with true, so the parent hears
            // about disposal through either path.
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }
        }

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
#pragma warning restore 1591
