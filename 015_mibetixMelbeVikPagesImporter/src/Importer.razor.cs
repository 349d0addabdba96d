/*
 * Renders an import menu page whose buttons each open a dialog on a child import component for one
 * kind of data. The first render shows only the hidden dialog components and headings, because
 * every permission flag starts false. After that render, OnAfterRenderAsync checks the permissions
 * cached in local storage against the server's last-update time and refreshes or re-posts them. It
 * then reads one flag per button from PermissionsMethodsClient and re-renders. The click handlers
 * rely on component references that BuildRenderTree captures when the dialogs are first rendered.
 */
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Buttons;

namespace mibetix.MelbeVik.Pages.Importer
{
    /// <summary>
    /// Reachable at this route; the markup is built by hand in BuildRenderTree, so the sequence
    /// numbers there must stay fixed and unique.
    /// </summary>
    [Route("/Importer/Importer")]
 
    public class Importer : ComponentBase, IDisposable, IAsyncDisposable
    {

        [Inject] private PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject]

        private NavigationManager navigation { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Created only on the first render, so it stays null if the component is disposed before
        /// then; the dispose methods check for that.
        /// </summary>
        private Microsoft.JSInterop.DotNetObjectReference<Importer> ObjectReference;

        /// <summary>
        /// Set by the reference captures in BuildRenderTree once each child component is rendered;
        /// until then they are null.
        /// </summary>
        InvListsPreImport invListsPreImport;
        PriceListsPreImport priceListsPreImport;
        AssetsImport assetsImport;
        SuppliersImport suppliersImport;
        SitesImport sitesImport;
        CustomersImport customersImport;
        ContactsImport contactsImport;

        /// <summary>
        /// All flags start false, so no import button appears until OnAfterRenderAsync sets them
        /// and calls StateHasChanged.
        /// </summary>
        private bool canImportcontacts { get; set; }
        private bool canImportcustomers { get; set; }
        private bool canImportsites { get; set; }
        private bool canImportsuppliers { get; set; }
        private bool canImportassets { get; set; }
        private bool canImportpricelists { get; set; }
        private bool canImportinvlists { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }



        /// <summary>
        /// Navigates to this page's own route.
        /// </summary>
        private void NavigateBackClick()
        {
            navigation.NavigateTo("Importer/Importer");
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // The cached permissions may be missing on a first visit, which forces the refresh
                // branch below.
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();

                // A token created with new never signals cancellation, so these requests run until
                // they complete or fail.
                CancellationToken cancellationToken = new CancellationToken();
                // Property names must match in exact case, and Preserve makes the serializer read
                // and write $id/$ref reference metadata. The same options are used for every call
                // here.
                var jsonSerializerSettings = new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var lastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", jsonSerializerSettings, cancellationToken);
                // Refreshes when nothing is cached or the server's update time differs from the
                // one stored with the cache. For example, a cache stamped earlier than the
                // server's value is replaced. Otherwise the cached copy is reused.
                if ((perms == null) || (lastUpdate != perms.LastUpdated))
                {
                    // setToken is awaited again before each request group, so every call below
                    // goes out after it has completed.
                    await httpService.setToken();


                    var initialPerm = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", jsonSerializerSettings, cancellationToken);

                    // Stores the fresh copy first, so the next visit can compare its LastUpdated
                    // against the server.
                    await localStorage.SetItemAsync<PermissionsMini>("perms", initialPerm);
                    await permissionsMethods.setInitialPermissions(initialPerm);
                }
                else
                {
                    await httpService.setToken();
                    // With an up-to-date cache, the cached permissions are posted back to the
                    // server instead of fetching new ones.
                    await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, jsonSerializerSettings, cancellationToken);


                }

   


                // Each flag controls one button in BuildRenderTree; price lists and inventory both
                // read GetStockNewP, so they always show or hide together.
                canImportcontacts = permissionsMethods.GetContactImportPNA();
                canImportcustomers = permissionsMethods.GetCustomerNewP();
                canImportsuppliers = permissionsMethods.GetSupplierNewP();
                canImportsites = permissionsMethods.GetSiteNewP();
                canImportassets = permissionsMethods.GetAssetNewP();
                canImportpricelists = permissionsMethods.GetStockNewP();
                canImportinvlists = permissionsMethods.GetStockNewP();


                // Created after the permission calls, so an exception in any of them leaves this
                // null.
                ObjectReference = Microsoft.JSInterop.DotNetObjectReference.Create(this);

                // Needed because Blazor does not re-render by itself after OnAfterRenderAsync;
                // without it the buttons would not appear.
                StateHasChanged();

            }
        }

        /// <summary>
        /// Each click handler calls openDialog on a captured child reference. The buttons render
        /// only after the first render, when the references are already set.
        /// </summary>
        public void clickedContact(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            contactsImport.openDialog();
        }

        public void clickedCustomer(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            customersImport.openDialog();
        }

        public void clickedSite(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            sitesImport.openDialog();
        }
        public void clickedSupplier(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            suppliersImport.openDialog();
        }


        public void clickedAsset(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            assetsImport.openDialog();


        }

        public void clickedPriceList(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            priceListsPreImport.openDialog();


        }

        public void clickedInvList(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            invListsPreImport.openDialog();


        }

        /// <summary>
        /// Disposes the reference only when it was created.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Each dialog component comes first and is captured into its field. Then come the headings
        /// and three button rows, and finally a style block for the button classes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InvListsPreImport>(0);
            builder.AddComponentReferenceCapture(1, value => invListsPreImport = (InvListsPreImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n\n\n");

            builder.OpenComponent<PriceListsPreImport>(3);
            builder.AddComponentReferenceCapture(4, value => priceListsPreImport = (PriceListsPreImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n\n");

            builder.OpenComponent<AssetsImport>(6);
            builder.AddComponentReferenceCapture(7, value => assetsImport = (AssetsImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n\n");

            builder.OpenComponent<ContactsImport>(9);
            builder.AddComponentReferenceCapture(10, value => contactsImport = (ContactsImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(11, "\n\n");

            builder.OpenComponent<CustomersImport>(12);
            builder.AddComponentReferenceCapture(13, value => customersImport = (CustomersImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n\n");

            builder.OpenComponent<SitesImport>(15);
            builder.AddComponentReferenceCapture(16, value => sitesImport = (SitesImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n\n");

            builder.OpenComponent<SuppliersImport>(18);
            builder.AddComponentReferenceCapture(19, value => suppliersImport = (SuppliersImport)value);
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\n\n");

            builder.AddMarkupContent(21, "<h2 style=\"color: white;font-weight: 400;\">Import Data</h2>\n");
            builder.AddMarkupContent(22, "<h4 style=\"color: white; margin-bottom:10px\">Import your existing data from Excel</h4>\n\n\n\n\n");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "style", "overflow-y:auto;height: 140vw;");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row ml-2 mt-2");
            // Each button uses nine sequence numbers, so callers are spaced by 9. Customers takes
            // 27 to 35, and Sites starts at 36. The last row button, Contacts, ends at 62, just
            // before the 63 used by the next markup.
            if (canImportcustomers)
            {
                AddImportButton(builder, 27, "e-outlines2", clickedCustomer, "fas fa-user-friends", "Customers");
            }
            if (canImportsites)
            {
                AddImportButton(builder, 36, "e-outlines", clickedSite, "fas fa-building", "Sites");
            }
            if (canImportsuppliers)
            {
                AddImportButton(builder, 45, "e-outlines", clickedSupplier, "fas fa-people-carry", "Suppliers");
            }
            if (canImportcontacts)
            {
                AddImportButton(builder, 54, "e-outlines", clickedContact, "fas fa-male", "Contacts");
            }
            builder.CloseElement();
            builder.AddMarkupContent(63, "\n\n");

            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "row ml-2 mt-2");
            // Price lists takes 66 to 74 and inventory takes 75 to 83, which leaves 84 free for
            // the markup after the row.
            if (canImportpricelists)
            {
                AddImportButton(builder, 66, "e-outlines3", clickedPriceList, "fas fa-hand-holding-usd", "Price Lists");
            }
            if (canImportinvlists)
            {
                AddImportButton(builder, 75, "e-outlines", clickedInvList, "fas fa-truck-loading", "Inventory");
            }
            builder.CloseElement();
            builder.AddMarkupContent(84, "\n\n");

            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "row ml-2 mt-2");
            // Assets uses 87 to 95, so the closing markup can start at 96.
            if (canImportassets)
            {
                AddImportButton(builder, 87, "e-outlines4", clickedAsset, "fas fa-boxes", "Assets");
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(96, "\n\n\n\n    ");
            // Defines the e-outlines classes passed as CssClass: all are 150px square with white
            // text, and e-outlines2, 3 and 4 add a tinted background to the first button of each
            // row.
            builder.AddMarkupContent(97, "<style>\n\n\n\n        .e-btn .e-btn-icon.e-icon-bottom, .e-css.e-btn .e-btn-icon.e-icon-bottom {\n            font-size: 80px;\n            margin-top: 20px;\n        }\n\n       .e-outlines{\n            width: 150px;\n        height: 150px;\n        color: white;\n        }\n\n       .e-outlines2{\n            width: 150px;\n            height: 150px;\n            color: white;\n            background-color: #90ee9052;\n        }\n\n        .e-outlines3 {\n            width: 150px;\n            height: 150px;\n        color: white;\n            background-color: #ffd80052;\n        }\n\n        .e-outlines4{\n        width: 150px;\n        height: 150px;\n        color: white;\n            background-color: #0094ff52;\n        }\n    </style>");
        }

        /// <summary>
        /// Builds a wrapper div holding an SfButton with the icon below its text. It uses sequence
        /// through sequence + 8, so a caller must leave nine numbers free per button.
        /// </summary>
        private void AddImportButton(RenderTreeBuilder builder, int sequence, string cssClass, Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs> onClick, string iconCss, string text)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "mr-2 mb-2");
            builder.OpenComponent<SfButton>(sequence + 2);
            builder.AddAttribute(sequence + 3, "CssClass", cssClass);
            // Wraps the Action in an EventCallback bound to this component, so Blazor re-renders
            // this page after the handler runs.
            builder.AddAttribute(sequence + 4, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, onClick));
            builder.AddAttribute(sequence + 5, "IconCss", iconCss);
            builder.AddAttribute(sequence + 6, "IconPosition", IconPosition.Bottom);
            // The lambda captures sequence and text, so each button's child content keeps its own
            // values.
            builder.AddAttribute(sequence + 7, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 8, text)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Disposes the reference only when it was created on a first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Holds the same guarded disposal for the synchronous path.
        /// </summary>
        public void Dispose()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
        public bool Checked { get; set; } = true;
    }
}
