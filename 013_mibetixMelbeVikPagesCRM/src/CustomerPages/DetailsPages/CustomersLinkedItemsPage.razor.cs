/*
 * Blazor component, built in code with a RenderTreeBuilder, that shows a customer's linked assets,
 * contacts and invoices as Syncfusion accordions, each holding a grid, and opens site or contact
 * detail dialogs from grid rows. After the first render it fetches four layout lists and an asset
 * status flag in sequence. Each accordion loads its grid data from the server on its first click,
 * filtered by PageData.CustomerID, and only then lets its grid render. The edit handlers share one
 * isOpening guard and check a permission; for sites and contacts they first set a flag that makes
 * BuildRenderTree insert the dialog inside named cascading values, then open it through the
 * captured reference. Grid headers come from a cache that starts with the default text and is
 * filled by a background server call followed by a re-render, and every server call is preceded by
 * a token call on httpService and uses the same JSON options.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.SitePages;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    /// <summary>
    /// Routable at this path; when reached directly, the [Parameter] properties keep their
    /// defaults, so selContact is 0 and ExpanderChangedd is false and no customer is loaded on
    /// first render.
    /// </summary>
    [Route("/CRM/CustomerPages/CustomersLinkedItemsPage")]
    public class CustomersLinkedItemsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// JavaScript interop handle to this component, created on first render and disposed by
        /// both Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<CustomersLinkedItemsPage> ObjectReference;

        /// <summary>
        /// Filled on first render and cascaded as currentCompanyLayoutInfo into the ContactsDetails
        /// dialog; it is null until that fetch has completed.
        /// </summary>
        public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; }

        /// <summary>
        /// Filled on first render and cascaded as currentCompanyLayoutInfo into the SitesDetails
        /// dialog.
        /// </summary>
        public List<Companies_LayoutInfo> currentSiteCompanyLayoutInfo { get; set; }

        /// <summary>
        /// Filled on first render alongside the others, from its own panel id.
        /// </summary>
        public List<Companies_LayoutInfo> currentAssetCompanyLayoutInfo { get; set; }

        public List<Companies_LayoutInfo> currentInvoiceCompanyLayoutInfo { get; set; }

        /// <summary>
        /// Static, so one value is shared by every instance of this component in the process. It
        /// decides whether the Assets accordion renders, and until the first-render fetch of a new
        /// instance returns, that instance shows whatever the last fetch stored, or false if none
        /// has run.
        /// </summary>
        private static bool assstatus = false;

        private AlertDialog AlertDialogs { get; set; }

        /// <summary>
        /// Runs the one-time loading sequence after the first render; later renders skip the whole
        /// block. Every request is awaited in turn, so the wait is the sum of five round trips plus
        /// the fixed delay, and a failed request throws out of the method before notloaded is
        /// cleared.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // Seeds the local visibility flag from the isVisExp parameter once; later changes
                // come only from exvisCheckChanged, and parameter updates do not overwrite them.
                isVisEx = isVisExp;

                Console.WriteLine("initcontdetails");

                // When the parent marks the expander as changed, the flag is cleared first and the
                // customer with id selContact is loaded into PageData, so the accordion searches
                // that follow use that customer's id.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }

                // The token call is repeated before each request of this sequence rather than once
                // for the batch.
                await httpService.setToken();
                // A default CancellationToken can never be cancelled, so these requests run until
                // they finish or fail.
                System.Threading.CancellationToken cancellationToken = new CancellationToken();
                // Case-sensitive property matching plus ReferenceHandler.Preserve, which lets the
                // deserializer resolve $id and $ref metadata when objects repeat in the payload;
                // MaxDepth 128 allows deeply nested graphs. The same settings are rebuilt for
                // every call in this class.
                var optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The panelID query value selects which layout list is returned; this one feeds
                // the contact dialog cascade in BuildRenderTree.
                currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 5, optionsx, cancellationToken);

                await httpService.setToken();
                optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // This list feeds the site dialog cascade in BuildRenderTree.
                currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 3, optionsx, cancellationToken);

                await httpService.setToken();
                optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                currentAssetCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 6, optionsx, cancellationToken);

                await httpService.setToken();
                optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                currentInvoiceCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 18, optionsx, cancellationToken);

                await httpService.setToken();
                optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Written to the static field, so the result also governs Assets accordion
                // rendering in other instances of this component.
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", optionsx, cancellationToken);


                ObjectReference = DotNetObjectReference.Create(this);

                CanRenderDetails = true;

                // loadActionList only requests a re-render, so the first re-render with the
                // layouts and asset status in place happens here, which lets the Assets accordion
                // appear if assstatus is true.
                await loadActionList();

                // A fixed 1.5 second pause comes before notloaded is cleared and the final
                // re-render is requested.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Cascaded rename rules; sent to the rename endpoints and cascaded again into the site and
        /// contact dialogs under the same name.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields{get;set;}
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Cascaded regional vocabulary; sent with header rename requests and cascaded again into
        /// the detail dialogs.
        /// </summary>
        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Initial value for isVisEx, read only during the first render.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Cascaded editing flag, copied into _isEditing by OnParametersSetAsync; while it is true,
        /// no linked-item accordion is rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
 
        /// <summary>
        /// Invoked with true by HandleValidSubmit after the update request, whether the server
        /// reported success or not.
        /// </summary>
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the new checkbox state and PanelGUID from exvisCheckChanged when the checkbox
        /// reports a non-null value.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; }

        /// <summary>
        /// Passed back to the parent through expanderChanged so it can tell which panel changed.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }

        public bool isVisEx { get; set; }
        private bool _isEnterprise      {   get; set; }
        private bool _isHierarchy   {   get; set; }

        /// <summary>
        /// Permission source read by the edit handlers, DisableFormFunction and the render
        /// conditions of the accordion grids.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        private List<AccordionData> AccordionItemsSites = new List<AccordionData>
        {
            new AccordionData
            {
                accId = 1,
                accName = "Sites"
            }
        };
        private List<AccordionData> AccordionItemsAssets = new List<AccordionData>
        {
            new AccordionData
            {
                accId = 1,
                accName = "Assets"
            }
        };
        private List<AccordionData> AccordionItemsContacts = new List<AccordionData>
        {
            new AccordionData
            {
                accId = 1,
                accName = "Contacts"
            }
        };
        private List<AccordionData> AccordionItemsContracts = new List<AccordionData>
        {
            new AccordionData
            {
                accId = 1,
                accName = "Contracts"
            }
        };

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        private SfGrid<Customers_Contracts>? contractsDataGrid;

        /// <summary>
        /// Set by the reference capture in BuildContactsGrid; GetGridHeader reads it while building
        /// that grid's columns, and EditContactClicked drives its spinner.
        /// </summary>
        private SfGrid<MiniCustomerContactSearch>? contactsDataGrid;

        private SfGrid<Customers>? sitesDataGrid;

        /// <summary>
        /// Set by the reference capture in BuildAssetsGrid once the Assets accordion has rendered
        /// its grid.
        /// </summary>
        private SfGrid<Assets>? assetsDataGrid;

        /// <summary>
        /// Set by the reference capture in BuildInvoicesGrid once the Invoices accordion has
        /// rendered its grid.
        /// </summary>
        private SfGrid<InvoiceSimplified>? invoicesDataGrid;

        private SfCheckBox<bool?> expanderCheckbox;

        public Customers pageDataEntity;

        private NominalsDDDialog<NominalCodes> nominalCodesDialog;

        private bool selDD;

        private string textVal { get; set; }

        /// <summary>
        /// Shared by all accordions: each one's content template captures its spinner into this
        /// field, so it holds the most recently captured spinner. The expander methods check it for
        /// null because it stays unset until some accordion content has rendered.
        /// </summary>
        private SfSpinner? SpinnerObjAc;

        public bool isLookingUp;

        private EditForm? mainForm { get; set; }
        private Int32?[] selectVals;

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Builds an attribute dictionary meant for splatting onto form controls: without the
        /// EditCustomers permission it holds disabled=true, otherwise it is empty and adds nothing.
        /// A new dictionary is returned on each call.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditCustomers)
            {
                attributes.Add("disabled", true);
            }
            return attributes;
        }

        /// <summary>
        /// Only requests a re-render; ActionItems is left as it is.
        /// </summary>
        private async Task loadActionList()
        {
            StateHasChanged();
        }

        public void MoreClick(MenuEventArgs args)
        {
        }

        /// <summary>
        /// Recreated on every JavaScript navigation in NavigateToUrlAsync.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS, and whenever openInNewTab is true, the link goes through the
        /// JavaScript helper with the _self target; otherwise Blazor's NavigationManager handles
        /// it. The platform check comes first, so on mobile the openInNewTab flag changes nothing.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");

            }else if (openInNewTab)
            {

                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");

            }else
            {
                // forceLoad false keeps the running app loaded, and replace false adds a new
                // history entry instead of overwriting the current one.
                NavigationManager.NavigateTo(url, false, false);

            }
        }

        [Inject] public NavigationManager NavigationManager { get; set; }
        
        public void tabSelected()
        {
        }

        public void tabSelectedReload()
        {
        }

        /// <summary>
        /// Asks the server whether a field is visible under the rename rules, sending the value,
        /// the rules, the field name and the type's short name. It runs synchronously by reading
        /// Task.Result twice, so the caller waits until the response body has been read, and a
        /// failure surfaces as an AggregateException.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            var cancellationToken = new CancellationToken();
            var responseF = new renameFieldData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldName,
                typeName = _type.Name
            };
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            return _httpClient.PostAsJsonAsync("/GetRenamedFieldVisAPINA", responseF, options, cancellationToken).Result.Content.ReadFromJsonAsync<bool>(options).Result;
        }

        /// <summary>
        /// Same synchronous pattern as GetRenamedFieldVis, but it also sends the regional
        /// vocabulary and returns the server's replacement text for the field label.
        /// LoadGridHeaderAsync builds the same request asynchronously for grid headers.
        /// </summary>
        public string GetRenamedField(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            var cancellationToken = new CancellationToken();
            var responseF = new renameFieldDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldName,
                typeName = _type.Name
            };
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            return _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", responseF, options, cancellationToken).Result.Content.ReadFromJsonAsync<string>(options).Result;
        }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// A mouse-down on a grid's Edit or View button only records Clicked; the edit handler
        /// itself runs on mouse-up.
        /// </summary>
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Loads the full customer record by id and passes it to setDataSources when it differs
        /// from PageData under the != operator; that call replaces PageData and re-renders. It
        /// always returns true, so the result says nothing about the outcome, and a failed request
        /// throws instead.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedCustomerid)
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The id travels as the c query value; EditSiteClicked uses the same endpoint for a
            // single site.
            var response = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedCustomerid, options, cancellationToken);

            if (PageData != response)
            {
                await setDataSources(response);
            }

            return true;
        }

        #region Linked item Expanders

        /// <summary>
        /// Load-once markers: each expander method fetches its grid data only while its flag is
        /// false and then sets it. Nothing in this class sets them back to false, so each data set
        /// is fetched once per component instance even if PageData changes later.
        /// </summary>
        private bool isExpandedcontract = false;
        private bool isExpandedinvoice = false;
        private bool isExpandedcontact = false;

        private bool isExpandedsite = false;
        private bool isExpandedasset = false;

        private bool isExpandedLodaed = false;

        private SfAccordion contractslinkedExpander;
        /// <summary>
        /// Set through the accordionRef callback that BuildRenderTree passes to
        /// BuildLinkedAccordion.
        /// </summary>
        private SfAccordion contactslinkedExpander;
        private SfAccordion customerslinkedExpander;
        private SfAccordion assetslinkedExpander;
        private SfAccordion invoiceslinkedExpander;

        #region Sites

                    /// <summary>
                    /// One guard shared by every Edit*Clicked handler: while one of them is between
                    /// its spinner show and hide, clicks on any grid's edit button are ignored.
                    /// </summary>
                    private bool isOpening = false;

        /// <summary>
        /// Once true, BuildRenderTree keeps the SitesDetails dialog in the tree; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool canrendersite = false;
        /// <summary>
        /// Captured when the site dialog renders, so it stays null until canrendersite has been
        /// true for at least one render.
        /// </summary>
        SitesDetails SitesDetailsDialog;

        /// <summary>
        /// Fetches the full record of the clicked site and stores it in selectedCont, which reaches
        /// the dialog as the selectedcont cascading value; the fetch runs even without permission.
        /// With EditSites, it makes the dialog render and then opens it for that customer's id and
        /// full name; without it, an alert is shown. The flag and re-render must come before
        /// openDialog, because the dialog reference only exists after the dialog has rendered.
        /// </summary>
        protected async void EditSiteClicked(Customers customer)
        {
            if (!isOpening)
            {
                isOpening = true;

                await sitesDataGrid.ShowSpinnerAsync();

                
                await httpService.setToken();
                var cancellationToken2 = new CancellationToken();

                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response2 = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customer.CustomerID, options2, cancellationToken2);

                selectedCont = response2;

                if (permMethods.Permission.EditSites)
                {
                    canrendersite = true;

                    // InvokeAsync runs the re-render on the renderer's context, so the dialog
                    // component is added to the tree before the wait below.
                    await InvokeAsync(new System.Action(StateHasChanged));

                    // Outside Android and iOS the handler waits one second so the new dialog can
                    // render and its reference be captured before openDialog is called; on mobile
                    // it proceeds at once.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }

                    await SitesDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull); 
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
                }

                // The spinner is hidden and the guard released on both the permission and the
                // no-permission path.
                await sitesDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        /// <summary>
        /// Close callback for the contact dialog; both arguments are ignored and only a re-render
        /// is requested.
        /// </summary>
        public async void detailsDialogClosed(int refresh, bool b)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Close callback for the site dialog; the refresh argument is ignored and only a re-render
        /// is requested.
        /// </summary>
        public async void detailsDialogClosedsite(int refresh)
        {
            StateHasChanged();
        }

        #endregion

        #region Assets

        /// <summary>
        /// Shows the asset grid spinner and alerts when EditAssets is missing, then hides the
        /// spinner and releases isOpening; with the permission, the spinner cycle is all that
        /// happens.
        /// </summary>
        protected async void EditAssetClicked(Assets asset)
        {
            if (!isOpening)
            {
                isOpening = true;
                await assetsDataGrid.ShowSpinnerAsync();

                if (!permMethods.Permission.EditAssets)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");
                }


                await assetsDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        #endregion

        #region Contacts

        /// <summary>
        /// Once true, BuildRenderTree keeps the ContactsDetails dialog in the tree; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool canrendercontacts = false;
        ContactsDetails ContactsDetailsDialog;

        /// <summary>
        /// Unlike the site handler it fetches nothing. The dialog opens with the row's ContactID
        /// and Fullname, and selectedCont is left unchanged, so the cascaded selectedcont value is
        /// whatever the last site edit loaded, or the initial empty Customers.
        /// </summary>
        protected async void EditContactClicked(MiniCustomerContactSearch customer)
        {
            if (!isOpening)
            {
                isOpening = true;

                await contactsDataGrid.ShowSpinnerAsync();

                if (permMethods.Permission.EditContacts)
                {
                    canrendercontacts = true;

                    await InvokeAsync(new System.Action(StateHasChanged));

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }

                    await ContactsDetailsDialog.openDialog(customer.ContactID, customer.Fullname);
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }

                await contactsDataGrid.HideSpinner();
                isOpening = false;
            }
        }

        #endregion

        /// <summary>
        /// Same spinner and permission pattern as EditAssetClicked, checking EditContracts against
        /// the contracts grid.
        /// </summary>
        protected async void EditContractClicked(Customers_Contracts customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await contractsDataGrid.ShowSpinnerAsync();

                if (!permMethods.Permission.EditContracts)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contract.");
                }


                await contractsDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        /// <summary>
        /// Same spinner and permission pattern as EditAssetClicked, checking EditInvoices against
        /// the invoices grid.
        /// </summary>
        protected async void EditInvoiceClicked(InvoiceSimplified customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await invoicesDataGrid.ShowSpinnerAsync();

                if (!permMethods.Permission.EditInvoices)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a invoice.");
                }


                await invoicesDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        #endregion

        /// <summary>
        /// Runs on every parameter update, so the cascaded isEditing value is copied into
        /// _isEditing before each render that follows.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Runs setDropdownSources first, which returns true at once, then replaces PageData and
        /// requests a re-render; the returned true does not depend on the data.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
        {
            await setDropdownSources();

            PageData = selectedContacts;

            StateHasChanged();

            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so the local state stays right only if
        /// each change event corresponds to one real toggle. The parent hears the new value only
        /// when Checked is non-null, while fieldUpdatedCasc(true) is called on every change.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            

            fieldUpdatedCasc(true);

            StateHasChanged();
        }

        /// <summary>
        /// Plain item shape with an id, a display name and a customer id.
        /// </summary>
        public class AccordionData
        {
            public int accId { get; set; }
            public string accName { get; set; }
            public long customerID { get; set; }
        }

        public bool firstNameField { get; set; } = false;
        /// <summary>
        /// Page-level spinner captured in BuildRenderTree; hierarchySet shows it while it rebuilds
        /// the hierarchy links.
        /// </summary>
        private SfSpinner? SpinnerObj;

        public bool CanRenderDetails;

        /// <summary>
        /// The customer whose linked items are shown. Its CustomerID is the parent id in every
        /// search, and checkChange and HandleValidSubmit send the whole object to /UpdateCustomer.
        /// It starts as an empty Customers, so any search before setDataForPage uses that object's
        /// default id.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        /// <summary>
        /// Each grid collection is replaced rather than updated in place by its Search method, so
        /// the grid receives a new DataSource reference on the next render.
        /// </summary>
        public ObservableCollection<Customers_Contracts> ContractsGridData { get; set; }

        public ObservableCollection<InvoiceSimplified> InvoicesGridData { get; set; }

        public ObservableCollection<MiniCustomerContactSearch> ContactsGridData { get; set; }

        public ObservableCollection<Customers> SitesGridData { get; set; }

        public ObservableCollection<Assets> AssetGridData { get; set; }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public ValidationMessage<Customers>? valMessage;

        /// <summary>
        /// Each flag is set true by its expander method after the first load and never reset;
        /// BuildLinkedAccordion checks it, together with a view permission, before it builds a
        /// grid.
        /// </summary>
        public bool CanRenderContract { get; set; }
        public bool CanRenderInvoice { get; set; }
        public bool CanRenderContact { get; set; }
        public bool CanRenderSite { get; set; }
        public bool CanRenderAsset { get; set; }
        /// <summary>
        /// Loads sites once, showing the shared accordion spinner around the search when one has
        /// been captured, then allows the site grid to render. It returns true on every call.
        /// </summary>
        private async Task<bool> siteexpanderclick()
        {
            if (!isExpandedsite)
            {
                if(SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }
                

                await SearchSites(0);

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }

                isExpandedsite = true;
            }

            if (!CanRenderSite)
            {
                CanRenderSite = true;
            }

            return true;
        }

        /// <summary>
        /// Same load-once pattern for assets; SearchAssets reads isAllAssetsSites, so the first
        /// load follows the switch state at that moment.
        /// </summary>
        private async Task<bool> assetexpanderclick()
        {
            if (!isExpandedasset)
            {
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }

                await SearchAssets(0);

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }

                isExpandedasset = true;
            }

            if (!CanRenderAsset)
            {
                CanRenderAsset = true;
            }

            return true;
        }

        /// <summary>
        /// Trace: on the first click isExpandedcontact is false, so the spinner shows,
        /// SearchContacts(0) fills ContactsGridData, the flag is set and CanRenderContact becomes
        /// true, and the grid renders after the click. On a second click both checks fail and
        /// nothing is fetched.
        /// </summary>
        private async Task<bool> contactexpanderclick()
        {
            if (!isExpandedcontact)
            {
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }

                await SearchContacts(0);

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }

                isExpandedcontact = true;
            }

            if (!CanRenderContact)
            {
                CanRenderContact = true;
            }

            return true;
        }

        /// <summary>
        /// Same load-once pattern for contracts, filling ContractsGridData through SearchContracts.
        /// </summary>
        private async Task<bool> contractexpanderclick()
        {
            if (!isExpandedcontract)
            {
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }

                await SearchContracts(0);

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }

                isExpandedcontract = true;
            }

            if (!CanRenderContract)
            {
                CanRenderContract = true;
            }

            return true;
        }

        /// <summary>
        /// Same load-once pattern for invoices, filling InvoicesGridData through SearchInvoices.
        /// </summary>
        private async Task<bool> invoicesexpanderclick()
        {
            if (!isExpandedinvoice)
            {
                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.ShowAsync();
                }

                await SearchInvoices(0);

                if (SpinnerObjAc != null)
                {
                    await SpinnerObjAc.HideAsync();
                }
                
                isExpandedinvoice = true;
            }

            if (!CanRenderInvoice)
            {
                CanRenderInvoice = true;
            }

            return true;
        }

        /// <summary>
        /// Tells the EditContext that the named PageData property changed and that the validation
        /// state changed, so validators run again for that field and messages refresh. A null name
        /// is skipped, since FieldIdentifier rejects a null field name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier mFieldAccessor = new FieldIdentifier(PageData, fieldN);
                if (mFieldAccessor.FieldName != null)
                {
                    if (mFieldAccessor.Model != null)
                    {
                        args.NotifyFieldChanged(mFieldAccessor);
                        args.NotifyValidationStateChanged();
                    }
                }
            }
        }

        private async void onRowUsersChange(int args)
        {
        }

        
        public bool Clicked;

        public void setFocused(bool args)
        {
        }


        public async void setFocusedJobTitles(bool args)
        {
        }

        public async void setFocusedRegions(bool args)
        {
        }

        public async void setFocusedStockTax(bool args)
        {
        }

        public async void setFocusedStockCat(bool args)
        {
        }

        public async void setFocusedDepartments(bool args)
        {
        }

        public async void setFocusedDefaultPhone(bool args)
        {
        }

        public async void setFocusedDefaultEmail(bool args)
        {
        }

        

        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected hierarchy definition ids. The
        /// collection is always replaced with a new empty one; then, for each id, the definition is
        /// fetched and a link carrying PageData.CustomerID and the definition's id is added unless
        /// a link for that definition already exists. Example: args [4, 4, 7] whose definitions
        /// carry ids 4 and 7 yield two links. A null args leaves the collection empty, and nothing
        /// is saved to the server here.
        /// </summary>
        public async void hierarchySet(Int32?[] args)
        {
            await SpinnerObj.ShowAsync();
            // On platforms other than Android and iOS, a fixed two-second wait runs with the
            // spinner visible before any work starts.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {

                await Task.Delay(2000);
            }
            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            else
            {

                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

                foreach (int? array in args)
                {

                    int HCLID = Convert.ToInt32(array.Value);
                    await httpService.setToken();
                    var cancellationToken3 = new CancellationToken();
                    var optionsx123 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var hd = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID), optionsx123, cancellationToken3);

                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // The ids are filled only when PageData's runtime type is exactly Customers;
                    // for a derived type the link keeps its default ids.
                    if (PageData.GetType() == typeof(Customers))
                    {
                        HCL.CustomerID = PageData.CustomerID;
                        HCL.CompanyHierarchyDefinitionsID = hd.HierarchyDefinitionID;
                    }
                    // Duplicates are judged by definition id, so the same definition selected
                    // twice adds only one link.
                    if (!(PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID)))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }

                }
            }

            await SpinnerObj.HideAsync();

        }

        #region OnValidSubmit Actions

        /// <summary>
        /// Makes args the customer's default contact: it fetches up to 10000 contacts of PageData's
        /// customer, clears DefaultCustomerContactsID, sets it to args only if a fetched contact
        /// has that id, and saves all of PageData with PUT /UpdateCustomer. Example: contacts 11
        /// and 12 with args 12 give a default of 12; args 99 leaves it null. The per-contact flags
        /// are set on the fetched list, not on ContactsGridData; the grid's Default column reads
        /// PageData, so the re-render shows the change.
        /// </summary>
        public async void checkChange(int args)
        {
            getContactsModel responseF = new getContactsModel
            {
                searchText = "",
                HierarchyVal = null,
                searchMode = 0,
                letterNumFilter = "",
                MaxResults = 10000,
                parentCustomerID = PageData.CustomerID,
                pageNumber = null
            };

            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseFx = await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", responseF, options, cancellationToken);
            var responseJ = await responseFx.Content.ReadFromJsonAsync<getContactsMiniModelRet>(options);

            PageData.DefaultCustomerContactsID = null;

            foreach (MiniCustomerContactSearch emailaddress in responseJ.contacts)
            {
                if (emailaddress.ContactID != args)
                {
                    emailaddress.isDefaultCustomerContacts = false;
                }
                else
                {
                    emailaddress.isDefaultCustomerContacts = true;
                    PageData.DefaultCustomerContactsID = args;
                }
            }

            await httpService.setToken();
            var cancellationToken2 = new CancellationToken();

            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response2 = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, options2, cancellationToken2);
            var isSucess = await response2.Content.ReadFromJsonAsync<bool>(options2);

            // The re-render runs whatever the server returned for the update.
            StateHasChanged();
        }

        /// <summary>
        /// Posts a customer search limited to sites whose parent is PageData's customer, with empty
        /// text, every other filter null or off and a cap of 10000 rows, and replaces SitesGridData
        /// with the returned customers.
        /// </summary>
        private async Task SearchSites(int searchMode)
        {
            setCustomerSearchData sfer = new setCustomerSearchData
            {
                searchText = "",
                hd = null,
                searchMode = searchMode,
                letterNumFilter = null,
                isCustomer = true,
                isSite = true,
                MaxResults = 10000,
                isWithoutContractsFilter = false,
                enableHasContract = false,
                isGroupFilter = false,
                profile = null,
                regions = null,
                stages = null,
                leadSources = null,
                leadStatus = null,
                potentialStatus = null,
                custType = null,
                lastUpdatedDateFrom = null,
                lastUpdatedDateTo = null,
                isRecents = false,
                customerParentID = PageData.CustomerID,
                siteParentID = null,
                groups = null,
                pageNumber = null
            };

            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseF = await _httpClient.PostAsJsonAsync("/GetCustSiteSuppSimpleModels", sfer, options, cancellationToken);
            var responseJ = await responseF.Content.ReadFromJsonAsync<setCustomerSearchDataRet>(options);
            SitesGridData = new ObservableCollection<Customers>(responseJ.customers);
        }

        /// <summary>
        /// State of the "Show assets for all sites" switch; SearchAssets treats null as off.
        /// </summary>
        private bool? isAllAssetsSites = false;

        /// <summary>
        /// Reloads the asset data after the switch changes, with the accordion spinner around the
        /// request when one has been captured. SearchAssets reads isAllAssetsSites, which the
        /// switch's CheckedChanged callback keeps updated.
        /// </summary>
        public async void allAssetSiteschecked(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if(SpinnerObjAc != null)
            {
                await SpinnerObjAc.ShowAsync();
            }
            
            await SearchAssets(0);

            if(SpinnerObjAc != null)
            {
                await SpinnerObjAc.HideAsync();
            }

            StateHasChanged();
        }

        /// <summary>
        /// Fills AssetGridData from one of two endpoints depending on the all-sites switch, in both
        /// cases for PageData's customer with a cap of 10000 rows.
        /// </summary>
        private async Task SearchAssets(int searchMode)
        {
            List<Assets> myAssets = new List<Assets>();

            //show all assets checked and value
            if(isAllAssetsSites.HasValue && isAllAssetsSites.Value)
            {
                searchOtherSiteAssetsData find = new searchOtherSiteAssetsData
                {
                    ParentID = PageData.CustomerID,
                    fromDate = null,
                    toDate = null,
                    MaxResults = 10000,
                    SearchText = ""
                };

                await httpService.setToken();
                var cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var responseF = await _httpClient.PostAsJsonAsync("/SearchOtherSiteAssets", find, options, cancellationToken);
                // This endpoint returns a bare list, while /GetAssets wraps its list in the asss
                // property of getAssetsDataRet.
                myAssets = await responseF.Content.ReadFromJsonAsync<List<Assets>>(options);
            }
            else
            {
                //search normal assets
                getAssetsData fa = new getAssetsData
                {
                    searchText = "",
                    hd = null,
                    searchMode = searchMode,
                    MaxResults = 10000,
                    asstyp = null,
                    asssubtyp = null,
                    onRepairFilter = null,
                    onSiteFilter = null,
                    onHireFilter = null,
                    isVehicleFilter = null,
                    isEquipmentFilter = null,
                    inWarrantyFilter = null,
                    inOtherWarrantyFilter = null,
                    updatedDateFilterFrom = null,
                    updatedDateFilterTo = null,
                    parentCustomerID = PageData.CustomerID,
                    custAdd = null,
                    pageNumber = null
                };

                await httpService.setToken();
                var cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var responseF = await _httpClient.PostAsJsonAsync("/GetAssets", fa, options, cancellationToken);
                myAssets = (await responseF.Content.ReadFromJsonAsync<getAssetsDataRet>(options)).asss;
            }

            // A new collection is built from whichever list was read, replacing the previous one.
            AssetGridData = new ObservableCollection<Assets>(myAssets);
        }

        /// <summary>
        /// Posts a contact search for PageData's customer with empty text and a cap of 10000 rows,
        /// and replaces ContactsGridData with the result's contacts list.
        /// </summary>
        private async Task SearchContacts(int searchMode)
        {

            List<MiniCustomerContactSearch> myContacts = new List<MiniCustomerContactSearch>();
            getContactsModel fa = new getContactsModel
            {
                searchText = "",
                HierarchyVal = null,
                searchMode = searchMode,
                letterNumFilter = "",
                MaxResults = 10000,
                parentCustomerID = PageData.CustomerID,
                pageNumber = null
            };

            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseF = await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", fa, options, cancellationToken);
            myContacts = (await responseF.Content.ReadFromJsonAsync<getContactsMiniModelRet>(options)).contacts;

            ContactsGridData = new ObservableCollection<MiniCustomerContactSearch>(myContacts);

        }

        /// <summary>
        /// Posts a contract search for PageData's customer with every date, type and status filter
        /// null and a cap of 10000 rows, then replaces ContractsGridData with the returned contrs
        /// list.
        /// </summary>
        private async Task SearchContracts(int searchMode)
        {
            getContractsData searcher = new getContractsData
            {
                searchText = "",
                hd = null,
                searchMode = searchMode,
                MaxResults = 10000,

                startDateFrom = null,
                startDateTo = null,
                endDateFrom = null,
                endDateTo = null,
                nextBillFrom = null,
                nextBillTo = null,
                lastBillFrom = null,
                lastBillTo = null,

                contypes = null,
                c = null,
                actty = null,
                searchExpiring = null,
                searchNotStarted = null,

                parentCustomerID = PageData.CustomerID,
                parentAssetID = null,
                pageNumber = null
            };

            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseF = await _httpClient.PostAsJsonAsync("/GetContracts", searcher, options, cancellationToken);
            var responseJ = await responseF.Content.ReadFromJsonAsync<getContractsDataRet>(options);
            ContractsGridData = new ObservableCollection<Customers_Contracts>(responseJ.contrs);
        }

        /// <summary>
        /// Posts an invoice search for PageData's customer with no date range or region filter,
        /// showTotals on and a cap of 10000 rows, then replaces InvoicesGridData with the returned
        /// invoices.
        /// </summary>
        private async Task SearchInvoices(int searchMode)
        {
            salesInvoiceGetData args = new salesInvoiceGetData
            {
                searchText = "",
                hd = null,
                searchMode = searchMode,
                MaxResults = 10000,
                from = null,
                to = null,
                showTotals = true,
                regions = null,
                parentCustomerID = this.PageData.CustomerID,
                pageNumber = null
            };

            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseF = await _httpClient.PostAsJsonAsync("/GetInvoices", args, options, cancellationToken);
            var responseJ = await responseF.Content.ReadFromJsonAsync<salesInvoiceGetDataRet>(options);
            InvoicesGridData = new ObservableCollection<InvoiceSimplified>(responseJ.invoices);
        }

        #endregion OnValidSubmit Actions
        
        private SfDialog? DialogObj;
        private SfToast? ToastObjE { get; set; }

        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        List<String> Tool = new List<String>() { "Search" };

        #region Contact Grid

        /// <summary>
        /// Sends the contacts grid's pending batch edits to the server. The batch object is
        /// serialized and parsed back into a dictionary keyed by section name; changed records go
        /// out one by one with PUT /UpdateContact and added records with POST /CreateContact; then
        /// the grid's edit mode is ended. Any other section, such as deleted records, is not sent,
        /// and the result of each request does not stop the loop.
        /// </summary>
        private async Task onSaveClick()
        {
            var ba = await contactsDataGrid.GetBatchChanges();
            var jsonString = System.Text.Json.JsonSerializer.Serialize(ba);

            var batches = JsonSerializer.Deserialize<Dictionary<string, object>>(jsonString);

            foreach (var batch in batches)
            {
                if (batch.Key == "ChangedRecords")
                {
                    // Each section is round-tripped through JSON into Customers_Contacts, so only
                    // properties whose names match exactly carry over from the grid's row type,
                    // because default serializer options are case-sensitive.
                    List<Customers_Contacts> EditedRecords = JsonSerializer.Deserialize<List<Customers_Contacts>>(JsonSerializer.Serialize(batch.Value)).ToList();
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        Customers_Contacts add = EditedRecords[i];

                        await httpService.setToken();

                        var cancellationToken3 = new CancellationToken();

                        var optionsx = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        // Requests run one after another, each with its own token call, so n
                        // changed rows cost n round trips.
                        var responseF = await _httpClient.PutAsJsonAsync("/UpdateContact", add, optionsx, cancellationToken3);
                        var isSucess = await responseF.Content.ReadFromJsonAsync<bool>(optionsx);
                    }
                }

                if (batch.Key == "AddedRecords")
                {

                    List<Customers_Contacts> EditedRecords = JsonSerializer.Deserialize<List<Customers_Contacts>>(JsonSerializer.Serialize(batch.Value)).ToList();

                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        Customers_Contacts add = EditedRecords[i];

                        await httpService.setToken();

                        var cancellationToken3 = new CancellationToken();

                        var optionsx = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        // Each added row is posted on its own; the created contact the server
                        // returns is read but not placed back into the grid.
                        var responseF = await _httpClient.PostAsJsonAsync("/CreateContact", add, optionsx, cancellationToken3);
                        var response = await responseF.Content.ReadFromJsonAsync<Customers_Contacts>(optionsx);
                    }
                }
            }

            // EndEdit runs only after every update and create request has been awaited.
            await contactsDataGrid.EndEdit();
        }

        #endregion

        /// <summary>
        /// Forwards any dialog close to the dialogClosed parameter with true, ignoring the close
        /// details.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }

        /// <summary>
        /// Set by keypressH when Enter is pressed.
        /// </summary>
        private bool avoidSaveOnEnter;

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Saves PageData with PUT /UpdateCustomer and shows the error toast when the server
        /// returns false. additionalDetailsCreated(true) and hiding DialogObj follow on both
        /// outcomes.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();

            var cancellationToken2 = new CancellationToken();
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response2 = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken2);

            var isSucess = await response2.Content.ReadFromJsonAsync<bool>(optionsy);

            if (!isSucess)
            {
                await ToastObjE.ShowAsync();

            }

            additionalDetailsCreated(true);

            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Empties whichever of the five grid collections have been created, clears ActionItems and
        /// disposes the interop reference. Dispose repeats the same steps, so either disposal path
        /// leaves the same state.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if(ContractsGridData != null)
            {
                ContractsGridData.Clear();
            }
            if (ContactsGridData != null)
            {
                ContactsGridData.Clear();
            }
            if(SitesGridData != null)
            {
                SitesGridData.Clear();
            }
            if(AssetGridData != null)
            {
                AssetGridData.Clear();
            }
            if (InvoicesGridData != null)
            {
                InvoicesGridData.Clear();
            }
            ActionItems.Clear();
            
            if (ObjectReference != null)
                ObjectReference?.Dispose();

            
        }

        /// <summary>
        /// Releases only the interop reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if(ObjectReference != null)
                ObjectReference?.Dispose();
        }

        public async void Dispose()
        {
            if (ContractsGridData != null)
            {
                ContractsGridData.Clear();
            }
            if (ContactsGridData != null)
            {
                ContactsGridData.Clear();
            }
            if (SitesGridData != null)
            {
                SitesGridData.Clear();
            }
            if (AssetGridData != null)
            {
                AssetGridData.Clear();
            }
            if (InvoicesGridData != null)
            {
                InvoicesGridData.Clear();
            }
            ActionItems.Clear();
            
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only an Enter press sets avoidSaveOnEnter; other keys leave it as it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Customer cascaded into the site and contact dialogs as selectedcont; only
        /// EditSiteClicked replaces it.
        /// </summary>
        public Customers selectedCont { get; set; } = new Customers();

        [Parameter] public Action<bool> contactCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// CSS selector of the containerSpin div that BuildRenderTree emits.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Customer id loaded on first render when ExpanderChangedd is true.
        /// </summary>
        [Parameter]
        public int selContact { get; set; }

        /// <summary>
        /// Pair of a nullable hierarchy definition id and a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// When true at first render, selContact's customer is loaded and the flag is reset to
        /// false.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; } = false;

        /// <summary>
        /// Starts true and is cleared once, at the end of the first-render sequence.
        /// </summary>
        public bool notloaded { get; set; } = true;

        #region Layout

        /// <summary>
        /// Emitted as raw markup at the end of the render tree. A style element in the document
        /// applies page-wide, so the html, body, td and e-dialog rules affect the whole page, not
        /// only this component.
        /// </summary>
        private const string PageStyles = """
            <style>
                html,
                body,
                #container {
                    height: 100%;
                    overflow: hidden;
                    width: 100%;
                }

                tempInvis {
                    visibility: hidden;
                }

                .DialogClass {
                    max-width: 450px;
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

                .ToastTop {
                    background-color: forestgreen !important;
                }

                .ToastTopE {
                    background-color: orangered !important;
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
            </style>
            """;

        /// <summary>
        /// Hand-written render tree: an error toast, the site and contact detail dialogs once their
        /// flags are set, an alert dialog, a page spinner, and a container that holds the
        /// linked-item accordions when not editing. Sequence numbers at this level are fixed
        /// literals, and each helper's numbering runs inside OpenRegion so it cannot collide with
        /// them, which Blazor's diffing needs to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The toast exists from the first render so HandleValidSubmit can show it through
            // ToastObjE; a Timeout of 1500 hides it after 1.5 seconds.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(0);
                toastBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(0);
                    animationBuilder.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(2);
                    animationBuilder.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(2);
                toastBuilder.AddComponentParameter(3, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // A reference capture must follow all parameters of its component, so it comes after
            // ChildContent.
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The site dialog is added only after EditSiteClicked sets canrendersite, and stays in
            // the tree from then on.
            if (canrendersite)
            {
                builder.OpenRegion(10);
                // Wraps the site dialog in the four named cascading values it reads, with the site
                // layout list as the layout value.
                BuildDetailsCascade(builder, currentSiteCompanyLayoutInfo, siteBuilder =>
                {
                    siteBuilder.OpenComponent<SitesDetails>(0);
                    siteBuilder.AddComponentParameter(1, "dialogClosed", new System.Action<int>(detailsDialogClosedsite));
                    siteBuilder.AddComponentParameter(2, "margin", "SiteDDialogClass");
                    siteBuilder.AddComponentParameter(3, "issub", true);
                    siteBuilder.AddComponentReferenceCapture(4, value => SitesDetailsDialog = (SitesDetails)value);
                    siteBuilder.CloseComponent();
                });
                builder.CloseRegion();
            }

            if (canrendercontacts)
            {
                builder.OpenRegion(11);
                // Same cascade for the contact dialog, with the contact layout list as the layout
                // value.
                BuildDetailsCascade(builder, currentContactCompanyLayoutInfo, contactBuilder =>
                {
                    contactBuilder.OpenComponent<ContactsDetails>(0);
                    contactBuilder.AddComponentParameter(1, "dialogClosed", new System.Action<int, bool>(detailsDialogClosed));
                    contactBuilder.AddComponentParameter(2, "margin", "DDialogClassContactSub");
                    contactBuilder.AddComponentParameter(3, "issub", true);
                    contactBuilder.AddComponentReferenceCapture(4, value => ContactsDetailsDialog = (ContactsDetails)value);
                    contactBuilder.CloseComponent();
                });
                builder.CloseRegion();
            }

            // Always rendered, so every edit handler can show its no-permission alert through
            // AlertDialogs.
            builder.OpenComponent<AlertDialog>(12);
            builder.AddComponentParameter(13, "dialogClosed", new System.Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(14, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(15, "<div id=\"containerSpin\"></div>");

            builder.OpenComponent<SfSpinner>(16);
            builder.AddComponentParameter(17, "Size", "80");
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)BuildCubeLoaderTemplate);
            builder.AddComponentReferenceCapture(19, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "id", "targetCustomersLinkedItemsPage");
            builder.AddAttribute(22, "class", "mt-2");
            // While editing, the container is rendered without any accordion or grid.
            if (!_isEditing)
            {
                // The Assets accordion depends on the static asset status; Contacts and Invoices
                // always appear when not editing.
                if (assstatus)
                {
                    builder.OpenRegion(23);
                    // Each accordion receives its header text, spinner div id, load-once click
                    // handler, a render condition combining the CanRender flag with a view
                    // permission read at render time, the grid builder, and a callback that stores
                    // its reference.
                    BuildLinkedAccordion(builder, "Assets", "assetsSpin", assetexpanderclick,
                        () => CanRenderAsset && permMethods.GetAssetViewP(), BuildAssetsGrid,
                        accordion => assetslinkedExpander = accordion);
                    builder.CloseRegion();
                }

                builder.OpenRegion(24);
                BuildLinkedAccordion(builder, "Contacts", "contactSpin", contactexpanderclick,
                    () => CanRenderContact && permMethods.GetContactViewP(), BuildContactsGrid,
                    accordion => contactslinkedExpander = accordion);
                builder.CloseRegion();

                builder.OpenRegion(25);
                BuildLinkedAccordion(builder, "Invoices", "invoicesSpin", invoicesexpanderclick,
                    () => CanRenderInvoice && permMethods.GetInvoicesViewP(), BuildInvoicesGrid,
                    accordion => invoiceslinkedExpander = accordion);
                builder.CloseRegion();
            }
            builder.CloseElement();

            builder.AddMarkupContent(26, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(27, PageStyles);
        }

        /// <summary>
        /// Nests four named CascadingValue components, renameFields, regionalVocab, selectedcont
        /// and currentCompanyLayoutInfo, with dialogContent innermost; a receiving component gets
        /// only values whose name and type match its cascading parameters. Each nested builder
        /// restarts its sequence numbers at 0, which is valid because every lambda is its own
        /// render fragment.
        /// </summary>
        private void BuildDetailsCascade(RenderTreeBuilder builder, List<Companies_LayoutInfo> layoutInfo, RenderFragment dialogContent)
        {
            builder.OpenComponent<CascadingValue<List<RenameField>>>(0);
            builder.AddComponentParameter(1, "Value", renameFields);
            builder.AddComponentParameter(2, "Name", "renameFields");
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(vocabBuilder =>
            {
                vocabBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(0);
                vocabBuilder.AddComponentParameter(1, "Value", regionalVocab);
                vocabBuilder.AddComponentParameter(2, "Name", "regionalVocab");
                vocabBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(customerBuilder =>
                {
                    customerBuilder.OpenComponent<CascadingValue<Customers>>(0);
                    customerBuilder.AddComponentParameter(1, "Value", selectedCont);
                    customerBuilder.AddComponentParameter(2, "Name", "selectedcont");
                    customerBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(layoutBuilder =>
                    {
                        layoutBuilder.OpenComponent<CascadingValue<List<Companies_LayoutInfo>>>(0);
                        layoutBuilder.AddComponentParameter(1, "Value", layoutInfo);
                        layoutBuilder.AddComponentParameter(2, "Name", "currentCompanyLayoutInfo");
                        layoutBuilder.AddComponentParameter(3, "ChildContent", dialogContent);
                        layoutBuilder.CloseComponent();
                    }));
                    customerBuilder.CloseComponent();
                }));
                vocabBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Spinner template showing a CubeLoader, shared by the page spinner and every accordion
        /// spinner.
        /// </summary>
        private void BuildCubeLoaderTemplate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SpinnerTemplates>(0);
            builder.AddComponentParameter(1, "Template", (RenderFragment)(loaderBuilder =>
            {
                loaderBuilder.OpenComponent<CubeLoader>(0);
                loaderBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one single-item accordion. A click runs expanderClick through an EventCallback
        /// bound to this component, which re-renders it when the handler finishes; that render
        /// finds canRenderGrid true and builds the grid inside the item's content, below a spinner
        /// whose reference goes into SpinnerObjAc. Because canRenderGrid is a delegate, the flag
        /// and the permission are read when the content template runs, not when BuildRenderTree
        /// runs.
        /// </summary>
        private void BuildLinkedAccordion(RenderTreeBuilder builder, string header, string spinId, Func<Task<bool>> expanderClick, Func<bool> canRenderGrid, RenderFragment gridContent, System.Action<SfAccordion> accordionRef)
        {
            builder.OpenComponent<SfAccordion>(0);
            builder.AddComponentParameter(1, "LoadOnDemand", false);
            builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await expanderClick()));
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<AccordionItems>(0);
                itemsBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<AccordionItem>(0);
                    itemBuilder.AddComponentParameter(1, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                    {
                        headerBuilder.OpenElement(0, "div");
                        headerBuilder.AddAttribute(1, "style", "color: white");
                        headerBuilder.AddContent(2, header);
                        headerBuilder.CloseElement();
                    }));
                    itemBuilder.AddComponentParameter(2, "ContentTemplate", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenElement(0, "div");
                        contentBuilder.AddAttribute(1, "id", spinId);
                        contentBuilder.CloseElement();
                        contentBuilder.OpenComponent<SfSpinner>(2);
                        contentBuilder.AddComponentParameter(3, "Size", "80");
                        contentBuilder.AddComponentParameter(4, "Label", "Searching Please Wait...");
                        contentBuilder.AddComponentParameter(5, "ChildContent", (RenderFragment)BuildCubeLoaderTemplate);
                        contentBuilder.AddComponentReferenceCapture(6, value => SpinnerObjAc = (SfSpinner)value);
                        contentBuilder.CloseComponent();
                        // While false, only the spinner is rendered, so the item can be expanded
                        // before any data exists.
                        if (canRenderGrid())
                        {
                            contentBuilder.OpenRegion(7);
                            gridContent(contentBuilder);
                            contentBuilder.CloseRegion();
                        }
                    }));
                    itemBuilder.CloseComponent();
                }));
                itemsBuilder.CloseComponent();
            }));
            // The reference capture comes after ChildContent, as the render tree rules require.
            builder.AddComponentReferenceCapture(4, value => accordionRef((SfAccordion)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds the parameters shared by all three linked grids with sequence numbers 1 to 17, so
        /// every caller continues at 18 for ChildContent and 19 for its reference capture. Paging
        /// and grouping are off, so all rows, up to the 10000 each search allows, sit in a 400px
        /// scrolling grid with sorting, filtering, resizing, reordering and a column chooser.
        /// </summary>
        private void AddLinkedGridParameters(RenderTreeBuilder builder, string gridId, object dataSource)
        {
            builder.AddComponentParameter(1, "ID", gridId);
            builder.AddComponentParameter(2, "AllowExcelExport", false);
            builder.AddComponentParameter(3, "AllowPdfExport", true);
            builder.AddComponentParameter(4, "PrintMode", PrintMode.AllPages);
            builder.AddComponentParameter(5, "GridLines", GridLine.Both);
            builder.AddComponentParameter(6, "AllowTextWrap", true);
            builder.AddComponentParameter(7, "EnableHover", false);
            builder.AddComponentParameter(8, "Toolbar", Tool);
            builder.AddComponentParameter(9, "DataSource", dataSource);
            builder.AddComponentParameter(10, "Height", "400px");
            builder.AddComponentParameter(11, "AllowResizing", true);
            builder.AddComponentParameter(12, "AllowReordering", true);
            builder.AddComponentParameter(13, "AllowSorting", true);
            builder.AddComponentParameter(14, "AllowPaging", false);
            builder.AddComponentParameter(15, "AllowGrouping", false);
            builder.AddComponentParameter(16, "AllowFiltering", true);
            builder.AddComponentParameter(17, "ShowColumnChooser", true);
        }

        /// <summary>
        /// Menu-style column filters and a search box that matches substrings regardless of case,
        /// shared by every linked grid; callers place it inside a region so its numbers 0 to 4
        /// cannot clash with the grid's other children.
        /// </summary>
        private void BuildGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridFilterSettings>(0);
            builder.AddComponentParameter(1, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();
            builder.OpenComponent<GridSearchSettings>(2);
            builder.AddComponentParameter(3, "Operator", Syncfusion.Blazor.Operator.Contains);
            builder.AddComponentParameter(4, "IgnoreCase", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a column header translated through the rename endpoint without blocking the
        /// render. The cache key joins the row type name, field name and default text, for example
        /// Assets|Name|Name for the Name column and Assets|Name|Type for the Type column, so those
        /// two stay apart though they share a field. On a miss the default text is stored and
        /// returned at once, and LoadGridHeaderAsync starts without being awaited.
        /// </summary>
        private string GetGridHeader<TItem>(SfGrid<TItem> grid, string value, string fieldName)
        {
            // The row type comes from the grid's current DataSource, not from TItem.
            var itemType = Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(grid.DataSource, true);
            var key = itemType.Name + "|" + fieldName + "|" + value;
            if (renamedHeaders.TryGetValue(key, out var header))
            {
                return header;
            }
            // Storing the default before the request starts means later renders find the key and
            // do not start a second request for the same header.
            renamedHeaders[key] = value;
            _ = LoadGridHeaderAsync(key, value, itemType, fieldName);
            return value;
        }

        private readonly Dictionary<string, string> renamedHeaders = new Dictionary<string, string>();

        /// <summary>
        /// Posts the same rename request as GetRenamedField, without a cancellation token,
        /// overwrites the cached entry with the server's text and re-renders through InvokeAsync,
        /// because it finishes outside the render that started it. If the server returns null, the
        /// header for that key becomes null.
        /// </summary>
        private async Task LoadGridHeaderAsync(string key, string value, Type itemType, string fieldName)
        {
            httpService.setTokenNA();
            var responseF = new renameFieldDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldName,
                typeName = itemType.Name
            };
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", responseF, options);
            renamedHeaders[key] = await response.Content.ReadFromJsonAsync<string>(options);
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Asset grid with a toolbar switch for all-site assets, a hidden ID key column, a checkbox
        /// column, an Edit button column, and Name, Serial, Type and Address columns whose headers
        /// go through GetGridHeader.
        /// </summary>
        private void BuildAssetsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Assets>>(0);
            AddLinkedGridParameters(builder, "AppDGLinkedAsset", AssetGridData);
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenRegion(0);
                BuildGridSettings(gridBuilder);
                gridBuilder.CloseRegion();

                gridBuilder.OpenComponent<SfToolbar>(1);
                gridBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(toolbarBuilder =>
                {
                    toolbarBuilder.OpenComponent<ToolbarItems>(0);
                    toolbarBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)(toolItemsBuilder =>
                    {
                        toolItemsBuilder.OpenComponent<ToolbarItem>(0);
                        toolItemsBuilder.AddComponentParameter(1, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                        toolItemsBuilder.AddComponentParameter(2, "Template", (RenderFragment)(switchBuilder =>
                        {
                            switchBuilder.AddMarkupContent(0, "<div class=\"mr-2\">Show assets for all sites</div>");
                            switchBuilder.OpenComponent<SfSwitch<bool?>>(1);
                            // ValueChange starts the reload; CheckedChanged keeps isAllAssetsSites
                            // in step with the switch, and Checked passes it back on each render.
                            switchBuilder.AddComponentParameter(2, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, allAssetSiteschecked));
                            switchBuilder.AddComponentParameter(3, "Checked", isAllAssetsSites);
                            switchBuilder.AddComponentParameter(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => isAllAssetsSites = value));
                            switchBuilder.CloseComponent();
                        }));
                        toolItemsBuilder.CloseComponent();
                    }));
                    toolbarBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(3);
                gridBuilder.AddComponentParameter(4, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(0);
                    columnsBuilder.AddComponentParameter(1, "Field", "AssetID");
                    columnsBuilder.AddComponentParameter(2, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(3, "HeaderText", "ID");
                    columnsBuilder.AddComponentParameter(4, "Visible", false);
                    columnsBuilder.AddComponentParameter(5, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(6);
                    columnsBuilder.AddComponentParameter(7, "Type", ColumnType.CheckBox);
                    columnsBuilder.AddComponentParameter(8, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columnsBuilder.AddComponentParameter(9, "AutoFit", false);
                    columnsBuilder.AddComponentParameter(10, "AllowResizing", false);
                    columnsBuilder.AddComponentParameter(11, "MinWidth", "50");
                    columnsBuilder.AddComponentParameter(12, "Width", "50");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(13);
                    columnsBuilder.AddComponentParameter(14, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(15, "HeaderText", "Edit Asset");
                    columnsBuilder.AddComponentParameter(16, "Width", "100");
                    columnsBuilder.AddComponentParameter(17, "MinWidth", "100");
                    columnsBuilder.AddComponentParameter(18, "Template", (RenderFragment<object>)(assetEdit => editBuilder =>
                    {
                        editBuilder.OpenComponent<SfButton>(0);
                        editBuilder.AddComponentParameter(1, "CssClass", "e-link");
                        editBuilder.AddComponentParameter(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                        // The edit handler runs on mouse-up; mouse-down only sets Clicked through
                        // Down. The row object is cast with as, so a row of another type arrives
                        // as null.
                        editBuilder.AddComponentParameter(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditAssetClicked(assetEdit as Assets)));
                        editBuilder.AddComponentParameter(4, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "Edit")));
                        editBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(19);
                    columnsBuilder.AddComponentParameter(20, "Field", "Name");
                    columnsBuilder.AddComponentParameter(21, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(22, "Uid", "NameColumn");
                    columnsBuilder.AddComponentParameter(23, "HeaderText", GetGridHeader(assetsDataGrid, "Name", "Name"));
                    columnsBuilder.AddComponentParameter(24, "Width", "400");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(25);
                    columnsBuilder.AddComponentParameter(26, "Field", "SerialNumber");
                    columnsBuilder.AddComponentParameter(27, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(28, "Uid", "SerialColumn");
                    columnsBuilder.AddComponentParameter(29, "HeaderText", GetGridHeader(assetsDataGrid, "Serial", "SerialNumber"));
                    columnsBuilder.AddComponentParameter(30, "Width", "400");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(31);
                    // This header uses field Name with default text Type, so it gets its own cache
                    // entry apart from the Name column's.
                    columnsBuilder.AddComponentParameter(32, "HeaderText", GetGridHeader(assetsDataGrid, "Type", "Name"));
                    columnsBuilder.AddComponentParameter(33, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(34, "Uid", "TypeColumn");
                    columnsBuilder.AddComponentParameter(35, "Width", "150");
                    columnsBuilder.AddComponentParameter(36, "Template", (RenderFragment<object>)(assetsName => typeBuilder =>
                    {
                        Assets asset = assetsName as Assets;
                        // Rows without an asset type get an empty cell instead of a div.
                        if (asset.AssetType != null)
                        {
                            typeBuilder.OpenElement(0, "div");
                            typeBuilder.AddContent(1, asset.AssetType.Name);
                            typeBuilder.CloseElement();
                        }
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(37);
                    columnsBuilder.AddComponentParameter(38, "Field", "FullAddress");
                    columnsBuilder.AddComponentParameter(39, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(40, "Uid", "AddressColumn");
                    columnsBuilder.AddComponentParameter(41, "HeaderText", GetGridHeader(assetsDataGrid, "Address", "FullAddress"));
                    columnsBuilder.AddComponentParameter(42, "Width", "300");
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => assetsDataGrid = (SfGrid<Assets>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Contact grid with a hidden ID key column, a View button column and read-only Reference,
        /// Default, Name, Phone and Email columns; Default, Phone and Email use templates.
        /// </summary>
        private void BuildContactsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<MiniCustomerContactSearch>>(0);
            AddLinkedGridParameters(builder, "AppDGLinkedContact", ContactsGridData);
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenRegion(0);
                BuildGridSettings(gridBuilder);
                gridBuilder.CloseRegion();

                gridBuilder.OpenComponent<GridColumns>(1);
                gridBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(0);
                    columnsBuilder.AddComponentParameter(1, "Field", "ContactID");
                    columnsBuilder.AddComponentParameter(2, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(3, "HeaderText", "ID");
                    columnsBuilder.AddComponentParameter(4, "Visible", false);
                    columnsBuilder.AddComponentParameter(5, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(6);
                    columnsBuilder.AddComponentParameter(7, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(8, "HeaderText", "Edit Contact");
                    columnsBuilder.AddComponentParameter(9, "Width", "100");
                    columnsBuilder.AddComponentParameter(10, "MinWidth", "100");
                    columnsBuilder.AddComponentParameter(11, "Template", (RenderFragment<object>)(editCust => editBuilder =>
                    {
                        editBuilder.OpenComponent<SfButton>(0);
                        editBuilder.AddComponentParameter(1, "CssClass", "e-link");
                        editBuilder.AddComponentParameter(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                        editBuilder.AddComponentParameter(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditContactClicked(editCust as MiniCustomerContactSearch)));
                        editBuilder.AddComponentParameter(4, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "View")));
                        editBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(12);
                    columnsBuilder.AddComponentParameter(13, "Field", "ContactRef");
                    columnsBuilder.AddComponentParameter(14, "HeaderText", "Reference");
                    columnsBuilder.AddComponentParameter(15, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(16, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(17, "Uid", "ReferenceColumn");
                    columnsBuilder.AddComponentParameter(18, "Width", "300");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(19);
                    columnsBuilder.AddComponentParameter(20, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(21, "HeaderText", GetGridHeader(contactsDataGrid, "Default", "isDefaultCustomerContacts"));
                    columnsBuilder.AddComponentParameter(22, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(23, "Uid", "DefaultColumn");
                    columnsBuilder.AddComponentParameter(24, "Width", "120");
                    columnsBuilder.AddComponentParameter(25, "Template", (RenderFragment<object>)(editDefault => defaultBuilder =>
                    {
                        MiniCustomerContactSearch contact = editDefault as MiniCustomerContactSearch;
                        defaultBuilder.OpenElement(0, "div");
                        // A row shows ticked only when the customer has a default contact and that
                        // id equals the row's ContactID.
                        if (PageData.DefaultCustomerContactsID.HasValue && contact.ContactID == PageData.DefaultCustomerContactsID)
                        {
                            defaultBuilder.OpenComponent<SfCheckBox<bool>>(1);
                            defaultBuilder.AddComponentParameter(2, "Disabled", false);
                            defaultBuilder.AddComponentParameter(3, "Checked", true);
                            // Both branches call checkChange with the row's own id, so unticking
                            // the current default sends the same id and it stays the default.
                            defaultBuilder.AddComponentParameter(4, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => checkChange(contact.ContactID)));
                            defaultBuilder.CloseComponent();
                        }
                        else
                        {
                            defaultBuilder.OpenComponent<SfCheckBox<bool>>(5);
                            defaultBuilder.AddComponentParameter(6, "Checked", false);
                            defaultBuilder.AddComponentParameter(7, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => checkChange(contact.ContactID)));
                            defaultBuilder.CloseComponent();
                        }
                        defaultBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(26);
                    columnsBuilder.AddComponentParameter(27, "Field", "Fullname");
                    columnsBuilder.AddComponentParameter(28, "HeaderText", "Name");
                    columnsBuilder.AddComponentParameter(29, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(30, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(31, "Uid", "NameColumn");
                    columnsBuilder.AddComponentParameter(32, "Width", "300");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(33);
                    columnsBuilder.AddComponentParameter(34, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(35, "HeaderText", GetGridHeader(contactsDataGrid, "Phone", "WorkPhone"));
                    columnsBuilder.AddComponentParameter(36, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(37, "Uid", "PhoneColumn");
                    columnsBuilder.AddComponentParameter(38, "Width", "95");
                    columnsBuilder.AddComponentParameter(39, "Template", (RenderFragment<object>)(editPhone => phoneBuilder =>
                    {
                        MiniCustomerContactSearch contact = editPhone as MiniCustomerContactSearch;
                        phoneBuilder.OpenElement(0, "div");
                        phoneBuilder.OpenElement(1, "a");
                        phoneBuilder.AddAttribute(2, "style", "color: #37b8eb;");
                        // The work phone becomes a tel: link, so a click hands the number to the
                        // device's dialler.
                        phoneBuilder.AddAttribute(3, "href", "tel:" + contact.WorkPhone);
                        phoneBuilder.AddContent(4, contact.WorkPhone);
                        phoneBuilder.CloseElement();
                        phoneBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(40);
                    columnsBuilder.AddComponentParameter(41, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(42, "HeaderText", GetGridHeader(contactsDataGrid, "Email", "WorkEmail"));
                    columnsBuilder.AddComponentParameter(43, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(44, "Uid", "EmailColumn");
                    columnsBuilder.AddComponentParameter(45, "Width", "150");
                    columnsBuilder.AddComponentParameter(46, "Template", (RenderFragment<object>)(editEmail => emailBuilder =>
                    {
                        MiniCustomerContactSearch contact = editEmail as MiniCustomerContactSearch;
                        emailBuilder.OpenElement(0, "div");
                        emailBuilder.OpenElement(1, "a");
                        emailBuilder.AddAttribute(2, "style", "color: #37b8eb;");
                        // The work email becomes a mailto: link that opens the default mail
                        // client.
                        emailBuilder.AddAttribute(3, "href", "mailto:" + contact.WorkEmail);
                        emailBuilder.AddContent(4, contact.WorkEmail);
                        emailBuilder.CloseElement();
                        emailBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => contactsDataGrid = (SfGrid<MiniCustomerContactSearch>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Invoice grid with a visible ID key column, the invoice date, two right-aligned currency
        /// columns rendered through templates, and an ERP reference column.
        /// </summary>
        private void BuildInvoicesGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<InvoiceSimplified>>(0);
            AddLinkedGridParameters(builder, "AppDGLinkedInvoice", InvoicesGridData);
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenRegion(0);
                BuildGridSettings(gridBuilder);
                gridBuilder.CloseRegion();

                gridBuilder.OpenComponent<GridColumns>(1);
                gridBuilder.AddComponentParameter(2, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(0);
                    columnsBuilder.AddComponentParameter(1, "Field", "InvoiceID");
                    columnsBuilder.AddComponentParameter(2, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(3, "HeaderText", "ID");
                    // Unlike the asset and contact grids, the invoice ID column is visible.
                    columnsBuilder.AddComponentParameter(4, "Visible", true);
                    columnsBuilder.AddComponentParameter(5, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(6);
                    columnsBuilder.AddComponentParameter(7, "Field", "InvoiceDate");
                    columnsBuilder.AddComponentParameter(8, "Type", ColumnType.DateTime);
                    columnsBuilder.AddComponentParameter(9, "Uid", "DateColumn");
                    columnsBuilder.AddComponentParameter(10, "HeaderText", GetGridHeader(invoicesDataGrid, "Invoice Date", "InvoiceDate"));
                    columnsBuilder.AddComponentParameter(11, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(12);
                    columnsBuilder.AddComponentParameter(13, "Field", "GROSS2");
                    columnsBuilder.AddComponentParameter(14, "HeaderText", "Total Invoiced");
                    columnsBuilder.AddComponentParameter(15, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(16, "Type", ColumnType.Number);
                    columnsBuilder.AddComponentParameter(17, "Uid", "ValueInvoicedColumn");
                    columnsBuilder.AddComponentParameter(18, "Format", "C2");
                    columnsBuilder.AddComponentParameter(19, "Width", "95");
                    columnsBuilder.AddComponentParameter(20, "Template", (RenderFragment<object>)(editInv2 => grossBuilder =>
                    {
                        InvoiceSimplified invoice = editInv2 as InvoiceSimplified;
                        grossBuilder.OpenElement(0, "div");
                        if (invoice.GROSS2.HasValue)
                        {
                            // Math.Round with two places uses banker's rounding by default: 12.345
                            // becomes 12.34 and 12.355 becomes 12.36. A null amount leaves the
                            // cell empty.
                            decimal gross = Math.Round(invoice.GROSS2.Value, 2);
                            grossBuilder.OpenElement(1, "div");
                            grossBuilder.AddContent(2, gross);
                            grossBuilder.CloseElement();
                        }
                        grossBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(21);
                    columnsBuilder.AddComponentParameter(22, "Field", "AmountOutstanding");
                    columnsBuilder.AddComponentParameter(23, "HeaderText", "Amount Outstanding");
                    columnsBuilder.AddComponentParameter(24, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(25, "Type", ColumnType.Number);
                    columnsBuilder.AddComponentParameter(26, "Uid", "AmountRemainingColumn");
                    columnsBuilder.AddComponentParameter(27, "Format", "C2");
                    columnsBuilder.AddComponentParameter(28, "Width", "95");
                    columnsBuilder.AddComponentParameter(29, "Template", (RenderFragment<object>)(editInv3 => outstandingBuilder =>
                    {
                        InvoiceSimplified invoice = editInv3 as InvoiceSimplified;
                        outstandingBuilder.OpenElement(0, "div");
                        if (invoice.AmountOutstanding.HasValue)
                        {
                            // Same rounding as the gross column, applied to the outstanding
                            // amount; a null value leaves an empty div.
                            decimal outstanding = Math.Round(invoice.AmountOutstanding.Value, 2);
                            outstandingBuilder.OpenElement(1, "div");
                            outstandingBuilder.AddContent(2, outstanding);
                            outstandingBuilder.CloseElement();
                        }
                        outstandingBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(30);
                    columnsBuilder.AddComponentParameter(31, "Field", "ERPInvoiceNumber");
                    columnsBuilder.AddComponentParameter(32, "Type", ColumnType.String);
                    columnsBuilder.AddComponentParameter(33, "Uid", "ERPInvoiceNoColumn");
                    columnsBuilder.AddComponentParameter(34, "HeaderText", GetGridHeader(invoicesDataGrid, "ERP Ref", "ERPInvoiceNumber"));
                    columnsBuilder.AddComponentParameter(35, "Width", "95");
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => invoicesDataGrid = (SfGrid<InvoiceSimplified>)value);
            builder.CloseComponent();
        }

        #endregion

    }
}
