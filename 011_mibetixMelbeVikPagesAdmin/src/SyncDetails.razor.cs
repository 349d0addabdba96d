/*
 * Hosts an admin screen that shows one company's account-sync view inside a single-tab Syncfusion
 * tab strip. BuildRenderTree builds the markup by hand. It passes the chosen Companies record, the
 * edit flag and the last visibility config down to a CompanySyncPage child, using parameters and
 * named cascading values. openDialog hands a record to that child, and the tab and dialog events
 * call back into it to reload or clear its data. The SetExpanderVisibility helpers PUT a
 * layout-visibility request to the server and keep the returned controlsConfigTemp in ccT, which
 * the next render cascades down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Importer;

namespace mibetix.MelbeVik.Pages.Admin;

    /// <summary>
    /// Serves /Admin/SyncDetails; there is no Razor template, so every element and component comes
    /// from BuildRenderTree below.
    /// </summary>
    [Route("/Admin/SyncDetails")]
    public class SyncDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; } = default!;

        public string hidval { get; set; } = "";

        /// <summary>
        /// The company record shown in the tab; openDialog sets it and BuildRenderTree passes it to
        /// CompanySyncPage as selContact.
        /// </summary>
        public Companies pageDataEntity = default!;

        /// <summary>
        /// Callback from the host; OnOKClick invokes it with true after hiding the dialog.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }


        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Created once after the first render and released by DisposeOld, Dispose and
        /// DisposeAsync, each of which null-checks it first.
        /// </summary>
        private DotNetObjectReference<SyncDetails>? ObjectReference;



        public bool isLoaded { get; set; } = false;


        public Companies PageData { get; set; } = default!;
        private EditForm? mainForm;
        SfDialog? DialogObj;
        SfSwitch<bool>? isEditingSw;
        /// <summary>
        /// Filled by the reference capture inside the tab's content template, so it stays null
        /// until that content has rendered at least once.
        /// </summary>
        CompanySyncPage? companySyncPage;

        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// When true, BuildRenderTree adds a "Configure Screen" switch whose changes set _isEditing
        /// through checkChanged.
        /// </summary>
        public bool isConfig { get; set; } = false;
        /// <summary>
        /// Holds the last controlsConfigTemp read back from /UpdateExpanderVisibilityNew; the next
        /// render cascades it to the child under the name "configItems".
        /// </summary>
        public controlsConfigTemp ccT { get; set; }
        SfTab? mainTab;
        TabItem? DetailsTabRef;
        TabItem? CompanyStyleTabRef;
        TabItem? SpareFieldsTabRef;
        TabItem? DocumentsTabRef;
        TabItem? RemidersTabRef;
        TabItem? NotesTabRef;
        TabItem? HistoryTabRef;
        TabItem? CompanySyncTabRef;

        /// <summary>
        /// Stores the record and asks the captured CompanySyncPage to load it. This needs
        /// companySyncPage to have been captured by an earlier render, because the call is made on
        /// it without a null check.
        /// </summary>
        public async Task openDialog(Companies cc)
        {
            pageDataEntity = cc;

            await companySyncPage.setDataForPage(pageDataEntity);
            // Set only after the child has finished loading the new record.
            CanRenderDetails = true;
        }
        public bool CanRenderDetails { get; set; } = true;
        /// <summary>
        /// Copies the switch state into _isEditing and re-renders, so the cascading "_isEditing"
        /// value reaching CompanySyncPage changes at once.
        /// </summary>
        public async void checkChanged(ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;
            StateHasChanged();
        }
        public async void refreshTab(bool args)
        {

        }

        /// <summary>
        /// Looks up layoutID in CLI, sends the found visibility (false when there is no entry) to
        /// the server, and returns the server's IsVisible. Both branches of the _isEditing test
        /// build and send the same request, so the flag does not change what is returned.
        /// </summary>
        public async Task<bool> SetExpanderVisibility(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            if (_isEditing)
            {
                // FirstOrDefault takes the first matching entry when layoutIDs repeat; when none
                // matches, isVis stays false.
                var cli = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool isVis = false;
                if (cli != null)
                {
                    isVis = (bool)cli.IsVisible;
                }
                // isAlwaysVisible is always sent as true; perm is passed through as
                // viewPermission, null when the caller gives none.
                updateExpVisNew lds = new updateExpVisNew()
                {
                    layoutID = layoutID,
                    IsVisible = isVis,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };
                // Refreshes the auth token on the shared HTTP service before the request.
                await httpService.setToken();
                // Preserve makes System.Text.Json write and expect $id/$ref metadata. With
                // case-insensitive matching off, response property names must match the C# names
                // exactly to be read.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var result = await _httpClient.PutAsJsonAsync($"/UpdateExpanderVisibilityNew", lds, options);
                ccT = await result.Content.ReadFromJsonAsync<controlsConfigTemp>(options);
                // Falls back to visible when the body deserializes to null. For example, a JSON
                // null body returns true, while a body whose IsVisible is false returns false.
                return ccT == null ? true : ccT.IsVisible;
            }
            else
            {
                var cli = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
                bool isVis = false;
                if (cli != null)
                {
                    isVis = (bool)cli.IsVisible;
                }
                updateExpVisNew lds = new updateExpVisNew()
                {
                    layoutID = layoutID,
                    IsVisible = isVis,
                    isAlwaysVisible = true,
                    viewPermission = perm,
                    tabName = tabName
                };
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var result = await _httpClient.PutAsJsonAsync($"/UpdateExpanderVisibilityNew", lds, options);
                ccT = await result.Content.ReadFromJsonAsync<controlsConfigTemp>(options);
                return ccT == null ? true : ccT.IsVisible;
            }
        }
        /// <summary>
        /// Thin pass-through that lets callers inside the class use a private name.
        /// </summary>
        private async Task<bool> checkVisiblity(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibility(layoutID, CLI, tabName, perm);
        }

        /// <summary>
        /// Sends the same request as SetExpanderVisibility without consulting _isEditing, and also
        /// overwrites ccT with the response.
        /// </summary>
        public async Task<bool> SetExpanderVisibilityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            var cli = CLI.FirstOrDefault(x => x.LayoutID == layoutID);
            bool isVis = false;
            if (cli != null)
            {
                isVis = (bool)cli.IsVisible;
            }
            updateExpVisNew lds = new updateExpVisNew()
            {
                layoutID = layoutID,
                IsVisible = isVis,
                isAlwaysVisible = true,
                viewPermission = perm,
                tabName = tabName
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.PutAsJsonAsync($"/UpdateExpanderVisibilityNew", lds, options);
            ccT = await result.Content.ReadFromJsonAsync<controlsConfigTemp>(options);
            return ccT == null ? true : ccT.IsVisible;
        }
        private async Task<bool> checkVisiblityO(string layoutID, List<Companies_LayoutInfo> CLI, string tabName, bool? perm = null)
        {
            return await SetExpanderVisibilityO(layoutID, CLI, tabName, perm);
        }

        public async Task setPageData( )
        {
           
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public bool IsExpander { get; set; }

        /// <summary>
        /// Runs before a tab change. A swipe gesture cancels the change, so only clicks or taps
        /// switch tabs, and every attempt, swiped or not, marks IsExpander true.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            // IsExpander reaches the child as ExpanderChangedd only on the next render.
            IsExpander = true;
        }
        /// <summary>
        /// After the tab strip is created, moves focus to the hidden div captured as
        /// inputTextForFocus. Any exception from FocusAsync is swallowed, so a focus failure does
        /// not break creation.
        /// </summary>
        public  async Task Created(object args)
        {
            try
            {
                await inputTextForFocus.FocusAsync();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Captured from the div with class "invi" in BuildRenderTree; it exists only as a focus
        /// target.
        /// </summary>
        ElementReference inputTextForFocus;
        /// <summary>
        /// After a tab is selected, asks the child to reload. It dereferences companySyncPage
        /// without a check, so the child must already be captured.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
          
            companySyncPage.tabSelectedReload();
        }
        /// <summary>
        /// Clears the child's data source when the dialog closes, so the next opened record does
        /// not show stale rows; it skips this when the child was never rendered.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {
            if (companySyncPage != null)
            {
                companySyncPage.clearDataSource();
            }
        }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Always allows re-rendering, so every StateHasChanged call rebuilds the tree.
        /// </summary>
        protected override bool ShouldRender()
        {
            return true;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render, so re-renders do not replace the reference.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals that Blazor's diff uses to match frames between
        /// renders, so they must stay unique and constant. The optional config block holds 2 to 10,
        /// and leaving it out simply skips those numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetSyncDetails");
            // Configuration header with a label and an SfSwitch bound to checkChanged; the switch
            // instance is captured into isEditingSw.
            if (isConfig)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "row mt-1 mb-3 ml-1");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "col-md");
                builder.AddMarkupContent(6, "<span class=\"mr-2\"> Configure Screen </span> ");
                builder.OpenComponent<SfSwitch<bool>>(7);
                builder.AddComponentParameter(8, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool>>(this, checkChanged));
                builder.AddComponentParameter(9, "Name", "isEditing");
                builder.AddComponentReferenceCapture(10, value => isEditingSw = (SfSwitch<bool>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "invi");
            builder.AddElementReferenceCapture(13, value => inputTextForFocus = value);
            builder.CloseElement();

            builder.OpenComponent<SfTab>(14);
            // Android or iOS gets Dynamic loading and every other platform gets on-demand loading.
            // The platform is decided by OperatingSystem checks at the time of rendering.
            builder.AddComponentParameter(15, "LoadOn", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? ContentLoad.Dynamic : ContentLoad.Demand);
            builder.AddComponentParameter(16, "ID", "admintab");
            builder.AddComponentParameter(17, "OverflowMode", OverflowMode.Scrollable);
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(tabBuilder =>
            {
                // Sets both previous and next animations to None, so switching tabs has no
                // transition.
                tabBuilder.OpenComponent<TabAnimationSettings>(19);
                tabBuilder.AddComponentParameter(20, "ChildContent", (RenderFragment)(animBuilder =>
                {
                    animBuilder.OpenComponent<TabAnimationPrevious>(21);
                    animBuilder.AddComponentParameter(22, "Effect", AnimationEffect.None);
                    animBuilder.CloseComponent();
                    animBuilder.OpenComponent<TabAnimationNext>(23);
                    animBuilder.AddComponentParameter(24, "Effect", AnimationEffect.None);
                    animBuilder.CloseComponent();
                }));
                tabBuilder.CloseComponent();

                // Wires the Selecting, Selected and Created tab events to Select, Selected and
                // Created in this class.
                tabBuilder.OpenComponent<TabEvents>(25);
                tabBuilder.AddComponentParameter(26, "Selecting", EventCallback.Factory.Create<SelectingEventArgs>(this, Select));
                tabBuilder.AddComponentParameter(27, "Selected", EventCallback.Factory.Create<SelectEventArgs>(this, Selected));
                tabBuilder.AddComponentParameter(28, "Created", EventCallback.Factory.Create<object>(this, Created));
                tabBuilder.CloseComponent();

                tabBuilder.OpenComponent<TabItems>(29);
                tabBuilder.AddComponentParameter(30, "ChildContent", (RenderFragment)(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<TabItem>(31);
                    // CompanySyncTabRefVis controls whether the only tab, "Accounts Sync", is
                    // shown.
                    itemsBuilder.AddComponentParameter(32, "Visible", CompanySyncTabRefVis);
                    itemsBuilder.AddComponentParameter(33, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        headerBuilder.OpenComponent<TabHeader>(34);
                        headerBuilder.AddComponentParameter(35, "Text", "Accounts Sync");
                        headerBuilder.CloseComponent();
                    }));
                    itemsBuilder.AddComponentParameter(36, "ContentTemplate", (RenderFragment)(contentBuilder =>
                    {
                        // Nests three named cascading values (config, edit flag and layoutID)
                        // around CompanySyncPage, so descendants can read them by name.
                        contentBuilder.OpenComponent<CascadingValue<controlsConfigTemp>>(37);
                        contentBuilder.AddComponentParameter(38, "Value", ccT);
                        contentBuilder.AddComponentParameter(39, "Name", "configItems");
                        contentBuilder.AddComponentParameter(40, "ChildContent", (RenderFragment)(configBuilder =>
                        {
                            configBuilder.OpenComponent<CascadingValue<bool>>(41);
                            configBuilder.AddComponentParameter(42, "Value", _isEditing);
                            configBuilder.AddComponentParameter(43, "Name", "_isEditing");
                            configBuilder.AddComponentParameter(44, "ChildContent", (RenderFragment)(editingBuilder =>
                            {
                                editingBuilder.OpenComponent<CascadingValue<string>>(45);
                                // layoutID is cascaded as an empty string at this level.
                                editingBuilder.AddComponentParameter(46, "Value", string.Empty);
                                editingBuilder.AddComponentParameter(47, "Name", "layoutID");
                                editingBuilder.AddComponentParameter(48, "ChildContent", (RenderFragment)(pageBuilder =>
                                {
                                    pageBuilder.OpenComponent<CompanySyncPage>(49);
                                    pageBuilder.AddComponentParameter(50, "selContact", pageDataEntity);
                                    // The child receives IsExpander as ExpanderChangedd,
                                    // SubscriptionTabRefVisO as isVisExp, and refreshTab as its
                                    // tabRefresh callback.
                                    pageBuilder.AddComponentParameter(51, "ExpanderChangedd", IsExpander);
                                    pageBuilder.AddComponentParameter(52, "isVisExp", SubscriptionTabRefVisO);
                                    pageBuilder.AddComponentParameter(53, "tabRefresh", new Action<bool>(refreshTab));
                                    // Captures the child instance, which openDialog, Selected and
                                    // diaClosed then call into.
                                    pageBuilder.AddComponentReferenceCapture(54, value => companySyncPage = (CompanySyncPage)value);
                                    pageBuilder.CloseComponent();
                                }));
                                editingBuilder.CloseComponent();
                            }));
                            configBuilder.CloseComponent();
                        }));
                        contentBuilder.CloseComponent();
                    }));
                    // Keeps the TabItem instance in CompanySyncTabRef.
                    itemsBuilder.AddComponentReferenceCapture(55, value => CompanySyncTabRef = (TabItem)value);
                    itemsBuilder.CloseComponent();
                }));
                tabBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Inline styles emitted with the component. The tab strip is fixed at 85vh, and its
            // content area gets the remaining height minus 66px with vertical scrolling. The
            // "#targetSyncDetails" rule sizes the root div.
            builder.AddMarkupContent(56, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    #targetSyncDetails {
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

    #admintab {
        background: #303030;
        padding-left: 10px;
        padding-right: 10px;
        padding-top: 10px;
    }
</style>");
        }

        /// <summary>
        /// Hides the dialog and reports confirmation through dialogClosed(true); both calls need
        /// DialogObj and dialogClosed to be set.
        /// </summary>
        private async void OnOKClick()
        {
            DialogObj.HideAsync();
            dialogClosed(true);
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        /// <summary>
        /// Tab-visibility flags default to true, so everything shows until set otherwise. In this
        /// file only CompanySyncTabRefVis and SubscriptionTabRefVisO are read during rendering.
        /// </summary>
        public bool Checked { get; set; } = true;
        public bool DetailsTabRefVis { get; set; } = true;
        public bool CompanyStyleTabRefVis { get; set; } = true;
        public bool CompanySyncTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;

        public bool DetailsTabRefVisO { get; set; } = true;
        public bool SubscriptionTabRefVisO { get; set; } = true;
        public bool SpareFieldsTabRefVisO { get; set; } = true;
        public bool DocumentsTabRefVisO { get; set; } = true;
        public bool RemidersTabRefVisO { get; set; } = true;
        public bool NotesTabRefVisO { get; set; } = true;
        public bool HistoryTabRefVisO { get; set; } = true;

        /// <summary>
        /// Edit mode flag: set by the configure switch, cascaded to the child as "_isEditing", and
        /// tested in SetExpanderVisibility.
        /// </summary>
        private bool _isEditing { get; set; } = false;

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the JS interop reference when the component is disposed asynchronously.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous disposal path; it releases the same reference as DisposeAsync, and the null
        /// check keeps it harmless if the reference was never created.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
