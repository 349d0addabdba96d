/*
 * Shows the warehouse bin rows of one stock item in a Syncfusion grid, lets the user open a
 * details dialog to create or edit a row, and deletes selected rows from an Actions menu. The
 * parent either calls setDataSources with a Stock, or sets ExpanderChangedd and selContact so the
 * first render loads the stock through setDataForPage. Both paths end in getWarehouseLocations,
 * which checks the date range and calls setWarehouseLocations; that method posts a search scoped
 * to PageData.StockID and replaces GridData, which BuildRenderTree binds to the grid. PageData,
 * GridData, searchText and StartValue/EndValue are shared by every load, and the search text and
 * dates are kept in browser local storage between visits. The details dialog is only placed in the
 * render tree once renderWH is set, so create and edit set it, re-render, wait, and then call
 * openDialog on the captured reference.
 */
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;
using System.Collections.ObjectModel;
using Tewr.Blazor.FileReader;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Rendering;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;


/// <summary>
/// Routable component that also implements both disposal interfaces; the markup is produced by hand
/// in BuildRenderTree rather than from Razor markup.
/// </summary>
[Route("/Objects/InventoryPages/InventoryWarehousePage")]
public class InventoryWarehousePage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render in OnAfterRenderAsync and disposed by Dispose, DisposeAsync or
    /// DisposeOld.
    /// </summary>
    DotNetObjectReference<InventoryWarehousePage> ObjectReference;
   
    #region inject
    
    /// <summary>
    /// Each request method in this class awaits setToken on this service before it sends its call
    /// through _httpClient.
    /// </summary>
    [Inject]   HttpService httpService { get; set; }
    [Inject] HttpClient _httpClient { get; set; }

    /// <summary>
    /// This component does not read these cascaded lists itself; BuildRenderTree cascades them
    /// again under the same names, so the details dialog receives the same values.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    List<RenameField> renameFields { get; set; }
    /// <summary>
    /// Starting tab-visibility state. It is copied into isVisEx on the first render only, so later
    /// changes to this parameter do not move the checkbox.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; } = true;

    [CascadingParameter(Name = "regionalVocab")]
    List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
    [CascadingParameter(Name = "configItems")]
    controlsConfigTemp? ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    string layoutID { get; set; }

    /// <summary>
    /// Copied into _isEditing by OnParametersSetAsync. When true, the render shows only the
    /// tab-visibility checkbox; when false, it shows the action bar and the grid.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    bool isEditing { get; set; }
    /// <summary>
    /// Called by exvisCheckChanged with the new checked state and PanelGUID. There is no null
    /// check, so the parent must supply it wherever the editing checkbox can appear.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Rows bound to the grid. It stays null until the first search completes, and BuildRenderTree
    /// shows a loader instead of the grid while it is null. Each search replaces the collection
    /// rather than editing it.
    /// </summary>
    public ObservableCollection<Warehouse_BinItems> GridData { get; set; }



    /// <summary>
    /// Local copy of the cascaded editing flag. BuildRenderTree reads this copy.
    /// </summary>
    private bool _isEditing { get; set; }


    [Inject] IFileReaderService fileReaderService { get; set; }


    /// <summary>
    /// Opaque panel id that is passed back unchanged through expanderChanged.
    /// </summary>
    [Parameter]
    public string PanelGUID { get; set; }
    #endregion

    #region Feather Edit 

    /// <summary>
    /// Captured when the details dialog is rendered. It stays null until renderWH is true and a
    /// render has completed.
    /// </summary>
    private InventoryWarehouseDetailsPage InventoryWarehouseDetailsDialog;
    /// <summary>
    /// Captured grid reference. It exists only after the grid has rendered, which needs non-editing
    /// mode and non-null GridData. Delete, search and reload use it for selection, the spinner and
    /// refreshes.
    /// </summary>
    private SfGrid<Warehouse_BinItems> warehousesDataGrid;

    /// <summary>
    /// Replaced with a single "Search" entry on the first render. BuildRenderTree builds its own
    /// toolbar item and does not read this list.
    /// </summary>
    public List<String> toolBarForSpare = new List<string>() { };
    SfDialog DialogObj;

    #endregion Feather Edit

    #region initialize

    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }
    #endregion
    #region editForm
    public bool firstNameField { get; set; } = false;

    private EditForm? mainForm;

    /// <summary>
    /// The stock item whose bins are listed, set by setDataSources. Its StockID scopes every
    /// search, and its Quotes_Items are checked before bins are deleted.
    /// </summary>
    public Stock PageData { get; set; }


    public bool isVisEx { get; set; } = false;

    /// <summary>
    /// Text shown in the grid's search box through two-way binding. It is restored from local
    /// storage on the first render.
    /// </summary>
    public string? searchName { get; set; }

    private SfCheckBox<bool?>? expanderCheckbox;

    private SfTextBox searchBox;



    #endregion

    #region UI Interaction methods
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// Returns an empty attribute map when the user has EditStock permission. Otherwise the map
    /// holds disabled=true, so splatting it onto an input disables that input.
    /// </summary>
    Dictionary<string, Object> DisableFormFunction()

    {

        var composeHtmlAttributes = new Dictionary<string, Object>()
        {
        };
        if (!permMethods.Permission.EditStock )
        { 
        
        composeHtmlAttributes.Add("disabled", true);
        }
        return composeHtmlAttributes;
    }




    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Passed to the details dialog as its fieldUpdatedCasc callback. It always forwards true to
    /// the parent whatever arg is, and it has no null check on the parent's callback.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
        
    }




    /// <summary>
    /// Builds a FieldIdentifier for the named property on PageData, then tells the edit context
    /// that the field changed and that validation state changed, so validation messages for that
    /// field are re-evaluated. A null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {

            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fieldIdentifier);
                args.NotifyValidationStateChanged();
            }
        }
    }
    #endregion



    /// <summary>
    /// Captured from the alert dialog, which BuildRenderTree always renders first, so it is set
    /// after the first render. deleteWarehouseLocation uses it to show errors.
    /// </summary>
    private AlertDialog? AlertDialogs;
    private bool DlgVisible = false;


    #region diagclosedalert






    /// <summary>
    /// Wired as the alert dialog's dialogClosed callback; it only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {


        StateHasChanged();
    }


    #endregion





    /// <summary>
    /// Receives the grid's selected rows from the Actions menu. An empty selection shows an alert
    /// and sends nothing. Otherwise each bin is deleted with its own POST, and the posts run one
    /// after another. The boolean each returns is read but never inspected. One reload follows at
    /// the end. For example, three selected bins that no quote uses produce three
    /// /DeleteWarehouseBinItem posts, then one search and a grid refresh.
    /// </summary>
    private async void deleteWarehouseLocation(List<Warehouse_BinItems> args)
    {
        if (args.Count > 0)
        {
            // The whole delete is refused if any quote line points at one of the selected bins.
            if (PageData?.Quotes_Items?.Any(q => args.Any(w => w.WarehouseBinItemID == q.BinID)) == true)
            {
                AlertDialogs.openDialog("Error", "You can't delete warehouse location which is utilized.");
                return;
            }
            foreach (Warehouse_BinItems rem in args)
            {
                await httpService.setToken();

                CancellationToken cts = new System.Threading.CancellationToken();
                // Property names are case-sensitive and reference handling is Preserve, so
                // payloads carry $id/$ref metadata and the server must use the same format.
                // MaxDepth 128 allows deep object graphs. Every request in this class builds these
                // same options.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                await (await _httpClient.PostAsJsonAsync("/DeleteWarehouseBinItem", rem, options, cts))
                .Content.ReadFromJsonAsync<bool>(options);
            }
            // Reloads through the NAS variant, which uses the same date checks and search request
            // as getWarehouseLocations.
            await getWarehouseLocationsNAS();
            warehousesDataGrid.Refresh();
            StateHasChanged();
        }
        else
        {
            AlertDialogs.openDialog("Error", "Please, select warehouse(s) first.");
        }
    }


    /// <summary>
    /// Bound to the Create button's Disabled parameter. Nothing in this class sets it to anything
    /// but false.
    /// </summary>
    private bool isdisab = false;


    /// <summary>
    /// Posts each change-log entry to /DeleteChangeLog in turn and reloads warehouse locations
    /// after every single deletion, so n entries cause n searches.
    /// </summary>
    private async void deleteHistory(List<ChangeLog> args)
    {

        foreach (ChangeLog rem in args)
        {
            await httpService.setToken();

            CancellationToken cts = new System.Threading.CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            await (await _httpClient.PostAsJsonAsync("/DeleteChangeLog", rem, options, cts))
            .Content.ReadFromJsonAsync<bool>(options);
            await getWarehouseLocations();
        }
    }



    private async void gridFailure(FailureEventArgs args)
    {
    }


    #region gridDataBinding
    public void OnActionBegin(ActionEventArgs<ChangeLog> args)
    {

    }


    #endregion

    private bool avoidSaveOnEnter = false;

    private bool selDD;
    private bool isPressing;

    /// <summary>
    /// Reacts only to the Enter key, by setting avoidSaveOnEnter. Other keys are ignored.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }




    /// <summary>
    /// When true at the first render, the component loads the stock named by selContact itself and
    /// resets the flag to false, so that load happens once.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; }
    [Parameter]
    public long selContact { get; set; }

    

    protected override async Task OnInitializedAsync()
    {

    }

    /// <summary>
    /// Adds the only Actions menu item. MoreClick dispatches on the item text, so the text here
    /// must match the string it compares exactly.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem()
        {
            Text = "Delete Warehouse Location",

        });
    }
    public bool renderWH = false;
    public bool isLookingUp = false;

    /// <summary>
    /// Sets renderWH so the details dialog enters the render tree and forces a render. It then
    /// waits one second for the dialog's reference to be captured before calling openDialog. A null
    /// item opens the dialog for a new bin of PageData.
    /// </summary>
    public async void CreateWarehouseDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        renderWH = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        InventoryWarehouseDetailsDialog.openDialog(null, PageData);


    }

    public async void ViewTransferHistoryDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        
    }

    public async void CreateTransferDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        
        if (PageData.StockType == 1 || PageData.StockType == 2 || PageData.StockType == 3)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// Passed to the details dialog as additionalDetailsCreated. After the dialog saves, it reloads
    /// the bin list, refreshes the grid and re-renders.
    /// </summary>
    public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
    {


        await getWarehouseLocations();
        warehousesDataGrid.Refresh();
        StateHasChanged();
    }

    /// <summary>
    /// Passed to the details dialog as dialogClosed. Closing the dialog only re-renders and does
    /// not reload data.
    /// </summary>
    public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
    {

        StateHasChanged();
    }

    /// <summary>
    /// Fetches a fresh copy of the row from the server by WarehouseBinItemID instead of passing the
    /// grid's object. For example, id 42 requests "/GetStockWarehousesBinByID?id=42". It then uses
    /// the same render, delay and openDialog sequence as CreateWarehouseDetails.
    /// </summary>
    private async void editWarehouse(Warehouse_BinItems args)
    {
        await httpService.setToken();

        CancellationToken cts = new System.Threading.CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };




        Warehouse_BinItems? whb = await _httpClient.GetFromJsonAsync<Warehouse_BinItems>("/GetStockWarehousesBinByID?id=" + args.WarehouseBinItemID.ToString(), options, cts);
        renderWH = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        InventoryWarehouseDetailsDialog.openDialog(whb, PageData);
    }

    /// <summary>
    /// Reloads and refreshes the grid, but unlike the dialog-created callback it does not call
    /// StateHasChanged itself.
    /// </summary>
    public async void priceCreated(bool refresh)
    {
        await getWarehouseLocations();
        warehousesDataGrid.Refresh();
    }

    /// <summary>
    /// Dispatches on the menu item text. The delete call is not awaited, so this handler returns
    /// once the delete reaches its first await.
    /// </summary>
    public async void MoreClick(MenuEventArgs args)
    {
        if (args.Item.Text == "Delete Warehouse Location")
        {
           

            deleteWarehouseLocation(await warehousesDataGrid.GetSelectedRecordsAsync());
        }
    }



    /// <summary>
    /// Loads the stock by id; for example, id 7 requests "/GetStockByIDAsync?stockID=7". The bins
    /// are reloaded through setDataSources only when PageData is null or not Equals to the fetched
    /// stock. Otherwise the current grid stays as it is. The method always returns true.
    /// </summary>
    public async Task<bool> setDataForPage(long selectedContactsid)
    {

        await httpService.setToken();


        CancellationToken cts = new System.Threading.CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };



        Stock? res = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + selectedContactsid.ToString(), options, cts);



        if (PageData == null || !PageData.Equals(res))
        {
            await setDataSources(res);
        }



        return true;
    }





    /// <summary>
    /// Runs on every parameter update, so _isEditing always follows the latest cascaded editing
    /// flag.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;

    }



    /// <summary>
    /// Filter text sent with every search. searchEntity turns empty text into null before storing
    /// and searching, while the first render turns a stored null or "null" back into "".
    /// </summary>
    private string searchText = "";
    /// <summary>
    /// Default range runs from one year before construction to one day after it; opened at a time
    /// T, the range is T minus 1 year to T plus 1 day. Stored values replace these on the first
    /// render when present.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1d);
    /// <summary>
    /// Runs from the toolbar search button. Empty or null text ends up as null, both in local
    /// storage and in the search request.
    /// </summary>
    public async void searchEntity()
    {
        if (searchText == null)
        {
            searchText = "";
        }

        // The spinner shown here is hidden by setWarehouseLocations once the response has been
        // bound.
        await warehousesDataGrid.ShowSpinnerAsync();
        if (searchText == "")
        {
            searchText = null;
        }
        await localStorage.SetItemAsync("searchWHLText", searchText);

        await getWarehouseLocations();
    }




    #region SearchBox

    public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
    {
        var tradingName = args.Value;

    }

    /// <summary>
    /// Copies the text box's committed value into searchText only. No search runs until the search
    /// button calls searchEntity.
    /// </summary>
    private void searchChanged(ChangedEventArgs args)
    {

        var textBox =
            args.Value;

        searchText = args.Value;

    }

    #endregion






    /// <summary>
    /// Updates both range ends even when one is null. It saves them and reloads only when both
    /// dates are present.
    /// </summary>
    private async void onChange(RangePickerEventArgs<DateTime?> args)
    {

        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if (args.StartDate != null)
        {
            if (args.EndDate != null)
            {
                await localStorage.SetItemAsync("searchWHLStartValue", StartValue);
                await localStorage.SetItemAsync("searchWHLEndValue", EndValue);
                await getWarehouseLocations();
                StateHasChanged();
            }


        }
    }

    

    /// <summary>
    /// Date range read back from local storage on the first render. Each value replaces StartValue
    /// or EndValue only when it is not null.
    /// </summary>
    private DateTime? searchHistoryStartValue = null;
    private DateTime? searchHistoryEndValue = null;

    /// <summary>
    /// Set true on the first render; nothing else in this class reads it.
    /// </summary>
    public bool CanRenderDetails = false;


    /// <summary>
    /// Entry point for a parent that already has the stock. PageData is set first because the
    /// search reads PageData.StockID, so a null stock cannot be searched.
    /// </summary>
    public async Task<bool> setDataSources(Stock? selectedContacts)
    {
        PageData = selectedContacts;
        await getWarehouseLocations();
     

        StateHasChanged();
        return true;
    }


    /// <summary>
    /// Posts the stock id, the date range, a 1000-row cap and the search text to
    /// /SearchStockWarehousesNAS. The response list becomes a new GridData collection. The grid
    /// spinner is hidden only if the grid has rendered.
    /// </summary>
    public async Task<bool> setWarehouseLocationsNAS()
    {
        await httpService.setToken();


        CancellationToken cts = new System.Threading.CancellationToken();

        // MaxResults caps the rows at 1000; with the grid's page size of 10, that is at most 100
        // pages.
        var searchNAS = new searchStockWarehouseNAS() { ParentID = PageData.StockID, fromDate = StartValue, toDate = EndValue, MaxResults = 1000, SearchText = searchText };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        List<Warehouse_BinItems>? res = await (await _httpClient.PostAsJsonAsync("/SearchStockWarehousesNAS", searchNAS, options, cts))
        .Content.ReadFromJsonAsync<List<Warehouse_BinItems>>(options);

        // A new collection replaces the old one, so the grid receives a new DataSource rather than
        // in-place changes.
        GridData = new(res);

        if(warehousesDataGrid != null)
        { 
            await warehousesDataGrid.HideSpinnerAsync();
        }

        StateHasChanged();
        return true;
    }


    /// <summary>
    /// Sends the same request as setWarehouseLocationsNAS. It is reached through
    /// getWarehouseLocations, which is used by the initial load, search, date changes and the
    /// dialog callbacks.
    /// </summary>
    public async Task<bool> setWarehouseLocations()
    {
        await httpService.setToken();


        CancellationToken cts = new System.Threading.CancellationToken();

        var search = new searchStockWarehouseNAS() { ParentID = PageData.StockID, fromDate = StartValue, toDate = EndValue, MaxResults = 1000, SearchText = searchText };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        List<Warehouse_BinItems>? res = await (await _httpClient.PostAsJsonAsync("/SearchStockWarehousesNAS", search, options, cts))
        .Content.ReadFromJsonAsync<List<Warehouse_BinItems>>(options);

        GridData = new(res);

        if (warehousesDataGrid != null)
        {
            await warehousesDataGrid.HideSpinnerAsync();
        }

        StateHasChanged();
        return true;
    }

    public async Task<bool> setDropdownSources()
    {


        

        return true;
    }

    #region Checkbox for expander

    /// <summary>
    /// Flips isVisEx on every event instead of reading args.Checked. The parent receives
    /// args.Checked itself, but only when it is not null. It then always reports a field update and
    /// re-renders.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc(true);
        StateHasChanged();

    }


#endregion

    /// <summary>
    /// Loads only when both range ends are set; otherwise it returns true without a request. Dates
    /// earlier than dtMin are reset: the start to one year before now, the end to now. For example,
    /// a start of DateTime.MinValue (1 January 0001) becomes now minus one year before the search
    /// is sent.
    /// </summary>
    public async Task<bool> getWarehouseLocationsNAS()
    {
        

        if (StartValue != null)
        {
            if (EndValue != null)
            {
                DateTime dtMin = new DateTime(1755, 8, 1);
                if (DateTime.Compare(StartValue.Value, dtMin) < 0)
                    StartValue = DateTime.Now.AddYears(-1);


                if (DateTime.Compare(EndValue.Value, dtMin) < 0)
                    EndValue = DateTime.Now;


                await setWarehouseLocationsNAS();
            }
        }

        return true;
    }

    /// <summary>
    /// Same date checks as getWarehouseLocationsNAS, but it calls setWarehouseLocations. It returns
    /// true whether or not a search ran.
    /// </summary>
    public async Task<bool> getWarehouseLocations()
    {


        if (StartValue != null)
        {
            if (EndValue != null)
            {
                DateTime dtMin = new DateTime(1755, 8, 1);
                if (DateTime.Compare(StartValue.Value, dtMin) < 0)
                    StartValue = DateTime.Now.AddYears(-1);


                if (DateTime.Compare(EndValue.Value, dtMin) < 0)
                    EndValue = DateTime.Now;


                await setWarehouseLocations();
            }
        }

        return true;
    }

    /// <summary>
    /// The first-render steps run in a fixed order: create the object reference, copy the
    /// visibility flag, optionally load the stock, add the menu item, then restore the search text
    /// and dates. Because the optional load runs before the stored text and dates are read, that
    /// first search uses the default range and empty text.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            ObjectReference = DotNetObjectReference.Create(this);


            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd == true)
            {
                ExpanderChangedd = false;
                await setDataForPage(selContact);

            }



            await loadActionList();


            toolBarForSpare = new List<string>() { "Search" };

            // A stored value may come back as the literal text "null". Both that and a real null
            // become "" before being shown in the search box.
            var SearchString = await localStorage.GetItemAsync<string>("searchWHLText");
            searchText = SearchString;
            if (searchText == "null") { searchText = null; }
            if (searchText == null) { searchText = ""; }
            searchName = searchText;
            searchHistoryStartValue = await localStorage.GetItemAsync<DateTime?>("searchWHLStartValue");
            if (searchHistoryStartValue != null)
            {
                StartValue = searchHistoryStartValue;
            }

            searchHistoryEndValue = await localStorage.GetItemAsync<DateTime?>("searchWHLEndValue");
            if (searchHistoryEndValue != null)
            {
                EndValue = searchHistoryEndValue;
            }
            


        }
    }

    /// <summary>
    /// Disposes only the object reference. Unlike Dispose and DisposeAsync, it leaves GridData and
    /// ActionItems as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so that Blazor's diff can match nodes across
    /// renders. Reusing or reordering them would make the diff pair the wrong nodes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The alert dialog is emitted on every render, so AlertDialogs is available to delete
        // handlers once the first render has run.
        builder.OpenComponent<AlertDialog>(0);
        builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // renderWH is only ever set to true in this class, so once the details dialog enters the
        // tree it stays there. It is wrapped in the two cascading values so it receives
        // renameFields and regionalVocab.
        if (renderWH)
        {
            builder.OpenComponent<CascadingValue<List<RenameField>>>(3);
            builder.AddComponentParameter(4, "Value", renameFields);
            builder.AddComponentParameter(5, "Name", "renameFields");
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(renameBuilder =>
            {
                renameBuilder.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(7);
                renameBuilder.AddComponentParameter(8, "Value", regionalVocab);
                renameBuilder.AddComponentParameter(9, "Name", "regionalVocab");
                renameBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(vocabBuilder =>
                {
                    vocabBuilder.OpenComponent<InventoryWarehouseDetailsPage>(11);
                    vocabBuilder.AddComponentParameter(12, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                    vocabBuilder.AddComponentParameter(13, "additionalDetailsCreated", new Action<bool>(InventorySalesPricingPageDialogCreatedAlert));
                    vocabBuilder.AddComponentParameter(14, "dialogClosed", new Action<bool>(InventorySalesPricingDetailsPageDialogClosedAlert));
                    vocabBuilder.AddComponentReferenceCapture(15, value => InventoryWarehouseDetailsDialog = (InventoryWarehouseDetailsPage)value);
                    vocabBuilder.CloseComponent();
                }));
                renameBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "id", "targetInventoryWarehousePage");

        // Exactly one of this block and the next renders, depending on _isEditing.
        if (_isEditing)
        {
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row mt-3 ml-2");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-md");
            builder.OpenComponent<SfCheckBox<bool?>>(22);
            builder.AddComponentParameter(23, "Label", "Tab Visibility");
            builder.AddComponentParameter(24, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
            builder.AddComponentParameter(25, "Checked", (bool?)isVisEx);
            builder.AddComponentParameter(26, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
            builder.AddComponentReferenceCapture(27, value => expanderCheckbox = (SfCheckBox<bool?>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (!_isEditing)
        {
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "row mt-3 ml-1");

            builder.OpenElement(30, "div");
            builder.OpenComponent<SfDropDownButton>(31);
            builder.AddComponentParameter(32, "Content", "Actions");
            builder.AddComponentParameter(33, "Items", ActionItems);
            builder.AddComponentParameter(34, "ChildContent", (RenderFragment)(menuBuilder =>
            {
                menuBuilder.OpenComponent<DropDownButtonEvents>(35);
                menuBuilder.AddComponentParameter(36, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                menuBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "ml-2");
            builder.OpenComponent<SfButton>(39);
            // Create opens the details dialog with no item, through CreateWarehouseDetails.
            builder.AddComponentParameter(40, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreateWarehouseDetails));
            builder.AddEventPreventDefaultAttribute(41, "onkeypress", true);
            builder.AddComponentParameter(42, "type", "button");
            builder.AddComponentParameter(43, "Disabled", isdisab);
            builder.AddComponentParameter(44, "CssClass", "e-success");
            builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(46, "Create")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "container-fluid mt-3");
            // A loader replaces the grid until the first search has filled GridData, so
            // warehousesDataGrid stays null during that time.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(49);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfGrid<Warehouse_BinItems>>(50);
                builder.AddComponentParameter(51, "ID", "WarehousingDG");
                builder.AddComponentParameter(52, "AllowTextWrap", false);
                builder.AddComponentParameter(53, "GridLines", GridLine.Both);
                builder.AddComponentParameter(54, "DataSource", GridData);
                builder.AddComponentParameter(55, "Height", "400px");
                builder.AddComponentParameter(56, "AllowPaging", true);
                builder.AddComponentParameter(57, "AllowFiltering", false);
                builder.AddComponentParameter(58, "AllowSelection", true);
                builder.AddComponentParameter(59, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<GridEvents<Warehouse_BinItems>>(60);
                    gridBuilder.AddComponentParameter(61, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<SfToolbar>(62);
                    gridBuilder.AddComponentParameter(63, "ChildContent", (RenderFragment)(toolbarBuilder =>
                    {
                        toolbarBuilder.OpenComponent<ToolbarItems>(64);
                        toolbarBuilder.AddComponentParameter(65, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<ToolbarItem>(66);
                            itemsBuilder.AddComponentParameter(67, "Width", "120");
                            itemsBuilder.AddComponentParameter(68, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                            itemsBuilder.AddComponentParameter(69, "TooltipText", "Search using entered text");
                            itemsBuilder.AddComponentParameter(70, "Template", (RenderFragment)(searchBuilder =>
                            {
                                searchBuilder.OpenElement(71, "div");
                                searchBuilder.AddAttribute(72, "class", "ml-4");

                                searchBuilder.OpenComponent<SfTextBox>(73);
                                searchBuilder.AddComponentParameter(74, "Placeholder", "Search");
                                searchBuilder.AddComponentParameter(75, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                searchBuilder.AddComponentParameter(76, "CssClass", "SearchOperationsDDDC");
                                searchBuilder.AddComponentParameter(77, "ShowClearButton", true);
                                searchBuilder.AddComponentParameter(78, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
                                searchBuilder.AddComponentParameter(79, "Value", searchName);
                                // Value, ValueChanged and ValueExpression bind the box two-way to
                                // searchName. The separate ValueChange handler copies the
                                // committed text into searchText, which is the value searches
                                // actually use.
                                searchBuilder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => searchName = value));
                                searchBuilder.AddComponentParameter(81, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                searchBuilder.AddComponentReferenceCapture(82, value => searchBox = (SfTextBox)value);
                                searchBuilder.CloseComponent();

                                searchBuilder.OpenComponent<SfButton>(83);
                                searchBuilder.AddComponentParameter(84, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
                                searchBuilder.AddComponentParameter(85, "CssClass", "mb-1 mt-1 e-flat");
                                searchBuilder.AddComponentParameter(86, "IsPrimary", true);
                                searchBuilder.AddComponentParameter(87, "ChildContent", (RenderFragment)(iconBuilder =>
                                    iconBuilder.AddMarkupContent(88, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
                                searchBuilder.CloseComponent();

                                searchBuilder.CloseElement();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        toolbarBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridPageSettings>(89);
                    gridBuilder.AddComponentParameter(90, "PageSize", 10);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridFilterSettings>(91);
                    gridBuilder.AddComponentParameter(92, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                    gridBuilder.CloseComponent();

                    // Rows are selected only through their checkboxes, and several may be selected
                    // at once. These selected rows are what the Delete action removes.
                    gridBuilder.OpenComponent<GridSelectionSettings>(93);
                    gridBuilder.AddComponentParameter(94, "CheckboxOnly", true);
                    gridBuilder.AddComponentParameter(95, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                    gridBuilder.AddComponentParameter(96, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridColumns>(97);
                    gridBuilder.AddComponentParameter(98, "ChildContent", (RenderFragment)(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridColumn>(99);
                        columnsBuilder.AddComponentParameter(100, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                        columnsBuilder.AddComponentParameter(101, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                        columnsBuilder.AddComponentParameter(102, "AutoFit", false);
                        columnsBuilder.AddComponentParameter(103, "AllowResizing", false);
                        columnsBuilder.AddComponentParameter(104, "MinWidth", "50");
                        columnsBuilder.AddComponentParameter(105, "Width", "50");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(106);
                        columnsBuilder.AddComponentParameter(107, "HeaderText", "Edit");
                        columnsBuilder.AddComponentParameter(108, "Width", "80");
                        columnsBuilder.AddComponentParameter(109, "MinWidth", "80");
                        columnsBuilder.AddComponentParameter(110, "Template", (RenderFragment<object>)(context => editBuilder =>
                        {
                            editBuilder.OpenElement(111, "div");
                            editBuilder.OpenComponent<SfButton>(112);
                            editBuilder.AddComponentParameter(113, "CssClass", "e-link");
                            // The Edit link fires on mouse-up and passes the row, cast to
                            // Warehouse_BinItems, to editWarehouse.
                            editBuilder.AddComponentParameter(114, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => editWarehouse(context as Warehouse_BinItems)));
                            editBuilder.AddComponentParameter(115, "ChildContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(116, "Edit")));
                            editBuilder.CloseComponent();
                            editBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(117);
                        // Hidden primary-key column; the grid identifies rows by
                        // WarehouseBinItemID.
                        columnsBuilder.AddComponentParameter(118, "Field", "WarehouseBinItemID");
                        columnsBuilder.AddComponentParameter(119, "HeaderText", "WarehouseID");
                        columnsBuilder.AddComponentParameter(120, "IsPrimaryKey", true);
                        columnsBuilder.AddComponentParameter(121, "Visible", false);
                        columnsBuilder.AddComponentParameter(122, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(123, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                        columnsBuilder.AddComponentParameter(124, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(125);
                        columnsBuilder.AddComponentParameter(126, "Field", "WarehouseID");
                        columnsBuilder.AddComponentParameter(127, "HeaderText", "Warehouse");
                        columnsBuilder.AddComponentParameter(128, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(129, "Width", "100");
                        columnsBuilder.AddComponentParameter(130, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                        columnsBuilder.AddComponentParameter(131, "Visible", true);
                        // Shows the related warehouse's name instead of the raw id, and leaves the
                        // cell blank when Warehouse is null.
                        columnsBuilder.AddComponentParameter(132, "Template", (RenderFragment<object>)(context => warehouseBuilder =>
                        {
                            var item = context as Warehouse_BinItems;
                            warehouseBuilder.OpenElement(133, "div");
                            if (item.Warehouse != null)
                            {
                                warehouseBuilder.AddContent(134, item.Warehouse.WarehouseName);
                            }
                            warehouseBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(135);
                        columnsBuilder.AddComponentParameter(136, "Field", "BinID");
                        columnsBuilder.AddComponentParameter(137, "HeaderText", "Bin");
                        columnsBuilder.AddComponentParameter(138, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(139, "Width", "100");
                        columnsBuilder.AddComponentParameter(140, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                        columnsBuilder.AddComponentParameter(141, "Visible", true);
                        // Shows the related bin's name in the same way, and stays blank when Bin
                        // is null.
                        columnsBuilder.AddComponentParameter(142, "Template", (RenderFragment<object>)(context => binBuilder =>
                        {
                            var item = context as Warehouse_BinItems;
                            binBuilder.OpenElement(143, "div");
                            if (item.Bin != null)
                            {
                                binBuilder.AddContent(144, item.Bin.BinName);
                            }
                            binBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(145);
                        columnsBuilder.AddComponentParameter(146, "Field", "Allocated");
                        columnsBuilder.AddComponentParameter(147, "HeaderText", "Allocated");
                        columnsBuilder.AddComponentParameter(148, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                        columnsBuilder.AddComponentParameter(149, "Format", "N2");
                        columnsBuilder.AddComponentParameter(150, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(151, "Width", "100");
                        columnsBuilder.AddComponentParameter(152, "Visible", true);
                        columnsBuilder.CloseComponent();

                        // Quantity2 is labelled "In Stock". N2 formats it with two decimals, so
                        // 12.5 shows as 12.50.
                        columnsBuilder.OpenComponent<GridColumn>(153);
                        columnsBuilder.AddComponentParameter(154, "Field", "Quantity2");
                        columnsBuilder.AddComponentParameter(155, "HeaderText", "In Stock");
                        columnsBuilder.AddComponentParameter(156, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                        columnsBuilder.AddComponentParameter(157, "Format", "N2");
                        columnsBuilder.AddComponentParameter(158, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(159, "Width", "100");
                        columnsBuilder.AddComponentParameter(160, "Visible", true);
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(161);
                        columnsBuilder.AddComponentParameter(162, "Field", "MinLevel");
                        columnsBuilder.AddComponentParameter(163, "HeaderText", "Min Level");
                        columnsBuilder.AddComponentParameter(164, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                        columnsBuilder.AddComponentParameter(165, "Format", "N2");
                        columnsBuilder.AddComponentParameter(166, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(167, "Width", "100");
                        columnsBuilder.AddComponentParameter(168, "Visible", true);
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(169);
                        columnsBuilder.AddComponentParameter(170, "Field", "ReorderLevel");
                        columnsBuilder.AddComponentParameter(171, "HeaderText", "Reorder Level");
                        columnsBuilder.AddComponentParameter(172, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                        columnsBuilder.AddComponentParameter(173, "Format", "N2");
                        columnsBuilder.AddComponentParameter(174, "AllowEditing", false);
                        columnsBuilder.AddComponentParameter(175, "Width", "100");
                        columnsBuilder.AddComponentParameter(176, "Visible", true);
                        columnsBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                // Captures the grid so delete, search and reload can read its selection, toggle
                // the spinner and refresh it.
                builder.AddComponentReferenceCapture(177, value => warehousesDataGrid = (SfGrid<Warehouse_BinItems>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.CloseElement();

        // Inline style block emitted after the root div on every render. Its rules apply to the
        // whole page while this component is shown.
        builder.AddMarkupContent(178,
            "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n\n" +
            "            tempInvis {\n                visibility: hidden;\n            }\n\n" +
            "            .DialogClass {\n                max-width: 450px;\n            }\n\n" +
            "            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n" +
            "            #container {\n                height: 365px;\n            }\n\n" +
            "            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n" +
            "            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n" +
            "            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n" +
            "            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n" +
            "            td {\n                padding: 4px;\n            }\n\n" +
            "             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n    </style>");
    }

    /// <summary>
    /// Performs the same clean-up as Dispose: clears the grid rows and menu items and disposes the
    /// object reference. After this, a new first render would rebuild the menu from an empty list.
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
    /// Mirrors DisposeAsync, so the same state is released through whichever disposal interface is
    /// called.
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

    public Boolean Checked { get; set; } = true;
    public string defVal = "";
    public string nameOfString = "";

    /// <summary>
    /// Items for the Actions drop-down. The list is filled once on the first render and cleared on
    /// disposal.
    /// </summary>
    public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<DropDownMenuItem>(); 
}
