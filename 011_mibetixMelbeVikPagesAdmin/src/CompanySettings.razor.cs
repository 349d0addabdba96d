/*
 * Renders a routed, tabbed company-settings screen in which each tab hosts its own settings
 * component, and decides from server responses which tabs to show. On the first render it makes
 * eight requests, one after another, each returning a boolean feature status, and refreshes the
 * token before each. It copies the results into the per-tab visibility flags and then renders
 * again so the hidden tabs can appear. The render tree is built by hand: a hidden focus target,
 * then an SfTab whose thirteen items all come from AddSettingsTab. Each item wraps its settings
 * component in cascading values and hands it the company set by openDialog plus callbacks that
 * lead back to the parent's dialogClosed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Admin
{
    /// <summary>
    /// The class implements both IDisposable and IAsyncDisposable, and both paths only release
    /// ObjectReference.
    /// </summary>
    [Route("/Admin/CompanySettings")]
    public class CompanySettings : ComponentBase,IDisposable,IAsyncDisposable
    {

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The parent must supply this action before any settings component closes or OK is
        /// clicked, because cddialogClosed and OnOKClick invoke it directly.
        /// </summary>
        [Parameter]
        public Action<bool>  dialogClosed { get; set; }
        /// <summary>
        /// Stays null until the first OnAfterRenderAsync has loaded all statuses, and is released
        /// by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<CompanySettings> ObjectReference;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        public bool isLoaded { get; set; }
        private Microsoft.AspNetCore.Components.Forms.EditForm mainForm;

        private SfDialog DialogObj;
        /// <summary>
        /// Captured from the hidden "invi" div in BuildRenderTree; Created moves keyboard focus
        /// here once the tab control exists.
        /// </summary>
        ElementReference inputTextForFocus;

        private SfSwitch<bool> isEditingSw;
        private CompanyDetailsPage companyDetailsPage;
        private CompanyPortalSettings? companyPortalSettings;
        /// <summary>
        /// Passed to every tab's settings component as selContact, and null until openDialog runs.
        /// </summary>
        public Companies pageDataEntity;
        public Companies? PageData { get; set; }

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }


        /// <summary>
        /// Stores the company for the tabs and forwards it to the details page only when that
        /// reference exists; it requests no render itself, so the tabs receive the new entity on
        /// the next render.
        /// </summary>
        public async Task openDialog(Companies cc)
        {
          pageDataEntity = cc;

           if (companyDetailsPage != null)
               await companyDetailsPage.setDataForPage(pageDataEntity);
           CanRenderDetails = true;
        }


        /// <summary>
        /// Copies the switch state into _isEditing and re-renders, so the cascading "_isEditing"
        /// value reaches every tab's settings component.
        /// </summary>
        public async void checkChanged(ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;
            StateHasChanged();

        }

        public async void refreshTab(bool args)
        {
        }



        private SfTab? mainTab;
        private TabItem CalSchedTabRef;
        private TabItem InvoiceTabRef;

        private TabItem EstimatesTabRef;

        private TabItem ContactsTabRef;
        private TabItem CustomersTabRef;

        private TabItem ContractsTabRef;
        private TabItem JobsTabRef;
        private TabItem TimeSheetsTabRef;
        private TabItem JobCostingTabRef;
        private TabItem InventoryTabRef;
        private TabItem ProjectTabRef;
        private TabItem MobileDataTabRef;
        private TabItem LocationTabRef;
        private TabItem StorageTabRef;
        private TabItem OverallTabRef;
        private TabItem APITabRef;
        private TabItem HierTabRef;



        /// <summary>
        /// All flags default to false, so every tab is hidden on the first render until
        /// OnAfterRenderAsync fills them in.
        /// </summary>
        public bool CalSchedTabRefVis { get; set; }
        public bool InvoiceTabRefVis { get; set; }
        public bool EstimatesTabRefVis { get; set; }
        public bool ContactsTabRefVis { get; set; }
        public bool ContractsTabRefVis { get; set; }
        public bool CustomersTabRefVis { get; set; }
        public bool JobsTabRefVis { get; set; }
        public bool TimesheetsTabRefVis { get; set; }
        public bool JobCostingTabRefVis { get; set; }
        public bool InventoryTabRefVis { get; set; }
        public bool ProjectTabRefVis { get; set; }
        public bool MobileDataTabRefVis { get; set; }
        public bool LocationTabRefVis { get; set; }
        public bool StorageTabRefVis { get; set; }
        public bool OverallTabRefVis { get; set; }
        public bool APITabRefVis { get; set; }
        public bool HierTabRefVis { get; set; }


        public bool DetailsTabRefVisO { get; set; }
        public bool PortalSettingsTabRefVisO { get; set; }


        public bool isConfig { get; set; }
        /// <summary>
        /// Cascaded to every settings component under the name "configItems"; it can be null.
        /// </summary>
        public controlsConfigTemp? ccT { get; set; }

        /// <summary>
        /// Cascaded under the name "_isEditing" and changed only by checkChanged.
        /// </summary>
        private bool _isEditing { get; set; }
        

        /// <summary>
        /// Only re-renders; it changes no state of its own.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Handed to every settings component as its dialogClosed; it ignores the argument and
        /// always reports true to the parent.
        /// </summary>
        public async void cddialogClosed(bool args)
        {
            dialogClosed.Invoke(true);


        }

        public async Task setPageData()
        {
        }

        /// <summary>
        /// Set to true by Select on every selection attempt and never reset here, then passed to
        /// each settings component as ExpanderChangedd.
        /// </summary>
        public bool IsExpander { get; set; }

        /// <summary>
        /// Bound to the tab's Selecting event; IsExpander is still set to true even when a swipe
        /// cancels the selection.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            // To prevent the swipe action on touch interaction
            if (args.IsSwiped)
                args.Cancel = true;
            IsExpander = true;
        }

        /// <summary>
        /// Bound to the tab's Created event; any exception from FocusAsync is swallowed, so a
        /// failed focus does not break tab creation.
        /// </summary>
        public async Task Created(object args)
        {
            try
            {
                await inputTextForFocus.FocusAsync();
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Bound to the Selected event; it applies the same swipe guard as Select but leaves
        /// IsExpander unchanged.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            // To prevent the swipe action on touch interaction
            if (args.IsSwiped)
                args.Cancel = true;
        }


        /// <summary>
        /// Clears the details page's data source, but only when a details page reference is
        /// present.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {
            if (companyDetailsPage != null)
            {
                companyDetailsPage.clearDataSource();

            };
        }

        public SfButton OkBtn = new SfButton() { IsPrimary = true, Content = "Yes" };
        public SfButton CancelBtn = new SfButton() { Content = "No" };
        /// <summary>
        /// Starts hiding the dialog without awaiting it, then tells the parent with true straight
        /// away.
        /// </summary>
        private async void OnOKClick()
        {
            DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }

        /// <summary>
        /// Only hides the dialog; the parent is not told.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;
        public string hidval { get; set; } = "";

        protected override async Task OnInitializedAsync()
        {

        }

       

        protected override bool ShouldRender()
        {

            return true;
        }

        /// <summary>
        /// Runs its body only on the first render. The eight requests run in sequence, and
        /// GetFromJsonAsync throws on a non-success status, so one failing call stops all later
        /// ones and leaves every flag false.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
            {
                return;
            }

            // These options are shared by all eight status requests, each of which deserializes a
            // single bool.
            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

           // The token is refreshed before every request instead of once, and each request waits
           // for its own refresh to finish.
           await httpService.setToken();
            var invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", jsonOptions);

            await httpService.setToken();
            var eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", jsonOptions);

            await httpService.setToken();
            var projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", jsonOptions);

            await httpService.setToken();
            var jobstatus = await _httpClient.GetFromJsonAsync<bool>("/GetJobsStatus", jsonOptions);

            await httpService.setToken();
            var contstatus = await _httpClient.GetFromJsonAsync<bool>("/GetContStatus", jsonOptions);

            await httpService.setToken();
            var omstatus = await _httpClient.GetFromJsonAsync<bool>("/GetOMStatus", jsonOptions);

            await httpService.setToken();
            var tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", jsonOptions);


            await httpService.setToken();
            var psstatus = await _httpClient.GetFromJsonAsync<bool>("/GetPSStatus", jsonOptions);

            // Example: if /GetJobsStatus returns false, custsite becomes "Customers" and both the
            // Jobs and Jobs Costing tabs stay hidden.
            if (!jobstatus)
            {
                custsite = "Customers";
            }
            JobCostingTabRefVis = jobstatus;
            JobsTabRefVis = jobstatus;
            // The Scheduling tab follows the PS status, not a scheduling-named endpoint.
            CalSchedTabRefVis = psstatus;
            InvoiceTabRefVis = invstatus;
            EstimatesTabRefVis = eststatus;
            // These tabs are always shown once loading succeeds, whatever the server reports.
            ContactsTabRefVis = true;
            ContractsTabRefVis = contstatus;
            CustomersTabRefVis = true;
            TimesheetsTabRefVis = tsstatus;
            InventoryTabRefVis = true;
            ProjectTabRefVis = projstatus;
            MobileDataTabRefVis = omstatus;
            LocationTabRefVis = true;
            APITabRefVis = true;
            HierTabRefVis = true;
            StorageTabRefVis = true;
            OverallTabRefVis = true;

            // The first re-render makes the tabs with newly set visibility appear.
            StateHasChanged();

            // Off Android and iOS it waits 500 ms before the second render; on those platforms the
            // second render follows at once.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(500);
            }



            await InvokeAsync(StateHasChanged);
            // Created only after every status loaded; if any request throws it stays null, and the
            // disposal methods check for null.
            ObjectReference = DotNetObjectReference.Create(this);
        }

        /// <summary>
        /// Does the same as Dispose and can be called directly.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Sequence numbers are fixed per call site, as Blazor's diffing requires; each tab gets
        /// its own region so that AddSettingsTab can reuse 0–4 inside it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This invisible div exists only to receive focus from Created.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "invi");
            builder.AddElementReferenceCapture(2, value => inputTextForFocus = value);
            builder.CloseElement();

            builder.OpenComponent<SfTab>(3);
            // On Android and iOS, Dynamic keeps only the selected tab's content rendered;
            // elsewhere, Demand renders a tab's content when it is first selected and keeps it.
            builder.AddAttribute(4, "LoadOn", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? ContentLoad.Dynamic : ContentLoad.Demand);
            builder.AddAttribute(5, "ID", "admintab");
            builder.AddAttribute(6, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<TabAnimationSettings>(0);
                tab.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<TabAnimationPrevious>(0);
                    // Both tab transition animations are turned off.
                    animation.AddAttribute(1, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animation.CloseComponent();
                    animation.OpenComponent<TabAnimationNext>(2);
                    animation.AddAttribute(3, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animation.CloseComponent();
                }));
                tab.CloseComponent();

                tab.OpenComponent<TabEvents>(2);
                // EventCallbacks created with this as the receiver re-render this component after
                // each handler runs.
                tab.AddAttribute(3, "Selecting", EventCallback.Factory.Create<SelectingEventArgs>(this, Select));
                tab.AddAttribute(4, "Selected", EventCallback.Factory.Create<SelectEventArgs>(this, Selected));
                tab.AddAttribute(5, "Created", EventCallback.Factory.Create<object>(this, Created));
                tab.CloseComponent();

                tab.OpenComponent<TabItems>(6);
                tab.AddAttribute(7, "ChildContent", (RenderFragment)(items =>
                {
                    // Sequence numbers 0–12 become region ids, so they must stay distinct and
                    // stable. Headers can differ from flag names: "Items" uses InventoryTabRefVis,
                    // and "Jobs Costing" mirrors the jobs status.
                    AddSettingsTab<CompanyEstimateSettings>(items, 0, EstimatesTabRefVis, "Estimates", tabRef => EstimatesTabRef = tabRef);
                    AddSettingsTab<CompanyJobsSettings>(items, 1, JobsTabRefVis, "Jobs", tabRef => JobsTabRef = tabRef);
                    AddSettingsTab<CompanyTimeSheetSettings>(items, 2, TimesheetsTabRefVis, "TimeSheets", tabRef => TimeSheetsTabRef = tabRef);
                    AddSettingsTab<CompanyInvoicingSettings>(items, 3, InvoiceTabRefVis, "Invoicing", tabRef => InvoiceTabRef = tabRef);
                    AddSettingsTab<CompanyProjectSettings>(items, 4, ProjectTabRefVis, "Projects", tabRef => ProjectTabRef = tabRef);
                    AddSettingsTab<CompanyContactsSettings>(items, 5, ContactsTabRefVis, "Contacts", tabRef => ContactsTabRef = tabRef);
                    AddSettingsTab<CompanyContractsSettings>(items, 6, ContractsTabRefVis, "Contracts", tabRef => ContractsTabRef = tabRef);
                    AddSettingsTab<CompanyJobsCostingSettings>(items, 7, JobCostingTabRefVis, "Jobs Costing", tabRef => JobCostingTabRef = tabRef);
                    AddSettingsTab<CompanySchedulingSettings>(items, 8, CalSchedTabRefVis, "Scheduling", tabRef => CalSchedTabRef = tabRef);
                    AddSettingsTab<CompanyInventorySettings>(items, 9, InventoryTabRefVis, "Items", tabRef => InventoryTabRef = tabRef);
                    AddSettingsTab<CompanyMobileSettings>(items, 10, MobileDataTabRefVis, "Offline Mobile", tabRef => MobileDataTabRef = tabRef);
                    AddSettingsTab<CompanyStorageSettings>(items, 11, StorageTabRefVis, "Storage", tabRef => StorageTabRef = tabRef);
                    AddSettingsTab<CompanyAPISettings>(items, 12, APITabRefVis, "Developer", tabRef => APITabRef = tabRef);
                }));
                tab.CloseComponent();
            }));
            builder.CloseComponent();

            // The style block is emitted after the tab control at sequence 8, so the sequence
            // numbers of this builder keep increasing.
            builder.AddMarkupContent(8, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    #targetCompanySettings {
        height: 100%;
    }


  /*  .e-tab .e-content {
        height: calc(100% - 50px);
        overflow-y: auto;
    }

    .e-tab {
        height: calc(100% - 50px) !important;
    }
*/

    #admintab {
        background: #303030;
        padding-left: 10px;
        padding-right: 10px;
        padding-top: 10px;
    }

    tempInvis {
        visibility: hidden;
    }

    .e-tab > .e-content {
        height: calc(100% - 66px);
        overflow-y: auto !important;
        overflow-x: hidden;
    }

    .e-tab {
        height: 85vh !important;
    }

    .DDialogClass {
        margin-left: 1px;
        margin-right: 2px;
        /*top: 2px !important;*/
        /* width: calc(100% - 250px) !important;*/
        height: 100%;
        max-height:none !important;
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
        /// Adds one TabItem whose visibility comes from visible and whose content is a TSettings
        /// instance. TSettings must declare the parameters selContact, dialogClosed,
        /// ExpanderChangedd, isVisExp and tabRefresh, or Blazor throws when it sets them.
        /// </summary>
        private void AddSettingsTab<TSettings>(RenderTreeBuilder builder, int sequence, bool visible, string headerText, Action<TabItem> captureTabRef) where TSettings : IComponent
        {
            // The region gives each tab its own sequence space, so the nested numbers 0–4 do not
            // clash between tabs.
            builder.OpenRegion(sequence);
            builder.OpenComponent<TabItem>(0);
            builder.AddAttribute(1, "Visible", visible);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<TabHeader>(0);
                header.AddAttribute(1, "Text", headerText);
                header.CloseComponent();
            }));
            builder.AddAttribute(3, "ContentTemplate", (RenderFragment)(content =>
            {
                // The three cascading values are named, so a settings component must read each one
                // by its exact name: configItems, _isEditing and layoutID.
                content.OpenComponent<CascadingValue<controlsConfigTemp>>(0);
                content.AddAttribute(1, "Value", ccT);
                content.AddAttribute(2, "Name", "configItems");
                content.AddAttribute(3, "ChildContent", (RenderFragment)(editing =>
                {
                    editing.OpenComponent<CascadingValue<bool>>(0);
                    editing.AddAttribute(1, "Value", _isEditing);
                    editing.AddAttribute(2, "Name", "_isEditing");
                    editing.AddAttribute(3, "ChildContent", (RenderFragment)(layout =>
                    {
                        layout.OpenComponent<CascadingValue<string>>(0);
                        // The layoutID value is always the empty string here.
                        layout.AddAttribute(1, "Value", string.Empty);
                        layout.AddAttribute(2, "Name", "layoutID");
                        layout.AddAttribute(3, "ChildContent", (RenderFragment)(settings =>
                        {
                            settings.OpenComponent<TSettings>(0);
                            // Each render passes the current pageDataEntity and IsExpander, so
                            // changes reach the tabs only after this component re-renders.
                            settings.AddAttribute(1, "selContact", pageDataEntity);
                            settings.AddAttribute(2, "dialogClosed", new Action<bool>(cddialogClosed));
                            settings.AddAttribute(3, "ExpanderChangedd", IsExpander);
                            settings.AddAttribute(4, "isVisExp", true);
                            settings.AddAttribute(5, "tabRefresh", new Action<bool>(refreshTab));
                            settings.CloseComponent();
                        }));
                        layout.CloseComponent();
                    }));
                    editing.CloseComponent();
                }));
                content.CloseComponent();
            }));
            // The TabItem reference is captured after render through the caller's setter, for
            // example JobsTabRef for the Jobs tab.
            builder.AddComponentReferenceCapture(4, value => captureTabRef((TabItem)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Releases the same ObjectReference as Dispose, with the same null check.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        public async void Dispose()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Starts as "Customers &amp; Sites" and becomes "Customers" when the jobs status is false;
        /// the render tree built here does not read it.
        /// </summary>
        public string custsite = "Customers & Sites";
    }
}
