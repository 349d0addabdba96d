/*
 * Shows the alternate stock items linked to one stock record in a Syncfusion grid and lets users
 * add, edit, delete and search them. After the first render it restores the search text and a date
 * range from browser local storage. If the ExpanderChangedd parameter is set, it then loads the
 * stock record for selContact and goes setDataSources, setDropdownSources, getPrices, setPrices,
 * which posts a search to the server and fills GridData. Adding and editing go through a child
 * details dialog that is rendered only once canshowalts is set; its created callback reloads the
 * grid, and deletion posts the grid's selected rows and reloads. When the cascaded editing flag is
 * on, the action bar and grid are replaced by a tab visibility checkbox that reports to the parent
 * through expanderChanged and fieldUpdatedCasc.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using SfTextBox = Syncfusion.Blazor.Inputs.SfTextBox;
using InputEventArgs = Syncfusion.Blazor.Inputs.InputEventArgs;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;
using RangeEventArgs = Syncfusion.Blazor.Calendars.RangeEventArgs;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    [Route("/Objects/InventoryPages/InventoryAlternatesPage")]
    public class InventoryAlternatesPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// The default window runs from one year back to one day ahead. The first render overwrites
        /// it with stored values, and getPrices resets either bound that falls before its minimum
        /// date.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        #region predefined item lists

        /// <summary>
        /// loadActionList fills this with a single "Delete Alternate" entry on first render.
        /// MoreClick matches on that exact text, so the two strings must stay identical.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Text sent as SearchText with every search. searchChanged sets it from the box,
        /// searchEntity turns an empty value into null before storing it, and the first render
        /// restores it from local storage as an empty string rather than null.
        /// </summary>
        string searchText = "";

        #endregion predefined item lists

        #region cascading values

        /// <summary>
        /// renameFields and regionalVocab are passed straight back down, under the same names, as
        /// cascading values around the details dialog.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        #endregion cascading values

        #region data monitors

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        #endregion data monitors

        #region service injectors

        /// <summary>
        /// setToken is awaited on this service before every request made with _httpClient.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Read by DisableFormFunction to decide whether inputs get a disabled attribute.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        #endregion service injectors

        #region mapcards editing

        /// <summary>
        /// Copied into isVisEx once, on the first render, so later changes to this parameter do not
        /// move the checkbox.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// The cascaded flag is copied into _isEditing in OnParametersSetAsync, and the render tree
        /// reads only that copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        private bool _isEditing { get; set; }

        /// <summary>
        /// Invoked with the new checked state and PanelGUID when the visibility checkbox changes.
        /// There is no null check, so the parent must supply it whenever editing mode can be shown.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        #endregion mapcards editing

        /// <summary>
        /// Stays null until the first search completes. While it is null the render tree shows a
        /// CubeLoader in place of the grid.
        /// </summary>
        public ObservableCollection<Stock_Alternates> GridData { get; set; }

        #region panel setup

        [Parameter]
        public string PanelGUID { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        DotNetObjectReference<InventoryAlternatesPage> ObjectReference;

        #endregion panel setup

        #region navigation section

        public bool firstNameField { get; set; } = false;

        #endregion navigation section

        #region page properties

        /// <summary>
        /// The stock record whose StockID becomes ParentID in every search. setPrices dereferences
        /// it, so setDataForPage or setDataSources must have run before any search.
        /// </summary>
        public Stock PageData { get; set; }

        /// <summary>
        /// Checked state of the tab visibility checkbox, flipped on each change event.
        /// </summary>
        public bool isVisEx { get; set; }
        #endregion page properties

        /// <summary>
        /// Returns an attribute dictionary for spreading onto inputs. It holds disabled=true when
        /// the EditStock permission is false and is empty otherwise, so inputs stay enabled for
        /// users who may edit stock.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            var htmlAttributes = new Dictionary<string, object>();

            if (permMethods.Permission.EditStock == false)
            {
                htmlAttributes.Add("disabled", true);
            }

            return htmlAttributes;
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Set message validation on the stock master card
        /// </summary>
        /// <param name="args"></param>
        /// <param name="fieldN"></param>
        public void setMessageStore(EditContext args, string? fieldN)
        {
            // Nothing happens for a null field name. Otherwise a FieldIdentifier on PageData is
            // built for the named property, and the edit context is told that the field changed
            // and that validation state changed, so its messages re-evaluate.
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

        /// <summary>
        /// Passed to AlertDialog as dialogClosed; it only re-renders the page.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// References filled by reference capture during rendering; they stay null until the frame
        /// holding each component has rendered. AltsDialog is set only after canshowalts is true
        /// and a render has followed.
        /// </summary>
        SfSpinner SpinnerObj;

        SfGrid<Stock_Alternates> pricesDataGrid;
        InventoryAlternatesDetailsPage AltsDialog;
        SfDialog DialogObj;
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;

        public ValidationMessage<Customers_Contacts> valMessage;
        SfTextBox searchBox;
        AlertDialog AlertDialogs;
        bool DlgVisible = false;

        #region actions

        /// <summary>
        /// Bound to the Disabled parameter of the Add button.
        /// </summary>
        bool isdisab = false;

        /// <summary>
        /// Sends every selected row in one request, reads the boolean reply, then reloads the grid
        /// through getPrices.
        /// </summary>
        async void deletePrice(List<Stock_Alternates> args)
        {
            await httpService.setToken();

            // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so the server must use
            // the same format. The identical options object is built for every request in this
            // class.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var res = await _httpClient
                     .PostAsJsonAsync("/DeleteStockAlternates", args, options);

            var relcont = await res.Content.ReadFromJsonAsync<bool>(options);

            await getPrices();
        }

        /// <summary>
        /// Unlike deletePrice, this posts one request per ChangeLog entry and reloads the grid
        /// after each one. For three entries that is three deletes and three searches.
        /// </summary>
        async void deleteHistory(List<ChangeLog> args)
        {
            foreach (ChangeLog rem in args)
            {
                await httpService.setToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var res = await _httpClient
                         .PostAsJsonAsync("/DeleteChangeLog", rem, options);

                var relcont = await res.Content.ReadFromJsonAsync<bool>(options);

                await getPrices();
            }
        }

        async void gridFailure(FailureEventArgs args)
        {
        }

        public void OnActionBegin(ActionEventArgs<ChangeLog> args)
        {
        }

        bool avoidSaveOnEnter = false;

        /// <summary>
        /// On the Enter key it only sets avoidSaveOnEnter to true. Other keys leave the flag as it
        /// is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        #endregion actions

        #region methods

        /// <summary>
        /// Gates rendering of the details dialog. It is only ever set to true, so once a dialog has
        /// been opened the component stays in the tree.
        /// </summary>
        public bool canshowalts = false;

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public long selContact { get; set; }

        public bool isLookingUp = false;

        /// <summary>
        /// Set to true on the first render.
        /// </summary>
        public bool CanRenderDetails = false;

        protected override async Task OnInitializedAsync()
        {
        }

        bool selDD = false;
        bool isPressing = false;

        /// <summary>
        /// Called once, from the first render, so ActionItems holds one entry.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete Alternate" });
        }

        /// <summary>
        /// Shows the overlay spinner, sets canshowalts and queues a render so the dialog component
        /// exists and AltsDialog gets captured. Outside Android and iOS it waits one second before
        /// calling openDialog with null as the record, which opens an empty dialog for a new
        /// alternate. The spinner is hidden later, when the dialog calls loadedcomp.
        /// </summary>
        public async void CreatePrice(MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();

            canshowalts = true;
            await InvokeAsync(StateHasChanged);

            if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
            {
                await Task.Delay(1000);
            }

            AltsDialog.openDialog(PageData, null);
        }

        /// <summary>
        /// Wired to the dialog's loadedcomp parameter. It hides the spinner that CreatePrice
        /// showed.
        /// </summary>
        public async void loadedcomp(bool args)
        {
            await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Wired to the dialog's additionalDetailsCreated parameter. It reloads GridData, refreshes
        /// the grid and re-renders, so new or edited alternates appear.
        /// </summary>
        public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
        {
            await getPrices();
            pricesDataGrid.Refresh();
            StateHasChanged();
        }
        public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Follows the same sequence as CreatePrice but passes the clicked row to openDialog and
        /// shows no spinner.
        /// </summary>
        async void editPrice(Stock_Alternates args)
        {
            canshowalts = true;
            await InvokeAsync(StateHasChanged);

            if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
            {
                await Task.Delay(1000);
            }

            AltsDialog.openDialog(PageData, args);
        }

        public async void priceCreated(bool refresh)
        {
            await getPrices();
            pricesDataGrid.Refresh();
        }

        /// <summary>
        /// Deletes whatever rows are checked in the grid when "Delete Alternate" is picked. With no
        /// rows selected, an empty list is posted and the grid still reloads.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Delete Alternate")
            {
                var sel = await pricesDataGrid.GetSelectedRecordsAsync();
                deletePrice(sel);
            }
        }

        /// <summary>
        /// Fetches the stock by id with a GET, replaces PageData only when it is null or the
        /// fetched record does not equal it, and then always reloads the alternates through
        /// setDropdownSources. It returns true in every path that completes.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var selContacts = await _httpClient
                    .GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + selectedContactsid.ToString(), options);

            if (PageData == null || PageData.Equals(selContacts) == false)
            {
                await setDataSources(selContacts);
            }

            await setDropdownSources();

            return true;
        }

        /// <summary>
        /// Copies the cascaded editing flag on every parameter update, so a parent toggle switches
        /// the layout on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Null is first coerced to an empty string so the comparison below works; an empty string
        /// is then stored as null. For example, a cleared box stores null under
        /// "searchPricingText", and the next first render turns it back into an empty string. The
        /// grid spinner is shown here and hidden again at the end of setPrices.
        /// </summary>
        public async void searchEntity()
        {
            if (searchText == null)
            {
                searchText = "";
            }

            await pricesDataGrid.ShowSpinnerAsync();

            if (searchText == "")
            {
                searchText = null;
            }

            await localStorage.SetItemAsync("searchPricingText", searchText);

            await getPrices();
        }

        public void Input(InputEventArgs args)
        {
            _ = args.Value;
        }

        /// <summary>
        /// Keeps the committed text box value; no search runs until the search button calls
        /// searchEntity.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            searchText = args.Value;
        }

        /// <summary>
        /// Handler for a date range change. Both bounds are updated, but they are persisted to
        /// local storage and a reload is started only when both are non-null.
        /// </summary>
        private async void onChange(RangeEventArgs args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null && EndValue != null)
            {
                //set local storage here
                await localStorage.SetItemAsync("searchPricingStartValue", StartValue);
                await localStorage.SetItemAsync("searchPricingEndValue", EndValue);
                await getPrices();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Replaces PageData and re-renders; it returns true unconditionally.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }

        DateTime? searchHistoryStartValue { get; set; }
        DateTime? searchHistoryEndValue { get; set; }

        /// <summary>
        /// Asks for at most 1000 alternates of the current stock that match searchText. The reply
        /// is wrapped in a new ObservableCollection, so the grid's DataSource parameter gets a new
        /// reference on the next render. A null reply body makes the ObservableCollection
        /// constructor throw.
        /// </summary>
        public async Task<bool> setPrices()
        {
            var searchData = new searchAltSupData()
            {
                MaxResults = 1000,
                ParentID = PageData.StockID,
                SearchText = searchText
            };

            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var res = await _httpClient
                                            .PostAsJsonAsync("/SearchStockAlternates", searchData, options);
            var payableInfo =
                await res
                .Content
                .ReadFromJsonAsync<List<Stock_Alternates>>(options);

            GridData = new ObservableCollection<Stock_Alternates>(payableInfo);

            // The grid reference is null until GridData has been non-null for one render, so the
            // first load has no grid spinner to hide.
            if (pricesDataGrid != null)
            {
                await pricesDataGrid.HideSpinnerAsync();
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Delegates to getPrices and returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await getPrices();
            return true;
        }

        #region genericcontrolevents

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// isVisEx is toggled rather than read from args, so it stays in step with the checkbox
        /// only if each event is a real toggle. expanderChanged is skipped when Checked has no
        /// value, but fieldUpdatedCasc(true) is always invoked and must be supplied.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }

        #endregion genericcontrolevents

        /// <summary>
        /// Searches only when both StartValue and EndValue have values; otherwise it returns true
        /// without loading anything. A bound earlier than minDate is reset before the search: a
        /// start of 1700-01-01 becomes now minus one year, and an end of 1700-01-01 becomes now.
        /// </summary>
        public async Task<bool> getPrices()
        {
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    var minDate = new DateTime(1755, 8, 1);

                    if (DateTime.Compare(StartValue.Value, minDate) < 0)
                    {
                        StartValue = System.DateTime.Now.AddYears(-1);
                    }

                    if (DateTime.Compare(EndValue.Value, minDate) < 0)
                    {
                        EndValue = System.DateTime.Now;
                    }

                    await setPrices();
                }
            }

            return true;
        }

        /// <summary>
        /// All setup runs after the first render, because component references and local storage
        /// access are only usable then.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Reference to this component for JavaScript interop, kept until disposal.
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                await loadActionList();

                toolBarForSpare = new List<string>() { "Search" };

                // Restores the last search text. Both a stored "null" string and a missing value
                // end up as an empty string.
                var p = await localStorage.GetItemAsync<string>("searchPricingText");
                searchText = p;

                if (searchText == "null")
                {
                    searchText = null;
                }

                if (searchText == null)
                {
                    searchText = "";
                }

                // Seeds the text box's bound value so the restored search text is visible in the
                // toolbar.
                searchName = searchText;
                // A stored date replaces the default bound only when present; with nothing stored
                // the one-year default window remains.
                var q = await localStorage.GetItemAsync<DateTime?>("searchPricingStartValue");
                searchHistoryStartValue = q;

                if (searchHistoryStartValue != null)
                {
                    StartValue = searchHistoryStartValue;
                }

                q = await localStorage.GetItemAsync<DateTime?>("searchPricingEndValue");
                searchHistoryEndValue = q;

                if (searchHistoryEndValue != null)
                {
                    EndValue = searchHistoryEndValue;
                }

                // The flag is cleared before loading, so the stock record is fetched only on this
                // first render. When it is false, PageData and GridData stay null until a parent
                // calls setDataForPage.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }

                StateHasChanged();
            }
        }

        #endregion methods
        /// <summary>
        /// Two-way bound to the search box through Value, ValueChanged and ValueExpression, while
        /// searchChanged separately copies committed values into searchText.
        /// </summary>
        public string searchName { get; set; }

        #region layout

        /// <summary>
        /// Builds the UI by hand. The sequence numbers are fixed constants the renderer uses to
        /// match frames between renders, so any new frame needs its own unused number and existing
        /// numbers should not be reused for a different frame.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The alert dialog is always present; closing it calls diagClosedAlert.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Full-page overlay spinner with a CubeLoader template; ZIndex 1300 keeps it above
            // page content. CreatePrice shows it and loadedcomp hides it.
            builder.OpenComponent<SfSpinner>(3);
            builder.AddComponentParameter(4, "Size", "80");
            builder.AddComponentParameter(5, "ZIndex", "1300");
            builder.AddComponentParameter(6, "CssClass", "e-spin-overlay");
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<SpinnerTemplates>(8);
                spinnerContent.AddComponentParameter(9, "Template", (RenderFragment)(spinnerTemplate =>
                {
                    spinnerTemplate.OpenComponent<CubeLoader>(10);
                    spinnerTemplate.CloseComponent();
                }));
                spinnerContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(11, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // The details dialog exists only after canshowalts is set. It receives renameFields
            // and regionalVocab as named cascading values, and its three callbacks reload or
            // re-render this page.
            if (canshowalts)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(12);
                builder.AddComponentParameter(13, "Value", renameFields);
                builder.AddComponentParameter(14, "Name", "renameFields");
                builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(renameContent =>
                {
                    renameContent.OpenComponent<CascadingValue<List<RegionalVocab>>>(16);
                    renameContent.AddComponentParameter(17, "Value", regionalVocab);
                    renameContent.AddComponentParameter(18, "Name", "regionalVocab");
                    renameContent.AddComponentParameter(19, "ChildContent", (RenderFragment)(vocabContent =>
                    {
                        vocabContent.OpenComponent<InventoryAlternatesDetailsPage>(20);
                        vocabContent.AddComponentParameter(21, "loadedcomp", new Action<bool>(loadedcomp));
                        vocabContent.AddComponentParameter(22, "additionalDetailsCreated", new Action<bool>(InventorySalesPricingPageDialogCreatedAlert));
                        vocabContent.AddComponentParameter(23, "dialogClosed", new Action<bool>(InventorySalesPricingDetailsPageDialogClosedAlert));
                        vocabContent.AddComponentReferenceCapture(24, value => AltsDialog = (InventoryAlternatesDetailsPage)value);
                        vocabContent.CloseComponent();
                    }));
                    renameContent.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "id", "targetInventoryAlternatesPage");

            // The two layout blocks are mutually exclusive: editing mode shows only the visibility
            // checkbox, otherwise the actions, the Add button and the grid appear.
            if (_isEditing)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "row mt-3 ml-2");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(31);
                builder.AddComponentParameter(32, "Label", "Tab Visibility");
                builder.AddComponentParameter(33, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                builder.AddComponentParameter(34, "Checked", (bool?)isVisEx);
                builder.AddComponentParameter(35, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(36, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (!_isEditing)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "row mt-3 ml-1");

                builder.OpenElement(39, "div");
                // The Actions menu lists ActionItems; ItemSelected routes to MoreClick, which
                // handles deletion.
                builder.OpenComponent<SfDropDownButton>(40);
                builder.AddComponentParameter(41, "Content", "Actions");
                builder.AddComponentParameter(42, "Items", ActionItems);
                builder.AddComponentParameter(43, "ChildContent", (RenderFragment)(menuContent =>
                {
                    menuContent.OpenComponent<DropDownButtonEvents>(44);
                    menuContent.AddComponentParameter(45, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
                    menuContent.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "ml-2");
                // The Add button starts CreatePrice.
                builder.OpenComponent<SfButton>(48);
                builder.AddComponentParameter(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreatePrice));
                builder.AddComponentParameter(50, "Disabled", isdisab);
                builder.AddComponentParameter(51, "CssClass", "e-success");
                builder.AddComponentParameter(52, "ChildContent", (RenderFragment)(addLabel => addLabel.AddContent(53, "Add")));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "container-fluid mt-3");

                // A CubeLoader stands in until the first search result arrives, so pricesDataGrid
                // stays null during that time.
                if (GridData == null)
                {
                    builder.OpenComponent<CubeLoader>(56);
                    builder.CloseComponent();
                }
                else
                {
                    // The grid pages through GridData ten rows at a time. The reference captured
                    // at the end is what deletion, refresh and the spinner calls rely on.
                    builder.OpenComponent<SfGrid<Stock_Alternates>>(57);
                    builder.AddComponentParameter(58, "ID", "SalesPricingDG");
                    builder.AddComponentParameter(59, "AllowTextWrap", false);
                    builder.AddComponentParameter(60, "GridLines", GridLine.Both);
                    builder.AddComponentParameter(61, "DataSource", GridData);
                    builder.AddComponentParameter(62, "Height", "400px");
                    builder.AddComponentParameter(63, "AllowPaging", true);
                    builder.AddComponentParameter(64, "AllowFiltering", false);
                    builder.AddComponentParameter(65, "AllowSelection", true);
                    builder.AddComponentParameter(66, "ChildContent", (RenderFragment)(gridContent =>
                    {
                        gridContent.OpenComponent<GridEvents<Stock_Alternates>>(67);
                        gridContent.AddComponentParameter(68, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
                        gridContent.CloseComponent();

                        gridContent.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(69);
                        gridContent.AddComponentParameter(70, "ChildContent", (RenderFragment)(toolbarContent =>
                        {
                            toolbarContent.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(71);
                            toolbarContent.AddComponentParameter(72, "ChildContent", (RenderFragment)(toolbarItems =>
                            {
                                toolbarItems.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(73);
                                toolbarItems.AddComponentParameter(74, "Width", "120");
                                toolbarItems.AddComponentParameter(75, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                toolbarItems.AddComponentParameter(76, "TooltipText", "Search using entered text");
                                // The toolbar's input item holds a text box and a search button.
                                // Typing updates searchName and searchText, but only the button
                                // click runs searchEntity.
                                toolbarItems.AddComponentParameter(77, "Template", (RenderFragment)(searchArea =>
                                {
                                    searchArea.OpenElement(78, "div");
                                    searchArea.AddAttribute(79, "class", "ml-4");

                                    searchArea.OpenComponent<SfTextBox>(80);
                                    searchArea.AddComponentParameter(81, "Placeholder", "Search");
                                    searchArea.AddComponentParameter(82, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                    searchArea.AddComponentParameter(83, "CssClass", "SearchOperationsDDDC");
                                    searchArea.AddComponentParameter(84, "ShowClearButton", true);
                                    searchArea.AddComponentParameter(85, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                                    searchArea.AddComponentParameter(86, "Value", searchName);
                                    searchArea.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => searchName = newValue));
                                    searchArea.AddComponentParameter(88, "ValueExpression", (Expression<Func<string>>)(() => searchName));
                                    searchArea.AddComponentReferenceCapture(89, value => searchBox = (SfTextBox)value);
                                    searchArea.CloseComponent();

                                    searchArea.OpenComponent<SfButton>(90);
                                    searchArea.AddComponentParameter(91, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                    searchArea.AddComponentParameter(92, "CssClass", "mb-1 mt-1 e-flat");
                                    searchArea.AddComponentParameter(93, "IsPrimary", true);
                                    searchArea.AddComponentParameter(94, "ChildContent", (RenderFragment)(searchIcon =>
                                        searchIcon.AddMarkupContent(95, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
                                    searchArea.CloseComponent();

                                    searchArea.CloseElement();
                                }));
                                toolbarItems.CloseComponent();
                            }));
                            toolbarContent.CloseComponent();
                        }));
                        gridContent.CloseComponent();

                        gridContent.OpenComponent<GridPageSettings>(96);
                        gridContent.AddComponentParameter(97, "PageSize", 10);
                        gridContent.CloseComponent();

                        gridContent.OpenComponent<GridFilterSettings>(98);
                        gridContent.AddComponentParameter(99, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                        gridContent.CloseComponent();

                        gridContent.OpenComponent<GridSelectionSettings>(100);
                        // Rows are selected only through the checkbox column, several at once, and
                        // a row click resets the checkbox selection. The checked rows are what
                        // MoreClick deletes.
                        gridContent.AddComponentParameter(101, "CheckboxOnly", true);
                        gridContent.AddComponentParameter(102, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                        gridContent.AddComponentParameter(103, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                        gridContent.CloseComponent();

                        gridContent.OpenComponent<GridColumns>(104);
                        gridContent.AddComponentParameter(105, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(106);
                            columns.AddComponentParameter(107, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                            columns.AddComponentParameter(108, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            columns.AddComponentParameter(109, "AutoFit", false);
                            columns.AddComponentParameter(110, "AllowResizing", false);
                            columns.AddComponentParameter(111, "MinWidth", "50");
                            columns.AddComponentParameter(112, "Width", "50");
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(113);
                            columns.AddComponentParameter(114, "HeaderText", "Edit");
                            columns.AddComponentParameter(115, "Width", "80");
                            columns.AddComponentParameter(116, "MinWidth", "80");
                            // Each row gets an Edit link whose mouse-up passes that row, cast to
                            // Stock_Alternates, to editPrice.
                            columns.AddComponentParameter(117, "Template", (RenderFragment<object>)(editRow => editCell =>
                            {
                                editCell.OpenElement(118, "div");
                                editCell.OpenComponent<SfButton>(119);
                                editCell.AddComponentParameter(120, "CssClass", "e-link");
                                editCell.AddComponentParameter(121, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editPrice(editRow as Stock_Alternates)));
                                editCell.AddComponentParameter(122, "ChildContent", (RenderFragment)(editLabel => editLabel.AddContent(123, "Edit")));
                                editCell.CloseComponent();
                                editCell.CloseElement();
                            }));
                            columns.CloseComponent();

                            // The hidden AlternateStockID column is marked as the primary key,
                            // which the grid uses to identify rows.
                            columns.OpenComponent<GridColumn>(124);
                            columns.AddComponentParameter(125, "Field", "AlternateStockID");
                            columns.AddComponentParameter(126, "HeaderText", "AlternateStockID");
                            columns.AddComponentParameter(127, "IsPrimaryKey", true);
                            columns.AddComponentParameter(128, "Visible", false);
                            columns.AddComponentParameter(129, "AllowEditing", false);
                            columns.AddComponentParameter(130, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                            columns.AddComponentParameter(131, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(132);
                            columns.AddComponentParameter(133, "HeaderText", "Name");
                            columns.AddComponentParameter(134, "AllowEditing", false);
                            columns.AddComponentParameter(135, "Width", "300");
                            columns.AddComponentParameter(136, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.AddComponentParameter(137, "Visible", true);
                            // Shows the linked stock's name; when the row carries no nested Stock,
                            // the cell is an empty div.
                            columns.AddComponentParameter(138, "Template", (RenderFragment<object>)(nameRow => nameCell =>
                            {
                                var alternate = nameRow as Stock_Alternates;
                                nameCell.OpenElement(139, "div");
                                if (alternate.Stock != null)
                                {
                                    nameCell.AddContent(140, alternate.Stock.StockName);
                                }
                                nameCell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(141);
                            columns.AddComponentParameter(142, "HeaderText", "Description");
                            columns.AddComponentParameter(143, "AllowEditing", false);
                            columns.AddComponentParameter(144, "Width", "300");
                            columns.AddComponentParameter(145, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                            columns.AddComponentParameter(146, "Visible", true);
                            // Shows the linked stock's description, with the same empty-cell
                            // behaviour as the Name column.
                            columns.AddComponentParameter(147, "Template", (RenderFragment<object>)(descriptionRow => descriptionCell =>
                            {
                                var alternate = descriptionRow as Stock_Alternates;
                                descriptionCell.OpenElement(148, "div");
                                if (alternate.Stock != null)
                                {
                                    descriptionCell.AddContent(149, alternate.Stock.StockDescription);
                                }
                                descriptionCell.CloseElement();
                            }));
                            columns.CloseComponent();
                        }));
                        gridContent.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(150, value => pricesDataGrid = (SfGrid<Stock_Alternates>)value);
                    builder.CloseComponent();
                }

                builder.CloseElement();
            }

            builder.CloseElement();

            // Spacer strip with a background image class placed below the grid area.
            builder.AddMarkupContent(151, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            // This style block is emitted into the page and applies to the whole document while
            // the component is rendered, including overflow hidden on html and body.
            builder.AddMarkupContent(152, @"<style>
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

             .multiline{
        margin-top: 10px;
        width: 400px;

    }
</style>");
        }

        #endregion layout

        #region dispose
        /// <summary>
        /// Disposes only the interop reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the grid data, the action list and CustomersSuppliers, then releases the interop
        /// reference. GridData is null-checked because no search may have completed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            CustomersSuppliers.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same cleanup as DisposeAsync for callers that use the synchronous interface.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            ActionItems.Clear();
            CustomersSuppliers.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion dispose
    }
}
