/*
 * A Blazor admin page at /Admin/CompanyAlerts that shows alert settings as a Syncfusion tab strip,
 * one tab per area, each hosting its own alerts component. The first render shows only the
 * Internal Notifications tab. OnAfterRenderAsync then asks the server which areas are on, stores
 * the answers in the visibility flags and re-renders. BuildRenderTree reads those flags, together
 * with the editing state, the config object, the selected entity and IsExpander. It passes them to
 * every tab through AddAlertsTab, which wraps each alerts component in three named cascading
 * values. Later changes to any of that state reach the tabs only when the page renders again.
 */
namespace mibetix.MelbeVik.Pages.Admin
{
    using Blazored.LocalStorage;

    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;

    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Popups;

    using System;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading.Tasks;

    using mibetix.Administration.AlertsPages;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsEx;
   
    [Route("/Admin/CompanyAlerts")]
    public class CompanyAlerts : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Supplied by an ancestor that cascades the authentication state; this class only declares
        /// it.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// OnOKClick invokes this with true after hiding the dialog, so a parent must set it before
        /// that handler can run.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public bool isLoaded { get; set; }

        public Companies_Notifications PageData { get; set; }
        /// <summary>
        /// Stays null until the end of the first OnAfterRenderAsync. If any status request there
        /// throws, it is never created, and the dispose methods then skip it through their null
        /// checks.
        /// </summary>
        private DotNetObjectReference<CompanyAlerts> ObjectReference;
        private EditForm mainForm;
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;
        private SfDialog DialogObj;
        private SfSwitch<bool> isEditingSw;
        /// <summary>
        /// Stored by openDialog and passed as the selContact parameter to every alerts panel each
        /// time the page renders.
        /// </summary>
        public Companies_Notifications pageDataEntity;

        /// <summary>
        /// Each of these flags feeds the Visible attribute of its TabItem. Only the communications
        /// tab starts visible; the rest stay hidden until the server status calls in
        /// OnAfterRenderAsync have finished.
        /// </summary>
        public bool CommsAlertsTabRefVis { get; set; } = true;

        public bool JobAlertsTabRefVis { get; set; } = false;
        public bool EstimateAlertsTabRefVis { get; set; } = false;

        public bool ProjectAlertsTabRefVis { get; set; } = false;
        public bool ContractAlertsTabRefVis { get; set; } = false;

        public bool CustomersAlertsTabRefVis { get; set; } = false;
        public bool SuppliersAlertsTabRefVis { get; set; } = false;
        public bool InvoiceAlertsTabRefVis { get; set; } = false;
        public bool CreditNotesAlertsTabRefVis { get; set; } = false;

        public bool PurchaseTabAlertsRefVis { get; set; } = false;

        public bool InventoryAlertsTabRefVis { get; set; } = false;
        public bool AssetAlertsTabRefVis { get; set; } = false;



        public bool isConfig { get; set; }
        /// <summary>
        /// Cascaded under the name configItems into the content of every tab, whatever value it
        /// holds at render time.
        /// </summary>
        public controlsConfigTemp ccT { get; set; }
        public string hidval { get; set; } = "";
        /// <summary>
        /// Copies the switch state into _isEditing and requests a render, so every panel receives
        /// the new cascaded _isEditing value.
        /// </summary>
        public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)

        {
            _isEditing = args.Checked;
            StateHasChanged();
        }
        /// <summary>
        /// Handed to each alerts panel as its tabRefresh callback.
        /// </summary>
        public async void refreshTab(bool args)

        {
        }

        /// <summary>
        /// Stores the entity without requesting a render, so the panels receive it as selContact on
        /// the next render of this page.
        /// </summary>
        public async Task openDialog(Companies_Notifications cc)
        {

            pageDataEntity = cc;
            CanRenderDetails = true;

        }

        /// <summary>
        /// Cascaded to every panel under the name _isEditing.
        /// </summary>
        private bool _isEditing { get; set; }
        private SfTab mainTab;
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            StateHasChanged();

        }
       
        /// <summary>
        /// Passed to each panel as ExpanderChangedd. Only Select writes it, and it only ever sets
        /// it to true.
        /// </summary>
        public bool IsExpander { get; set; }

        /// <summary>
        /// Runs before a tab changes. A selection made by swiping is cancelled, yet IsExpander is
        /// still set to true, even on a cancelled swipe.
        /// </summary>
        public void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            IsExpander = true;

        }
        /// <summary>
        /// Filled in by the component reference capture in AddAlertsTab once each tab item has
        /// rendered.
        /// </summary>
        TabItem CommsAlertsTabRef;
        TabItem JobAlertsTabRef;
        TabItem EstimateAlertsTabRef;
        TabItem ProjectAlertsTabRef;
        TabItem ContractAlertsTabRef;

        TabItem CustomersAlertsTabRef;
        TabItem SuppliersAlertsTabRef;

        TabItem InvoiceAlertsTabRef;
        TabItem CreditNotesAlertsTabRef;
        TabItem PurchaseTabAlertsRef;
        TabItem InventoryAlertsTabRef;
        TabItem AssetAlertsTabRef;

        /// <summary>
        /// Bound to the hidden invi div so that focus can be moved there after the tab strip is
        /// created.
        /// </summary>
        ElementReference inputTextForFocus;
        /// <summary>
        /// Runs once the tab strip reports it was created and moves focus to the hidden div. Any
        /// exception from FocusAsync is swallowed, so the created event never fails because of
        /// focusing.
        /// </summary>
        public async Task Created(Object args)
        {
            try
            {
                await inputTextForFocus.FocusAsync();
            }
            catch (Exception e)
            { }
        }
        /// <summary>
        /// Runs after a tab change and also cancels it if the selection came from a swipe.
        /// </summary>
        public void Selected(Syncfusion.Blazor.Navigations.SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }

        }

        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
        }



        public async Task setPageData()
        {

        }
        /// <summary>
        /// All loading waits for OnAfterRenderAsync, so the first render uses only the default flag
        /// values.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Always returns true, so every StateHasChanged call leads to a full render.
        /// </summary>
        protected override bool ShouldRender()
        {

            return true;

        }

        /// <summary>
        /// Runs its work only once, on the first render. Each request is awaited in turn, and
        /// httpService.setToken is awaited before every one. If any request throws, the method
        /// stops there, leaving the later flags at their defaults and ObjectReference unset.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender == true)
            {



                await httpService.setToken();
                // The bool response is read case-sensitively, with reference-preserving metadata
                // and a maximum depth of 128; every status call below uses these same options.
                bool invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                await httpService.setToken();
                bool eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });


                await httpService.setToken();
                bool projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
                await httpService.setToken();
                bool jobstatus = await _httpClient.GetFromJsonAsync<bool>("/GetJobsStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                await httpService.setToken();
                bool contstatus = await _httpClient.GetFromJsonAsync<bool>("/GetContStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                // Server answers drive contracts, estimates, jobs, projects and invoices.
                // Customers, suppliers, credit notes, purchase and inventory are switched on
                // without asking. For example, if /GetJobsStatus returns false, the Jobs tab keeps
                // Visible false.
                ContractAlertsTabRefVis = contstatus;
                EstimateAlertsTabRefVis = eststatus;
                JobAlertsTabRefVis = jobstatus;
                EstimateAlertsTabRefVis = eststatus;
                ProjectAlertsTabRefVis = projstatus;
                CustomersAlertsTabRefVis = true;

                SuppliersAlertsTabRefVis = true;

                InvoiceAlertsTabRefVis = invstatus;
                CreditNotesAlertsTabRefVis = true;
                PurchaseTabAlertsRefVis = true;
                InventoryAlertsTabRefVis = true;
                await httpService.setToken();
                // Unlike the other status calls, this one writes straight into its flag rather
                // than going through a local.
                AssetAlertsTabRefVis = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });


                // Renders once with the new flags. On anything other than Android or iOS it waits
                // 1000 ms and renders again, so a desktop browser sees two renders one second
                // apart. On mobile the second render follows at once.
                StateHasChanged();
                // if we are not mobile then include a delay
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);

                }
                await InvokeAsync(StateHasChanged);
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Releases the .NET object reference but leaves the field set, so Dispose or DisposeAsync
        /// will call Dispose on it again later.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }


        }

        /// <summary>
        /// Builds the markup by hand. The sequence numbers are fixed constants, so renders can be
        /// diffed frame by frame, and any change in order should keep each number tied to its
        /// place.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetCompanyAlerts");

            // Invisible div whose reference is captured as the focus target that Created uses.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "invi");
            builder.AddElementReferenceCapture(4, value => inputTextForFocus = value);
            builder.CloseElement();

            builder.OpenComponent<SfTab>(5);
            // On Android or iOS, tab content loads with ContentLoad.Dynamic. Everywhere else it
            // uses ContentLoad.Demand.
            builder.AddAttribute(6, "LoadOn", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()
                ? Syncfusion.Blazor.Navigations.ContentLoad.Dynamic
                : Syncfusion.Blazor.Navigations.ContentLoad.Demand);
            builder.AddAttribute(7, "ID", "admintab");
            builder.AddAttribute(8, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(tabBuilder =>
            {
                // Sets both the previous and next tab animations to AnimationEffect.None, so
                // switching tabs happens with no transition.
                tabBuilder.OpenComponent<TabAnimationSettings>(10);
                tabBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<TabAnimationPrevious>(12);
                    animationBuilder.AddAttribute(13, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();

                    animationBuilder.OpenComponent<TabAnimationNext>(14);
                    animationBuilder.AddAttribute(15, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();
                }));
                tabBuilder.CloseComponent();

                // Connects the tab strip's Selecting, Selected and Created events to this
                // component's handlers.
                tabBuilder.OpenComponent<TabEvents>(16);
                tabBuilder.AddAttribute(17, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
                tabBuilder.AddAttribute(18, "Selected", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectEventArgs>(this, Selected));
                tabBuilder.AddAttribute(19, "Created", EventCallback.Factory.Create<object>(this, Created));
                tabBuilder.CloseComponent();

                // Seven tabs are always emitted in this fixed order, and each one's visibility
                // comes from its flag. The other declared flags and tab references are not passed
                // to any tab here.
                tabBuilder.OpenComponent<TabItems>(20);
                tabBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(itemsBuilder =>
                {
                    AddAlertsTab<CommunicationAlerts>(itemsBuilder, CommsAlertsTabRefVis, "Internal Notifications", tab => CommsAlertsTabRef = tab);
                    AddAlertsTab<JobsAlerts>(itemsBuilder, JobAlertsTabRefVis, "Jobs", tab => JobAlertsTabRef = tab);
                    AddAlertsTab<EstimatesAlerts>(itemsBuilder, EstimateAlertsTabRefVis, "Estimates", tab => EstimateAlertsTabRef = tab);
                    AddAlertsTab<ContractsAlerts>(itemsBuilder, ContractAlertsTabRefVis, "Contracts", tab => ContractAlertsTabRef = tab);
                    AddAlertsTab<ProjectAlerts>(itemsBuilder, ProjectAlertsTabRefVis, "Projects", tab => ProjectAlertsTabRef = tab);
                    AddAlertsTab<InventoryAlerts>(itemsBuilder, InventoryAlertsTabRefVis, "Items", tab => InventoryAlertsTabRef = tab);
                    AddAlertsTab<AssetsAlerts>(itemsBuilder, AssetAlertsTabRefVis, "Asset", tab => AssetAlertsTabRef = tab);
                }));
                tabBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            // Global styles. The tab strip is 85vh tall, and its content area is the full height
            // minus 66px, with vertical scrolling and horizontal overflow hidden.
            builder.AddMarkupContent(22, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    #admintab {
        background: #303030;
        padding-left: 10px;
        padding-right: 10px;
        padding-top: 10px;
    }

    #targetCompanyAlerts {
        height: 100%;
    }

    .e-tab > .e-content {
        height: calc(100% - 66px);
        overflow-y: auto !important;
        overflow-x: hidden;
    }

      .e-tab {
        height: 85vh !important;
    }

    tempInvis {
        visibility: hidden;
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
        /// Emits one TabItem with a text header. Its content nests cascades for configItems, then
        /// _isEditing, then layoutID, which is always an empty string, around the TAlerts
        /// component. That component also gets the selected entity, IsExpander, isVisExp set to
        /// true, and refreshTab. The sequence numbers restart at 0 because each call sits inside
        /// the caller's items fragment.
        /// </summary>
        private void AddAlertsTab<TAlerts>(RenderTreeBuilder builder, bool visible, string header, Action<TabItem> captureRef) where TAlerts : IComponent
        {
            builder.OpenComponent<TabItem>(0);
            builder.AddAttribute(1, "Visible", visible);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<TabHeader>(3);
                headerBuilder.AddAttribute(4, "Text", header);
                headerBuilder.CloseComponent();
            }));
            builder.AddAttribute(5, "ContentTemplate", (RenderFragment)(configBuilder =>
            {
                configBuilder.OpenComponent<CascadingValue<controlsConfigTemp>>(6);
                configBuilder.AddAttribute(7, "Value", ccT);
                configBuilder.AddAttribute(8, "Name", "configItems");
                configBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(editingBuilder =>
                {
                    editingBuilder.OpenComponent<CascadingValue<bool>>(10);
                    editingBuilder.AddAttribute(11, "Value", _isEditing);
                    editingBuilder.AddAttribute(12, "Name", "_isEditing");
                    editingBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(layoutBuilder =>
                    {
                        layoutBuilder.OpenComponent<CascadingValue<string>>(14);
                        layoutBuilder.AddAttribute(15, "Value", string.Empty);
                        layoutBuilder.AddAttribute(16, "Name", "layoutID");
                        layoutBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(alertsBuilder =>
                        {
                            alertsBuilder.OpenComponent<TAlerts>(18);
                            alertsBuilder.AddAttribute(19, "selContact", pageDataEntity);
                            alertsBuilder.AddAttribute(20, "ExpanderChangedd", IsExpander);
                            alertsBuilder.AddAttribute(21, "isVisExp", true);
                            alertsBuilder.AddAttribute(22, "tabRefresh", new Action<bool>(refreshTab));
                            alertsBuilder.CloseComponent();
                        }));
                        layoutBuilder.CloseComponent();
                    }));
                    editingBuilder.CloseComponent();
                }));
                configBuilder.CloseComponent();
            }));
            // The reference capture follows all the attributes, as Blazor requires. It casts the
            // captured component to TabItem and passes it to the caller's setter.
            builder.AddComponentReferenceCapture(23, value => captureRef((TabItem)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Releases the .NET object reference when the component is disposed asynchronously; the
        /// null check covers a first render that never finished.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
        /// <summary>
        /// Does the same release as DisposeAsync for the synchronous disposal path.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
        /// <summary>
        /// Starts hiding the dialog without awaiting it.
        /// </summary>
        private void OnCancelClick()
        {

            DialogObj.HideAsync();
        }
        /// <summary>
        /// Starts hiding the dialog, then at once reports true to the parent through dialogClosed,
        /// without waiting for the hide to finish.
        /// </summary>
        private async void OnOKClick()
        {

            DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }


    }

}
