/*
 * Renders a Syncfusion decimal numeric text box, optionally wrapped in a tooltip that opens on
 * focus, and takes its placeholder text and display style from rename and regional-vocabulary
 * lists. The bound value flows through CustomNumericValue: edits from the inner box set it, and
 * its setter raises CustomNumericValueChanged only when the value actually changes. After the
 * first render, OnAfterRenderAsync calls setValues to compute the placeholder and visibility,
 * creates a .NET object reference, forces one re-render and sets FirstRender. From then on,
 * OnParametersSet and ShouldRender skip renders when the watched parameters are unchanged, and the
 * dispose methods release the object reference.
 */
using System.Linq.Expressions;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.InPlaceEditor;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.DropDowns;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Dispose and DisposeAsync do the same work: each disposes ObjectReference when it was
    /// created.
    /// </summary>
    public class NumericFieldDecimalNN : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Parameters
        /// <summary>
        /// Passed unchanged to the inner box's Enabled attribute, so with the default true the box
        /// is enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
        /// <summary>
        /// Sent to the inner box as its Max; the default is one million.
        /// </summary>
        [Parameter]
        public decimal DDMax { get; set; } = 1000000M;
        [Parameter]
        public bool showSpin { get; set; } = true;

        /// <summary>
        /// An empty string renders the box without a tooltip; any other value, null included, wraps
        /// the box in a tooltip showing this text.
        /// </summary>
        [Parameter]
        public string? TTContent { get; set; } = "";

        #endregion

        #region Injects
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        #endregion

        #region Private Members
        private DotNetObjectReference<NumericFieldDecimalNN>? ObjectReference;
        /// <summary>
        /// Assigned by the component reference capture in BuildNumericTextBox whenever the inner
        /// box instance is rendered.
        /// </summary>
        private SfNumericTextBox<decimal> genericDateTimePicker;
        private SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Starts true so that every render before FirstRender is set goes through; OnParametersSet
        /// recomputes it afterwards.
        /// </summary>
        private bool shouldRender = true;
        #endregion

        #region Handler
        [Parameter]
        public Type entityType { get; set; }
        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public string? entityTypeOverride { get; set; }

        
        [Parameter] public string? nameOfString { get; set; }
        [Parameter] public string? defaultNameOfString { get; set; }
        /// <summary>
        /// Placeholder for the inner box, filled by setValues from the renamed or
        /// vocabulary-adjusted default name.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }
        /// <summary>
        /// Either "block" or "none" once setValues has run; before that it is null, so the style
        /// attribute reads just "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }
        [Parameter]
        public bool isReadOnly { get; set; } = false;
        private decimal _value { get; set; }
        /// <summary>
        /// When the new value equals the stored one, the setter returns early and raises no
        /// CustomNumericValueChanged.
        /// </summary>
        [Parameter]
        public decimal CustomNumericValue
        {
            get => _value;
            set
            {
                if (EqualityComparer<decimal>.Default.Equals(value, _value))
                {
                    return;
                }
                _value = value;
                // The returned task is not awaited, so the setter returns before the parent's
                // handler completes.
                CustomNumericValueChanged.InvokeAsync(value);
            }
        }
        private bool FirstRender { get; set; }
        /// <summary>
        /// Snapshot of the bound value from the previous parameter set; the three fields below hold
        /// the matching snapshots that OnParametersSet compares.
        /// </summary>
        private decimal CustomCustDropValuePrev { get;  set; }
        private bool isReadOnlyPrev;
        private bool DisabledPrev;
        private string? TTContentPrev;
        protected override void OnParametersSet()
        {

            if (FirstRender)
            {
                // Re-render only when the bound value, isReadOnly, Disabled or TTContent differs
                // from the one seen at the last parameter set. Before the first render has
                // finished, FirstRender is false, so shouldRender keeps its initial true.
                shouldRender = CustomNumericValue != CustomCustDropValuePrev
                    || isReadOnly != isReadOnlyPrev || Disabled != DisabledPrev || TTContent != TTContentPrev;
                // Snapshots are stored only after FirstRender is set. The first comparison is
                // therefore against defaults (0, false, false, null), so a TTContent of "" differs
                // from null and triggers a render.
                CustomCustDropValuePrev = CustomNumericValue;
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }
        /// <summary>
        /// Once FirstRender is set, a parameter update that leaves CustomNumericValue, isReadOnly,
        /// Disabled and TTContent unchanged skips rendering.
        /// </summary>
        protected override bool ShouldRender() => shouldRender;

        #endregion

        #region Parameters
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public EventCallback<decimal> CustomNumericValueChanged { get; set; }
        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal{ get; set; }

        private async void vBluredd()
        {
        }
        #endregion

        #region Get Values
        /// <summary>
        /// Returns "" for a null value. Otherwise it reads the ProfileDataID bytes from the Blazor
        /// or session context, then applies the vocabulary replacements, then strips all braces
        /// when both '{' and '}' occur. With no matching entry, "{Amount}" becomes "Amount".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string val = value;
            if (value != null)
            {
                // The out argument of TryGetValue is always assigned by the call, so this array is
                // replaced either way.
                byte[] site = new byte[500];
                if (AppContext3.isBlazor) AppContext3.Current.TryGetValue("ProfileDataID", out site);
                else AppContext2.Current.Session.TryGetValue("ProfileDataID", out site);
                // Encoding.GetString never returns null, so the vocabulary replacement runs
                // whenever a value is given and the profile bytes are present.
                if (site != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(site)) != null)
                {
                    // Replacements run in list order, so a later MergeName can match text that an
                    // earlier MergeValue inserted.
                    foreach (var item in regionalVocab)
                    {
                        val = val.Replace(item.MergeName, item.MergeValue);
                    }
                }
                // A value containing only one kind of brace keeps it.
                if (val.Contains('{') && val.Contains('}'))
                {
                    val = val.Replace("{", "").Replace("}", "");
                }
                return val;
            }
            return "";
        }

        /// <summary>
        /// Builds the ID from typeOverride, or tableName when typeOverride is null, joined to
        /// fieldName by '-', e.g. "Invoice-Total". It uses the component's own regionalVocab and
        /// renameFields, not the lists carried in rfd.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string val = rfd.value;
            var typeName = "";
            if (rfd.typeOverride == null)
            {
                typeName = rfd.tableName;
            }
            else
            {
                typeName = rfd.typeOverride;
            }
            string _ID = typeName + "-" + rfd.fieldName;
            // GetRegionalVocabNA never returns null, so this result always replaces the raw value;
            // a matching rename entry then overrides it.
            var cusVoc =  GetRegionalVocabNA(rfd.value, regionalVocab);
            if (cusVoc != null)
            {
                val = cusVoc;
            }
            // setValues calls this only when renameFields is non-null.
            var srch = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (srch != null)
            {
                val = srch.FieldName;
            }
            return val;
        }
        /// <summary>
        /// Uses the same ID rule as GetRenamedFieldNA; it returns "none" only when a matching entry
        /// has IsVisible false, so no entry means "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            var typeName = "";
            if (rfd.typeOverride == null)
            {
                typeName = rfd.tableName;
            }
            else
            {
                typeName = rfd.typeOverride;
            }
            string _ID = typeName + "-" + rfd.fieldName;
            var val = true;
            var srch = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (srch != null)
            {
                val = srch.IsVisible;
            }
            if (!val)
            {
                return "none";
            }
            return "block";
        }
        /// <summary>
        /// Computes the visibility and placeholder only when entityType, renameFields and
        /// regionalVocab are all set; otherwise both stay unset. It returns true in either case.
        /// </summary>
        public async Task<bool> setValues()
        {
            if(entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                // Both lookups get entityType.Name as table name and entityTypeOverride as
                // override, so they resolve against the same rename ID.
                var rfd = new renameFieldData
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                this.genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);
                var rfd2 = new renameFieldDatas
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
                this.genericDateTimePickerVal = await GetRenamedFieldNA(rfd2);
            }
            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
        }
        /// <summary>
        /// Picks size letters from the 26-letter block starting at 'a' or 'A'. Random.Next excludes
        /// its upper bound, so 'z' or 'Z' is the last possible letter; size 5 with lowerCase true
        /// gives five lowercase letters.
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
        /// <summary>
        /// One instance per component, reused by every RandomString call.
        /// </summary>
        private readonly Random _random = new Random();
        /// <summary>
        /// setValues runs only after the first render, and StateHasChanged then renders the
        /// computed placeholder and visibility. FirstRender is set last, so this render is not
        /// suppressed by the change check.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                // change StateHasChanged so the ui/components update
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
        #endregion

        #region Render
        /// <summary>
        /// The outer div takes its display from genericTextBoxVis. With an empty TTContent, the box
        /// is rendered inside a region with no ID; otherwise it becomes the tooltip's child
        /// content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.OpenRegion(3);
                BuildNumericTextBox(builder, null);
                builder.CloseRegion();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                // A new random ID is generated on every render.
                builder.AddAttribute(5, "ID", RandomString(5, true));
                // Must match the id passed to BuildNumericTextBox below, since the tooltip finds
                // its target by that selector.
                builder.AddAttribute(6, "Target", "#numdecnncontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Focus");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipContent => BuildNumericTextBox(tooltipContent, "numdecnncontd")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Sequence numbers restart at 0 here; this works because every call sits inside its own
        /// region or render fragment.
        /// </summary>
        private void BuildNumericTextBox(RenderTreeBuilder builder, string? id)
        {
            Expression<Func<decimal>> valueExpression = () => CustomNumericValue;
            builder.OpenComponent<SfNumericTextBox<decimal>>(0);
            if (id != null)
            {
                builder.AddAttribute(1, "ID", id);
            }
            // On Android or iOS, the decimal inputmode asks the on-screen keyboard for a numeric
            // layout.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                builder.AddAttribute(2, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "decimal" } });
            }
            builder.AddAttribute(3, "Max", DDMax);
            builder.AddAttribute(4, "ShowSpinButton", showSpin);
            builder.AddAttribute(5, "Readonly", isReadOnly);
            builder.AddAttribute(6, "Enabled", Disabled);
            builder.AddAttribute(7, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(8, "Placeholder", genericDateTimePickerVal);
            builder.AddAttribute(9, "Value", CustomNumericValue);
            // Edits write through the CustomNumericValue setter, which forwards them to the parent
            // via CustomNumericValueChanged.
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => CustomNumericValue = value));
            // Ties the box to the CustomNumericValue property for form validation, alongside Value
            // and ValueChanged.
            builder.AddAttribute(11, "ValueExpression", valueExpression);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<NumericTextBoxEvents<decimal>>(0);
                events.AddAttribute(1, "Blur", EventCallback.Factory.Create<NumericBlurEventArgs<decimal>>(this, vBluredd));
                events.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(13, component => genericDateTimePicker = (SfNumericTextBox<decimal>)component);
            builder.CloseComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Nothing here is asynchronous, so it returns an already-completed task.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            return ValueTask.CompletedTask;
        }
        public void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion

    }
}
