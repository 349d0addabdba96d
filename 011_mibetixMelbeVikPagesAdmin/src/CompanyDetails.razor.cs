/*
 * Code-behind for a Blazor dialog that shows a company's record across Syncfusion tabs. A parent
 * calls openDialog with a Companies entity, and that entity is passed on to the embedded
 * companyDetailsPage component. The dialog reports closing to the parent through the dialogClosed
 * callback. On first render the component sets the HTTP token, reads a portal purchase flag from
 * the server into isCPPurchased, and creates a .NET object reference for JavaScript interop. All
 * three dispose paths release that reference.
 */
using BlazorTemplater;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Importer;

namespace mibetix.MelbeVik.Pages.Admin
{
    public partial class CompanyDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        private EditForm mainForm;
        private SfDialog DialogObj;
        private SfSwitch<bool> isEditingSw;
        private CompanyDetailsPage companyDetailsPage;
        private CompanyPortalSettings companyPortalSettings;
        public mibetix.shared.ModelsAuthCore.Companies pageDataEntity;
        private SfTab mainTab;
        private TabItem DetailsTabRef;
        private TabItem PortalSettingsTabRef;
        private TabItem SpareFieldsTabRef;
        private TabItem DocumentsTabRef;
        private TabItem RemidersTabRef;
        private TabItem NotesTabRef;
        private TabItem HistoryTabRef;
        private TabItem CompanySyncTabRef;
        private ElementReference inputTextForFocus;
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public SfButton OkBtn = new SfButton { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "No" };
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        public bool isLoaded { get; set; } = false;
        public mibetix.shared.ModelsAuthCore.Companies PageData { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        public bool isCPPurchased { get; set; } = false;
        public bool isConfig { get; set; }
        public controlsConfigTemp ccT { get; set; }
        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;
        public bool DetailsTabRefVis { get; set; } = true;
        public bool CompanySyncTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;
        public bool DetailsTabRefVisO { get; set; } = true;
        public bool PortalSettingsTabRefVisO { get; set; } = true;
        public string hidval { get; set; } = "";
        /// <summary>
        /// Stores the entity before the child page loads it, so pageDataEntity and the child show
        /// the same record. companyDetailsPage must already be assigned, or the call throws a
        /// NullReferenceException.
        /// </summary>
        public async Task openDialog(Companies cc)
        {
            pageDataEntity = cc;
            await companyDetailsPage.setDataForPage(pageDataEntity);
             CanRenderDetails = true;
        }
        /// <summary>
        /// Always passes true to the parent, whatever args holds. If no dialogClosed handler was
        /// supplied, Invoke throws.
        /// </summary>
        public async void cddialogClosed(bool args)
        {
            dialogClosed.Invoke(true);
        }
        /// <summary>
        /// Copies the switch state into _isEditing. StateHasChanged re-renders the markup so it
        /// follows the new editing mode.
        /// </summary>
        public async void checkChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            _isEditing = args.Checked;
            StateHasChanged();
        }
        public async void refreshTab(bool args)
        {
        }
        public async Task setPageData()
        {
        }
      
        bool _isEditing { get; set; }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        public bool IsExpander { get; set; }

        /// <summary>
        /// Runs before a tab changes. It cancels changes started by a swipe, so only clicks or taps
        /// switch tabs. IsExpander is set even when the change is cancelled.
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
        /// Focus can fail if the element is not rendered yet. Any exception is caught and ignored,
        /// so opening the dialog does not fail because of focus.
        /// </summary>
        public async Task Created(object args)
        {
            try
            {
                await inputTextForFocus.FocusAsync();
            }
            catch (Exception E) { }
        }
        /// <summary>
        /// Runs after a tab change and asks the child page to reload for the newly selected tab.
        /// </summary>
        public void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            companyDetailsPage.tabSelectedReload();
        }
        /// <summary>
        /// The null check lets the dialog close before the child page exists without throwing.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            if (companyDetailsPage != null)
            {
                companyDetailsPage.clearDataSource();
            }
        }
        /// <summary>
        /// OK hides the dialog and notifies the parent with true. Cancel (below) only hides it, so
        /// the parent gets no notification.
        /// </summary>
        private async void OnOKClick()
        {
            DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        [CascadingParameter]
    Task<AuthenticationState> authenticationStateTask { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        protected override bool ShouldRender()
        {
            return true;
        }
        private Microsoft.JSInterop.DotNetObjectReference<CompanyDetails> ObjectReference;
        /// <summary>
        /// Runs only once, after the first render. setToken is called before the request. Because
        /// this change happens after rendering, StateHasChanged is needed for markup that reads
        /// isCPPurchased to update. ObjectReference is created only here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                var isCp = await _httpClient.GetFromJsonAsync<bool>("/GetCPStatus",new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                isCPPurchased = isCp;
                StateHasChanged();
                ObjectReference = DotNetObjectReference.Create(this);
            } 
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// If the component is disposed before its first render, ObjectReference is still null and
        /// nothing is released.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
