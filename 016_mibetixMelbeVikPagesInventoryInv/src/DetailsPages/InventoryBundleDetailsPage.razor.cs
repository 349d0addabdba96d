/*
 * Edits the component rows of a bundled stock item inside a dialog. The rows live in one
 * observable collection that a virtualized list reads through LoadParts. openDialog stores the
 * stock in curS, clears the pending-delete list and the rows, then loads through setDataForPage
 * and setDataSources: bundle rows and thumbnails are fetched, PageData is set, units of measure
 * are loaded and the total is computed. Price, quantity, cost and part-change handlers recompute
 * each row's totals and markup, and most then call calctotals, which writes the rounded sum of
 * quantity times price into PageData.DefaultStockPrice.Price. saveBundle sends deletions of stored
 * rows first, then the stock, then each remaining row in display order. Row creation reads curS
 * and totals write into PageData, so both need openDialog to have run first.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Headers;
using Syncfusion.Blazor.Spinner;
using Blazored.LocalStorage;
using System.Net;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryBundleDetailsPage")]
    public partial class InventoryBundleDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region injects
        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld; it
        /// stays null until that first render has finished.
        /// </summary>
        private DotNetObjectReference<InventoryBundleDetailsPage> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        #endregion


        #region parameters

        /// <summary>
        /// Read only on the first render, where it seeds isVisEx; later changes to this parameter
        /// do not reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        #endregion parameters

        /// <summary>
        /// Virtualized view over BundleGridData. CreatebundleDetails, deleteItem, startup,
        /// startdown and openDialog call RefreshDataAsync on it when it exists, because a
        /// virtualizer fed by an items provider only requests rows again when asked.
        /// </summary>
        private Virtualize<Stock_Bundle> virtList;

        #region uicomponents
        private DropDownListField<MiniUOM> invUnits;

        /// <summary>
        /// Units of measure loaded by setUnits; each load replaces it with a new collection, and it
        /// is cleared on dialog close and on disposal.
        /// </summary>
        public ObservableCollection<MiniUOM> _Measures { get; set; }



        public List<string> toolBarForSpare = new List<string>();

        public Syncfusion.Blazor.Grids.IEditorSettings BundleEditParams;

        AlertDialog AlertDialogs;

        private UnitsDDDialog<UnitOfMeasure> unitsDDDialog;

        private ViewImageDialog imageLarger;



        #endregion uicomponents == end

        #region delegates

        [Parameter]
        public Action<bool> BundleIsOpen { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        /// <summary>
        /// Receives the checkbox state together with this panel's PanelGUID from exvisCheckChanged.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        #endregion delegates

        #region properties

        private bool _isEditing { get; set; }


        [Parameter]
        public String PanelGUID { get; set; }

        private bool _isEnterprise { get; set; }

        private bool _isHierarchy { get; set; }
        /// <summary>
        /// Switched on by editStatus just before it opens the units dialog; nothing in this class
        /// switches it off again.
        /// </summary>
        public bool canRenderUnits = false;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }



        /// <summary>
        /// Rows shown and saved. Each row is matched by TBundleEditId: setBundles sets it to
        /// StockBundleID for loaded rows, and the create handlers set a random number from 100000
        /// to 299999 for new rows. New rows keep StockBundleID 0, which is how saveBundle tells
        /// adds from updates.
        /// </summary>
        public ObservableCollection<Stock_Bundle> BundleGridData { get; set; } = new ObservableCollection<Stock_Bundle>();

        public decimal? quantity = null;


        private StockDropDownListField stockDropDownListField { get; set; }
        #endregion properties



        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }


        [Inject]
        public ILocalStorageService localStorage { get; set; }



        private SfListBox<string[], Stock_Bundle> BundleGrid;




        /* methods */

        [Parameter]
        public Action<bool> dialogClosed { get; set; }



        public bool firstNameField { get; set; } = false;

        [Parameter]
        public Action<decimal> TaxcodesPDialogClosedUsePrice { get; set; }


        #region method

        static bool aistatus = false;


        private SfDialog DialogObjP;

        /// <summary>
        /// Stock whose DefaultStockPrice.Price receives the bundle total; saveBundle sends it to
        /// /UpdateStock and inside each delete request. It is assigned in setDataSources after the
        /// rows are loaded.
        /// </summary>
        public Stock PageData { get; set; }

        public Stock pageDataEntity;

        /// <summary>
        /// Stock passed to openDialog. Its BundleID selects the rows to fetch and is copied into
        /// every new row, so BundleID must have a value before a row can be created.
        /// </summary>
        private Stock curS;

        private EditForm mainForm;

        private SfCheckBox<bool?> expanderCheckbox;


        public ValidationMessage<Stock> valMessage;

        #region notifications
        Syncfusion.Blazor.Notifications.SfToast ToastObjE;
        private string ToastContent { get; set; }
        private string ToastContentE { get; set; }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        SfSpinner SpinnerObj;

        public string defVal = string.Empty;

        public string nameOfString = string.Empty;
        #endregion notifications
        public bool Checked { get; set; }

        /* TextBox Properties */

        private Dictionary<string, object> DisableFormFunction()
        {
            // An empty dictionary adds no attributes when splatted onto a field, so fields stay
            // editable unless the user lacks the EditStock permission.
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                attributes.Add("disabled", true);
            }

            return attributes;
        }
        private string textVal { get; set; }



        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string target { get; set; }


        public bool isVisEx { get; set; } = false;




        /* Messages */
        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        public bool canRenderImage = false;

        /// <summary>
        /// The render is requested first, and on platforms other than Android and iOS the method
        /// then waits one second before looking up the image. The full-size image is found through
        /// the row's StockID; a row without one, or a stock with no image record, opens nothing.
        /// </summary>
        public async void largerImage(Stock_Bundle args)
        {
            canRenderImage = true;

            await InvokeAsync(this.StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (args.StockID != null)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                Documents img = await _httpClient.GetFromJsonAsync<Documents>("/getStockImage?stockID=" + args.StockID.ToString(), options);
                if (img != null)
                {
                    await downloadImageLarge(args, img);
                }
            }
        }

        /// <summary>
        /// Same pattern as largerImage: set the flag, render, wait one second, then open the units
        /// dialog in mode 1 with the current units list. The string argument is not read.
        /// </summary>
        public async void editStatus(string args)
        {
            canRenderUnits = true;
            await InvokeAsync(this.StateHasChanged);

            await Task.Delay(1000);
            unitsDDDialog.openDialog(1, _Measures);
            StateHasChanged();
        }

        /// <summary>
        /// Requests the full-size file (isThumb=false), named by DocumentID followed by FileType.
        /// The whole body is buffered in memory and the bytes go to the large-image dialog;
        /// downloadImage is the thumbnail counterpart.
        /// </summary>
        private async Task downloadImageLarge(Stock_Bundle bun, Documents args)
        {
            await httpService.setToken();

            var downResult = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + args.FileType + "&isThumb=false");  // some rest API address
            using (MemoryStream ms = new MemoryStream())
            {
                await downResult.Content.CopyToAsync(ms);  // stream copy result to memory stream
                if (downResult.Content.Headers.Where(x => x.Key == "Content-Disposition") != null)
                {
                    if (downResult.StatusCode != HttpStatusCode.NoContent)
                    {
                        string fileName = downResult.Content.Headers.ContentDisposition.FileName;
                    }
                    // now you can access filename here


                }

                if (downResult != null && ms != null)
                {
                    byte[] imageData = ms.ToArray();
                    if (imageData != null)
                    {
                        imageLarger.openDialog(imageData);
                    }
                }
            }
        }
        /// <summary>
        /// Replaces _Measures with a new collection built from the server list. Components still
        /// holding the previous collection keep the old items until rebound, which is why
        /// unitsDialogClosed rebinds invUnits afterwards.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var cur = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", options);

            _Measures = new ObservableCollection<MiniUOM>(cur);
        }

        /// <summary>
        /// Reloads units after the units dialog closes, then pushes the fresh collection into the
        /// dropdown, because setUnits assigns a new collection rather than updating the old one.
        /// </summary>
        public async void unitsDialogClosed(bool args)
        {
            await setUnits();
            invUnits.triggerBinding2(_Measures);

        }
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;

        /// <summary>
        /// Clears the rows and units when the dialog closes, then tells the parent through
        /// dialogClosed. deletedData is left as it is until the next openDialog clears it.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            BundleGridData.Clear();
            _Measures.Clear();
            dialogClosed.Invoke(true);
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public long selContact { get; set; } = 0;



        private async void onRowUsersChange(int args)
        {
        }

        #region runtimeactions
        protected override async Task OnInitializedAsync()
        {

        }

        private async Task loadActionList()
        {
            StateHasChanged();
        }

        #endregion

        /// <summary>
        /// async void: callers cannot await the save or see its errors. A failed add or update of a
        /// bundle row stops the save and keeps the dialog open.
        /// </summary>
        public async void saveBundle(bool args)
        {
            await SpinnerObj.ShowAsync();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // itemIndex stores the display order, so rows [A, B, C] become 0, 1, 2 and a moved row
            // is saved at its new position.
            int i = 0;
            foreach (Stock_Bundle sb in BundleGridData)
            {
                sb.itemIndex = i;
                i++;
            }
            // Only rows already stored (StockBundleID other than 0) are sent for deletion; rows
            // added and removed in the same session are simply dropped. Each stored deletion sends
            // the stock first, then a request carrying both the row and the stock. The replies
            // here are read but do not change the flow; only the add or update loop below can stop
            // the save.
            foreach (Stock_Bundle bund in deletedData)
            {
                Stock_Bundle bundleD = bund;
                if (bundleD.StockBundleID != 0)
                {
                    await httpService.setToken();

                    bool aires = await (await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, options)).Content.ReadFromJsonAsync<bool>(options);

                    deleteStockBun dsb = new deleteStockBun
                    {
                        bund = bundleD,
                        stk = PageData
                    };
                    await httpService.setToken();

                    bool res = await (await _httpClient.PostAsJsonAsync("/DeleteBundleItems", dsb, options)).Content.ReadFromJsonAsync<bool>(options);
                }

            }
            await httpService.setToken();

            // The stock, including the total written by calctotals, is sent once more after the
            // deletions and before the rows.
            bool aire = await (await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, options)).Content.ReadFromJsonAsync<bool>(options);

            // ToList iterates a snapshot of the rows. A row with StockBundleID 0 is posted as new,
            // and any other is put as an update. On the first failed status the spinner is hidden,
            // an alert is shown and the method returns, so rows earlier in the list have already
            // been sent.
            foreach (Stock_Bundle bund in BundleGridData.ToList())
            {

                Stock_Bundle bundleD = bund;
                HttpResponseMessage saveRes;
                if (bundleD.StockBundleID == 0)
                {
                    await httpService.setToken();
                    saveRes = await _httpClient.PostAsJsonAsync("/addStockBundle", bundleD, options);

                }
                else
                {
                    await httpService.setToken();

                    saveRes = await _httpClient.PutAsJsonAsync("/updateStockBundle", bundleD, options);
                }
                if (!saveRes.IsSuccessStatusCode)
                {
                    await SpinnerObj.HideAsync();
                    AlertDialogs.openDialog("Error", "The bundle could not be saved.");
                    return;
                }
            }
            // Only the "Save and apply price" button passes true. That hands the rounded bundle
            // total back to the caller. It assumes DefaultStockPrice is set.
            if (args)
            {
                TaxcodesPDialogClosedUsePrice.Invoke(PageData.DefaultStockPrice.Price);
            }
            await SpinnerObj.HideAsync();
            // The dialog is hidden only after every row has been sent with a success status.
            await DialogObjP.HideAsync();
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
        /// Thin wrapper over setDataSources; it reports true once loading has finished.
        /// </summary>
        public async Task<bool> setDataForPage(Stock selectedInventory)
        {
            await setDataSources(selectedInventory);
            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            // Copies the cascaded editing flag on every parameter update, so _isEditing follows
            // the parent.
            _isEditing = isEditing;
        }
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }


        /// <summary>
        /// Order matters: setBundles reads curS, and calctotals writes into PageData, so PageData
        /// must be assigned before the total is computed. The selectedContacts argument is the
        /// stock being edited.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            await setDropdownSources();
            await setBundles();
            PageData = selectedContacts;
            await setUnits();
            await calctotals();
            StateHasChanged();
            return true;
        }


        public async void setFocusedStockType(bool args)
        {



        }


        /// <summary>
        /// Swipe gestures are cancelled, so only taps or clicks can change the selected tab.
        /// </summary>
        public void Select(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
        }

        public async void unitChanged(int? s, Stock_Bundle ts)
        {
            StateHasChanged();
        }




        /// <summary>
        /// Apart from the swipe check, every selection reloads the rows from the server through
        /// setBundles. When curS has a BundleID, that replaces BundleGridData and discards unsaved
        /// row edits.
        /// </summary>
        public async void Selected(SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            await setBundles();
            StateHasChanged();
        }



        public async Task<bool> setDropdownSources()
        {
            return true;
        }



        /// <summary>
        /// isVisEx flips on every change, whatever the new checkbox value is. The parent is told
        /// the checked state with PanelGUID only when that value is not null.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked != null) { expanderChanged((bool)args.Checked, PanelGUID); }
            StateHasChanged();

        }
        /// <summary>
        /// First render only: the object reference is created, isVisEx is seeded from isVisExp and
        /// the detail area is allowed to render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");





                if (ExpanderChangedd) { ExpanderChangedd = false; }
                // Command names for the grid toolbar. They are set here rather than at
                // declaration, so the list is empty until the first render completes.
                toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };

                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", options);
                await loadActionList();

            }
        }

        public async void setFocused(bool args)
        {

        }



        /// <summary>
        /// Appends a new row at the end and does not refresh virtList. CreatebundleDetails, by
        /// contrast, inserts at the top and refreshes.
        /// </summary>
        public async void CreatebundleDetailsold(MouseEventArgs args)
        {
            int _quantity = 1;
            Guid curGuid = curS.BundleID.Value;
            Random num = new Random();
            BundleGridData.Add(new Stock_Bundle
            {
                BundleID = curGuid,
                TBundleEditId = num.Next(100000, 300000),
                Quantity = _quantity,
                Cost = 0
            });
            StateHasChanged();
        }

        /// <summary>
        /// Inserts a new row at the top with quantity 1 and cost 0. Its TBundleEditId comes from
        /// Random.Next(100000, 300000), which returns 100000 to 299999. An empty collection is
        /// swapped for a new instance before the insert.
        /// </summary>
        public async void CreatebundleDetails(MouseEventArgs args)
        {
            int _quantity = 1;
            Guid curGuid = curS.BundleID.Value;
            if (BundleGridData == null || BundleGridData.Count == 0)
            {
                BundleGridData = new ObservableCollection<Stock_Bundle>();
            }
            Random num = new Random();
            BundleGridData.Insert(0, new Stock_Bundle
            {
                BundleID = curGuid,
                TBundleEditId = num.Next(100000, 300000),
                Quantity = _quantity,
                Cost = 0
            });
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Performs the same steps as CreatebundleDetails.
        /// </summary>
        public async void CreatebundleDetailsFT(MouseEventArgs args)
        {
            int _quantity = 1;
            Guid curGuid = curS.BundleID.Value;
            if (BundleGridData == null || BundleGridData.Count == 0)
            {
                BundleGridData = new ObservableCollection<Stock_Bundle>();
            }
            Random num = new Random();
            BundleGridData.Insert(0, new Stock_Bundle
            {
                BundleID = curGuid,
                TBundleEditId = num.Next(100000, 300000),
                Quantity = _quantity,
                Cost = 0
            });
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
        }
        /// <summary>
        /// Rows removed from the grid since openDialog; saveBundle deletes the stored ones on the
        /// server. Only openDialog clears this list.
        /// </summary>
        public List<Stock_Bundle> deletedData { get; set; } = new List<Stock_Bundle>();


        /// <summary>
        /// The row is found by TBundleEditId, copied into deletedData and removed from the grid,
        /// then the total is recomputed without it. The row must be present in BundleGridData,
        /// since RemoveAt receives the FindIndex result directly.
        /// </summary>
        public async void deleteItem(Stock_Bundle selectedConts)
        {
            int result = 1;

            deletedData.Add(BundleGridData.ToList().FirstOrDefault(x => x.TBundleEditId == selectedConts.TBundleEditId));
            BundleGridData.RemoveAt(BundleGridData.ToList().FindIndex(x => x.TBundleEditId == selectedConts.TBundleEditId));
            if (result == 0)
            {
                AlertDialogs.openDialog("Error", "You can't delete a bundle item which is utilized.");
            }

            if (result != 0)
            {
                if (virtList != null)
                {
                    await virtList.RefreshDataAsync();
                }
                StateHasChanged();
            }

            await calctotals();

        }
        /// <summary>
        /// Enables dragging; onDropped and the move buttons turn it off again.
        /// </summary>
        public async Task startdrag(MouseEventArgs args)
        {
            AllowDrag = true;
        }

        public List<Stock_Bundle> inhData { get; set; }

        /// <summary>
        /// Collects the dropped rows. When a grid row shares the StockBundleID of the first dropped
        /// row, the grid is rebuilt from the source list's current order. New rows all carry
        /// StockBundleID 0, so any new row matches any other new row.
        /// </summary>
        protected async Task onDropped(DragEventArgs<Stock_Bundle> args)
        {
            AllowDrag = false;
            inhData = new List<Stock_Bundle>();
            foreach (var gn in args.Items)
            {
                inhData.Add(gn);
            }
            if (inhData != null)
            {
                if (BundleGridData.Count(x => x.StockBundleID == inhData.FirstOrDefault().StockBundleID) > 0)
                {
                    BundleGridData = new ObservableCollection<Stock_Bundle>(args.Source.CurrentData);
                }
            }
        }

        /// <summary>
        /// Fetches rows by curS.BundleID and sets TBundleEditId to StockBundleID, so loaded rows
        /// are found by the same key as new ones. When BundleID is null the current rows are kept,
        /// which after openDialog is an empty list. Every row with a StockID then gets a thumbnail,
        /// using one image lookup and one download per row, in sequence.
        /// </summary>
        public async Task setBundles()
        {
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

            if (curS.BundleID != null)
            {
                await httpService.setToken();

                var download = await (await _httpClient.PostAsJsonAsync("/SearchStockBundles", curS.BundleID.Value, options)).Content.ReadFromJsonAsync<List<Stock_Bundle>>(options);
                foreach (var item in download)
                {
                    item.TBundleEditId = item.StockBundleID;
                }
                BundleGridData = new ObservableCollection<Stock_Bundle>(download);
            }

            if (BundleGridData != null)
            {
                foreach (var somes in BundleGridData)
                {
                    if (somes.StockID != null)
                    {
                        await httpService.setToken();

                        Documents img = await _httpClient.GetFromJsonAsync<Documents>("/getStockImage?stockID=" + somes.StockID.ToString(), options);
                        if (img != null)
                        {
                            await downloadImage(somes, img);

                        }
                    }
                }
            }
        }
        private async System.Threading.Tasks.ValueTask<ItemsProviderResult<Stock_Bundle>> LoadParts(Microsoft.AspNetCore.Components.Web.Virtualization.ItemsProviderRequest request, ObservableCollection<Stock_Bundle> bundata)
        {
            // Shading starts with the first row as even and alternates, so rows 0, 2, 4 get isEven
            // true and rows 1, 3, 5 false. A request with StartIndex 20 and Count 10 receives rows
            // 20 to 29 plus the full count, which the virtualizer uses to size its scroll area.
            bool toggle = true;

            // Row shading is set again on every provider call, so it stays correct after inserts,
            // deletes and moves. Only the slice the request asks for is returned.
            foreach (var item in bundata)
            {
                if (toggle)
                {
                    item.isEven = true;
                }
                else
                {
                    item.isEven = false;
                }

                toggle = !toggle; // Toggle between true and false
            }

            return new ItemsProviderResult<Stock_Bundle>(bundata.Skip(request.StartIndex).Take(request.Count), bundata.Count());
        }
        /// <summary>
        /// Sums Quantity times Price over all rows, and a row where either value is null adds
        /// nothing. Example: 2 × 12.50 and 3 × 4.25 give 37.75. The sum passes through float before
        /// rounding to two places, and the result is written into PageData.DefaultStockPrice, which
        /// must not be null.
        /// </summary>
        public async Task calctotals()
        {
            float res = (float)BundleGridData.Sum(q => q.Quantity * q.Price);

            PageData.DefaultStockPrice.Price = (Convert.ToDecimal((Math.Round(res, 2))));
        }
        /// <summary>
        /// Marks the price as overridden and recomputes totalPrice and Discount, but leaves the
        /// bundle total alone; the overload taking only the row also calls calctotals. totalPrice
        /// is computed before a null Price is replaced by 0, so in that case it stays null.
        /// </summary>
        public async void onPriceKey(Microsoft.AspNetCore.Components.ChangeEventArgs args, Stock_Bundle s)
        {
            int mul = 100;
            s.Discount = 0;
            s.totalPrice = s.Quantity * s.Price;
            s.OverriddenPrice = true;
            // Discount holds the markup over cost as a percentage. Example: cost 8 and price 10
            // give (10 − 8) / 8 × 100 = 25. Rounding to 28 places leaves the value practically
            // unchanged.
            if (s.Cost != 0 && s.Cost != null)
            {
                if (s.Price == null) { s.Price = 0; }
                s.Discount = Math.Round((((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost), 28) * mul;
            }
            else
            {
                if (s.Price == null) { s.Price = 0; }
                if (s.Cost == null) { s.Cost = 0; }
                s.Discount = ((s.Price - s.Cost) * mul);
            }
            StateHasChanged();
        }
        public async void onPriceKey(Stock_Bundle s)
        {
            int mul = 100;
            s.Discount = 0;
            s.totalPrice = s.Quantity * s.Price;
            s.OverriddenPrice = true;
            if (s.Cost != 0 && s.Cost != null)
            {
                if (s.Price == null) { s.Price = 0; }
                s.Discount = Math.Round((((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost), 28) * mul;
            }
            else
            {
                if (s.Price == null) { s.Price = 0; }
                if (s.Cost == null) { s.Cost = 0; }
                s.Discount = ((s.Price - s.Cost) * mul);
            }
            await calctotals();
            StateHasChanged();
        }

        /// <summary>
        /// Recalculates after a quantity change with the same markup formula as onPriceKey, and it
        /// also marks the row's price as overridden.
        /// </summary>
        public async void onQuanKey(Stock_Bundle s)
        {
            int mul = 100;
            s.Discount = 0;
            s.totalPrice = s.Quantity * s.Price;
            s.OverriddenPrice = true;
            if (s.Cost != 0 && s.Cost != null)
            {
                if (s.Price == null) { s.Price = 0; }
                s.Discount = Math.Round((((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost), 28) * mul;
            }
            else
            {
                if (s.Price == null) { s.Price = 0; }
                if (s.Cost == null) { s.Cost = 0; }
                s.Discount = ((s.Price - s.Cost) * mul);
            }
            await calctotals();
            StateHasChanged();
        }

        /// <summary>
        /// Only Discount is recomputed here; totalPrice and OverriddenPrice are left as they were.
        /// Example: cost raised from 8 to 9 with price 10 gives (10 − 9) / 9 × 100 ≈ 11.11.
        /// </summary>
        public async void onCostKey(Stock_Bundle s)
        {

            s.Discount = 0; //reset
            int mul = 100;
            if (s.Cost != 0 && s.Cost != null)
            {
                if (s.Price == null) { s.Price = 0; }
                s.Discount = Math.Round((((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost), 28) * mul;
            }
            else
            {
                if (s.Price == null) { s.Price = 0; }
                if (s.Cost == null) { s.Cost = 0; }
                s.Discount = ((s.Price - s.Cost) * mul);
            }

            await calctotals();
            StateHasChanged();
        }
        /// <summary>
        /// Applies a part picked from a store listing. When the listing has both a store and a
        /// store SKU, the row takes cost parsed from CostPrice, price 0, and the listing's name and
        /// image URL; processPartChange then overwrites the cost whenever the fetched stock exists.
        /// Every row with the same StockID then gets the thumbnail of the stock's first document,
        /// or loses its image when there is none.
        /// </summary>
        private async void onRowFilterInvChange(Stock_Bundle s, long? args,MiniBrowseStock ministock)
        {
            if (args != null)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var cur = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + args.Value.ToString(), options);
                Stock stocki = cur;
                if (ministock != null && ministock.store!=null && ministock.store!="" && ministock.storeSKU != null && ministock.storeSKU != "")
                {
                    if (s.Cost == 0 || s.Cost == null) { s.Discount = 0; }
                    // Parsing uses the current culture and accepts currency symbols, thousands
                    // separators, signs and surrounding spaces, so " $1,250.00 " becomes 1250.00
                    // in an English culture. A FormatException here ends the method before the
                    // part is applied.
                    s.Cost = Decimal.Parse(ministock.CostPrice, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowCurrencySymbol | System.Globalization.NumberStyles.AllowThousands);
                    s.Price = 0;
                    s.Description = ministock.Name;
                    s.tempImage = ministock.imageURL;
                }
                await processPartChange( s,  stocki,   BundleGridData);


                if (stocki != null && stocki.Documents != null && stocki.Documents.Count > 0)
                {
                    foreach (Stock_Bundle bun in BundleGridData.Where(x => x.StockID == stocki.StockID))
                    {
                        await downloadImage(bun, stocki.Documents.FirstOrDefault());
                        bun.UpdateProp("tempImage");
                    }
                }
                else
                {
                    if (BundleGridData != null && stocki != null)
                    {
                        foreach (Stock_Bundle bun in BundleGridData.Where(x => x.StockID == stocki.StockID))
                        {
                            bun.tempImage = null;

                        }
                    }
                    StateHasChanged();
                }
            }

            await calctotals();
            StateHasChanged();
        }
        /// <summary>
        /// Follows the same flow without store data, passing the given collection on to
        /// processPartChange while the image loop still works on BundleGridData. The fetched stock
        /// must exist, because its Documents and StockID are read without a null check.
        /// </summary>
        private async void onRowFilterInvChange(Stock_Bundle s, long? args, ObservableCollection<Stock_Bundle> QuoteItemsGridData)
        {
            if (args != null)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var cur = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + args.Value.ToString(), options);
                Stock stocki = cur;
                await processPartChange(s, stocki, QuoteItemsGridData);
                if (stocki.Documents != null && stocki.Documents.Count > 0)
                {
                    foreach (Stock_Bundle bun in BundleGridData.Where(x => x.StockID == stocki.StockID))
                    {
                        await downloadImage(bun, stocki.Documents.FirstOrDefault());
                        bun.UpdateProp("tempImage");
                    }
                }
                else
                {
                    foreach (Stock_Bundle bun in BundleGridData.Where(x => x.StockID == stocki.StockID))
                    {
                        bun.tempImage = null;
                    }
                    StateHasChanged();
                }
            }

            await calctotals();
            StateHasChanged();
        }

        /// <summary>
        /// Applies a chosen stock to row s. Cost comes from Cost2Average when the company setting
        /// UseAvCost is true, and from Cost2 otherwise. Price comes from the stock's default price
        /// entry, or is 0 when the stock has price entries but none is the default. The company
        /// settings are fetched again on every call.
        /// </summary>
        public async Task<bool> processPartChange(Stock_Bundle s, Stock stocki, ObservableCollection<Stock_Bundle> QuoteItemsGridData)
        {
            int noworsemul = 100;
            if (s.Cost == 0 || s.Cost == null) { s.Discount = 0; }
            // we got the part from the db.
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var CompanyDefaultsOpt = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options);
            if (stocki != null)
            {
                s.UnitOfMeasureID = (int?)stocki.DimensionMeasure;
                s.StockID = stocki.StockID;
                if (CompanyDefaultsOpt.UseAvCost == true)
                {
                    s.Cost = stocki.Cost2Average;
                }
                else
                {
                    s.Cost = stocki.Cost2;
                }
            }
            else
            {
                s.Cost = s.Cost;
            }

            if (stocki != null)
            {
                if (stocki.Stock_Prices != null && stocki.Stock_Prices.Any())
                {
                    var selectedPrice = stocki.Stock_Prices.FirstOrDefault(sp => stocki.DefaultStockPriceID.HasValue && sp.StockPriceID == stocki.DefaultStockPriceID.Value);
                    s.Price = selectedPrice == null ? 0 : selectedPrice.SellingPrice;
                }
            }

            // A positive markup already on the row is kept and applied to the new cost. Example:
            // cost 40, default selling price 55 and Discount 25 give price 40 + 40 × 0.25 = 50,
            // and the recomputation below yields Discount 25 again. A row whose cost was empty
            // before the change had its Discount zeroed above, so it keeps the fetched selling
            // price.
            if (s.Discount != null)
            {
                if (s.Discount > 0)
                {
                    s.Price = s.Cost + ((s.Cost) * (s.Discount.Value / 100));
                }
            }


            // OriginalPrice records the price the part produced, before any manual edit through
            // onPriceKey.
            s.OriginalPrice = s.Price;
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;



            if (s.Cost != 0 && s.Cost != null)
            {
                if (s.Price == null) { s.Price = 0m; }
                s.Discount = Math.Round((((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost),28)*100;
            }
            else
            {
                if (s.Price == null) { s.Price = 0m; }
                if (s.Cost == null) { s.Cost = 0m; }
                s.Discount = ((s.Price - s.Cost) * noworsemul);
            }


            return true;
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
        public async void setFocusedStockAc(bool args)
        {



        }
        public async void setFocusedStockWH(bool args)
        {



        }
        public async void setFocusedStockWHB(bool args)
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

        public async void BinVChangeTo(long args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// curS is set first because setBundles reads it, and deletedData is cleared so deletions
        /// from an earlier session are not replayed by saveBundle. Rows load before the dialog is
        /// shown; then the parent is told through BundleIsOpen and the virtualized list is
        /// refreshed. Because the method is async void, callers cannot wait for the load to finish.
        /// </summary>
        public async void openDialog(Stock cur)
        {
            curS = cur;
            deletedData.Clear();
            BundleGridData.Clear();
            await setDataForPage(curS);



            await DialogObjP.ShowAsync();
            BundleIsOpen.Invoke(true);


            if (virtList !=null)

            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
        }
        private bool isNew = false;
        private string classODDEVEN;
        private String oddEven(QuickEstimateItemSelection curd)
        {
            if (curd.isEven)
            {
                return "evencss";
            }
            else
            {
                return "oddcss";
            }
        }

        public bool CanRenderDetails = false;
        /// <summary>
        /// Fetches up to 10000 stocks with every filter and the search text empty, storing them in
        /// the static _stocks list.
        /// </summary>
        private async Task loadStocksList()
        {
            await httpService.setToken();

            getStockBundleSimpleSearch getStkSearch = new getStockBundleSimpleSearch()
            {
                catID = null,
                catlistPID = null,
                catlistPSubID = null,
                MaxResults = 10000,
                priceListID = null,
                searchText = "",
                supID = null,
            };
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            _stocks = await (await _httpClient.PostAsJsonAsync("/SimpleStocksSearchBundleMini", getStkSearch, options)).Content.ReadFromJsonAsync<List<MiniStock>>(options);

        }
        private bool selDD = false;

        private int?[] selectVals;



        #endregion method

        private async void HandleValidSubmit()
        {
            Console.WriteLine("OnValidSubmit");
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        bool avoidSaveOnEnter = false;
        /// <summary>
        /// Records in avoidSaveOnEnter that the Enter key was pressed.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        public bool isLookingUp = false;

        #region Alert

        /// <summary>
        /// Static, so a single list is shared by every instance of this page.
        /// </summary>
        static List<MiniStock> _stocks = new List<MiniStock>();

        private BundlePartInvEdit bpartEdit;



        private long warehouseIDFrom = 0;
        private long warehouseIDTo = 0;

        public async void VChangeTo(long args)
        {
            warehouseIDTo = args;
            StateHasChanged();
        }

        private long fromBinID = 0;
        private long toBinID = 0;

        private int? stockAction;



        public bool AllowDrag = false;
        /// <summary>
        /// Swaps the row with the one above it. For the top row the target index is −1, and for an
        /// unknown id both indexes are −1. The list indexer then throws
        /// ArgumentOutOfRangeException, which is caught, so the spinner is hidden and the order is
        /// unchanged.
        /// </summary>
        public async void startup(MouseEventArgs args, long TQuoteItemsEditId)
        {
            await SpinnerObj.ShowAsync();
            AllowDrag = false;
            try
            {
                this.Swap(BundleGridData, BundleGridData.ToList().IndexOf(BundleGridData.FirstOrDefault(x => x.TBundleEditId == TQuoteItemsEditId)), (BundleGridData.ToList().IndexOf(BundleGridData.FirstOrDefault(x => x.TBundleEditId == TQuoteItemsEditId))) - 1);
            }
            catch (Exception)
            {
                await SpinnerObj.HideAsync();
                return;
            }
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
            await SpinnerObj.HideAsync();
            return;
        }
        /// <summary>
        /// Mirror of startup: for the bottom row the target index equals Count, and that throw is
        /// caught the same way.
        /// </summary>
        public async void startdown(MouseEventArgs args, long TQuoteItemsEditId)
        {

            await SpinnerObj.ShowAsync();
            AllowDrag = false;
            try
            {
                this.Swap(BundleGridData, BundleGridData.ToList().IndexOf(BundleGridData.FirstOrDefault(x => x.TBundleEditId == TQuoteItemsEditId)), (BundleGridData.ToList().IndexOf(BundleGridData.FirstOrDefault(x => x.TBundleEditId == TQuoteItemsEditId))) + 1);
            }
            catch (Exception)
            {
                await SpinnerObj.HideAsync();
                return;
            }
            if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
            StateHasChanged();
            await SpinnerObj.HideAsync();
            return;
        }







        /// <summary>
        /// Swaps two positions in place through the indexer and returns the same list. With an
        /// ObservableCollection, each assignment raises a Replace change notification.
        /// </summary>
        public IList<T> Swap<T>(IList<T> list, int indexA, int indexB)
        {
            T tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
            return list;
        }



        /// <summary>
        /// True while a text field inside a list item is being edited: keyPress sets it and onBlur
        /// clears it.
        /// </summary>
        private bool editingLBIInternal;

        private void keyPress()
        {

            this.setEditingLBI(true);

        }
        private void onBlur()
        {

            this.setEditingLBI(false);

        }

        public void setEditingLBI(bool args)
        {
            editingLBIInternal = args;
        }

        /// <summary>
        /// Cancels list box actions while a field inside an item is being edited.
        /// </summary>
        public void OnActionBegin(Syncfusion.Blazor.DropDowns.ActionBeginEventArgs args)
        {
            args.Cancel = editingLBIInternal;
        }

        /// <summary>
        /// The list box's own key handling is allowed only while a field is being edited, and
        /// prevented otherwise.
        /// </summary>
        private void ListBoxItemKeyDown(ListBoxKeyDownEventArgs args)
        {
            args.PreventDefaultAction = !editingLBIInternal;
        }



        /// <summary>
        /// Clicking an Add command column gives that row a fresh BundleID.
        /// </summary>
        public void OnCommandClicked(Syncfusion.Blazor.Grids.CommandClickEventArgs<Stock_Bundle> args)
        {
            if (args.CommandColumn.Title == "Add")
            {
                args.RowData.BundleID = Guid.NewGuid();
            }


        }



        /// <summary>
        /// Thumbnail counterpart of downloadImageLarge (isThumb=true). The bytes become a data URL
        /// typed image/jpg whatever FileType is, stored in tempImage, and a render follows.
        /// </summary>
        private async System.Threading.Tasks.Task downloadImage(Stock_Bundle bun, Documents args)
        {
            await httpService.setToken();
            var downResult = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + args.FileType + "&isThumb=true");  // some rest API address
            using (MemoryStream ms = new MemoryStream())
            {
                await downResult.Content.CopyToAsync(ms);  // stream copy result to memory stream
                if (downResult.Content.Headers.Where(x => x.Key == "Content-Disposition") != null)
                {
                    if (downResult.StatusCode != HttpStatusCode.NoContent)
                    {
                        string fileName = downResult.Content.Headers.ContentDisposition.FileName;
                    }
                    // now you can access filename here


                }

                if (downResult != null && ms != null)
                {
                    byte[] imageData = ms.ToArray();
                    if (imageData != null)
                    {
                        bun.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(imageData);
                    }
                    else
                    {
                        bun.tempImage = null;
                    }
                    StateHasChanged();
                }
            }
        }
        #endregion


        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// Clears the action items and units and releases the object reference created on the first
        /// render; Dispose performs the same steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _Measures.Clear();


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        public async void Dispose()
        {
            ActionItems.Clear();
            _Measures.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
