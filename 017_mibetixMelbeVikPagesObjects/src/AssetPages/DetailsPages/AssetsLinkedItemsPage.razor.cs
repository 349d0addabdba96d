/*
 * Shows the items linked to one asset as a component that renders its own tree: an error toast, an
 * alert dialog, a page spinner and, when not editing, an accordion whose single panel holds a
 * contracts grid. On first render OnAfterRenderAsync may load the asset through setDataForPage and
 * setDataSources into PageData, then fetches two layout lists. Clicking the accordion runs
 * contractexpanderclick, which calls SearchContracts once to fill ContractsGridData for
 * PageData.AssetID and sets CanRenderContract so BuildRenderTree adds BuildContractsGrid. Column
 * headers come from blocking server calls in GetRenamedField. The row edit handlers share the
 * isOpening flag and check permMethods before acting.
 */
using Blazored.LocalStorage;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Web;
using FilterType = Syncfusion.Blazor.Grids.FilterType;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    /// <summary>
    /// Routable at this path; the [Parameter] callbacks below are only assigned when a parent
    /// supplies them, so a page reached by route alone leaves them null.
    /// </summary>
    [Route("/Objects/AssetPages/AssetsLinkedItemsPage")]
    public class AssetsLinkedItemsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by Dispose, DisposeAsync
        /// and DisposeOld; it is null until that first render, which is why each release path
        /// checks it first.
        /// </summary>
        private DotNetObjectReference<AssetsLinkedItemsPage> ObjectReference;

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree; the Edit*Clicked handlers use it
        /// to show the no-permission message.
        /// </summary>
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Assigned by the capture at the end of BuildContractsGrid; that method reads its
        /// DataSource to get the row type sent to GetRenamedField, and EditContractClicked shows
        /// and hides its built-in spinner.
        /// </summary>
        private SfGrid<Customers_Contracts> contractsDataGrid;
        private SfGrid<Customers_Contacts> contactsDataGrid;
        private SfGrid<Assets> assetsDataGrid;
        private SfGrid<InvoiceSimplified> invoicesDataGrid;
        /// <summary>
        /// Captured inside the accordion panel's content template, so it exists only once that
        /// content has rendered; contractexpanderclick checks it for null before showing or hiding
        /// it.
        /// </summary>
        private SfSpinner SpinnerObjAc;
        /// <summary>
        /// Captured from the orange error toast at the top of BuildRenderTree, whose content is
        /// ToastContentE.
        /// </summary>
        private SfToast ToastObjE;
        private Syncfusion.Blazor.Popups.SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Assets pageDataEntity;
        public ValidationMessage<Assets> valMessage;
        /// <summary>
        /// Page-level spinner with the CubeLoader template, captured in BuildRenderTree;
        /// hierarchySet shows it while it rebuilds the hierarchy links.
        /// </summary>
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Captured from the contracts accordion, which is only rendered while _isEditing is false.
        /// </summary>
        private Syncfusion.Blazor.Navigations.SfAccordion contractslinkedExpander;
        private Syncfusion.Blazor.Navigations.SfAccordion contactslinkedExpander;
        private Syncfusion.Blazor.Navigations.SfAccordion assetslinkedExpander;
        private Syncfusion.Blazor.Navigations.SfAccordion invoiceslinkedExpander;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;
        private int?[] selectVals;
        private mibetix.MelbeVik.Pages.CRM.Contacts.ContactsDetails ContactsDetailsDialog;
        /// <summary>
        /// Set true at the end of the first-render setup, after both layout lists have been
        /// fetched.
        /// </summary>
        public bool CanRenderDetails;

        /// <summary>
        /// Empties the four grid collections and ActionItems, then releases the JS object
        /// reference. Clearing an ObservableCollection raises a reset notification to anything
        /// bound to it. The grid collections are checked for null because they are only assigned
        /// when data loads; ContractsGridData, for one, is set only by SearchContracts, so it is
        /// null until the accordion is first clicked. ActionItems is created at declaration and
        /// needs no check. The method has no await, so it completes synchronously.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ContractsGridData != null)
                ContractsGridData.Clear();
            if (ContactsGridData != null)
                ContactsGridData.Clear();
            if (AssetGridData != null)
                AssetGridData.Clear();
            if (InvoicesGridData != null)
                InvoicesGridData.Clear();

            // ActionItems is created where it is declared and never reassigned in this class, so
            // it can be cleared without a null test.
            ActionItems.Clear();



            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        /// <summary>
        /// Repeats the steps of DisposeAsync so that either disposal interface leaves the component
        /// in the same state; if both run, the second pass only clears collections that are already
        /// empty.
        /// </summary>
        public async void Dispose()
        {
            if (ContractsGridData != null)
                ContractsGridData.Clear();
            if (ContactsGridData != null)
                ContactsGridData.Clear();
            if (AssetGridData != null)
                AssetGridData.Clear();
            if (InvoicesGridData != null)
                InvoicesGridData.Clear();

            ActionItems.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// setToken is awaited before every data request in this component, and setTokenNA is
        /// called before the rename lookup in GetRenamedField.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Every server call goes through this client with a relative path such as "/GetContracts",
        /// so the injected client must have a base address set.
        /// </summary>
        [Inject]
        HttpClient _httpClient { get; set; }



        /// <summary>
        /// Passed unchanged, together with regionalVocab, into GetRenamedField for each renamed
        /// column header in BuildContractsGrid.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Copied into isVisEx only on the first render; later changes to this parameter do not
        /// reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync; BuildRenderTree reads the copy and
        /// leaves out the whole accordion while it is true.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Invoked by exvisCheckChanged with the checkbox's new value and PanelGUID, so the parent
        /// can tell which panel changed.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }


        private bool _isEditing { get; set; }




        /// <summary>
        /// Sent back to the parent through expanderChanged to identify this panel.
        /// </summary>
        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        /// <summary>
        /// Its Permission flags decide whether each Edit*Clicked handler proceeds and what
        /// DisableFormFunction returns; GetContractViewP decides whether the contracts grid is
        /// built at all.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        private bool? isAllAssetsSites = false;



        /// <summary>
        /// Row collections for the linked-item grids; ContractsGridData is replaced wholesale by
        /// SearchContracts and bound as the contracts grid's DataSource.
        /// </summary>
        public ObservableCollection<InvoiceSimplified> InvoicesGridData { get; set; }
        public ObservableCollection<Customers_Contacts> ContactsGridData { get; set; }

        public ObservableCollection<Customers_Contracts> ContractsGridData { get; set; }

        public ObservableCollection<Assets> AssetGridData { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// CanRenderContract becomes true on the first accordion click, after the contracts have
        /// been fetched; BuildRenderTree builds the grid only once it is true.
        /// </summary>
        public bool CanRenderContract { get; set; } = false;
        public bool CanRenderInvoice { get; set; } = false;
        public bool CanRenderContact { get; set; } = false;
        public bool CanRenderSite { get; set; } = false;
        public bool CanRenderAsset { get; set; } = false;

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Invoked with true by diaClose when the popup dialog closes.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Toolbar items for the contracts grid; "Search" adds the grid's search box, which
        /// GridSearchSettings sets to case-insensitive "contains" matching.
        /// </summary>
        private List<string> Tool = new List<String>() { "Search" };

        public bool firstNameField { get; set; }
        /// <summary>
        /// ToastContentE is the text given to the error toast built in BuildRenderTree.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// The asset whose linked items are shown; setDataSources replaces it, SearchContracts
        /// filters on its AssetID, and hierarchySet rebuilds its HierarchyCompanyLookup collection.
        /// </summary>
        public Assets PageData { get; set; } = new Assets();
        public bool isVisEx { get; set; }
        /// <summary>
        /// Returns an attribute dictionary to splat onto inputs: without EditAssets permission it
        /// holds "disabled" = true, otherwise it is empty and no attribute is added.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> disableform = new Dictionary<string, Object>();
            if (!permMethods.Permission.EditAssets)
            {
                disableform.Add("disabled", true);
            }
            return disableform;
        }


        /// <summary>
        /// Only forces a re-render so the UI picks up the changed checkbox value.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }
        /// <summary>
        /// Loads contracts only on the first call: it shows the panel spinner when it exists,
        /// awaits SearchContracts(0), hides the spinner and sets isExpandedcontract so later clicks
        /// do not fetch again. CanRenderContract is set after the fetch, so the grid is first built
        /// with data already in ContractsGridData. The result is always true.
        /// </summary>
        private async Task<bool> contractexpanderclick()
        {
            if (isExpandedcontract == false)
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
            if (CanRenderContract == false)
                CanRenderContract = true;
            return true;
        }



        private string textVal { get; set; }

        /// <summary>
        /// Tells the EditContext that a named property of PageData changed and then that validation
        /// state changed, so validators run for that field and validation messages re-render. A
        /// null field name does nothing, and the outer check matters because FieldIdentifier's
        /// constructor rejects a null field name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier field = new FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Forwards the popup's close to the parent by calling dialogClosed(true).
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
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
        /// Passed to AlertDialog as its dialogClosed callback; it only re-renders after the alert
        /// closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Sets avoidSaveOnEnter when the Enter key is pressed; nothing in this class clears it
        /// again.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;

            }
        }




        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// When true at first render, OnAfterRenderAsync sets it back to false and loads the asset
        /// identified by selContact.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// The Guid posted to "/GetAssetWithDetails" by setDataForPage during the first render.
        /// </summary>
        [Parameter]
        public Guid selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Only re-renders. It is called last in the first-render setup because state changed
        /// inside OnAfterRenderAsync does not trigger another render by itself.
        /// </summary>
        private async Task loadActionList()
        {
            StateHasChanged();
        }
        public async void MoreClick(MenuEventArgs args)
        {

        }
        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Synchronous wrapper around a server call: it posts a renameFieldData with the row type's
        /// name, blocks on .Result for the response, then blocks again to read the body as a bool.
        /// ReferenceHandler.Preserve writes and expects $id/$ref metadata, so the server must use
        /// the same JSON settings.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
            renameFieldData renameFieldData = new renameFieldData()
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldName,
                typeName = _type.Name
            };
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = _httpClient.PostAsJsonAsync("/GetRenamedFieldVisAPINA", renameFieldData, options, cancellationToken).Result.Content.ReadFromJsonAsync<bool>(options);
            return response.Result;
        }

        /// <summary>
        /// Resolves a column header label on the server. It posts the default text, the two
        /// cascaded lists, the field name and the row type's name, then blocks on .Result twice to
        /// read the string reply. BuildContractsGrid calls it during rendering for each of its five
        /// renamed headers, so every build of the grid makes five blocking requests.
        /// </summary>
        public string GetRenamedField(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
            renameFieldDatas renameFieldData = new renameFieldDatas()
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldName,
                typeName = _type.Name
            };
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", renameFieldData, options, cancellationToken).Result.Content.ReadFromJsonAsync<string>(options);
            return response.Result;
        }

        /// <summary>
        /// Wired to mousedown on each row's View button; the edit handler itself runs on mouseup.
        /// </summary>
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }
        /// <summary>
        /// Awaits the token, posts the Guid and reads the reply as an Assets. The != test is
        /// reference comparison unless Assets defines its own operator, so a freshly deserialized
        /// object differs from PageData and setDataSources runs. A JSON null reply deserializes to
        /// null, which also differs from a non-null PageData and replaces it. The result is always
        /// true.
        /// </summary>
        public async Task<bool> setDataForPage(Guid selectedCustomerid)
        {
            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await (await _httpClient.PostAsJsonAsync<Guid>("/GetAssetWithDetails", selectedCustomerid, options, cancellationToken)).Content.ReadFromJsonAsync<Assets>(options, cancellationToken);
            if (PageData != response)
            {
                await setDataSources(response);
            }
            return true;
        }

        private bool selDD = false;
        public bool Clicked = false;
        /// <summary>
        /// CSS selector of the "containerSpin" div that BuildRenderTree writes just before the page
        /// spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        public async void detailsDialogClosed(bool refresh)
        {
            StateHasChanged();
        }
        /// <summary>
        /// isExpandedcontract is what makes contractexpanderclick fetch contracts only once per
        /// component instance.
        /// </summary>
        private bool isExpandedcontract = false;
        private bool isExpandedinvoice = false;
        private bool isExpandedcontact = false;
        private bool isExpandedsite = false;
        private bool isExpandedasset = false;
        private bool isExpandedLodaed = false;
        /// <summary>
        /// isOpening is shared by all four Edit*Clicked handlers, so while one is between showing
        /// and hiding its grid spinner, clicks on any edit button are ignored. Without EditAssets
        /// permission it shows the alert; it then hides the spinner and clears the flag.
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
        /// <summary>
        /// With EditContacts permission it awaits ContactsDetailsDialog.openDialog with the row's
        /// ContactID and Fullname before hiding the spinner, so isOpening stays set while that call
        /// runs; without permission it shows the alert instead.
        /// </summary>
        protected async void EditContactClicked(Customers_Contacts customer)
        {
            if (!isOpening)
            {
                isOpening = true;
                await contactsDataGrid.ShowSpinnerAsync();
                if (permMethods.Permission.EditContacts)
                {
                    // Passes the row's ContactID and Fullname to the details dialog.
                    await ContactsDetailsDialog.openDialog(customer.ContactID, customer.Fullname);
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }


                await contactsDataGrid.HideSpinnerAsync();
                isOpening = false;
            }
        }

        /// <summary>
        /// Called from the mouseup of a contract row's View button. It uses the same isOpening
        /// guard and grid spinner as the other handlers, and shows the alert when EditContracts
        /// permission is missing.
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
        /// Same guard-spinner-permission sequence as the other edit handlers, checked against
        /// EditInvoices and using the invoices grid's spinner.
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




        /// <summary>
        /// Runs each time the parent sets parameters, before the matching render, so the private
        /// copy read by BuildRenderTree always reflects the latest cascaded isEditing value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Despite its parameter name, the argument is the Assets object loaded by setDataForPage.
        /// It awaits setDropdownSources, which returns at once, then assigns PageData and
        /// re-renders.
        /// </summary>
        public async Task<bool> setDataSources(Assets selectedContacts)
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

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Flips isVisEx rather than reading the event, so it stays in step only while each change
        /// event is one toggle. The parent's expanderChanged is called only when the checkbox has a
        /// definite value; an indeterminate (null) state skips it. fieldUpdatedCasc is called in
        /// every case.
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
        /// Filled on the first render from "/GetLayouts" with panelID 5; the list below uses
        /// panelID 3.
        /// </summary>
        public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; } = null;
        public List<Companies_LayoutInfo> currentSiteCompanyLayoutInfo { get; set; } = null;
        /// <summary>
        /// Does all setup once, on the first render: it creates the object reference, copies
        /// isVisExp, optionally loads the asset from selContact, fetches the two layout lists, sets
        /// CanRenderDetails and finally calls loadActionList so the new state is rendered. The
        /// steps are awaited in order, so the layout requests start only after the asset has
        /// loaded.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }

                // Awaited again before each request, as every data call in this component does.
                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
                System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", options, cancellationToken);

                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken2 = default(System.Threading.CancellationToken);
                System.Text.Json.JsonSerializerOptions options2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=3", options2, cancellationToken2);

                CanRenderDetails = true;
                await loadActionList();
            }
        }

        public async void setFocused(bool args)
        {
        }
        public bool isLookingUp = false;
        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected definition ids. The spinner
        /// call is not awaited, and there is a 2-second pause on platforms other than Android and
        /// iOS. A null array leaves an empty collection. Otherwise each id is fetched from
        /// "/GetHierarchyDefinitionById", and a link from the asset to the returned definition is
        /// added unless one with the same definition id already exists. For example, ids [4, 4, 9]
        /// make three requests but leave two entries.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {

            SpinnerObj.ShowAsync();
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }
            // A null selection means every link is removed; the collection is replaced, not
            // cleared, in both branches.
            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            else
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (int HCLID in args)
                {
                    await httpService.setToken();
                    System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
                    System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var hd = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cancellationToken);
                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // True only when PageData is exactly Assets rather than a derived type;
                    // otherwise HCL is added with its ids left at their defaults.
                    if (PageData.GetType() == typeof(Assets))
                    {
                        HCL.AssetID = PageData.AssetID;
                        HCL.CompanyHierarchyDefinitionsID = hd.HierarchyDefinitionID;
                    }
                    // Deduplicates on the definition id returned by the server, not on the
                    // requested id.
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }


            }
            await SpinnerObj.HideAsync();
        }

        private bool isOpening = false;
        /// <summary>
        /// Fetches contracts linked to the current asset. The request sets only parentAssetID, the
        /// given searchMode, an empty search text and MaxResults 10000, leaving every other
        /// criterion null. The reply's contrs list is wrapped in a new ObservableCollection that
        /// replaces ContractsGridData, and the grid sees the new instance on its next render
        /// through its DataSource binding. A null contrs makes the ObservableCollection constructor
        /// throw ArgumentNullException.
        /// </summary>
        private async Task SearchContracts(int searchMode)
        {
            string searchText = "";

            getContractsData gcd = new getContractsData()
            {
                searchText = searchText,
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
                parentCustomerID = null,
                parentAssetID = PageData.AssetID,

                pageNumber = null,
            };

            await httpService.setToken();
            System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            getContractsDataRet gcdr = await (await _httpClient.PostAsJsonAsync<getContractsData>("/GetContracts", gcd, options, cancellationToken)).Content.ReadFromJsonAsync<getContractsDataRet>(options, cancellationToken);
            ContractsGridData = new ObservableCollection<Customers_Contracts>(gcdr.contrs);
        }

        /// <summary>
        /// Releases only the JS object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds the markup by hand, so each sequence number must remain a fixed literal at its
        /// call site for the renderer's diffing. Each nested RenderFragment gets its own builder,
        /// which is why numbering restarts inside them. The order is: error toast, alert dialog,
        /// page spinner, a wrapper div that holds the contracts accordion only while not editing,
        /// and then a trailing decorative div and style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTopE");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddAttribute(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // A component reference capture must come after all of the component's attributes,
            // just before CloseComponent.
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(18);
            builder.AddAttribute(19, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(20, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(21, "<div id=\"containerSpin\"></div>\n");
            builder.OpenComponent<SfSpinner>(22);
            builder.AddAttribute(23, "Size", "80");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(25);
                spinnerBuilder.AddAttribute(26, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(27);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(28, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "id", "targetAssetsLinkedItemsPage");
            builder.AddAttribute(31, "class", "mt-2");
            // The whole accordion, including its spinner and grid, is left out of the tree while
            // editing.
            if (!_isEditing)
            {
                builder.OpenComponent<Syncfusion.Blazor.Navigations.SfAccordion>(32);
                builder.AddAttribute(33, "LoadOnDemand", false);
                // The click handler sits on the whole accordion, so any click inside it, grid
                // clicks included, calls contractexpanderclick; after the first load that call
                // only makes sure CanRenderContract is set.
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await contractexpanderclick(); }));
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(accordionBuilder =>
                {
                    accordionBuilder.OpenComponent<Syncfusion.Blazor.Navigations.AccordionItems>(36);
                    accordionBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(itemsBuilder =>
                    {
                        // Runs exactly once, giving the accordion a single "Contracts" item.
                        for (int i = 0; i < 1; i++)
                        {
                            itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.AccordionItem>(38);
                            itemsBuilder.AddAttribute(39, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                            {
                                headerBuilder.AddMarkupContent(40, "<div style=\"color: white\">Contracts</div>");
                            }));
                            itemsBuilder.AddAttribute(41, "ContentTemplate", (RenderFragment)(contentBuilder =>
                            {
                                contentBuilder.AddMarkupContent(42, "<div id=\"contractsSpin\"></div>\n");
                                contentBuilder.OpenComponent<SfSpinner>(43);
                                contentBuilder.AddAttribute(44, "Size", "80");
                                contentBuilder.AddAttribute(45, "Label", "Searching Please Wait...");
                                contentBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(spinnerBuilder =>
                                {
                                    spinnerBuilder.OpenComponent<SpinnerTemplates>(47);
                                    spinnerBuilder.AddAttribute(48, "Template", (RenderFragment)(templateBuilder =>
                                    {
                                        templateBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(49);
                                        templateBuilder.CloseComponent();
                                    }));
                                    spinnerBuilder.CloseComponent();
                                }));
                                // This panel spinner exists only after the content template has
                                // rendered, which is why contractexpanderclick tests it for null.
                                contentBuilder.AddComponentReferenceCapture(50, value => SpinnerObjAc = (SfSpinner)value);
                                contentBuilder.CloseComponent();

                                // The grid is built only after the first click has loaded data and
                                // only if the user may view contracts.
                                if (CanRenderContract && permMethods.GetContractViewP())
                                {
                                    BuildContractsGrid(contentBuilder);
                                }
                            }));
                            itemsBuilder.CloseComponent();
                        }
                    }));
                    accordionBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(51, value => contractslinkedExpander = (Syncfusion.Blazor.Navigations.SfAccordion)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            builder.AddMarkupContent(53, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Builds the contracts grid with paging and virtualization off, so every returned row (up
        /// to the 10000 requested) is rendered. It turns on menu filtering, sorting, search, Excel
        /// export, column resizing and the column chooser, and defines the columns below.
        /// </summary>
        private void BuildContractsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Customers_Contracts>>(0);
            builder.AddAttribute(1, "ID", "AppDGAssLinkedContract");
            builder.AddAttribute(2, "EnableVirtualization", false);
            builder.AddAttribute(3, "AllowExcelExport", true);
            builder.AddAttribute(4, "PrintMode", PrintMode.AllPages);
            builder.AddAttribute(5, "GridLines", GridLine.Both);
            builder.AddAttribute(6, "AllowResizing", true);
            builder.AddAttribute(7, "AllowReordering", false);
            builder.AddAttribute(8, "Toolbar", Tool);
            builder.AddAttribute(9, "DataSource", ContractsGridData);
            builder.AddAttribute(10, "Height", "400px");
            builder.AddAttribute(11, "AllowFiltering", true);
            builder.AddAttribute(12, "AllowSorting", true);
            builder.AddAttribute(13, "AllowSelection", true);
            builder.AddAttribute(14, "AllowPaging", false);
            builder.AddAttribute(15, "AllowGrouping", false);
            builder.AddAttribute(16, "EnableHover", true);
            builder.AddAttribute(17, "ShowColumnChooser", true);
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridFilterSettings>(19);
                gridBuilder.AddAttribute(20, "Type", FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridSearchSettings>(21);
                gridBuilder.AddAttribute(22, "Operator", Syncfusion.Blazor.Operator.Contains);
                gridBuilder.AddAttribute(23, "IgnoreCase", true);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(24);
                gridBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(26);
                    // The hidden key column; the grid needs a primary key to identify rows.
                    columnsBuilder.AddAttribute(27, "Field", "CustomerContractID");
                    columnsBuilder.AddAttribute(28, "IsPrimaryKey", true);
                    columnsBuilder.AddAttribute(29, "HeaderText", "ID");
                    columnsBuilder.AddAttribute(30, "Visible", false);
                    columnsBuilder.AddAttribute(31, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(32);
                    columnsBuilder.AddAttribute(33, "Type", ColumnType.String);
                    columnsBuilder.AddAttribute(34, "HeaderText", "Edit Contract");
                    columnsBuilder.AddAttribute(35, "Width", "100");
                    columnsBuilder.AddAttribute(36, "MinWidth", "100");
                    // Each row gets a View button: mousedown calls Down, and mouseup passes the
                    // row to EditContractClicked. The `as` cast yields null if the row is not a
                    // Customers_Contracts.
                    columnsBuilder.AddAttribute(37, "Template", (RenderFragment<object>)(EditCust => buttonBuilder =>
                    {
                        buttonBuilder.OpenComponent<SfButton>(38);
                        buttonBuilder.AddAttribute(39, "CssClass", "e-link");
                        buttonBuilder.AddAttribute(40, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                        buttonBuilder.AddAttribute(41, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditContractClicked(EditCust as Customers_Contracts)));
                        buttonBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(43, "View");
                        }));
                        buttonBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();

                    // Shows the same CustomerContractID field again, visible, under the
                    // "Reference" header.
                    columnsBuilder.OpenComponent<GridColumn>(44);
                    columnsBuilder.AddAttribute(45, "Field", "CustomerContractID");
                    columnsBuilder.AddAttribute(46, "HeaderText", "Reference");
                    columnsBuilder.AddAttribute(47, "Type", ColumnType.String);
                    columnsBuilder.AddAttribute(48, "Uid", "ReferenceColumn");
                    columnsBuilder.AddAttribute(49, "Width", "300");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(50);
                    // The field name must match the property name exactly as spelled on
                    // Customers_Contracts; the same string is also sent as the rename key.
                    columnsBuilder.AddAttribute(51, "Field", "Decsription");
                    columnsBuilder.AddAttribute(52, "Type", ColumnType.String);
                    columnsBuilder.AddAttribute(53, "Uid", "DescriptionColumn");
                    // GetItemType reads the element type of the grid's current DataSource; its
                    // Name is sent as typeName so the server can look up renames for that type.
                    columnsBuilder.AddAttribute(54, "HeaderText", GetRenamedField("Description", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(contractsDataGrid.DataSource, true), regionalVocab, renameFields, "Decsription"));
                    columnsBuilder.AddAttribute(55, "Width", "400");
                    columnsBuilder.CloseComponent();

                    // This column has no Field, so its cell comes only from the template; the
                    // rename lookup uses the key "Name".
                    columnsBuilder.OpenComponent<GridColumn>(56);
                    columnsBuilder.AddAttribute(57, "HeaderText", GetRenamedField("Type", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(contractsDataGrid.DataSource, true), regionalVocab, renameFields, "Name"));
                    columnsBuilder.AddAttribute(58, "Type", ColumnType.String);
                    columnsBuilder.AddAttribute(59, "Uid", "TypeColumn");
                    columnsBuilder.AddAttribute(60, "Width", "150");
                    columnsBuilder.AddAttribute(61, "Template", (RenderFragment<object>)(NameEdit => typeBuilder =>
                    {
                        Customers_Contracts contract = NameEdit as Customers_Contracts;
                        // A contract without a ContractType renders an empty cell rather than
                        // throwing.
                        if (contract.ContractType != null)
                        {
                            typeBuilder.OpenElement(62, "div");
                            typeBuilder.AddContent(63, contract.ContractType.Name);
                            typeBuilder.CloseElement();
                        }
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(64);
                    columnsBuilder.AddAttribute(65, "Field", "StartDate");
                    columnsBuilder.AddAttribute(66, "Type", ColumnType.DateTime);
                    columnsBuilder.AddAttribute(67, "Uid", "StartDateColumn");
                    columnsBuilder.AddAttribute(68, "HeaderText", GetRenamedField("Start Date", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(contractsDataGrid.DataSource, true), regionalVocab, renameFields, "StartDate"));
                    columnsBuilder.AddAttribute(69, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(70);
                    columnsBuilder.AddAttribute(71, "Field", "EndDate");
                    columnsBuilder.AddAttribute(72, "Type", ColumnType.DateTime);
                    columnsBuilder.AddAttribute(73, "Uid", "EndDateColumn");
                    columnsBuilder.AddAttribute(74, "HeaderText", GetRenamedField("End Date", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(contractsDataGrid.DataSource, true), regionalVocab, renameFields, "EndDate"));
                    columnsBuilder.AddAttribute(75, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(76);
                    columnsBuilder.AddAttribute(77, "Field", "NextBillingDate");
                    columnsBuilder.AddAttribute(78, "Type", ColumnType.DateTime);
                    columnsBuilder.AddAttribute(79, "Uid", "NextBillDateColumn");
                    columnsBuilder.AddAttribute(80, "HeaderText", GetRenamedField("Next Billing Date", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(contractsDataGrid.DataSource, true), regionalVocab, renameFields, "NextBillingDate"));
                    columnsBuilder.AddAttribute(81, "Width", "95");
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Captured last so that contractsDataGrid refers to the grid instance after it is
            // created.
            builder.AddComponentReferenceCapture(82, value => contractsDataGrid = (SfGrid<Customers_Contracts>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Simple holder for an accordion entry's id, display name and customer id; each list below
        /// holds one entry with id 1.
        /// </summary>
        public class AccordionData
        {
            public int accId { get; set; }
            public string accName { get; set; }
            public long customerID { get; set; }
        }

        private List<AccordionData> AccordionItemsSites = new List<AccordionData>
        {
            new AccordionData() { accId = 1, accName = "Sites"}
        };
        private List<AccordionData> AccordionItemsAssets = new List<AccordionData>
        {
            new AccordionData() { accId = 1, accName = "Assets"}
        };
        private List<AccordionData> AccordionItemsContacts = new List<AccordionData>
        {
            new AccordionData() { accId = 1, accName = "Contacts"}
        };

        private List<AccordionData> AccordionItemsContracts = new List<AccordionData>
        {
            new AccordionData() { accId = 1, accName = "Contracts"}
        };



        /// <summary>
        /// Starts empty and is cleared by both dispose methods.
        /// </summary>
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public bool Checked { get; set; } = true;


        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Starts as a new Customers instance, not null.
        /// </summary>
        public Customers selectedCont { get; set; } = new Customers();
    }

}
