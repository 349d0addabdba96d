/*
 * Renders a Syncfusion contract dropdown inside a hover tooltip that shows details of the selected
 * contract, and writes the chosen contract id back to the page's model. Setting
 * CustomContractDropValue queues two background lookups of the contract by id. One reseeds the
 * list with that single contract, and the other fills the TT* fields that the tooltip renders.
 * Typing in the dropdown replaces local filtering with a server search of up to ten contracts. On
 * first render, setValues derives the field's visibility and placeholder from rename rules and
 * regional vocabulary, and only after that does OnParametersSet begin suppressing renders when the
 * value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;


namespace mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;
public class ContractDropDownListField: ComponentBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Created on first render in OnAfterRenderAsync and released by each dispose method; nothing
    /// else in this class reads it.
    /// </summary>
    private DotNetObjectReference<ContractDropDownListField> ObjectReference;
    [Parameter]
    public bool Disabled { get; set; } = true;
    /// <summary>
    /// Tooltip state shared by the value setter and onValueChange, which write it after a
    /// successful lookup, and BuildRenderTree, which reads it; TTVis decides whether the
    /// contract-detail tooltip is drawn.
    /// </summary>
    public long TTContID = 0;
    public bool TTVis = false;
    public string TTUserDef = "";
    public string TTDescription = "";
    public string TTType= "";
    
    /// <summary>
    /// Handed to the dropdown as its DataSource, so replacing or clearing this collection changes
    /// which items the dropdown can show.
    /// </summary>
    public ObservableCollection<MiniContract> DataSourceObs { get; set; } = new ObservableCollection<MiniContract>();
    [Inject]
    HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    /// <summary>
    /// Filled by the component reference capture in BuildRenderTree, so it is null until the first
    /// render and the search helpers must not run before then.
    /// </summary>
    SfDropDownList<long?, MiniContract> genericAssetPicker;
    private Syncfusion.Blazor.Buttons.SfCheckBox<bool> genericCheckBox;
    public ValidationMessageStore ValidationMessageStore;
    [Parameter]
    public Type entityType { get; set; }
    [Parameter]
    public List<RenameField> renameFields { get; set; }
    [Parameter]
    public List<RegionalVocab> regionalVocab { get; set; }
    [Parameter]
    public string entityTypeOverride { get; set; } = null;
    [Parameter]
    public string nameOfString { get; set; }
    [Parameter]
    public string defaultNameOfString { get; set; }
    [Parameter]
    public object pageData { get; set; }
    [Parameter]
    public Action<long> popupLinkClick { get; set; }

    [Parameter]
    public Action<long?> CValueChanged { get; set; }
    [Parameter]
    public List<MiniContract> DataSource
    {
        // Returns a new list copied from the observable collection, so changes to the returned
        // list do not reach the dropdown.
        get
        {
            return DataSourceObs.ToList();
        }
        set
        {
            // A null assignment leaves the current collection in place instead of clearing it.
            if (value != null)
            {
                DataSourceObs = new ObservableCollection<MiniContract>(value);
            }
        }
    }
    public string genericTextBoxVis { get; set; }
    private long? _value { get; set; }

    /// <summary>
    /// Two-way bound to the dropdown's Value in BuildRenderTree, so both the parent and the
    /// dropdown's ValueChanged callback run this setter.
    /// </summary>
    [Parameter]
    public long? CustomContractDropValue
    {
        get
        {
            return _value;
        }
        set
        {
            // Clearing the value hides the contract-detail tooltip right away, even when the
            // stored value was already null.
            if (value == null)
                TTVis = false;

            // An unchanged value returns before any lookup or callback, so setting the same id
            // twice raises ValueChanged only once.
            if (EqualityComparer<long?>.Default.Equals(value, _value))
            {
                return;
            }
            if (value != null)
            {
                // Queued without awaiting, so the setter returns and raises its callbacks before
                // this lookup finishes; the list is then rebuilt to hold only the selected
                // contract so the dropdown can show its text.
                _ = InvokeAsync(async () => {
                httpService.setTokenNA();
                CancellationToken cancellationToken = default(CancellationToken);
                var options = new System.Text.Json.JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                MiniContract contract = await _httpClient.GetFromJsonAsync<MiniContract>("/GetContractByIdMiniNoAsync?id=" + value.Value.ToString(), options, cancellationToken);
                if (DataSourceObs == null)
                {
                    DataSourceObs = new ObservableCollection<MiniContract>();
                }
                else
                {
                    DataSourceObs.Clear();
                }

                // The list is always empty at this point, because it was either just created or
                // cleared, so exactly one entry is added when the contract was found.
                if (DataSourceObs != null && DataSourceObs.Count == 0 && contract != null)
                {
                    // Copies the id, user-defined id, type and description into a new MiniContract
                    // instead of adding the deserialized object itself.
                    MiniContract contract2 = new MiniContract();
                    contract2.CustomerContractID = contract.CustomerContractID;
                    contract2.UserDefinedID = contract.UserDefinedID;
                    contract2.ContractTypeID = contract.ContractTypeID;
                    contract2.ContractTypeName = contract.ContractTypeName;
                    contract2.Decsription = contract.Decsription;
                    DataSourceObs.Add(contract2);

                }
                // The re-render is forced here because ShouldRender may have turned rendering off
                // for an unchanged parameter.
                shouldRender = true;
                StateHasChanged();
                });
            }
            // The stored value changes and both change callbacks fire before either queued lookup
            // completes.
            _value = value;
            CustomContractDropValueChanged.InvokeAsync(value);
            ValueChanged.InvokeAsync(value);
            if (value != null)
            {
                // A second, separate request for the same id fills the tooltip fields; if no
                // contract comes back, TTVis keeps the false value set above only when the value
                // was null, otherwise whatever it held before.
                _ = InvokeAsync(async () => {
                httpService.setTokenNA();
                CancellationToken cancellationToken = default(CancellationToken);
                var options = new System.Text.Json.JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;


                MiniContract celp = await _httpClient.GetFromJsonAsync<MiniContract>("/GetContractByIdMiniNoAsync?id=" + value.Value.ToString(), options, cancellationToken);
                if (celp != null)
                {
                    TTContID = celp.CustomerContractID;
                    TTUserDef = celp.UserDefinedID;
                    TTDescription = celp.ContractName;
                    TTType = celp.ContractTypeName;
                    TTVis = true;
                }
                shouldRender = true;
                StateHasChanged();
                });
            }


        }
    }

    /// <summary>
    /// Stays false until the first OnAfterRenderAsync finishes, so the render check in
    /// OnParametersSet is skipped until then.
    /// </summary>
    private bool FirstRender { get; set; } = false;
    private long? CustomCustDropValuePrev { get; set; } = null;
    protected override void OnParametersSet()
    {
        // Renders only when the value differs from the one seen at the last parameter set; a null
        // value is stored as 0 below, so a null compared with that stored 0 counts as a change and
        // renders again.
        if (FirstRender)
        {
            shouldRender = CustomContractDropValue == CustomCustDropValuePrev ? false : true;
            CustomCustDropValuePrev = CustomContractDropValue.GetValueOrDefault();
        }

    }
    /// <summary>
    /// Blazor asks this before re-rendering; the flag is turned on again by the background lookups
    /// before they call StateHasChanged.
    /// </summary>
    protected override bool ShouldRender()
    {
        return shouldRender;
    }
    private bool shouldRender = true;
    [Parameter]
    public EventCallback<long?> ValueChanged { get; set; }

    [Parameter]
    public EventCallback<long?> CustomContractDropValueChanged { get; set; }

    /// <summary>
    /// Used as the dropdown's placeholder; setValues may replace it with a renamed or
    /// vocabulary-translated label.
    /// </summary>
    [Parameter] public string genericPickerVal { get; set; } = "Asset";

    [CascadingParameter, Parameter]
    public FluentValidator fluentValidator { get; set; }

    

    protected async override Task OnInitializedAsync()
    {
    }
    [Parameter]
    public Action<EditContext, string> blurredPassMS { get; set; }
    public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

    private string genericTextBoxBindVal { get; set; }



    /// <summary>
    /// Hides the popup and shows the spinner, runs a search with the typed text, then shows the
    /// popup again, awaiting each step in order.
    /// </summary>
    private async void searchCombo(FilteringEventArgs args)
    {
        await this.genericAssetPicker.HidePopup();
        await this.genericAssetPicker.ShowSpinnerAsync();
        await getDComboBoxData(args.Text);


        await this.genericAssetPicker.HideSpinnerAsync();

        await this.genericAssetPicker.ShowPopup();
    }

    /// <summary>
    /// Runs the same sequence with an empty search text and waits 200 ms before re-rendering and
    /// reopening the popup.
    /// </summary>
    private async Task searchDD()
    {
        string test = "";
        await this.genericAssetPicker.HidePopup();
        await this.genericAssetPicker.ShowSpinner();
        await getDComboBoxData(test);

        await this.genericAssetPicker.HideSpinner();
        await Task.Delay(200);
        StateHasChanged();
        await this.genericAssetPicker.ShowPopup();
    }

    /// <summary>
    /// Setting PreventDefaultAction stops the dropdown from filtering its own items, so the list
    /// shown is the server result passed to FilterAsync; a null filter text triggers no search.
    /// </summary>
    private async Task CCFilter(FilteringEventArgs args)
    {

        string str = args.Text;

        args.PreventDefaultAction = true;
        if (str != null)
        {
            List<MiniContract> lt = await getDComboBoxData(str);
            await genericAssetPicker.FilterAsync(lt);
        }
    }
    /// <summary>
    /// Forwards the contract id from the tooltip heading to the parent's handler, if one was given.
    /// </summary>
    private async void popupLinkClicked(long args)
    {
        if (popupLinkClick != null)
        {
            popupLinkClick.Invoke(args);
        }

    }

 
    /// <summary>
    /// Mouse-event entry point that starts an empty-text search through searchDD.
    /// </summary>
    private async void searchComboD(MouseEventArgs args)
    {
        await searchDD();

    }




    private bool isSearching;
    /// <summary>
    /// The isSearching flag lets only one request run at a time; a call made while another is in
    /// flight returns null without sending a request.
    /// </summary>
    private async Task<List<MiniContract>> getDComboBoxData(string argst)
    {
        try
        {
            if (!isSearching)
            {
                isSearching = true;
                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                var options = new System.Text.Json.JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                // Asks for at most 10 matches and escapes the search text, treating null as an
                // empty string, so for example "a&b" is sent as "a%26b".
                List<MiniContract> lt = await _httpClient.GetFromJsonAsync<List<MiniContract>>("/SimpleContractsSearchMini?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? ""), options, cancellationToken);
                isSearching = false;
                return lt;
            }

        }
        catch (Exception ex)
        {
            // Any failure clears the flag so later searches can run, and returns null in place of
            // a list.
            isSearching = false;
            return null;
        }
        return null;
    }

    private async void CCBlur(object args)
    {

    }



    /// <summary>
    /// Handles the dropdown's ValueChange event and pushes the selection into pageData when it is a
    /// Customers or Activities_Items object.
    /// </summary>
    private async void onValueChange(ChangeEventArgs<long?, MiniContract> args)
    {
        if (args.Value != null)
        {
            {
                // The lookup and model update run only when pageData was supplied; without it a
                // non-null selection changes neither the tooltip fields nor any model.
                if (pageData != null)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = default(CancellationToken);
                    var options = new System.Text.Json.JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    options.MaxDepth = 128;

                    MiniContract celp = await _httpClient.GetFromJsonAsync<MiniContract>("/GetContractByIdMiniNoAsync?id=" + args.Value.ToString(), options, cancellationToken);
                    if (celp != null)
                    {
                        TTContID = celp.CustomerContractID;
                        TTUserDef = celp.UserDefinedID;
                        TTDescription = celp.ContractName;
                        TTType = celp.ContractTypeName;
                        TTVis = true;
                    }
                    // GetType compares the exact runtime type, so a subclass of Customers or
                    // Activities_Items is not updated here.
                    if (pageData.GetType() == typeof(Customers))
                    {
                        Customers cust = pageData as Customers;
                        cust.DefaultContractId = args.Value;
                    }
                    if (pageData.GetType() == typeof(Activities_Items))
                    {
                        Activities_Items cust = pageData as Activities_Items;
                        cust.ContractID = args.Value;
                    }

                }
            }
            }  else
            {
                // A cleared selection hides the contract tooltip and sets the matching contract
                // field on pageData back to null.
                TTVis = false;


            if (pageData != null)
                {
                    if (pageData.GetType() == typeof(Customers))
                    {
                        Customers ct = pageData as Customers;
                        ct.DefaultContractId = null;
                    }
                if (pageData.GetType() == typeof(Activities_Items))
                {
                    Activities_Items dm = pageData as Activities_Items;
                    dm.ContractID = null;
                }

            }

        }
        // Reports the component's current CustomContractDropValue, not args.Value, to both
        // CValueChanged and CustomContractDropValueChanged.
        if (CustomContractDropValue != null)
        {
            CValueChanged?.Invoke(CustomContractDropValue.Value);
        } else
        {
            CValueChanged?.Invoke(null);
        }
        await CustomContractDropValueChanged.InvokeAsync(CustomContractDropValue);

    }
    /// <summary>
    /// Builds size random letters from A to Z, or a to z when lowerCase is set; for example size 3
    /// with lowerCase true might give "qjx".
    /// </summary>
    public string RandomString(int size, bool lowerCase = false)
    {
        var builder = new StringBuilder(size);

        char offset = lowerCase ? 'a' : 'A';
        for (var i = 0; i < size; i++)
        {
            // Random.Next has an exclusive upper bound, so offset + 26 limits the range to the 26
            // letters starting at offset.
            var @char = (char)_random.Next(offset, offset + 26);
            builder.Append(@char);
        }

        return lowerCase ? builder.ToString().ToLower() : builder.ToString();
    }

    private async void vBluredd()
    {

    }

    /// <summary>
    /// Returns an empty string for null input; otherwise it applies vocabulary substitutions and
    /// strips braces from the text.
    /// </summary>
    public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
    {

        string val = value;


        if (val != null)
        {
            byte[] currentuserID2 = new byte[500];


            // Reads the profile id from AppContext3 in Blazor and from the AppContext2 session
            // otherwise; substitutions run only when a profile id entry is found.
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("ProfileDataID", out currentuserID2);

            }
            else
            {
                AppContext2.Current.Session.TryGetValue("ProfileDataID", out currentuserID2);
            }
            if (currentuserID2 != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(currentuserID2)) != null)
            {
                // Replaces each MergeName that occurs in the text with its MergeValue, applying
                // the entries in list order.
                foreach (var rv in regionalVocab)
                {
                    val = val.Replace(rv.MergeName, rv.MergeValue);

                }

            }
            // Braces are removed only when both kinds are present, so "{Asset}" becomes "Asset"
            // while "Asset}" is kept as is.
            if (val.Contains('{') && val.Contains('}'))
            {
                val = val.Replace("{", "");
                val = val.Replace("}", "");
            }
            return val;
        }
        return "";
    }

    /// <summary>
    /// Builds the lookup key from the type override, or the table name when there is none, plus the
    /// field name; for example table "Customers" and field "ContractID" give
    /// "Customers-ContractID".
    /// </summary>
    public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
    {
        string value = rfd.value;
        string ctn = "";
        if (rfd.typeOverride == null)
        {
            ctn = rfd.tableName;
        }
        else
        {
            ctn = rfd.typeOverride;
        }

        string _ID = ctn + "-" + rfd.fieldName;
        // GetRegionalVocabNA never returns null, so the vocabulary result always replaces the raw
        // value, and a null input becomes "".
        var vocab = GetRegionalVocabNA(rfd.value, regionalVocab);
        if (vocab != null)
        {
            value = vocab;
        }
        // A matching rename rule takes priority over the vocabulary text.
        var ct = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (ct != null)
        {
            value = ct.FieldName;
        }

        return value;
    }
    /// <summary>
    /// Uses the same key format as GetRenamedFieldNA and returns a CSS display value: "none" when a
    /// matching rule is marked not visible, and "block" otherwise, including when no rule matches.
    /// </summary>
    public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
    {
        string ctn = "";
        if (rfd.typeOverride == null)
        {
            ctn = rfd.tableName;
        }
        else
        {
            ctn = rfd.typeOverride;
        }
        bool isVisible = true;
        string _ID = ctn + "-" + rfd.fieldName;
        var ct = renameFields.FirstOrDefault(x => x.ID == _ID);

        if (ct != null)
        {
            isVisible = ct.IsVisible;

        }
        if (!isVisible)
        {
            return "none";
        }
        return "block";
    }
    [Parameter]
    public string TTContent { get; set; } = "";
    public async Task<bool> setValues()
    {


        // Runs only when type, rename rules and vocabulary are all supplied; otherwise
        // genericTextBoxVis stays null, which renders as an empty display style, and the
        // placeholder keeps its current value.
        if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
        {
            // Both lookups use entityType.Name as the table name, and entityTypeOverride, when
            // set, replaces it in the key.
            renameFieldData rfd = new renameFieldData { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };
            genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);

            renameFieldDatas rfds = new renameFieldDatas { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };

            genericPickerVal = await GetRenamedFieldNA(rfds);
        }
        return true;
    }





    protected override async Task OnParametersSetAsync()
    {
    }
    /// <summary>
    /// Labels are computed after the first render, so that render uses the default placeholder
    /// until StateHasChanged below draws the computed one.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {


            await setValues();


            ObjectReference = DotNetObjectReference.Create(this);
            StateHasChanged();
            // Set last so that OnParametersSet begins comparing values only after the labels are
            // in place.
            FirstRender = true;
        }

    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 80 are fixed per call site so Blazor can match render frames
        // between renders; a new element needs a number not used elsewhere.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md pl-0");
        // genericTextBoxVis holds "block" or "none" from GetRenamedFieldDetailVisNA and hides the
        // whole field when it is "none".
        builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

        builder.OpenComponent<SfTooltip>(3);
        // Uses the visible tooltip class when contract details or fallback TTContent are
        // available, and otherwise the class whose CSS hides the tooltip.
        builder.AddAttribute(4, "CssClass", TTVis || !TTVis && TTContent != "" ? "e-tooltip-css" : "e-tooltipblank-css");
        builder.AddAttribute(5, "OpensOn", "Hover");
        builder.AddAttribute(6, "IsSticky", false);
        builder.AddAttribute(7, "MouseTrail", true);
        builder.AddAttribute(8, "CloseDelay", 5d);
        builder.AddAttribute(9, "OffsetY", -3d);
        builder.AddAttribute(10, "Width", "300px");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<TooltipTemplates>(12);
            tooltipBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder =>
            {
                // The two branches cannot both render, because one needs TTVis and the other needs
                // it to be false.
                if (TTVis)
                {
                    contentBuilder.OpenElement(14, "div");
                    contentBuilder.AddAttribute(15, "id", "democontent");
                    contentBuilder.AddAttribute(16, "class", "democontent");
                    contentBuilder.OpenElement(17, "div");
                    contentBuilder.AddAttribute(18, "class", "info");

                    contentBuilder.OpenElement(19, "h5");
                    contentBuilder.AddAttribute(20, "style", "color: #000000; margin-top: 10px");
                    // Clicking the heading passes the current TTContID to popupLinkClick through
                    // popupLinkClicked.
                    contentBuilder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => popupLinkClicked(TTContID))));
                    // Shows the description, or the user-defined id when the description is empty.
                    contentBuilder.AddContent(22, TTDescription != "" ? TTDescription : TTUserDef);
                    contentBuilder.CloseElement();

                    contentBuilder.AddMarkupContent(23, "<hr style='margin-top:10px'>");

                    contentBuilder.OpenElement(24, "div");
                    contentBuilder.AddAttribute(25, "style", "margin-top: -10px");
                    contentBuilder.OpenElement(26, "div");
                    contentBuilder.AddAttribute(27, "style", "float:left;width:57%");
                    contentBuilder.AddMarkupContent(28, "<span class=\"fas fa-phone fa-1x e-btn-icon e-icon-left\"></span>");
                    contentBuilder.OpenElement(29, "p");
                    contentBuilder.AddAttribute(30, "style", "margin-top:-11px");
                    contentBuilder.AddContent(31, " ");
                    contentBuilder.AddContent(32, TTType);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }
                // Plain TTContent text is shown only while no contract details are available.
                if (!TTVis && TTContent != "")
                {
                    contentBuilder.OpenElement(33, "div");
                    contentBuilder.AddAttribute(34, "id", "democontent");
                    contentBuilder.AddAttribute(35, "class", "democontent");
                    contentBuilder.OpenElement(36, "div");
                    contentBuilder.AddAttribute(37, "class", "info");
                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.OpenElement(39, "p");
                    contentBuilder.AddAttribute(40, "style", "margin-top:-11px");
                    contentBuilder.AddContent(41, " ");
                    contentBuilder.AddContent(42, TTContent);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }
            }));
            tooltipBuilder.CloseComponent();

            tooltipBuilder.OpenComponent<SfDropDownList<long?, MiniContract>>(43);
            tooltipBuilder.AddAttribute(44, "EnableVirtualization", false);
            tooltipBuilder.AddAttribute(45, "Width", "calc(100%)");
            tooltipBuilder.AddAttribute(46, "CssClass", "e-multi-column");
            tooltipBuilder.AddAttribute(47, "ID", "_conttDDs");
            tooltipBuilder.AddAttribute(48, "ShowClearButton", true);
            tooltipBuilder.AddAttribute(49, "Enabled", Disabled);
            tooltipBuilder.AddAttribute(50, "FilterBarPlaceholder", "Enter search text here");
            tooltipBuilder.AddAttribute(51, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            tooltipBuilder.AddAttribute(52, "Placeholder", genericPickerVal);
            tooltipBuilder.AddAttribute(53, "AllowFiltering", true);
            tooltipBuilder.AddAttribute(54, "PopupHeight", "400px");
            // Passes the observable collection itself, so the dropdown sees the single-item list
            // built in the value setter.
            tooltipBuilder.AddAttribute(55, "DataSource", (IEnumerable<MiniContract>)DataSourceObs);
            tooltipBuilder.AddAttribute(56, "Value", CustomContractDropValue);
            // Each selection assigns the property, which runs the setter's lookups and change
            // callbacks.
            tooltipBuilder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<long?>(this, new Action<long?>(newValue => CustomContractDropValue = newValue)));
            tooltipBuilder.AddAttribute(58, "ValueExpression", (Expression<Func<long?>>)(() => CustomContractDropValue));
            tooltipBuilder.AddAttribute(59, "ChildContent", (RenderFragment)(dropdownBuilder =>
            {
                dropdownBuilder.OpenComponent<DropDownListTemplates<MiniContract>>(60);
                dropdownBuilder.AddAttribute(61, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                {
                    // The column header and two-column rows are drawn only when pageData is a
                    // Customers or Activities_Items object; for other page data the header and
                    // each item template render nothing.
                    if (pageData != null && (pageData.GetType() == typeof(Customers) || pageData.GetType() == typeof(Activities_Items)))
                    {
                        headerBuilder.AddMarkupContent(62, "<table><tr><th>Description</th><th>Type</th></tr></table>");
                    }
                }));
                dropdownBuilder.AddAttribute(63, "ItemTemplate", (RenderFragment<MiniContract>)(contract => itemBuilder =>
                {
                    if (pageData != null && (pageData.GetType() == typeof(Customers) || pageData.GetType() == typeof(Activities_Items)))
                    {
                        itemBuilder.OpenElement(64, "table");
                        itemBuilder.OpenElement(65, "tbody");
                        itemBuilder.OpenElement(66, "tr");
                        itemBuilder.OpenElement(67, "td");
                        itemBuilder.AddContent(68, contract.ContractName);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(69, "td");
                        itemBuilder.AddContent(70, contract.ContractTypeName);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.AddContent(71, " ");
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                }));
                dropdownBuilder.CloseComponent();

                dropdownBuilder.OpenComponent<DropDownListFieldSettings>(72);
                // Items are shown by ContractName and keyed by CustomerContractID, which is the
                // long? stored in CustomContractDropValue.
                dropdownBuilder.AddAttribute(73, "Text", "ContractName");
                dropdownBuilder.AddAttribute(74, "Value", "CustomerContractID");
                dropdownBuilder.CloseComponent();

                dropdownBuilder.OpenComponent<DropDownListEvents<long?, MiniContract>>(75);
                dropdownBuilder.AddAttribute(76, "Blur", EventCallback.Factory.Create<object>(this, new Action(vBluredd)));
                // Filtering is routed to CCFilter, which replaces the items with server search
                // results.
                dropdownBuilder.AddAttribute(77, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, new Func<FilteringEventArgs, Task>(CCFilter)));
                dropdownBuilder.AddAttribute(78, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<long?, MiniContract>>(this, new Action<ChangeEventArgs<long?, MiniContract>>(onValueChange)));
                dropdownBuilder.CloseComponent();
            }));
            // Stores the dropdown instance used by the search helpers for popup, spinner and
            // FilterAsync calls.
            tooltipBuilder.AddComponentReferenceCapture(79, reference => genericAssetPicker = (SfDropDownList<long?, MiniContract>)reference);
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        // The inline style block supplies the visible and hidden tooltip classes chosen above.
        builder.AddMarkupContent(80, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    .e-tooltip-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: visible;\n    }\n\n    .e-tooltipblank-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: hidden;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
    }

    Type models = typeof(MiniCustomer);
    /// <summary>
    /// Source of the letters produced by RandomString.
    /// </summary>
    private readonly Random _random = new Random();
    public async void DisposeOld()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }
    /// <summary>
    /// Releases the JS object reference when one was created; the null assignment to DataSource
    /// does not change the collection, because that setter ignores null.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        DataSource = null;
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }
    /// <summary>
    /// Synchronous disposal path that does the same work as DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        DataSource = null;
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }
   
}
