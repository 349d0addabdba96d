/*
 * Renders a Syncfusion date picker, optionally wrapped in a focus-triggered tooltip, inside a div
 * whose display style and placeholder label come from rename-field and regional-vocabulary lists.
 * On the first render OnAfterRenderAsync computes the label and visibility through setValues and
 * then sets FirstRender. From then on, OnParametersSet compares the current parameters with the
 * previous pass to decide whether to re-render and whether to recompute labels. Dates picked by
 * the user go through the CustomDateValue setter, which raises CustomDateValueChanged. The
 * ValueChange event additionally notifies the CValueChanged action.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Text;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using System.Threading.Tasks;
using System;
using mibetix.shared.ModelsCore;
using System.Net.Http;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class DatePickerField : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region FIELD DEFAULT DEFINITIONS
        [Inject] private HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField>? renameFields { get; set; }
        public List<RenameField>? renameFieldsPrev { get; set; } = new List<RenameField>();
        [Parameter] public List<RegionalVocab>? regionalVocab { get; set; }
        [Parameter] public string? entityTypeOverride { get; set; }
        [Parameter] public string? nameOfString { get; set; }
        [Parameter] public string? defaultNameOfString { get; set; }
        [Parameter] public Action<DateTime?> CValueChanged { get; set; }
        /// <summary>
        /// Placeholder text for the picker. It is filled by setValues from the default label, the
        /// regional vocabulary and any matching rename entry.
        /// </summary>
        public string? genericDatePickerVal { get; set; }
        /// <summary>
        /// CSS display value, "block" or "none", written into the outer div's style. It stays null
        /// until setValues runs with all inputs present.
        /// </summary>
        public string? genericTextBoxVis { get; set; }
        [Parameter] public bool isReadOnly { get; set; }
        /// <summary>
        /// Passed to the picker's Enabled attribute, so the default of true leaves the picker
        /// enabled.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;
        #endregion

        public ValidationMessageStore ValidationMessageStore;

        #region CUSTOM DROP-DOWN MODEL DATA
        private DotNetObjectReference<DatePickerField>? ObjectReference;
        SfDatePicker<DateTime?> genericDatePicker { get; set; }
        SfCheckBox<bool> genericCheckBox { get; set; }
        private DateTime? _value { get; set; }

        [Microsoft.AspNetCore.Components.Parameter]
        public DateTime? CustomDateValue
        {
            get => _value;
            set
            {
                // Skipping equal values keeps a parent that re-binds the same date from receiving
                // another change callback.
                if (EqualityComparer<DateTime?>.Default.Equals(value, _value)) return;

                _value = value;
                CustomDateValueChanged.InvokeAsync(value);
            }
        }
        #endregion

        /// <summary>
        /// Becomes true only after the first OnAfterRenderAsync. Until then OnParametersSet skips
        /// its comparisons and shouldRender keeps its initial true.
        /// </summary>
        private bool FirstRender { get; set; }
        DateTime? CustomCustDropValuePrev { get; set; }
        /// <summary>
        /// Tuple equality compares each element with its default comparer, so the lists count as
        /// changed only when a different list instance is passed, not when an existing list is
        /// edited in place.
        /// </summary>
        private (Type, List<RenameField>?, List<RegionalVocab>?, string?, string?, string?) labelParamsPrev;
        private (bool, bool, string) viewParamsPrev;
        private bool labelsChanged;
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Re-renders only when the bound date, the label inputs or the view settings differ
                // from the ones seen on the previous parameter pass.
                var labelParams = (entityType, renameFields, regionalVocab, entityTypeOverride, nameOfString, defaultNameOfString);
                var viewParams = (Disabled, isReadOnly, TTContent);
                // Read later by OnParametersSetAsync, which Blazor runs after this synchronous
                // method in the same parameter pass.
                labelsChanged = !labelParams.Equals(labelParamsPrev);
                shouldRender = CustomDateValue != CustomCustDropValuePrev || labelsChanged || !viewParams.Equals(viewParamsPrev);
                labelParamsPrev = labelParams;
                viewParamsPrev = viewParams;

                // A null date is stored as the current UTC time, so while the bound date stays
                // null the next comparison sees a difference and renders again.
                CustomCustDropValuePrev = CustomDateValue ?? DateTime.UtcNow;
            }
        }
        /// <summary>
        /// Also consulted for the StateHasChanged call in OnAfterRenderAsync, which succeeds
        /// because shouldRender starts as true.
        /// </summary>
        protected override bool ShouldRender() => shouldRender;

        [Parameter] public EventCallback<DateTime?> ValueChanged { get; set; }

        /// <summary>
        /// Runs from the DatePickerEvents ValueChange event. It reports CustomDateValue rather than
        /// args.Value, and does nothing when the event carries null, such as when the picker is
        /// cleared.
        /// </summary>
        private async void onValueChange(ChangedEventArgs<DateTime?> args)
        {
            if (args.Value != null)
            {
                if (CustomDateValue != null)
                {
                    if (CValueChanged != null) CValueChanged(CustomDateValue);
                }
                else
                {
                    if (CValueChanged != null) CValueChanged(null);
                }
                await CustomDateValueChanged.InvokeAsync(CustomDateValue);
            }
        }

        [Parameter] public EventCallback<DateTime?> CustomDateValueChanged { get; set; }

        [CascadingParameter][Parameter] public FluentValidator fluentValidator { get; set; }

        /// <summary>
        /// An empty string renders the bare picker. Any other text wraps it in a tooltip, and a
        /// change in this text also triggers a re-render.
        /// </summary>
        [Parameter] public string TTContent { get; set; } = "";
        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter] public Action<EditContext, string>? blurredPassMS { get; set; }


        private string genericTextBoxBindVal { get; set; }
        private async void vBluredd()
        {
        }

        /// <summary>
        /// Replaces every MergeName with its MergeValue, but only when a ProfileDataID entry is
        /// found, and then removes braces when both kinds are present. For example, with no
        /// matching entry "{Client} Date" becomes "Client Date". A null value gives "". The
        /// vocabulary list must not be null when the profile entry exists.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string localRegionalvocab = value;
            if (value != null)
            {
                byte[] aa = new byte[500];
                // Blazor hosts read the profile from AppContext3; other hosts read it from the
                // session.
                if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("ProfileDataID", out aa); }
                else { AppContext2.Current.Session.TryGetValue("ProfileDataID", out aa); }
                if (aa != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(aa)) != null)
                {
                    foreach (var rsV in regionalVocab)
                    {
                        localRegionalvocab = localRegionalvocab.Replace(rsV.MergeName, rsV.MergeValue);
                    }
                }
                if (localRegionalvocab.Contains('{') && localRegionalvocab.Contains('}'))
                {
                    localRegionalvocab = localRegionalvocab.Replace("{", "").Replace("}", "");
                }
                return localRegionalvocab;
            }
            else
            {
                return "";
            }

        }






        /// <summary>
        /// Builds the key from the table name, or typeOverride when set, joined to the field name
        /// with a hyphen, e.g. "Order" and "ShipDate" give "Order-ShipDate". The label is the
        /// vocabulary-processed default, replaced by the FieldName of a rename entry with that key.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string retVal = rfd.value;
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
            string localRegionalvocab = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (localRegionalvocab != null)
            {
                retVal = localRegionalvocab;
            }
            // With duplicate IDs the first entry in the list wins.
            var _retVal2 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (_retVal2 != null)
            {
                retVal = _retVal2.FieldName;
            }

            return retVal;
        }


        /// <summary>
        /// Uses the same table-field key as GetRenamedFieldNA. Only a matching entry with IsVisible
        /// false hides the field; no matching entry yields "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string retVal = "";
            if (rfd.typeOverride == null)
            {
                retVal = rfd.tableName;
            }
            else
            {
                retVal = rfd.typeOverride;
            }
            var _ID = retVal + "-" + rfd.fieldName;
            var rfrt = true;
            var _rfrt = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (_rfrt != null)
            {
                rfrt = _rfrt.IsVisible;
            }
            if (!rfrt) return "none";

            return "block";
        }

        private bool shouldRender = true;
        private readonly Random _random = new Random();
        /// <summary>
        /// Does nothing unless the entity type and both lists are set, leaving the previous label
        /// and visibility in place. It always returns true.
        /// </summary>
        public async Task<bool> setValues()
        {
            if(entityType != null && renameFields != null && regionalVocab != null)
            {
                if (renameFields != null)
                {
                    renameFieldData rfd = new renameFieldData();
                    rfd.renameFields = renameFields;
                    rfd.fieldName = nameOfString;
                    rfd.entType = entityType;
                    rfd.typeOverride = entityTypeOverride;
                    rfd.tableName = entityType.Name;
                    genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);
                }
                renameFieldDatas rfd2 = new renameFieldDatas();
                rfd2.value = defaultNameOfString;
                rfd2.renameFields = renameFields;
                rfd2.regionalVocab = regionalVocab;
                rfd2.fieldName = nameOfString;
                rfd2.typeName = entityType.Name;
                rfd2.typeOverride = entityTypeOverride;
                rfd2.tableName = entityType.Name;
                rfd2.entType = entityType;
                genericDatePickerVal = await GetRenamedFieldNA(rfd2);
                 
            }
            return true;
        }
        /// <summary>
        /// Because labelsChanged is only computed once FirstRender is true, the first label
        /// calculation comes from OnAfterRenderAsync, not from here.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (labelsChanged) await setValues();
        }

        /// <summary>
        /// Next's upper bound is exclusive, so offset + 26 gives 26 possible letters;
        /// RandomString(5, true) yields five letters from a to z.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            StringBuilder builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';

            for (int i = 0; i < size; i++)
            {

                char @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        /// <summary>
        /// Labels are computed before StateHasChanged so the forced render shows them. FirstRender
        /// is set last, so change tracking starts with the next parameter pass.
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

        /// <summary>
        /// The two branches use distinct sequence numbers, 3 and 4 to 9, so the diff can tell the
        /// plain and tooltip layouts apart.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                BuildDatePicker(builder, 3, null);
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                // A new ID is generated on every render of the tooltip branch.
                builder.AddAttribute(5, "ID", RandomString(5, true));
                // Matches the ID given to the picker in the child content, so the tooltip attaches
                // to the picker and opens when it gains focus.
                builder.AddAttribute(6, "Target", "#dateptickercontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Focus");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder => BuildDatePicker(tooltipBuilder, 10, "dateptickercontd")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// OpenRegion gives the picker's own sequence numbers a separate scope, so the same
        /// numbering can be reused under either parent sequence.
        /// </summary>
        private void BuildDatePicker(RenderTreeBuilder builder, int sequence, string? id)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDatePicker<DateTime?>>(0);
            if (id != null) builder.AddAttribute(1, "ID", id);
            builder.AddAttribute(2, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(3, "Enabled", Disabled);
            builder.AddAttribute(4, "Readonly", isReadOnly);
            builder.AddAttribute(5, "Placeholder", genericDatePickerVal);
            builder.AddAttribute(6, "Value", CustomDateValue);
            // Routes user edits through the CustomDateValue setter, which applies the equality
            // guard and raises the parent callback.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { CustomDateValue = value; }));
            // Lets the picker identify the bound member for EditContext validation.
            builder.AddAttribute(8, "ValueExpression", (Expression<Func<DateTime?>>)(() => CustomDateValue));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(eventsBuilder =>
            {
                eventsBuilder.OpenComponent<DatePickerEvents<DateTime?>>(0);
                eventsBuilder.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs<DateTime?>>(this, onValueChange));
                eventsBuilder.AddAttribute(2, "Blur", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.BlurEventArgs>(this, vBluredd));
                eventsBuilder.CloseComponent();
            }));
            // Keeps the rendered picker instance in genericDatePicker after each render.
            builder.AddComponentReferenceCapture(10, value => genericDatePicker = (SfDatePicker<DateTime?>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        /// <summary>
        /// Releases the object reference created on first render. It is null if the component never
        /// completed a first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }
        public async void Dispose()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }


    }
}
