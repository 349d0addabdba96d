/*
 * Renders a Syncfusion masked text box whose placeholder and visibility come from per-entity
 * rename entries and regional vocabulary, optionally wrapped in a focus tooltip. The first render
 * draws the box with empty label and display values. OnAfterRenderAsync then runs setValues, which
 * resolves both values through GetRenamedFieldDetailVisNA and GetRenamedFieldNA, and re-renders.
 * After that, FirstRender is set, and OnParametersSet lets later parent updates re-render only
 * when CustomTextValue has changed. Edits in the box flow back through CustomTextValue's setter to
 * CustomTextValueChanged, giving the parent two-way binding.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Text;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class MaskedTextboxField : Microsoft.AspNetCore.Components.ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once after the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<MaskedTextboxField> ObjectReference;
        SfMaskedTextBox genericTextBox;
        Syncfusion.Blazor.Buttons.SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;
        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; }
        [Parameter]
        public Type entityType { get; set; }
        [Parameter]
        public List<RenameField> renameFields { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }
        [Parameter]
        public bool isMultiLine { get; set; }
        [Parameter]
        public bool isReadOnly { get; set; }
        [Parameter]
        public bool Disabled { get; set; } = true;
        [Parameter]
        public string maskText { get; set; }
        [Parameter]
        public string nameOfString { get; set; }
        [Parameter]
        public string defaultNameOfString { get; set; }
        [Parameter]
        public string TTContent { get; set; } = "";

        /// <summary>
        /// Placeholder label resolved by setValues; null until the first render completes.
        /// </summary>
        public string genericTextBoxVal { get; set; }
        /// <summary>
        /// CSS display value, "none" or "block", set by setValues; until then the style renders as
        /// "display:" with no value.
        /// </summary>
        public string genericTextBoxVis { get; set; }
        private string _value { get; set; }

        [Parameter]
        public string CustomTextValue
        {
            get => _value;
            set
            {
                // Returning on an equal value keeps a bound parent from receiving a changed event
                // for its own echoed value.
                if (EqualityComparer<string>.Default.Equals(value, _value)) return;

                _value = value;
                // The callback task is not awaited, so the setter returns before the parent
                // handles the change.
                CustomTextValueChanged.InvokeAsync(value);
            }
        }
        private bool FirstRender { get; set; }
        private string CustomCustDropValuePrev { get; set; }

        protected override void OnParametersSet()
        {
            // Until OnAfterRenderAsync sets FirstRender, shouldRender stays true, so the initial
            // renders are never suppressed.
            if (FirstRender)
            {
                // Example: the parent passes "555-1234" twice, so the second call sets
                // shouldRender to false and skips the render. A null value is stored as "", so a
                // later null still counts as a change.
                shouldRender = CustomTextValue != CustomCustDropValuePrev;
                CustomCustDropValuePrev = CustomTextValue ?? "";
            }
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<string> CustomTextValueChanged { get; set; }
        [Parameter]
        public FluentValidator fluentValidator { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }

        private readonly Random _random = new();
        private bool shouldRender = true;

        private async void vBluredd()
        {
        }

        /// <summary>
        /// Substitutes each vocabulary MergeName with its MergeValue, then strips braces left
        /// behind. Example: "{Client} Phone" with MergeName "{Client}" and MergeValue "Patient"
        /// becomes "Patient Phone". A leftover "{Zip}" becomes "Zip". A null value yields "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string originalValue = value;
            if (value != null)
            {
                byte[] profileData = new byte[500];

                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    // The out argument replaces the preallocated array with whatever the context
                    // holds under this key, possibly null.
                    mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out profileData);

                }
                else
                {
                    mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out profileData);
                }

                if (profileData != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(profileData)) != null)
                {
                    // Iterates the regionalVocab argument, so it must be non-null whenever profile
                    // data is present.
                    foreach (RegionalVocab item in regionalVocab)
                    {
                        value = value.Replace(item.MergeName, item.MergeValue);
                    }
                }
                // Braces are removed only when both '{' and '}' occur somewhere in the string.
                // When they do, every brace is removed, not just matched pairs.
                if (value.Contains('{') && value.Contains('}'))
                {
                    value = value.Replace("{", "").Replace("}", "");
                }

                return value;
            }

            return "";
        }

        /// <summary>
        /// Uses the component's own renameFields and regionalVocab, not the copies carried in rfd.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            string returnString = rfd.value;
            string currentType = "";
            if (rfd.typeOverride == null)
            {
                currentType = rfd.tableName;
            }
            else
            {
                currentType = rfd.typeOverride;
            }
            // Key format is "<type>-<field>", for example "Customer-Phone". A non-null
            // typeOverride replaces the table name in the key.
            var _ID = currentType + "-" + rfd.fieldName;
            var myVocab = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (myVocab != null)
            {
                returnString = myVocab;
            }

            // A matching rename entry wins over the vocabulary result. With duplicate IDs, the
            // first entry in the list is used.
            var store = renameFields.Where(x => x.ID == _ID).FirstOrDefault();
            if (store != null)
            {
                returnString = store.FieldName;
            }
            return returnString;


        }

        /// <summary>
        /// Maps a rename entry's IsVisible to a CSS display value. A field with no entry defaults
        /// to "block", so it stays visible.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string currentType = "";
            if (rfd.typeOverride == null)
            {
                currentType = rfd.tableName;
            }
            else
            {
                currentType = rfd.typeOverride;
            }
            var _ID = currentType + "-" + rfd.fieldName;
            bool tempBool = true;
            var store = renameFields.Where(x => x.ID == _ID).FirstOrDefault();
            if (store != null)
            {
                tempBool = store.IsVisible;
            }

            if (tempBool == false)
            {
                return "none";
            }
            else
            {
                return "block";

            }

        }

        public async Task<bool> setValues()
        {
            // If any of these inputs is missing, both resolved values stay at their previous
            // values, null on first use.
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                var arg = new renameFieldData
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(arg);
                var arg2 = new renameFieldDatas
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
                // The label source is defaultNameOfString, which is rewritten by vocabulary and
                // then possibly replaced by a rename entry.
                genericTextBoxVal = await GetRenamedFieldNA(arg2);

            }
            return true;





        }
        protected override async Task OnParametersSetAsync()
        {
            var temp = entityType;

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                // Values are resolved after the first render, so the initial frame shows no
                // placeholder and no display value.
                await setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                // shouldRender is still true here, so this re-render applies the resolved label
                // and visibility.
                StateHasChanged();
                // Set last, so that only later parameter updates are subject to the value-change
                // check in OnParametersSet.
                FirstRender = true;

            }
        }

        /// <summary>
        /// Random.Next's upper bound is exclusive, so each character is one of the 26 letters
        /// starting at offset. Example: RandomString(5, true) could yield "qkzta".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);

            // ASCII uppercase letters: 'A' + [0,25]
            char offset = lowerCase ? 'a' : 'A';

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }


        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per branch, so Blazor's diffing can match the plain box and
        /// the tooltip-wrapped box separately.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            // An empty TTContent renders the bare box. Any other text wraps the box in a tooltip
            // that opens on focus.
            if (TTContent == "")
            {
                builder.OpenComponent<SfMaskedTextBox>(3);
                builder.AddAttribute(4, "Mask", maskText);
                builder.AddAttribute(5, "Readonly", isReadOnly);
                builder.AddAttribute(6, "Enabled", Disabled);
                builder.AddAttribute(7, "FloatLabelType", FloatLabelType.Auto);
                builder.AddAttribute(8, "Placeholder", genericTextBoxVal);
                builder.AddAttribute(9, "Blur", EventCallback.Factory.Create<MaskBlurEventArgs>(this, vBluredd));
                builder.AddAttribute(10, "Value", CustomTextValue);
                // Assigning through the property setter forwards the edit to
                // CustomTextValueChanged for the parent.
                builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => { CustomTextValue = newValue; }));
                // ValueExpression gives the component an expression that identifies the bound
                // value, alongside Value and ValueChanged.
                builder.AddAttribute(12, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                builder.AddComponentReferenceCapture(13, component => { genericTextBox = (SfMaskedTextBox)component; });
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(14);
                // RandomString is called on every render, so the tooltip gets a new ID each time
                // the tree is rebuilt.
                builder.AddAttribute(15, "ID", RandomString(5, true));
                // Targets the inner box through the fixed ID assigned to it below.
                builder.AddAttribute(16, "Target", "#maskedtextcontd");
                builder.AddAttribute(17, "Content", TTContent);
                builder.AddAttribute(18, "OpensOn", "Focus");
                builder.AddAttribute(19, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent<SfMaskedTextBox>(20);
                    childBuilder.AddAttribute(21, "ID", "maskedtextcontd");
                    childBuilder.AddAttribute(22, "Mask", maskText);
                    childBuilder.AddAttribute(23, "Enabled", Disabled);
                    childBuilder.AddAttribute(24, "Readonly", isReadOnly);
                    childBuilder.AddAttribute(25, "FloatLabelType", FloatLabelType.Auto);
                    childBuilder.AddAttribute(26, "Placeholder", genericTextBoxVal);
                    childBuilder.AddAttribute(27, "Blur", EventCallback.Factory.Create<MaskBlurEventArgs>(this, vBluredd));
                    childBuilder.AddAttribute(28, "Value", CustomTextValue);
                    childBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => { CustomTextValue = newValue; }));
                    childBuilder.AddAttribute(30, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                    childBuilder.AddComponentReferenceCapture(31, component => { genericTextBox = (SfMaskedTextBox)component; });
                    childBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Releases the interop reference if it was created. The object is untouched when the
        /// component never finished its first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
