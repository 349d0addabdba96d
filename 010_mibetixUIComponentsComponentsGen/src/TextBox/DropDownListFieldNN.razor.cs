/*
 * A generic Blazor component that renders a Syncfusion dropdown of TItem items bound to an int
 * value, optionally wrapped in a hover tooltip, followed by an edit button in config mode. After
 * the first render it reads the "isConfig" flag from browser local storage, which sets the
 * dropdown width and whether the edit button appears. It then calls setValues, which uses
 * renameFields and regionalVocab to work out the wrapper's CSS display value and the placeholder
 * label. Selections flow back through the CustomDropDownValue setter, which raises both value
 * callbacks. After the first render, OnParametersSet and ShouldRender suppress re-rendering unless
 * the bound value changes, and triggerBinding2 forces a render when the data source is swapped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

using ModelsCore = mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Both Dispose and DisposeAsync clear DataSource and release ObjectReference, so either
    /// disposal path leaves the component in the same state.
    /// </summary>
    public class DropDownListFieldNN<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render and released by Dispose,
        /// DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<DropDownListFieldNN<TItem>> ObjectReference;

        SfButton editBut;

        SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        /// <summary>
        /// Passed straight to the dropdown's Enabled attribute, so the default of true leaves the
        /// dropdown enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [Parameter]
        public List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public Action<string> addCalled { get; set; }
        [Parameter]
        public Action<string> editCalled { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }

        /// <summary>
        /// itemValue and itemText are handed to DropDownListFieldSettings as the names of the TItem
        /// members used for each item's value and display text.
        /// </summary>
        [Parameter]
        public string itemValue { get; set; }
        [Parameter]
        public string itemText { get; set; }

        /// <summary>
        /// Combined with the table name as "Table-Field" to form the lookup key into renameFields.
        /// </summary>
        [Parameter]
        public string nameOfString { get; set; }

        /// <summary>
        /// Fallback label that goes through regional vocabulary substitution; a matching rename
        /// entry replaces it.
        /// </summary>
        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public bool isAllowFiltering { get; set; } = false;

        [Parameter]
        public string filterBarPlaceholderOver { get; set; }

        [Parameter]
        public bool DDreadonly { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public ObservableCollection<TItem> DataSource { get; set; }

        /// <summary>
        /// An empty string renders the plain dropdown. Any other value, including null, wraps the
        /// dropdown in a hover tooltip showing this content.
        /// </summary>
        [Parameter]
        public string TTContent { get; set; } = "";


        [Parameter]
        public bool showClear { get; set; }

        /// <summary>
        /// CSS display value ("none" or "block") set by setValues; until that runs it is null, so
        /// the wrapper style is just "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }

        private int _value { get; set; }
        private long? _valueL { get; set; }

        
        /// <summary>
        /// Although exposed as a parameter, setValues overwrites it with the computed label, which
        /// becomes the dropdown placeholder.
        /// </summary>
        [Parameter]
        public string genericDropDownsVal { get; set; }


        SfDropDownList<int, TItem> genericDropDowns;

        /// <summary>
        /// Equal values return early, so the callbacks fire only on a real change. For example, if
        /// the dropdown reports 5 while _value is already 5, nothing is raised. Both callbacks are
        /// started without being awaited.
        /// </summary>
        [Parameter]

        public int CustomDropDownValue
        {
            get
            {
                return _value;
            }
            set
            {
                if (EqualityComparer<int>.Default.Equals(value, _value))
                    return;

                _value = value;
                CustomDropDownValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }        }

        /// <summary>
        /// Becomes true only at the end of the first OnAfterRenderAsync. Until then,
        /// OnParametersSet leaves shouldRender at its initial true.
        /// </summary>
        private bool FirstRender { get; set; } = false;
        private int CustomCustDropValuePrev { get; set; } = 0;
        /// <summary>
        /// After the first render, a parameter update re-renders only if the bound value differs
        /// from the last one seen. Trace: prev 0, parent passes 3, so it renders and prev becomes
        /// 3. Parent passes 3 again with new data, so it does not render. A data-only change
        /// therefore needs triggerBinding2.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                if (CustomDropDownValue == CustomCustDropValuePrev)
                {
                    shouldRender = false;
                }
                else
                {
                    shouldRender = true;
                }

                CustomCustDropValuePrev = CustomDropDownValue;
            }
        }

        /// <summary>
        /// StateHasChanged also consults this after the first render, so explicit refresh calls are
        /// ignored while the flag is false.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<int> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<int> CustomDropDownValueChanged { get; set; }

        [CascadingParameter] [Parameter]
        public FluentValidator fluentValidator { get; set; }


        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        protected override async Task OnInitializedAsync()
        {
       
        }

        /// <summary>
        /// Invokes editCalled with an empty string without a null check, so a handler must be
        /// supplied whenever the edit button can appear.
        /// </summary>
        public void editItem(MouseEventArgs args)
        {
            editCalled("");
        }

        public bool isConfig { get; set; }

        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {
        }

        [Parameter] public Action<bool> focussedPassMS { get; set; }

        /// <summary>
        /// Reports focus to the parent by passing true, if a handler is set.
        /// </summary>
        private async void vFocused()
        {
            focussedPassMS?.Invoke(true);
        }

        /// <summary>
        /// Returns "" for null input. Vocabulary substitution runs only when a ProfileDataID entry
        /// is found. Each MergeName is replaced by its MergeValue in list order, and then curly
        /// braces are stripped. Example: "{Client} Name" with a vocab entry "{Client}"→"Customer"
        /// gives "Customer Name". Without a profile it gives "Client Name".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string val = value;

            if (value != null)
            {

                // The out argument of TryGetValue replaces this array, so its size has no effect
                // on the result.
                byte[] bb = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out bb);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out bb);
                }


                // A missing session value leaves bb null, which means the vocabulary loop below is
                // skipped.
                var profileID = bb == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(bb));

                if (profileID != null)
                {
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        val = val.Replace(rv.MergeName, rv.MergeValue);
                    }
                }

                // Braces are removed only when both '{' and '}' occur, so text like "{x" is left
                // as it is.
                if (val.Contains('{') && val.Contains('}'))
                {
                    val = val.Replace("{", "").Replace("}", "");
                }

                return val;
            }

            return "";

        }

        /// <summary>
        /// The key uses typeOverride when set, otherwise tableName. For example, "Order" and
        /// "Status" give "Order-Status". A matching rename entry's FieldName takes priority over
        /// the vocabulary-processed value. Since GetRegionalVocabNA returns "" for null input, a
        /// null rfd.value with no match yields "". The method has no await and runs synchronously.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string returnV = rfd.value;

            string tableName = "";
            if (rfd.typeOverride == null)
            {
                tableName = rfd.tableName;
            }
            else
            {
                tableName = rfd.typeOverride;
            }

            var _ID = tableName + "-" + rfd.fieldName;

            var val = GetRegionalVocabNA(rfd.value, regionalVocab);

            if (val != null)
            {
                returnV = val;
            }

            ModelsCore.RenameField returnObj = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (returnObj != null)
            {
                returnV = returnObj.FieldName;
            }

            return returnV;
        }

        /// <summary>
        /// Builds the same key as GetRenamedFieldNA. Only a matching entry with IsVisible false
        /// yields "none"; no match or a visible entry yields "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string tableName = "";
            if (rfd.typeOverride == null)
            {
                tableName = rfd.tableName;
            }
            else
            {
                tableName = rfd.typeOverride;
            }

            var _ID = tableName + "-" + rfd.fieldName;

            bool returnV = true;

            ModelsCore.RenameField returnObj = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (returnObj != null)
            {
                returnV = returnObj.IsVisible;
            }

            if (returnV == false)
            {
                return "none";
            }

            return "block";
        }
        /// <summary>
        /// Does nothing unless entityType, renameFields and regionalVocab are all non-null; in that
        /// case the visibility and label are left unchanged. It returns true either way. The table
        /// name is entityType.Name unless entityTypeOverride is set.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfd2 = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };

                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd2);

                renameFieldDatas rfd = new renameFieldDatas()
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

                genericDropDownsVal = await GetRenamedFieldNA(rfd);
            }


            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Appends size characters, each drawn from the 26 code points starting at 'A' or 'a'.
        /// Random.Next excludes its upper bound, so the range stops at 'Z' or 'z'. With size 5 and
        /// lowerCase true, the result is five letters from a to z.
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
            const int lettersOffset = 26;

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            if (lowerCase)
                return builder.ToString().ToLower();

            return builder.ToString();

        }

        /// <summary>
        /// Requests a render, which has no effect when shouldRender is false.
        /// </summary>
        public async void triggerBinding()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Setting shouldRender before StateHasChanged makes the new collection render even when
        /// the bound value is unchanged.
        /// </summary>
        public async void triggerBinding2(ObservableCollection<TItem> _collection)
        {
            DataSource = _collection;
            shouldRender = true;
            StateHasChanged();
        }

        /// <summary>
        /// isConfig is read before setValues, so the width and edit-button state are known for the
        /// follow-up render. FirstRender is set last, so value-based render suppression only starts
        /// once the label and visibility have been displayed. If the key is absent, isConfig stays
        /// false and the width keeps its default.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender)
            {
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var val = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = val;

                    // In config mode the width leaves 50px for the edit button beside the
                    // dropdown.
                    if (val == true)
                    {
                        testS = "calc(100% - 50px)";
                    }
                    else
                    {
                        testS = "calc(100%)";
                    }
                }

                await this.setValues();
                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();
                FirstRender = true;
            }
        }

        /// <summary>
        /// Releases the reference but keeps the field set, so a later Dispose calls Dispose on it
        /// again.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Both branches configure the dropdown identically and differ only in the tooltip wrapper
        /// and element ID. The tooltip's Target selector matches the inner dropdown's ID
        /// "dropdownlistcontdnn".
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            // Hides the whole field, including the edit button, when setValues has produced
            // "none".
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            if (TTContent == "")
            {
                builder.OpenComponent<SfDropDownList<int, TItem>>(3);
                builder.AddAttribute(4, "EnableVirtualization", false);
                builder.AddAttribute(5, "AllowFiltering", isAllowFiltering);
                builder.AddAttribute(6, "Enabled", Disabled);
                builder.AddAttribute(7, "ID", "_NNdDDAss");
                builder.AddAttribute(8, "Readonly", DDreadonly);
                builder.AddAttribute(9, "ShowClearButton", showClear);
                builder.AddAttribute(10, "FilterBarPlaceholder", filterBarPlaceholderOver);
                builder.AddAttribute(11, "Width", testS);
                builder.AddAttribute(12, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                builder.AddAttribute(13, "Placeholder", genericDropDownsVal);
                builder.AddAttribute(14, "DataSource", DataSource);
                builder.AddAttribute(15, "Value", CustomDropDownValue);
                // Routes selections through the property setter, so ValueChanged and
                // CustomDropDownValueChanged both fire on a change.
                builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CustomDropDownValue = value));
                // Identifies CustomDropDownValue as the bound field, which the Blazor forms system
                // uses for validation messages.
                builder.AddAttribute(17, "ValueExpression", (Expression<Func<int>>)(() => CustomDropDownValue));
                builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<DropDownListEvents<int, TItem>>(19);
                    content.AddAttribute(20, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                    content.AddAttribute(21, "Focus", EventCallback.Factory.Create<object>(this, vFocused));
                    content.CloseComponent();

                    content.OpenComponent<DropDownListFieldSettings>(22);
                    content.AddAttribute(23, "Value", itemValue);
                    content.AddAttribute(24, "Text", itemText);
                    content.CloseComponent();
                }));
                // Stores the rendered dropdown instance in genericDropDowns; the tooltip branch
                // captures it the same way.
                builder.AddComponentReferenceCapture(25, reference => genericDropDowns = (SfDropDownList<int, TItem>)reference);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(26);
                // A new random ID is generated on every render of this branch.
                builder.AddAttribute(27, "ID", RandomString(5, true));
                builder.AddAttribute(28, "Target", "#dropdownlistcontdnn");
                builder.AddAttribute(29, "Content", TTContent);
                builder.AddAttribute(30, "OpensOn", "Hover");
                builder.AddAttribute(31, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<SfDropDownList<int, TItem>>(32);
                    tooltip.AddAttribute(33, "EnableVirtualization", false);
                    tooltip.AddAttribute(34, "ID", "dropdownlistcontdnn");
                    tooltip.AddAttribute(35, "Enabled", Disabled);
                    tooltip.AddAttribute(36, "AllowFiltering", isAllowFiltering);
                    tooltip.AddAttribute(37, "Readonly", DDreadonly);
                    tooltip.AddAttribute(38, "ShowClearButton", showClear);
                    tooltip.AddAttribute(39, "FilterBarPlaceholder", filterBarPlaceholderOver);
                    tooltip.AddAttribute(40, "Width", testS);
                    tooltip.AddAttribute(41, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                    tooltip.AddAttribute(42, "Placeholder", genericDropDownsVal);
                    tooltip.AddAttribute(43, "DataSource", DataSource);
                    tooltip.AddAttribute(44, "Value", CustomDropDownValue);
                    tooltip.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CustomDropDownValue = value));
                    tooltip.AddAttribute(46, "ValueExpression", (Expression<Func<int>>)(() => CustomDropDownValue));
                    tooltip.AddAttribute(47, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<DropDownListEvents<int, TItem>>(48);
                        content.AddAttribute(49, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                        content.AddAttribute(50, "Focus", EventCallback.Factory.Create<object>(this, vFocused));
                        content.CloseComponent();

                        content.OpenComponent<DropDownListFieldSettings>(51);
                        content.AddAttribute(52, "Value", itemValue);
                        content.AddAttribute(53, "Text", itemText);
                        content.CloseComponent();
                    }));
                    tooltip.AddComponentReferenceCapture(54, reference => genericDropDowns = (SfDropDownList<int, TItem>)reference);
                    tooltip.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Shown only when the stored isConfig flag was true and canEdit (default true) has not
            // been turned off.
            if (isConfig && canEdit)
            {
                builder.OpenComponent<SfButton>(55);
                builder.AddAttribute(56, "Content", "");
                builder.AddAttribute(57, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editItem));
                builder.AddAttribute(58, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(59, "type", "button");
                builder.AddAttribute(60, "IconCss", "e-icons e-edit-06");
                builder.AddComponentReferenceCapture(61, reference => editBut = (SfButton)reference);
                builder.CloseComponent();
            }

            builder.CloseElement();

            // Emits a style block after the wrapper div that defines glyph content for the
            // e-edit-06 and e-plus icon classes.
            builder.AddMarkupContent(62, @"<style>
    .e-edit-06::before {
        content: '\e7a3';
    }


    .e-plus::before {
        content: '\e7f9';
    }
</style>");
        }

        /// <summary>
        /// Mirrors Dispose: it clears the data reference and releases the object reference; nothing
        /// is awaited.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSource = null;

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            DataSource = null;

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Starts true so that renders happen freely until the first render completes and
        /// OnParametersSet begins gating them.
        /// </summary>
        private bool shouldRender = true;

        [Parameter] public bool canEdit { get; set; } = true;

        /// <summary>
        /// Dropdown width, changed only by OnAfterRenderAsync based on isConfig. The default
        /// reserves 50px for the edit button.
        /// </summary>
        public string testS = "calc(100% - 50px)";

        public List<ModelsCore.RenameField> renameFieldsPrev { get; set; } = new List<ModelsCore.RenameField>();
    }
}
