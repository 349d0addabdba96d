/*
 * Renders a panel of collapsible sections that list the records linked to one customer record held
 * in PageData: sites, assets, contacts, contracts and purchase orders, each in a sortable,
 * filterable grid. The first render loads the contact and site layout lists and an assets status
 * flag, and also loads the customer itself through setDataForPage when ExpanderChangedd is set.
 * Each section's first click runs its Search method, which posts a request filtered by
 * PageData.CustomerID and replaces that section's ObservableCollection, then sets a CanRender flag
 * so the grid is built on the next render. View buttons in grid rows pass through a shared
 * isOpening guard and a permission check before a site or contact detail dialog or an alert opens.
 * Column headers come from blocking calls to a rename endpoint made while the columns render, and
 * the render tree is written by hand, with regions so that each helper can number its frames from
 * zero.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using EditContext = Microsoft.AspNetCore.Components.Forms.EditContext;
using Syncfusion.Blazor.Notifications;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using System.Text.Json.Serialization;
using System.Text.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    [Route("/Purchasing/SupplierPages/SuppliersLinkedItemsPage")]
    public class SuppliersLinkedItemsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited before every authenticated request in this class; the two rename
        /// lookups call setTokenNA instead, without awaiting it.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        /// <summary>
        /// Every REST call in this class goes through this client with the same JSON options:
        /// case-sensitive names, reference preservation and a depth limit of 128.
        /// </summary>
        [Inject] HttpClient _httpClient { get; set; }
        /// <summary>
        /// Sent to the rename endpoints to build column headers, and cascaded again under the same
        /// name into the contact details dialog.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
        /// <summary>
        /// Read only once, on the first render, to seed isVisEx; later changes to this parameter do
        /// not reach isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync; while it is true, BuildRenderTree leaves
        /// out all linked sections.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }
        /// <summary>
        /// Invoked with true after every valid submit, whether or not the server reported a
        /// successful save.
        /// </summary>
        [Parameter] public System.Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Receives the new checkbox state together with PanelGUID, so the parent can tell which
        /// panel changed.
        /// </summary>
        [Parameter] public System.Action<bool, string> expanderChanged { get; set; }
        [Parameter] public System.Action<bool> tabRefresh { get; set; }

        bool _isEditing { get; set; } = false;
        /// <summary>
        /// Static, so every instance of this component in the process shares it, and the value
        /// fetched by the most recent first render decides whether any instance shows the Assets
        /// section.
        /// </summary>
        private static bool assstatus = false;

        /// <summary>
        /// Opaque panel identifier, passed back unchanged through expanderChanged.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        /// <summary>
        /// Null until the Purchase Orders section is first clicked; SearchInvoices then replaces it
        /// with a new collection rather than changing the existing one.
        /// </summary>
        public ObservableCollection<PurchaseOrdersSimplified> InvoicesGridData { get; set; }

        /// <summary>
        /// Supplies the Edit* permission flags checked by the row buttons and the Get*ViewP checks
        /// that decide whether each section's grid renders.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<SuppliersLinkedItemsPage> ObjectReference;
        /// <summary>
        /// Captured from the AlertDialog in BuildRenderTree; the Edit*Clicked methods use it to
        /// show their no-permission messages.
        /// </summary>
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Runs on each click of the Sites section. Only the first click fetches data: it shows the
        /// spinner, loads the sites, hides the spinner and sets isExpandedsite, so later clicks do
        /// nothing beyond keeping CanRenderSite true. Setting CanRenderSite after the load means
        /// the grid first renders with data already in SitesGridData. The handler is wrapped in an
        /// EventCallback with this component as receiver, so the page re-renders once it completes.
        /// </summary>
        private async Task<bool> siteexpanderclick()
        {
            if (!isExpandedsite)
            {
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.ShowAsync();
                // Mode 0 is passed straight into the search request; nothing here filters on it.
                await SearchSites(0);
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.HideAsync();
                isExpandedsite = true;
            }
            if (!CanRenderSite)
                CanRenderSite = true;

            return true;
        }

        /// <summary>
        /// Same first-click-only load as siteexpanderclick, for assets. The branch that
        /// SearchAssets takes depends on isAllAssetsSites at the time of that first click.
        /// </summary>
        private async Task<bool> assetexpanderclick()
        {
            if (!isExpandedasset)
            {
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.ShowAsync();
                await SearchAssets(0);
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.HideAsync();
                isExpandedasset = true;
            }

            if (!CanRenderAsset)
                CanRenderAsset = true;

            return true;
        }

        /// <summary>
        /// First-click-only load of the contacts linked to PageData, guarded by isExpandedcontact.
        /// </summary>
        private async Task<bool> contactexpanderclick()
        {
            if (!isExpandedcontact)
            {
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.ShowAsync();
                await SearchContacts(0);
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.HideAsync();
                isExpandedcontact = true;
            }

            if (!CanRenderContact)
                CanRenderContact = true;

            return true;
        }

        /// <summary>
        /// First-click-only load of contracts. isExpandedcontract is set only after SearchContracts
        /// returns, so a second click made while the first request is still running starts another
        /// search.
        /// </summary>
        private async Task<bool> contractexpanderclick()
        {
            if (!isExpandedcontract)
            {
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.ShowAsync();
                await SearchContracts(0);
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.HideAsync();
                isExpandedcontract = true;
            }

            if (!CanRenderContract)
                CanRenderContract = true;

            return true;

        }

        /// <summary>
        /// First-click-only load of the Purchase Orders section; the invoice names refer to
        /// purchase orders, as the request type in SearchInvoices shows.
        /// </summary>
        private async Task<bool> invoicesexpanderclick()
        {
            if (!isExpandedinvoice)
            {
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.ShowAsync();
                await SearchInvoices(0);
                if (SpinnerObjAc != null)
                    await SpinnerObjAc.HideAsync();
                isExpandedinvoice = true;
            }

            if (!CanRenderInvoice)
                CanRenderInvoice = true;

            return true;
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// When true on the first render, the page loads the customer selContact itself instead of
        /// waiting for setDataForPage to be called from outside; it is reset so the flag is
        /// consumed once.
        /// </summary>
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public int selContact { get; set; }

        private string textVal { get; set; }
        /// <summary>
        /// Each section's content template captures its spinner into this single field, so it
        /// refers to whichever spinner was captured most recently, and every expander handler shows
        /// and hides that one.
        /// </summary>
        private SfSpinner SpinnerObjAc;
        /// <summary>
        /// The error toast captured in BuildRenderTree; HandleValidSubmit shows it when the server
        /// returns false.
        /// </summary>
        private SfToast ToastObjE;

        private SfDialog DialogObj;

        private EditForm mainForm;

        private SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Toolbar items given to every linked grid, so each grid shows a search box.
        /// </summary>
        private List<string> Tool = new List<string>() { "Search" };
        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Content of the error toast built in BuildRenderTree.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Selector matching the containerSpin div that BuildRenderTree emits.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        public string defVal = "";
        public string nameOfString = "";

        /// <summary>
        /// All loading is deferred to OnAfterRenderAsync, so the first render shows the page before
        /// any data has arrived.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Only triggers a re-render. OnAfterRenderAsync calls it last, because state set after a
        /// render does not show until StateHasChanged is called.
        /// </summary>
        private async Task loadActionList()
        {

            StateHasChanged();
        }




        /// <summary>
        /// Tells the edit context that the named property of PageData changed and asks it to
        /// revalidate, so validation messages refresh for that field; a null field name does
        /// nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var field = new FieldIdentifier(PageData, fieldN);

                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Forwards any dialog close to the parent's dialogClosed callback with true and ignores
        /// the event arguments.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }

        private async void onRowUsersChange(int args)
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
        /// Passed to the AlertDialog as its close callback; only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Saves PageData with a PUT to /UpdateCustomer and reads a bool from the response body.
        /// False shows the error toast. In both cases the parent is then notified through
        /// additionalDetailsCreated and DialogObj is hidden.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so none of the requests in this
            // class can be stopped from here; the same holds wherever this pattern recurs.
            CancellationToken cancellationToken = new CancellationToken();

            // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so these options have
            // to match the format the server uses, or objects that refer back to each other will
            // not round-trip.
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The first await waits for the HTTP response and the second reads its body as a bool.
            bool saved = await (await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken)).Content.ReadFromJsonAsync<bool>(optionsy);
            if (!saved)
                await ToastObjE.ShowAsync();
            additionalDetailsCreated(true);
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Records that Enter was pressed, so that a submit caused by Enter can be told apart from
        /// a deliberate save.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
                avoidSaveOnEnter = true;
        }

        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }







        public void MoreClick(MenuEventArgs args)
        {



        }

        /// <summary>
        /// Replaced with a new interop wrapper around JsRuntime each time NavigateToUrlAsync opens
        /// a link through JavaScript.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android and iOS the link always opens through JS interop in the current tab. On
        /// desktop, openInNewTab also goes through JS interop with "_blank". Otherwise
        /// NavigationManager does an in-app navigation without a forced reload.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                if (openInNewTab)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_blank");
                }
                else
                    NavigationManager.NavigateTo(url, false);

            }
        }


        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {

        }



        /// <summary>
        /// Asks /GetRenamedFieldVisAPINA whether a field is visible, sending the field name, the
        /// rename list and only the short type name (_type.Name, with no namespace). It blocks on
        /// Result for both the response and the body, so it returns a plain bool to synchronous
        /// callers.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            CancellationToken cancellationToken = new CancellationToken();

            renameFieldData seld = new renameFieldData()
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldName,
                typeName = _type.Name
            };

            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            return _httpClient.PostAsJsonAsync("/GetRenamedFieldVisAPINA", seld, optionsy, cancellationToken).Result.Content.ReadFromJsonAsync<bool>(optionsy).Result;
        }

        /// <summary>
        /// Asks /GetRenamedFieldNA for the display text of a field, sending the default label, the
        /// rename list, the regional vocabulary, the field name and the short type name. It blocks
        /// on Result, so RenamedHeader can use it inside render code, where await is not possible;
        /// each renamed header therefore costs one blocking POST every time its column fragment
        /// renders.
        /// </summary>
        public string GetRenamedField(string value, Type _type, List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            CancellationToken cancellationToken = new CancellationToken();

            renameFieldDatas seld = new renameFieldDatas()
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldName,
                typeName = _type.Name
            };

            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            return _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", seld, optionsy, cancellationToken).Result.Content.ReadFromJsonAsync<string>(optionsy).Result;
        }



        /// <summary>
        /// Set by keypressH when Enter is pressed.
        /// </summary>
        bool avoidSaveOnEnter { get; set; } = false;
        public bool isLookingUp = false;

        /// <summary>
        /// Each isExpanded flag marks that its section's data has been fetched once; the expander
        /// click handlers check it to skip further fetches.
        /// </summary>
        private bool isExpandedinvoice { get; set; } = false;
        private bool isExpandedcontract { get; set; } = false;
        private bool isExpandedcontact { get; set; } = false;
        private bool isExpandedsite { get; set; } = false;
        private bool isExpandedasset { get; set; } = false;
        private bool isExpandedLodaed { get; set; } = false;

        /// <summary>
        /// Each CanRender flag is combined with a view permission in BuildLinkedAccordion; the
        /// section's grid is built only while both are true.
        /// </summary>
        public bool CanRenderContract { get; set; }
        public bool CanRenderContact { get; set; }
        public bool CanRenderSite { get; set; }
        public bool CanRenderInvoice { get; set; }
        public bool CanRenderAsset { get; set; }

        /// <summary>
        /// Set to true once the first-render loading in OnAfterRenderAsync has finished.
        /// </summary>
        public bool CanRenderDetails = false;
        private bool selDD { get; set; } = false;
        public bool Clicked;

        private int?[] selectVals { get; set; }

        /// <summary>
        /// Mouse-down handler of every View/Edit button; the row action itself runs on mouse-up.
        /// </summary>
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Loads the full customer with the given id, for example 42 gives
        /// "/GetAllCustomerData?c=42". It passes the result to setDataSources only when it differs
        /// from PageData by the != operator of Customers, and it always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedCustomerid)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            Customers selectedContacts = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedCustomerid.ToString(), optionsy, cancellationToken);
            if (PageData != selectedContacts)
                await setDataSources(selectedContacts);
            return true;
        }
        /// <summary>
        /// Starts as an empty Customers, so the Search methods read its default CustomerID until
        /// setDataForPage replaces it; they all use that value as the parent filter.
        /// </summary>
        public mibetix.shared.ModelsCore.Customers PageData { get; set; } = new mibetix.shared.ModelsCore.Customers();
        public mibetix.shared.ModelsCore.Customers pageDataEntity;
        /// <summary>
        /// Filled by EditSiteClicked with the freshly fetched customer and cascaded as
        /// "selectedcont" into the contact details dialog.
        /// </summary>
        public mibetix.shared.ModelsCore.Customers selectedCont { get; set; } = new mibetix.shared.ModelsCore.Customers();
        /// <summary>
        /// Opens the site detail dialog for a grid row. isOpening turns away re-entry while a
        /// previous row action is still awaiting. The customer is fetched again in full before the
        /// permission check, so selectedCont is updated even when the user is then refused.
        /// </summary>
        protected async void EditSiteClicked(mibetix.shared.ModelsCore.Customers customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await sitesDataGrid.ShowSpinnerAsync();
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var optionsy = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                Customers selectedContacts = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customer.CustomerID.ToString(), optionsy, cancellationToken);
                selectedCont = selectedContacts;

                if (permMethods.Permission.EditSites)
                {
                 // SitesDetailsDialog is always part of the render tree, so it is available here
                 // without a prior render, unlike the contact dialog.
                 await SitesDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
                }
                else
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");

                // Both the permission branch and the refusal branch reach this point, so the grid
                // spinner is hidden and the guard is released either way.
                await sitesDataGrid.HideSpinnerAsync();
                isOpening = false;

            }
        }

        /// <summary>
        /// Close callback of both detail dialogs; its arguments are ignored and it only re-renders
        /// so the page shows the current state.
        /// </summary>
        public async void detailsDialogClosed(int refresh, bool b)
        {
            this.StateHasChanged();
        }

        /// <summary>
        /// Row action for purchase orders: within the isOpening guard it shows the no-permission
        /// alert when EditPOrders is false, with the grid spinner shown around the check.
        /// </summary>
        protected async void EditInvoiceClicked(mibetix.shared.ModelsEx.PurchaseOrdersSimplified customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await invoicesDataGrid.ShowSpinnerAsync();
                if (!permMethods.Permission.EditPOrders)
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a purchase order.");
                await invoicesDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        /// <summary>
        /// Row action for assets: shows the no-permission alert when EditAssets is false, guarded
        /// by isOpening and wrapped in the assets grid spinner.
        /// </summary>
        protected async void EditAssetClicked(mibetix.shared.ModelsCore.Assets asset)
        {
            if (!isOpening)
            {
                isOpening = true;
                await assetsDataGrid.ShowSpinnerAsync();
                if (!permMethods.Permission.EditAssets)
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");
                await assetsDataGrid.HideSpinnerAsync();

                isOpening = false;
            }

        }

        /// <summary>
        /// Opens the contact detail dialog. The dialog component is rendered only while
        /// CanRenderContactDetails is true, so the flag is set and a render is forced first; that
        /// is what creates ContactsDetailsDialog and captures its reference before openDialog is
        /// called on it.
        /// </summary>
        protected async void EditContactClicked(mibetix.shared.ModelsEx.MiniCustomerContactSearch customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await contactsDataGrid.ShowSpinnerAsync();
                if (permMethods.Permission.EditContacts)
                {
                    CanRenderContactDetails = true;
                    await InvokeAsync(() => this.StateHasChanged());
                    // On Android and iOS openDialog is called right after the render; elsewhere it
                    // waits one second first.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);
                    await ContactsDetailsDialog.openDialog(customer.ContactID, customer.Fullname);
                }
                else
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");

                await contactsDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }

        /// <summary>
        /// Row action for contracts: shows the no-permission alert when EditContracts is false,
        /// with the same guard and spinner handling as the other row actions.
        /// </summary>
        protected async void EditContractClicked(mibetix.shared.ModelsCore.Customers_Contracts customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await contractsDataGrid.ShowSpinnerAsync();
                if (!permMethods.Permission.EditContracts)
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contract.");

                await contractsDataGrid.HideSpinnerAsync();

                isOpening = false;
            }
        }



        /// <summary>
        /// Keeps _isEditing in step with the cascaded value on every parameter update, so the
        /// linked sections appear or disappear as editing toggles.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }



        /// <summary>
        /// Runs setDropdownSources, then replaces PageData and re-renders; it always returns true.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
        {

            await setDropdownSources();
            PageData = selectedContacts;

            StateHasChanged();
            return true;
        }

        [Parameter] public System.Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Flips isVisEx whatever the checkbox value is, reports the new checked value and
        /// PanelGUID to the parent when that value is not null, and always signals
        /// fieldUpdatedCasc.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
                expanderChanged((bool)args.Checked, PanelGUID);
            fieldUpdatedCasc(true);
            StateHasChanged();
        }


        /// <summary>
        /// Seeded from isVisExp on the first render and flipped by exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; } = false;

        public async Task<bool> setDropdownSources()
        {

            return true;
        }

        /// <summary>
        /// Releases the .NET object reference when one exists.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Layouts for panel 5, cascaded as currentCompanyLayoutInfo into the contact details
        /// dialog.
        /// </summary>
        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; }
        /// <summary>
        /// Layouts for panel 3, cascaded as currentCompanyLayoutInfo into the site details dialog.
        /// </summary>
        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentSiteCompanyLayoutInfo { get; set; }
        /// <summary>
        /// All loading happens on the first render only. The optional customer load, the two layout
        /// lists and the assets status are fetched one after another, each awaited before the next
        /// starts. CanRenderDetails is then set and loadActionList re-renders, which is when the
        /// Assets section and the layout cascades first take effect.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;

                Console.WriteLine("initcontdetails");


                // Loading the customer first means PageData already holds the chosen customer
                // before any section click uses its CustomerID.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;

                    await setDataForPage(selContact);
                }
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Panel id 5 selects the layouts used by the contact details dialog.
                currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>?>("/GetLayouts?panelID=5", options, cancellationToken);

                await httpService.setToken();
                CancellationToken cancellationToken1 = new CancellationToken();
                var optionss = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Panel id 3 selects the layouts used by the site details dialog.
                currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>?>("/GetLayouts?panelID=3", optionss, cancellationToken);

                await httpService.setToken();
                CancellationToken cancellationToken2 = new CancellationToken();
                var optionsss = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Decides for the whole process whether the Assets section is built, because
                // assstatus is static.
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", optionsss, cancellationToken2);


                ObjectReference = DotNetObjectReference.Create(this);
                CanRenderDetails = true;
                await loadActionList();

            }
        }


        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected hierarchy definition ids
        /// while the page spinner is shown. A null array clears the list; otherwise each id is
        /// fetched and becomes one lookup, skipping definitions that are already present.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            await SpinnerObj.ShowAsync();
            // Waits two seconds before rebuilding, except on Android and iOS.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(2000);
            if (args == null)
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            else
            {
                // The list is replaced, not appended to, so the result reflects only the current
                // selection.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (int HCLID in args)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken1 = new CancellationToken();
                    var optionss = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // One GET per selected id, run one after another; for example id 7 gives
                    // "/GetHierarchyDefinitionById?id=7".
                    HierarchyDefinitions hdc = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), optionss, cancellationToken1);
                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // The ids are filled in only when PageData is exactly Customers, not a derived
                    // type; otherwise the lookup keeps default ids.
                    if (PageData.GetType() == typeof(Customers))
                    {
                        HCL.StockID = PageData.CustomerID;
                        HCL.CompanyHierarchyDefinitionsID = hdc.HierarchyDefinitionID;
                    }
                    // Deduplicates by the definition id that the server returned; for example, ids
                    // [4, 7, 4] fetch three times but add only two lookups, for 4 and 7.
                    if(!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                        PageData.HierarchyCompanyLookup.Add(HCL);
                }
            }
            // Reached on both paths, so the spinner is always hidden after a rebuild that
            // completes.
            await SpinnerObj.HideAsync();
                
        }



        public ObservableCollection<mibetix.shared.ModelsCore.Customers_Contracts> ContractsGridData { get; set; }

        public ObservableCollection<MiniCustomerContactSearch> ContactsGridData { get; set; }

        public ObservableCollection<mibetix.shared.ModelsCore.Customers> SitesGridData { get; set; }

        public ObservableCollection<mibetix.shared.ModelsCore.Assets> AssetGridData { get; set; }



        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public ValidationMessage<Customers> valMessage;




        /// <summary>
        /// The page-level spinner captured in BuildRenderTree, shown while hierarchySet runs.
        /// </summary>
        SfSpinner SpinnerObj;



        /// <summary>
        /// Loads up to 1000 purchase orders whose parent supplier is PageData.CustomerID, with no
        /// text, date or region filters.
        /// </summary>
        async Task SearchInvoices(int searchMode)
        {



            getPurchaseOrdersData purchOrdersReq = new getPurchaseOrdersData()
            {
                searchText = "",
                hd = null,
                mode = searchMode,
                from = null,
                to = null,
                MaxResults = 1000,
                regions = null,
                parentSupplierID = PageData.CustomerID,
                pageNumber = null

            };

            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            getPurchaseOrdersDataRet purchOrdersData = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrders", purchOrdersReq, options, cancellationToken)).Content.ReadFromJsonAsync<getPurchaseOrdersDataRet>(options);


            // A null list from the server becomes an empty grid.
            if (purchOrdersData.pos != null)
                InvoicesGridData = new ObservableCollection<PurchaseOrdersSimplified>(purchOrdersData.pos);
            else
                InvoicesGridData = new ObservableCollection<PurchaseOrdersSimplified>();




        }

        /// <summary>
        /// Loads up to 10000 site records whose customer parent is PageData.CustomerID; every other
        /// filter is left off or false.
        /// </summary>
        async Task SearchSites(int searchMode)
        {



            setCustomerSearchData custReq = new setCustomerSearchData()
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
            CancellationToken cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            setCustomerSearchDataRet custModels = await (await _httpClient.PostAsJsonAsync("/GetCustSiteSuppSimpleModels", custReq, options, cancellationToken)).Content.ReadFromJsonAsync<setCustomerSearchDataRet>(options);

            // The collection is built straight from the returned list and replaces SitesGridData.
            SitesGridData = new ObservableCollection<mibetix.shared.ModelsCore.Customers>(custModels.customers);

        }

        /// <summary>
        /// Value-change handler of the asset toolbar switch; it reloads the assets with the spinner
        /// shown and re-renders so the grid picks up the new collection.
        /// </summary>
        public async void allAssetSiteschecked(ChangeEventArgs<bool?> args)
        {
            if (SpinnerObjAc != null)
                await SpinnerObjAc.ShowAsync();
            await SearchAssets(0);
            if (SpinnerObjAc != null)
                await SpinnerObjAc.HideAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Bound to the switch in the asset toolbar; null counts as false in SearchAssets.
        /// </summary>
        private bool? isAllAssetsSites { get; set; } = false;

        /// <summary>
        /// Picks one of two endpoints. When isAllAssetsSites is true it posts to
        /// /SearchOtherSiteAssets with ParentID and a list comes back. Otherwise it posts to
        /// /GetAssets filtered by parentCustomerID and takes the list from the wrapper's asss
        /// property. Either way at most 10000 assets replace AssetGridData.
        /// </summary>
        async Task SearchAssets(int searchMode)
        {

            List<mibetix.shared.ModelsCore.Assets> asss = new List<mibetix.shared.ModelsCore.Assets>();
            // Only an explicit true takes this branch; false and null both use the per-customer
            // search.
            if (isAllAssetsSites != null && isAllAssetsSites == true)
            {
                searchOtherSiteAssetsData asd = new searchOtherSiteAssetsData()
                {

                    ParentID = PageData.CustomerID,
                    fromDate = null,
                    toDate = null,
                    MaxResults = 10000,
                    SearchText = "",
                };

                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                asss = await (await _httpClient.PostAsJsonAsync("/SearchOtherSiteAssets", asd, options, cancellationToken)).Content.ReadFromJsonAsync<List<mibetix.shared.ModelsCore.Assets>>(options);
            }
            else
            {
                getAssetsData asd = new getAssetsData()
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
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                getAssetsDataRet assReturn = await (await _httpClient.PostAsJsonAsync("/GetAssets", asd, options, cancellationToken)).Content.ReadFromJsonAsync<getAssetsDataRet>(options);
                asss = assReturn.asss;
            }
            AssetGridData = new ObservableCollection<mibetix.shared.ModelsCore.Assets>(asss);
        }

        /// <summary>
        /// Loads up to 10000 contacts whose parent customer is PageData.CustomerID, using an empty
        /// search text and letter filter, and replaces ContactsGridData with the returned list.
        /// </summary>
        async Task SearchContacts(int searchMode)
        {

            List<MiniCustomerContactSearch> cons = new List<MiniCustomerContactSearch>();

            getContactsModel cont = new getContactsModel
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
            CancellationToken cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            getContactsMiniModelRet cons2 = await (await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", cont, options, cancellationToken)).Content.ReadFromJsonAsync<getContactsMiniModelRet>(options);
            cons = cons2.contacts;


            ContactsGridData = new ObservableCollection<MiniCustomerContactSearch>(cons);
        }

        /// <summary>
        /// Loads up to 10000 contracts for PageData.CustomerID with every date, type and status
        /// filter left null, and replaces ContractsGridData.
        /// </summary>
        async Task SearchContracts(int searchMode)
        {

            getContractsData consReq = new getContractsData()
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
            CancellationToken cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            getContractsDataRet consModels = await (await _httpClient.PostAsJsonAsync("/GetContracts", consReq, options, cancellationToken)).Content.ReadFromJsonAsync<getContractsDataRet>(options);

            ContractsGridData = new ObservableCollection<Customers_Contracts>(consModels.contrs);


        }

        /// <summary>
        /// Empties the five grid collections and the action items and releases the object
        /// reference; Dispose performs the same steps, so either disposal path leaves the same
        /// state.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ContractsGridData != null)
                ContractsGridData.Clear();
            if (ContactsGridData != null)
                ContactsGridData.Clear();
            if (SitesGridData != null)
                SitesGridData.Clear();
            if (AssetGridData != null)
                AssetGridData.Clear();
            if (InvoicesGridData != null)
                InvoicesGridData.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same cleanup as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (ContractsGridData != null)
                ContractsGridData.Clear();
            if (ContactsGridData != null)
                ContactsGridData.Clear();
            if (SitesGridData != null)
                SitesGridData.Clear();
            if (AssetGridData != null)
                AssetGridData.Clear();
            if (InvoicesGridData != null)
                InvoicesGridData.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds the page by hand in a fixed order: the error toast, the contact dialog when
        /// enabled, the alert dialog, the page spinner, the wrapper with the linked sections, the
        /// styles and the site dialog. Sequence numbers must stay the same for each call site
        /// across renders so the diff can match frames; the helpers open regions so that their own
        /// numbering can restart at zero.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Error toast with a 1.5 second timeout, shown by HandleValidSubmit when a save
            // returns false.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(0);
                toast.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            // Captures the toast into ToastObjE, which HandleValidSubmit uses.
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The contact dialog and its cascades exist only after EditContactClicked has set
            // CanRenderContactDetails; before that, ContactsDetailsDialog stays unassigned.
            if (CanRenderContactDetails)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(10);
                builder.AddComponentParameter(11, "Value", renameFields);
                builder.AddComponentParameter(12, "Name", "renameFields");
                builder.AddAttribute(13, "ChildContent", (RenderFragment)(vocab =>
                {
                    vocab.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(0);
                    vocab.AddComponentParameter(1, "Value", regionalVocab);
                    vocab.AddComponentParameter(2, "Name", "regionalVocab");
                    vocab.AddAttribute(3, "ChildContent", (RenderFragment)(contact =>
                    {
                        contact.OpenComponent<CascadingValue<mibetix.shared.ModelsCore.Customers>>(0);
                        // The cascade name is the lower-case "selectedcont", which is the name a
                        // receiving component has to use.
                        contact.AddComponentParameter(1, "Value", selectedCont);
                        contact.AddComponentParameter(2, "Name", "selectedcont");
                        contact.AddAttribute(3, "ChildContent", (RenderFragment)(layout =>
                        {
                            layout.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>>(0);
                            layout.AddComponentParameter(1, "Value", currentContactCompanyLayoutInfo);
                            layout.AddComponentParameter(2, "Name", "currentCompanyLayoutInfo");
                            layout.AddAttribute(3, "ChildContent", (RenderFragment)(details =>
                            {
                                details.OpenComponent<mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails>(0);
                                // Wraps detailsDialogClosed as the dialog's close callback, which
                                // only re-renders this page.
                                details.AddComponentParameter(1, "dialogClosed", new System.Action<int, bool>(detailsDialogClosed));
                                details.AddComponentParameter(2, "margin", "DDialogClassContactSub");
                                details.AddComponentParameter(3, "issub", true);
                                details.AddComponentReferenceCapture(4, value => ContactsDetailsDialog = (mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails)value);
                                details.CloseComponent();
                            }));
                            layout.CloseComponent();
                        }));
                        contact.CloseComponent();
                    }));
                    vocab.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Always rendered, so AlertDialogs is available to every row action.
            builder.OpenComponent<AlertDialog>(14);
            builder.AddComponentParameter(15, "dialogClosed", new System.Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(16, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(17, "<div id=\"containerSpin\"></div>");
            // Page-level spinner using the cube loader template; it is the one hierarchySet shows.
            builder.OpenComponent<SfSpinner>(18);
            builder.AddComponentParameter(19, "Size", "80");
            builder.AddAttribute(20, "ChildContent", (RenderFragment)BuildCubeLoaderTemplate);
            builder.AddComponentReferenceCapture(21, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "id", "targetSuppliersLinkedItemsPage");
            builder.AddAttribute(24, "class", "mt-2");
            // While editing, the wrapper div is emitted empty, with none of the sections inside.
            if (!_isEditing)
            {
                // Each section passes in its header, spinner id, click handler, a render condition
                // combining its CanRender flag with a view permission, its grid and a setter for
                // its accordion reference. The Sites grid has no toolbar and is full height, while
                // the others are 400px high.
                BuildLinkedAccordion(builder, 25, "Sites", "sitesSpin", siteexpanderclick,
                    () => CanRenderSite && permMethods.GetSiteViewP(),
                    grid => BuildLinkedGrid<mibetix.shared.ModelsCore.Customers>(grid, "AppDGSLinkedSite", SitesGridData, "100%", null, BuildSiteColumns, value => sitesDataGrid = value),
                    value => customerslinkedExpander = value);

                // Only the Assets section is conditional; it has its own sequence number, so
                // adding or removing it does not disturb how the diff matches the other sections.
                if (assstatus)
                    BuildLinkedAccordion(builder, 26, "Assets", "assetsSpin", assetexpanderclick,
                        () => CanRenderAsset && permMethods.GetAssetViewP(),
                        grid => BuildLinkedGrid<mibetix.shared.ModelsCore.Assets>(grid, "AppDGSLinkedAsset", AssetGridData, "400px", BuildAssetsToolbar, BuildAssetColumns, value => assetsDataGrid = value),
                        value => assetslinkedExpander = value);

                BuildLinkedAccordion(builder, 27, "Contacts", "contactSpin", contactexpanderclick,
                    () => CanRenderContact && permMethods.GetContactViewP(),
                    grid => BuildLinkedGrid<MiniCustomerContactSearch>(grid, "AppDGSLinkedContact", ContactsGridData, "400px", null, BuildContactColumns, value => contactsDataGrid = value),
                    value => contactslinkedExpander = value);

                BuildLinkedAccordion(builder, 28, "Contracts", "contractsSpin", contractexpanderclick,
                    () => CanRenderContract && permMethods.GetContractViewP(),
                    grid => BuildLinkedGrid<Customers_Contracts>(grid, "AppDGSLinkedContract", ContractsGridData, "400px", null, BuildContractColumns, value => contractsDataGrid = value),
                    value => contractslinkedExpander = value);

                BuildLinkedAccordion(builder, 29, "Purchase Orders", "invoicesSpin", invoicesexpanderclick,
                    () => CanRenderInvoice && permMethods.GetPurchaseOrderViewP(),
                    grid => BuildLinkedGrid<PurchaseOrdersSimplified>(grid, "AppDGSLinkedInvoice", InvoicesGridData, "400px", null, BuildInvoiceColumns, value => invoicesDataGrid = value),
                    value => invoiceslinkedExpander = value);
            }
            builder.CloseElement();

            // Decorative strip below the sections.
            builder.AddMarkupContent(30, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            // This style block is global, not scoped to the component, so while the page is shown
            // its rules also apply to matching elements elsewhere in the document, including html
            // and body.
            builder.AddMarkupContent(31, @"<style>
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
</style>");

            // The site dialog that EditSiteClicked opens, with the site layouts (panel 3) loaded for it.
            builder.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>>(32);
            // The site dialog is always in the tree, so SitesDetailsDialog is available as soon as
            // the first render has finished.
            builder.AddComponentParameter(33, "Value", currentSiteCompanyLayoutInfo);
            builder.AddComponentParameter(34, "Name", "currentCompanyLayoutInfo");
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(site =>
            {
                site.OpenComponent<mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails>(0);
                // Adapts the dialog's single-int close callback to detailsDialogClosed by passing
                // false for the second argument.
                site.AddComponentParameter(1, "dialogClosed", new System.Action<int>(id => detailsDialogClosed(id, false)));
                site.AddComponentParameter(2, "issub", true);
                site.AddComponentReferenceCapture(3, value => SitesDetailsDialog = (mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails)value);
                site.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Content template that replaces the default spinner graphic with the cube loader; it is
        /// used by the page spinner and by every section spinner.
        /// </summary>
        private void BuildCubeLoaderTemplate(RenderTreeBuilder spinner)
        {
            spinner.OpenComponent<SpinnerTemplates>(0);
            spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<CubeLoader>(0);
                template.CloseComponent();
            }));
            spinner.CloseComponent();
        }

        /// <summary>
        /// Builds one single-item accordion. Its header is white text, and its content holds a
        /// spinner and, when canRenderGrid returns true, the grid fragment. The region lets the
        /// nested frames use their own numbering under one outer sequence number.
        /// </summary>
        private void BuildLinkedAccordion(RenderTreeBuilder builder, int sequence, string header, string spinId, Func<Task<bool>> expanderClick, Func<bool> canRenderGrid, RenderFragment grid, Action<SfAccordion> captureExpander)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfAccordion>(0);
            builder.AddComponentParameter(1, "LoadOnDemand", false);
            // A click anywhere on the accordion runs the section's handler; after the first load
            // those handlers do no fetching, so repeated clicks cost nothing. Because the callback
            // targets this component, the page re-renders after the handler completes.
            builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await expanderClick(); }));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<AccordionItems>(0);
                items.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<AccordionItem>(0);
                    item.AddAttribute(1, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                        headerBuilder.AddMarkupContent(0, "<div style=\"color: white\">" + header + "</div>")));
                    item.AddAttribute(2, "ContentTemplate", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(0, "<div id=\"" + spinId + "\"></div>");
                        content.OpenComponent<SfSpinner>(1);
                        content.AddComponentParameter(2, "Size", "80");
                        content.AddComponentParameter(3, "Label", "Searching Please Wait...");
                        content.AddAttribute(4, "ChildContent", (RenderFragment)BuildCubeLoaderTemplate);
                        // Every section writes into the same SpinnerObjAc field here, so the last
                        // capture wins.
                        content.AddComponentReferenceCapture(5, value => SpinnerObjAc = (SfSpinner)value);
                        content.CloseComponent();
                        // Evaluated on every render of the content, so the grid appears as soon as
                        // the CanRender flag is set and the view permission allows it.
                        if (canRenderGrid())
                            content.AddContent(6, grid);
                    }));
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            // Reports the accordion instance to the caller's setter, which stores it in the
            // matching linkedExpander field.
            builder.AddComponentReferenceCapture(4, value => captureExpander((SfAccordion)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared grid setup for every section: text wrap, resizing, sorting, menu-based filtering,
        /// case-insensitive contains search, no paging, grouping or reordering, and the Search
        /// toolbar. Without paging, every row that the Search method returned is rendered at once,
        /// up to its MaxResults.
        /// </summary>
        private void BuildLinkedGrid<TItem>(RenderTreeBuilder builder, string id, IEnumerable<TItem> dataSource, string height, RenderFragment toolbar, RenderFragment columns, Action<SfGrid<TItem>> captureGrid)
        {
            builder.OpenComponent<SfGrid<TItem>>(0);
            builder.AddComponentParameter(1, "ID", id);
            builder.AddComponentParameter(2, "EnableAdaptiveUI", false);
            builder.AddComponentParameter(3, "AllowTextWrap", true);
            builder.AddComponentParameter(4, "PrintMode", Syncfusion.Blazor.Grids.PrintMode.AllPages);
            builder.AddComponentParameter(5, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
            builder.AddComponentParameter(6, "AllowResizing", true);
            builder.AddComponentParameter(7, "AllowReordering", false);
            builder.AddComponentParameter(8, "Toolbar", Tool);
            builder.AddComponentParameter(9, "DataSource", dataSource);
            builder.AddComponentParameter(10, "Height", height);
            builder.AddComponentParameter(11, "AllowSorting", true);
            builder.AddComponentParameter(12, "AllowFiltering", true);
            builder.AddComponentParameter(13, "AllowSelection", true);
            builder.AddComponentParameter(14, "AllowPaging", false);
            builder.AddComponentParameter(15, "AllowGrouping", false);
            builder.AddComponentParameter(16, "EnableHover", true);
            builder.AddComponentParameter(17, "EnableAltRow", true);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<GridFilterSettings>(0);
                settings.AddComponentParameter(1, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                settings.CloseComponent();
                settings.OpenComponent<GridSearchSettings>(2);
                settings.AddComponentParameter(3, "Operator", Syncfusion.Blazor.Operator.Contains);
                settings.AddComponentParameter(4, "IgnoreCase", true);
                settings.CloseComponent();
                // Most sections pass a null toolbar; AddContent renders nothing for a null
                // fragment, so only the Assets grid gets the extra toolbar.
                settings.AddContent(5, toolbar);
                settings.OpenComponent<GridColumns>(6);
                settings.AddAttribute(7, "ChildContent", columns);
                settings.CloseComponent();
            }));
            // Stores the grid instance through the caller's setter; the column builders later read
            // that instance's DataSource to name headers.
            builder.AddComponentReferenceCapture(19, value => captureGrid((SfGrid<TItem>)value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a toolbar item holding a label and a switch that toggles isAllAssetsSites. The
        /// switch's value change triggers allAssetSiteschecked, which reloads the assets with the
        /// new setting.
        /// </summary>
        private void BuildAssetsToolbar(RenderTreeBuilder toolbar)
        {
            toolbar.OpenComponent<SfToolbar>(0);
            toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<ToolbarItems>(0);
                items.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(0);
                    item.AddComponentParameter(1, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                    item.AddAttribute(2, "Template", (RenderFragment)(template =>
                    {
                        template.AddMarkupContent(0, "<div class=\"mr-2\">Show assets for all sites</div>");
                        template.OpenComponent<SfSwitch<bool?>>(1);
                        template.AddComponentParameter(2, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, allAssetSiteschecked));
                        template.AddComponentParameter(3, "Checked", isAllAssetsSites);
                        // Two-way binding: CheckedChanged writes the switch value back into
                        // isAllAssetsSites, which SearchAssets reads.
                        template.AddComponentParameter(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => { isAllAssetsSites = value; }));
                        template.AddComponentParameter(5, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool?>>)(() => isAllAssetsSites));
                        template.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            toolbar.CloseComponent();
        }

        /// <summary>
        /// Gets the element type of the grid's data source and passes it to GetRenamedField
        /// together with the default label and the field name, returning the header text from the
        /// server.
        /// </summary>
        private string RenamedHeader(string value, System.Collections.IEnumerable dataSource, string fieldName)
        {
            return GetRenamedField(value, Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(dataSource, true), regionalVocab, renameFields, fieldName);
        }

        /// <summary>
        /// Adds the primary key column with the header ID, a width of 95 and visibility set by the
        /// caller.
        /// </summary>
        private static void BuildKeyColumn(RenderTreeBuilder builder, int sequence, string field, bool visible)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "IsPrimaryKey", true);
            builder.AddComponentParameter(3, "HeaderText", "ID");
            builder.AddComponentParameter(4, "Visible", visible);
            builder.AddComponentParameter(5, "Width", "95");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a plain bound column; the region lets several calls share one builder without their
        /// inner sequence numbers clashing.
        /// </summary>
        private static void BuildFieldColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, Syncfusion.Blazor.Grids.ColumnType type, string uid, string width)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            builder.AddComponentParameter(3, "Type", type);
            builder.AddComponentParameter(4, "Uid", uid);
            builder.AddComponentParameter(5, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds an unbound column whose cells hold a link-style button. Mouse-down marks Clicked,
        /// and mouse-up calls onClick with the row object, so the row action fires when the button
        /// is released.
        /// </summary>
        private void BuildViewColumn(RenderTreeBuilder builder, int sequence, string headerText, string buttonText, Action<object> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            builder.AddComponentParameter(3, "Width", "100");
            builder.AddComponentParameter(4, "MinWidth", "100");
            builder.AddAttribute(5, "Template", (RenderFragment<object>)(context => button =>
            {
                button.OpenComponent<SfButton>(0);
                button.AddComponentParameter(1, "CssClass", "e-link");
                button.AddComponentParameter(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                button.AddComponentParameter(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => onClick(context)));
                button.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, buttonText)));
                button.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a column that turns a row value into a link. For example, with scheme "tel:" and
        /// phone "0123 456" the href is "tel:0123 456" and the text is the number; a null value
        /// yields the href "tel:" and empty text.
        /// </summary>
        private static void BuildLinkColumn<TItem>(RenderTreeBuilder builder, int sequence, string headerText, string uid, string width, string scheme, Func<TItem, string> linkValue) where TItem : class
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "HeaderText", headerText);
            builder.AddComponentParameter(2, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            builder.AddComponentParameter(3, "Uid", uid);
            builder.AddComponentParameter(4, "Width", width);
            builder.AddAttribute(5, "Template", (RenderFragment<object>)(context => link =>
            {
                string value = linkValue(context as TItem);
                link.OpenElement(0, "div");
                link.OpenElement(1, "a");
                link.AddAttribute(2, "style", "color: #37b8eb;");
                link.AddAttribute(3, "href", scheme + value);
                link.AddContent(4, value);
                link.CloseElement();
                link.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Site grid columns: a hidden key, a View button that opens the site dialog, a reference,
        /// a name, and phone and e-mail links. Three of the headers are renamed through the server.
        /// </summary>
        private void BuildSiteColumns(RenderTreeBuilder columns)
        {
            BuildKeyColumn(columns, 0, "CustomerID", false);
            BuildViewColumn(columns, 1, "Edit Customer", "View", item => EditSiteClicked(item as mibetix.shared.ModelsCore.Customers));
            BuildFieldColumn(columns, 2, "CustomerRef", "Reference", Syncfusion.Blazor.Grids.ColumnType.String, "ReferenceColumn", "300");
            // RenamedHeader reads sitesDataGrid.DataSource, so this relies on the grid reference
            // having been captured before the columns render; the column fragment runs inside that
            // grid's own render.
            BuildFieldColumn(columns, 3, "CustomerNameFull", RenamedHeader("Name", sitesDataGrid.DataSource, "CustomerName"), Syncfusion.Blazor.Grids.ColumnType.String, "NameColumn", "400");
            BuildLinkColumn<mibetix.shared.ModelsCore.Customers>(columns, 4, RenamedHeader("Phone", sitesDataGrid.DataSource, "Phone"), "PhoneColumn", "95", "tel:", site => site.Phone);
            BuildLinkColumn<mibetix.shared.ModelsCore.Customers>(columns, 5, RenamedHeader("Email", sitesDataGrid.DataSource, "BillingEmail"), "EmailColumn", "150", "mailto:", site => site.BillingEmail);
        }

        /// <summary>
        /// Asset grid columns: a hidden key, a checkbox column, an Edit button, name, serial, type
        /// and address. Sequence numbers run from 0 to 17 across both the helper calls and the
        /// inline columns.
        /// </summary>
        private void BuildAssetColumns(RenderTreeBuilder columns)
        {
            BuildKeyColumn(columns, 0, "AssetID", false);

            // Checkbox column with no field and a fixed width of 50 that cannot be resized.
            columns.OpenComponent<GridColumn>(1);
            columns.AddComponentParameter(2, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
            columns.AddComponentParameter(3, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddComponentParameter(4, "AutoFit", false);
            columns.AddComponentParameter(5, "AllowResizing", false);
            columns.AddComponentParameter(6, "MinWidth", "50");
            columns.AddComponentParameter(7, "Width", "50");
            columns.CloseComponent();

            BuildViewColumn(columns, 8, "Edit Asset", "Edit", item => EditAssetClicked(item as mibetix.shared.ModelsCore.Assets));
            BuildFieldColumn(columns, 9, "Name", RenamedHeader("Name", assetsDataGrid.DataSource, "Name"), Syncfusion.Blazor.Grids.ColumnType.String, "NameColumn", "400");
            BuildFieldColumn(columns, 10, "SerialNumber", RenamedHeader("Serial", assetsDataGrid.DataSource, "SerialNumber"), Syncfusion.Blazor.Grids.ColumnType.String, "SerialColumn", "400");

            columns.OpenComponent<GridColumn>(11);
            // The Type header is looked up under the field name "Name", while the cell itself
            // shows AssetType.Name.
            columns.AddComponentParameter(12, "HeaderText", RenamedHeader("Type", assetsDataGrid.DataSource, "Name"));
            columns.AddComponentParameter(13, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            columns.AddComponentParameter(14, "Uid", "TypeColumn");
            columns.AddComponentParameter(15, "Width", "150");
            columns.AddAttribute(16, "Template", (RenderFragment<object>)(context => typeCell =>
            {
                mibetix.shared.ModelsCore.Assets asset = context as mibetix.shared.ModelsCore.Assets;
                // Assets without a type get an empty cell.
                if (asset.AssetType != null)
                {
                    typeCell.OpenElement(0, "div");
                    typeCell.AddContent(1, asset.AssetType.Name);
                    typeCell.CloseElement();
                }
            }));
            columns.CloseComponent();

            BuildFieldColumn(columns, 17, "FullAddress", RenamedHeader("Address", assetsDataGrid.DataSource, "FullAddress"), Syncfusion.Blazor.Grids.ColumnType.String, "AddressColumn", "300");
        }

        /// <summary>
        /// Contact grid columns: the reference and name headers are fixed text; only the phone and
        /// e-mail headers are renamed through the server.
        /// </summary>
        private void BuildContactColumns(RenderTreeBuilder columns)
        {
            BuildKeyColumn(columns, 0, "ContactID", false);
            BuildViewColumn(columns, 1, "Edit Contact", "View", item => EditContactClicked(item as MiniCustomerContactSearch));
            BuildFieldColumn(columns, 2, "ContactRef", "Reference", Syncfusion.Blazor.Grids.ColumnType.String, "ReferenceColumn", "300");
            BuildFieldColumn(columns, 3, "Fullname", "Name", Syncfusion.Blazor.Grids.ColumnType.String, "NameColumn", "300");
            BuildLinkColumn<MiniCustomerContactSearch>(columns, 4, RenamedHeader("Phone", contactsDataGrid.DataSource, "WorkPhone"), "PhoneColumn", "95", "tel:", contact => contact.WorkPhone);
            BuildLinkColumn<MiniCustomerContactSearch>(columns, 5, RenamedHeader("Email", contactsDataGrid.DataSource, "WorkEmail"), "EmailColumn", "150", "mailto:", contact => contact.WorkEmail);
        }

        /// <summary>
        /// Contract grid columns. CustomerContractID feeds both the hidden key and the visible
        /// Reference column.
        /// </summary>
        private void BuildContractColumns(RenderTreeBuilder columns)
        {
            BuildKeyColumn(columns, 0, "CustomerContractID", false);
            BuildViewColumn(columns, 1, "Edit Contract", "View", item => EditContractClicked(item as Customers_Contracts));
            BuildFieldColumn(columns, 2, "CustomerContractID", "Reference", Syncfusion.Blazor.Grids.ColumnType.String, "ReferenceColumn", "300");
            // The field name "Decsription" has to match the property on Customers_Contracts, since
            // the grid binds by name.
            BuildFieldColumn(columns, 3, "Decsription", RenamedHeader("Description", contractsDataGrid.DataSource, "Decsription"), Syncfusion.Blazor.Grids.ColumnType.String, "DescriptionColumn", "400");

            columns.OpenComponent<GridColumn>(4);
            columns.AddComponentParameter(5, "HeaderText", RenamedHeader("Type", contractsDataGrid.DataSource, "Name"));
            columns.AddComponentParameter(6, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            columns.AddComponentParameter(7, "Uid", "TypeColumn");
            columns.AddComponentParameter(8, "Width", "150");
            columns.AddAttribute(9, "Template", (RenderFragment<object>)(context => typeCell =>
            {
                Customers_Contracts contract = context as Customers_Contracts;
                // Contracts without a type get an empty cell.
                if (contract.ContractType != null)
                {
                    typeCell.OpenElement(0, "div");
                    typeCell.AddContent(1, contract.ContractType.Name);
                    typeCell.CloseElement();
                }
            }));
            columns.CloseComponent();

            // The three date columns are typed as DateTime so that sorting and filtering treat
            // them as dates rather than text.
            BuildFieldColumn(columns, 10, "StartDate", RenamedHeader("Start Date", contractsDataGrid.DataSource, "StartDate"), Syncfusion.Blazor.Grids.ColumnType.DateTime, "StartDateColumn", "95");
            BuildFieldColumn(columns, 11, "EndDate", RenamedHeader("End Date", contractsDataGrid.DataSource, "EndDate"), Syncfusion.Blazor.Grids.ColumnType.DateTime, "EndDateColumn", "95");
            BuildFieldColumn(columns, 12, "NextBillingDate", RenamedHeader("Next Billing Date", contractsDataGrid.DataSource, "NextBillingDate"), Syncfusion.Blazor.Grids.ColumnType.DateTime, "NextBillDateColumn", "95");
        }

        /// <summary>
        /// Purchase order columns. Unlike the other grids, the key column is visible here, so the
        /// purchase order id is shown.
        /// </summary>
        private void BuildInvoiceColumns(RenderTreeBuilder columns)
        {
            BuildKeyColumn(columns, 0, "PurchaseOrderID", true);
            BuildViewColumn(columns, 1, "Edit Invoice", "View", item => EditInvoiceClicked(item as PurchaseOrdersSimplified));
            BuildFieldColumn(columns, 2, "OrderDate", RenamedHeader("PO Date", invoicesDataGrid.DataSource, "OrderDate"), Syncfusion.Blazor.Grids.ColumnType.DateTime, "OrderDateColumn", "95");
            BuildFieldColumn(columns, 3, "DeliveryDate", RenamedHeader("Delivery Date", invoicesDataGrid.DataSource, "DeliveryDate"), Syncfusion.Blazor.Grids.ColumnType.DateTime, "DeliveryDateColumn", "95");
            BuildFieldColumn(columns, 4, "CreatedBy", RenamedHeader("Created By", invoicesDataGrid.DataSource, "CreatedBy"), Syncfusion.Blazor.Grids.ColumnType.String, "CreatedByColumn", "95");
            BuildFieldColumn(columns, 5, "ERPOrderNumber", RenamedHeader("ERP Ref", invoicesDataGrid.DataSource, "ERPOrderNumber"), Syncfusion.Blazor.Grids.ColumnType.String, "ERPOrderNoColumn", "95");
        }



        public class AccordionData
        {
            public int accId { get; set; }
            public string accName { get; set; }

            public long customerID { get; set; }
        }

        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Grid references captured by BuildLinkedGrid; each stays null until its section's grid
        /// has rendered once.
        /// </summary>
        SfGrid<Customers_Contracts> contractsDataGrid;
        SfGrid<MiniCustomerContactSearch> contactsDataGrid;
        SfGrid<mibetix.shared.ModelsCore.Customers> sitesDataGrid;

        SfGrid<mibetix.shared.ModelsCore.Assets> assetsDataGrid;
        SfGrid<PurchaseOrdersSimplified> invoicesDataGrid;

        /// <summary>
        /// Detail dialog references captured in BuildRenderTree; the contact one exists only once
        /// CanRenderContactDetails is true.
        /// </summary>
        private mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDetails SitesDetailsDialog;
        private mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails ContactsDetailsDialog;
        /// <summary>
        /// Accordion references captured by BuildLinkedAccordion.
        /// </summary>
        SfAccordion contractslinkedExpander;
        SfAccordion contactslinkedExpander;

        SfAccordion invoiceslinkedExpander;
        SfAccordion customerslinkedExpander;
        SfAccordion assetslinkedExpander;



        [Parameter] public System.Action<bool> contactCreated { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        [Parameter] public System.Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// One guard shared by all five row actions, so while any of them is awaiting, clicks on
        /// any View/Edit button are ignored; each action clears it once its spinner is hidden.
        /// </summary>
        private bool isOpening { get; set; }


        public bool firstNameField
        {
            get;
            set;
        }

        /// <summary>
        /// Switched on by EditContactClicked, which makes BuildRenderTree include the contact
        /// dialog; nothing in this class switches it off again.
        /// </summary>
        public bool CanRenderContactDetails = false;
        /// <summary>
        /// Returns an attribute dictionary for splatting onto inputs: { "disabled": true } when the
        /// user lacks EditSuppliers, otherwise an empty dictionary, so the inputs stay enabled.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (!permMethods.Permission.EditSuppliers)
                dict.Add("disabled", true);
            return dict;
        }
    }
}
