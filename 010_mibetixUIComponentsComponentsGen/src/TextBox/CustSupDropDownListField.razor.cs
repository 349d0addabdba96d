/*
 * Provides a Blazor form field for choosing one MiniCustomer record by its integer id. It renders
 * either as a text box with a Browse button that opens CustomerSearchDialog, or, when IsBrowse is
 * false, as a Syncfusion dropdown inside a tooltip that shows a contact card. Typed filter text is
 * sent to one of several server search endpoints chosen by searchT, and the returned lists are fed
 * into the dropdown. Choosing or clearing a value fetches the record for the card, writes or
 * clears customer navigation properties on pageData, and reports the id through CValueChanged and
 * the change callbacks. The first render loads the customer count and the label and visibility
 * settings; after that, parameter passes re-render only when the bound value changes.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using ModelsCore = mibetix.shared.ModelsCore;
using ModelsAuthCore = mibetix.shared.ModelsAuthCore;
using ModelsEx = mibetix.shared.ModelsEx;
using MiniEntities = mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;

public class CustSupDropDownListField : ComponentBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Created on the first render and released by Dispose, DisposeAsync and DisposeOld; before the
    /// first render it is null, so disposing then does nothing.
    /// </summary>
    private DotNetObjectReference<CustSupDropDownListField> ObjectReference;
    [Inject] private HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    private SfButton browseBut;


    /// <summary>
    /// Passed as it stands to the dropdown's Enabled attribute, so the default true leaves the
    /// dropdown enabled.
    /// </summary>
    [Parameter] public bool Disabled { get; set; } = true;
    /// <summary>
    /// Selects the search endpoint in getDComboBoxData and is handed to the search dialog; when it
    /// is null or matches no case, searches return an empty list.
    /// </summary>
    [Parameter] public MiniEntities.searchType? searchT { get; set; } = null;
    /// <summary>
    /// Becomes the HTML id of the Browse button.
    /// </summary>
    [Parameter] public string ids { get; set; } = "_custdropdowntemp";

    [Parameter] public Type entityType { get; set; }


    [Parameter] public List<ModelsCore.RenameField> renameFields { get; set; }
    [Parameter] public List<ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

    [Parameter] public string? entityTypeOverride { get; set; }

    [Parameter] public string? nameOfString { get; set; }

    /// <summary>
    /// Feeds the dropdown's Readonly attribute; readOn is a separate flag that hides the Browse
    /// button.
    /// </summary>
    [Parameter] public bool readOny { get; set; } = false;

    private string _valueB { get; set; }
    [Parameter] public string? BrowseDescription { get; set; }

    /// <summary>
    /// Passed as it stands to the text box's Enabled attribute, so true makes the description box
    /// editable.
    /// </summary>
    [Parameter] public bool DescriptionDisabled { get; set; } = false;

    /// <summary>
    /// When true in browse mode, the Browse button is not rendered at all, so the Disabled value
    /// given to a rendered button is always false.
    /// </summary>
    [Parameter] public bool readOn { get; set; } = false;
    
    [Parameter] public EventCallback<string?> BrowseDescriptionChanged { get; set; }

    [Parameter] public string? defaultNameOfString { get; set; }

    /// <summary>
    /// Model whose customer navigation properties onValueChange fills or clears. Matching uses
    /// exact runtime type comparison, so a subclass of a listed model matches none of the branches.
    /// </summary>
    [Parameter] public object pageData { get; set; }

    /// <summary>
    /// Chooses which create button AddCreateButtons shows (0, 1 or 2) and which Activities_Items
    /// navigation is cleared; any other value shows no create button.
    /// </summary>
    [Parameter] public int jobType { get; set; }

    /// <summary>
    /// Chooses which of the three Assets navigation properties is cleared when the value is removed
    /// (0, 1 or 2).
    /// </summary>
    [Parameter] public int assetType { get; set; }

    /// <summary>
    /// Not a parameter, so only code holding a reference to this component can turn on the popup
    /// prefill in CCOpened.
    /// </summary>
    public bool AutoPopulateSearch { get; set; } = false;

    public object RelatedObject { get; set; } = null;

    /// <summary>
    /// True gives the text box, Browse button and search dialog; false gives the tooltip-wrapped
    /// dropdown and the create buttons.
    /// </summary>
    [Parameter] public bool IsBrowse { get; set; } = true;

    [Parameter] public bool canEdit { get; set; } = true;


    /// <summary>
    /// Default placeholder; setValues replaces it when rename and vocabulary data are both
    /// supplied.
    /// </summary>
    [Parameter] public string? genericPickerVal { get; set; } = "Customer";


    /// <summary>
    /// Receives the chosen id, or -1 when no value is chosen.
    /// </summary>
    [Parameter] public Action<int> CValueChanged { get; set; }
    [Parameter] public Action<int> popupLinkClick { get; set; }

    [Parameter]
    public List<MiniCustomer?> DataSource
    {
        // Each read builds a new List from DataSourceObs, so edits to the returned list never
        // reach the dropdown.
        get { return DataSourceObs.ToList(); }
        set
        {
            // A null value is ignored and the current items stay; otherwise the items are copied
            // into a fresh collection that the dropdown picks up on the next render.
            if (value != null)
                DataSourceObs = new ObservableCollection<MiniCustomer>(value);
        }
    }

    public async void browseClosed(bool args)
    {
    }

    /// <summary>
    /// Receives the search dialog's pickCust event. A null pick clears the description to null and
    /// reports -1; otherwise the name becomes the description and the customer id is reported.
    /// </summary>
    public async void pickedItem(MiniCustomer? args)
    {
        BrowseDescription = args?.CustomerName;
        await BrowseDescriptionChanged.InvokeAsync(BrowseDescription);
        if (args != null)
          CValueChanged?.Invoke(args.CustomerID);
        else
          CValueChanged?.Invoke(-1);
        
        StateHasChanged();
         
    }

    public async void newCusts(bool args)
    {
        // The search dialog's Create New makes what this field holds (0 customer, 1 site, 2 OEM), as its create button does.
        createPressed(jobType);
    }

    private CustomerSearchDialog customerSearchDialog;

    /// <summary>
    /// canRenderBrowse is set and a render is queued before the dialog opens, so the dialog is on
    /// screen when openDialog runs.
    /// </summary>
    public async void openBrowse(MouseEventArgs args)
    {
        canRenderBrowse = true;
        await InvokeAsync(StateHasChanged);

        // The reference is captured in BuildRenderTree, so it stays null until the first render
        // has finished and clicks before then open nothing.
        if (customerSearchDialog != null)
            customerSearchDialog.openDialog(BrowseDescription,searchT);
    }


    public string genericTextBoxVis { get; set; }


    [Parameter] public bool canCreate { get; set; } = true;

    private string genericTextBoxBindVal { get; set; } = "";
    private int? _value;


    /// <summary>
    /// Bound two-way to the dropdown's Value and ValueChanged, so a pick made in the dropdown also
    /// runs this setter and its server lookups.
    /// </summary>
    [Parameter]
    public int? CustomCustDropValue
    {
        get { return _value; }
        set
        {
            // This runs before the equality check, so setting null hides the contact card even
            // when the value was already null.
            if (!value.HasValue)
            {
                TTVis = false;
            }

            // An unchanged value returns at once: going from 42 to 42 makes no lookups and fires
            // no callbacks, so a parent that passes the same value back through the binding does
            // not start another round.
            if (EqualityComparer<int?>.Default.Equals(value, _value)) return;
            // InvokeAsync runs the lambda on the renderer's dispatcher, which lets it call
            // StateHasChanged; the returned task is discarded, so the setter returns before any
            // lookup completes.
            _ = InvokeAsync(async () =>
            {
            if (value.HasValue)
            {
                // The setter cannot await, so the lookups below run in a task that is not awaited.
                // The id is fetched twice: once to rebuild the single-item data source and once to
                // fill the contact card fields.
                httpService.setTokenNA();
                CancellationToken cancellationToken = default(CancellationToken);
                var tempmini = await _httpClient
                    .GetFromJsonAsync<MiniCustomer>(
                        "/GetCustomerByIdMini?id=" + value.Value.ToString(), new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken);

                //get data...
                if (DataSourceObs == null)
                {
                    DataSourceObs = new ObservableCollection<MiniCustomer>();
                }
                else
                {
                    DataSourceObs.Clear();
                }

                // After the clear, the count is always zero, so the data source ends up holding
                // exactly one item, the current customer, which the dropdown needs in order to
                // show a name for the bound id.
                if (DataSourceObs != null && DataSourceObs.Count == 0)
                {
                    // Only these seven fields are copied; every other MiniCustomer property keeps
                    // its default.
                    MiniCustomer mc = new MiniCustomer();
                    mc.CustomerRef = tempmini.CustomerRef;
                    mc.CustomerName = tempmini.CustomerName;
                    mc.BillingAddress1 = tempmini.BillingAddress1;
                    mc.BillingEmail = tempmini.BillingEmail;
                    mc.CustomerID = tempmini.CustomerID;
                    mc.BillingZipCode = tempmini.BillingZipCode;
                    mc.Phone = tempmini.Phone;
                    DataSourceObs.Add(mc);
                }
            }

            if (value.HasValue)
            {
                httpService.setTokenNA();
                CancellationToken cancellationToken = default(CancellationToken);
                var tempmini = await _httpClient
                    .GetFromJsonAsync<MiniCustomer>(
                        "/GetCustomerByIdMini?id=" + value.Value.ToString(), new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken);

                // A null response leaves the previous card values and TTVis as they were.
                if (tempmini != null)
                {
                    TTCustID = tempmini.CustomerID;
                    TTCustName = tempmini.CustomerName;
                    TTPhone = tempmini.Phone;
                    TTEmail = tempmini.BillingEmail;
                    TTZip = tempmini.BillingZipCode;
                    TTAdd1 = tempmini.BillingAddress1;
                    TTVis = true;
                }
            }

                // One render after both lookups shows the rebuilt data source and the filled
                // contact card together.
                StateHasChanged();
            });

            // The lookups finish after the backing field changes. Both change callbacks fire
            // without being awaited, because a property setter cannot await.
            _value = value;
            // Both callbacks receive the new value while the lookups are still running, so a
            // parent sees the id before the card data arrives.
            CustomCustDropValueChanged.InvokeAsync(value);
            ValueChanged.InvokeAsync(value);
        }
    }

    /// <summary>
    /// Becomes true only at the end of the first OnAfterRenderAsync, which gates the render
    /// filtering in OnParametersSet.
    /// </summary>
    private bool FirstRender { get; set; } = false;

    /// <summary>
    /// Value seen at the previous parameter pass, compared against the current value to decide
    /// whether to re-render.
    /// </summary>
    private int? CustomCustDropValuePrev { get; set; } = null;

    protected override void OnParametersSet()
    {
        if (FirstRender)
        {
            // Example: previous value 5, parent passes 5 again, so shouldRender becomes false and
            // that render is skipped; a pass with 7 renders and stores 7 as the previous value.
            shouldRender = CustomCustDropValue != CustomCustDropValuePrev;
            CustomCustDropValuePrev = CustomCustDropValue;
        }
    }

    // Set to true only if "Value" or displayed stuff has changed

    private bool shouldRender = true;

    /// <summary>
    /// The flag is used once and then reset to true, so one skipped parameter pass never blocks
    /// later StateHasChanged calls made inside the component.
    /// </summary>
    protected override bool ShouldRender()
    {
        var render = shouldRender;
        shouldRender = true;
        return render;
    }

    [Parameter] public EventCallback<int?> ValueChanged { get; set; }

    [Parameter] public EventCallback<int?> CustomCustDropValueChanged { get; set; }

    [Parameter] public Action<string> createdControl { get; set; }
    [Parameter] public Action<int> createPressed { get; set; }
    [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }

    [Parameter] public FluentValidator? fluentValidator { get; set; }

    /// <summary>
    /// Extra text for the tooltip. A null value is not equal to "", so a null counts as content for
    /// the tooltip style and the text-only branch.
    /// </summary>
    [CascadingParameter] [Parameter] public string? TTContent { get; set; } = "";

    protected override async Task OnInitializedAsync()
    {
    }


    /// <summary>
    /// Closes the popup and shows a spinner while getDComboBoxData runs with the typed text, then
    /// reopens the popup; the returned list is not applied to the dropdown here.
    /// </summary>
    private async void searchCombo(FilteringEventArgs args)
    {
        await genericCustomerPicker.HidePopup();
        await genericCustomerPicker.ShowSpinnerAsync();
        await getDComboBoxData(args.Text);
        await genericCustomerPicker.HideSpinnerAsync();
        await genericCustomerPicker.ShowPopup();
    }

    /// <summary>
    /// Same sequence as searchCombo with empty search text, plus a 200 ms pause and a render before
    /// the popup reopens.
    /// </summary>
    private async Task searchDD()
    {
        string test = "";
        await genericCustomerPicker.HidePopup();
        await genericCustomerPicker.ShowSpinner();
        await getDComboBoxData(test);
        await genericCustomerPicker.HideSpinner();
        await Task.Delay(200);
        StateHasChanged();
        await genericCustomerPicker.ShowPopup();
    }

    [Inject] private IJSRuntime jsRuntime { get; set; }

    /// <summary>
    /// Dropdown Filtering handler that replaces the built-in client-side filter with a server
    /// search.
    /// </summary>
    private async Task CCFilter(FilteringEventArgs args)
    {
        string test = args.Text;
        // Stops the dropdown from filtering its own items, so only the server results are shown.
        args.PreventDefaultAction = true;
        if (test != null)
        {
            List<MiniCustomer> com_data = await getDComboBoxData(test);

            // Replaces the popup's list with the server results. A null from getDComboBoxData (a
            // search already running, or a failure) is passed on as it is.
            await genericCustomerPicker.FilterAsync(com_data, null, null);
        }
    }

    /// <summary>
    /// Asks the host to create a record of kind 0; openCreateSite and openCreateOEM pass 1 and 2.
    /// createPressed must be set, because it is called without a null check.
    /// </summary>
    public void openCreateCust(MouseEventArgs args)
    {
        createPressed(0);
    }

    public void openCreateSite(MouseEventArgs args)
    {
        createPressed(1);
    }

    public void openCreateOEM(MouseEventArgs args)
    {
        createPressed(2);
    }

    /// <summary>
    /// Counts Opened events for CCOpened so that it can alternate between loading and skipping.
    /// </summary>
    private int skipSecondOpen = 0;
    private SfButton newCustBut;
    private SfButton newSiteBut;
    private SfButton newOEMBut;

    /// <summary>
    /// With AutoPopulateSearch on, opens alternate: the first open loads results for empty text and
    /// sets the counter to 1, the second resets it to 0 without loading, so opens 1, 2, 3 give
    /// load, skip, load.
    /// </summary>
    private async Task CCOpened(PopupEventArgs args)
    {
        if (AutoPopulateSearch)
        {
            if (skipSecondOpen < 1)
            {
                List<MiniCustomer> com_data = await getDComboBoxData("");
                skipSecondOpen = skipSecondOpen + 1;
                await genericCustomerPicker.FilterAsync(com_data, null, null);
            }
            else
            {
                skipSecondOpen = 0;
            }
        }
    }

    /// <summary>
    /// create event from blazor
    ///
    /// </summary>
    /// <param name="args"></param>
    private async Task Created(object args)
    {
        // Tells the host through createdControl that the dropdown was created; nothing happens if
        // no handler is set.
        if (createdControl != null)
            createdControl("done");
    }

    /// <summary>
    /// Returns size random letters. Example: size 3 with lowerCase false gives three letters
    /// between 'A' and 'Z'; size 0 gives an empty string.
    /// </summary>
    public string RandomString(int size, bool lowerCase = false)
    {
        var builder = new StringBuilder(size);

        // Unicode/ASCII Letters are divided into two blocks
        // (Letters 65–90 / 97–122):
        // The first group containing the uppercase letters and
        // the second group containing the lowercase.  

        // char is a single Unicode character  
        char offset = lowerCase ? 'a' : 'A';

        for (var i = 0; i < size; i++)
        {
            // The upper bound of Random.Next is exclusive, so with offset 'A' (65) the range is 65
            // to 90, which is 'A' to 'Z'.
            var @char = (char)_random.Next(offset, offset + 26);

            // Add this letter to the string.
            builder.Append(@char);
        }

        return lowerCase ? builder.ToString().ToLower() : builder.ToString();
    }

    /// <summary>
    /// Expects pageData to be a Customers_Contacts; for any other type the as-cast yields null and
    /// the assignment throws.
    /// </summary>
    private async void clearSel(MouseEventArgs args)
    {
        (pageData as ModelsCore.Customers_Contacts).Customer = null;
        StateHasChanged();
    }

    private async void searchComboD(MouseEventArgs args)
    {
        await searchDD();
    }

    /// <summary>
    /// Changes the search endpoint from code; if the parent supplies searchT, its next parameter
    /// pass overwrites this value.
    /// </summary>
    public async void setSearchT(MiniEntities.searchType? val)
    {
        searchT = val;
    }

    /// <summary>
    /// Allows one search request at a time per component instance.
    /// </summary>
    private bool isSearching = false;

    /// <summary>
    /// Runs one server search for argst and returns up to 10 MiniCustomer rows, an empty list when
    /// searchT matches no case, or null when another search is running or the request fails.
    /// </summary>
    private async Task<List<MiniCustomer>> getDComboBoxData(string argst)
    {
        try
        {
            // Example: if a second keystroke arrives while the first search is still awaiting,
            // this check fails and the second call returns null without sending anything.
            if (!isSearching)
            {
                isSearching = true;
                List<MiniCustomer> data = new List<MiniCustomer>();
                // Every case sends the same request body and JSON options to a different endpoint;
                // only the URL depends on searchT.
                switch (searchT)
                {
                    case MiniEntities.searchType.All:
                        await httpService.setToken();
                        CancellationToken cancellationToken = default(CancellationToken);
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // An id of -1 together with MaxResults 10 and the search text forms the
                        // request body for each endpoint.
                        ModelsCore.searchCustMiniData sp = new ModelsCore.searchCustMiniData();
                        sp.id = -1;
                        sp.MaxResults = 10;
                        sp.searchText = argst;
                        var response = await _httpClient.PostAsJsonAsync(
                            "/SimpleSiteCustomerSuppliersSearchMini", sp, options, cancellationToken);
                        data = await response.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;
                    case MiniEntities.searchType.Supplier:

                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        ModelsCore.searchCustMiniData spp = new ModelsCore.searchCustMiniData();
                        spp.id = -1;
                        spp.MaxResults = 10;
                        spp.searchText = argst;
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var responseSS = await _httpClient.PostAsJsonAsync(
                            "/SimpleSupplierSearchMini", spp, options, cancellationToken);
                        data = await responseSS.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;
                    case MiniEntities.searchType.Customer:
                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        ModelsCore.searchCustMiniData spp2 = new ModelsCore.searchCustMiniData();
                        spp2.id = -1;
                        spp2.MaxResults = 10;
                        spp2.searchText = argst;
                        var responseSSS = await _httpClient.PostAsJsonAsync(
                            "/SimpleCustomerSearchMini", spp2, options, cancellationToken);
                        data = await responseSSS.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;
                    case MiniEntities.searchType.Site:
                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        ModelsCore.searchCustMiniData spp3 = new ModelsCore.searchCustMiniData();
                        spp3.id = -1;
                        spp3.MaxResults = 10;
                        spp3.searchText = argst;
                        var responseSSS2 = await _httpClient.PostAsJsonAsync(
                            "/SimpleSiteSearchMini", spp3, options, cancellationToken);
                        data = await responseSSS2.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;

                    case MiniEntities.searchType.SiteWCust:
                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        ModelsCore.searchCustMiniData sp4 = new ModelsCore.searchCustMiniData();
                        sp4.id = -1;
                        sp4.MaxResults = 10;
                        sp4.searchText = argst;
                        var responseSSS3 = await _httpClient.PostAsJsonAsync(
                            "/SimpleSiteForCustomerSearchMini", sp4, options, cancellationToken);
                        data = await responseSSS3.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;
                    case MiniEntities.searchType.CustomersForSite:
                        await httpService.setToken();
                        cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        ModelsCore.searchCustMiniData spp4x = new ModelsCore.searchCustMiniData();
                        spp4x.id = -1;
                        spp4x.MaxResults = 10;
                        spp4x.searchText = argst;
                        var responseSSS3x = await _httpClient.PostAsJsonAsync(
                            "/SimpleCustomersForSiteSearchMini", spp4x, options, cancellationToken);
                        data = await responseSSS3x.Content.ReadFromJsonAsync<List<MiniCustomer>>(options,
                            default(CancellationToken));

                        break;

                    default:
                        break;
                }

                // The flag is cleared before returning, so the next keystroke can search again.
                isSearching = false;
                return data;
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a network error or a body that is not a MiniCustomer list,
            // frees the flag and returns null.
            isSearching = false;
            return null;
        }

        // Reached only when a search was already running.
        return null;
    }


    /// <summary>
    /// Passes the id clicked in the tooltip card to the host; nothing happens when popupLinkClick
    /// is not set.
    /// </summary>
    private async void popupLinkClicked(int args)
    {
        if (popupLinkClick != null)
            popupLinkClick(args);
    }

    private async void CCBlur(object args)
    {
    }

    /// <summary>
    /// Dropdown ValueChange handler. It fills the contact card, attaches the full Customers record
    /// to pageData, or clears the matching navigation property on removal, then reports the value.
    /// </summary>
    private async void onValueChange(ChangeEventArgs<int?, MiniCustomer> args)
    {
        if (args.Value.HasValue)
        {
            // Without pageData the card is hidden and nothing is fetched.
            if (pageData != null)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                MiniCustomer? tempmini = await _httpClient
                    .GetFromJsonAsync<MiniCustomer>("/GetCustomerByIdMini?id=" + args.Value.ToString(),
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken);
                // A null response leaves the card as it was.
                if (tempmini != null)
                {
                    TTCustID = tempmini.CustomerID;
                    TTCustName = tempmini.CustomerName;
                    TTPhone = tempmini.Phone;
                    TTEmail = tempmini.BillingEmail;
                    TTZip = tempmini.BillingZipCode;
                    TTAdd1 = tempmini.BillingAddress1;
                    TTVis = true;
                }

                // The three type checks are independent ifs; because they compare exact types, at
                // most one of them matches.
                if (pageData.GetType() == typeof(ModelsCore.Customers_Contacts))
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = new CancellationToken();
                    // A second request loads the full Customers record, because the navigation
                    // property needs the whole entity and not the mini form.
                    ModelsCore.Customers temp = await _httpClient
                        .GetFromJsonAsync<ModelsCore.Customers>("/GetCustomerById?id=" + args.Value.ToString(),
                            new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }, cancellationToken2);
                    (pageData as ModelsCore.Customers_Contacts).Customer = temp;
                }

                if (pageData.GetType() == typeof(ModelsCore.Activities_Items))
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = new CancellationToken();
                    ModelsCore.Customers temp = await _httpClient
                        .GetFromJsonAsync<ModelsCore.Customers>("/GetCustomerById?id=" + args.Value.ToString(),
                            new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }, cancellationToken2);
                    (pageData as ModelsCore.Activities_Items).Customer = temp;
                }

                if (pageData.GetType() == typeof(ModelsCore.JobRequests))
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = new CancellationToken();
                    ModelsCore.Customers temp = await _httpClient
                        .GetFromJsonAsync<ModelsCore.Customers>("/GetCustomerById?id=" + args.Value.ToString(),
                            new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }, cancellationToken2);
                    (pageData as ModelsCore.JobRequests).Customer = temp;
                }
                else if (pageData.GetType() == typeof(tempTS))
                {
                }
            }
            else
            {
                TTVis = false;
            }

            if (CValueChanged != null)
            {
                if (CustomCustDropValue != null)
                {
                    CValueChanged((int)CustomCustDropValue);
                }
            }
        }
        else
        {
            // A removed value clears the navigation property that matches pageData's exact type;
            // types that are not listed are left as they are.
            if (pageData != null)
            {
                if (pageData.GetType() == typeof(ModelsCore.JobRequests))
                {
                    (pageData as ModelsCore.JobRequests).Customer = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Orders))
                {
                    (pageData as ModelsCore.Orders).Customer = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Customers_Contacts))
                {
                    (pageData as ModelsCore.Customers_Contacts).Customer = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Customers))
                {
                    (pageData as ModelsCore.Customers).ParentSite = null;
                }

                // assetType 0, 1 and 2 clear CurrentClientCrefNavigation, BelongsToCrefNavigation
                // and OriginatorCrefNavigation respectively.
                if (pageData.GetType() == typeof(ModelsCore.Assets) && assetType == 0)
                {
                    (pageData as ModelsCore.Assets).CurrentClientCrefNavigation = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Assets) && assetType == 1)
                {
                    (pageData as ModelsCore.Assets).BelongsToCrefNavigation = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Assets) && assetType == 2)
                {
                    (pageData as ModelsCore.Assets).OriginatorCrefNavigation = null;
                }

                // jobType 0, 1 and 2 clear the customer, client and OEM navigation on Activity,
                // which must already be loaded on the Activities_Items.
                if (pageData.GetType() == typeof(ModelsCore.Activities_Items) && jobType == 0)
                {
                    (pageData as ModelsCore.Activities_Items).Activity.CustomerCrefNavigation = null;
                }

                if (pageData.GetType() == typeof(ModelsCore.Activities_Items) && jobType == 1)
                {
                    (pageData as ModelsCore.Activities_Items).Activity.ClientCrefNavigation = null;
                }

                // The else-if belongs to this jobType 2 check, so the tempTS branch runs whenever
                // this check is false and pageData is a tempTS.
                if (pageData.GetType() == typeof(ModelsCore.Activities_Items) && jobType == 2)
                {
                    (pageData as ModelsCore.Activities_Items).Activity.OEMCrefNavigation = null;
                }
                else if (pageData.GetType() == typeof(tempTS))
                {
                    ((pageData as tempTS)).selCust = null;
                }
            }
        }

        // Reports the current bound value, or -1 when it is null.
        if (CValueChanged != null)
        {
            if (CustomCustDropValue != null)
            {
                CValueChanged((int)CustomCustDropValue);
            }
            else
                CValueChanged(-1);
        }

        // This callback is awaited here, unlike in the property setter.
        await CustomCustDropValueChanged.InvokeAsync(CustomCustDropValue);
    }

    private async void vBluredd()
    {
    }


    /// <summary>
    /// Replaces each MergeName in value with its MergeValue, then strips the braces. A null value
    /// yields "".
    /// </summary>
    public string GetRegionalVocabNA(string value, List<ModelsAuthCore.RegionalVocab> regionalVocab)
    {
        string newTrimmedValue = value;
        if (newTrimmedValue != null)
        {
            // This buffer is replaced by the out argument of TryGetValue, so only whether
            // something is stored under the key matters below.
            byte[] g = new byte[500];
            if (shared.Helpers.AppContext3.isBlazor)
            {
                shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out g);
            }
            else
            {
                shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out g);
            }

            // A null g (nothing stored under the key) skips the vocabulary replacement. The decoded
            // text is never null, so otherwise the replacement always runs.
            var temptype = g == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(g));
            if (temptype != null)
            {
                // Replacements apply in list order, so an earlier MergeValue can be matched again
                // by a later MergeName.
                foreach (var reg in regionalVocab)
                {
                    newTrimmedValue = newTrimmedValue.Replace(reg.MergeName, reg.MergeValue);
                }
            }

            // Braces are removed only when both kinds are present. Example: "{Customer}" with no
            // matching entry becomes "Customer", while "Customer}" stays unchanged.
            if (newTrimmedValue.Contains('{') && newTrimmedValue.Contains('}'))
            {
                newTrimmedValue = newTrimmedValue.Replace("{", "").Replace("}", "");
            }

            return newTrimmedValue;
        }

        return "";
    }

    /// <summary>
    /// Works out a field label: the vocabulary-processed default comes first, and a matching rename
    /// entry overrides it. regionalVocab and renameFields must be non-null; setValues checks both.
    /// </summary>
    public async Task<string> GetRenamedFieldNA(ModelsEx.renameFieldDatas rfd)
    {
        string displayField = rfd.value;
        string type = "";
        if (rfd.typeOverride == null)
        {
            type = rfd.tableName;
        }
        else
        {
            type = rfd.typeOverride;
        }

        // Example: typeOverride null, tableName "Orders" and fieldName "CustomerRef" give the key
        // "Orders-CustomerRef"; a typeOverride replaces the table part.
        var _ID = type + "-" + rfd.fieldName;
        var trimmedValue = GetRegionalVocabNA(rfd.value, regionalVocab);
        if (trimmedValue != null)
        {
            displayField = trimmedValue;
        }

        // The first rename entry whose ID equals the key wins.
        ModelsCore.RenameField test = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (test != null)
        {
            displayField = test.FieldName;
        }

        return displayField;
    }


    /// <summary>
    /// Returns a CSS display value: "none" when a matching rename entry marks the field invisible,
    /// otherwise "block".
    /// </summary>
    public async Task<string> GetRenamedFieldDetailVisNA(ModelsEx.renameFieldData rfd)
    {
        string type = "";
        if (rfd.typeOverride == null)
        {
            type = rfd.tableName;
        }
        else
        {
            type = rfd.typeOverride;
        }

        var _ID = type + "-" + rfd.fieldName;
        var visi = true;
        ModelsCore.RenameField test = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (test != null)
        {
            visi = test.IsVisible;
        }

        if (visi == false)
        {
            return "none";
        }

        return "block";
    }


    /// <summary>
    /// Computes the wrapper's CSS display value and the placeholder from rename and vocabulary
    /// data; it always returns true.
    /// </summary>
    public async Task<bool> setValues()
    {
        if (entityType != null)
        {
            // When any of entityType, renameFields or regionalVocab is missing, genericTextBoxVis
            // stays null and the placeholder keeps its default.
            if (renameFields != null && regionalVocab != null)
            {
                //if both items are found, sets labels to what server returns, faster to have here as only called once!
                if (renameFields != null)
                {
                    renameFieldData rfd = new renameFieldData()
                    {
                        renameFields = renameFields,
                        fieldName = nameOfString,
                        entType = entityType,
                        typeOverride = entityTypeOverride, tableName = entityType.Name
                    };
                    // Used as the CSS display value of the wrapper div in BuildRenderTree.
                    genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);
                }

                renameFieldDatas rfd2 = new()
                {
                    value = defaultNameOfString,
                    renameFields = renameFields,
                    regionalVocab = regionalVocab,
                    fieldName = nameOfString,
                    typeName = entityType.Name,
                    typeOverride = entityTypeOverride, tableName = entityType.Name,
                    entType = entityType
                };
                // A null defaultNameOfString yields an empty placeholder unless a rename entry
                // matches.
                genericPickerVal = await GetRenamedFieldNA(rfd2);
            }
        }

        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
        switch (entityType)
        {
            default:
                break;
        }
    }

    /// <summary>
    /// First-render setup: customer count, labels, object reference and one render. FirstRender is
    /// set last, so this StateHasChanged is not filtered by OnParametersSet.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await httpService.setToken();
            // The count picks what the empty dropdown shows in BuildNoRecordsTemplate; if this
            // request throws, the setup after it does not run.
            customerCount = await _httpClient.GetFromJsonAsync<Int32>("/GetCustomersCount", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            await setValues();
            ObjectReference = DotNetObjectReference.Create(this);
            StateHasChanged();
            FirstRender = true;
        }
    }

    /// <summary>
    /// The TT fields feed the tooltip contact card; TTVis decides whether the card or only
    /// TTContent is shown.
    /// </summary>
    public int TTCustID = 0;
    public bool TTVis = false;

    /// <summary>
    /// Zero until the first render loads it, so until then the empty dropdown offers create
    /// buttons.
    /// </summary>
    private int customerCount = 0;


    /// <summary>
    /// Releases the object reference without clearing DataSourceObs.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    #region TT

    public string TTCustName = "";
    public string TTPhone = "";
    public string TTEmail = "";
    public string TTZip = "";
    public string TTAdd1 = "";

    #endregion

    /// <summary>
    /// Captured during rendering and null until the dropdown has rendered; the search and filter
    /// handlers call it directly.
    /// </summary>
    private Syncfusion.Blazor.DropDowns.SfDropDownList<int?, MiniCustomer> genericCustomerPicker;
    private SfCheckBox<bool> genericCheckBox;
    private Type models = typeof(MiniCustomer);

    /// <summary>
    /// Bound as the dropdown's DataSource; the value setter, the DataSource parameter and disposal
    /// all replace or modify it.
    /// </summary>
    public ObservableCollection<MiniCustomer>? DataSourceObs { get; set; } =
        new ObservableCollection<MiniCustomer>();

    /// <summary>
    /// One generator per component, so repeated RandomString calls draw from the same sequence.
    /// </summary>
    private readonly Random _random = new Random();

    public ValidationMessageStore ValidationMessageStore = null;
    public List<ModelsCore.RenameField> renameFieldsPrev { get; set; } = new List<ModelsCore.RenameField>();
    /// <summary>
    /// Both dispose methods drop the data source and release the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        DataSourceObs = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        DataSourceObs = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }


    /// <summary>
    /// Set to true by openBrowse; with the default already true, it has no effect elsewhere in this
    /// class.
    /// </summary>
    public bool canRenderBrowse { get; set; } = true;

    #region Layout

    /// <summary>
    /// Emitted as a markup block after the wrapper div on every render; the tooltip classes here
    /// are the ones chosen in BuildRenderTree.
    /// </summary>
    private const string ComponentStyles = @"<style>
    .control_wrapper {
        margin: 0 auto;
        width: 400px;
        margin-top: 40px;
    }

    .e-tooltip-css {
        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));
        visibility: visible;
    }

    .e-tooltipblank-css {
        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));
        visibility: hidden;
    }

    @media (max-width: 900px) {
        .control-wrapper {
            width: 300px;
        }
    }
</style>";

    /// <summary>
    /// Renders the search dialog, then a wrapper div holding either the dropdown mode or the text
    /// box mode, then the styles. The fixed sequence numbers let the diff match each element across
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The dialog is always in the tree so that openBrowse can call it; it stays hidden until
        // openDialog runs.
        builder.OpenComponent<CustomerSearchDialog>(0);
        builder.AddAttribute(1, "dialogClosed", browseClosed);
        builder.AddAttribute(2, "pickCust", pickedItem);
        builder.AddAttribute(3, "newCust", newCusts);
        builder.AddComponentReferenceCapture(4, reference => customerSearchDialog = (CustomerSearchDialog)reference);
        builder.CloseComponent();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col-md pl-0");
        // A null genericTextBoxVis gives "display:" with no value, which the browser ignores, so
        // the div uses its default display.
        builder.AddAttribute(7, "style", "display:" + genericTextBoxVis);

        if (!IsBrowse)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(8);
            // The visible style is used when the card is filled or TTContent is not exactly "".
            builder.AddAttribute(9, "CssClass", TTVis || TTContent != "" ? "e-tooltip-css" : "e-tooltipblank-css");
            builder.AddAttribute(10, "OpensOn", "Hover");
            builder.AddAttribute(11, "MouseTrail", true);
            builder.AddAttribute(12, "IsSticky", false);
            builder.AddAttribute(13, "CloseDelay", 5d);
            builder.AddAttribute(14, "OffsetY", -3d);
            builder.AddAttribute(15, "Width", "300px");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)BuildTooltipChildContent);
            builder.CloseComponent();

            // The create buttons sit in their own region at sequence 17, so their inner numbers do
            // not clash with this builder's numbers.
            AddCreateButtons(builder, 17);
        }
        else
        {
            builder.OpenComponent<SfTextBox>(18);
            builder.AddAttribute(19, "Placeholder", genericPickerVal);
            builder.AddAttribute(20, "Readonly", false);
            builder.AddAttribute(21, "Enabled", DescriptionDisabled);
            builder.AddAttribute(22, "Multiline", false);
            builder.AddAttribute(23, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(24, "Value", BrowseDescription);
            // Typing updates BrowseDescription and raises BrowseDescriptionChanged.
            builder.AddAttribute(25, "ValueChanged",
                EventCallback.Factory.Create<string>(this, async value => { BrowseDescription = value; await BrowseDescriptionChanged.InvokeAsync(value); }));
            builder.AddAttribute(26, "ValueExpression", (Expression<Func<string>>)(() => BrowseDescription));
            builder.CloseComponent();
        }

        // The Browse button is rendered only in browse mode when readOn is false.
        if (IsBrowse && !readOn)
        {
            builder.OpenComponent<SfButton>(27);
            builder.AddAttribute(28, "Disabled", readOn);
            builder.AddAttribute(29, "id", ids);
            builder.AddAttribute(30, "Content", "Browse");
            builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openBrowse));
            builder.AddAttribute(32, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
            builder.AddAttribute(33, "type", "button");
            builder.AddAttribute(34, "CssClass", "e-link e-outline e-success browseh");
            builder.AddAttribute(35, "IconCss", "fas fa-search fa-2x");
            builder.AddComponentReferenceCapture(36, reference => browseBut = (SfButton)reference);
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.AddMarkupContent(37, ComponentStyles);
    }

    /// <summary>
    /// True only when pageData's runtime type is exactly the given type.
    /// </summary>
    private bool PageDataIs(Type type) => pageData != null && pageData.GetType() == type;

    /// <summary>
    /// Renders the tooltip's template content and the dropdown that the tooltip wraps.
    /// </summary>
    private void BuildTooltipChildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Syncfusion.Blazor.Popups.TooltipTemplates>(0);
        builder.AddAttribute(1, "Content", (RenderFragment)BuildTooltipContent);
        builder.CloseComponent();

        builder.OpenComponent<SfDropDownList<int?, MiniCustomer>>(2);
        builder.AddAttribute(3, "EnableVirtualization", false);
        builder.AddAttribute(4, "Width", "calc(100%)");
        builder.AddAttribute(5, "Readonly", readOny);
        builder.AddAttribute(6, "Enabled", Disabled);
        builder.AddAttribute(7, "ID", "_custDDs");
        builder.AddAttribute(8, "CssClass", "e-multi-column");
        builder.AddAttribute(9, "ShowClearButton", true);
        builder.AddAttribute(10, "FilterBarPlaceholder", "Enter search text here");
        builder.AddAttribute(11, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
        builder.AddAttribute(12, "Placeholder", genericPickerVal);
        builder.AddAttribute(13, "AllowFiltering", true);
        builder.AddAttribute(14, "PopupHeight", "400px");
        // The dropdown shows whatever DataSourceObs holds: the single current customer after a
        // value set, or server results after filtering.
        builder.AddAttribute(15, "DataSource", DataSourceObs);
        builder.AddAttribute(16, "Value", CustomCustDropValue);
        // Routes picks through the CustomCustDropValue setter, which starts the lookups and fires
        // the change callbacks.
        builder.AddAttribute(17, "ValueChanged",
            EventCallback.Factory.Create<int?>(this, value => { CustomCustDropValue = value; }));
        builder.AddAttribute(18, "ValueExpression", (Expression<Func<int?>>)(() => CustomCustDropValue));
        builder.AddAttribute(19, "ChildContent", (RenderFragment)BuildPickerChildContent);
        builder.AddComponentReferenceCapture(20,
            reference => genericCustomerPicker = (SfDropDownList<int?, MiniCustomer>)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// Two exclusive branches: the full contact card with TTContent when TTVis is true, or only
    /// TTContent when TTVis is false and TTContent is not "".
    /// </summary>
    private void BuildTooltipContent(RenderTreeBuilder builder)
    {
        if (TTVis)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "democontent");
            builder.AddAttribute(2, "class", "democontent");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "info");

            builder.OpenElement(5, "h5");
            builder.AddAttribute(6, "style", "color: #000000; margin-top: 10px");
            // Clicking the customer name passes TTCustID to popupLinkClick.
            builder.AddAttribute(7, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => popupLinkClicked(TTCustID)));
            builder.AddContent(8, TTCustName);
            builder.CloseElement();
            builder.AddMarkupContent(9, "<hr style='margin-top:10px'>");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "margin-top: -10px");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "float:left;width:57%");

            builder.OpenElement(14, "p");
            builder.AddAttribute(15, "style", "margin-bottom:10px");
            builder.AddMarkupContent(16, "<span class=\"fas fa-map-marker fa-1x e-btn-icon e-icon-left\"></span> ");
            builder.AddContent(17, TTAdd1);
            builder.CloseElement();

            builder.OpenElement(18, "p");
            builder.AddAttribute(19, "style", "margin-top:-11px");
            builder.AddContent(20, " ");
            builder.AddContent(21, TTZip);
            builder.CloseElement();

            builder.AddMarkupContent(22, "<span class=\"fas fa-phone fa-1x e-btn-icon e-icon-left\"></span>\n");
            builder.OpenElement(23, "a");
            builder.AddAttribute(24, "style", "color: #000000;margin-top:-11px");
            // The phone number goes into a tel: link as it stands; an empty phone gives a bare
            // "tel:".
            builder.AddAttribute(25, "href", "tel:" + TTPhone);
            builder.AddContent(26, TTPhone);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "style", "margin-top:100px");
            builder.AddMarkupContent(29, "<hr>");
            builder.OpenElement(30, "p");
            builder.AddAttribute(31, "style", "margin-top:-11px");
            builder.AddMarkupContent(32, " <span class=\"fas fa-envelope fa-1x e-btn-icon e-icon-left mr-1\"></span>");
            builder.OpenElement(33, "a");
            builder.AddAttribute(34, "style", "color: #37b8eb;");
            builder.AddAttribute(35, "href", "mailto:" + TTEmail);
            builder.AddContent(36, TTEmail);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddMarkupContent(38, "<hr>");
            builder.OpenElement(39, "p");
            builder.AddAttribute(40, "style", "margin-top:-11px");
            builder.AddContent(41, " ");
            builder.AddContent(42, TTContent);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        if (!TTVis && TTContent != "")
        {
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "id", "democontent");
            builder.AddAttribute(45, "class", "democontent");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "info");
            builder.OpenElement(48, "div");
            builder.OpenElement(49, "p");
            builder.AddAttribute(50, "style", "margin-top:-11px");
            builder.AddContent(51, " ");
            builder.AddContent(52, TTContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Adds the templates, the field mapping and the event handlers to the dropdown.
    /// </summary>
    private void BuildPickerChildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DropDownListTemplates<MiniCustomer>>(0);
        builder.AddAttribute(1, "NoRecordsTemplate", (RenderFragment)BuildNoRecordsTemplate);
        builder.AddAttribute(2, "HeaderTemplate", (RenderFragment)BuildHeaderTemplate);
        builder.AddAttribute(3, "ItemTemplate", (RenderFragment<MiniCustomer>)BuildItemTemplate);
        builder.CloseComponent();

        builder.OpenComponent<DropDownListFieldSettings>(4);
        // Items display CustomerName, and CustomerID becomes the dropdown's int? value.
        builder.AddAttribute(5, "Text", "CustomerName");
        builder.AddAttribute(6, "Value", "CustomerID");
        builder.CloseComponent();

        builder.OpenComponent<DropDownListEvents<int?, MiniCustomer>>(7);
        builder.AddAttribute(8, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
        builder.AddAttribute(9, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
        builder.AddAttribute(10, "ValueChange",
            EventCallback.Factory.Create<ChangeEventArgs<int?, MiniCustomer>>(this, onValueChange));
        builder.AddAttribute(11, "Opened", EventCallback.Factory.Create<PopupEventArgs>(this, CCOpened));
        builder.AddAttribute(12, "Created", EventCallback.Factory.Create<object>(this, Created));
        builder.CloseComponent();
    }

    /// <summary>
    /// With no customers at all it offers the create buttons; otherwise it asks the user to search.
    /// </summary>
    private void BuildNoRecordsTemplate(RenderTreeBuilder builder)
    {
        if (customerCount == 0)
        {
            builder.OpenElement(0, "span");
            AddCreateButtons(builder, 1);
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(2, "<span>Start searching to find a record</span>");
        }
    }

    /// <summary>
    /// The header columns match BuildItemTemplate: address for contacts, email for job requests,
    /// and name only for other types.
    /// </summary>
    private void BuildHeaderTemplate(RenderTreeBuilder builder)
    {
        if (PageDataIs(typeof(ModelsCore.Customers_Contacts)))
        {
            builder.AddMarkupContent(0,
                "<table><tr><th>Name</th><th>Address</th><th class=\"e-text-right\">Phone</th></tr></table>");
        }
        else if (PageDataIs(typeof(ModelsCore.JobRequests)))
        {
            builder.AddMarkupContent(1,
                "<table><tr><th>Name</th><th>Email</th><th class=\"e-text-right\">Phone</th></tr></table>");
        }
        else
        {
            builder.AddMarkupContent(2, "<table><tr><th>Name</th></tr></table>");
        }
    }

    /// <summary>
    /// One row per item; the second cell shows BillingAddress1 for contacts and BillingEmail for
    /// job requests, followed by a phone link.
    /// </summary>
    private RenderFragment BuildItemTemplate(MiniCustomer context) => builder =>
    {
        bool isContact = PageDataIs(typeof(ModelsCore.Customers_Contacts));
        bool isJobRequest = PageDataIs(typeof(ModelsCore.JobRequests));

        builder.OpenElement(0, "table");
        builder.OpenElement(1, "tbody");
        builder.OpenElement(2, "tr");
        builder.OpenElement(3, "td");
        builder.AddContent(4, context.CustomerName);
        builder.CloseElement();

        if (isContact || isJobRequest)
        {
            builder.OpenElement(5, "td");
            builder.AddContent(6, isContact ? context.BillingAddress1 : context.BillingEmail);
            builder.CloseElement();
            builder.OpenElement(7, "td");
            builder.AddAttribute(8, "th", true);
            builder.AddAttribute(9, "class", "e-text-right");
            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "style", "color: #37b8eb;");
            builder.AddAttribute(12, "href", "tel:" + context.Phone);
            builder.AddContent(13, context.Phone);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// Adds at most one create button, chosen by jobType, and only when both canEdit and canCreate
    /// are true.
    /// </summary>
    private void AddCreateButtons(RenderTreeBuilder builder, int sequence)
    {
        // The region gives the buttons their own sequence space starting at 0 wherever this method
        // is called.
        builder.OpenRegion(sequence);
        if (canEdit && canCreate)
        {
            if (jobType == 0)
                AddCreateButton(builder, 0, openCreateCust, button => newCustBut = button);
            if (jobType == 1)
                AddCreateButton(builder, 10, openCreateSite, button => newSiteBut = button);
            if (jobType == 2)
                AddCreateButton(builder, 20, openCreateOEM, button => newOEMBut = button);
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Each button uses sequence to sequence+6, so the offsets 0, 10 and 20 keep the three possible
    /// buttons from overlapping. The captured reference is handed to capture.
    /// </summary>
    private void AddCreateButton(RenderTreeBuilder builder, int sequence, Action<MouseEventArgs> onClick,
        Action<SfButton> capture)
    {
        builder.OpenComponent<SfButton>(sequence);
        builder.AddAttribute(sequence + 1, "Content", "Add Customer");
        builder.AddAttribute(sequence + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(sequence + 3, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
        builder.AddAttribute(sequence + 4, "type", "button");
        builder.AddAttribute(sequence + 5, "CssClass", "e-link");
        builder.AddComponentReferenceCapture(sequence + 6, reference => capture((SfButton)reference));
        builder.CloseComponent();
    }

    #endregion
}
