/*
 * Shows a supplier's properties (its other addresses) in a grid, with a shared CRM edit dialog for
 * creating and editing them and an Actions menu that deletes the checked rows. When the server
 * reports asset status as on, it also shows an accordion listing the assets on the checked
 * properties. The parent loads data through setDataForPage, which calls setDataSources to fill
 * GridData and PageData over HTTP. The first render then fetches the asset status, enables the
 * grid and fills the Actions menu. The edit dialog, grids and accordion are all written by hand in
 * BuildRenderTree and its two grid helpers, and many fields act as render gates that switch parts
 * of that tree on.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.Administration;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Net.Http.Json;
using Syncfusion.Blazor.Data;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Forms;
using MatBlazor;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Spinner;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
// The properties edit dialog is CRM's: a supplier is a Customers record, edited through the same endpoints.
using SuppliersPropertiesDetailsEditPage = mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages.CustomersPropertiesDetailsEditPage;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    /// <summary>
    /// Besides being routable, the component only gets data through setDataForPage or the
    /// ExpanderChangedd and selContact parameters. A visit that supplies neither leaves GridData
    /// null, so the CubeLoader stays in place of the grid.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/Purchasing/SupplierPages/SuppliersPropertiesDetailsPage")]
    public class SuppliersPropertiesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by Dispose, DisposeAsync
        /// or DisposeOld. It is null until that first render, so the disposal checks skip it before
        /// then.
        /// </summary>
        private DotNetObjectReference<SuppliersPropertiesDetailsPage>? ObjectReference;

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Read once, on the first render, into isVisEx. Later changes to this parameter do not
        /// reach the Tab Visibility checkbox, which from then on follows isVisEx as
        /// exvisCheckChanged flips it.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }
        private SfAccordion? assetslinkedExpander;

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp? ccT { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab>? regionalVocab { get; set; }

        /// <summary>
        /// OnParametersSetAsync copies this cascaded edit-mode flag into _isEditing, which the
        /// render tree reads. True shows only the Tab Visibility checkbox; false shows the actions,
        /// the Create button, the grid and the assets section.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        private SfGrid<Customers_Addresses>? custpropDataGrid;
        /// <summary>
        /// Null means not loaded yet, and the render tree then draws a CubeLoader instead of the
        /// grid block. setDataSources replaces the whole collection, and the dispose methods empty
        /// it in place.
        /// </summary>
        public ObservableCollection<Customers_Addresses>? GridData { get; set;}

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        bool _isEditing { get; set; } = false;

        [Parameter]
        public string PanelGUID { get; set; }

        bool _isEnterprise { get; set; } = false;
        bool _isHierarchy { get; set; } = false;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        SuppliersPropertiesDetailsEditPage? SuppliersPropertiesDetailsEditPageDialog { get; set; }

        private SfGrid<Assets>? assetsDataGrid;

        private AlertDialog? AlertDialogs;

        /// <summary>
        /// Rows of the asset grid, replaced on each SearchAssets run. It becomes an empty
        /// collection when no property row is checked.
        /// </summary>
        public ObservableCollection<Assets>? AssetGridData { get; set; }

        /// <summary>
        /// Set on the first render only after the asset status request finishes. The properties
        /// grid is built only when this is true and GridData is non-null.
        /// </summary>
        public bool CanRender { get; set; } = false;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }

        /// <summary>
        /// fieldUpdated and exvisCheckChanged invoke this with no null check, so the parent has to
        /// supply it or those calls throw NullReferenceException.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; } = null!;

        /// <summary>
        /// Passed to the edit dialog as its fieldUpdatedCasc. Whatever the dialog sends, it
        /// forwards true to this component's own parent.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }

        /// <summary>
        /// Builds an attribute dictionary for splatting onto inputs. With EditSuppliers permission
        /// the dictionary is empty and adds nothing; without it, it holds the single entry disabled
        /// = true.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var item = new Dictionary<string, object>
            {
            };
            if (!permMethods.Permission.EditSuppliers)
            {
                item.Add("disabled", true);
            }

            return item;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }

        /// <summary>
        /// Makes an EditContext re-check one property, which is always taken from PageData. It
        /// raises field-changed and then validation-state-changed so the messages redraw. A null
        /// field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier ss = new FieldIdentifier(PageData, fieldN);
                if (ss.FieldName != null && ss.Model != null)
                {
                    args.NotifyFieldChanged(ss);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// Forwards the dialog close to the parent's dialogClosed callback, which must be supplied.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }
        private async void onRowUsersChange(int args)
        {
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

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


        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter; other keys leave it as it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Matches the chosen menu item by its display text, which must be exactly the text
        /// loadActionList adds. It passes the grid's currently checked rows to deleteLocation, an
        /// async void method that this call does not await.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Delete Property")
            {
                deleteLocation(await custpropDataGrid.GetSelectedRecordsAsync());
            }
        }

        /// <summary>
        /// Stays false until the first accordion click, then stays true. Together with the view
        /// permission, it gates building the asset grid, so that grid and its header lookups are
        /// not built before the section is first opened.
        /// </summary>
        public bool CanRenderAsset { get; set; } = false!;

        /// <summary>
        /// Called for each click on the accordion and toggles isExpandedasset. Going from collapsed
        /// to expanded runs SearchAssets between showing and hiding the spinner; collapsing only
        /// flips the flag and keeps AssetGridData. Example: the first click loads assets, the
        /// second collapses, the third loads them again.
        /// </summary>
        private async Task<bool> assetexpanderclick()
        {
            if (isExpandedasset == false)
            {
                // The spinner is captured inside the accordion content, so its reference can still
                // be null; the null checks let the search run without it.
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
            else
            {
                isExpandedasset = false;
            }

            if(!CanRenderAsset)
            {
                CanRenderAsset = true;
            }

            return true;
        }

        /// <summary>
        /// Searches assets on the rows checked in the properties grid. With no checked rows it
        /// sends nothing and sets AssetGridData to an empty collection. Otherwise it posts the
        /// checked addresses as custAdd, with empty search text, MaxResults 10000, the given
        /// searchMode and every other filter null, and shows the asss list from the reply.
        /// </summary>
        private async Task SearchAssets(int searchMode)
        {
            List<Assets> entityData = new List<Assets>();
            // custpropDataGrid is assigned only once the properties grid has rendered, which needs
            // GridData and CanRender; before that this call has no grid to read from.
            List<Customers_Addresses> selectedrrr = await custpropDataGrid.GetSelectedRecordsAsync();
            if (selectedrrr.Count() > 0)
            {
                getAssetsData asd = new getAssetsData
                {
                    searchText = "",
                    hd = null,
                    searchMode = searchMode,
                    MaxResults = 10000,
                    asstyp = null,
                    asssubtyp = null,
                    onRepairFilter = null!,
                    onSiteFilter = null!,
                    onHireFilter = null!,
                    isVehicleFilter = null!,
                    isEquipmentFilter = null!,
                    inWarrantyFilter = null!,
                    inOtherWarrantyFilter = null!,
                    updatedDateFilterFrom = null!,
                    updatedDateFilterTo = null!,
                    parentCustomerID = null!,
                    custAdd = selectedrrr,
                    pageNumber = null!
                };

                await httpService.setToken();
                CancellationToken cancellationToken = default;

                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                // Preserve makes the serializer write and read $id/$ref metadata, so shared or
                // cyclic object graphs round-trip; the server has to use the same convention.
                // MaxDepth 128 allows nesting up to 128 levels before a JsonException. Every
                // request method here builds this same option set.
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                var response = await _httpClient.PostAsJsonAsync("/GetAssets", asd, options, cancellationToken);

                var s = await response.Content.ReadFromJsonAsync<getAssetsDataRet>(options);
                // If the reply body deserializes to null, s is null and reading asss throws
                // NullReferenceException.
                entityData = s.asss;
            }

            AssetGridData = new ObservableCollection<Assets>(entityData);
        }
        /// <summary>
        /// Posts each selected address in turn to /DeleteCustomerAddress, refreshing the token
        /// before each post. It reads each boolean reply, but the loop goes on whatever the value.
        /// It then reloads the list and PageData once for selCustomer. An empty list sends no
        /// deletes but still reloads.
        /// </summary>
        private async void deleteLocation(List<Customers_Addresses> args)
        {
            foreach (var ad in args)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = default;
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                var response = await _httpClient.PostAsJsonAsync("/DeleteCustomerAddress", ad, options, cancellationToken);
                var entityData = await response.Content.ReadFromJsonAsync<bool>(options);
            }

            await setDataSources(selCustomer);
        }

        /// <summary>
        /// Wired to mousedown on an asset's Edit button, so Clicked is already true when the
        /// mouseup handler EditAssetClicked runs.
        /// </summary>
        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Passed to the edit dialog as additionalDetailsCreated. After a save it reloads the
        /// addresses and PageData for the remembered selCustomer, then refreshes the grid and
        /// re-renders.
        /// </summary>
        public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
        {
            await setDataSources(selCustomer);
            custpropDataGrid.Refresh();
            
            StateHasChanged();
        }

        /// <summary>
        /// Opens the edit dialog for a new property. Setting canrenderprop puts the dialog into the
        /// render tree, and the render request plus Task.Yield let the reference capture assign
        /// SuppliersPropertiesDetailsEditPageDialog before it is used. Off Android and iOS it waits
        /// a further second. A null row means create. canrenderprop is never reset, so the dialog
        /// stays in the tree after the first open.
        /// </summary>
        public async void CreateFixedPrice(MouseEventArgs args)
        {
            canrenderprop = true;
            await InvokeAsync(StateHasChanged);
            await Task.Yield();

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            SuppliersPropertiesDetailsEditPageDialog.openDialog(PageData, null);
        }
        private async void refreshAssets()
        {
            await SearchAssets(0);
        }
        /// <summary>
        /// Follows the same steps as CreateFixedPrice but without Task.Yield and with an
        /// unconditional one-second wait. It passes the clicked row so the dialog edits that
        /// address.
        /// </summary>
        private async void editProperty(Customers_Addresses args)
        {
            canrenderprop = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            SuppliersPropertiesDetailsEditPageDialog.openDialog(PageData, args);
        }

        /// <summary>
        /// Runs only from the first render, so ActionItems holds the single Delete Property entry
        /// that MoreClick looks for.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete Property" });
        }
        public ScreenSizeJSInterop? JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS it always opens the link in the same window through JS interop and
        /// ignores openInNewTab. Elsewhere it uses _blank when openInNewTab is set, and otherwise
        /// navigates inside the app without a forced reload. Each JS call creates a new
        /// ScreenSizeJSInterop and keeps it in JSscreen.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");
            }
            else
            {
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
        /// Remembered so that deleteLocation and the dialog-created handler reload the same record.
        /// </summary>
        int selCustomer { get; set; }

        /// <summary>
        /// Entry point the parent calls. It records the id, then loads both data sources when
        /// PageData is null or not Equals to the id. PageData starts as a new Customers, so the
        /// null branch applies only if it has been set to null. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedCustomer)
        {
            selCustomer = selectedCustomer;

            if (PageData == null || !PageData.Equals(selectedCustomer))
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }

        /// <summary>
        /// Runs on every parameter set, so a change in the cascaded edit mode switches the render
        /// branches on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Loads the page with two GETs in order: the other addresses for ParentID, then the full
        /// customer record for c. Both take the id as a decimal string, e.g. 42 gives
        /// "/SearchCustomerOtherAddresses?ParentID=42". GridData and PageData are assigned only
        /// after both replies arrive, so a failing request leaves the previous values in place.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = default;
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            var entityData = await _httpClient.GetFromJsonAsync<List<Customers_Addresses>>("/SearchCustomerOtherAddresses?ParentID=" + selectedContactsid.ToString(), options, cancellationToken);
            // A null reply body makes the ObservableCollection constructor throw
            // ArgumentNullException.
            var selectedPBs = new ObservableCollection<Customers_Addresses>(entityData!);

            await httpService.setToken();
            CancellationToken cancellationToken2 = default;
            JsonSerializerOptions options2 = new JsonSerializerOptions();
            options2.PropertyNameCaseInsensitive = false;
            options2.ReferenceHandler = ReferenceHandler.Preserve;
            options2.MaxDepth = 128;

            var entityData2 = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), options2, cancellationToken2)!;

            GridData = selectedPBs;
            // PageData is the model handed to the edit dialog, and setMessageStore and
            // hierarchySet also read it.
            PageData = entityData2!;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Static, so every instance in the app shares it, and each instance's first render
        /// overwrites it with the /GetAssetsStatus reply. It gates the Refresh button and the
        /// assets accordion.
        /// </summary>
        private static bool assstatus = false;

        /// <summary>
        /// Static and shared by all instances. loadJobTypeList appends to it without clearing, so
        /// two calls leave every type in the list twice.
        /// </summary>
        private static List<JobTypeL> _acttypes = new List<JobTypeL>();

        /// <summary>
        /// An ID and text pair built from ActivityItemTypeID and Name.
        /// </summary>
        public class JobTypeL
        {
            public long? ID { get; set; }
            public string Text { get; set; }
        }

        private async Task loadJobTypeList()
        {
            await httpService.setToken();
            CancellationToken cancellationToken2 = default;
            JsonSerializerOptions options2 = new JsonSerializerOptions();
            options2.PropertyNameCaseInsensitive = false;
            options2.ReferenceHandler = ReferenceHandler.Preserve;
            options2.MaxDepth = 128;

            var aits = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActivityItemTypes", options2, cancellationToken2);

            // A null reply reaches this foreach and throws NullReferenceException.
            foreach (var ait in aits!)
            {
                _acttypes.Add(new JobTypeL()
                {
                    ID = ait.ActivityItemTypeID,
                    Text = ait.Name
                });
            }
        }
        private void OnBtnClicked()
        {
            DialogObj.HideAsync();
        }

        private async void OnClicked()
        {
        }

        /// <summary>
        /// Works only on the first render. It creates the JS reference, seeds isVisEx, optionally
        /// loads selContact, fetches the asset status, sets CanRender, fills the Actions menu and
        /// re-renders. The grid and assets section appear only on that second render, even when
        /// GridData was set earlier.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");

                // Lets the parent request a load of selContact at creation. The flag is cleared
                // locally before loading.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }

                await httpService.setToken();
                CancellationToken cancellationToken = default;
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", options, cancellationToken);

                CanRender = true;

                await loadActionList();
                StateHasChanged();
            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public int selContact { get; set; }

        public async void setFocused(bool args)
        {
        }


        bool iserrorShown = false;
        public Customers pageDataEntity;
        public ValidationMessage<Customers> valMessage;
        private SfSpinner SpinnerObj;
        int? customersID { get; set; }

        /// <summary>
        /// Flips isVisEx instead of reading args.Checked, so the field stays right only while it
        /// and the checkbox move in step. The parent's expanderChanged gets the new state and
        /// PanelGUID only when Checked has a value; fieldUpdatedCasc fires every time.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        /// <summary>
        /// Starts as an empty Customers, so the dialog and validation have a model before the first
        /// load.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        private SfCheckBox<bool?>? expanderCheckbox;

        public List<string> toolBarForSpare = new List<string>();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;
        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Content of the orangered error toast at the top of the render tree; ToastObjE holds that
        /// toast's reference.
        /// </summary>
        private string ToastContentE { get; set; } = "You cannot have more than one fixed price with the same job type, please change this item.";
        private SfToast? ToastObjE;

        private string target { get; set; } = "#containerSpin";
        private SfDialog? DialogObj;
        private EditForm? mainForm;
        bool avoidSaveOnEnter { get; set; } = false;
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Tracks the accordion's state as counted by clicks, starting collapsed.
        /// </summary>
        private bool isExpandedasset = false;
        private SfSpinner? SpinnerObjAc;
        public bool Clicked = false;
        /// <summary>
        /// True while EditAssetClicked is running, so a second click during its awaits is ignored.
        /// </summary>
        bool isOpening = false;
        /// <summary>
        /// Render gate for the edit dialog, set by CreateFixedPrice and editProperty.
        /// </summary>
        public bool canrenderprop = false;
        public bool isLookingUp = false;

        /// <summary>
        /// Shows the asset grid spinner. Without EditAssets permission it opens the alert dialog
        /// with a refusal; with permission it only shows and hides the spinner. It clears isOpening
        /// when done.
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

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Fetches a column header label from the server. It posts the value, the two lists, the
        /// field name and the short type name (Type.Name, without namespace) to /GetRenamedFieldNA
        /// and returns the string reply. It blocks on .Result for both the post and the read, so
        /// each header waits on a full round trip while the render tree is built.
        /// </summary>
        public string GetRenamedField(string value, System.Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            httpService.setTokenNA();
            CancellationToken cancellationToken = default;
            renameFieldDatas asd = new renameFieldDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldName,
                typeName = _type.Name
            };

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            var azd = _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", asd, options, cancellationToken);
            return azd.Result.Content.ReadFromJsonAsync<string>(options).Result;
        }
        public bool CanRenderDetails = false;

        private bool selDD = false;
        private int?[] selectVals { get; set; }
        /// <summary>
        /// An id and name pair used for hierarchy selection.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        /// <summary>
        /// Shows SpinnerObj and waits two seconds, then rebuilds PageData.HierarchyCompanyLookup
        /// from the chosen definition ids, dropping earlier entries. Null args gives an empty
        /// collection. Otherwise it fetches each definition and adds a lookup with StockID =
        /// CustomerID, skipping ids already present. Example: [4, 4, 7] fetches three times and
        /// keeps two entries. A null element throws InvalidOperationException at the int
        /// conversion.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            await SpinnerObj.ShowAsync();

            await Task.Delay(2000);

            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new System.Collections.ObjectModel.Collection<HierarchyCompanyLookup>();
            }
            else
            {
                PageData.HierarchyCompanyLookup = new System.Collections.ObjectModel.Collection<HierarchyCompanyLookup>();
                foreach (int HCLID in args)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = default;
                    JsonSerializerOptions options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    var Hierarchy = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cancellationToken);
                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                    // True for a plain Customers. For a subclass of Customers the lookup keeps its
                    // default ids.
                    if (PageData.GetType() == typeof(Customers))
                    {
                        HCL.StockID = PageData.CustomerID;
                        HCL.CompanyHierarchyDefinitionsID = Hierarchy.HierarchyDefinitionID;
                    }

                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }

            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Releases only the JS object reference and leaves the grid data and menu as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Writes the tree in this order: error toast, the edit dialog when canrenderprop is set,
        /// the alert dialog, the page spinner, then the main div whose content depends on
        /// _isEditing, and last a decorative strip and a style block. The sequence numbers are
        /// fixed constants that the diff uses to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddComponentParameter(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // Re-cascades the renameFields and regionalVocab this component received, under the
            // names the dialog expects. It also wires the dialog's three callbacks back into this
            // page.
            if (canrenderprop)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(18);
                builder.AddComponentParameter(19, "Value", renameFields);
                builder.AddComponentParameter(20, "Name", "renameFields");
                builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(renameBuilder =>
                {
                    renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(22);
                    renameBuilder.AddComponentParameter(23, "Value", regionalVocab);
                    renameBuilder.AddComponentParameter(24, "Name", "regionalVocab");
                    renameBuilder.AddComponentParameter(25, "ChildContent", (RenderFragment)(vocabBuilder =>
                    {
                        vocabBuilder.OpenComponent<SuppliersPropertiesDetailsEditPage>(26);
                        vocabBuilder.AddComponentParameter(27, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                        vocabBuilder.AddComponentParameter(28, "additionalDetailsCreated", new Action<bool>(CustomersFixedPriceDetailsEditPageDialogCreatedAlert));
                        vocabBuilder.AddComponentParameter(29, "dialogClosed", new Action<bool>(CustomersFixedPriceDetailsEditPageDialogClosedAlert));
                        vocabBuilder.AddComponentReferenceCapture(30, value => SuppliersPropertiesDetailsEditPageDialog = (SuppliersPropertiesDetailsEditPage)value);
                        vocabBuilder.CloseComponent();
                    }));
                    renameBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(31);
            builder.AddComponentParameter(32, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(33, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(34, "\n\n\n<div id=\"containerSpin\"></div>\n");

            builder.OpenComponent<SfSpinner>(35);
            builder.AddComponentParameter(36, "Size", "80");
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(38);
                spinnerBuilder.AddAttribute(39, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(40);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(41, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "id", "targetSuppliersPropertiesDetailsPagee");

            // This branch and the next test opposite values of _isEditing, so exactly one of them
            // renders.
            if (_isEditing)
            {
                builder.OpenElement(44, "div");
                builder.AddAttribute(45, "class", "row mt-3 ml-2");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(48);
                builder.AddComponentParameter(49, "Label", "Tab Visibility");
                builder.AddComponentParameter(50, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddComponentParameter(51, "Checked", (bool?)isVisEx);
                builder.AddComponentParameter(52, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(53, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (!_isEditing)
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "row mt-3 ml-1");
                builder.OpenElement(56, "div");
                builder.OpenComponent<SfDropDownButton>(57);
                builder.AddComponentParameter(58, "Content", "Actions");
                builder.AddComponentParameter(59, "Items", ActionItems);
                builder.AddAttribute(60, "ChildContent", (RenderFragment)(dropDownBuilder =>
                {
                    dropDownBuilder.OpenComponent<DropDownButtonEvents>(61);
                    dropDownBuilder.AddComponentParameter(62, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, MoreClick));
                    dropDownBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "ml-2");
                builder.OpenComponent<SfButton>(65);
                builder.AddComponentParameter(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateFixedPrice));
                builder.AddComponentParameter(67, "CssClass", "e-success");
                builder.AddAttribute(68, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(69, "Create")));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                // Null GridData means setDataSources has not finished yet, so a loader stands in
                // for the grid.
                if (GridData == null)
                {
                    builder.OpenComponent<CubeLoader>(70);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(71, "div");
                    builder.AddAttribute(72, "style", "height:calc(100% - 350px);width:100%;");
                    builder.AddAttribute(73, "class", "control-section mt-3");
                    builder.OpenElement(74, "div");
                    builder.AddAttribute(75, "style", "height:100%;");
                    builder.AddAttribute(76, "class", "content-wrapper");
                    builder.OpenElement(77, "div");
                    builder.AddAttribute(78, "style", "height:100%;");
                    builder.OpenElement(79, "div");
                    builder.AddAttribute(80, "style", "height:100%; min-height:300px; width:100%;");

                    if (CanRender)
                    {
                        BuildPropertiesGrid(builder);
                    }

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    if (assstatus)
                    {
                        builder.OpenComponent<SfButton>(81);
                        builder.AddComponentParameter(82, "CssClass", "e-link");
                        // Reruns SearchAssets on the current selection even while the accordion is
                        // collapsed. Until the first expand, CanRenderAsset is false, so the data
                        // loads but the grid is not shown.
                        builder.AddComponentParameter(83, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => refreshAssets()));
                        builder.AddAttribute(84, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(85, "Refresh")));
                        builder.CloseComponent();

                        builder.OpenComponent<SfAccordion>(86);
                        builder.AddComponentParameter(87, "LoadOnDemand", false);
                        // Each click delivered to the accordion's onclick calls
                        // assetexpanderclick, which toggles its own expanded flag.
                        builder.AddComponentParameter(88, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await assetexpanderclick(); }));
                        builder.AddAttribute(89, "ChildContent", (RenderFragment)(accordionBuilder =>
                        {
                            accordionBuilder.OpenComponent<AccordionItems>(90);
                            accordionBuilder.AddAttribute(91, "ChildContent", (RenderFragment)(itemsBuilder =>
                            {
                                // The loop runs once and produces a single accordion item.
                                for (int i = 0; i < 1; i++)
                                {
                                    itemsBuilder.OpenComponent<AccordionItem>(92);
                                    itemsBuilder.AddAttribute(93, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                                    {
                                        headerBuilder.AddMarkupContent(94, "<div style=\"color: white\">Assets on above selected properties</div>");
                                    }));
                                    itemsBuilder.AddAttribute(95, "ContentTemplate", (RenderFragment)(contentBuilder =>
                                    {
                                        contentBuilder.AddMarkupContent(96, "<div id=\"assetsSpin\"></div>\n");
                                        // The spinner renders whether or not the grid does, so
                                        // assetexpanderclick can find SpinnerObjAc on the first
                                        // click.
                                        contentBuilder.OpenComponent<SfSpinner>(97);
                                        contentBuilder.AddComponentParameter(98, "Size", "80");
                                        contentBuilder.AddComponentParameter(99, "Label", "Searching Please Wait...");
                                        contentBuilder.AddAttribute(100, "ChildContent", (RenderFragment)(spinnerBuilder =>
                                        {
                                            spinnerBuilder.OpenComponent<SpinnerTemplates>(101);
                                            spinnerBuilder.AddAttribute(102, "Template", (RenderFragment)(templateBuilder =>
                                            {
                                                templateBuilder.OpenComponent<CubeLoader>(103);
                                                templateBuilder.CloseComponent();
                                            }));
                                            spinnerBuilder.CloseComponent();
                                        }));
                                        contentBuilder.AddComponentReferenceCapture(104, value => SpinnerObjAc = (SfSpinner)value);
                                        contentBuilder.CloseComponent();

                                        // The asset grid is built only after the first accordion
                                        // click, and only when GetAssetViewP allows viewing.
                                        if (CanRenderAsset && permMethods.GetAssetViewP())
                                        {
                                            BuildAssetsGrid(contentBuilder);
                                        }
                                    }));
                                    itemsBuilder.CloseComponent();
                                }
                            }));
                            accordionBuilder.CloseComponent();
                        }));
                        builder.AddComponentReferenceCapture(105, value => assetslinkedExpander = (SfAccordion)value);
                        builder.CloseComponent();
                    }
                }
            }

            builder.CloseElement();

            builder.AddMarkupContent(106, "\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            builder.AddMarkupContent(107, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClasspropert {\n        max-width: 850px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Shows ten rows per page. Selection is multiple and through checkboxes only, and a row
        /// click resets the checked set. The checked rows feed both the delete action and the asset
        /// search. A menu filter type is configured while AllowFiltering is false.
        /// </summary>
        private void BuildPropertiesGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Customers_Addresses>>(0);
            builder.AddComponentParameter(1, "ID", "SupPropertiesDG");
            builder.AddComponentParameter(2, "AllowPaging", true);
            builder.AddComponentParameter(3, "GridLines", GridLine.Both);
            builder.AddComponentParameter(4, "DataSource", GridData);
            builder.AddComponentParameter(5, "Height", "100%");
            builder.AddComponentParameter(6, "AllowSorting", true);
            builder.AddComponentParameter(7, "AllowFiltering", false);
            builder.AddComponentParameter(8, "AllowResizing", true);
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEvents<Customers_Addresses>>(10);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridPageSettings>(11);
                gridBuilder.AddComponentParameter(12, "PageSize", 10);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridFilterSettings>(13);
                gridBuilder.AddComponentParameter(14, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridSelectionSettings>(15);
                gridBuilder.AddComponentParameter(16, "CheckboxOnly", true);
                gridBuilder.AddComponentParameter(17, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                gridBuilder.AddComponentParameter(18, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(19);
                gridBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(21);
                    // The hidden AddressID column is the primary key the grid uses to identify
                    // rows for selection and refresh.
                    columnsBuilder.AddComponentParameter(22, "Field", "AddressID");
                    columnsBuilder.AddComponentParameter(23, "HeaderText", "ID");
                    columnsBuilder.AddComponentParameter(24, "AllowEditing", false);
                    columnsBuilder.AddComponentParameter(25, "Visible", false);
                    columnsBuilder.AddComponentParameter(26, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(27, "Width", "400");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(28);
                    columnsBuilder.AddComponentParameter(29, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                    columnsBuilder.AddComponentParameter(30, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columnsBuilder.AddComponentParameter(31, "AutoFit", false);
                    columnsBuilder.AddComponentParameter(32, "AllowResizing", false);
                    columnsBuilder.AddComponentParameter(33, "MinWidth", "50");
                    columnsBuilder.AddComponentParameter(34, "Width", "50");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(35);
                    columnsBuilder.AddComponentParameter(36, "HeaderText", "Edit");
                    columnsBuilder.AddComponentParameter(37, "Width", "80");
                    columnsBuilder.AddComponentParameter(38, "MinWidth", "80");
                    columnsBuilder.AddAttribute(39, "Template", (RenderFragment<object>)(context => templateBuilder =>
                    {
                        templateBuilder.OpenElement(40, "div");
                        templateBuilder.OpenComponent<SfButton>(41);
                        templateBuilder.AddComponentParameter(42, "CssClass", "e-link");
                        // The template context is the row object, cast to Customers_Addresses and
                        // handed to editProperty.
                        templateBuilder.AddComponentParameter(43, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editProperty(context as Customers_Addresses)));
                        templateBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(45, "Edit")));
                        templateBuilder.CloseComponent();
                        templateBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(46);
                    columnsBuilder.AddComponentParameter(47, "Field", "FullAddress");
                    columnsBuilder.AddComponentParameter(48, "HeaderText", "Address");
                    columnsBuilder.AddComponentParameter(49, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                    columnsBuilder.AddComponentParameter(50, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(51);
                    columnsBuilder.AddComponentParameter(52, "Field", "IsDefault");
                    columnsBuilder.AddComponentParameter(53, "HeaderText", "Default");
                    columnsBuilder.AddComponentParameter(54, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                    columnsBuilder.AddComponentParameter(55, "DisplayAsCheckBox", true);
                    columnsBuilder.AddComponentParameter(56, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(57, value => custpropDataGrid = (SfGrid<Customers_Addresses>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds an unpaged, 400px-high asset grid with filtering, sorting, reordering and a
        /// column chooser. The Name, Serial, Type and Address headers come from GetRenamedField,
        /// one blocking server call each every time this fragment is built.
        /// </summary>
        private void BuildAssetsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Assets>>(0);
            builder.AddComponentParameter(1, "ID", "AppDGSPLinkedAsset");
            builder.AddComponentParameter(2, "AllowPaging", false);
            builder.AddComponentParameter(3, "ShowColumnChooser", true);
            builder.AddComponentParameter(4, "PrintMode", Syncfusion.Blazor.Grids.PrintMode.AllPages);
            builder.AddComponentParameter(5, "GridLines", GridLine.Both);
            builder.AddComponentParameter(6, "AllowReordering", true);
            builder.AddComponentParameter(7, "AllowGrouping", false);
            builder.AddComponentParameter(8, "DataSource", AssetGridData);
            builder.AddComponentParameter(9, "Height", "400px");
            builder.AddComponentParameter(10, "AllowResizing", true);
            builder.AddComponentParameter(11, "AllowSorting", true);
            builder.AddComponentParameter(12, "AllowFiltering", true);
            builder.AddComponentParameter(13, "AllowExcelExport", false);
            builder.AddComponentParameter(14, "AllowPdfExport", false);
            builder.AddComponentParameter(15, "AllowSelection", true);
            builder.AddComponentParameter(16, "EnableHover", true);
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridFilterSettings>(18);
                gridBuilder.AddComponentParameter(19, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridSearchSettings>(20);
                gridBuilder.AddComponentParameter(21, "Operator", Syncfusion.Blazor.Operator.Contains);
                gridBuilder.AddComponentParameter(22, "IgnoreCase", true);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(23);
                gridBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(25);
                    columnsBuilder.AddComponentParameter(26, "Field", "AssetID");
                    columnsBuilder.AddComponentParameter(27, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(28, "HeaderText", "ID");
                    columnsBuilder.AddComponentParameter(29, "Visible", false);
                    columnsBuilder.AddComponentParameter(30, "Width", "95");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(31);
                    columnsBuilder.AddComponentParameter(32, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                    columnsBuilder.AddComponentParameter(33, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                    columnsBuilder.AddComponentParameter(34, "AutoFit", false);
                    columnsBuilder.AddComponentParameter(35, "AllowResizing", false);
                    columnsBuilder.AddComponentParameter(36, "MinWidth", "50");
                    columnsBuilder.AddComponentParameter(37, "Width", "50");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(38);
                    columnsBuilder.AddComponentParameter(39, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.AddComponentParameter(40, "HeaderText", "Edit Asset");
                    columnsBuilder.AddComponentParameter(41, "Width", "100");
                    columnsBuilder.AddComponentParameter(42, "MinWidth", "100");
                    columnsBuilder.AddAttribute(43, "Template", (RenderFragment<object>)(AssetEdit => templateBuilder =>
                    {
                        templateBuilder.OpenComponent<SfButton>(44);
                        templateBuilder.AddComponentParameter(45, "CssClass", "e-link");
                        templateBuilder.AddComponentParameter(46, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                        templateBuilder.AddComponentParameter(47, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditAssetClicked(AssetEdit as Assets)));
                        templateBuilder.AddAttribute(48, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(49, "Edit")));
                        templateBuilder.CloseComponent();
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(50);
                    columnsBuilder.AddComponentParameter(51, "Field", "Name");
                    columnsBuilder.AddComponentParameter(52, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.AddComponentParameter(53, "Uid", "NameColumn");
                    // The type passed on is the item type of the asset grid's current DataSource,
                    // which GetRenamedField sends by its short name.
                    columnsBuilder.AddComponentParameter(54, "HeaderText", GetRenamedField("Name", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "Name".ToString()));
                    columnsBuilder.AddComponentParameter(55, "Width", "400");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(56);
                    columnsBuilder.AddComponentParameter(57, "Field", "SerialNumber");
                    columnsBuilder.AddComponentParameter(58, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.AddComponentParameter(59, "Uid", "SerialColumn");
                    columnsBuilder.AddComponentParameter(60, "HeaderText", GetRenamedField("Serial", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "SerialNumber".ToString()));
                    columnsBuilder.AddComponentParameter(61, "Width", "400");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(62);
                    columnsBuilder.AddComponentParameter(63, "HeaderText", GetRenamedField("Type", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "Name".ToString()));
                    columnsBuilder.AddComponentParameter(64, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.AddComponentParameter(65, "Uid", "TypeColumn");
                    columnsBuilder.AddComponentParameter(66, "Width", "150");
                    columnsBuilder.AddAttribute(67, "Template", (RenderFragment<object>)(AssetsName => templateBuilder =>
                    {
                        // The cell shows the asset type's name only when AssetType is set;
                        // otherwise it stays empty.
                        var asset = AssetsName as Assets;
                        if (asset.AssetType != null)
                        {
                            templateBuilder.OpenElement(68, "div");
                            templateBuilder.AddContent(69, asset.AssetType.Name);
                            templateBuilder.CloseElement();
                        }
                    }));
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(70);
                    columnsBuilder.AddComponentParameter(71, "Field", "FullAddress");
                    columnsBuilder.AddComponentParameter(72, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columnsBuilder.AddComponentParameter(73, "Uid", "AddressColumn");
                    columnsBuilder.AddComponentParameter(74, "HeaderText", GetRenamedField("Address", Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(assetsDataGrid.DataSource, true), regionalVocab, renameFields, "FullAddress".ToString()));
                    columnsBuilder.AddComponentParameter(75, "Width", "300");
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(76, value => assetsDataGrid = (SfGrid<Assets>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Empties GridData in place, so anything bound to that collection sees no rows. It also
        /// clears ActionItems and releases the JS reference, the same steps Dispose takes.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The synchronous counterpart of DisposeAsync, with the same three steps.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
