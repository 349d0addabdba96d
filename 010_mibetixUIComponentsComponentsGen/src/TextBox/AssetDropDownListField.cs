/*
 * Wraps a Syncfusion drop-down list so a form can pick one asset by its Guid, building the render
 * tree by hand. Typing in the filter bar runs a server search whose results fill the list. Setting
 * the bound value fetches that one asset so the box can show its name, then raises both
 * value-changed callbacks. After the first render, setValues works out the placeholder text and
 * the CSS display value from the rename-field and regional-vocabulary parameters. The runtime type
 * of pageData decides whether list rows show name and serial or name only.
 */
#pragma warning disable 1591

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Text;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.SplitButtons;
    using Syncfusion.Blazor.RichTextEditor;
    using Syncfusion.Blazor.Navigations;
    using System.Threading.Tasks;
    using System.Net.Http.Json;
    using RestSharp;
    using System.Text.Json;
    using System.Threading;
    using global::mibetix.shared.Helpers;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    using Repo = global::mibetix.shared.ModelsCore;
    using RepoAuth = global::mibetix.shared.ModelsAuthCore;
    using global::mibetix.shared.ModelsEx;
    using Newtonsoft.Json;
    using System.Text.Json.Serialization;

    public class AssetDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once in OnAfterRenderAsync. Dispose, DisposeAsync and DisposeOld each release it
        /// when it is set.
        /// </summary>
        private DotNetObjectReference<AssetDropDownListField> ObjectReference;
        /// <summary>
        /// Filled by the component reference capture in AssetPicker. CCFilter calls FilterAsync on
        /// it, so it is null until the drop-down has rendered.
        /// </summary>
        private SfDropDownList<Guid?, MiniAsset> genericAssetPicker;

        public ValidationMessageStore ValidationMessageStore;

        /// <summary>
        /// Lets only one search request run at a time. A filter event that arrives while a search
        /// is running gets null from getDComboBoxData.
        /// </summary>
        private bool isSearching = false;

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<Repo.RenameField> renameFields { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public List<RepoAuth.RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public object pageData { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Action<Guid?> CValueChanged { get; set; }


        /// <summary>
        /// Passed straight to the drop-down's Enabled attribute, so the default of true leaves the
        /// picker usable.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;

        /// <summary>
        /// Holds "none" or "block" from GetRenamedFieldDetailVisNA. Until setValues assigns it, it
        /// is null and the wrapper's style reads just "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }

        [Parameter]
        public string TTContent { get; set; } = "";

        [Parameter]
        public List<MiniAsset> DataSource
        {
            get
            {
                // ToList builds a new list, so changes a caller makes to the returned list do not
                // reach DataSourceObs.
                return DataSourceObs.ToList();
            }
            set
            {
                // A caller hands its list on every redraw; once an asset is picked, the list the
                // value setter filled with it stays, so the box keeps showing its name.
                if (value != null && _value == null)
                {
                    DataSourceObs = new ObservableCollection<MiniAsset>(value);
                }
            }
        }

        /// <summary>
        /// The collection handed to the drop-down as its DataSource. The DataSource parameter and
        /// the value setter fill it; search results reach the drop-down through FilterAsync
        /// instead.
        /// </summary>
        public ObservableCollection<MiniAsset> DataSourceObs { get; set; } = new ObservableCollection<MiniAsset>();

        /// <summary>
        /// Used as the drop-down's placeholder. It stays "Asset" unless setValues finds the
        /// parameters it needs.
        /// </summary>
        [Parameter]
        public string genericPickerVal { get; set; } = "Asset";

        public List<Repo.RenameField> renameFieldsPrev { get; set; } = new List<Repo.RenameField>();

        private Guid? _value { get; set; } = null;
        [Parameter]
        public Guid? CustomAssDropValue
        {
            get { return this._value; }
            set
            {
                // A parent passes its parameters again on every render. Returning early for an
                // equal value avoids a second fetch and a second round of callbacks.
                if (EqualityComparer<Guid?>.Default.Equals(value, this._value)) { return; }

                if (value != null)
                {
                    // The fetch is queued and not awaited, so the setter returns at once. _value
                    // and the callbacks below are set before the asset arrives.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    // A default CancellationToken never signals, so this request cannot be
                    // cancelled from here.
                    var cancellationToken = new CancellationToken();
                    // ReferenceHandler.Preserve makes the deserializer read the $id and $ref
                    // metadata that reference preservation writes.
                    MiniAsset assetVal = await _httpClient.GetFromJsonAsync<MiniAsset>("/GetAssetByIdNAS?id=" + value, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }, cancellationToken);
                    // The list is emptied so it ends up holding only the picked asset. This lets
                    // the drop-down show a name for a value that was not in the last search
                    // results.
                    if (DataSourceObs == null) { DataSourceObs = new ObservableCollection<MiniAsset>(); }
                    else { DataSourceObs.Clear(); }

                    if (DataSourceObs != null && DataSourceObs.Count == 0)
                    {
                        // Only AssetID, Name and SerialNumber are copied from the fetched asset
                        // into the list entry.
                        var newDataSource = new MiniAsset();
                        newDataSource.AssetID = assetVal.AssetID;
                        newDataSource.Name = assetVal.Name;
                        newDataSource.SerialNumber = assetVal.SerialNumber;

                        DataSourceObs.Add(newDataSource);
                    }
                    // Forces the next render even when OnParametersSet has just turned rendering
                    // off, so the fetched name appears.
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
                // _value is stored before the callbacks run, so a parent that reads
                // CustomAssDropValue inside them sees the new value. Neither callback is awaited.
                this._value = value;
                CustomAssDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }
        [Parameter]
        public EventCallback<Guid?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<Guid?> CustomAssDropValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        /// <summary>
        /// False until the first OnAfterRenderAsync finishes. Until then OnParametersSet leaves
        /// shouldRender alone.
        /// </summary>
        private bool FirstRender { get; set; } = false;

        private bool shouldRender = true;

        /// <summary>
        /// Stores Guid.Empty in place of null, so a null value never compares equal to it.
        /// </summary>
        private Guid? CustomCustDropValuePrev { get; set; } = null;
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // If the value is the same Guid G on two parameter sets, the second comparison is
                // equal and rendering is skipped. If the value stays null, each comparison is null
                // against Guid.Empty, so it always re-renders.
                shouldRender = !EqualityComparer<Guid?>.Default.Equals(this.CustomAssDropValue, this.CustomCustDropValuePrev);
                CustomCustDropValuePrev = this.CustomAssDropValue == null ? Guid.Empty : this.CustomAssDropValue;
            }
        }

        protected override bool ShouldRender() => shouldRender;

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        private async Task CCFilter(FilteringEventArgs args)
        {
            string test = args.Text;
            // Stops the drop-down's own local filtering, so only the server search below decides
            // the list.
            args.PreventDefaultAction = true;
            if (test != null)
            {
                var data = await getDComboBoxData(test);
                await genericAssetPicker.FilterAsync(data);
            }
        }

        private readonly Random _random = new Random();
        /// <summary>
        /// Random.Next excludes its upper bound, so each character is one of the 26 letters
        /// starting at offset. The tooltip asks for 5 lowercase letters, giving a new ID on every
        /// render.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';
            for (int i = 0; i < size; i++)
            {
                char @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }
            if (!lowerCase)
            {
                return builder.ToString();
            }
            return builder.ToString().ToLower();
        }

        /// <summary>
        /// Asks the server for up to 10 assets matching the text. It returns null when a search is
        /// already running or the request throws.
        /// </summary>
        private async Task<List<MiniAsset>> getDComboBoxData(string argst)
        {
            try
            {
                if (!isSearching)
                {
                    isSearching = true;
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    // EscapeDataString encodes the search text for the query, for example "a b"
                    // becomes "a%20b". A null text is sent as "".
                    var tempData = await _httpClient.GetFromJsonAsync<List<MiniAsset>>("/SimpleAssetsSearchMini?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? ""), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }, cancellationToken);
                    isSearching = false;
                    return tempData;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Bound as the drop-down's ValueChange event. When the value is cleared, it also clears
        /// the asset reference on the page object, but only when pageData is exactly Customers or
        /// tempTS.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<Guid?, MiniAsset> args)
        {
            if (args.Value == null)
            {
                if (pageData != null)
                {
                    if (pageData.GetType() == typeof(Repo.Customers))
                    {
                        (pageData as Repo.Customers).AssetsBelongsToCrefNavigation = null;
                    }
                    else if (pageData.GetType() == typeof(tempTS))
                    {
                        (pageData as tempTS).selAss = null;
                    }
                }
            }
            // Reports CustomAssDropValue rather than args.Value, so it passes on what the two-way
            // binding has stored.
            if (CustomAssDropValue != null)
            {

                // A hosting form that gives no CValueChanged is skipped.
                CValueChanged?.Invoke(CustomAssDropValue.Value);
            }
            else
            {

                // new Guid?() is null, so CValueChanged receives null when nothing is picked.
                CValueChanged?.Invoke(new Guid?());
            }
            // Fires this callback again, in addition to the call already made in the value setter.
            await CustomAssDropValueChanged.InvokeAsync(CustomAssDropValue);
        }

        private async void vBluredd()
        {
        }

        /// <summary>
        /// Returns "" for a null value. Otherwise, when the ProfileDataID lookup gives back bytes,
        /// each vocabulary entry's MergeName is replaced by its MergeValue, in list order. For
        /// example, "{Asset}" with an entry mapping "{Asset}" to "Plant" gives "Plant".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RepoAuth.RegionalVocab> regionalVocab)
        {
            if (value != null)
            {
                byte[] dataVal = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out dataVal);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out dataVal);
                }
                // Only whether profileID is null matters below; its text is not used further.
                var profileID = dataVal == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(dataVal));
                if (profileID != null)
                {
                    foreach (var item in regionalVocab)
                    {
                        value = value.Replace(item.MergeName, item.MergeValue);
                    }
                }
                // Strips every brace, but only when both an opening and a closing brace occur
                // somewhere. So "a{b" is returned unchanged.
                if (value.Contains('{') && value.Contains('}'))
                {
                    value = value.Replace("{", "").Replace("}", "");
                }
                return value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the lookup key from typeOverride, or tableName when there is no override, plus
        /// "-" and the field name, for example "Customers-AssetID". A matching rename entry wins
        /// over the vocabulary text. The method has no await and completes synchronously.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string ret = rfd.value;
            string val = "";
            if (rfd.typeOverride == null)
            {
                val = rfd.tableName;
            }
            else
            {
                val = rfd.typeOverride;
            }

            string matchID = val + "-" + rfd.fieldName;
            var retnewString = GetRegionalVocabNA(rfd.value, regionalVocab);

            // GetRegionalVocabNA returns "" rather than null for null input, so ret takes its
            // result whenever this line is reached.
            if (retnewString != null)
            {
                ret = retnewString;
            }
            var newFieldName = renameFields.FirstOrDefault(x => x.ID == matchID);
            if (newFieldName != null)
            {
                ret = newFieldName.FieldName;
            }

            return ret;
        }

        /// <summary>
        /// Uses the same key as GetRenamedFieldNA. It yields "none" only when a matching entry has
        /// IsVisible false; with no match it yields "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string val = "";
            if (rfd.typeOverride == null)
            {
                val = rfd.tableName;
            }
            else
            {
                val = rfd.typeOverride;
            }

            string matchID = val + "-" + rfd.fieldName;

            bool ret = true;

            var newFieldName = renameFields.FirstOrDefault(x => x.ID == matchID);
            if (newFieldName != null)
            {
                ret = newFieldName.IsVisible;
            }

            if (!ret)
            {
                return "none";
            }

            return "block";
        }
        /// <summary>
        /// Does its work only when entityType, renameFields and regionalVocab are all set.
        /// Otherwise the placeholder and visibility keep their current values. It returns true in
        /// both cases.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                var fieldData = new renameFieldData
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                this.genericTextBoxVis = await GetRenamedFieldDetailVisNA(fieldData);

                var fieldDataval = new renameFieldDatas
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
                this.genericPickerVal = await GetRenamedFieldNA(fieldDataval);
            }
            return true;
        }

        /// <summary>
        /// setValues runs after the first render, so StateHasChanged is called to show the new
        /// label and visibility. FirstRender is set last, so parameter-change gating starts only
        /// after this pass.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await setValues();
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
        /// With no tooltip text the picker renders alone with ID "_assettDD". Otherwise it is
        /// wrapped in a tooltip whose Target "#assetddcontd" is the picker's own ID, so hovering
        /// over the picker shows the text. The two branches pass different pageData type sets for
        /// the row layouts.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.AddContent(3, AssetPicker("_assettDD",
                    new[] { typeof(Repo.Customers) },
                    new[] { typeof(tempTS), typeof(Repo.QuickStockSelection), typeof(Repo.ToDoListItems) }));
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                builder.AddAttribute(5, "ID", RandomString(5, true));
                builder.AddAttribute(6, "Target", "#assetddcontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Hover");
                builder.AddAttribute(9, "ChildContent", AssetPicker("assetddcontd",
                    new[] { typeof(Repo.Customers), typeof(Repo.Activities_Items) },
                    new[] { typeof(tempTS), typeof(Repo.ToDoListItems) }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(10, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Matches the exact runtime type, so a subclass of a listed type does not match. A null
        /// pageData never matches.
        /// </summary>
        private bool IsPageDataOf(Type[] types)
        {
            return pageData != null && types.Contains(pageData.GetType());
        }

        /// <summary>
        /// The header and rows take their layout from pageData's type. If the type is in neither
        /// set, the header is empty and rows render no markup.
        /// </summary>
        private RenderFragment AssetPicker(string pickerId, Type[] nameAndSerialTypes, Type[] nameOnlyTypes) => builder =>
        {
            // Value, ValueChanged and ValueExpression together form the two-way binding; the
            // expression tells form validation which property is bound.
            Expression<Func<Guid?>> valueExpression = () => CustomAssDropValue;

            RenderFragment headerTemplate = header =>
            {
                if (IsPageDataOf(nameAndSerialTypes))
                {
                    header.AddMarkupContent(0, "<table><tr><th>Name</th><th>Serial</th></tr></table>");
                }
                if (IsPageDataOf(nameOnlyTypes))
                {
                    header.AddMarkupContent(1, "<table><tr><th>Name</th></tr></table>");
                }
            };

            RenderFragment<MiniAsset> itemTemplate = asset => item =>
            {
                bool showSerial = IsPageDataOf(nameAndSerialTypes);
                if (showSerial || IsPageDataOf(nameOnlyTypes))
                {
                    item.OpenElement(0, "table");
                    item.OpenElement(1, "tbody");
                    item.OpenElement(2, "tr");
                    item.OpenElement(3, "td");
                    item.AddContent(4, asset.Name);
                    item.CloseElement();
                    if (showSerial)
                    {
                        item.OpenElement(5, "td");
                        item.AddContent(6, asset.SerialNumber);
                        item.CloseElement();
                    }
                    item.CloseElement();
                    item.CloseElement();
                    item.CloseElement();
                }
            };

            RenderFragment pickerContent = content =>
            {
                content.OpenComponent<DropDownListTemplates<MiniAsset>>(0);
                content.AddAttribute(1, "HeaderTemplate", headerTemplate);
                content.AddAttribute(2, "ItemTemplate", itemTemplate);
                content.CloseComponent();
                // Maps the list's display text to Name and its Guid value to AssetID.
                content.OpenComponent<DropDownListFieldSettings>(3);
                content.AddAttribute(4, "Text", "Name");
                content.AddAttribute(5, "Value", "AssetID");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<Guid?, MiniAsset>>(6);
                content.AddAttribute(7, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                content.AddAttribute(8, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
                content.AddAttribute(9, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<Guid?, MiniAsset>>(this, onValueChange));
                content.CloseComponent();
            };

            builder.OpenComponent<SfDropDownList<Guid?, MiniAsset>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "ID", pickerId);
            builder.AddAttribute(3, "Width", "calc(100%)");
            builder.AddAttribute(4, "CssClass", "e-multi-column");
            builder.AddAttribute(5, "ShowClearButton", true);
            builder.AddAttribute(6, "Enabled", Disabled);
            builder.AddAttribute(7, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(8, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(9, "Placeholder", genericPickerVal);
            // The list is filled only by the Filtering handler's server search, so filtering is on.
            builder.AddAttribute(10, "AllowFiltering", true);
            builder.AddAttribute(11, "PopupHeight", "400px");
            builder.AddAttribute(12, "DataSource", DataSourceObs);
            builder.AddAttribute(13, "Value", CustomAssDropValue);
            // Writes through the CustomAssDropValue setter, so picking an asset in the list
            // fetches it and raises the value callbacks.
            builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, selected => CustomAssDropValue = selected));
            builder.AddAttribute(15, "ValueExpression", valueExpression);
            builder.AddAttribute(16, "ChildContent", pickerContent);
            builder.AddComponentReferenceCapture(17, picker => genericAssetPicker = (SfDropDownList<Guid?, MiniAsset>)picker);
            builder.CloseComponent();
        };

        /// <summary>
        /// Does the same work as Dispose: it drops the data source and releases the object
        /// reference.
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
    }
}
#pragma warning restore 1591
