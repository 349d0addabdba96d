/*
 * A Blazor component that lists the traceable inventory items of one stock record, each with a
 * thumbnail image, and lets the user create, edit or delete them. setDataForPage fetches the Stock
 * by ID and hands it to setDataSources, which stores it in PageData and calls getTraceItems.
 * getTraceItems calls setTraceableItems to rebuild GridData from the server, then fetches each
 * item's image document and thumbnail. The search text and date range are written to local storage
 * when they change and read back on first render. Detail and image dialogs are opened only after a
 * render flag is raised and the component has re-rendered.
 */
using mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Inputs;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsEx;
using sharedAuth = mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsAuthCore;
using System.Net;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.DropDowns;
using Blazored.LocalStorage;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryTraceablePage")]
    public partial class InventoryTraceablePage : IDisposable, IAsyncDisposable
    {
        #region Globalvariables
        /// <summary>
        /// Empty until the first render, which replaces it with a single "Search" entry.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Created once on first render and released by either dispose method.
        /// </summary>
        private Microsoft.JSInterop.DotNetObjectReference<InventoryTraceablePage> ObjectReference;
        #endregion

        /// <summary>
        /// Replaced with a new collection on every load in setTraceableItems, so each item's
        /// tempImage thumbnail is set on objects in the current collection.
        /// </summary>
        public ObservableCollection<Warehouse_Bin_TraceableItems> GridData { get; set; }
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        [CascadingParameter(Name = "renameFields")] List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Copied into _isEditing each time parameters are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        /// <summary>
        /// Called by exvisCheckChanged with the checkbox value and PanelGUID.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; }
        [Inject] IFileReaderService fileReaderService { get; set; }
        [Parameter] public string PanelGUID { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Checkbox list whose checked rows MoreClick reads for bulk delete.
        /// </summary>
        private SfListView<Warehouse_Bin_TraceableItems> traceGrid;
        public bool firstNameField { get; set; } = false;

        #region Classvariables
        public Stock PageData { get; set; }
        public bool isVisEx { get; set; } = false;
        public string searchName { get; set; }
        InventoryTraceableDetailsPage inventoryTraceableDetailsPage;
        private bool DlgVisible = false;
        /// <summary>
        /// Raised before the traceable-details dialog is opened and lowered again when that dialog
        /// reports it has closed.
        /// </summary>
        public bool renderTrace = false;
        public bool isLookingUp = false;
        public bool CanRenderDetails = false;
        private bool selDD = false;
        private bool isPressing = false;
        /// <summary>
        /// Filled by loadActionList on first render, and its entry text is matched exactly in
        /// MoreClick.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        #endregion
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        /// <summary>
        /// Has the same body as DisposeAsync, so whichever one the framework calls, the list data
        /// is cleared and the JS object reference is released.
        /// </summary>
        public void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            ObjectReference?.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            ObjectReference?.Dispose();
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region Initializations
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Ignores its argument and always forwards true to the parent callback, which must be set
        /// or Invoke throws.
        /// </summary>
        public void fieldUpdated(bool arg)
        {

            fieldUpdatedCasc.Invoke(true);
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        SfCheckBox<bool?> expanderCheckbox;
        bool isdisab = false;
        /// <summary>
        /// Returns an attribute map holding "disabled" = true when the user lacks the EditStock
        /// permission, and an empty map otherwise, so it can be splatted onto inputs either way.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> htmlattribute = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                htmlattribute.Add("disabled", true);
            }
            return htmlattribute;
        }

        #endregion
        ViewImageDialog imageLarger;
        [Parameter] public bool ExpanderChangedd { get; set; } = false;
        [Parameter] public long selContact { get; set; } = 0;
        SfTextBox searchBox;
        /// <summary>
        /// Raised by largerImage before the full-size image dialog is used.
        /// </summary>
        public bool canRenderImage = false;
        /// <summary>
        /// The default range runs from one year ago to tomorrow. Saved values from local storage
        /// replace these defaults on first render.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        AlertDialog AlertDialogs;

        #region ImageHandling
        /// <summary>
        /// Opens the full-size image for one item in three steps: it raises canRenderImage and
        /// re-renders, waits one second so the render can finish before imageLarger is used, and
        /// then asks the server for the item's image document.
        /// </summary>
        public async void largerImage(Warehouse_Bin_TraceableItems args)
        {
            canRenderImage = true;

            // Refresh the UI
            await InvokeAsync(StateHasChanged);

            await Task.Delay(1000);

                        await httpService.setToken();


            var cts = new CancellationTokenSource();
            traceStockImgData dat = new traceStockImgData();
            dat.stockID = PageData.StockID;
            dat.WhBinTraceableItemId = args.WhBinTraceableItemId;
            // Property names are matched case-sensitively, and Preserve makes the serializer write
            // and read $id/$ref reference metadata, so the server side has to use the same
            // convention.
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            // The body sent is the current stock ID plus this item's ID. A null result means no
            // image document, and then no dialog is opened.
            var docs = await (await _httpClient.PostAsJsonAsync("/getTraceStockImage", dat, _options, cancellationToken: cts.Token)).Content.ReadFromJsonAsync<Documents>(_options);
            if (docs != null)
            {
                await downloadImageLarge(args, docs);
            }

        }
        /// <summary>
        /// Downloads the full-size image, not the thumbnail, and hands the raw bytes to the image
        /// dialog.
        /// </summary>
        private async Task downloadImageLarge(Warehouse_Bin_TraceableItems bun, Documents args)
        {
               await httpService.setToken();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The storage file name is the document ID with ".jpg" appended, and isThumb=false
            // selects the full-size file.
            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID + ".jpg&isThumb=false");

            using (MemoryStream ms = new MemoryStream())
            {
                await result.Content.CopyToAsync(ms);
                // The Content-Disposition file name is read into a local variable only. Nothing
                // later uses it.
                if (result.Content.Headers.Any(x => x.Key == "Content-Disposition") && result.StatusCode != HttpStatusCode.NoContent)
                {
                    var filename = result.Content.Headers.ContentDisposition.FileName;
                }
                if (result != null && ms != null)
                {
                    var img = ms.ToArray();
                    if (img != null)
                    {
                        // The dialog gets the byte array itself and not a data URI.
                        imageLarger.openDialog(img);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named property and raises both
        /// field-changed and validation-state-changed on the given EditContext. A null field name
        /// does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldID2 = new FieldIdentifier(PageData, fieldN);
                if (fieldID2.FieldName != null && fieldID2.Model != null)
                {
                    args.NotifyFieldChanged(fieldID2);

                    args.NotifyValidationStateChanged();

                }
            }
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        private async void gridFailure(FailureEventArgs args)
        {

        }

        public void OnActionBegin(ActionEventArgs<ChangeLog> args)
        {

        }
        /// <summary>
        /// Sets avoidSaveOnEnter when Enter is pressed. The flag is never reset inside this class.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        private bool avoidSaveOnEnter = false;
        /**Event called when page loads its inital markup*/





        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Downloads the thumbnail of a document and stores it on that document's tempImage as a
        /// data URI, then re-renders.
        /// </summary>
        private async Task downloadImage(Documents args)
        {
            await httpService.setToken();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID + ".jpg&isThumb=true");

            using (MemoryStream ms = new MemoryStream())
            {
                await result.Content.CopyToAsync(ms);
                if (result.Content.Headers.Any(x => x.Key == "Content-Disposition") && result.StatusCode != HttpStatusCode.NoContent)
                {
                    var filename = result.Content.Headers.ContentDisposition.FileName;
                }
                if (result != null && ms != null)
                {
                    var img = ms.ToArray();
                    if (img != null)
                    {
                        string imageBase64Data = Convert.ToBase64String(img);
                        // For example, the bytes FF D8 become "data:image/jpg;base64,/9g=", which
                        // an img src can show directly.
                        args.tempImage = string.Format("data:image/jpg;base64,{0}", imageBase64Data);
                    }
                    StateHasChanged();
                }
            }

        }
        /// <summary>
        /// Adds the single bulk action. It runs on first render only, so the list does not collect
        /// duplicates.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete Traceable Inventory" });
        }

        /// <summary>
        /// Opens the details dialog in create mode. renderTrace is raised and a render requested,
        /// then a one-second pause lets that render finish before inventoryTraceableDetailsPage is
        /// used.
        /// </summary>
        public async void CreateTraceableDetails(MouseEventArgs args)
        {
            renderTrace = true;

            // Refresh the UI
            await InvokeAsync(StateHasChanged);

            await Task.Delay(1000);
            // Passing null as the item opens the dialog for a new item against the current stock.
            inventoryTraceableDetailsPage.openDialog(null, PageData);
        }
        public async void ViewTransferHistoryDetails(MouseEventArgs args)
        {

        }
        public async void CreateTransferDetails(MouseEventArgs args)
        {
            if (PageData.StockType != 1 && PageData.StockType != 2 && PageData.StockType != 3)
            {

            }
        }
        #region AdditionalDetails
        /// <summary>
        /// Callback from the details dialog. It reloads the list so the new item appears.
        /// </summary>
        public async void InventoryTraceableDetailsPageDialogCreatedAlert(bool args)
        {
            await getTraceItems();
            StateHasChanged();
        }
        /// <summary>
        /// Reloads the list before lowering renderTrace, so the refreshed items are in place when
        /// the dialog leaves the render.
        /// </summary>
        public async void InventoryTraceableDetailsPageDialogClosedAlert(bool args)
        {
            await getTraceItems();
            renderTrace = false;
            StateHasChanged();


        }
        #endregion
        /// <summary>
        /// Opens the details dialog in edit mode. It fetches the item again by ID so the dialog
        /// works on server data and not on the list row.
        /// </summary>
        private async void editTraceable(Warehouse_Bin_TraceableItems args)
        {
            await httpService.setToken();


            var cts = new CancellationTokenSource();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // A failed or non-success request throws here, and the exception escapes this async
            // void method.
            var whb = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>("/GetTraceableItemById?id=" + args.WhBinTraceableItemId, _options, cts.Token);
            renderTrace = true;

            // Refresh the UI
            await InvokeAsync(StateHasChanged);

            await Task.Delay(1000);
            inventoryTraceableDetailsPage.openDialog(whb, PageData);
        }

        /// <summary>
        /// Reloads the list. The refresh flag is not read.
        /// </summary>
        public async void priceCreated(bool refresh)
        {
            await getTraceItems();
        }
        /// <summary>
        /// Deletes one item by posting the current stock together with the item. The server answers
        /// false when the item is in use.
        /// </summary>
        public async void deleteItem(Warehouse_Bin_TraceableItems selectedConts)
        {
            delWHBinTraceData whbd = new delWHBinTraceData();
            whbd.stk = PageData;
            whbd.whBinTraceItem = selectedConts;
            await httpService.setToken();


            var cts = new CancellationTokenSource();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var done = await (await _httpClient.PostAsJsonAsync("/DeleteWarehouseBinTraceableItems", whbd, _options, cancellationToken: cts.Token)).Content.ReadFromJsonAsync<bool>(_options);
            if (!done)
            {
                // Only a refusal shows the alert. A success reloads the list instead.
                AlertDialogs.openDialog("Error", "You can't delete a traceable item which is utilized.");
            }


            if (done)
            {
                await getTraceItems();
                StateHasChanged();

            }
        }
        /// <summary>
        /// Deletes every checked row in the list, one request at a time, and then reports the
        /// outcome once for the whole batch.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            // This must match the text added in loadActionList character for character, or the
            // click does nothing.
            if (args.Item.Text == "Delete Traceable Inventory")
            {
                // Only rows ticked in the list view are affected. With none checked, both counters
                // stay 0 and nothing is shown or reloaded.
                SelectedItems<Warehouse_Bin_TraceableItems> items2 = await traceGrid.GetCheckedItems();
                int countRemoved = 0;
                int countRefused = 0;
                foreach (Warehouse_Bin_TraceableItems selectedConts in items2.Data)
                {
                    delWHBinTraceData whbd = new delWHBinTraceData();
                    whbd.stk = PageData;
                    whbd.whBinTraceItem = selectedConts;

                    await httpService.setToken();


                    var cts = new CancellationTokenSource();
                    JsonSerializerOptions _options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var done = await (await _httpClient.PostAsJsonAsync("/DeleteWarehouseBinTraceableItems", whbd, _options, cancellationToken: cts.Token)).Content.ReadFromJsonAsync<bool>(_options);


                    // Confirmed deletes and refused deletes are counted apart, so the error below
                    // appears when any checked item was refused.
                    if (done)
                    {
                        countRemoved += 1;
                    }
                    else
                    {
                        countRefused += 1;
                    }
                }
                // For example, 3 checked with 1 in use gives countRemoved 2 and countRefused 1, so
                // the alert shows and the list is reloaded.
                if (countRefused > 0)
                {
                    AlertDialogs.openDialog("Error", "You can't delete a traceable item which is utilized.");
                }

                // The list is reloaded only if at least one delete succeeded.
                if (countRemoved > 0)
                {
                    await getTraceItems();
                    StateHasChanged();

                }

            }
        }
        /**Set page props from parent*/
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            // Loads the stock record by ID and reloads the page data only when it differs from the
            // current PageData.
            await httpService.setToken();


            var cts = new CancellationTokenSource();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var selectedContacts = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + selectedContactsid, _options, cts.Token);
            // The comparison uses Stock.Equals. When PageData is still null, the load always runs.
            if (PageData == null || !PageData.Equals(selectedContacts))
            {
                await setDataSources(selectedContacts);
            }
            // Always returns true. Request errors surface as exceptions, not as false.
            return true;
        }


        /// <summary>
        /// Mirrors the cascaded editing flag into a private field on each parameter update.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }
        /// <summary>
        /// Holds the text from the search box. setTraceableItems sends it to the server as
        /// SearchText.
        /// </summary>
        string searchText = "";
        /// <summary>
        /// Runs the search and saves its text. Both null and "" end up as null, so an empty search
        /// is saved as null and not as an empty string.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }
            if (searchText == "")
            {
                searchText = null;
            }
            await localStorage.SetItemAsync("searchTraceIText", searchText);
            await getTraceItems();
        }
        public void Input(InputEventArgs args)
        {
            var searchText = args.Value;
        }
        /// <summary>
        /// Stores the changed value in the field. The search itself runs only when searchEntity is
        /// called.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            var searchText = args.Value;
            this.searchText = args.Value;
        }
        /// <summary>
        /// Updates the date range. It saves the range and reloads only when both ends are set, so
        /// clearing either end leaves storage and the list as they were.
        /// </summary>
        private async void onChange(Syncfusion.Blazor.Calendars.RangeEventArgs args)  
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    await localStorage.SetItemAsync("searchTraceIStartValue", StartValue);
                    await localStorage.SetItemAsync("searchTraceIEndValue", EndValue);
                    await getTraceItems();
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Values read back from local storage on first render. They are applied only when present.
        /// </summary>
        DateTime? searchHistoryStartValue { get; set; }
        DateTime? searchHistoryEndValue { get; set; }
        /// <summary>
        /// Setup is done after the first render because local storage is reached through JS
        /// interop, which is not available before the component has rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                // Creates a handle to this component that can be passed to JavaScript. Both
                // dispose methods release it.
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                await loadActionList();
                toolBarForSpare = new List<string>() { "Search" };
               
                // The stored value can come back as the literal string "null", so that string is
                // first turned into null and then into "" before it is shown in searchName.
                var searchText1 = await localStorage.GetItemAsync<string>("searchTraceIText");
                searchText = searchText1;
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;
                // Restores the saved dates only if they exist, so the one-year default stays
                // otherwise.
                searchHistoryStartValue = await localStorage.GetItemAsync<DateTime?>("searchTraceIStartValue");
                if (searchHistoryStartValue.HasValue)
                {
                    this.StartValue = searchHistoryStartValue;
                }
                searchHistoryEndValue = await localStorage.GetItemAsync<DateTime?>("searchTraceIEndValue");
                if (searchHistoryEndValue.HasValue)
                {
                    this.EndValue = searchHistoryEndValue;
                }
                // The flag is cleared before loading, so the selContact record is loaded only once
                // through this path.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                StateHasChanged();
            }
        }



        /// <summary>
        /// Sets PageData first, because getTraceItems and setTraceableItems both read
        /// PageData.StockID.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            PageData = selectedContacts;
            await getTraceItems();

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Posts the search text and stock ID, then builds GridData from the returned list and
        /// fills in each item's thumbnail.
        /// </summary>
        public async Task<bool> setTraceableItems()
        {
            await httpService.setToken();


            var cts = new CancellationTokenSource();
            traceForSelStockData dat = new traceForSelStockData();
            // The request body holds only SearchText and stockId. StartValue and EndValue are not
            // part of it.
            dat.SearchText = searchText;
            dat.stockId = PageData.StockID;
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The JSON list is read into a List. new ObservableCollection throws if that result is
            // null, so the check that follows only guards a collection that has just been created.
            var data = await (await _httpClient.PostAsJsonAsync("/GetTraceableItemsForSelectedStock", dat, _options, cancellationToken: cts.Token)).Content.ReadFromJsonAsync<List<Warehouse_Bin_TraceableItems>>(_options);

            GridData = new ObservableCollection<Warehouse_Bin_TraceableItems>(data);
            if (GridData != null)
            {
                // For each row, the image document is looked up and, if one exists, its thumbnail
                // is downloaded onto the row. Items without a document keep tempImage as the
                // server sent it.
                foreach (Warehouse_Bin_TraceableItems trace in GridData)
                {
                    await httpService.setToken();


                    var cts1 = new CancellationTokenSource();
                    
                    traceStockImgData dat1 = new traceStockImgData();
                    dat1.stockID = PageData.StockID;
                    
                    dat1.WhBinTraceableItemId = trace.WhBinTraceableItemId;
                    JsonSerializerOptions _options1 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var docs = await (await _httpClient.PostAsJsonAsync("/getTraceStockImage", dat1, _options1, cancellationToken: cts1.Token)).Content.ReadFromJsonAsync<Documents>(_options1);
                   
                    if (docs != null)
                    {
                        await downloadTraceImage(trace, docs);
                    }

                }
            }
            StateHasChanged();
            return true;
        }



        public async Task<bool> setDropdownSources()
        {
            return true;
        }

        /// <summary>
        /// Flips isVisEx rather than copying args.Checked, so it relies on each change event
        /// matching one visible toggle.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // For example, if isVisEx starts false, one change makes it true.
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }
        /// <summary>
        /// Loads the list only when both StartValue and EndValue are set. Otherwise it returns true
        /// and leaves GridData as it was.
        /// </summary>
        public async Task<bool> getTraceItems()
        {
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    // Any date before this cut-off is replaced: the start with one year ago and
                    // the end with now. For example, a start of 0001-01-01 becomes today minus one
                    // year.
                    var minDate = new DateTime(1755, 8, 1, 0, 0, 0);

                    if (DateTime.Compare(StartValue.Value, minDate) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare(EndValue.Value, minDate) < 0)
                    {
                        EndValue = DateTime.Now;
                    }
                    // GridData is replaced here, so the loop that follows runs over the new items.
                    await setTraceableItems();
                    
                    // Each item's image document is requested and, if one exists, its thumbnail is
                    // downloaded again onto tempImage, one request per item.
                    foreach (Warehouse_Bin_TraceableItems trace in GridData)
                    {
                        await httpService.setToken();

                        var cts = new CancellationTokenSource();
                        traceStockImgData dat = new traceStockImgData();
                        dat.stockID = PageData.StockID;
                        dat.WhBinTraceableItemId = trace.WhBinTraceableItemId;
                        JsonSerializerOptions _options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var docs = await (await _httpClient.PostAsJsonAsync("/getTraceStockImage", dat, _options, cancellationToken: cts.Token)).Content.ReadFromJsonAsync<Documents>(_options);
                        if (docs != null)
                        {
                            await downloadTraceImage(trace, docs);
                        }
                    }

                }
            }
            // Returns true whether or not a load happened.
            return true;
        }

        /// <summary>
        /// Downloads one item's thumbnail and stores it on that item as a data URI, then
        /// re-renders.
        /// </summary>
        private async Task downloadTraceImage(Warehouse_Bin_TraceableItems bun, Documents args)
        {
               await httpService.setToken();
            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // isThumb=true selects the small image used in the list. downloadImageLarge asks for
            // the full-size one.
            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID + ".jpg&isThumb=true");

            using (MemoryStream ms = new MemoryStream())
            {
                await result.Content.CopyToAsync(ms);
                if (result.Content.Headers.Any(x => x.Key == "Content-Disposition") && result.StatusCode != HttpStatusCode.NoContent)
                {
                    var filename = result.Content.Headers.ContentDisposition.FileName;
                }
                if (result != null && ms != null)
                {
                    var img = ms.ToArray();
                    if (img != null)
                    {
                        string imageBase64Data = Convert.ToBase64String(img);
                        bun.tempImage = string.Format("data:image/jpg;base64,{0}", imageBase64Data);
                    }
                    else
                    {
                        // ToArray never returns null, so this branch does not run in practice. An
                        // empty body yields a bare "data:image/jpg;base64," prefix instead.
                        bun.tempImage = null;
                    }
                    StateHasChanged();
                }
            }

        }
    }
}
