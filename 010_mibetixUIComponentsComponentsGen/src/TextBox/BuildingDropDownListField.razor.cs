/*
 * Renders a building picker: a Syncfusion dropdown of MiniBuilding rows inside a tooltip that
 * shows the selected building's name, street, zip and extra text. Search results come from an HTTP
 * search endpoint keyed by parentID, and are loaded when the popup opens or the user filters.
 * Setting the bound value starts two background fetches of that address. One reduces the data
 * source to that single building so the selected value can display; the other fills the tooltip
 * fields. Rendering is gated by the shouldRender flag, which value changes, the first render and
 * each fetch turn on. After the first render, the component loads a count that picks the
 * no-records template, and derives its label and visibility from rename fields and regional
 * vocabulary.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using System;
using Syncfusion.Blazor.Inputs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using System.Linq;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;

/// <summary>
/// Both Dispose and DisposeAsync null the data source and dispose the object reference, so either
/// disposal path leaves the same state.
/// </summary>
public class BuildingDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
{
    //DI
    [Inject] HttpService httpService { get; set; }
    /// <summary>
    /// Every request here uses a relative URL, so this client must have a BaseAddress configured.
    /// </summary>
    [Inject] private HttpClient _httpClient { get; set; }
    /// <summary>
    /// Created once on the first render and disposed by the dispose methods; it stays null until
    /// OnAfterRenderAsync has run.
    /// </summary>
    private DotNetObjectReference<BuildingDropDownListField> ObjectReference { get; set; }

    private SfButton newConBut;
    /// <summary>
    /// Captured by AddComponentReferenceCapture during rendering, so it is null until the dropdown
    /// has rendered; the search and filter handlers call into it and depend on that capture.
    /// </summary>
    private SfDropDownList<int?, MiniBuilding> genericCustomerPicker;
    private SfCheckBox<bool> genericCheckBox;
    public ValidationMessageStore ValidationMessageStore;
    private Type models = typeof(MiniBuilding);

    //Input vars
    [Parameter] public int? parentID { get; set; } = null;
    //nameOfString for the field related to renaming this one
    //defaultNameOfString for the name of the field
    [Parameter] public int? searchType { get; set; } = null;
    [Parameter] public bool Disabled { get; set; } = true;
    /// <summary>
    /// Only when both canEdit and canCreate are true does an "Add Building" button render, beside
    /// the picker and in the no-records template.
    /// </summary>
    [Parameter] public bool canEdit { get; set; } = true;

    /// <summary>
    /// When set, this replaces entityType.Name as the first part of the rename key "type-field".
    /// </summary>
    [Parameter] public string? entityTypeOverride { get; set; } = null;
    /// <summary>
    /// setValues does nothing unless entityType, renameFields and regionalVocab are all non-null.
    /// </summary>
    [Parameter] public Type? entityType { get; set; } = null;
    [Parameter] public List<RenameField>? renameFields { get; set; } = null;
    [Parameter] public List<RegionalVocab> regionalVocab { get; set; } = null;
    /// <summary>
    /// Second part of the rename key, matched against RenameField.ID as "type-nameOfString".
    /// </summary>
    [Parameter] public string nameOfString { get; set; }
    /// <summary>
    /// Label text before vocabulary merging and renaming; it becomes the dropdown placeholder via
    /// genericPickerVal.
    /// </summary>
    [Parameter] public string defaultNameOfString { get; set; }
    /// <summary>
    /// Placeholder shown by the dropdown; it stays "Customer" unless setValues replaces it.
    /// </summary>
    [Parameter] public string genericPickerVal { get; set; } = "Customer";
    


    /// <summary>
    /// Checked by exact runtime type: when it is Assets, its CustomerAddress follows the selection;
    /// clearSel treats it as Customers_Contacts.
    /// </summary>
    [Parameter] public object pageData { get; set; } = null;
    /// <summary>
    /// Called with the tooltip's AddressID when the building name heading in the tooltip is
    /// clicked.
    /// </summary>
    [Parameter] public Action<int> popupLinkClick { get; set; }
    /// <summary>
    /// Invoked with 0 by openCreateCust, and invoked without a null check, so it must be set
    /// whenever the Add Building button can render.
    /// </summary>
    [Parameter] public Action<int> createPressed { get; set; }

    [Parameter] public bool readOny { get; set; } = false;
    [Parameter] public bool canCreate { get; set; } = false;
    /// <summary>
    /// Raised from onValueChange with the selected id, and only when a value is selected.
    /// </summary>
    [Parameter] public Action<int> CValueChanged { get; set; }

    /// <summary>
    /// The getter returns a new List copied from DataSourceObs. A null assignment is ignored, so
    /// the current items stay; any other list is copied into a fresh ObservableCollection.
    /// </summary>
    [Parameter]
    public List<MiniBuilding> DataSource
    {
        get { return DataSourceObs.ToList(); }
        set
        {
            if (value != null)
            {
                DataSourceObs = new ObservableCollection<MiniBuilding>(value);
            }

        }
    }

    /// <summary>
    /// Holds "none" or "block" from GetRenamedFieldDetailVisNA and is written into the wrapper
    /// div's display style. Until setValues assigns it, the style renders as "display:" with no
    /// value.
    /// </summary>
    public string genericTextBoxVis { get; set; }

    public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
    
    private int? _value = null;
    [Parameter]
    public int? BuildingDropValue
    {
        get
        {
            return _value;
        }
        // Order matters. Clearing hides the tooltip first, equal values stop everything, then two
        // fetches are queued, the field is stored and both change callbacks fire.
        set
        {
            //to remove tooltip after reset
            if (value == null)
            {
                // Runs before the equality check, so setting null again while already null still
                // hides the tooltip.
                this.TTVis = false;
            }
            // Re-setting the same id, for example 7 to 7, returns here and starts no fetch and
            // fires no callback.
            if (EqualityComparer<int?>.Default.Equals(value, _value))
            {
                return;
            }

            //Use startup data intitally
            if (value != null)
            {
                // Fire-and-forget work on the renderer's dispatcher. It replaces the data source
                // with one building built from the fetched address, so the dropdown holds an item
                // whose AddressID equals the new value and can show its PostalName before any
                // search has run.
                _ = InvokeAsync(async () => {
                httpService.setTokenNA();
                // A default CancellationToken can never be cancelled, so this request runs to
                // completion.
                CancellationToken cancellationToken = new CancellationToken();

                // Property names must match exactly because case-insensitive matching is off.
                // Preserve reads $id/$ref reference metadata, and nesting may reach 128 levels.
                var options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                var task1 = _httpClient.GetFromJsonAsync<MiniBuilding>("/getAddressByIdAsyncAPI?addressID=" + value!.Value.ToString(), options, cancellationToken);
                var dataFromWork = await task1;

                // DataSourceObs is null after disposal, so it is recreated here rather than
                // cleared.
                if (DataSourceObs == null)
                {
                    DataSourceObs = new ObservableCollection<MiniBuilding>();
                }
                else
                {
                    DataSourceObs.Clear();
                }

                // Right after the clear the count is 0, so this branch runs whenever the
                // collection exists.
                if (DataSourceObs != null && DataSourceObs.Count == 0)
                {

                    // Only the listed address fields are copied into the new item.
                    MiniBuilding enc = new MiniBuilding();
                    enc.AddressID = dataFromWork!.AddressID;
                    enc.Address1 = dataFromWork.Address1;
                    enc.Address2 = dataFromWork.Address2;
                    enc.City = dataFromWork.City;
                    enc.State = dataFromWork.State;
                    enc.PostalName = dataFromWork.PostalName;
                    enc.ZipCode = dataFromWork.ZipCode;
                    enc.Phone = dataFromWork.Phone;
                    DataSourceObs.Add(enc);

                }
                // The flag must be set before StateHasChanged, because ShouldRender returns it and
                // a false flag would drop this refresh.
                shouldRender = true;
                StateHasChanged();
                });
            }
            // The queued lambdas captured the value parameter, not this field, so each fetch uses
            // the id that was set.
            _value = value;
            // Both callbacks are started without being awaited; they notify whichever two-way
            // binding the parent used.
            BuildingDropValueChanged.InvokeAsync(value);
            ValueChanged.InvokeAsync(value);

            //Use API data secondarily
            if (value != null)
            {
                // A second request to the same endpoint fills the tooltip fields. They are touched
                // only when the response is non-null, and TTEmail is never assigned here.
                _ = InvokeAsync(async () => {
                httpService.setTokenNA();
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                var task1 = _httpClient.GetFromJsonAsync<MiniBuilding>("/getAddressByIdAsyncAPI?addressID=" + value!.Value.ToString(), options, cancellationToken);
                var dataFromWork = await task1;
                if (dataFromWork != null)
                {
                    this.TTPropID = dataFromWork.AddressID;
                    this.TTFullName = dataFromWork.PostalName;
                    this.TTPhone = dataFromWork.Phone;
                    this.TTAdd1 = dataFromWork.Address1;
                    this.TTZip = dataFromWork.ZipCode;
                    this.TTVis = true;
                }
                shouldRender = true;
                StateHasChanged();
                });
            }
        }
    }
    bool FirstRender { get; set; } = false;
    int? CustomCustDropValuePrev { get; set; }
    /// <summary>
    /// The previous value is stored through GetValueOrDefault, so null is kept as 0. For example,
    /// with 5 then 5 again, the second call turns rendering off. With null then null, null == 0 is
    /// false, so rendering stays on each time.
    /// </summary>
    protected override void OnParametersSet()
    {
        shouldRender = BuildingDropValue == CustomCustDropValuePrev ? false : true;
        CustomCustDropValuePrev = BuildingDropValue.GetValueOrDefault();
    }

    bool shouldRender = false;

    /// <summary>
    /// Blazor always performs the first render; after that, a render happens only while this flag
    /// is true.
    /// </summary>
    protected override bool ShouldRender()
    {
        return shouldRender;
    }

    [Parameter]
    public EventCallback<Nullable<int>> ValueChanged { get; set; }

    [Parameter]
    public EventCallback<Nullable<int>> BuildingDropValueChanged { get; set; }

    //Properties to tooltip
    public string TTFullName = "";
    public string TTPhone = "";
    public string TTEmail = "";
    public string TTZip = "";
    public string TTAdd1 = "";
    public int TTPropID = 0;
    /// <summary>
    /// Extra tooltip text, from a cascade or a parameter. While it is non-empty the tooltip stays
    /// visible even with no building selected.
    /// </summary>
    [CascadingParameter]
    [Parameter]
    public string TTContent { get; set; } = "";
    public bool TTVis = false;


    
    [Parameter]
    public FluentValidator fluentValidator{ get; set; }
    
    protected override async Task OnInitializedAsync()
    {
    }

    [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }
   
    private string genericTextBoxBindVal { get; set; }
    /// <summary>
    /// Hides the popup, shows the spinner while the search request runs, then restores the spinner
    /// and popup. The search result itself is not applied to the list here.
    /// </summary>
    private async void searchCombo(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
    {
        await this.genericCustomerPicker.HidePopup();
        await this.genericCustomerPicker.ShowSpinnerAsync();
        await this.getDComboBoxData(args.Text);
        await this.genericCustomerPicker.HideSpinnerAsync();
        await this.genericCustomerPicker.ShowPopup();
    }

    /// <summary>
    /// Runs an unfiltered search with the popup hidden and the spinner shown, then forces a render
    /// before reopening the popup.
    /// </summary>
    private async Task searchDD()
    {
        string filterText = "";
        await this.genericCustomerPicker.HidePopup();
        await this.genericCustomerPicker.ShowSpinner();
        await this.getDComboBoxData(filterText);

        await this.genericCustomerPicker.HideSpinner();
        //Time to load the popup items (necessary for first load if no text is filled)
        await Task.Delay(200);
        StateHasChanged();
        await this.genericCustomerPicker.ShowPopup();
    }

    [Inject] private IJSRuntime jsRuntime { get; set; }

    /// <summary>
    /// PreventDefaultAction stops the dropdown's built-in filtering, so the server results passed
    /// to FilterAsync replace the shown items. A null filter text skips the search entirely.
    /// </summary>
    private async Task CCFilter(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
    {
        string filterText = args.Text;
        args.PreventDefaultAction = true;
        if (filterText != null)
        {
            // Returns null when another search is still running or the request failed; that null
            // is handed to FilterAsync as is.
            List<MiniBuilding> data = await this.getDComboBoxData(filterText);
            await this.genericCustomerPicker.FilterAsync(data, null, null);
        }

    }

    /// <summary>
    /// The collection bound to the dropdown's DataSource. The DataSource parameter replaces it, the
    /// value setter clears and refills it, and disposal sets it to null.
    /// </summary>
    public ObservableCollection<MiniBuilding> DataSourceObs { get; set; } = new ObservableCollection<MiniBuilding>();

    /// <summary>
    /// Forwards the tooltip's address id to the parent, and only when a handler was supplied.
    /// </summary>
    private async void popupLinkClicked(int args)
    {
        if (popupLinkClick != null)
        {
            popupLinkClick(args);

        }
    }
    Random _random = new Random();
    /// <summary>
    /// Random.Next has an exclusive upper bound, so each character falls in offset..offset+25. For
    /// example, size 3 gives three letters from A–Z, or a–z when lowerCase is true.
    /// </summary>
    public string RandomString(int size, bool lowerCase = false)
    {
        StringBuilder builder = new StringBuilder(size);

        char offset;
        if (lowerCase)
            offset = 'a';
        else
            offset = 'A';

        for (var i = 0; i < size; i++)
        {
            var @char = (char)_random.Next(offset, offset + 26);
            builder.Append(@char);
        }

        if (lowerCase)
            return builder.ToString().ToLower();

        return builder.ToString();
    }

    

    /// <summary>
    /// Clears the Customer of pageData read as Customers_Contacts, then re-renders.
    /// </summary>
    private async void clearSel(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        (pageData as Customers_Contacts).Customer = null;
        StateHasChanged();
    }
    /// <summary>
    /// Wired as the Add Building button's click handler, both beside the picker and in the
    /// no-records template.
    /// </summary>
    public void openCreateCust(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        createPressed(0);
    }

    private async void searchComboD(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        await searchDD();
    }

    /// <summary>
    /// Toggles between 0 and 1. An open event at 0 fetches all results, applies them and sets 1;
    /// the next open only resets to 0. So a fetch happens on every other Opened event.
    /// </summary>
    int skipSecondOpen = 0;
    private async Task CCOpened(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
    {
        if (skipSecondOpen < 1)
        {
            List<MiniBuilding> data = await this.getDComboBoxData("");
            skipSecondOpen++;
            await this.genericCustomerPicker.FilterAsync(data, null, null);
        }
        else
        {
            skipSecondOpen = 0;
        }
    }

    bool isSearching = false;
    /// <summary>
    /// The isSearching flag allows one request at a time. A call made while another is running
    /// returns null at once, as does a failed request.
    /// </summary>
    private async Task<List<MiniBuilding>> getDComboBoxData(string argst)
    {

        try
        {
            if (!isSearching)
            {
                isSearching = true;
                List<MiniBuilding> results = new List<MiniBuilding>();
                // searchType 4 and any other value request the same endpoint with the same
                // ParentID and search text.
                if (this.searchType == 4)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();

                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    // For example, parentID 12 and text "main st" build
                    // "ParentID=12&searchText=main%20st". A null parentID becomes an empty
                    // ParentID, since Nullable<int>.ToString() returns "" when there is no value.
                    results = await _httpClient.GetFromJsonAsync<List<MiniBuilding>>("/SearchCustomerOtherAddressesMini?ParentID=" + parentID!.ToString() + "&searchText=" + Uri.EscapeDataString(argst ?? ""), options, cancellationToken);

                }
                else
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();

                    var options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    results = await _httpClient.GetFromJsonAsync<List<MiniBuilding>>("/SearchCustomerOtherAddressesMini?ParentID=" + parentID!.ToString() + "&searchText=" + Uri.EscapeDataString(argst ?? ""), options, cancellationToken);

                }

                // Cleared on success here and in the catch, so one failed request does not block
                // every later search.
                isSearching = false;
                return results;
            }
        }
        catch (Exception e)
        {
            isSearching = false;
            return null;
        }
        return null;
    }

    

    /// <summary>
    /// Set from /CountOtherAddresses on the first render. While it is 0, the no-records template
    /// offers creation instead of a search prompt.
    /// </summary>
    int customerCount = 0;
    private async void CCBlur(Object args)
    {

    }

    /// <summary>
    /// Dropdown ValueChange handler. A selection refreshes the tooltip, and, when pageData is
    /// Assets, loads the full Customers_Addresses into it. A cleared selection hides the tooltip
    /// and clears that address. Both cases then report BuildingDropValue, which the Value binding
    /// has already updated, to the parent.
    /// </summary>
    private async void onValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<Nullable<int>, MiniBuilding> args)
    {

        if (args.Value != null)
        {
            // The tooltip is refreshed here only when pageData is supplied; without it the value
            // setter's own fetch is what fills the tooltip.
            if (pageData != null)
            {
                httpService.setTokenNA();
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                var dataFromWork = await _httpClient.GetFromJsonAsync<MiniBuilding>("/getAddressByIdAsyncAPI?addressID=" + args.Value!.Value.ToString(), options, cancellationToken);
                if (dataFromWork != null)
                {
                    this.TTPropID = dataFromWork.AddressID;
                    this.TTFullName = dataFromWork.PostalName;
                    this.TTPhone = dataFromWork.Phone;
                    this.TTAdd1 = dataFromWork.Address1;
                    this.TTZip = dataFromWork.ZipCode;
                    this.TTVis = true;
                }


                // This is an exact type comparison, so an object of a type derived from Assets
                // does not get its CustomerAddress updated.
                if (pageData.GetType() == typeof(Assets))
                {

                    httpService.setTokenNA();
                    CancellationToken cancellationToken2 = new CancellationToken();

                    options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    var locPageData = (pageData as Assets);

                    // A different endpoint from the tooltip fetch, returning the full
                    // Customers_Addresses entity that is stored on the asset.
                    var task2 = await _httpClient.GetFromJsonAsync<Customers_Addresses>("/getAddressById?addressID=" + args.Value!.Value.ToString(), options, cancellationToken2);

                    
                    locPageData.CustomerAddress = task2;


                }

            }
        }
        else
        {
            this.TTVis = false;

            if (pageData != null && pageData.GetType() == typeof(Assets))
            {
                (pageData as Assets).CustomerAddress = null;
            }
            
        }


        // CValueChanged takes a non-nullable int, so it is skipped when the selection is cleared,
        // while BuildingDropValueChanged still receives null.
        if (this.BuildingDropValue != null)
        {
            CValueChanged?.Invoke(this.BuildingDropValue.Value);
        }
        await BuildingDropValueChanged.InvokeAsync(this.BuildingDropValue);
    }
   


    

    private async void vBluredd()
    {

    }

    /// <summary>
    /// Merges regional vocabulary into a label, then strips braces. For example, "{Building}" with
    /// MergeName "{Building}" and MergeValue "Site" gives "Site"; with no matching entry it gives
    /// "Building". A null value returns "".
    /// </summary>
    public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
    {

        string temp = value;
        if (temp != null)
        {
            // Overwritten by the TryGetValue out parameter, so this initial array is never read.
            byte[] profileData = new byte[500];
            // Reads the profile bytes from whichever app context is active; the vocabulary is
            // applied only when bytes were found.
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("ProfileDataID", out profileData);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("ProfileDataID", out profileData);
            }

            if (profileData != null && System.Convert.ToString(Encoding.UTF8.GetString(profileData)) != null)
                foreach (var vip in regionalVocab)
                {
                    temp = temp.Replace(vip.MergeName, vip.MergeValue);
                }

            // Braces are removed only when both "{" and "}" occur, so a lone brace stays in the
            // text.
            if (temp.Contains('{') && temp.Contains('}'))
            {
                temp = temp.Replace("{", "").Replace("}", "");
            }

            return temp;
        }

        return "";
    }
    

    /// <summary>
    /// Builds the key "table-field", or "override-field" when typeOverride is set, for example
    /// "Assets-BuildingID". The vocabulary-merged default text is used unless a RenameField with
    /// that ID exists, in which case its FieldName wins.
    /// </summary>
    public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
    {


        string value = rfd.value;
        string typedef = "";

        if (rfd.typeOverride == null)
        {
            typedef = rfd.tableName;
        }
        else
        {
            typedef = rfd.typeOverride;
        }




        string _ID = typedef + "-" + rfd.fieldName;

        // GetRegionalVocabNA returns "" rather than null, so this check always passes and a null
        // default label becomes "".
        var valueP = GetRegionalVocabNA(rfd.value, this.regionalVocab);
        if (valueP != null)
        {
            value = valueP;
        }
        RenameField? dataSet = renameFields.FirstOrDefault(x => x.ID == _ID);

        if (dataSet != null)
        {
            value = dataSet.FieldName;
        }

        return value;

    }

    /// <summary>
    /// Uses the same key scheme as GetRenamedFieldNA. It gives "block" when no RenameField matches
    /// or the match is visible, and "none" when the match has IsVisible false.
    /// </summary>
    public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
    {

        string typedef = "";

        if (rfd.typeOverride == null)
        {
            typedef = rfd.tableName;
        }
        else
        {
            typedef = rfd.typeOverride;
        }




        string _ID = typedef + "-" + rfd.fieldName;
        bool value = true;

        RenameField? dataSet = renameFields.FirstOrDefault(x => x.ID == _ID);

        if (dataSet != null)
        {
            value = dataSet.IsVisible;
        }

        if (!value)
            return "none";
        else
            return "block";


    }

    
    /// <summary>
    /// When any required input is missing, genericTextBoxVis and genericPickerVal keep their
    /// current values; true is returned either way.
    /// </summary>
    public async Task<bool> setValues()
    {
        if (this.entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
        {

            var rfd2 = new renameFieldData() { renameFields = renameFields!, fieldName = this.nameOfString, entType = this.entityType!, typeOverride = this.entityTypeOverride, tableName = this.entityType!.Name };
            this.genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd2);

            var rfd = new renameFieldDatas() { value = this.defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = this.nameOfString, typeName = this.entityType.Name, typeOverride = this.entityTypeOverride, tableName = this.entityType.Name, entType = this.entityType };
            genericPickerVal = await GetRenamedFieldNA(rfd);
        }
        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
    }

    /// <summary>
    /// The first render runs before these values exist. This pass fetches the record count,
    /// computes the label and visibility, then turns rendering on so a second render shows them.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            options.MaxDepth = 128;


            customerCount = await _httpClient.GetFromJsonAsync<int>("/CountOtherAddresses", options);
           
            await setValues();
            ObjectReference = DotNetObjectReference.Create(this);
            shouldRender = true;
            StateHasChanged();
            FirstRender = true;
        }
    }

    /// <summary>
    /// A wrapper div whose display style comes from genericTextBoxVis holds a tooltip around the
    /// dropdown, plus the optional Add Building button. Sequence numbers are fixed per source
    /// position, as the render tree diffing requires.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md pl-0");
        builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
        builder.OpenComponent<SfTooltip>(3);
        // The visible tooltip class is used when TTVis is set or TTContent is non-empty; otherwise
        // the hidden class makes the tooltip invisible. Both classes are defined in the style
        // block below.
        builder.AddAttribute(4, "CssClass", TTVis || (!TTVis && TTContent != "") ? "e-tooltip-css" : "e-tooltipblank-css");
        builder.AddAttribute(5, "OpensOn", "Hover");
        builder.AddAttribute(6, "IsSticky", false);
        builder.AddAttribute(7, "MouseTrail", true);
        builder.AddAttribute(8, "CloseDelay", 5d);
        builder.AddAttribute(9, "OffsetY", -3d);
        builder.AddAttribute(10, "Width", "300px");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<TooltipTemplates>(12);
            tooltipBuilder.AddAttribute(13, "Content", (RenderFragment)BuildTooltipContent);
            tooltipBuilder.CloseComponent();

            tooltipBuilder.OpenComponent<SfDropDownList<int?, MiniBuilding>>(14);
            tooltipBuilder.AddAttribute(15, "EnableVirtualization", false);
            tooltipBuilder.AddAttribute(16, "Width", "calc(100%)");
            tooltipBuilder.AddAttribute(17, "Readonly", readOny);
            tooltipBuilder.AddAttribute(18, "ID", "_buildDD");
            tooltipBuilder.AddAttribute(19, "Enabled", Disabled);
            tooltipBuilder.AddAttribute(20, "CssClass", "e-multi-column");
            tooltipBuilder.AddAttribute(21, "ShowClearButton", true);
            tooltipBuilder.AddAttribute(22, "FilterBarPlaceholder", "Enter search text here");
            tooltipBuilder.AddAttribute(23, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            tooltipBuilder.AddAttribute(24, "Placeholder", genericPickerVal);
            tooltipBuilder.AddAttribute(25, "AllowFiltering", false);
            tooltipBuilder.AddAttribute(26, "PopupHeight", "400px");
            tooltipBuilder.AddAttribute(27, "DataSource", DataSourceObs);
            // Value, ValueChanged and ValueExpression form a two-way binding. Each dropdown change
            // goes through the BuildingDropValue setter and its fetches.
            tooltipBuilder.AddAttribute(28, "Value", BuildingDropValue);
            tooltipBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? newValue) => BuildingDropValue = newValue));
            tooltipBuilder.AddAttribute(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => BuildingDropValue));
            tooltipBuilder.AddAttribute(31, "ChildContent", (RenderFragment)BuildPickerContent);
            tooltipBuilder.AddComponentReferenceCapture(32, picker => genericCustomerPicker = (SfDropDownList<int?, MiniBuilding>)picker);
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        if (canEdit && canCreate)
        {
            builder.OpenComponent<SfButton>(33);
            builder.AddAttribute(34, "Content", "Add Building");
            builder.AddAttribute(35, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, openCreateCust));
            builder.AddAttribute(36, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
            builder.AddAttribute(37, "type", "button");
            builder.AddAttribute(38, "CssClass", "e-link");
            builder.AddComponentReferenceCapture(39, button => newConBut = (SfButton)button);
            builder.CloseComponent();
        }
        builder.CloseElement();

        // Defines the two tooltip classes chosen above, including the visibility that hides an
        // empty tooltip.
        builder.AddMarkupContent(40, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n\n    .e-tooltip-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: visible;\n    }\n\n    .e-tooltipblank-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: hidden;\n    }\n</style>");
    }

    /// <summary>
    /// There are two layouts. With TTVis set it shows name, street, zip and TTContent; otherwise it
    /// shows TTContent alone when non-empty. With neither, it renders nothing.
    /// </summary>
    private void BuildTooltipContent(RenderTreeBuilder builder)
    {
        if (TTVis)
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "id", "democontent");
            builder.AddAttribute(52, "class", "democontent");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "info");

            builder.OpenElement(55, "h5");
            builder.AddAttribute(56, "style", "color: #000000; margin-top: 10px");
            // Clicking the building name passes the stored AddressID to the parent's
            // popupLinkClick handler.
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => popupLinkClicked(TTPropID)));
            builder.AddContent(58, TTFullName);
            builder.CloseElement();
            builder.AddMarkupContent(59, "<hr style='margin-top:10px'>");

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "style", "margin-top: -10px");
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "style", "float:left;width:57%");
            builder.OpenElement(64, "p");
            builder.AddAttribute(65, "style", "margin-bottom:10px");
            builder.AddMarkupContent(66, "<span class=\"fas fa-map-marker fa-1x e-btn-icon e-icon-left\"></span> ");
            builder.AddContent(67, TTAdd1);
            builder.CloseElement();
            builder.OpenElement(68, "p");
            builder.AddAttribute(69, "style", "margin-top:-11px");
            builder.AddContent(70, " ");
            builder.AddContent(71, TTZip);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(72, "<div style='margin-top:70px'>\n\n                            </div>");
            builder.OpenElement(73, "div");
            builder.AddMarkupContent(74, "<hr>");
            builder.OpenElement(75, "p");
            builder.AddAttribute(76, "style", "margin-top:-11px");
            builder.AddContent(77, " ");
            builder.AddContent(78, TTContent);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
        if (!TTVis && TTContent != "")
        {
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "id", "democontent");
            builder.AddAttribute(81, "class", "democontent");
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "info");
            builder.OpenElement(84, "div");
            builder.OpenElement(85, "p");
            builder.AddAttribute(86, "style", "margin-top:-11px");
            builder.AddContent(87, " ");
            builder.AddContent(88, TTContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Supplies the column header and row templates, maps PostalName to the shown text and
    /// AddressID to the value, and wires the dropdown events. That makes BuildingDropValue an
    /// AddressID.
    /// </summary>
    private void BuildPickerContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DropDownListTemplates<MiniBuilding>>(100);
        builder.AddAttribute(101, "NoRecordsTemplate", (RenderFragment)BuildNoRecordsTemplate);
        builder.AddAttribute(102, "HeaderTemplate", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.AddMarkupContent(103, "<table><tr><th>Building Name</th><th>Street</th><th class=\"e-text-right\">Phone</th></tr></table>");
        }));
        builder.AddAttribute(104, "ItemTemplate", (RenderFragment<MiniBuilding>)(context => itemBuilder =>
        {
            itemBuilder.OpenElement(105, "table");
            itemBuilder.OpenElement(106, "tbody");
            itemBuilder.OpenElement(107, "tr");
            itemBuilder.OpenElement(108, "td");
            itemBuilder.AddContent(109, context.PostalName);
            itemBuilder.CloseElement();
            itemBuilder.OpenElement(110, "td");
            itemBuilder.AddContent(111, context.Address1);
            itemBuilder.CloseElement();
            itemBuilder.OpenElement(112, "td");
            itemBuilder.AddAttribute(113, "th", true);
            itemBuilder.AddAttribute(114, "class", "e-text-right");
            itemBuilder.OpenElement(115, "a");
            itemBuilder.AddAttribute(116, "style", "color: #37b8eb;");
            // Each row's phone number renders as a tel: link.
            itemBuilder.AddAttribute(117, "href", "tel:" + context.Phone);
            itemBuilder.AddContent(118, context.Phone);
            itemBuilder.CloseElement();
            itemBuilder.CloseElement();
            itemBuilder.CloseElement();
            itemBuilder.AddContent(119, " ");
            itemBuilder.CloseElement();
            itemBuilder.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DropDownListFieldSettings>(120);
        builder.AddAttribute(121, "Text", "PostalName");
        builder.AddAttribute(122, "Value", "AddressID");
        builder.CloseComponent();

        builder.OpenComponent<DropDownListEvents<int?, MiniBuilding>>(123);
        builder.AddAttribute(124, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
        builder.AddAttribute(125, "Filtering", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.FilteringEventArgs>(this, CCFilter));
        builder.AddAttribute(126, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, CCOpened));
        builder.AddAttribute(127, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<Nullable<int>, MiniBuilding>>(this, onValueChange));
        builder.CloseComponent();
    }

    /// <summary>
    /// While customerCount is 0 it shows only the create button, and only when editing and creating
    /// are allowed, otherwise an empty span. Otherwise it prompts the user to search.
    /// </summary>
    private void BuildNoRecordsTemplate(RenderTreeBuilder builder)
    {
        if (customerCount == 0)
        {
            builder.OpenElement(130, "span");
            if (canEdit && canCreate)
            {
                builder.OpenComponent<SfButton>(131);
                builder.AddAttribute(132, "Content", "Add Building");
                builder.AddAttribute(133, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, openCreateCust));
                builder.AddAttribute(134, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(135, "type", "button");
                builder.AddAttribute(136, "CssClass", "e-link");
                builder.AddComponentReferenceCapture(137, button => newConBut = (SfButton)button);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(138, "<span>Start searching to find a record</span>");
        }
    }


    /// <summary>
    /// After this the DataSource getter has no collection to copy from, while the value setter's
    /// fetch recreates the collection if it still runs.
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
    /// Disposes the object reference only and leaves DataSourceObs in place.
    /// </summary>
    public async void DisposeOld()
    {

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
