/*
 * Renders a numeric input for nullable long values, optionally wrapped in a tooltip, whose label
 * and visibility come from per-entity rename settings and regional vocabulary. After the first
 * render, OnAfterRenderAsync calls setValues, which builds the placeholder text through
 * GetRenamedFieldNA and GetRegionalVocabNA, and the CSS display value through
 * GetRenamedFieldDetailVisNA, then forces a re-render. BuildRenderTree reads those fields plus
 * CustomNumericValue, Disabled, isReadOnly and TTContent, and edits in the box flow back through
 * the CustomNumericValue setter, which raises CustomNumericValueChanged. OnParametersSet and
 * ShouldRender together skip re-renders when none of the tracked inputs has changed.
 */
using mibetix.Global;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;

using System.Net.Http;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.InPlaceEditor;
using Microsoft.JSInterop;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class NumericField : ComponentBase, IDisposable,IAsyncDisposable
    {
        /// <summary>
        /// Created on first render in OnAfterRenderAsync and null before then, which is why each
        /// dispose method checks it first.
        /// </summary>
        private DotNetObjectReference<NumericField> ObjectReference;

        public Microsoft.AspNetCore.Components.Forms.ValidationMessageStore ValidationMessageStore;

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        /// <summary>
        /// Placeholder text of the numeric box, written by setValues; it is still null during the
        /// first render, so that render shows no placeholder.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }

        /// <summary>
        /// Refilled by the reference capture in AddNumericTextBox on each render.
        /// </summary>
        private SfNumericTextBox<long?> genericDateTimePicker;

        private SfCheckBox<bool> genericCheckBox;

        /// <summary>
        /// Written into the wrapper's style as "display:" plus this value; setValues sets it to
        /// "block" or "none", and before that the style carries no value.
        /// </summary>
        public string genericTextBoxVis { get; set; }

        [Parameter]
        public bool isReadOnly { get; set; }

        private long? _value;

        [Parameter]
        public long? CustomNumericValue
        {
            get => _value;
            // Notifies the parent only on a real change: setting 5 when the value is already 5
            // returns early, while going from 5 to null stores null and invokes the callback,
            // which is not awaited.
            set
            {
                if (EqualityComparer<long?>.Default.Equals(value, _value))
                    return;

                _value = value;
                CustomNumericValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// Passed as is to the box's Enabled attribute, so the default true leaves the box enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;

        /// <summary>
        /// An empty string renders the bare box; any other text wraps it in a tooltip showing that
        /// text.
        /// </summary>
        [Parameter]
        public string TTContent { get; set; } = "";


        /// <summary>
        /// Set only after setValues and the forced re-render, so the filtering in OnParametersSet
        /// never blocks that re-render.
        /// </summary>
        private bool FirstRender { get; set; }
        private long? CustomCustDropValuePrev { get; set; }
        private bool isReadOnlyPrev;
        private bool DisabledPrev;
        private string TTContentPrev;

        protected override void OnParametersSet()
        {
            // Filtering starts only once OnAfterRenderAsync has set FirstRender. After that, a
            // parameter update re-renders only when the value, isReadOnly, Disabled or TTContent
            // differs from the last one seen. Null is stored as 0, so a null value compared with
            // that stored 0 still re-renders.
            if (FirstRender)
            {
                // With a stored 7 and an incoming 7, and no other change, this is false and the
                // parent-driven render is skipped; an incoming 8 makes it true.
                shouldRender = !Equals(CustomNumericValue, CustomCustDropValuePrev)
                    || isReadOnly != isReadOnlyPrev || Disabled != DisabledPrev || TTContent != TTContentPrev;

                CustomCustDropValuePrev = CustomNumericValue.GetValueOrDefault();
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }

        /// <summary>
        /// Returns the flag last computed in OnParametersSet; it starts true, and a later
        /// StateHasChanged is also suppressed if the last parameter update found no change.
        /// </summary>
        protected override bool ShouldRender()
        {
            return (shouldRender);
        }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<long?> CustomNumericValueChanged { get; set; }

        [Parameter, CascadingParameter]
        public Microsoft.AspNetCore.Components.Forms.FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
          
        }

        [Parameter]
        public Action<Microsoft.AspNetCore.Components.Forms.EditContext, string> blurredPassMS { get; set; }

        private string genericTextBoxBindVal { get; set; }

        async void vBluredd()
        {
        }

        /// <summary>
        /// Returns "" for null input. Vocabulary replacements run only when "ProfileDataID" is
        /// found in the Blazor app context or, otherwise, the session; decoding a byte array never
        /// gives null, so only the presence of the data matters. Braces are removed only when both
        /// kinds occur, so "{a" stays as it is while "{a}" becomes "a".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string result = value;
            if (result == null)
                return "";

            byte[] profileData;
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("ProfileDataID", out profileData);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("ProfileDataID", out profileData);
            }

            if (profileData != null && Convert.ToString(Encoding.UTF8.GetString(profileData)) != null)
            {
                foreach (RegionalVocab vocab in regionalVocab)
                {
                    result = result.Replace(vocab.MergeName, vocab.MergeValue);
                }
            }

            if (result.Contains('{') && result.Contains('}'))
            {
                result = result.Replace("{", "").Replace("}", "");
            }

            return result;
        }

        /// <summary>
        /// Starts from rfd.value, replaces it with the vocabulary-resolved text (GetRegionalVocabNA
        /// never returns null, so this always applies), then lets a rename entry override it. The
        /// entry ID is table and field joined by a hyphen, e.g. table "Order" and field "Qty" give
        /// "Order-Qty"; typeOverride replaces the table name when set, and the first matching entry
        /// wins.
        /// </summary>
        public async System.Threading.Tasks.Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string fieldName = rfd.value;
            string tableName = rfd.typeOverride == null ? rfd.tableName : rfd.typeOverride;
            string id = tableName + "-" + rfd.fieldName;

            string vocabName = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (vocabName != null)
            {
                fieldName = vocabName;
            }

            RenameField renamed = renameFields.FirstOrDefault(x => x.ID == id);
            if (renamed != null)
            {
                fieldName = renamed.FieldName;
            }

            return fieldName;
        }

        /// <summary>
        /// Uses the same ID scheme as GetRenamedFieldNA; with no matching entry the field stays
        /// visible and "block" is returned.
        /// </summary>
        public async System.Threading.Tasks.Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string tableName = rfd.typeOverride == null ? rfd.tableName : rfd.typeOverride;
            string id = tableName + "-" + rfd.fieldName;

            bool isVisible = true;
            RenameField renamed = renameFields.FirstOrDefault(x => x.ID == id);
            if (renamed != null)
            {
                isVisible = renamed.IsVisible;
            }

            return isVisible ? "block" : "none";
        }

        /// <summary>
        /// Does its work only when entityType, renameFields and regionalVocab are all set;
        /// otherwise visibility and placeholder keep their current values. It returns true in both
        /// cases.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfdC = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };

                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdC);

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

                // The placeholder starts from defaultNameOfString, not from the current value.
                genericDateTimePickerVal = await GetRenamedFieldNA(rfd);
            }

            return true;
        }

     

        protected override async Task OnParametersSetAsync()
        {
            Type eType = entityType;
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Each character is drawn from offset up to offset+25, because Random.Next excludes its
        /// upper bound, so size 3 yields three letters from A–Z or a–z. Size 0 gives "", and a
        /// negative size makes the StringBuilder constructor throw.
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
            const int lettersOffset = 26; // A...Z or a..z: length=26  

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        private bool shouldRender = true;
        /// <summary>
        /// setValues must finish before StateHasChanged so the re-render shows the resolved
        /// placeholder and visibility; shouldRender is still true at that point, so the re-render
        /// goes through.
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
        /// Regions give each call of AddNumericTextBox its own sequence-number space, so its
        /// numbers 0–14 don't clash with the wrapper's numbers in either branch.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            if (TTContent == "")
            {
                builder.OpenRegion(3);
                AddNumericTextBox(builder, null);
                builder.CloseRegion();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                builder.AddAttribute(5, "ID", "Tooltip");
                // Matches the ID given to the box in the tooltip branch; the tooltip opens when
                // the box gains focus.
                builder.AddAttribute(6, "Target", "#numffcontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Focus");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenRegion(10);
                    AddNumericTextBox(tooltipBuilder, "numffcontd");
                    tooltipBuilder.CloseRegion();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// A null id leaves out the ID attribute. Android and iOS get inputmode numeric for a
        /// numeric keyboard instead of spin buttons. Value, ValueChanged and ValueExpression
        /// together bind the box two ways to CustomNumericValue.
        /// </summary>
        private void AddNumericTextBox(RenderTreeBuilder builder, string id)
        {
            builder.OpenComponent<SfNumericTextBox<long?>>(0);
            if (id != null)
            {
                builder.AddAttribute(1, "ID", id);
            }
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                builder.AddAttribute(2, "HtmlAttributes", new Dictionary<string, object>() { { "inputmode", "numeric" } });
            }
            else
            {
                builder.AddAttribute(3, "ShowSpinButton", true);
            }
            builder.AddAttribute(4, "Enabled", Disabled);
            builder.AddAttribute(5, "Readonly", isReadOnly);
            builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(7, "Placeholder", genericDateTimePickerVal);
            builder.AddAttribute(8, "Value", CustomNumericValue);
            // Each edit goes through the property setter, so the parent is notified only when the
            // value differs.
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<long?>(this, newValue => CustomNumericValue = newValue));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<long?>>)(() => CustomNumericValue));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(eventsBuilder =>
            {
                eventsBuilder.OpenComponent<NumericTextBoxEvents<long?>>(12);
                // Blur events are routed to vBluredd.
                eventsBuilder.AddAttribute(13, "Blur", EventCallback.Factory.Create<NumericBlurEventArgs<long?>>(this, vBluredd));
                eventsBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, component => genericDateTimePicker = (SfNumericTextBox<long?>)component);
            builder.CloseComponent();
        }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        /// <summary>
        /// Releases the reference created on first render, as Dispose does.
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
