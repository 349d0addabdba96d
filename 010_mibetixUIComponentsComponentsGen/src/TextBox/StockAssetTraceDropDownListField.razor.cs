/*
 * Renders a Syncfusion single-select drop-down for choosing one traceable stock item by its long
 * ID, with the item list fetched over HTTP. Typing raises the Filtering event, which runs
 * CCFilter: it calls getDComboBoxData for up to 20 matches, removes entries already used by the
 * hosting page's items, and hands the rest to the picker. Opening the popup runs the same search
 * with empty text on every other opening. Setting CustomStockDropValue, either from the parent or
 * through the picker's two-way binding, stores the ID, raises both change callbacks and fetches
 * that one item in the background to replace the list. After the first render, setValues derives
 * the placeholder text and CSS display from renameFields and regionalVocab, and from then on
 * OnParametersSet allows a re-render only when the bound value differs from the last one seen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Http.Features;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;

/// <summary>
///     StockAssetTraceDropDownListField is the traceability select drop-down list for forms
/// </summary>
public class StockAssetTraceDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Added after the wrapper div on every render, so the stylesheet sits beside the control
    /// rather than inside the tooltip.
    /// </summary>
    private const string StyleMarkup =
        "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>";

    /// <summary>
    /// One generator per component instance, used by RandomString each time the tooltip branch
    /// renders.
    /// </summary>
    private readonly Random _random = new();

    /// <summary>
    ///     /// Enables the control if true
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; } = true;

    /// <summary>
    ///     /// List of quote / estimate items in the grid
    /// </summary>
    [Parameter]
    public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData { get; set; } = new();

    /// <summary>
    ///     /// List of job stock items in the grid
    /// </summary>
    [Parameter]
    public ObservableCollection<QuickStockSelection> JobItemsGridData { get; set; } = new();

    /// <summary>
    ///     Load search results when the popup opens
    /// </summary>
    public bool AutoPopulateSearch { get; set; } = true;

    /// <summary>
    ///     ObservableCollection of the sync component
    /// </summary>
    public ObservableCollection<MiniAllStock> DataSourceObs { get; set; } = new();

    /// <summary>
    ///     Name of the type of the picker list
    /// </summary>
    [Parameter]
    public string genericPickerVal { get; set; } = "Traceable Inventory Part";

    /// <summary>
    ///     Previous version of the renameFields
    /// </summary>
    public List<RenameField> renameFieldsPrev { get; set; } = new();

    /// <summary>
    ///     Client for making HTTP Requests
    /// </summary>
    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    ///     JSInterop framework object for pulling data from Javascript to Blazor
    /// </summary>
    private DotNetObjectReference<StockAssetTraceDropDownListField> ObjectReference;

    /// <summary>
    ///     Drop-down list component reference
    /// </summary>
    private SfDropDownList<long, MiniAllStock> genericAssetPicker;

    private SfCheckBox<bool> genericCheckBox;

    public ValidationMessageStore ValidationMessageStore;

    /// <summary>
    ///     Http Service layer
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; }

    /// <summary>
    ///     Model found in the ERP.Shared/Models folder
    /// </summary>
    [Parameter]
    public Type entityType { get; set; }

    /// <summary>
    ///     Custom Tool Tip for the control
    /// </summary>
    [Parameter]
    public string TTContent { get; set; } = "";

    /// <summary>
    ///     RenameFields List object
    /// </summary>
    [Parameter]
    public List<RenameField> renameFields { get; set; }

    /// <summary>
    ///     RegionalVocab List object
    /// </summary>
    [Parameter]
    public List<RegionalVocab> regionalVocab { get; set; }

    /// <summary>
    ///     Override for Type Name (ie: Assigned Assets instead of Assets which are the same Model)
    /// </summary>
    [Parameter]
    public string entityTypeOverride { get; set; }

    /// <summary>
    ///     Name string of the parameter based on the generated code for the front end component
    /// </summary>
    [Parameter]
    public string nameOfString { get; set; }

    /// <summary>
    ///     Default name string of the parameter based on the generated code for the front end component if an entry is not
    ///     given in the RenameFields
    /// </summary>
    [Parameter]
    public string defaultNameOfString { get; set; }

    /// <summary>
    ///     pageData is the object of the type of the class on which the form is based
    /// </summary>
    [Parameter]
    public object pageData { get; set; }

    /// <summary>
    ///     Called with the selected value when the selection changes
    /// </summary>
    [Parameter]
    public Action<long> CValueChanged { get; set; }

    /// <summary>
    ///     List of the Assets/Stock model
    /// </summary>
    [Parameter]
    public List<MiniAllStock> DataSource
    {
        // Each read returns a new List copy of DataSourceObs, so changes made to the returned list
        // do not reach the drop-down.
        get => DataSourceObs.ToList();

        // Values assigned here are discarded; the picker's items come only from DataSourceObs,
        // which the search and the ID lookup fill.
        set { }
    }

    /// <summary>
    ///     CSS display value of the control
    /// </summary>
    public string genericTextBoxVis { get; set; }

    /// <summary>
    /// Backing store for CustomStockDropValue; LoadSelectedItemAsync compares against it to tell
    /// whether its reply is still current.
    /// </summary>
    private long _value { get; set; }

    /// <summary>
    ///     Selected traceable item ID in the drop-down
    /// </summary>
    [Parameter]
    public long CustomStockDropValue
    {
        get => _value;
        set
        {
            // An unchanged value returns early, so binding the same ID again raises no callbacks
            // and starts no request.
            if (EqualityComparer<long>.Default.Equals(value, _value))
            {
                return;
            }
            // The ID lookup calls setTokenNA without awaiting, whereas the search paths await
            // setToken before their requests.
            httpService.setTokenNA();
            CancellationToken cancellationToken = default;
            // Same options as the search requests: exact-case property names, $id/$ref reference
            // handling and nesting of up to 128 levels.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            // A property setter cannot await, so the item is fetched in the background once the
            // new value is stored; the list then holds that item until the next search fills it.
            if (DataSourceObs != null) { var w = DataSourceObs.Count; }

            // Stored before the fetch starts so that the staleness check in LoadSelectedItemAsync
            // treats this value as current.
            _value = value;
            // Discarding the task lets the setter return at once; any exception is swallowed
            // inside the method.
            _ = LoadSelectedItemAsync(value, options, cancellationToken);
            // Both EventCallbacks are started but not awaited, so the setter finishes before any
            // parent handler completes.
            CustomStockDropValueChanged.InvokeAsync(value);
            ValueChanged.InvokeAsync(value);

        }
    }

    /// <summary>
    /// Loads the single item for a chosen ID so the drop-down can show its text. For example, if
    /// the user picks 42 and then 57 quickly, two requests start; if the reply for 42 lands after
    /// 57 was set, _value is 57 and that stale reply is dropped.
    /// </summary>
    private async Task LoadSelectedItemAsync(long value, JsonSerializerOptions options, CancellationToken cancellationToken)
    {
        try
        {
            // A non-success status or unreadable JSON throws and ends in the empty catch, which
            // leaves the list unchanged.
            MiniAllStock? fetchedItem = await _httpClient.GetFromJsonAsync<MiniAllStock>("/GetTraceableByIDAddAsync?traceID=" + value, options, cancellationToken);
            if (_value != value)
            {
                return;
            }
            // Clearing keeps the same collection instance that the picker was given as DataSource;
            // a new one is created only after disposal has set it to null.
            if (DataSourceObs == null) { DataSourceObs = new ObservableCollection<MiniAllStock>(); } else { DataSourceObs.Clear(); }
            if (fetchedItem != null) { DataSourceObs.Add(fetchedItem); }
            // OnParametersSet may have turned shouldRender off, so it is forced on before
            // requesting a render.
            shouldRender = true;
            StateHasChanged();
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Set to true after the first render's setup. Until then, OnParametersSet leaves shouldRender
    /// alone.
    /// </summary>
    private bool FirstRender { get; set; }
    Type models = typeof(MiniCustomer);
    /// <summary>
    /// Last bound value seen by OnParametersSet, used to decide whether a parameter update needs a
    /// render.
    /// </summary>
    private long CustomCustDropValuePrev { get; set; }
    private bool shouldRender = true;

    protected override void OnParametersSet()
    {
        if (FirstRender)
        {
            // For example, a previous value of 10 and a new value of 10 gives false, so the picker
            // is not rebuilt, while 10 to 11 gives true. Other parameter changes alone, such as
            // Disabled or TTContent, then cause no render.
            shouldRender = CustomStockDropValue != CustomCustDropValuePrev;
            CustomCustDropValuePrev = CustomStockDropValue;
        }
    }

    protected override bool ShouldRender()
    {
        return shouldRender;
    }

    /// <summary>
    ///     Binding Event for the text in the box
    /// </summary>
    [Parameter]
    public EventCallback<long> ValueChanged { get; set; }

    /// <summary>
    ///     Binding Event for the text in the box
    /// </summary>
    [Parameter]
    public EventCallback<long> CustomStockDropValueChanged { get; set; }

    /// <summary>
    ///     Fluent validator object that holds the validation for the form based on the
    ///     FluentValidation.cs file found in folder
    /// </summary>
    [CascadingParameter]
    [Parameter]
    public FluentValidator fluentValidator { get; set; }


    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    ///     Method that invalidates based on the messages returned by the fluentValidator
    /// </summary>
    [Parameter]
    public Action<EditContext, string> blurredPassMS { get; set; }

    private string genericTextBoxBindVal { get; set; }

    /// <summary>
    /// Hides the popup, shows the spinner, awaits a search for the typed text, then hides the
    /// spinner and reopens the popup, in that order.
    /// </summary>
    private async void searchCombo(FilteringEventArgs args)
    {
        await genericAssetPicker.HidePopup();
        await genericAssetPicker.ShowSpinnerAsync();
        await getDComboBoxData(args.Text);
        await genericAssetPicker.HideSpinnerAsync();
        await genericAssetPicker.ShowPopup();
    }

    /// <summary>
    /// Runs an empty-text search. After the spinner is hidden, it waits 200 ms and requests a
    /// render before reopening the popup.
    /// </summary>
    private async Task searchDD()
    {
        var test = "";
        await genericAssetPicker.HidePopup();
        await genericAssetPicker.ShowSpinner();
        await getDComboBoxData(test);
        await genericAssetPicker.HideSpinner();
        await Task.Delay(200);
        StateHasChanged();
        await genericAssetPicker.ShowPopup();
    }

    /// <summary>
    /// Handles the picker's Filtering event. Setting PreventDefaultAction stops the drop-down's own
    /// local filtering, so only the server results passed to FilterAsync are shown.
    /// </summary>
    private async Task CCFilter(FilteringEventArgs args)
    {
        var text = args.Text;
        args.PreventDefaultAction = true;

        // A null filter text leaves the list untouched.
        if (text != null)
        {
            var searchResult = await getDComboBoxData(text);
            // On an activity item page, results whose traceable ID already sits on a top-level
            // quote item (TraceParent null) are removed. Looping over a ToList copy allows
            // searchResult to be changed during the loop.
            if (searchResult != null && pageData.GetType() == typeof(Activities_Items))
                foreach (var min in searchResult.ToList())
                    if ((pageData as Activities_Items).Quote.Quotes_Items.Any(x => x.TraceParent == null &&
                            x.TraceableItemId == min.WhBinTraceableItemId))
                        _ = searchResult.Remove(min);
            // On an order page, the same removal uses the order's own items.
            if (searchResult != null && pageData.GetType() == typeof(Orders))
                foreach (var min in searchResult.ToList())
                    if ((pageData as Orders).Orders_Items.Any(x => x.TraceParent == null &&
                            x.TraceableItemId == min.WhBinTraceableItemId))
                        _ = searchResult.Remove(min);
            // searchResult is null here when getDComboBoxData skipped the request or it failed.
            await genericAssetPicker.FilterAsync(searchResult);
        }
    }

    /// <summary>
    ///     Generate a random string
    /// </summary>
    /// <param name="size"></param>
    /// <param name="lowerCase"></param>
    /// <returns></returns>
    public string RandomString(int size, bool lowerCase = false)
    {
        // For example, size 5 with lowerCase true draws each character from 97 up to, but not
        // including, 97 + 26 = 123, giving five letters from 'a' to 'z'.
        var builder = new System.Text.StringBuilder(size);

        // Unicode/ASCII Letters are divided into two blocks
        // (Letters 65–90 / 97–122):
        // The first group containing the uppercase letters and
        // the second group containing the lowercase.

        // char is a single Unicode character
        var offset = lowerCase ? 'a' : 'A';
        const int lettersOffset = 26; // A...Z or a..z: length=26

        for (var i = 0; i < size; i++)
        {
            var @char = (char)_random.Next(offset, offset + lettersOffset);
            _ = builder.Append(@char);
        }

        return lowerCase ? builder.ToString().ToLower() : builder.ToString();
    }

    private async void searchComboD(MouseEventArgs args)
    {
        await searchDD();
    }

    /// <summary>
    /// Handles Opened when AutoPopulateSearch is on. skipSecondOpen alternates between 0 and 1: an
    /// opening at 0 searches and sets it to 1, and the next opening only resets it to 0.
    /// </summary>
    private async Task CCOpened(PopupEventArgs args)
    {
        if (AutoPopulateSearch)
        {
            if (skipSecondOpen < 1)
            {
                var searchResult = await getDComboBoxData("");
                ++skipSecondOpen;
                await genericAssetPicker.FilterAsync(searchResult);
            }
            else
            {
                skipSecondOpen = 0;
            }
        }
    }

    /// <summary>
    /// Toggle read and written only by CCOpened.
    /// </summary>
    int skipSecondOpen = 0;

    /// <summary>
    /// Searches traceable stock and returns at most 20 items (MaxResults=20). It returns null when
    /// a search is already running, when the request throws, when pageData is null, or when
    /// pageData is not exactly Assets, Activities_Items or Orders.
    /// </summary>
    private async Task<List<MiniAllStock>> getDComboBoxData(string argst)
    {
        try
        {
            // A second call that arrives before the first finishes gets null instead of starting
            // another request.
            if (!isSearching)
            {
                isSearching = true;
                // Escaping keeps characters such as spaces, & and # in the typed text from
                // breaking the query string. For example, "a&b" is sent as a%26b, and null text
                // becomes an empty search.
                var searchText = Uri.EscapeDataString(argst ?? "");
                if (pageData.GetType() == typeof(Assets))
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    var l = await _httpClient.GetFromJsonAsync<List<MiniAllStock>>("/TraceableStocksSearchMini?MaxResults=20&searchText=" + searchText, options);
                    isSearching = false;
                    return l;
                }
                if (pageData.GetType() == typeof(Activities_Items))
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    var l = await _httpClient.GetFromJsonAsync<List<MiniAllStock>>("/TraceableStocksSearchMini?MaxResults=20&searchText=" + searchText, options);
                    // For an activity item, results whose WhBinTraceableItemId already appears in
                    // JobItemsGridData are dropped.
                    l.RemoveAll(x => JobItemsGridData.Any(y => y.WhBinTraceableItemId == x.WhBinTraceableItemId));
                    isSearching = false;
                    return l;
                }
                if (pageData.GetType() == typeof(Orders))
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    var l = await _httpClient.GetFromJsonAsync<List<MiniAllStock>>("/TraceableStocksSearchMini?MaxResults=20&searchText=" + searchText, options);
                    // For an order, results whose WhBinTraceableItemId already appears in
                    // QuoteItemsGridData are dropped.
                    l.RemoveAll(x => QuoteItemsGridData.Any(y => y.WhBinTraceableItemId == x.WhBinTraceableItemId));
                    isSearching = false;
                    return l;
                }
            }
        }
        catch (System.Exception e)
        {
            // Resetting the flag lets the next search run after a failure.
            isSearching = false;
            return null;
        }

        return null;
    }

    private async void CCBlur(object args)
    {
    }

    /// <summary>
    /// Handles the picker's ValueChange event. The locals read here are not used afterwards.
    /// </summary>
    private async void onValueChange(ChangeEventArgs<long, MiniAllStock> args)
    {
        var w = args.Value;
        var w2 = pageData;
        var w1 = CustomStockDropValue;
        // Passes the property value rather than args.Value; a parent that gives no CValueChanged
        // is skipped.
        CValueChanged?.Invoke(CustomStockDropValue);
        // CustomStockDropValueChanged is also raised by the property setter, so one selection can
        // reach a parent through it more than once.
        await CustomStockDropValueChanged.InvokeAsync(CustomStockDropValue);

    }

    /// <summary>
    /// Guard shared by every getDComboBoxData call.
    /// </summary>
    bool isSearching = false;

    private async void vBluredd()
    {
    }

    /// <summary>
    /// Applies regional vocabulary merges to a label. Replacements run only when a ProfileDataID
    /// entry is found, either in the Blazor context or in the HTTP session. Braces are stripped
    /// only when both kinds appear: with no profile ID, "Select {Stock}" becomes "Select Stock".
    /// Null input returns an empty string.
    /// </summary>
    public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
    {
        var tempVal = value;
        if (tempVal != null)
        {
            // id is an out argument, so the 500-byte array is overwritten by whatever the lookup
            // returns.
            var id = new byte[500];

            if (AppContext3.isBlazor) { _ = AppContext3.Current.TryGetValue("ProfileDataID", out id); } else { _ = AppContext2.Current.Session.TryGetValue("ProfileDataID", out id); }
            // The stored bytes are read as UTF-8; below, only whether a value exists matters, not
            // its content.
            var IDStr = id == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(id));
            if (IDStr != null)
            {
                // regionalVocab must be non-null here. Entries are applied in list order, so a
                // later MergeName can match text that an earlier replacement produced.
                foreach (var rv in regionalVocab)
                {
                    tempVal = tempVal.Replace(rv.MergeName, rv.MergeValue);
                }
            }

            if (tempVal.Contains('{') && tempVal.Contains('}'))
            {
                tempVal = tempVal.Replace("{", "").Replace("}", "");
            }
            return tempVal;
        }
        return "";
    }

    /// <summary>
    /// Builds the label for one field. The regional-vocab result for rfd.value is taken first; then
    /// a renameFields entry whose ID matches the type-field key replaces it.
    /// </summary>
    public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
    {
        var returnval = rfd.value;
        var _type = "";
        if (rfd.typeOverride == null)
        {
            _type = rfd.tableName;
        }
        else
        {
            _type = rfd.typeOverride;
        }

        // For example, tableName "Orders" with no override and fieldName "StockId" gives the key
        // "Orders-StockId".
        var _ID = _type + "-" + rfd.fieldName;

        var rVocab = GetRegionalVocabNA(rfd.value, regionalVocab);
        if (rVocab != null)
        {
            returnval = rVocab;
        }

        // renameFields must be non-null. When several entries share an ID, the first one wins.
        var rfn = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (rfn != null)
        {
            returnval = rfn.FieldName;
        }

        return returnval;
    }

    /// <summary>
    /// Uses the same key as GetRenamedFieldNA. It returns "none" only when a matching entry is
    /// marked invisible, and "block" otherwise, including when nothing matches.
    /// </summary>
    public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
    {
        var _type = "";
        if (rfd.typeOverride == null)
        {
            _type = rfd.tableName;
        }
        else
        {
            _type = rfd.typeOverride;
        }

        var _ID = _type + "-" + rfd.fieldName;

        var isVisible = true;
        var rfn = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (rfn != null)
        {
            isVisible = rfn.IsVisible;
        }

        return isVisible ? "block" : "none";
    }

    /// <summary>
    /// Runs once after the first render. If entityType, renameFields or regionalVocab is missing,
    /// nothing changes: the placeholder keeps its default and genericTextBoxVis stays null, which
    /// renders "display:" with no value. Always returns true.
    /// </summary>
    public async Task<bool> setValues()
    {
        if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
        {
            var rfD = new renameFieldData
            {
                renameFields = renameFields,
                fieldName = nameOfString,
                entType = entityType,
                typeOverride = entityTypeOverride,
                tableName = entityType.Name
            };
            // Visibility is computed before the label; both are read by BuildRenderTree.
            genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfD);

            var rfd = new renameFieldDatas
            {
                value = defaultNameOfString,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = nameOfString,
                typeName = entityType.Name,
                typeOverride = entityTypeOverride,
                tableName = entityType.Name,
                entType = entityType
            };
            // Overwrites the parameter value, so if the parent passes genericPickerVal, a later
            // parameter update replaces this computed text.
            genericPickerVal = await GetRenamedFieldNA(rfd);
        }

        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
    }

    /// <summary>
    /// The first render uses the default label and an empty display value. setValues then fills
    /// them in, and StateHasChanged renders again while shouldRender is still true. Only after that
    /// does FirstRender switch on the OnParametersSet check.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            var a1 = await setValues();

            // The reference created here is released by the dispose methods.
            ObjectReference = DotNetObjectReference.Create(this);
            StateHasChanged();
            FirstRender = true;
        }
    }

    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Without tooltip text, the picker is rendered directly with ID _stockdDDAss2 and order
    /// columns enabled. With tooltip text, it is wrapped in an SfTooltip and order columns are
    /// hidden.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md pl-0");
        builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
        if (TTContent == "")
        {
            BuildAssetPicker(builder, "_stockdDDAss2", true);
        }
        else
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(3);
            // A new five-letter lowercase ID is generated on each render of this branch.
            builder.AddAttribute(4, "ID", RandomString(5, true));
            // Must match the picker ID given to BuildAssetPicker below so the tooltip attaches to
            // that element.
            builder.AddAttribute(5, "Target", "#stockddcontd");
            builder.AddAttribute(6, "Content", TTContent);
            builder.AddAttribute(7, "OpensOn", "Hover");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(tooltipBuilder => BuildAssetPicker(tooltipBuilder, "stockddcontd", false)));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.AddMarkupContent(30, StyleMarkup);
    }

    private void BuildAssetPicker(RenderTreeBuilder builder, string pickerId, bool showOrderColumns)
    {
        // When called directly, sequence numbers 10 to 27 fall between the wrapper's 0 to 2 and
        // the style markup's 30, so they keep increasing within the same parent.
        builder.OpenComponent<SfDropDownList<long, MiniAllStock>>(10);
        builder.AddAttribute(11, "EnableVirtualization", false);
        builder.AddAttribute(12, "ID", pickerId);
        builder.AddAttribute(13, "Width", "calc(100%)");
        builder.AddAttribute(14, "CssClass", "e-multi-column");
        builder.AddAttribute(15, "ShowClearButton", true);
        // Disabled is passed to Enabled unchanged; with its default of true, the picker is
        // enabled.
        builder.AddAttribute(16, "Enabled", Disabled);
        builder.AddAttribute(17, "FilterBarPlaceholder", "Enter search text here");
        builder.AddAttribute(18, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
        builder.AddAttribute(19, "Placeholder", genericPickerVal);
        builder.AddAttribute(20, "AllowFiltering", true);
        builder.AddAttribute(21, "PopupHeight", "400px");
        // Passes the same collection that LoadSelectedItemAsync clears and refills.
        builder.AddAttribute(22, "DataSource", DataSourceObs);
        builder.AddAttribute(23, "Value", CustomStockDropValue);
        // Two-way binding: a pick goes through the property setter, which raises the callbacks and
        // reloads the item.
        builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<long>(this, newValue => CustomStockDropValue = newValue));
        builder.AddAttribute(25, "ValueExpression", (Expression<Func<long>>)(() => CustomStockDropValue));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(contentBuilder => BuildPickerContent(contentBuilder, showOrderColumns)));
        // Captures the picker for the search helpers; genericAssetPicker stays null until the
        // first render has run.
        builder.AddComponentReferenceCapture(27, picker => genericAssetPicker = (SfDropDownList<long, MiniAllStock>)picker);
        builder.CloseComponent();
    }

    /// <summary>
    /// Text and Value map the Name and WhBinTraceableItemId properties of MiniAllStock, so the
    /// bound long is the traceable item ID.
    /// </summary>
    private void BuildPickerContent(RenderTreeBuilder builder, bool showOrderColumns)
    {
        builder.OpenComponent<DropDownListTemplates<MiniAllStock>>(0);
        builder.AddAttribute(1, "HeaderTemplate", (RenderFragment)(headerBuilder => BuildPickerHeader(headerBuilder, showOrderColumns)));
        builder.AddAttribute(2, "ItemTemplate", (RenderFragment<MiniAllStock>)(item => itemBuilder => BuildPickerItem(itemBuilder, item, showOrderColumns)));
        builder.CloseComponent();

        builder.OpenComponent<DropDownListFieldSettings>(3);
        builder.AddAttribute(4, "Text", "Name");
        builder.AddAttribute(5, "Value", "WhBinTraceableItemId");
        builder.CloseComponent();

        builder.OpenComponent<DropDownListEvents<long, MiniAllStock>>(6);
        // Blur, Filtering, Opened and ValueChange are wired to this component's own handlers.
        builder.AddAttribute(7, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
        builder.AddAttribute(8, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
        builder.AddAttribute(9, "Opened", EventCallback.Factory.Create<PopupEventArgs>(this, CCOpened));
        builder.AddAttribute(10, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<long, MiniAllStock>>(this, onValueChange));
        builder.CloseComponent();
    }

    /// <summary>
    /// Header columns match the cells that BuildPickerItem writes for the same type: three for
    /// Assets, two for Activities_Items, and two for Orders only when showOrderColumns is set. Any
    /// other type, or null pageData, gets no header.
    /// </summary>
    private void BuildPickerHeader(RenderTreeBuilder builder, bool showOrderColumns)
    {
        if (pageData != null && pageData.GetType() == typeof(Assets))
        {
            builder.AddMarkupContent(0, "<table><tr><th>Name</th><th>Description</th><th>Serial</th></tr></table>\n");
        }
        if (pageData != null && pageData.GetType() == typeof(Activities_Items))
        {
            builder.AddMarkupContent(1, "<table><tr><th>Serial</th><th>Description</th></tr></table>\n");
        }
        if (showOrderColumns && pageData != null && pageData.GetType() == typeof(Orders))
        {
            builder.AddMarkupContent(2, "<table><tr><th>Serial</th><th>Description</th></tr></table>\n");
        }
    }

    /// <summary>
    /// These are exact type checks, so a subclass of these models matches none of the branches and
    /// renders an empty item.
    /// </summary>
    private void BuildPickerItem(RenderTreeBuilder builder, MiniAllStock item, bool showOrderColumns)
    {
        if (pageData != null && pageData.GetType() == typeof(Assets))
        {
            BuildItemRow(builder, item.Name, item.Description, item.SerialNumber);
        }
        if (pageData != null && pageData.GetType() == typeof(Activities_Items))
        {
            BuildItemRow(builder, item.SerialNumber, item.Description);
        }
        if (showOrderColumns && pageData != null && pageData.GetType() == typeof(Orders))
        {
            BuildItemRow(builder, item.SerialNumber, item.Description);
        }
    }

    /// <summary>
    /// Writes one single-row table per item with one td per value, reusing the same sequence
    /// numbers for each cell inside the loop. A null value gives an empty cell.
    /// </summary>
    private static void BuildItemRow(RenderTreeBuilder builder, params object[] cells)
    {
        builder.OpenElement(0, "table");
        builder.OpenElement(1, "tbody");
        builder.OpenElement(2, "tr");
        foreach (var cell in cells)
        {
            builder.OpenElement(3, "td");
            builder.AddContent(4, cell);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddContent(5, " ");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Nulls DataSourceObs and releases the interop reference. A reply still in flight for the
    /// current value recreates the collection through the null check in LoadSelectedItemAsync.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        DataSourceObs = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Same steps as DisposeAsync, for callers using the synchronous interface.
    /// </summary>
    public async void Dispose()
    {
        DataSourceObs = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
