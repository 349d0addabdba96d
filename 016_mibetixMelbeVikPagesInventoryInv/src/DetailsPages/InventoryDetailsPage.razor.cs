/*
 * Loads, edits and saves one stock record in a Blazor component. On first render it loads module
 * statuses, guide popups and the menu, then fetches the stock for selContact and fills PageData,
 * the dropdown lists, the selling and margin prices and the four stock totals. Most edits go to
 * the server at once: valid submits, supplier or manufacturer picks, new customers and some dialog
 * closings all call saveSubmit, which PUTs the whole PageData. Side dialogs are opened by setting
 * a render flag, re-rendering, and then calling openDialog on the dialog field, and their close
 * callbacks reload lists or totals. Every server call first refreshes the token through
 * httpService.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.shared.ModelsEx.MiniEntities;
using Task = System.Threading.Tasks.Task;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryDetailsPage")]

    public partial class InventoryDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Stacking order handed to the page, defaulting to 1600 when the parent sets none.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 1600;
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Units list for the units dropdown and the units dialog; setUnits replaces it with a new
        /// collection instead of filling it in place.
        /// </summary>
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new();

        #region dialogComponents
        private DotNetObjectReference<InventoryDetailsPage> ObjectReference { get; set; }
        /// <summary>
        /// Units dropdown; unitsDialogClosed passes it the freshly loaded _Measures, because the
        /// reload swaps the collection object.
        /// </summary>
        DropDownListField<MiniUOM> invUnits { get; set; }
        /// <summary>
        /// guideNot1 to guideNot7 are each disposed in both Dispose and DisposeAsync when set.
        /// </summary>
        GuideNotificationProductDetails guideNot1 { get; set; }
        GuideNotificationProductDetails guideNot2 { get; set; }
        GuideNotificationProductDetails guideNot3 { get; set; }
        GuideNotificationProductDetails guideNot4 { get; set; }
        GuideNotificationProductDetails guideNot5 { get; set; }
        GuideNotificationProductDetails guideNot6 { get; set; }
        GuideNotificationProductDetails guideNot7 { get; set; }
        /// <summary>
        /// One creation dialog serves both suppliers and manufacturers; mancreat tells the two uses
        /// apart.
        /// </summary>
        private SuppliersCreate custCreateDialogSup { get; set; }
        private InventoryTaxDetailsPage InventoryTaxDetailsPageDialog { get; set; }
        private InventoryAdditionalDetailsPage InventoryAdditionalDetailsPageDialog { get; set; }
        private InventoryBarCodeDetailsPage InventoryBarCodeDetailsPageDialog { get; set; }
        private AlertDialog? AlertDialogs;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        private SfToast ToastObjE;
        private SfDialog? DialogObj;
        private EditForm? mainForm;
        /// <summary>
        /// The record being edited. It is replaced whole by setDataSources and clearDataSource and
        /// sent whole by saveSubmit.
        /// </summary>
        public Stock PageData { get; set; } = new Stock();
        public Stock pageDataEntity;
        public ValidationMessage<Stock> valMessage;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> MoreItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        private SfCheckBox<bool?> expanderCheckbox { get; set; }
        private DropDownListFieldNN<StockTypeL> invTitleDD { get; set; }
        private DropDownListField<MiniTaxCodes> TaxCodeDD { get; set; }
        private DropDownListField<MiniTaxCodes> TaxCodeDDPur { get; set; }
        private InventoryWarehouseTransferDetailsPage inventoryWarehouseTransferDetailsPage { get; set; }
        private InventoryWarehouseTransferTraceableDetailsPage inventoryWarehouseTransferTraceableDetailsPage { get; set; }
        /// <summary>
        /// canRenderUnits, renderadddet, rendertax and renderbarcode are set to true just before
        /// the matching dialog is opened, and this code never sets them back to false.
        /// </summary>
        public bool canRenderUnits = false;
        public bool renderadddet = false;
        public bool rendertax = false;
        public bool renderbarcode = false;
        /// <summary>
        /// Set by keypressH when Enter is pressed; nothing in this class resets it.
        /// </summary>
        private bool avoidSaveOnEnter = false;

        private string target { get; set; } = "#containerSpin";
        UnitsDDDialog<UnitOfMeasure>? unitsDDDialog { get; set; }
        private SfSpinner SpinnerObj;
        private TaxCodesDDDialog<TaxCodes>? taxCodesDialog { get; set; }
        private TaxCodesDDDialog<TaxCodes>? taxCodesPDialog { get; set; }

        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new();
        public ObservableCollection<MiniTaxCodes> _taxCodesP { get; set; } = new();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new();
        public ObservableCollection<MiniTaxCodes> _allTaxCodes { get; set; } = new();
        public string defVal = "";
        public string nameOfString = "";
        private InventoryBundleDetailsPage inventoryBundleDetailsPage;
        /// <summary>
        /// The four stock totals. totalam is the count in warehouses and the others are available,
        /// on order and allocated to jobs; setDataSources and the dialog callbacks refresh them.
        /// </summary>
        private decimal totalam = 0;
        private decimal totalorder = 0;
        private decimal totalall = 0;
        private decimal totalavailble = 0;
        /// <summary>
        /// These status flags are static, so every instance of the page in the process shares them.
        /// A first render overwrites eight of them (inv, est, proj, ass, ai, ps, ts, so) with the
        /// server's values.
        /// </summary>
        private static bool invstatus;
        private static bool eststatus;
        private static bool projstatus;
        private static bool assstatus;
        private static bool aistatus;
        private static bool formsstatus;
        private static bool psstatus;
        private static bool tsstatus;
        private static bool repstatus;
        private static bool cpstatus;
        private static bool omstatus;
        private static bool sostatus;
        private static bool contstatus;
        /// <summary>
        /// renderwhtrans and rendercatWHtrace pick which transfer dialog is rendered, and the close
        /// callbacks reset them to false.
        /// </summary>
        public bool renderbundle = false;
        public bool renderwhtrans = false;
        public bool rendercatWHtrace = false;
        public bool isLookingUp = false;
        private bool selDD;
        private int?[] selectVals;
        public bool isSub;
        /// <summary>
        /// supcreatcat turns on the creation dialog; mancreat is true when that dialog is creating
        /// a manufacturer and false when it is creating a supplier.
        /// </summary>
        public bool supcreatcat;
        public bool mancreat;
        private CancellationTokenSource source;

        #endregion

        #region Parameters
        public bool CanRenderDetails = false;
        [Parameter]
        public Action<bool, long?>? callClone { get; set; }
        [Parameter]
        public Action<bool, long?>? callDelete { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField>? renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab>? regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [Parameter]
        public Action<bool>? startSpinner { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [Inject]
        private GuideMethodsLogProductDetails gm { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool, string>? expanderChanged { get; set; }
        [Parameter]
        public Action<bool>? tabRefresh { get; set; }
        private bool _isEditing { get; set; }
        [Parameter] public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        /// <summary>
        /// Selling price from the server. Whenever it is non-null, saveSubmit copies it into
        /// newStockPrice, so once a price has loaded every save sends it.
        /// </summary>
        public decimal? tempStockPrice { get; set; }
        /// <summary>
        /// Standard margin price, loaded next to the selling price by setDataSources and
        /// refreshPrice.
        /// </summary>
        public decimal? tempstandardMarginPrice { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        #endregion
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        public ProfileData profileData { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }
        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; } = false;
        [Parameter]
        public Action<bool>? fieldUpdatedCasc { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// Forwards every field change to the parent as true; the parent must set fieldUpdatedCasc
        /// before any change fires.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        [Parameter]
        public long selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Holds no menu items yet and only re-renders.
        /// </summary>
        private async Task loadActionList()
        {
            #region actionitems

            StateHasChanged();

            #endregion
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the nominal codes when their dialog closes; setNominals swaps _nominalCodes for
        /// a new collection.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
        }

        /// <summary>
        /// Builds an attribute dictionary for the form's controls. Without the EditStock permission
        /// it holds disabled = true. With the permission it is empty, so spreading it onto a
        /// control adds nothing and the control stays enabled.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var disable = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                disable.Add("disabled", true);
            }

            return disable;
        }
        private string textVal { get; set; }
        /// <summary>
        /// Opens the units dialog in mode 1 with the current units list. canRenderUnits goes true
        /// and the component re-renders before openDialog is called. Off Android and iOS a
        /// one-second wait comes between the re-render and the call, while on those two platforms
        /// the dialog opens straight after the re-render.
        /// </summary>
        public async void editStatus(string args)
        {
            canRenderUnits = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            unitsDDDialog.openDialog(1, _Measures);
            StateHasChanged();
        }
        /// <summary>
        /// Fetches the short units list and replaces _Measures with it. Anything bound to the old
        /// collection has to be given the new one.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _Measures = new ObservableCollection<MiniUOM>(result);
        }

        /// <summary>
        /// Reloads the sales and full tax-code lists and rebinds both tax dropdowns. _taxCodesP is
        /// rebound as it stands, because only setTaxCodesP reloads it.
        /// </summary>
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
            TaxCodeDD.triggerBinding2(_taxCodes);
            TaxCodeDDPur.triggerBinding2(_taxCodesP);
        }
        /// <summary>
        /// Saves on close of the purchase tax dialog. Any loaded tempStockPrice is still sent as
        /// newStockPrice.
        /// </summary>
        public async void taxcodesPDialogClosed(bool args)
        {
            StateHasChanged();
            await saveSubmit();
        }
        /// <summary>
        /// Stores the price the dialog returned, so the save that follows sends it as
        /// newStockPrice.
        /// </summary>
        public async void taxcodesPDialogClosedUsePrice(decimal args)
        {
            tempStockPrice = args;
            StateHasChanged();
            await saveSubmit();
        }

        /// <summary>
        /// Tells the EditContext that the named PageData field changed and asks it to revalidate.
        /// With a null field name nothing is notified.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fld = new FieldIdentifier(PageData, fieldN);
                if (fld.FieldName != null && fld.Model != null)
                {
                    args.NotifyFieldChanged(fld);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        private async void onRowUsersChange(int args)
        {
        }

        /// <summary>
        /// Picking a manufacturer or a supplier saves at once, without waiting for the Save button; its box shows the picked name.
        /// </summary>
        private async void onRowManuChange(int args)
        {
            PageData.ManufacturerSup = args;
            // The lookup runs before the save, so the PUT carries both the ID and the fetched
            // Customers object; with a cleared pick (-1) the navigation is null.
            PageData.ManufacturerSupNavigation = await pickedCustomer(args);
            await saveSubmit();
            StateHasChanged();
        }

        /// <summary>The picked manufacturer or supplier, whose name its box shows; none for a cleared pick (-1).</summary>
        private async Task<Customers> pickedCustomer(int id)
        {
            // Zero and negative IDs return null without a server call.
            if (id <= 0) return null;
            await httpService.setToken();
            return await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + id, new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve });
        }

        private async void onRowUsersSupChange(int args)
        {
            // Same path as onRowManuChange, applied to the default supplier ID and its navigation
            // property.
            PageData.DefaultSupplierID = args;
            PageData.DefaultSupplier = await pickedCustomer(args);
            await saveSubmit();
            StateHasChanged();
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

        public async void unitsDialogClosed(bool args)
        {
            await setUnits();
            invUnits.triggerBinding2(_Measures);
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryTaxDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryAdditionalDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryBarCodeDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryTaxDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryAdditionalDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryBarCodeDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }


        private async void priceChange(string args)
        {
        }

        /// <summary>
        /// Sends the whole PageData to /UpdateStock and reads back a bool. A false answer shows the
        /// error toast, and the method returns true whatever the server said. The spinner is shown
        /// before the call and hidden after it, each only when the spinner exists.
        /// </summary>
        private async Task<bool> saveSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // A null tempStockPrice leaves whatever newStockPrice PageData already holds.
            if (tempStockPrice != null)
            {
                PageData.newStockPrice = tempStockPrice;
            }



            await httpService.setToken();
            var resultUpd = await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var taxCodes = await resultUpd.Content.ReadFromJsonAsync<bool>(options);
            if (!taxCodes)
            {
                await ToastObjE.ShowAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine("OnValidSubmit");
            return true;
        }

        /// <summary>
        /// Runs on valid form submits; invalid submits only write to the console.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await saveSubmit();
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Builds the More menu. MoreItemsClick matches on these exact Text strings, so renaming an
        /// item here means renaming its branch there too.
        /// </summary>
        private async Task loadMoreList()
        {
            MoreItems.Add(new DropDownMenuItem()
            {
                Text = "Barcodes and SKU",
            });
            MoreItems.Add(new DropDownMenuItem()
            {
                Text = "Misc Data",
            });
            if (PageData.StockType != 3 && PageData != null)
            {
                // Adjustments is added only when StockType is none of 1, 2 and 3. The & operands
                // have no side effects, so they give the same result as &&.
                if (PageData.StockType != 1
                    & PageData.StockType != 2
                    & PageData.StockType != 3)
                {
                    MoreItems.Add(new DropDownMenuItem()
                    {
                        Text = "Adjustments",
                    });
                }
            }

            await httpService.setToken();
            var countryName = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // Tax is offered only when the company's country ID isn't 3, and that needs one more
            // server call.
            if (countryName.CountryID != 3)
            {
                MoreItems.Add(new DropDownMenuItem()
                {
                    Text = "Tax",
                });
            }
            MoreItems.Add(new DropDownMenuItem()
            {
                Text = "Delete",
            });
            MoreItems.Add(new DropDownMenuItem()
            {
                Text = "Clone",
            });
            StateHasChanged();
        }

        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Makes a new interop object on every call and scrolls to the given target. JSscreen keeps
        /// only the latest one, which DisposeAsync releases.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }
        /// <summary>
        /// Routes on the item text, so only the strings from loadMoreList do anything. Barcodes,
        /// Misc Data and Tax set their render flag, re-render, wait one second off Android and iOS,
        /// and then open their dialog with PageData. Delete and Clone hand the stock ID to the
        /// parent callbacks.
        /// </summary>
        public async void MoreItemsClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Barcodes and SKU")
            {
                renderbarcode = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                InventoryBarCodeDetailsPageDialog.openDialog(PageData);
            }

            // Shows the spinner around the transfer dialog and waits one second on every platform
            // before hiding it, so the spinner stays up while the dialog appears.
            if (args.Item.Text == "Adjustments")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                await CreateTransferDetails2();
                await Task.Delay(1000);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

            if (args.Item.Text == "Misc Data")
            {
                renderadddet = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                InventoryAdditionalDetailsPageDialog.openDialog(PageData);
            }
            if (args.Item.Text == "Tax")
            {
                rendertax = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                InventoryTaxDetailsPageDialog.openDialog(PageData);
            }

            if (args.Item.Text == "Delete")
            {
                callDelete.Invoke(true, PageData.StockID);
            }
            if (args.Item.Text == "Clone")
            {
                callClone.Invoke(true, PageData.StockID);
            }
        }
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// totalam comes from the server's warehouse count. The other three totals are copied from
        /// PageData as loaded, with no new fetch.
        /// </summary>
        public async void InventoryTracePageDialogCreatedAlert(bool args)
        {

            stockInWHdata s = new stockInWHdata() { ParentID = PageData.StockID, stockType = PageData.StockType };
            await httpService.setToken();
            var resultAssign = await _httpClient.PostAsJsonAsync<stockInWHdata>("/GetCountStockInWarehouses", s, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var taxCodexc = await resultAssign.Content.ReadFromJsonAsync<decimal>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            totalam = taxCodexc;
            totalavailble = PageData.Available;
            totalorder = PageData.CountStockOnOrder;
            totalall = PageData.CountAllocatedStockOnJobs;

            StateHasChanged();
        }
        /// <summary>
        /// Same steps as InventoryTracePageDialogCreatedAlert: warehouse count from the server, the
        /// other totals from the loaded PageData.
        /// </summary>
        public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
        {

            stockInWHdata s = new stockInWHdata() { ParentID = PageData.StockID, stockType = PageData.StockType };
            await httpService.setToken();
            var resultAssign = await _httpClient.PostAsJsonAsync<stockInWHdata>("/GetCountStockInWarehouses", s, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var taxCodexc = await resultAssign.Content.ReadFromJsonAsync<decimal>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            totalam = taxCodexc;
            totalavailble = PageData.Available;
            totalorder = PageData.CountStockOnOrder;
            totalall = PageData.CountAllocatedStockOnJobs;

            StateHasChanged();
        }

        /// <summary>
        /// Refetches the stock only to refresh available, on-order and allocated totals. PageData
        /// and totalam are left unchanged, and the transfer dialog is then dropped from rendering.
        /// </summary>
        public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
        {
            await httpService.setToken();
            var currs = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + PageData.StockID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            totalavailble = currs.Available;
            totalorder = currs.CountStockOnOrder;
            totalall = currs.CountAllocatedStockOnJobs;

            renderwhtrans = false;

            StateHasChanged();
        }
        /// <summary>
        /// Drops the traceable transfer dialog from rendering and leaves the totals unchanged.
        /// </summary>
        public async void InventoryTraceDetailsPageDialogClosedAlert(bool args)
        {

            rendercatWHtrace = false;

            StateHasChanged();
        }

        /// <summary>
        /// Shows the spinner and opens the bundle dialog after the usual render and wait. The
        /// spinner is hidden only when the dialog calls bundleIsOpen.
        /// </summary>
        public async void CreateBundleDetails(MouseEventArgs args)
        {

            await SpinnerObj.ShowAsync();
            renderbundle = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            inventoryBundleDetailsPage.openDialog(PageData);
        }

        public async void bundleIsOpen(bool args)
        {
            await SpinnerObj.HideAsync();
        }

        public bool renderTrans { get; set; } = false;

        /// <summary>
        /// Stock types 1, 2 and 3 open nothing. Type 4 opens the traceable transfer dialog, and any
        /// other type opens the plain one. For StockType 5, renderwhtrans is set and
        /// inventoryWarehouseTransferDetailsPage opens.
        /// </summary>
        public async void CreateTransferDetails(MouseEventArgs args)
        {
            if (PageData.StockType != 1
                    & PageData.StockType != 2
                    & PageData.StockType != 3)
            {
                if (PageData.StockType == 4)
                {
                    rendercatWHtrace = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    inventoryWarehouseTransferTraceableDetailsPage.openDialog(PageData);
                }
                else
                {
                    renderwhtrans = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    inventoryWarehouseTransferDetailsPage.openDialog(PageData);

                }
            }
        }

        /// <summary>
        /// Same choice as CreateTransferDetails, but it returns a Task, so MoreItemsClick can await
        /// it before hiding the spinner.
        /// </summary>
        public async Task CreateTransferDetails2()
        {
            if (PageData.StockType != 1
                    & PageData.StockType != 2
                    & PageData.StockType != 3)
            {
                if (PageData.StockType == 4)
                {
                    rendercatWHtrace = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    inventoryWarehouseTransferTraceableDetailsPage.openDialog(PageData);
                }
                else
                {
                    renderwhtrans = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    inventoryWarehouseTransferDetailsPage.openDialog(PageData);

                }
            }
        }
        /// <summary>
        /// Copies the cascading editing flag into _isEditing on every parameter update.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Simple holder of a hierarchy definition ID and its name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        public async void invBDialogClosed(bool args)
        {
        }

        public async void MoreClick(MenuEventArgs args)
        {
        }

        public async void tabSelected()
        {
        }

        /// <summary>
        /// Only re-renders, so a tab switch shows any state changed while the tab was hidden.
        /// </summary>
        public async void tabSelectedReload()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Order matters. _stockTypes is taken from the incoming stock, before it replaces
        /// PageData. Without the AI status, stock type 4 is removed from the list. The
        /// dropdown sources are loaded before PageData changes, so the units list exists when the
        /// form binds to the new record.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            // The StockTypesCollection object itself is used, so removing type 4 also removes it
            // from the incoming stock's own collection. When no type 4 exists, Remove gets null
            // and the list is unchanged.
            _stockTypes = selectedContacts.StockTypesCollection;
            if (!aistatus)
            {
                _stockTypes.Remove(_stockTypes.FirstOrDefault(x => x.ID == 4));
            }
            await setDropdownSources();

            PageData = selectedContacts;

            StateHasChanged();
            // Selling price is asked for with no price record (sp null). Any failure is swallowed
            // and leaves tempStockPrice as it was.
            try
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                Stock_Prices bc = null;
                sellingPriceData sint = new sellingPriceData() { sp = bc, stockID = PageData.StockID };

                var result = await _httpClient.PutAsJsonAsync("/GetSellingPrice", sint, options);
                var tempresult = await result.Content.ReadFromJsonAsync<decimal?>(options);

                tempStockPrice = tempresult;
            }
            catch (Exception ex)
            {
            }
            // The totals and renderTrans are set only when the margin-price call succeeds, so a
            // failure here keeps the previous totals and renderTrans.
            try
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                marginPriceData sint = new marginPriceData() { stockID = PageData.StockID };

                var result = await _httpClient.PutAsJsonAsync("/GetstandardMarginPrice", sint, options);
                var tempresult = await result.Content.ReadFromJsonAsync<decimal?>(options);

                tempstandardMarginPrice = tempresult;
                totalavailble = PageData.Available;
                totalam = PageData.CountStockInWarehouses;
                totalorder = PageData.CountStockOnOrder;
                totalall = PageData.CountAllocatedStockOnJobs;

                renderTrans = true;
            }
            catch (Exception ex)
            {
            }

            return true;
        }
        public ObservableCollection<StockTypeL> _stockTypes { get; set; } = new();
        /// <summary>
        /// Loads only the units list for now and always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setUnits();
            return true;
        }
        public async void setFocusedStockType(bool args)
        {
        }

        /// <summary>
        /// Swaps in an empty Stock; the dropdown lists and totals keep their values.
        /// </summary>
        public void clearDataSource()
        {
            PageData = new Stock();
        }

        /// <summary>
        /// isVisEx flips on every call whatever the checkbox value. The parent is told about the
        /// new state with PanelGUID only when Checked is non-null, while fieldUpdatedCasc fires
        /// every time.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        /// <summary>
        /// The first-render order matters. aistatus is fetched before setDataForPage, so
        /// setDataSources's type-4 filter uses the server value and not the false default of the
        /// static field. The guide lists are cleared and then reloaded for the company catalog.
        /// notloaded goes false only after the stock is loaded.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                await loadActionList();
                await loadMoreList();

                await httpService.setToken();
                isSub = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                await httpService.setToken();
                var statuses = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                invstatus = statuses.GetInvoicingStatus;
                eststatus = statuses.GetEstimatesStatus;
                projstatus = statuses.SetProjectsStatus;
                assstatus = statuses.GetAssetsStatus;
                aistatus = statuses.GetAIStatus;
                psstatus = statuses.GetPSStatus;
                tsstatus = statuses.GetTSStatus;
                sostatus = statuses.GetSOStatus;

                await httpService.setToken();
                var companyDetails = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(companyDetails.CompanyCatalog.ToString(), "GuideLogProductDetails");

                startSpinner.Invoke(true);
                await setDataForPage(selContact);
                notloaded = false;
                StateHasChanged();
            }
        }

        public System.Nullable<int> selectedContactsid { get; set; }

        /// <summary>
        /// Fetches the stock by ID and rebuilds the supplier and manufacturer lists, each with at
        /// most one entry: the record's current pick, and only when both the ID and the navigation
        /// object are present. _Measures and HierarchyDefs are emptied here; setDataSources then
        /// reloads _Measures and nothing here refills HierarchyDefs.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsidi)
        {
            await httpService.setToken();
            var currs = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + selectedContactsidi.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            Manufacturers.Clear();
            CustomersSuppliers.Clear();
            _Measures.Clear();
            HierarchyDefs.Clear();
            if (currs != null && currs.DefaultSupplierID != null && currs.DefaultSupplier != null)
            {
                CustomersSuppliers.Add(new MiniCustomer()
                {
                    CustomerRef = currs.DefaultSupplier.CustomerRef,
                    CustomerName = currs.DefaultSupplier.CustomerNameFull,
                    BillingAddress1 = currs.DefaultSupplier.BillingAddress1,
                    BillingEmail = currs.DefaultSupplier.BillingEmail,
                    CustomerID = currs.DefaultSupplier.CustomerID,
                    BillingZipCode = currs.DefaultSupplier.BillingZipCode,
                    Phone = currs.DefaultSupplier.Phone
                });
            }
            Manufacturers.Clear();
            if (currs != null && currs.ManufacturerSup != null && currs.ManufacturerSupNavigation != null)
            {
                Manufacturers.Add(new MiniCustomer()
                {
                    CustomerRef = currs.ManufacturerSupNavigation.CustomerRef,
                    CustomerName = currs.ManufacturerSupNavigation.CustomerNameFull,
                    BillingAddress1 = currs.ManufacturerSupNavigation.BillingAddress1,
                    BillingEmail = currs.ManufacturerSupNavigation.BillingEmail,
                    CustomerID = currs.ManufacturerSupNavigation.CustomerID,
                    BillingZipCode = currs.ManufacturerSupNavigation.BillingZipCode,
                    Phone = currs.ManufacturerSupNavigation.Phone
                });
            }
            // setDataSources runs only when the fetched stock is unequal to PageData by Stock's ==
            // operator; a freshly fetched object is unequal unless that operator says otherwise.
            if (PageData != currs)
            {
                await setDataSources(currs);
            }
            return true;
        }

        /// <summary>
        /// Both tax dialogs edit the full _allTaxCodes list in mode 1; only the dialog reference
        /// differs.
        /// </summary>
        public void editTaxCodes(string args)
        {
            taxCodesDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }

        public void editPTaxCodes(string args)
        {
            taxCodesPDialog.openDialog(1, _allTaxCodes);
            StateHasChanged();
        }

        public async Task setNominals()
        {
            await httpService.setToken();
            var resultt = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _nominalCodes = new ObservableCollection<NominalCodes>(resultt);
        }

        /// <summary>
        /// Fills two lists: _taxCodes gets the sales codes for the sales dropdown, and _allTaxCodes
        /// gets every code for the two tax dialogs. Both are replaced with new collections.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _taxCodes = new ObservableCollection<MiniTaxCodes>(result);
            await httpService.setToken();
            var resulta = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _allTaxCodes = new ObservableCollection<MiniTaxCodes>(resulta);
        }

        /// <summary>
        /// Loads purchase tax codes into a new _taxCodesP collection; this is the only place that
        /// list is refreshed.
        /// </summary>
        public async Task setTaxCodesP()
        {
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesPurchase", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _taxCodesP = new ObservableCollection<MiniTaxCodes>(result);
        }

        /// <summary>
        /// An argument of 0 asks for a new supplier: mancreat is cleared so the shared dialog
        /// creates a supplier; other values do nothing.
        /// </summary>
        private async void createCalledSup(int args)
        {
            if (args == 0)
            {
                mancreat = false;
                openCreateCustSup();
            }
        }

        /// <summary>
        /// Turns on the creation dialog, re-renders, waits one second off Android and iOS, and then
        /// opens it.
        /// </summary>
        public async void openCreateCustSup()
        {
            supcreatcat = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            custCreateDialogSup.openDialog();
            StateHasChanged();
        }

        /// <summary>
        /// With a customer, sets it as default supplier before saving. Even with a null customer
        /// the save and the reload of selContact still run, and the reload rebuilds
        /// CustomersSuppliers from the saved record.
        /// </summary>
        public async void custCreatedSup(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                PageData.DefaultSupplierID = customer.CustomerID;
                PageData.DefaultSupplier = customer;
            }
            await saveSubmit();
            await setDataForPage(selContact);
        }

        private async void createCalledMan(int args)
        {
            if (args == 0)
            {
                openCreateCustMan();
            }
        }

        /// <summary>
        /// Sets mancreat before the shared opener, which leaves it true.
        /// </summary>
        public void openCreateCustMan()
        {
            mancreat = true;
            openCreateCustSup();
        }

        /// <summary>
        /// Manufacturer counterpart of custCreatedSup: sets the ID and navigation, saves, and
        /// reloads the page data.
        /// </summary>
        public async void custCreatedMan(bool refresh, Customers customer)
        {
            if (customer != null)
            {
                PageData.ManufacturerSup = customer.CustomerID;
                PageData.ManufacturerSupNavigation = customer;
            }
            await saveSubmit();
            await setDataForPage(selContact);
        }

        /// <summary>
        /// Reloads the record and then fetches both prices again. Unlike in setDataSources, these
        /// two calls are not wrapped in try.
        /// </summary>
        public async void refreshPrice()
        {
            await setDataForPage(selContact);

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            sellingPriceData sint = new sellingPriceData() { sp = null, stockID = PageData.StockID };
            var result = await _httpClient.PutAsJsonAsync("/GetSellingPrice", sint, options);
            tempStockPrice = await result.Content.ReadFromJsonAsync<decimal?>(options);

            await httpService.setToken();
            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            marginPriceData mint = new marginPriceData() { stockID = PageData.StockID };
            var resultm = await _httpClient.PutAsJsonAsync("/GetstandardMarginPrice", mint, options2);
            tempstandardMarginPrice = await resultm.Content.ReadFromJsonAsync<decimal?>(options2);

            StateHasChanged();
        }

        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Rebuilds the stock's hierarchy links from scratch: the collection is replaced, and one
        /// link is added per distinct definition ID, each fetched from the server. Nothing is saved
        /// here.
        /// </summary>
        public async void hierarchySet(int?[] args)
        {
            await SpinnerObj.ShowAsync();
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                // The wait here is two seconds, longer than the one-second wait the dialogs use,
                // and runs only off Android and iOS.
                await Task.Delay(2000);
            }
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            if (args != null)
            {
                foreach (var selected in args)
                {
                    int HCLID = selected.Value;
                    await httpService.setToken();
                    var hierarchyDef = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                    // The IDs are filled only when PageData's runtime type is exactly Stock, not a
                    // subclass of it.
                    if (PageData.GetType() == typeof(Stock))
                    {
                        HCL.StockID = PageData.StockID;
                        HCL.CompanyHierarchyDefinitionsID = hierarchyDef.HierarchyDefinitionID;
                    }
                    // Skips definitions already linked, so args {5, 5, 7} produce two links, for 5
                    // and 7.
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Opens the barcode dialog at once, with no render flag and no wait.
        /// </summary>
        public async Task barcodeRun(MouseEventArgs args)
        {
            InventoryBarCodeDetailsPageDialog.openDialog(PageData);
        }

        /// <summary>
        /// Same render, wait and open steps as the Misc Data menu item.
        /// </summary>
        public async Task miscRun(MouseEventArgs args)
        {
            renderadddet = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            InventoryAdditionalDetailsPageDialog.openDialog(PageData);
        }

        /// <summary>
        /// Ignores both arguments; it only re-renders and returns true.
        /// </summary>
        public async Task<bool> calculateTotals(int custID, CancellationToken canToken)
        {
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Cancels the pending token source if one is set.
        /// </summary>
        public async void tabChange()
        {
            if (source != null)
            {
                source.Cancel();
            }
        }

        /// <summary>
        /// Cancels the token source and releases the .NET object reference. The lists and guides
        /// are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (source != null)
            {
                source.Cancel();
            }
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Empties the lists and disposes each guide that was created, plus the interop object and
        /// the object reference. HierarchyDefs and _Measures are cleared, but MoreItems is not.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _stockTypes.Clear();
            _nominalCodes.Clear();
            _taxCodesP.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            HierarchyDefs.Clear();
            _Measures.Clear();
            ActionItems.Clear();
            if (guideNot1 != null)
            {
                await guideNot1.DisposeAsync();
            }
            if (guideNot2 != null)
            {
                await guideNot2.DisposeAsync();
            }
            if (guideNot3 != null)
            {
                await guideNot3.DisposeAsync();
            }
            if (guideNot4 != null)
            {
                await guideNot4.DisposeAsync();
            }
            if (guideNot5 != null)
            {
                await guideNot5.DisposeAsync();
            }
            if (guideNot6 != null)
            {
                await guideNot6.DisposeAsync();
            }
            if (guideNot7 != null)
            {
                await guideNot7.DisposeAsync();
            }
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same clearing as DisposeAsync, but it uses the guides' synchronous Dispose and leaves
        /// JSscreen alone.
        /// </summary>
        public async void Dispose()
        {
            _stockTypes.Clear();
            _nominalCodes.Clear();
            _taxCodesP.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            HierarchyDefs.Clear();
            _Measures.Clear();
            ActionItems.Clear();
            if (guideNot1 != null)
            {
                guideNot1.Dispose();
            }
            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }
            if (guideNot3 != null)
            {
                guideNot3.Dispose();
            }
            if (guideNot4 != null)
            {
                guideNot4.Dispose();
            }
            if (guideNot5 != null)
            {
                guideNot5.Dispose();
            }
            if (guideNot6 != null)
            {
                guideNot6.Dispose();
            }
            if (guideNot7 != null)
            {
                guideNot7.Dispose();
            }
            ObjectReference?.Dispose();
        }


        /// <summary>
        /// Hold at most one entry each after setDataForPage: the record's current default supplier
        /// or manufacturer.
        /// </summary>
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new();
        public List<MiniCustomer> Manufacturers { get; set; } = new();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();
        /// <summary>
        /// True until the first-render load completes.
        /// </summary>
        public bool notloaded { get; set; } = true;
    }
}
