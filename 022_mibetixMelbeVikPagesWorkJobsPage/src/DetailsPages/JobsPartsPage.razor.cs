/*
 * Code-behind for the Blazor page at /Work/JobsPages/JobsPartsPage, which keeps a job's part rows
 * (QuickStockSelection items in QuoteItemsGridData) and responds to dropdown, dialog and menu
 * events on them. When a stock is picked for a row, the page fetches that stock over HTTP and adds
 * it to _stocks. A stock of type 3 becomes a bundle parent, with child rows that share one GUID. A
 * stock of type 4 becomes a traceable parent, and later trace picks add child rows under it. The
 * Export menu entry reloads the activity item, writes its quote items to an .xlsx workbook with
 * Syncfusion XlsIO, and passes the bytes to JavaScript for download. Popup handlers share the
 * PreventClose flag, and every request first awaits httpService.setToken.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.XlsIO;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Inventory;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    [Route("/Work/JobsPages/JobsPartsPage")]
    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Injects
        [Inject] private HttpService httpService { get; set; } = default!;
        [Inject] private HttpClient _httpClient { get; set; } = default!;
        [Inject] public IJSRuntime JS { get; set; }
        #endregion

        #region Parameters
        public ProfileData profileData { get; set; } = default!;
        [Parameter] public bool isVisExp { get; set; } = true;
        #endregion

        #region Local Variables
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; } = default!;
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }

        DotNetObjectReference<JobsPartsPage> ObjectReference;
        public List<DropDownMenuItem> MoreItems = new List<DropDownMenuItem>();
        public ConfirmItmDelDialog ConfirmDialogsItm = default!;
        private InventoryPages.InventoryCreate invCreateDialog = default!;
        public List<string> toolBarForSpare = new List<string>() { "Cancel",
            "Delete" ,
            "ExcelExport",
            "Print",
            "Search" };
        private DropDownListField<MiniTaxCodes> TaxCodeDD = default!;
        InventoryPages.InventoryDetails InvDetailsDialog = default!;
        AlertDialog AlertDialogs = default!;
        public ObservableCollection<MiniUOM>? _Measures { get; set; }
        public decimal? quantity = null;
        SfListBox<QuickStockSelection, QuickStockSelection>? QuoteItemsGrid;
        private ViewImageDialog imageLarger = default!;
        private SfCheckBox<bool?> expanderCheckbox;
        private bool _isEditing { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; } = default!;
        [Parameter] public Action<bool,string> expanderChanged { get; set; } = default!;
        [Parameter] public Action<bool> tabRefresh { get; set; } = default!;
        [Parameter] public string PanelGUID { get; set; } = default!;
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        public bool canRenderDetails = false;
        public bool canRenderCreate = false;
        public bool canRenderInstall = false;
        public bool canRenderParts = false;
        public bool canRenderUnits = false;
        public List<Companies_LayoutInfo> currentStockCompanyLayoutInfo { get; set; } = default!;
        /// <summary>
        /// Read by OnClose to cancel a popup close. OnOpen, ChangeCountry and onValueChange set it
        /// to true, and only ChangeState sets it back to false, so a popup stays open until a state
        /// is chosen.
        /// </summary>
        public bool PreventClose = false;
        JobPartsDetailsPage jobPartsDetailsPage = default!;
        JobInstallPartDetailsPage jobInstallPartDetailsPage = default!;
        public Activities_Items pageDataEntity = default!;
        public ValidationMessage<Activities_Items> valMessage;
        [Inject] public NavigationManager NavigationManager { get; set; }
        private DropDownListField<MiniUOM> invUnits = default!;
        private UnitsDDDialog<UnitOfMeasure> unitsDDDialog = default!;
        private SfToast ToastObjE = default!;
        /// <summary>
        /// The part rows shown on the page. Trace and bundle handlers find a row's position here by
        /// QuoteItemID and insert child rows relative to it.
        /// </summary>
        public ObservableCollection<QuickStockSelection> QuoteItemsGridData { get; set; }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        private StockDropDownListField stockDropDownListField { get; set; }
        public string defVal = "";
        public MatBlazor.MatTheme theme = new MatBlazor.MatTheme();
        [Parameter] public Action<bool> contactCreated { get; set; }
        private SfSpinner SpinnerObj = default!;
        private SfSpinner SpinnerObj2 = default!;
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; } = default!;
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public string? StateValue { get; set; } = null;
        public Query StateQuery { get; set; } = new Query();
        public string? nameOfString;
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; }
        public bool firstNameField { get; set; }
        public Activities_Items? PageData { get; set; }
        private string? ToastContent { get; set; } = null;
        private string ToastContentE { get; set; } = null!;
        public bool Checked { get; set; } = false;
        public bool canRenderImage = false;
        private long GroupParentID = 0;
        private decimal _levelToCheck = default!;
        public bool isEditingItem = false;
        public bool isVisEx { get; set; } = false;
        private long warehouseIDFrom = 0;
        private long warehouseIDTo = 0;
        private long fromBinID = 0;
        private long toBinID = 0;
        private int? stockAction = null;
        private string target { get; set; } = "withbins";
        private string target2 { get; set; } = "split";
        public IEditorSettings BundleEditParams = default!;
        private bool isNew = false;
        /// <summary>
        /// Source list of stocks for the row dropdowns. onRowFilterInvChange appends each fetched
        /// stock and diaClose empties it.
        /// </summary>
        public List<MiniStock> _stocks = default!;
        private bool avoidSaveOnEnter = false;
        public int? selUnit { get; set; }
        public bool isLookingUp = false;
        public bool CanRenderDetails = false;
        private bool selDD = false;

        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; } = default!;
        private StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; }
        [CascadingParameter(Name="regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; } = default!;
        int?[] selectVals = { };
        private Activities_Items curS = new Activities_Items();
        #endregion

        #region Functions
        public string fixedTypeText = "";
        private bool editingLBIInternal = false;
        public long countryID = default!;
        /// <summary>
        /// Returns an empty dictionary when the user may edit jobs. When the EditJobs permission is
        /// false, it returns a single "disabled" entry, so the splatted input renders disabled.
        /// </summary>
        private Dictionary<string, object>? DisableFormFunction()
        {
            var disableCostInputHtmlAttributes = new Dictionary<string, object>();
            if (permMethods.Permission.EditJobs == false)
            {
                disableCostInputHtmlAttributes.Add("disabled", true);
            }
            return disableCostInputHtmlAttributes;
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<Boolean> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Deletes the rows held in the confirm dialog's selectedContsStock from the grid data,
        /// then clears that selection so a later confirmation cannot act on it again. The bool
        /// argument is ignored. Any exception is caught and dropped, and if delItems throws, the
        /// selection is left in place.
        /// </summary>
        public async void diagConfirmClosedDelAlert(bool args)
        {
            try
            {
                await delItems(ConfirmDialogsItm.selectedContsStock, QuoteItemsGridData);
                ConfirmDialogsItm.selectedContsStock = null;
            }
            catch (Exception)
            {
            }
        }
        private bool isOpening = false;
        private QuickStockSelection currentquoteitemcreate = default!;
        /// <summary>
        /// Sets canRenderImage and re-renders first so the imageLarger dialog exists before
        /// downloadImageLarge calls it. A row without a StockID makes no request, but
        /// canRenderImage stays true.
        /// </summary>
        public async void largerImage(QuickStockSelection args)
        {
            canRenderImage = true;
            await this.InvokeAsync(StateHasChanged);

            // Waits one second before the request on every platform except Android and iOS.
            if (!(System.OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }
            if (args.StockID != null)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve lets System.Text.Json read the $id/$ref metadata used
                // for shared or circular references. MaxDepth allows nesting up to 128 levels.
                // Every request in this page builds the same options.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var getImage = await _httpClient.GetFromJsonAsync<Documents>("/getStockImage?stockID=" + args.StockID, options);
                if (getImage != null)
                {
                    await downloadImageLarge(args, getImage);
                }
            }
        }

        /// <summary>
        /// Appends an "Export" entry on each call, so calling it twice shows the entry twice.
        /// </summary>
        private async Task loadMoreList()
        {
            MoreItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Export" });
            StateHasChanged();
        }

        /// <summary>
        /// Only the entry whose Text is "Export" does anything. The spinner wraps the whole export,
        /// and HideAsync runs only after runExport returns.
        /// </summary>
        public async void MoreItemsClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Export")
            {
               
                await SpinnerObj.ShowAsync();
                await runExport();
                await SpinnerObj.HideAsync();
               

            }
        }
        /// <summary>
        /// Builds the workbook from a fresh server copy of the activity item rather than from the
        /// rows on screen, so unsaved grid edits are not exported. It returns true once the
        /// workbook is handed to SaveAs, and true also when no list is produced.
        /// </summary>
        private async Task<bool> runExport()
        {

                await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var quoteitemDel = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + PageData.ActivityItemID, options);
            // Rows are written in ItemIndex order, which becomes the "Order" column.
            var quoteitemdelItems = quoteitemDel.Quote.Quotes_Items.ToList().OrderBy(x => x.ItemIndex);
            if (quoteitemdelItems != null)
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Name pattern is "Job
                    // <ActivityItemID>-<day>-<month>-<year>-<hour><minute><second>", with no zero
                    // padding; for example, 9:05:07 gives "957".
                    string exportName = "Job " + PageData.ActivityItemID.ToString() + "-" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                    //Create a workbook
                    IWorkbook workbook = application.Workbooks.Create(1);
                    IWorksheet ConSheet = workbook.Worksheets[0];

                    // Row 1 holds the ten column headers. XlsIO ranges are 1-based, so [1, 1] is
                    // cell A1.
                    ConSheet.Range[1, 1].Text = "Order";
                    ConSheet.Range[1, 2].Text = "Code";
                    ConSheet.Range[1, 3].Text = "Description";
                    ConSheet.Range[1, 4].Text = "Type";
                    ConSheet.Range[1, 5].Text = "Units";
                    ConSheet.Range[1, 6].Text = "Quantity";
                    ConSheet.Range[1, 7].Text = "UnitCost";
                    ConSheet.Range[1, 8].Text = "UnitPrice";
                    ConSheet.Range[1, 9].Text = "Total";
                    ConSheet.Range[1, 10].Text = "ERPref";

                    // Data rows start at 2, directly under the header row, and i moves down one
                    // row per quote item.
                    int i = 2;
                    foreach (var getOrg in quoteitemdelItems)
                    {
                        string orderNo = getOrg.ItemIndex.ToString();
                        string code = getOrg.Stock == null ? "" : getOrg.Stock.YourID;
                        // The description uses the item's own Description, falls back to the
                        // stock's StockName, and is empty when neither exists.
                        string desc = "";
                        if (getOrg.Description != null)
                        {
                            desc = getOrg.Description;
                        }
                        else
                        {
                            desc = getOrg.Stock == null ? "" : getOrg.Stock.StockName;
                        }
                        string stockType = getOrg.Stock == null ? "" : getOrg.Stock.StockTypeT;
                        string unit = getOrg.UnitOfMeasure == null ? "" : getOrg.UnitOfMeasure.Name;
                        string qty = getOrg.Quantity.ToString();

                        // A missing ItemCost is written as the plain text "0". Any present cost is
                        // formatted as currency with two decimals in the current culture.
                        string cost = "0";

                        if (getOrg.ItemCost.HasValue)
                            cost = getOrg.ItemCost.Value.ToString("C2", CultureInfo.CurrentCulture);
                        string price = getOrg.ItemPrice.ToString("C2", CultureInfo.CurrentCulture);
                        // The total is unit price times quantity. For example, a price of 12.50
                        // and a quantity of 4 give 50.00, shown in the current culture's currency
                        // format.
                        string total = (getOrg.ItemPrice * getOrg.Quantity).ToString("C2", CultureInfo.CurrentCulture);
                        string erpRef = getOrg.ERPRef == null ? "" : getOrg.ERPRef.ToString();

                        ConSheet.Range[i, 1].Text = orderNo;
                        ConSheet.Range[i, 2].Text = code;
                        ConSheet.Range[i, 3].Text = desc;
                        ConSheet.Range[i, 4].Text = stockType;
                        ConSheet.Range[i, 5].Text = unit;
                        ConSheet.Range[i, 6].Text = qty;
                        ConSheet.Range[i, 7].Text = cost;
                        ConSheet.Range[i, 8].Text = price;
                        ConSheet.Range[i, 9].Text = total;
                        ConSheet.Range[i, 10].Text = erpRef;

                        i++;
                    }

                    // XlsIO writes the workbook into memory, and the whole byte array is then
                    // passed to SaveAs. Every cell is written as text, including numbers and
                    // amounts.
                    using (MemoryStream stream = new MemoryStream())
                    {
                        workbook.SaveAs(stream);
                        await SaveAs(exportName + ".xlsx", stream.ToArray());
                    }
                }
            }
            return true;
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Save file as method.
        /// </summary>
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            // Creates a new interop wrapper on each call and sends the file as a Base64 string
            // through JS, returning the JS function's bool result.
            this.JSscreen = new ScreenSizeJSInterop(JS);
            return await this.JSscreen.saveAsFile(filename, Convert.ToBase64String(data));
        }

        private async Task downloadImageLarge(QuickStockSelection bun, Documents args)
        {


            await httpService.setToken();

            // Requests the full-size image, not the thumbnail, by building the storage file name
            // from the document's DocumentID plus ".jpg".
            var result = await _httpClient.GetAsync($"/getDocumentFromStorageAPI?fileName={args.DocumentID}.jpg&isThumb=false");
            using (MemoryStream ms = new MemoryStream())
            {
                await result.Content.CopyToAsync(ms);

                string fileName;
                // The file name is read from Content-Disposition only when that header is present
                // and the status is not 204 No Content. The page does not use the name afterwards.
                var isDisposition = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
                if (isDisposition.Any())
                {
                    if (result.StatusCode == HttpStatusCode.NoContent)
                    {
                    }
                    else
                    {
                        fileName = result.Content.Headers.ContentDisposition.FileName;
                    }

                }
                // The whole response body, whatever its status, is passed to the image dialog as
                // raw bytes.
                if (result != null)
                {
                    if (ms != null)
                    {
                        var imageData = ms.ToArray();
                        if (imageData != null)
                        {
                            imageLarger.openDialog(imageData);
                           
                        }

                        this.StateHasChanged();
                    }
                }
            }
        }

        private async void vBluredd()
        {

        }
        public void ChangeCountry(ChangeEventArgs<string, Countries> args)
        {
            // Filters the state dropdown to rows whose CountryId equals the chosen country, with
            // case and accent matching on. It then clears any previously chosen state and keeps
            // the popup open.
            StateQuery = new Query().Where(new WhereFilter() { Field = "CountryId", Operator = "equal", value = args.Value, IgnoreCase = false, IgnoreAccent = false });
            StateValue = null;
            this.PreventClose = true;
        }
        public void ChangeState(ChangeEventArgs<long?, MiniStock> args)
        {
            // Picking a state is the only step here that lets the popup close again.
            this.PreventClose = false;
        }

        // For avoiding close popup onClose function is declared.
        public void OnClose(PopupEventArgs args)
        {
            // Setting Cancel from PreventClose makes the popup ignore close requests while the
            // flag is true.
            args.Cancel = this.PreventClose;
        }

        // For avoiding close popup onOpen function is declared.
        public void OnOpen()
        {
            // Every popup open starts in the locked state.
            this.PreventClose = true;
        }
        private async void onValueChange(ChangeEventArgs<int?, StockCategory> args)
        {
            this.PreventClose = true;
        }
        private string textVal { get; set; }

        public void setMessageStore(EditContext args, string fieldN)
        {
        }
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            // Empties the page's cached lists before telling the parent that the dialog closed, so
            // reopening the page starts with no leftover rows or dropdown data. dialogClosed must
            // be assigned, or Invoke throws.
            QuoteItemsGridData.Clear();
            _stocks.Clear();
            _stocksTrace.Clear();
            _Measures.Clear();
            _taxCodes.Clear();
            dialogClosed.Invoke(true);
        }
        private async void onRowUsersChange(int args)
        {
        }

        public async void unitsDialogClosed(bool args)
        {
            // Units are reloaded before being pushed into the invUnits dropdown, so the binding
            // receives the refreshed _Measures list.
            await setUnits();
            invUnits.triggerBinding2(_Measures);
        }
        public async void jobPartsDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void jobPartsInstallDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void jobPartsDetailsPageDialogClosedAlert(QuickStockSelection args)
        {

            StateHasChanged();
        }

        public async void jobPartsInstallDetailsPageDialogClosedAlert(QuickStockSelection args)
        {

            StateHasChanged();
        }


        public async void BinVChangeTo(long args)
        {

            StateHasChanged();
        }

        private async void custvalchange(int? args)
        {

            // Passes the chosen value, null included, straight to loadStocksList.
            await loadStocksList(args);
        }
        private async void custunitvalchange(int? args)
        {
        }


        /// <summary>
        /// Adds one child row for a picked traceable item under a trace parent. The steps are: read
        /// the traceable record, create the child row next to the parent, fetch its stock and bin
        /// record, apply both to the row, then reload the trace list for that stock. s.TraceGroup
        /// must already be set (onRowFilterInvChange sets it for type 4 stocks), or .Value throws.
        /// </summary>
        private async Task<bool> createTraceItemD(QuickStockSelection s, long args, long quoteItemID)
        {

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var data = await _httpClient.GetFromJsonAsync<MiniAllStock>($"/GetTraceableByIDAddAsync?traceID={args}", options);
            // FirstOrDefault gives null when no row has this QuoteItemID, and IndexOf(null) then
            // returns -1. That -1 is passed on as the insert position.
            var getIndex = QuoteItemsGridData.IndexOf(QuoteItemsGridData.FirstOrDefault(x => x.QuoteItemID == quoteItemID));
            var newStockDataInner = await createTraceableItem(data.WhBinTraceableItemId, s.TraceGroup.Value, getIndex);

            await httpService.setToken();
            var options2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var data2 = await _httpClient.GetFromJsonAsync<Stock>($"/GetStockByIDAddPartAsync?stockID={data.StockID}", options2);
            await httpService.setToken();
            var options3 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var data3 = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>($"/GetTraceableByIDAsync?traceID={data.WhBinTraceableItemId}", options3);
            // processTraceablePartChange needs the new row, the bin record and the stock, so it
            // runs only after all three requests finish.
            await processTraceablePartChange(newStockDataInner, data3, data2);
            await loadTraceStocksList(data2.StockID);
            this.StateHasChanged();
            return true;
        }

        private async void onRowFilterTraceChange(QuickStockSelection s, long args, long quoteItemID)
        {
            // A trace ID of 0 means nothing was picked, so no spinner or request runs.
            if (args != 0)
            {

                await SpinnerObj.ShowAsync();
                await createTraceItemD(s, args, quoteItemID);
                await SpinnerObj.HideAsync();
            }

        }

        /// <summary>
        /// Applies a picked stock to a row. A null ID does nothing. Any exception is swallowed, and
        /// the finally block still hides the spinner.
        /// </summary>
        private async void onRowFilterInvChange(QuickStockSelection s, long? args, MiniBrowseStock ministock, long quoteItemID)
        {
            if (args != null)
            {
                await SpinnerObj.ShowAsync();
                try
                {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var data = await _httpClient.GetFromJsonAsync<Stock>($"/GetStockByIDAddPartAsync?stockID={args.Value}", options);
                MiniStock mini = new MiniStock();
                mini.StockID = data.StockID;
                mini.Name = data.StockName;
                mini.Description = data.StockDescription;
                mini.StockType = data.StockTypeT;
                // Appended without checking for an existing entry, so picking the same stock twice
                // lists it twice in _stocks.
                _stocks.Add(mini);
                s.StockName = data.StockName;
                s.stockType = data.StockType;
                s.stockTypeT = data.StockTypeT;

                // Both GUIDs are created on every pick, but the first is used only for type 3
                // (bundle) stocks and the second only for type 4 (traceable) stocks. Either type
                // resets the row's edit state and clears isEditingItem.
                Guid newTemp = Guid.NewGuid();
                if (data.StockType == 3)
                {
                    s.BundleGroup = newTemp;
                    s.BundleParent = true;
                    s.isEdit = false;
                    s.editState = "Edit";
                    this.isEditingItem = false;
                }

                Guid newTemp2 = Guid.NewGuid();
                if (data.StockType == 4)
                {
                    s.TraceGroup = newTemp2;
                    s.TraceParent = true;
                    s.isEdit = false;
                    s.editState = "Edit";
                    this.isEditingItem = false;
                }

                await processPartChange(s, data);

                if (data.StockType == 3)
                {

                    await httpService.setToken();
                    var options2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    // Posts the bundle's BundleID to get its component list, so a type 3 stock
                    // must have a BundleID or .Value throws.
                    var response = await _httpClient.PostAsJsonAsync("/SearchStockBundlesForPartAdd", data.BundleID.Value, options2);
                    var dataBundleList = await response.Content.ReadFromJsonAsync<List<Stock_Bundle>>(options2);

                    // The parent's position is looked up once, and every child row is created
                    // relative to that same index.
                    var getIndex = QuoteItemsGridData.IndexOf(QuoteItemsGridData.FirstOrDefault(x => x.QuoteItemID == quoteItemID));

                    foreach (var quickstock in dataBundleList.ToList())
                    {

                        // Components without a StockID are skipped. Every other component gets its
                        // own child row, tied to the parent through the shared newTemp bundle
                        // GUID.
                        if (quickstock.StockID != null)
                        {

                            var newStockDataInner = await createQuoteItemBundle(quickstock.StockID.Value, newTemp, getIndex);
                            await httpService.setToken();
                            var options3 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                            var data2 = await _httpClient.GetFromJsonAsync<Stock>($"/GetStockByIDAddPartAsync?stockID={quickstock.StockID.Value}", options3);
                            MiniStock mini2 = new MiniStock();
                            mini2.StockID = data2.StockID;
                            mini2.Name = data2.StockName;
                            mini2.Description = data2.StockDescription;
                            mini2.StockType = data2.StockTypeT;
                            _stocks.Add(mini2);
                            newStockDataInner.StockName = data2.StockName;
                            newStockDataInner.stockTypeT = data2.StockTypeT;
                            // Each child row is filled the same way as the parent: its stock is
                            // fetched, added to _stocks, and passed to processPartChange.
                            await processPartChange(newStockDataInner,  data2);
                        }
                    }
                }

                if (data.StockType == 4)
                {
                    await loadTraceStocksList(data.StockID);
                }

                // Totals are recalculated here only for bundle and traceable stocks, after all
                // their child rows are in place.
                if (data.StockType == 3)
                {
                    await calctotals();
                }
                if (data.StockType == 4)
                {
                    await calctotals();
                }
                this.StateHasChanged();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The spinner is hidden whether or not the steps above complete.
                    await SpinnerObj.HideAsync();
                }
            }
        }
        /// <summary>
        /// Tax codes are reloaded before being pushed into the TaxCodeDD dropdown. Because
        /// setTaxCodes replaces the collection, the dropdown must be given the new instance.
        /// </summary>
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
            TaxCodeDD.triggerBinding2(_taxCodes);
        }
        public async void setFocusedStockTax(bool args)
        {


        }
        public void editTaxCodes(string args)
        {

        }

        /// <summary>
        /// Replaces _taxCodes with a new collection built from the sales tax codes instead of
        /// changing the old one. If the response body is null, the ObservableCollection constructor
        /// throws.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var getTaxCodesSales = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", options);
            _taxCodes = new ObservableCollection<MiniTaxCodes>(getTaxCodesSales);
        }
        #endregion
    }
}
