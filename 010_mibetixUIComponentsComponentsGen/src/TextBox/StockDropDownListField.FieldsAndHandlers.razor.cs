/*
 * Keeps the state and handlers of a Blazor stock picker. The picker is a Syncfusion drop-down of
 * MiniStock records with a browse dialog and with category, sub-category and price-list filters. A
 * new stock ID raises the two-way binding callbacks at once. Work posted through InvokeAsync then
 * fetches that record from the server to refill the one-item list and set the tooltip fields. The
 * filter handlers keep the popup open with PreventClose while they reload the list through
 * getDComboBoxData and FilterAsync, and OnOpen clears the filters. Rendering is gated by
 * shouldRender, which OnParametersSet recomputes once FirstRender is true and which each finished
 * lookup sets back to true.
 */
using Accelist.FluentValidation;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Data;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class StockDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Each request in this file first sets the token through this service, either awaited with
        /// setToken or with setTokenNA in the value setter.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// openBrowse creates a scope from this provider to resolve IFireBaseService.
        /// </summary>
        [Inject] private IServiceProvider ServiceProvider { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        private ScreenSizeJSInterop JSscreen{ get; set; }
        [Parameter] public bool DescriptionDisabled {  get; set; }
        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField>? renameFields { get; set; }
        [Parameter] public List<RegionalVocab>? regionalVocab { get; set; }
        [Parameter] public string entityTypeOverride { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }

        private DotNetObjectReference<StockDropDownListField> ObjectReference;
        private ProductSearchDialog productSearchDialog;
        private SfTooltip toolTipItemWarn;
        private SfTooltip toolTipItemWarnItem;
        [Parameter] public long? quoteItemID { get; set; }
        [Parameter] public long? parentStockID { get; set; }
        [Parameter] public int? parentType { get; set; }
        /// <summary>
        /// pickedItem raises this with the chosen stock ID and the full browse record.
        /// </summary>
        [Parameter] public Action<long?, MiniBrowseStock> CValueChanged { get; set; }
        /// <summary>
        /// browseClosed calls this only when it has been supplied.
        /// </summary>
        [Parameter] public System.Action closeBrowses { get; set; }
        /// <summary>
        /// openBrowse invokes this without a null check, so it must be supplied before the browse
        /// button is used.
        /// </summary>
        [Parameter] public System.Action openBrowses { get; set; }
        /// <summary>
        /// Each read builds a new List from DataSourceObs, so changes to the returned list do not
        /// reach the collection the drop-down shows.
        /// </summary>
        [Parameter] public List<MiniStock> DataSource { get { return DataSourceObs.ToList(); } set { if (value != null) { var transaction1 = DataSourceObs; } } }

        private SfDropDownButton DDfilter;
        /// <summary>
        /// While true, OnClose cancels any attempt to close the drop-down popup; the filter
        /// handlers hold it true for the length of a reload.
        /// </summary>
        public bool PreventClose;
        private GuideNotificationBasicMaterialsEdit guideNot1;
        private GuideNotificationBasicMaterialsEdit guideNot2;
        private GuideNotificationBasicMaterialsEdit guideNot8;
        private GuideNotificationBasicInvMaterialsEdit guideNotInv1;
        private GuideNotificationBasicInvMaterialsEdit guideNotInv2;
        private GuideNotificationBasicInvMaterialsEdit guideNotInv8;
        /// <summary>
        /// TTStockID and TTVis are filled from the fetched record in the CustomStockDropValue
        /// setter, together with TTStockName.
        /// </summary>
        public long TTStockID;
        public bool TTVis;
        /// <summary>
        /// Reports to the parent that editing has started; SetEditingLBIs is invoked without a null
        /// check, so it must be supplied.
        /// </summary>
        private void keyPress()
        {
            SetEditingLBIs.Invoke(true);
        }
        /// <summary>
        /// Counterpart of keyPress, reporting that editing has ended.
        /// </summary>
        private void onBlur()
        {
            SetEditingLBIs.Invoke(false);
        }

        [Parameter] public Action<bool> SetEditingLBIs { get; set; }
        [Parameter] public bool readOn { get; set; }
        [Parameter] public bool canCreate { get; set; }


        [Parameter] public bool TTVisOverride { get; set; }

        /// <summary>
        /// openCreateStock and newStocks both send a ReturnNewItem with itemID 0, the first with an
        /// empty name and the second with the given search text.
        /// </summary>
        [Parameter] public Action<ReturnNewItem> createPressed {  get; set; }
        /// <summary>
        /// addItem sends a ReturnNewItem with itemID 0 and an empty name here.
        /// </summary>
        [Parameter] public Action<ReturnNewItem> createPressedExisting {  get; set; }
        [Parameter] public Action<long> popupLinkClick { get; set; }
        public string genericTextBoxVis { get; set; }
        private long? _value { get; set; }
        private decimal? _valueTP { get; set; }
        [Parameter]
        public decimal? totalPrice
        {
            get
            {
                return _valueTP;
            }
            set
            {
                if (EqualityComparer<decimal?>.Default.Equals(value, _valueTP))
                {
                    return;
                }

                _valueTP = value;
                // The callback task is not awaited, so the setter returns before the parent's
                // handler has finished.
                totalPriceChanged.InvokeAsync(value);
                StateHasChanged();
            }
        }
        [Parameter]
        public EventCallback<decimal?> totalPriceChanged { get; set; }

        private decimal? _valueTC { get; set; }
        [Parameter]
        public decimal? totalCost
        {
            get
            {
                return _valueTC;
            }
            set
            {
                if (EqualityComparer<decimal?>.Default.Equals(value, _valueTC))
                {
                    return;
                }

                _valueTC = value;
                totalCostChanged.InvokeAsync(value);
                StateHasChanged();
            }
        }
        [Parameter]
        public EventCallback<decimal?> totalCostChanged { get; set; }

        [Parameter]
        public decimal? TotalAmountLeftRec { get; set; }

        [Parameter]
        public EventCallback<decimal?> TotalAmountLeftRecChanged { get; set; }

        [Parameter]
        public bool? GoodsFullyReceived { get; set; }

        [Parameter]
        public EventCallback<bool?> GoodsFullyReceivedChanged { get; set; }

        [Parameter]
        public bool IsBundleItem { get; set; }

        [Parameter]
        public bool IsInvBundleItem { get; set; }

        [Parameter]
        public EventCallback<bool> IsFreeTextChanged { get; set; }

        private string _valueD { get; set; }
        [Parameter]
        public string FreeTextDescription
        {
            get
            {
                return _valueD;
            }
            set
            {
                if (EqualityComparer<string>.Default.Equals(value, _valueD))
                {
                    return;
                }

                _valueD = value;
                FreeTextDescriptionChanged.InvokeAsync(value);
                StateHasChanged();
            }
        }
        [Parameter]
        public EventCallback<string> FreeTextDescriptionChanged { get; set; }


        private string _valueB { get; set; }
        [Parameter]
        public string BrowseDescription
        {
            get
            {
                return _valueB;
            }
            set
            {
                if (EqualityComparer<string>.Default.Equals(value, _valueB))
                {
                    return;
                }

                _valueB = value;
                BrowseDescriptionChanged.InvokeAsync(value);
                StateHasChanged();
            }
        }
        [Parameter]
        public EventCallback<string> BrowseDescriptionChanged { get; set; }

        [Parameter]
        public long? CustomStockDropValue
        {
            get
            {

                return _value;
            }
            set
            {
                if (EqualityComparer<long?>.Default.Equals(value, _value))
                {
                    return;
                }
                if (value != null)
                {
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    using CancellationTokenSource tokenSource = new CancellationTokenSource();
                    // Property names are matched case-sensitively, and ReferenceHandler.Preserve
                    // reads $id and $ref metadata. Every request in this file uses the same
                    // options.
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // The lookup is awaited in InvokeAsync, so this setter returns at once. The
                    // same record is fetched again further down, once the value has been stored.
                    MiniStock dbData = await _httpClient.GetFromJsonAsync<MiniStock>("/GetStockByIDBasicDDpop?stockID=" + value.Value, options, tokenSource.Token);
                    // The collection is created on first use and emptied otherwise, so after this
                    // lookup it holds at most the fetched item.
                    if (DataSourceObs == null)
                    {
                        DataSourceObs = new ObservableCollection<MiniStock>();
                    }
                    else
                    {
                        DataSourceObs.Clear();
                    }
                    // After the Clear above, Count is always 0 here, so this branch runs whenever
                    // value is non-null and the lookup returned a record.
                    if (DataSourceObs != null && DataSourceObs.Count == 0 && dbData != null)
                    {
                        // Only StockID, Name, Description and StockType are copied into a new
                        // MiniStock, so the list entry carries no other fields of the fetched
                        // record.
                        MiniStock db1 = new MiniStock();
                        db1.StockID = dbData.StockID;
                        db1.Name = dbData.Name;
                        db1.Description = dbData.Description;
                        db1.StockType = dbData.StockType;

                        DataSourceObs.Add(db1);
                    }
                    // OnParametersSet may have left shouldRender false. Setting it here lets the
                    // StateHasChanged below actually re-render.
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
                // The queued lookups read value from the closure, not _value, so each one fetches
                // the ID it was started for even if a later ID arrives.
                _value = value;
                CustomStockDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
                StateHasChanged();
                if (value != null)
                {
                    // trigger text to be set
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    using CancellationTokenSource tokenSource = new CancellationTokenSource();
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    MiniStock dbData = await _httpClient.GetFromJsonAsync<MiniStock>("/GetStockByIDBasicDDpop?stockID=" + value.Value, options, tokenSource.Token);

                    // A null response leaves the tooltip fields as they were. Any returned record
                    // sets TTVis to true.
                    if(dbData != null)
                    {
                        TTStockID = dbData.StockID;
                        TTStockName = dbData.Name;
                        if(quoteItemID != null && quoteItemID != 0)
                        {
                            TTVis = true;
                        }
                        TTVis = true;
                    }
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
            }
        }
        private bool FirstRender { get; set; }
        private long? CustomCustDropValuePrev { get; set; }
        private string BrowseDescriptionPrev { get; set; }
        /// <summary>
        /// While FirstRender is false, shouldRender keeps its current value. After that, a render
        /// is allowed only when the ID or description differs from the one seen last time. For
        /// example, a parent re-render that passes the same ID 42 and the same description leaves
        /// shouldRender false. Null values are stored as 0 and as an empty string, so a null ID or
        /// description never equals its stored value and allows a render on every pass.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                shouldRender = (CustomStockDropValue != CustomCustDropValuePrev) || BrowseDescription != BrowseDescriptionPrev;
                CustomCustDropValuePrev = CustomStockDropValue ?? 0;
                BrowseDescriptionPrev = BrowseDescription ?? "";
            }
        }
        /// <summary>
        /// Once the component has first rendered, a StateHasChanged call made while the flag is
        /// false does not re-render it, so code that needs the view updated sets shouldRender
        /// first.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<long?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<long?> CustomStockDropValueChanged { get; set; }
        [CascadingParameter]
        public int? selStockCat { get; set; }
        /// <summary>
        /// These filter values are passed to getDComboBoxData whenever a filter changes, and OnOpen
        /// resets all three to null.
        /// </summary>
        public int? selStockListCat { get; set; }
        public int? selStockListSubCat { get; set; }
        public int? selStockPriceList { get; set; }


        [Parameter] public FluentValidator fluentValidator { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Choosing an item lets the popup close again.
        /// </summary>
        private async void onValueSelectmu(SelectEventArgs<MiniStock> args)
        {
            PreventClose = false;
        }

        /// <summary>
        /// Clearing shouldClose means OnDropDownButtonClose cancels the next attempt to close the
        /// filter button's popup.
        /// </summary>
        private async void rowsSelect(SelectEventArgs<StockCategory> args)
        {
            shouldClose = false;
        }

        /// <summary>
        /// Both branches run the same query with empty search text and all three current filters,
        /// so the list reloads whether the category was set or cleared. The sub-category list is
        /// reloaded after the filtering. When the category is null, setListSubCategories does
        /// nothing, so _StockListSubCategory keeps its previous contents.
        /// </summary>
        private async void onValueChangeSLC(ChangeEventArgs<int?, StockListCategory> args)
        {
            PreventClose = true;
            selStockListCat = args.Value;
            // The sub-category belongs to the previous category, so it is cleared first.
            selStockListSubCat = null;
            if (selStockListCat != null)
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            else
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            await setListSubCategories();
            PreventClose = false;
            StateHasChanged();
        }
        /// <summary>
        /// This reload works like onValueChangeSLC but keeps the selected category, so the chosen
        /// sub-category narrows the results within it.
        /// </summary>
        private async void onValueChangeSLSC(ChangeEventArgs<int?, StockListSubCategory> args)
        {
            PreventClose = true;
            selStockListSubCat = args.Value;
            if (selStockListSubCat != null)
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            else
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            PreventClose = false;
            StateHasChanged();
        }
        /// <summary>
        /// This reload works like the category handlers, with the price-list filter replaced and
        /// the other two filters kept.
        /// </summary>
        private async void onValueChangePL(ChangeEventArgs<int?, StockPriceList> args)
        {
            PreventClose = true;
            selStockPriceList = args.Value;
            if (selStockPriceList != null)
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            else
            {
                var queryString = "";
                var data2 = await getDComboBoxData(queryString, null, null, selStockListCat, selStockListSubCat, selStockPriceList);
                var changedData = data2.ToList();
                await genericAssetPicker.FilterAsync(changedData);
            }
            PreventClose = false;
            StateHasChanged();
        }
        public int? selSupplier { get; set; }

        public async void setFocusedStockType(bool args)
        {
        }

        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        private SfButton browseBut;
        private SfButton newCustBut;
        private SfButton newSiteBut;
        private SfButton newOEMBut;
        /// <summary>
        /// The filter handlers push reloaded data into this drop-down through FilterAsync.
        /// </summary>
        private SfDropDownList<long?, MiniStock> genericAssetPicker;
        private SfCheckBox<bool> genericCheckBox;
        private SfDropDownList<int?, StockCategory> invCategoryDDSF;
        private DropDownListField<StockCategory> invCategoryDD;
        /// <summary>
        /// Opening the filter button clears shouldClose, so its first attempt to close is cancelled
        /// until something sets the flag again.
        /// </summary>
        public async Task OnDropDownButtonOpen()
        {
            shouldClose = false;
        }
        public ValidationMessageStore ValidationMessageStore;
        public int totalStock;
        private SfSpinner SpinnerObj;
        long countryID;
        public bool newDis;
        public bool showTick;
        public bool talking;

        private bool isSearching;
        public int windowHeight;
        public int windowWidth;

        private int stockCount;
        /// <summary>
        /// Shows the spinner, calls openBrowses and sets canRenderBrowse so the dialog can render.
        /// It then opens the dialog with BrowseDescription as its search text. On iOS and Android
        /// it also fetches the user name and passes it to IFireBaseService.callBrowseFromPart, and
        /// any failure in that step is swallowed. The spinner is hidden on success, on failure, and
        /// once more after a further second.
        /// </summary>
        public async void openBrowse(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                openBrowses.Invoke();
                canRenderBrowse = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    // This two-second wait applies only off mobile and runs before the dialog
                    // reference is used. The null check below skips opening if the dialog has not
                    // been rendered.
                    await Task.Delay(2000);
                }
                if(productSearchDialog != null)
                {
                    productSearchDialog.openDialog(BrowseDescription);
                }
                // trigger message creation
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        using CancellationTokenSource tokenSource = new CancellationTokenSource();
                        JsonSerializerOptions options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The scope is disposed when this block ends.
                        using var scope = ServiceProvider.CreateScope();
                        string myName = await _httpClient.GetStringAsync("/GetUserNameAsync", tokenSource.Token);

                        scope.ServiceProvider.GetService<IFireBaseService>().callBrowseFromPart(myName);

                    }
                }
                catch (Exception ex)
                {

                }

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            catch (Exception ex)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            await Task.Delay(1000);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        public void openCreateStock(MouseEventArgs args)
        {
            ReturnNewItem returnNew = new ReturnNewItem() { itemID = 0, Name = "" };
            createPressed.Invoke(returnNew);
        }

        /// <summary>
        /// A close goes through only when shouldClose is true, and that close resets it to false,
        /// so each allowed close needs the flag to be set again.
        /// </summary>
        public async void OnDropDownButtonClose(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            if (shouldClose == false)
            {
                args.Cancel = true;
            }
            else
            {
                shouldClose = false;
            }
        }

        /// <summary>
        /// Passes searchText to createPressed as the new item's name, with itemID 0.
        /// </summary>
        public async void newStocks(bool args, string searchText)
        {
            ReturnNewItem returnNew = new ReturnNewItem() { itemID = 0, Name = searchText };
            createPressed.Invoke(returnNew);
        }

        /// <summary>
        /// Copies the store, SKU and name from the chosen browse record. Setting BrowseDescription
        /// raises its change callback. It then reports the stock ID and the record through
        /// CValueChanged if a handler is set, and stops rendering the browse dialog.
        /// </summary>
        public async void pickedItem(MiniBrowseStock args)
        {
            Store = args.store;
            SKU = args.storeSKU;
            BrowseDescription = args.Name;
            if(args != null)
            {
                CValueChanged?.Invoke(args.StockID,args);
            }
            else
            {
                CValueChanged?.Invoke(null, null);
            }
            canRenderBrowse = false;
            StateHasChanged();
        }

        public async void browseClosed(bool args)
        {
            if(closeBrowses != null)
            {
                closeBrowses();
            }
            canRenderBrowse = false;
            StateHasChanged();
        }
        /// <summary>
        /// Forwards the clicked ID to popupLinkClick when a handler has been supplied.
        /// </summary>
        private async void popupLinkClicked(long args)
        {
            if (popupLinkClick != null)
            {
                popupLinkClick(args);
            }
        }

        /// <summary>
        /// Cancels the popup's close while PreventClose is true, such as during a filter reload.
        /// </summary>
        public async void OnClose(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            args.Cancel = PreventClose;
        }

        /// <summary>
        /// showTick is true while the box has focus; blurBox clears it.
        /// </summary>
        public async void focusBox()
        {
            showTick = true;
            StateHasChanged();
        }

        public async void blurBox()
        {
            showTick = false;
            StateHasChanged();
        }


        /// <summary>
        /// Clears PreventClose without cancelling this close.
        /// </summary>
        public void OnCloseC(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            PreventClose = false;
        }
        /// <summary>
        /// Every opening starts with no category, sub-category or price-list filter. The lists
        /// already loaded are not refetched here.
        /// </summary>
        public void OnOpen()
        {
            selStockListCat = null;
            selStockListSubCat = null;
            selStockPriceList = null;
        }

        /// <summary>
        /// Choosing a new value lets the popup close again.
        /// </summary>
        public void ChangeState(ChangeEventArgs<long?, MiniStock> args)
        {
            PreventClose = false;
        }

        public void editStatus(string args)
        {
            StateHasChanged();
        }

        private async void custvalchange(int? args)
        {

        }

        /// <summary>
        /// Loads all stock categories and replaces _Categories with a new collection rather than
        /// changing the existing one.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            using CancellationTokenSource tokenSource = new CancellationTokenSource();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<StockCategory> dbData = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options, tokenSource.Token);

            _Categories = new ObservableCollection<StockCategory>(dbData);
        }

        /// <summary>
        /// Replaces _StockListCategory with a new collection built from the server's list.
        /// </summary>
        public async Task setListCategories()
        {
            await httpService.setToken();
            using CancellationTokenSource tokenSource = new CancellationTokenSource();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<StockListCategory> dbData = await _httpClient.GetFromJsonAsync<List<StockListCategory>>("/GetStockListCategory", options, tokenSource.Token);

            _StockListCategory = new ObservableCollection<StockListCategory>(dbData);
        }
        /// <summary>
        /// Does nothing when no category is selected. Otherwise it loads the sub-categories of
        /// selStockListCat into a new collection.
        /// </summary>
        public async Task setListSubCategories()
        {
            if (selStockListCat.HasValue)
            {
                await httpService.setToken();
                using CancellationTokenSource tokenSource = new CancellationTokenSource();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                List<StockListSubCategory> dbData = await _httpClient.GetFromJsonAsync<List<StockListSubCategory>>("/GetStockListSubCategory?catID=" + selStockListCat.Value.ToString(), options, tokenSource.Token);

                _StockListSubCategory = new ObservableCollection<StockListSubCategory>(dbData);
            }
        }
        /// <summary>
        /// Replaces _StockPriceLists with a new collection built from the server's list.
        /// </summary>
        public async Task setPriceLists()
        {
            await httpService.setToken();
            using CancellationTokenSource tokenSource = new CancellationTokenSource();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<StockPriceList> dbData = await _httpClient.GetFromJsonAsync<List<StockPriceList>>("/GetBothStockPrices", options, tokenSource.Token);

            _StockPriceLists = new ObservableCollection<StockPriceList>(dbData);
        }
        /// <summary>
        /// Posts a supplier search with id -1, no search text and at most 100 results. It reads the
        /// response body as a list of MiniCustomer and stores it in a new _stockSupPriceList.
        /// </summary>
        public async Task setSupplierList()
        {
            supSearchOnInv args = new supSearchOnInv();
            args.id = -1;
            args.MaxResults = 100;
            args.searchText = null;
            await httpService.setToken();
            using CancellationTokenSource tokenSource = new CancellationTokenSource();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            HttpResponseMessage postResult = await _httpClient.PostAsJsonAsync("/SimpleSupplierSearchOnlyInvMini", args, options, tokenSource.Token);

            var content3 = postResult.Content;
            List<MiniCustomer> dbData = await content3.ReadFromJsonAsync<List<MiniCustomer>>(options);

            _stockSupPriceList = new ObservableCollection<MiniCustomer>(dbData);
        }
        /// <summary>
        /// Sets newDis for two seconds, rendering when it is set and again when it is cleared.
        /// </summary>
        public async void checkItem(MouseEventArgs args)
        {
            newDis = true;
            StateHasChanged();
            await Task.Delay(2000);
            newDis = false;
            StateHasChanged();
        }
        public async void addItem(MouseEventArgs args)
        {
            ReturnNewItem returnNew = new ReturnNewItem() { itemID = 0, Name = "" };
            createPressedExisting.Invoke(returnNew);
        }
    }
}
