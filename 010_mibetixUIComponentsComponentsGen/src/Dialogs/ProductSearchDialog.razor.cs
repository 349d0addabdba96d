/*
 * A modal dialog for finding stock items and handing the chosen one back to its parent through
 * callback parameters. Its render tree is built in code: a Syncfusion dialog holding a search box,
 * filter drop-downs and a virtualized result list that draws each item with ProductComponent. On
 * first render it loads the company country, the supplier list, categories, price lists and the
 * enterprise flag from HTTP endpoints. Every search goes through loadStock, which posts the
 * filters, fetches an image link for each result and then replaces gridData. A shared
 * CancellationTokenSource lets a newer search or a pick cancel one still running, so older results
 * never replace newer ones.
 */
using System;

using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.IO;

using System.Linq;

using System.Net.Http;

using System.Threading;

using System.Threading.Tasks;

using System.Text.Json;

using System.Text.Json.Serialization;

using Microsoft.AspNetCore.Components;

using Microsoft.AspNetCore.Components.Forms;

using Microsoft.JSInterop;

using Syncfusion.Blazor.Buttons;

using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Inputs;

using Syncfusion.Blazor.Navigations;

using Syncfusion.Blazor.Notifications;

using Syncfusion.Blazor.Popups;

using Syncfusion.Blazor.Calendars;

using System.Linq.Expressions;

using mibetix.shared.ModelsEx;

using mibetix.shared.ModelsCore;

using mibetix.shared.ModelsAuthCore;

using System.Net.Http.Json;


using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.Data;

using System.ComponentModel;

using System.ComponentModel.DataAnnotations;

using Syncfusion.Blazor.Spinner;

using Syncfusion.Blazor.Grids;



using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.AspNetCore.Components.Web.Virtualization;

using SixLabors.ImageSharp;

using SixLabors.ImageSharp.Formats;

using SixLabors.ImageSharp.Formats.Jpeg;

using SixLabors.ImageSharp.Processing;

using mibetix.UIComponents.Components.GenericControls.TextBox;





using Document = mibetix.shared.ModelsCore.Documents;



namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Routable component that subclasses ComponentBase directly and overrides BuildRenderTree; the
    /// parent opens it by calling openDialog on a captured reference.
    /// </summary>
    [Route("/GenericDialogs/ProductSearchDialog")]
    public class ProductSearchDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Called with true when the dialog closes: from the dialog's close event, after a pick,
        /// and from the footer button.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// When true, loadStock posts to the bundle search endpoint instead of the stock one, and
        /// the New Item button is not rendered.
        /// </summary>
        [Parameter]
        public bool IsBundleItem { get; set; }

        /// <summary>
        /// Receives the item the user clicked in the result list; it is called before dialogClosed
        /// and before the dialog hides.
        /// </summary>
        [Parameter]
        public Action<MiniBrowseStock> pickStock { get; set; }

        /// <summary>
        /// Called with true and the current search text when New Item is clicked, after the dialog
        /// has been hidden.
        /// </summary>
        [Parameter]
        public Action<bool, string> newStock { get; set; }

        /// <summary>
        /// Only read by setSupplierList: when true and countryID is 1, the two extra supplier
        /// entries are left out and "Your Inventory" becomes the default.
        /// </summary>
        [Parameter]
        public bool isInvBun { get; set; }

        /// <summary>
        /// Created at the end of the first render and released by both Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<ProductSearchDialog>? ObjectReference;
        public DialogButton OkBtn = new DialogButton { Content = "Close", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public string LogoImage = "";

        public bool Checked { get; set; } = true;

        SfDialog? DialogObj;
        public string searchText = "";
        /// <summary>
        /// Captured from the render tree, so it stays null until the dialog content has rendered;
        /// each use checks for null before calling RefreshDataAsync.
        /// </summary>
        private Virtualize<MiniBrowseStock> virtList;
        /// <summary>
        /// The full result set. loadStock replaces it with a new list, and LoadParts hands all of
        /// it to the Virtualize component.
        /// </summary>
        public List<MiniBrowseStock> gridData = new List<MiniBrowseStock>();
        /// <summary>
        /// True while searchEntity runs; it disables the search and New Item buttons.
        /// </summary>
        public bool searchEn = false;

        SfSpinner? SpinnerObj
        { get; set; }

        private SfTextBox? searchBox { get; set; }


        
        

        /// <summary>
        /// Set on first render from /GetCompanyCountry before setSupplierList runs, because that
        /// method picks the entries it adds from this value.
        /// </summary>
        public long countryID = 0;


      

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// A new options object is built on every call. ReferenceHandler.Preserve reads and writes
        /// $id/$ref metadata, so the server's JSON must use the same scheme; property names match
        /// case-sensitively.
        /// </summary>
        private static JsonSerializerOptions JsonOptions()
        {
            return new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
        }

        /// <summary>
        /// Resets the results, takes a search term, shows the dialog and runs a search if there is
        /// text. If stockName is null or empty, the text from the last search is kept and reused.
        /// </summary>
        public async void openDialog(string stockName)
        {
            gridData.Clear();
            if (virtList != null)
                await virtList.RefreshDataAsync();
            StateHasChanged();
            if (stockName != null && stockName != "")
                searchText = stockName;

            // The term is first sent to /GetSimpleName; a non-empty simpleName in the reply
            // replaces it, so the search runs on the returned name rather than the raw input.
            if (searchText != "")
            {
                aiSimpleName spd = new aiSimpleName() { materialName = searchText };
                await httpService.setToken();
                var pd = await _httpClient.PostAsJsonAsync("/GetSimpleName", spd, JsonOptions());
                aiMatSimpleNameRet mat =
                    await pd.Content.ReadFromJsonAsync<aiMatSimpleNameRet>(JsonOptions());
                if (mat != null && mat.simpleName != "")
                    searchText = mat.simpleName;
            }


            // The dialog has to be shown before searching, because searchEntity and loadStock use
            // SpinnerObj and virtList, and these are captured only after the dialog content
            // renders.
            await DialogObj.ShowAsync(true);
            if (searchText != "" && searchText != null)
            {

                // Waits 300 ms after showing the dialog, then runs the full search with the
                // spinner.
                await Task.Delay(300);
                await searchEntity();
            }
            await searchBox.FocusOutAsync();
            StateHasChanged();
        }
        public bool searching = false;

        /// <summary>
        /// Shared by every search path. loadStock swaps in a new source for each request, and
        /// anything that starts or ends a search calls Cancel on the current one.
        /// </summary>
        public CancellationTokenSource? source;

        /// <summary>
        /// Hides the dialog first, then passes the typed text to newStock so the parent can start
        /// creating an item with that name.
        /// </summary>
        public async void openCreateStock(MouseEventArgs args)
        {
            await DialogObj.HideAsync();
            newStock.Invoke(true,searchText);
        }

        public async void searchBoxCreated()
        {
        }



        /// <summary>
        /// Cancels any search still running, so a late reply cannot reload the list after the pick,
        /// then reports the item and closes the dialog.
        /// </summary>
        public async void pickedItem(MiniBrowseStock args)
        {
            if (source != null)
                source.Cancel();
            pickStock.Invoke(args);
            dialogClosed.Invoke(true);
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// Bound to the dialog's OnClose event, so it also runs when the dialog is closed by its
        /// close icon.
        /// </summary>
        public async void closedD()
        {
            dialogClosed.Invoke(true);
        }
        /// <summary>
        /// Button-driven search. It runs only while a supplier entry is selected; with none
        /// selected (for example after the drop-down's clear button), it empties the results
        /// instead. Any exception resets searchEn and hides the spinner, and nothing is rethrown.
        /// </summary>
        public async Task searchEntity()
        {
            try
            {
                if (source != null)
                    source.Cancel();
                if (selSupplier != null)
                {
                    
                    searchEn = true;
                    StateHasChanged();
                    if (SpinnerObj != null)
                        await SpinnerObj.ShowAsync();

                    // A null text is normalised to empty before it is posted as the search filter.
                    if (searchText == null)
                        searchText = "";
                    await loadStock();

                    searchEn = false;
                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                }
                else
                {
                    searchEn = false;
                    gridData.Clear();
                    if (virtList != null)
                        await virtList.RefreshDataAsync();
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                searchEn = false;
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
            }

        }

        /// <summary>
        /// Search without spinner or searchEn handling. Unlike searchEntity, it calls loadStock
        /// even when selSupplier is null.
        /// </summary>
        public async Task searchEntityLive()
        {


            if (searchText == null)
                searchText = "";

            await loadStock();
        }

        /// <summary>
        /// Each of the set* loaders refreshes the token, fetches a list and wraps it in a new
        /// ObservableCollection that a drop-down binds to.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", JsonOptions());
            _Categories = new ObservableCollection<StockCategory>(result);

        }

        public async Task setListCategories()
        {
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<StockListCategory>>("/GetStockListCategory", JsonOptions());
            _StockListCategory = new ObservableCollection<StockListCategory>(result);

        }

        /// <summary>
        /// Does nothing until a list category is chosen. The chosen ID is sent as the catID query
        /// value, e.g. category 7 requests /GetStockListSubCategory?catID=7.
        /// </summary>
        public async Task setListSubCategories()
        {
            if (selStockListCat != null)
            {
                await httpService.setToken();
                var result = await
                    _httpClient.GetFromJsonAsync<List<StockListSubCategory>>("/GetStockListSubCategory?catID=" + selStockListCat.Value.ToString(), JsonOptions());
                _StockListSubCategory = new ObservableCollection<StockListSubCategory>(result);


            }
        }

        private async Task<string >processMitre10()
        {
                return "";
        }

        /// <summary>
        /// Builds the supplier drop-down: up to 100 suppliers from the server, with fixed entries
        /// inserted at the front, then selects a default. The entry with ID 2147483645 is labelled
        /// "Your Inventory"; loadStock later sends it as no supplier filter.
        /// </summary>
        public async Task setSupplierList()
        {
            await httpService.setToken();
            var companyJson = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", JsonOptions());
            supSearchOnInv args = new supSearchOnInv() { id = -1, MaxResults = 100, searchText = null };
            await httpService.setToken();
            var pdx = await _httpClient.PostAsJsonAsync("/SimpleSupplierSearchOnlyInvMini", args, JsonOptions());
            List<MiniCustomer> sups = await
                pdx.Content.ReadFromJsonAsync<List<MiniCustomer>>(JsonOptions());

            _stockSupPriceList = new ObservableCollection<MiniCustomer>(sups);
            // With countryID 1 and isInvBun false, the list starts as "Your Inventory"
            // (2147483645), then entries with IDs Int32.MaxValue (2147483647) and 2147483646,
            // followed by the server rows, and Int32.MaxValue is selected. In every other case
            // only "Your Inventory" is inserted and selected.
            if (countryID == 1)
            {
                // countx is the insertion index, so each fixed entry goes after the one inserted
                // before it.
                int countx = 0;
                MiniCustomer invAll = new MiniCustomer();
                invAll.CustomerName = "Your Inventory";
                invAll.CustomerID = 2147483645;
                _stockSupPriceList.Insert(countx, invAll);
                countx++;
                if (!isInvBun)
                {
                    MiniCustomer bunnings = new MiniCustomer();
                    bunnings.CustomerName = "Bunnings";
                    bunnings.CustomerID = Int32.MaxValue;
                    _stockSupPriceList.Insert(countx, bunnings);
                    countx++;
                    MiniCustomer mitre10 = new MiniCustomer();
                    mitre10.CustomerName = "Mitre10";
                    mitre10.CustomerID = 2147483646;
                    _stockSupPriceList.Insert(countx, mitre10);
                    countx++;
                    selSupplier = Int32.MaxValue;
                }
                else
                    selSupplier = 2147483645;
                

               
            }
            else
            {

                int countx = 0;
                MiniCustomer invAll = new MiniCustomer();
                invAll.CustomerName = "Your Inventory";
                invAll.CustomerID = 2147483645;
                _stockSupPriceList.Insert(countx, invAll);
                countx++;

                selSupplier = 2147483645;
            }
            
        }

        /// <summary>
        /// Current filter selections. They are bound two-way to the drop-downs and copied into each
        /// search request by loadStock.
        /// </summary>
        public int? selStockCat { get; set; }
        public int? selStockListCat { get; set; }
        public int? selStockListSubCat { get; set; }
        public int? selStockPriceList { get; set; }
        public int? selSupplier { get; set; }



        /// <summary>
        /// The four drop-down change handlers cancel the running search and start a new one with
        /// the new selection. The new search is not awaited, so the handler returns at once.
        /// </summary>
        private async void onValueChangePL(ChangeEventArgs<int?, StockPriceList> args) 
        {
            if (source != null)
                source.Cancel();
            searchEntity();
            StateHasChanged();
        }

        private async void onValueChangeSLC(ChangeEventArgs<int?, StockListCategory> args)
        {
            if (source != null)
                source.Cancel();
            // The search starts before the sub-category list reloads. The sub-category chosen for
            // the previous category is cleared first, so it is not sent in this search.
            selStockListSubCat = null;
            searchEntity();
            await setListSubCategories();
            StateHasChanged();
        }

        private async void onValueChangeSLSC(ChangeEventArgs<int?, StockListSubCategory> args)
        {
            if (source != null)
                source.Cancel();
            searchEntity();
            StateHasChanged();
        }



        private async void onValueChangeS(ChangeEventArgs<int?, MiniCustomer> args)
        {
            if (source != null)
                source.Cancel();
            searchEntity();
            StateHasChanged();
        }





        /// <summary>
        /// Copies the typed value into searchText and starts a live search on each change without
        /// waiting for it.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            string value = args.Value;
            searchText = args.Value;

            searchEntityLive();

        }

        private async void searchChanged(ChangeEventArgs args)
        {
            string value = (string)args.Value;


        }

        /// <summary>
        /// Runs a live search after a key is released.
        /// </summary>
        private async void searchChangedk(KeyboardEventArgs args)
        {
            await searchEntityLive();

        }

        /// <summary>
        /// Looks up the stock's image document and, if there is one, stores its storage link on the
        /// item. An item with StockID 0 returns false and makes no request.
        /// </summary>
        public async Task<bool> thumbImage(MiniBrowseStock args)
        {
            if (args.StockID != 0)
            {
                await httpService.setToken();
                Document Doc = await _httpClient.GetFromJsonAsync<Document>("/getStockImage?stockID=" + args.StockID.ToString(), JsonOptions());
                if (Doc != null)
                {
                    await downloadImage(args, Doc);
                    return true;

                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Asks storage for a link to the document's file and writes it to min.imageData. The file
        /// name joins the document ID and file type, e.g. DocumentID 42 with FileType ".jpg" gives
        /// "42.jpg".
        /// </summary>
        private async Task<bool> downloadImage(MiniBrowseStock min, Document args)
        {
            await httpService.setToken();
            var p5d = await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink",
                new docsDataRetTestLinkData
                {
                    fileName = args.DocumentID.ToString() + args.FileType,
                    isThumb = false

                }, JsonOptions());

            docsDataRetTestLink docPdURL = await p5d.Content.ReadFromJsonAsync<docsDataRetTestLink>(JsonOptions());

            min.imageData = docPdURL.link;

            return true;
        }


        public async Task setPriceLists()
        {
            await httpService.setToken();
            var priceLists = await _httpClient.GetFromJsonAsync<List<StockPriceList>>("/GetBothStockPrices", JsonOptions());
            _StockPriceLists = new ObservableCollection<StockPriceList>(priceLists);
        }

        /// <summary>
        /// Single search routine used by every path. It builds the filter request, posts it,
        /// fetches an image link for each row in turn (two requests per row), then publishes the
        /// list. It returns false on any exception, including cancellation, after clearing the
        /// searching flag.
        /// </summary>
        public async Task<bool> loadStock()
        {
            try
            {
                searching = true;
                StateHasChanged();
                List<MiniBrowseStock> tempds = new List<MiniBrowseStock>();
                int? selSup = selSupplier;
                
                // "Your Inventory" (2147483645) is sent as a null supplier ID, so the server
                // applies no supplier filter for it.
                if (selSup == 2147483645)
                    selSup = null;
                
                if (IsBundleItem == false)
                {

                    await httpService.setToken();
                    // Cancelling the previous source before creating a new one means only the
                    // newest search holds a live token.
                    if (source != null)
                        source.Cancel();
                    source = new CancellationTokenSource();
                    var cliCan = source.Token;
                    getStockSimpleSearch gb = new getStockSimpleSearch()
                    {
                        catID = selStockCat,
                        catlistPID = selStockListCat,
                        catlistPSubID = selStockListSubCat,
                        curStockforaltID = null,
                        MaxResults = 10,
                        priceListID = selStockPriceList,
                        searchText = searchText,
                        supID = selSup
                    };
                    // The token is passed only to the POST. The reply body and the image lookups
                    // are not cancelled by it, so the explicit check below is what stops a
                    // superseded search.
                    var p5d = await _httpClient.PostAsJsonAsync("/SimpleStocksSearchBrowseMini",
                        gb, JsonOptions(), cliCan);
                    tempds = await p5d.Content.ReadFromJsonAsync<List<MiniBrowseStock>>(JsonOptions());


                    foreach (MiniBrowseStock mini in tempds)
                    {
                        await thumbImage(mini);
                    }
                    // If a newer search or a pick cancelled this one while images were loading,
                    // this throws into the catch, and gridData keeps whatever the newer search
                    // sets.
                    cliCan.ThrowIfCancellationRequested();
                }
                else
                {
                    await httpService.setToken();
                    if (source != null)
                        source.Cancel();
                    source = new CancellationTokenSource();
                    var cliCan = source.Token;
                    getStockBundleSimpleSearch gb = new getStockBundleSimpleSearch()
                    {
                        catID = selStockCat,
                        catlistPID = selStockListCat,
                        catlistPSubID = selStockListSubCat,
                        MaxResults = 10,
                        priceListID = selStockPriceList,
                        searchText = searchText,
                        supID = selSup
                    };
                    var p5d = await _httpClient.PostAsJsonAsync("/SimpleStocksSearchBrowseBundleMini",
                        gb, JsonOptions(), cliCan);
                    tempds = await p5d.Content.ReadFromJsonAsync<List<MiniBrowseStock>>(JsonOptions());


                    foreach (MiniBrowseStock mini in tempds)
                    {
                        await thumbImage(mini);
                    }
                    cliCan.ThrowIfCancellationRequested();
                }


                // The list is replaced only after all image links are set, so items are never
                // drawn without their image data.
                gridData = tempds;
                if (virtList != null)
                    await virtList.RefreshDataAsync();
                searching = false;
                StateHasChanged();
            }
            catch(Exception ex)
            {
                // On failure the Virtualize list is still refreshed and the searching flag
                // cleared, so the drop-downs become enabled again; the existing gridData is left
                // as it was.
                if (virtList != null)
                    await virtList.RefreshDataAsync();
                searching = false;
                StateHasChanged();



                return false;
            }

            return true;

        }
        /// <summary>
        /// Ignores the request's StartIndex and Count and always returns the whole gridData, with
        /// its count as the total size.
        /// </summary>
        private async ValueTask<ItemsProviderResult<MiniBrowseStock>> LoadParts(ItemsProviderRequest request)
        {
            return new ItemsProviderResult<MiniBrowseStock>(gridData, gridData.Count());

        }


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Decodes the bytes in any format ImageSharp detects and re-encodes them as JPEG at
        /// quality 90. The width argument is not read; the resize and crop use the image's own
        /// width and height. After SaveAsJpeg the stream position is at the end, so a reader must
        /// reset Position before reading.
        /// </summary>
        public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
        {

            MemoryStream newImage = new MemoryStream();

            using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out IImageFormat format))
            {
                var ro = new ResizeOptions();


                var maxWidth = image.Width;
                var maxHeight = image.Height;





                image.Mutate(i => i.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))
                                            .Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))));



                     var encoder = new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = 90 };
                  image.SaveAsJpeg(newImage, encoder);

            }

            return newImage;
        }
        /// <summary>
        /// The footer's Cancel button is wired to this: it awaits the hide, then calls dialogClosed
        /// only if a handler is set.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            if (dialogClosed != null)
                dialogClosed(true);
        }


        /// <summary>
        /// Hides the dialog without calling dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
            
        }

        protected override async Task OnInitializedAsync()
        {
        }
        public string compname = "";
        

        public ObservableCollection<StockCategory> _Categories { get; set; } = new ObservableCollection<StockCategory>();

        public ObservableCollection<StockListCategory> _StockListCategory { get; set; } = new ObservableCollection<StockListCategory>();

        public ObservableCollection<StockListSubCategory> _StockListSubCategory { get; set; } = new ObservableCollection<StockListSubCategory>();


        public ObservableCollection<StockPriceList> _StockPriceLists { get; set; } = new ObservableCollection<StockPriceList>();

        public ObservableCollection<MiniCustomer> _stockSupPriceList { get; set; } = new ObservableCollection<MiniCustomer>();


        /// <summary>
        /// Key-up handler for the search box. Only Enter or NumpadEnter runs a search, and it goes
        /// straight to loadStock, so it skips the selSupplier check and the searchEn flag that
        /// searchEntity applies. An exception only hides the spinner.
        /// </summary>
        public async void ketdown(KeyboardEventArgs args)
        {
            try
            {
                if (args.Code == "Enter" || args.Code == "NumpadEnter")
                {
                    await SpinnerObj.ShowAsync();

                    if (searchText == null)
                        searchText = "";
                    await loadStock();

                    await SpinnerObj.HideAsync();
                }
            }
            catch (Exception ex)
            {
                await SpinnerObj.HideAsync();

            }
        }
        /// <summary>
        /// One-time data load after the first render. The country must come first because
        /// setSupplierList depends on it. setListSubCategories loads nothing here unless a list
        /// category is already selected.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
           

            if (firstRender)
            {

                await httpService.setToken();
                var country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", JsonOptions());
                countryID = country.CountryID;


                await setSupplierList();

                await setCategories();

                await setListCategories();

                await setListSubCategories();

                await setPriceLists();

                await httpService.setToken();
                compname = await _httpClient.GetStringAsync("/GetCatalog");

                bool isenterprise = new bool();
                await httpService.setToken();
                isenterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", JsonOptions());
                _isEnterprise = isenterprise;

                // Created last, after all loads; if any request above throws, no reference is
                // created.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        public bool _isEnterprise;
        public async void DisposeOld()
        {

            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        /// <summary>
        /// Cancels any running search so its reply is dropped, then releases the .NET object
        /// reference. Dispose does the same.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (source != null)
                source.Cancel();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        public void Dispose()
        {
            if (source != null)
                source.Cancel();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

     .SearchOperationsBrowse {
            background: transparent !important;
    margin-top: 4px;
        }


    tempInvis {
        visibility: hidden;
    }

    .overlaybg {
        background-color: #42424299 !important;
        height: 110%;
        position: fixed;
    }

    .DialogClassBR {
        max-width: 600px;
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
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }
    td {
        padding: 4px;
    }
</style>";

        /// <summary>
        /// Outer markup is a wrapper div holding a modal dialog that starts hidden (Visible false)
        /// at z-index 1200, followed by the inline style block. The dialog instance is captured
        /// into DialogObj, which openDialog and the close handlers use.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderFragment dialogContent = BuildDialogContent;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetViewImageDialog");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "Height", "800px");
            builder.AddAttribute(5, "ZIndex", 1200d);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            builder.AddAttribute(9, "ChildContent", dialogContent);
            builder.AddComponentReferenceCapture(10, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(11, DialogStyles);
        }

        /// <summary>
        /// Fills the dialog: an OnClose hook to closedD, the header and search-content templates,
        /// one footer button, and a position of centred and top.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder dialog)
        {
            RenderFragment header = title =>
                title.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Browse Items</div> ");
            RenderFragment searchContent = BuildSearchContent;
            RenderFragment dialogButtons = buttons =>
            {
                buttons.OpenComponent<DialogButton>(0);
                buttons.AddAttribute(1, "Content", "Cancel");
                buttons.AddAttribute(2, "CssClass", "e-warning e-outline ml-2 mt-2");
                buttons.AddAttribute(3, "IsPrimary", false);
                buttons.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                buttons.CloseComponent();
            };

            dialog.OpenComponent<DialogEvents>(0);
            dialog.AddAttribute(1, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, closedD));
            dialog.CloseComponent();

            dialog.OpenComponent<DialogTemplates>(2);
            dialog.AddAttribute(3, "Header", header);
            dialog.AddAttribute(4, "Content", searchContent);
            dialog.CloseComponent();

            dialog.OpenComponent<DialogButtons>(5);
            dialog.AddAttribute(6, "ChildContent", dialogButtons);
            dialog.CloseComponent();

            dialog.OpenComponent<DialogPositionData>(7);
            dialog.AddAttribute(8, "X", "center");
            dialog.AddAttribute(9, "Y", "top");
            dialog.CloseComponent();
        }

        /// <summary>
        /// Lays out the spinner, the search row, the filter row and the result list. Which controls
        /// appear depends on IsBundleItem, selSupplier, selStockListCat and _isEnterprise at render
        /// time.
        /// </summary>
        private void BuildSearchContent(RenderTreeBuilder content)
        {
            RenderFragment spinnerContent = spinner =>
            {
                RenderFragment loaderTemplate = template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                };
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", loaderTemplate);
                spinner.CloseComponent();
            };

            content.OpenComponent<SfSpinner>(0);
            content.AddAttribute(1, "Size", "80");
            content.AddAttribute(2, "CssClass", "e-spin-overlay overlaybg");
            content.AddAttribute(3, "ChildContent", spinnerContent);
            content.AddComponentReferenceCapture(4, value => SpinnerObj = (SfSpinner)value);
            content.CloseComponent();

            // Used as ValueExpression together with Value and ValueChanged below, which together
            // act as a two-way binding of the text box to searchText.
            Expression<Func<string>> searchTextExpression = () => searchText;

            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "row ml-1 mb-2");

            content.OpenElement(7, "div");
            content.OpenComponent<SfTextBox>(8);
            content.AddAttribute(9, "Width", "200px");
            content.AddAttribute(10, "Placeholder", "Search");
            content.AddAttribute(11, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, ketdown));
            content.AddAttribute(12, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, searchChanged));
            content.AddAttribute(13, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            content.AddAttribute(14, "CssClass", "SearchOperationsBrowse");
            content.AddAttribute(15, "ShowClearButton", true);
            content.AddAttribute(16, "Value", searchText);
            content.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchText = value));
            content.AddAttribute(18, "ValueExpression", searchTextExpression);
            content.AddComponentReferenceCapture(19, value => searchBox = (SfTextBox)value);
            content.CloseComponent();
            content.CloseElement();

            RenderFragment searchIcon = icon =>
                icon.AddMarkupContent(0, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");

            content.OpenElement(20, "div");
            content.AddAttribute(21, "title", "Search using entered text");
            content.OpenComponent<SfButton>(22);
            content.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            content.AddAttribute(24, "Disabled", searchEn);
            content.AddAttribute(25, "CssClass", "mb-1 mt-1 ml-1");
            content.AddAttribute(26, "IsPrimary", true);
            content.AddAttribute(27, "ChildContent", searchIcon);
            content.CloseComponent();
            content.CloseElement();

            // New Item is offered only for non-bundle searches with "Your Inventory" selected.
            if (!IsBundleItem && selSupplier == 2147483645)
            {
                content.OpenElement(28, "div");
                content.OpenComponent<SfButton>(29);
                content.AddAttribute(30, "Content", "New Item");
                content.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openCreateStock));
                content.AddAttribute(32, "Disabled", searchEn);
                content.AddAttribute(33, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                content.AddAttribute(34, "type", "button");
                content.AddAttribute(35, "CssClass", "e-link e-outline ml-2 mt-1");
                content.CloseComponent();
                content.CloseElement();
            }
            content.CloseElement();

            content.OpenElement(36, "div");
            content.AddAttribute(37, "class", "row ml-1");

            content.OpenElement(38, "div");
            AddFilterDropDown<MiniCustomer>(content, 39, "_proddSDD4", "Price List", _stockSupPriceList,
                selSupplier, value => selSupplier = value, () => selSupplier, onValueChangeS,
                "CustomerID", "CustomerName");
            content.CloseElement();

            // Category, sub-category and price-list filters only appear for "Your Inventory".
            // Their stored values stay as they were while another supplier is selected, and
            // loadStock still sends them.
            if (selSupplier == 2147483645)
            {
                content.OpenElement(40, "div");
                content.AddAttribute(41, "class", "col");
                content.AddAttribute(42, "style", "margin-left: -10px;");
                AddFilterDropDown<StockListCategory>(content, 43, "_proddSDD3", "Category", _StockListCategory,
                    selStockListCat, value => selStockListCat = value, () => selStockListCat, onValueChangeSLC,
                    "StockCategoryID", "Name");
                content.CloseElement();

                // The sub-category list appears only after a category is chosen, matching
                // setListSubCategories, which loads nothing without one.
                if (selStockListCat.HasValue)
                {
                    content.OpenElement(44, "div");
                    content.AddAttribute(45, "class", "col mr-2");
                    AddFilterDropDown<StockListSubCategory>(content, 46, "_proddSDD2", "Sub Category", _StockListSubCategory,
                        selStockListSubCat, value => selStockListSubCat = value, () => selStockListSubCat, onValueChangeSLSC,
                        "StockCategoryID", "Name");
                    content.CloseElement();
                }

                if (_isEnterprise)
                {
                    content.OpenElement(47, "div");
                    content.AddAttribute(48, "class", "col mr-2");
                    content.AddAttribute(49, "style", "margin-left: -10px;");
                    AddFilterDropDown<StockPriceList>(content, 50, "_proddSDD1", "Price List", _StockPriceLists,
                        selStockPriceList, value => selStockPriceList = value, () => selStockPriceList, onValueChangePL,
                        "StockPriceListID", "PriceListName");
                    content.CloseElement();
                }
            }
            content.CloseElement();

            ItemsProviderDelegate<MiniBrowseStock> itemsProvider = LoadParts;
            Action<MiniBrowseStock> pickItem = pickedItem;
            RenderFragment<PlaceholderContext> placeholder = context => text =>
                text.AddMarkupContent(0, "Search above for items");
            RenderFragment<MiniBrowseStock> itemContent = item => product =>
            {
                product.OpenComponent<ProductComponent>(0);
                product.AddAttribute(1, "dataPass", item);
                product.AddAttribute(2, "pickItemRet", pickItem);
                product.CloseComponent();
            };

            content.OpenElement(51, "div");
            content.AddAttribute(52, "style", "height:auto");
            // The no-results message is hidden while a search runs, so it does not flash between
            // clearing and loading.
            if (gridData != null && gridData.Count < 1 && !searching)
            {
                content.AddMarkupContent(53, "<div class=\"ml-1 mt-4\" style=\"font-size:larger; color:white; text-align:center\">\n                        No results, enter text in above search box and click the magnifying glass.</div>");
            }
            // The result list gets its data through LoadParts. Changes to gridData show up only
            // after RefreshDataAsync is called on the captured virtList.
            content.OpenComponent<Virtualize<MiniBrowseStock>>(54);
            content.AddAttribute(55, "ItemsProvider", itemsProvider);
            content.AddAttribute(56, "OverscanCount", 100);
            content.AddAttribute(57, "Placeholder", placeholder);
            content.AddAttribute(58, "ItemContent", itemContent);
            content.AddComponentReferenceCapture(59, value => virtList = (Virtualize<MiniBrowseStock>)value);
            content.CloseComponent();
            content.CloseElement();
        }

        /// <summary>
        /// Renders one Syncfusion int? drop-down for a filter. OpenRegion gives the drop-down its
        /// own sequence numbers, so the attribute numbers 0–14 inside can repeat across calls while
        /// callers pass different outer numbers (39, 43, 46, 50). The drop-down is disabled while
        /// searching is true. setValue writes the selection back, and valueChange starts the search
        /// for it.
        /// </summary>
        private void AddFilterDropDown<TItem>(RenderTreeBuilder builder, int sequence, string id, string placeholder,
            IEnumerable<TItem> dataSource, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression,
            Action<ChangeEventArgs<int?, TItem>> valueChange, string valueField, string textField)
        {
            RenderFragment childContent = settings =>
            {
                settings.OpenComponent<DropDownListEvents<int?, TItem>>(0);
                settings.AddAttribute(1, "ValueChange", EventCallback.Factory.Create(this, valueChange));
                settings.CloseComponent();
                settings.OpenComponent<DropDownListFieldSettings>(2);
                settings.AddAttribute(3, "Value", valueField);
                settings.AddAttribute(4, "Text", textField);
                settings.CloseComponent();
            };

            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<int?, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "Enabled", !searching);
            builder.AddAttribute(3, "AllowFiltering", false);
            builder.AddAttribute(4, "Readonly", false);
            builder.AddAttribute(5, "ID", id);
            builder.AddAttribute(6, "ShowClearButton", true);
            builder.AddAttribute(7, "Width", "calc(99%)");
            builder.AddAttribute(8, "FloatLabelType", FloatLabelType.Auto);
            builder.AddAttribute(9, "Placeholder", placeholder);
            builder.AddAttribute(10, "DataSource", dataSource);
            builder.AddAttribute(11, "Value", value);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.AddAttribute(13, "ValueExpression", valueExpression);
            builder.AddAttribute(14, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

    }
}
