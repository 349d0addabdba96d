/*
 * Shows and manages the sales prices of one stock item as a hand-built Blazor render tree, and
 * loads, searches and deletes those prices over HTTP. A parent passes a stock ID in selContact and
 * sets ExpanderChangedd. On first render, OnAfterRenderAsync fetches that stock with
 * setDataForPage, which goes through setDataSources and getPrices into setPrices, whose POST
 * result replaces GridData. The search text and date range are stored in browser local storage and
 * read back on first render. Creating or editing a price first sets canshowpricing so the pricing
 * dialog is rendered, then opens it through the captured PricingDialog reference; the dialog's
 * callbacks reload prices and notify the parent through its Action parameters.
 */
using Syncfusion.Blazor.Inputs;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using System;
using Microsoft.AspNetCore.Components.Web;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Net.Http;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;
using Blazored.LocalStorage;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http.Json;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsAuthCore;
using System.Linq.Expressions;
using mibetix.UIComponents;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// The page can also be opened directly at this path. In that case ExpanderChangedd keeps its
    /// default of false, so no stock is fetched on first render and the grid area shows the loader.
    /// </summary>
    [Route("/Objects/InventoryPages/InventorySalesPricingPage")]

    public class InventorySalesPricingPage : ComponentBase , IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited before every request in this class; the requests themselves are sent
        /// through _httpClient below.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; } // Our token
        [Inject]
        private HttpClient _httpClient { get; set; } // HTTP Client Default
        /// <summary>
        /// Created on first render and disposed by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<InventorySalesPricingPage> ObjectReference;
        /// <summary>
        /// Only passed on again, under the same cascading name, to the pricing dialog in
        /// BuildRenderTree.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; } // Renamed Fields
        /// <summary>
        /// Set to a single Search entry on first render; the grid toolbar in BuildRenderTree
        /// declares its search item itself and does not read this list.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>(); // Toolbar
        /// <summary>
        /// Null until the first setPrices finishes, and while null the render shows a loader
        /// instead of the grid. Each reload swaps in a whole new collection instead of changing the
        /// old one.
        /// </summary>
        public ObservableCollection<Stock_Prices> GridData { get; set; }  // Observable For Grid

        /// <summary>
        /// Forwarded unchanged to the pricing dialog as a cascading value, like renameFields.
        /// </summary>
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; } // Regioanl

        /// <summary>
        /// Initial state of the Tab Visibility checkbox. It is copied into isVisEx once, on first
        /// render, and later changes to this parameter are not copied again.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; } // Controls Config

        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }
        /// <summary>
        /// Copied into _isEditing every time parameters are set, and rendering reads that copy.
        /// When true, only the Tab Visibility checkbox is shown; otherwise the Actions menu, the
        /// Create button and the price grid are shown.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        private bool _isEditing { get; set; }
        [Inject]
        private IFileReaderService fileReaderService { get; set; }
        /// <summary>
        /// Called with the checkbox's new value and PanelGUID when the visibility checkbox changes
        /// to a non-null value.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        /// <summary>
        /// Returns an attribute dictionary that holds disabled=true when the current user lacks the
        /// EditStock permission, and an empty dictionary when they have it.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> ds = new Dictionary<string, object>();
            if (!permMethods.Permission.EditStock)
            {
                ds.Add("disabled", true);
            }
            return ds;
        }

        /// <summary>
        /// Invoked without a null check by fieldUpdated and exvisCheckChanged, so the parent has to
        /// supply it before either of them runs.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            StateHasChanged();
        }

        /// <summary>
        /// Given to the pricing dialog as its fieldUpdatedCasc. The parent is always told true,
        /// whatever flag the dialog passes.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);

        }
        /// <summary>
        /// Identifies this panel when its visibility change is reported through expanderChanged.
        /// </summary>
        [Parameter]
        public string PanelGUID { get; set; }
        public bool firstNameField { get; set; }
        /// <summary>
        /// The stock whose prices are listed. setPrices reads its StockID and CreatePrice passes it
        /// to the dialog, so both need a stock loaded through setDataSources first.
        /// </summary>
        public Stock PageData { get; set; }
        public bool isVisEx { get; set; }
        bool DlgVisible = false;
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Tells the given EditContext that the named field of PageData has changed, then asks it
        /// to revalidate. Nothing happens when the field name is null.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var modelIdentifier = new FieldIdentifier(PageData, fieldN);
                if (modelIdentifier.FieldName != null && modelIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(modelIdentifier);
                    args.NotifyValidationStateChanged();
                }

            }
        }
        /// <summary>
        /// Handler for the AlertDialog's dialogClosed callback; it only rerenders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }
        /// <summary>
        /// Posts all the given prices in one request to /DeleteStockPrices, then reloads the list
        /// through getPrices so the grid matches the server. The boolean reply is read but does not
        /// change what happens next.
        /// </summary>
        private async void deletePrice(List<Stock_Prices> args)
        {
            await httpService.setToken();

            // A default token, which is never cancelled.
            CancellationToken cancellationToken = new CancellationToken();

            // Preserve writes and reads $id and $ref reference metadata, and case-sensitive
            // matching means JSON property names must match the model exactly. Every request in
            // this class uses the same settings.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, 
                MaxDepth = 128
            };

            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/DeleteStockPrices", args, options, cancellationToken);
            var retRes = await responseMessage.Content.ReadFromJsonAsync<bool>(options, default(CancellationToken));

            await getPrices();

        }
        /// <summary>
        /// Posts each change-log entry in its own request to /DeleteChangeLog and reloads prices
        /// after each one, so three entries mean three deletes and three reloads.
        /// </summary>
        private async void deleteHistory(List<ChangeLog> args)
        {
            foreach (var rem in args)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();

                var options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, 
                    MaxDepth = 128
                };

                HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/DeleteChangeLog", rem, options, cancellationToken);
                var retRes = await responseMessage.Content.ReadFromJsonAsync<bool>(options, default(CancellationToken));

                await getPrices();
            }

        }
        /// <summary>
        /// Wired to the grid's OnActionFailure; it takes no action.
        /// </summary>
        private async void gridFailure(Syncfusion.Blazor.Grids.FailureEventArgs args)
        {

        }
        public void OnActionBegin(ActionEventArgs<ChangeLog> args)
        {

        }
        /// <summary>
        /// Sets avoidSaveOnEnter when Enter is pressed; nothing in this class clears it again.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter") { avoidSaveOnEnter = true; }
        }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Invoked with true, without a null check, when the pricing dialog reports that it has
        /// closed.
        /// </summary>
        [Parameter]
        public Action<bool> recalculateMain { get; set; }

        /// <summary>
        /// When true on first render, the stock selContact is loaded and this flag is then set back
        /// to false inside the component.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// The ID sent to /GetStockByIDAsync as stockID on first render.
        /// </summary>
        [Parameter]
        public long selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// Adds the single Delete Price entry. MoreClick matches on this exact Text, so the two
        /// strings must be changed together. It runs only on first render, so the menu holds one
        /// item.
        /// </summary>
        async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Delete Price",

            });
        }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Sets canshowpricing so the next render creates InventorySellingPriceDetailsPage and
        /// captures it into PricingDialog. It then waits one second and calls openDialog with no
        /// price, which is the create case. The wait gives that render time to run and assign
        /// PricingDialog before it is used.
        /// </summary>
        public async void CreatePrice(MouseEventArgs args)
        {
            canshowpricing = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            PricingDialog.openDialog(PageData, null);

        }
        /// <summary>
        /// Bound to the dialog's additionalDetailsCreated callback. It reloads prices from the
        /// server, refreshes the grid, then rerenders.
        /// </summary>
        public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
        {

            await getPrices();
            pricesDataGrid.Refresh();
            StateHasChanged();


        }
        /// <summary>
        /// Asks the parent to recalculate, then rerenders. canshowpricing stays true, so the dialog
        /// stays in the tree for its next use.
        /// </summary>
        public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
        {
            recalculateMain(true);
            StateHasChanged();
        }
        /// <summary>
        /// Starts false so the pricing dialog is not rendered until it is first needed. CreatePrice
        /// and editPrice set it to true, and nothing here sets it back.
        /// </summary>
        public bool canshowpricing = false;
        /// <summary>
        /// Same steps as CreatePrice, but it passes the clicked row so the dialog opens on an
        /// existing price.
        /// </summary>
        private async void editPrice(Stock_Prices args)
        {
            canshowpricing = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            PricingDialog.openDialog(PageData, args);

        }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        public bool isLookingUp = false;
        /// <summary>
        /// Reloads prices from the server and refreshes the grid.
        /// </summary>
        public async void priceCreated(bool refresh)
        {
            await getPrices();
            pricesDataGrid.Refresh();
        }

        /// <summary>
        /// Captured only while canshowpricing is true, so it is null before the first create or
        /// edit.
        /// </summary>
        private InventorySellingPriceDetailsPage PricingDialog;

        /// <summary>
        /// Captured only when the grid is rendered, that is, when not editing and GridData is
        /// non-null. searchEntity, MoreClick and the dialog handlers call it directly.
        /// </summary>
        private SfGrid<Stock_Prices> pricesDataGrid;

        /// <summary>
        /// Sends whatever rows are checked at that moment to deletePrice, whatever their number.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Delete Price")
            {
                deletePrice(await pricesDataGrid.GetSelectedRecordsAsync());
            }
        }

        /// <summary>
        /// Fetches the stock by ID and passes it to setDataSources only when no stock is loaded yet
        /// or the fetched one is not Equals to the current one; otherwise the current prices stay
        /// as they are. It returns true in every case.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, 
                MaxDepth = 128
            };

            var pageDataRetrieved = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + $"{selectedContactsid}", options, cancellationToken);
            if (PageData == null || !PageData.Equals(pageDataRetrieved) )
            {
                await setDataSources(pageDataRetrieved);
            }


            return true;
        }
        /// <summary>
        /// Set true on first render.
        /// </summary>
        public bool CanRenderDetails;

        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// The term sent as SearchText. It moves between empty and null in several places:
        /// searchEntity stores an empty term as null, and first render turns null back into empty.
        /// </summary>
        private string searchText = "";

        /// <summary>
        /// Shows the grid spinner, stores the term and reloads. An empty or null term is stored and
        /// sent as null. For example, clearing the box and searching saves null, and on the next
        /// first render the box is shown empty. setPrices hides the spinner when it finishes.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null) { searchText = ""; }
            await pricesDataGrid.ShowSpinnerAsync();
            if (searchText == "")
            {
                searchText = null;
            }
            await localStorage.SetItemAsync("searchPricingText", searchText);

            await getPrices();


        }
        public async void Input(InputEventArgs args)
        {
            var val = args.Value;

        }
        public string searchName { get; set; }
        /// <summary>
        /// Runs on the text box's ValueChange and only copies the committed text into searchText;
        /// the query itself waits for searchEntity.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            var value = args.Value;
            searchText = args.Value;
        }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        SfTextBox searchBox;
        /// <summary>
        /// The default range runs from one year before the component is created to one day after
        /// it. onChange and the values restored from local storage replace it. setPrices does not
        /// put these dates in its request; they only decide whether getPrices calls it.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Stores the range and reloads only when both ends are set. If either end is cleared, the
        /// fields are still updated but nothing is saved or fetched.
        /// </summary>
        private async void onChange(RangeEventArgs args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchPricingStartValue", StartValue);
                    await localStorage.SetItemAsync("searchPricingEndValue", EndValue);
                    await getPrices();
                    StateHasChanged();
                }
            }
        }
        public string defVal = "";
        public string nameOfString = "";
        private AlertDialog AlertDialogs;
        /// <summary>
        /// PageData must be set before getPrices runs, because setPrices reads PageData.StockID to
        /// build its request.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {

            // Primary Source
            PageData = selectedContacts;
            await getPrices();

            StateHasChanged();


            return true;
        }
        /// <summary>
        /// Posts the search term, a cap of 1000 results and the current stock's ID to
        /// /SearchStockPrices. The reply becomes the new GridData, and the spinner shown by
        /// searchEntity is hidden once the grid exists.
        /// </summary>
        public async Task<bool> setPrices()
        {
            var args = new searchStockPriceData
            {
                SearchText = searchText,
                MaxResults = 1000,
                ParentID = PageData.StockID
            };
            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, 
                MaxDepth = 128
            };

            HttpResponseMessage responseMessage = await _httpClient.PostAsJsonAsync("/SearchStockPrices", args, options, cancellationToken);
            var retRes = await responseMessage.Content.ReadFromJsonAsync<List<Stock_Prices>>(options, default(CancellationToken));

            // The ObservableCollection constructor copies the returned list, and throws
            // ArgumentNullException if the reply body is null.
            GridData = new ObservableCollection<Stock_Prices>(retRes);
            if (pricesDataGrid != null)
            {
                await pricesDataGrid.HideSpinnerAsync();
            }


            return true;
        }
        public async Task<bool> setDropdownSources()
        {
            return true;
        }
        /// <summary>
        /// Toggles isVisEx instead of copying args.Checked. It reports the checkbox's own value
        /// with PanelGUID when that value is non-null, then tells the parent that a field changed.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            
            if (args.Checked != null) 
            {
                expanderChanged(args.Checked.Value, PanelGUID);

            }
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }
        private SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Runs setPrices only when both dates are set. A date earlier than the fixed cutoff is
        /// reset first: the start becomes one year before now and the end becomes now. For example,
        /// a default DateTime start is replaced by now minus one year. It returns true whether or
        /// not a fetch ran.
        /// </summary>
        public async Task<bool> getPrices()
        {
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    if (DateTime.Compare(StartValue.Value, new DateTime(1755, 8, 1)) < 0)
                    {
                        StartValue = DateTime.Now.AddYears(-1);
                    }
                    if (DateTime.Compare(EndValue.Value, new DateTime(1755, 8, 1)) < 0)
                    {
                        EndValue = DateTime.Now;
                    }
                    await setPrices();

                }
            }
            return true;
        }
        /// <summary>
        /// Bound to the Create button's Disabled attribute; nothing in this class changes it from
        /// false.
        /// </summary>
        bool isdisab = false;
        bool avoidSaveOnEnter = false;
        public ValidationMessage<Customers_Contacts> valMessage;

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        private EditForm mainForm;
        private SfDialog DialogObj;
        /// <summary>
        /// Does its work on the first render only. It copies isVisExp, loads the stock when
        /// ExpanderChangedd is set, adds the Delete Price action, then reads the saved search text
        /// and date range. Because the stock loads before the saved values are read, that first
        /// fetch uses the field defaults, and the saved values apply from the next search or range
        /// change.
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
                toolBarForSpare = new List<string>()
                {
                    "Search",
                };

                string a = await localStorage.GetItemAsync<String>("searchPricingText");
                searchText = a;
                // The literal string "null" is treated as no search text, the same as a missing
                // value, so the box starts empty.
                if (searchText == "null") { searchText = null; }
                if (searchText == null) { searchText = ""; }
                searchName = searchText;

                // Saved dates replace the defaults only when present; a missing key leaves the
                // default range in place.
                searchHistoryStartValue = await localStorage.GetItemAsync<DateTime?>("searchPricingStartValue");
                if (searchHistoryStartValue != null)
                {
                    StartValue = searchHistoryStartValue;
                }
                searchHistoryEndValue = await localStorage.GetItemAsync<DateTime?>("searchPricingEndValue");
                if (searchHistoryEndValue != null)
                {
                    EndValue = searchHistoryEndValue;
                }

            }
        }
        DateTime? searchHistoryStartValue;
        DateTime? searchHistoryEndValue;
        bool selDD = false;
        bool isPressing = false;
        /// <summary>
        /// Releases the DotNetObjectReference, the same step Dispose and DisposeAsync take.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the markup by hand. Each sequence number is a fixed constant at its call site so
        /// Blazor's diff can match frames between renders. When editing, keep them literal and
        /// unique within each builder. The AlertDialog is always present, the pricing dialog
        /// appears once canshowpricing is set, and the rest depends on _isEditing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The dialog gets the two cascading lists under the names it expects, and its
            // callbacks are bound to this page's handlers.
            if (canshowpricing)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(3);
                builder.AddAttribute(4, "Value", renameFields);
                builder.AddAttribute(5, "Name", "renameFields");
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<CascadingValue<List<RegionalVocab>>>(7);
                    builder2.AddAttribute(8, "Value", regionalVocab);
                    builder2.AddAttribute(9, "Name", "regionalVocab");
                    builder2.AddAttribute(10, "ChildContent", (RenderFragment)(builder3 =>
                    {
                        builder3.OpenComponent<InventorySellingPriceDetailsPage>(11);
                        builder3.AddAttribute(12, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                        builder3.AddAttribute(13, "additionalDetailsCreated", new Action<bool>(InventorySalesPricingPageDialogCreatedAlert));
                        builder3.AddAttribute(14, "dialogClosed", new Action<bool>(InventorySalesPricingDetailsPageDialogClosedAlert));
                        // This capture is what CreatePrice and editPrice rely on when they call
                        // openDialog after their delay.
                        builder3.AddComponentReferenceCapture(15, value => PricingDialog = (InventorySellingPriceDetailsPage)value);
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetInventorySalesPricingPage");
            // Editing mode only shows the tab visibility checkbox, whose changes go to
            // exvisCheckChanged.
            if (_isEditing)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "row mt-3 ml-2");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(22);
                builder.AddAttribute(23, "Label", "Tab Visibility");
                builder.AddAttribute(24, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddAttribute(25, "Checked", isVisEx);
                builder.AddAttribute(26, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(27, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            // Normal mode shows the Actions menu, the Create button, and either the loader or the
            // grid.
            if (!_isEditing)
            {
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "row mt-3 ml-1");

                builder.OpenElement(30, "div");
                builder.OpenComponent<SfDropDownButton>(31);
                builder.AddAttribute(32, "Content", "Actions");
                builder.AddAttribute(33, "Items", ActionItems);
                // DropDownButtonEvents routes each chosen menu item to MoreClick, which acts on
                // the item's Text.
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<DropDownButtonEvents>(35);
                    builder2.AddAttribute(36, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "ml-2");
                builder.OpenComponent<SfButton>(40);
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreatePrice));
                builder.AddAttribute(42, "Disabled", isdisab);
                builder.AddAttribute(43, "CssClass", "e-success");
                builder.AddAttribute(44, "ChildContent", (RenderFragment)(builder2 => builder2.AddContent(45, "Create")));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "container-fluid mt-3");
                // GridData stays null until the first price fetch finishes, so the loader stands
                // in for the grid until then.
                if (GridData == null)
                {
                    builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(48);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<SfGrid<Stock_Prices>>(49);
                    builder.AddAttribute(50, "ID", "SalesPricingDG");
                    builder.AddAttribute(51, "AllowTextWrap", false);
                    builder.AddAttribute(52, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                    builder.AddAttribute(53, "DataSource", GridData);
                    builder.AddAttribute(54, "Height", "400px");
                    builder.AddAttribute(55, "AllowPaging", true);
                    builder.AddAttribute(56, "AllowGrouping", false);
                    builder.AddAttribute(57, "AllowFiltering", true);
                    builder.AddAttribute(58, "ChildContent", (RenderFragment)(builder2 =>
                    {
                        builder2.OpenComponent<GridEvents<Stock_Prices>>(59);
                        builder2.AddAttribute(60, "OnActionFailure", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, gridFailure));
                        builder2.CloseComponent();

                        builder2.OpenComponent<SfToolbar>(62);
                        builder2.AddAttribute(63, "ChildContent", (RenderFragment)(builder3 =>
                        {
                            builder3.OpenComponent<ToolbarItems>(64);
                            builder3.AddAttribute(65, "ChildContent", (RenderFragment)(builder4 =>
                            {
                                builder4.OpenComponent<ToolbarItem>(66);
                                builder4.AddAttribute(67, "Width", "120");
                                builder4.AddAttribute(68, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                builder4.AddAttribute(69, "TooltipText", "Search using entered text");
                                builder4.AddAttribute(70, "Template", (RenderFragment)(builder5 =>
                                {
                                    builder5.OpenElement(71, "div");
                                    builder5.AddAttribute(72, "class", "ml-4");

                                    // The search box is bound two ways to searchName, which first
                                    // render fills from local storage. Its ValueChange copies the
                                    // committed text into searchText, which is what the search
                                    // button sends.
                                    builder5.OpenComponent<SfTextBox>(73);
                                    builder5.AddAttribute(74, "Placeholder", "Search");
                                    builder5.AddAttribute(75, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                    builder5.AddAttribute(76, "CssClass", "SearchOperationsDDDC");
                                    builder5.AddAttribute(77, "ShowClearButton", true);
                                    builder5.AddAttribute(78, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                                    builder5.AddAttribute(79, "Value", searchName);
                                    // Together with Value, these two attributes make up the
                                    // two-way binding for searchName.
                                    builder5.AddAttribute(80, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { searchName = value; }));
                                    builder5.AddAttribute(81, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                    builder5.AddComponentReferenceCapture(82, value => searchBox = (SfTextBox)value);
                                    builder5.CloseComponent();

                                    builder5.OpenComponent<SfButton>(84);
                                    // Clicking the search icon runs searchEntity, which saves the
                                    // term and reloads prices.
                                    builder5.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                    builder5.AddAttribute(86, "CssClass", "mb-1 mt-1 e-flat");
                                    builder5.AddAttribute(87, "IsPrimary", true);
                                    builder5.AddAttribute(88, "ChildContent", (RenderFragment)(builder6 =>
                                        builder6.AddMarkupContent(89, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
                                    builder5.CloseComponent();

                                    builder5.CloseElement();
                                }));
                                builder4.CloseComponent();
                            }));
                            builder3.CloseComponent();
                        }));
                        builder2.CloseComponent();

                        builder2.OpenComponent<GridPageSettings>(91);
                        builder2.AddAttribute(92, "PageSize", 10);
                        builder2.CloseComponent();

                        builder2.OpenComponent<GridFilterSettings>(94);
                        builder2.AddAttribute(95, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        builder2.CloseComponent();

                        // Only the checkboxes select rows, and several can be selected; these
                        // checked rows are the ones MoreClick deletes. ResetOnRowClick clears the
                        // other selections when a row body is clicked.
                        builder2.OpenComponent<GridSelectionSettings>(97);
                        builder2.AddAttribute(98, "CheckboxOnly", true);
                        builder2.AddAttribute(99, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                        builder2.AddAttribute(100, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        builder2.CloseComponent();

                        builder2.OpenComponent<GridColumns>(102);
                        builder2.AddAttribute(103, "ChildContent", (RenderFragment)(builder3 =>
                        {
                            builder3.OpenComponent<GridColumn>(104);
                            builder3.AddAttribute(105, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            builder3.AddAttribute(106, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            builder3.AddAttribute(107, "AutoFit", false);
                            builder3.AddAttribute(108, "AllowResizing", false);
                            builder3.AddAttribute(109, "MinWidth", "50");
                            builder3.AddAttribute(110, "Width", "50");
                            builder3.CloseComponent();

                            builder3.OpenComponent<GridColumn>(112);
                            builder3.AddAttribute(113, "HeaderText", "Edit");
                            builder3.AddAttribute(114, "Width", "80");
                            builder3.AddAttribute(115, "MinWidth", "80");
                            builder3.AddAttribute(116, "Template", (RenderFragment<object>)(context => builder4 =>
                            {
                                builder4.OpenElement(117, "div");
                                builder4.OpenComponent<SfButton>(118);
                                builder4.AddAttribute(119, "CssClass", "e-link");
                                // Each row's Edit link passes its own row to editPrice on mouse
                                // up.
                                builder4.AddAttribute(120, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editPrice(context as Stock_Prices)));
                                builder4.AddAttribute(121, "ChildContent", (RenderFragment)(builder5 => builder5.AddContent(122, "Edit")));
                                builder4.CloseComponent();
                                builder4.CloseElement();
                            }));
                            builder3.CloseComponent();

                            // A hidden primary-key column that lets the grid tell rows apart, for
                            // example when tracking selection.
                            builder3.OpenComponent<GridColumn>(124);
                            builder3.AddAttribute(125, "Field", "StockPriceID");
                            builder3.AddAttribute(126, "HeaderText", "PriceID");
                            builder3.AddAttribute(127, "IsPrimaryKey", true);
                            builder3.AddAttribute(128, "Visible", false);
                            builder3.AddAttribute(129, "AllowEditing", false);
                            builder3.AddAttribute(130, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            builder3.AddAttribute(131, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            builder3.CloseComponent();

                            builder3.OpenComponent<GridColumn>(133);
                            builder3.AddAttribute(134, "Field", "PriceBandIDRef");
                            builder3.AddAttribute(135, "HeaderText", "Price Band");
                            builder3.AddAttribute(136, "AllowEditing", false);
                            builder3.AddAttribute(137, "Width", "100");
                            builder3.AddAttribute(138, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            builder3.AddAttribute(139, "Visible", true);
                            builder3.AddAttribute(140, "Template", (RenderFragment<object>)(context => builder4 =>
                            {
                                // The band name is shown only when the price's band navigation
                                // came back in the response; otherwise the cell stays empty.
                                var price = context as Stock_Prices;
                                builder4.OpenElement(141, "div");
                                if (price.PriceBandIDRefNavigation != null)
                                {
                                    builder4.AddContent(142, price.PriceBandIDRefNavigation.BandName);
                                }
                                builder4.CloseElement();
                            }));
                            builder3.CloseComponent();

                            builder3.OpenComponent<GridColumn>(144);
                            builder3.AddAttribute(145, "Field", "IsDefaultStockPrice");
                            builder3.AddAttribute(146, "HeaderText", "Default");
                            builder3.AddAttribute(147, "AllowEditing", false);
                            builder3.AddAttribute(148, "Width", "100");
                            builder3.AddAttribute(149, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                            builder3.AddAttribute(150, "Visible", true);
                            builder3.CloseComponent();

                            builder3.OpenComponent<GridColumn>(152);
                            builder3.AddAttribute(153, "Field", "SellingPrice");
                            builder3.AddAttribute(154, "HeaderText", "Price");
                            builder3.AddAttribute(155, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                            // C2 is currency with two decimals in the current culture; for
                            // example, 12.5 shows as $12.50 under en-US.
                            builder3.AddAttribute(156, "Format", "C2");
                            builder3.AddAttribute(157, "AllowEditing", false);
                            builder3.AddAttribute(158, "Width", "100");
                            builder3.AddAttribute(159, "Visible", true);
                            builder3.CloseComponent();
                        }));
                        builder2.CloseComponent();
                    }));
                    // Assigns pricesDataGrid each time the grid is rendered.
                    builder.AddComponentReferenceCapture(160, value => pricesDataGrid = (SfGrid<Stock_Prices>)value);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(161, "\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            // The selectors in this inline stylesheet are global, so they apply to the whole page
            // while this component is rendered, not just to its own markup.
            builder.AddMarkupContent(162, "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n\n            tempInvis {\n                visibility: hidden;\n            }\n\n            .DialogClass {\n                max-width: 450px;\n            }\n\n            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n            #container {\n                height: 365px;\n            }\n\n            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n            td {\n                padding: 4px;\n            }\n\n             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n</style>");
        }

        /// <summary>
        /// Clears the grid data and action list and releases the object reference. When a component
        /// implements both disposal interfaces, Blazor calls only this asynchronous one.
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
        /// Performs the same clean-up as DisposeAsync for callers that dispose the component
        /// synchronously.
        /// </summary>
        public void Dispose()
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
