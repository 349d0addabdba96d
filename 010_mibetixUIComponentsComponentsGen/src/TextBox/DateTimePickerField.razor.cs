/*
 * Renders a Syncfusion date-time picker bound to CustomDateTimeValue, inside a div whose CSS
 * display and optional focus tooltip are set per instance. After the first render, setValues looks
 * up the field's label and visibility in renameFields and regionalVocab. It uses an ID built from
 * the entity type (or its override) and nameOfString, then forces one more render. From then on,
 * OnParametersSet and ShouldRender skip re-rendering unless the bound value differs from the one
 * last seen. Day cells before yesterday are disabled in month view when canGoBeforeToday is not
 * true, and the JS object reference made on the first render is released on disposal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http;
using System.Text.Json;
using System.Text;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// DateTime Component Widget.
    /// </summary>
	public class DateTimePickerField : ComponentBase, IDisposable, IAsyncDisposable
	{
        /// <summary>
        /// Created on the first render only, so it stays null until then; each dispose method
        /// releases it.
        /// </summary>
        private DotNetObjectReference<DateTimePickerField> ObjectReference;

        /// <summary>
        /// Set by the reference capture in BuildDateTimePicker; DisableDateRD reads its current
        /// view, so it is only usable once the picker has rendered.
        /// </summary>
        private SfDateTimePicker<DateTime?> genericDateTimePicker;

        private SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Passed straight to the picker's Enabled attribute, so the default of true leaves the
        /// picker enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
        /// <summary>
        /// Only an explicit true allows past days; false or null makes DisableDateRD block them in
        /// month view.
        /// </summary>
        [Parameter]
        public bool? canGoBeforeToday { get; set; } = true;

        /// <summary>
        /// The argument is the name of the object of its class type ex: traceHead
        /// </summary>
        [Parameter]
        public Type? entityType { get; set; }

        /// <summary>
        /// List data to be renamed ex: head numbers, path, etc
        /// </summary>
        [Parameter]
        public List<RenameField> renameFields { get; set; }

        /// <summary>
        /// List for regional vocabulary, an extension for replacing data tag names
        /// </summary>
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Enables you to reneame a field the will be rename in the list and in the edit form
        /// </summary>
        [Parameter]
        public string? entityTypeOverride { get; set; }

        /// <summary>
        /// argument for name of enitity' strings to rename
        /// </summary>
        [Parameter]
        public string? nameOfString { get; set; }

        /// <summary>
        /// default label name
        /// </summary>
        [Parameter]
        public string? defaultNameOfString { get; set; }

        /// <summary>
        /// An empty string renders the picker bare; any other text wraps it in a tooltip shown on
        /// focus.
        /// </summary>
        [Parameter]
        public string TTContent { get; set; } = "";

        /// <summary>
        /// Label computed by setValues and used as the picker's floating placeholder; null until
        /// then.
        /// </summary>
        public string? genericDateTimePickerVal { get; set; }

        /// <summary>
        /// Property for the visibilty of the widget
        /// </summary>
        public string? genericTextBoxVis { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        private DateTime? _value { get; set; }

        /// <summary>
        /// Property for a value provided by the outside
        /// </summary>
        [Parameter]
        public DateTime? CustomDateTimeValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Ignores equal assignments, so reassigning the current value raises no change
                // callback.
                if (EqualityComparer<DateTime?>.Default.Equals(value, _value)) return;
                _value = value; // Hang on, the value changed, let’s trigger a UI refresh!
                // The returned task is not awaited, so the setter does not wait for the parent's
                // handler.
                CustomDateTimeValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// Starts true, so every render up to and including the one forced after setValues goes
        /// through.
        /// </summary>
        private bool shouldRender = true;
        /// <summary>
        /// Set at the end of the first OnAfterRenderAsync; until then OnParametersSet leaves
        /// shouldRender untouched.
        /// </summary>
        private bool FirstRender { get; set; }
        private DateTime? CustomCustDropValuePrev { get; set; }

        /// <summary>
        /// Once the first render is done, each parameter update re-renders only if
        /// CustomDateTimeValue differs from the value remembered last time. A null value is
        /// remembered as the current UTC time, so a later null still compares unequal and renders.
        /// The same non-null DateTime passed twice suppresses the second render.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                shouldRender = this.CustomDateTimeValue != CustomCustDropValuePrev;
                CustomCustDropValuePrev = this.CustomDateTimeValue ?? DateTime.UtcNow;
            }
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<DateTime?> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<DateTime?> CustomDateTimeValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        private string? genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {
        }

        /// <summary>
        /// Called for each day cell the picker draws. The cutoff is the current UTC time minus one
        /// day. At 15:00 UTC on day D, anything before 15:00 on D-1 is disabled, so the cell for
        /// D-1 (at midnight) is blocked while D stays selectable. Cells in views other than Month
        /// are left alone.
        /// </summary>
        private void DisableDateRD(RenderDayCellEventArgs args)
        {
            if ((canGoBeforeToday != true) && this.genericDateTimePicker.CurrentView() == "Month")
            {
                if (args.Date < DateTime.UtcNow.AddDays(-1))
                {
                    args.IsDisabled = true;
                }
            }
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Random.Next's upper bound is exclusive, so each character is one of the 26 letters
        /// starting at offset; size 5 with lowerCase gives five letters a to z. It is called on
        /// every render for the tooltip ID, so that ID changes each time.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';
            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }
            if (!lowerCase) { return builder.ToString(); }
            return builder.ToString().ToLower();
        }

        /// <summary>
        /// Returns an empty string for a null value and otherwise never null. Regional replacements
        /// run only when the ProfileDataID lookup yields bytes. The lookup reads
        /// AppContext3.Current when AppContext3.isBlazor is true and AppContext2.Current.Session
        /// otherwise. Each MergeName is replaced by its MergeValue in list order, so an earlier
        /// replacement can feed a later one.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            if (value != null)
            {
                if (AppContext3.isBlazor)
                {
                    byte[] myByteArray = new byte[500];
                    var _ = AppContext3.Current.TryGetValue("ProfileDataID", out myByteArray);
                    string? valueTest = myByteArray != null ? Convert.ToString(Encoding.UTF8.GetString(myByteArray)) : null;
                    if (valueTest != null)
                    {
                        foreach (RegionalVocab t in regionalVocab)
                        {
                            value = value.Replace(t.MergeName, t.MergeValue);
                        }
                    }
                }
                else
                {
                    byte[] myByteArray = new byte[500];
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out myByteArray);
                    string? valueTest = myByteArray != null ? Convert.ToString(Encoding.UTF8.GetString(myByteArray)) : null;
                    if (valueTest != null)
                    {
                        foreach (RegionalVocab t in regionalVocab)
                        {
                            value = value.Replace(t.MergeName, t.MergeValue);
                        }
                    }
                }

                // Braces are stripped only when both kinds are present: "{Head} count" becomes
                // "Head count", while "Head}" is left as is.
                if (value.Contains('{') && value.Contains('}'))
                {
                    value = value.Replace("{", "").Replace("}", "");
                }

                return value;
            }

            return "";
        }

        /// <summary>
        /// Resolves the label by starting from the default text, applying regional vocabulary, then
        /// letting a renameFields entry with a matching ID win. The ID is the type override if set,
        /// else the table name, joined to the field name by a dash; tableName T and fieldName F
        /// give "T-F". Because GetRegionalVocabNA returns "" for null, a null default label ends as
        /// "" unless a rename matches.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string ogValue = rfd.value;
            string _ID = "";
            if (rfd.typeOverride == null)
            {
                _ID = rfd.tableName;
            }
            else
            {
                _ID = rfd.typeOverride;
            }

            _ID = _ID + "-" + rfd.fieldName;

            string? test = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (test != null)
            {
                ogValue = test;
            }

            // Uses the component's renameFields, not rfd.renameFields; setValues checks that it is
            // non-null before calling.
            var renamedField = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (renamedField != null)
            {
                ogValue = renamedField.FieldName;
            }

            return ogValue;
        }

        /// <summary>
        /// Builds the same ID as GetRenamedFieldNA and maps the matching entry's IsVisible to a CSS
        /// display value. With no matching entry the field is shown ("block").
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string _ID = "";

            if (rfd.typeOverride == null)
            {
                _ID = rfd.tableName;
            }
            else
            {
                _ID = rfd.typeOverride;
            }

            _ID = _ID + "-" + rfd.fieldName;
            bool showField = true;
            var renamedField = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renamedField != null)
            {
                showField = renamedField.IsVisible;
            }
            if (showField == false)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }

        public DateTimePickerField()
        {

        }

        /// <summary>
        /// Runs only when entityType, renameFields and regionalVocab are all set. Otherwise
        /// genericTextBoxVis and genericDateTimePickerVal stay null, giving a bare "display:" style
        /// and no placeholder. Visibility is computed before the label, and the result is always
        /// true.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfvisD = new renameFieldData();
                rfvisD.renameFields = renameFields;
                rfvisD.fieldName = nameOfString;
                rfvisD.entType = entityType;
                rfvisD.typeOverride = entityTypeOverride;
                rfvisD.tableName = entityType.Name;

                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfvisD);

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

                genericDateTimePickerVal = await GetRenamedFieldNA(rfd);
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            var test = this.entityType;
        }

        /// <summary>
        /// setValues needs the parameters already applied, so it runs after the first render.
        /// StateHasChanged is called before FirstRender is set, so shouldRender is still true and
        /// the computed label and visibility reach the screen; only later parameter updates are
        /// filtered.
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The outer div takes the visibility computed by setValues as its display style.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.OpenRegion(3);
                BuildDateTimePicker(builder, null);
                builder.CloseRegion();
            }
            else
            {
                // The tooltip finds the picker by the fixed ID datetimepiccontd, which
                // BuildDateTimePicker sets only on this path.
                builder.OpenComponent<SfTooltip>(4);
                builder.AddAttribute(5, "ID", RandomString(5, true));
                builder.AddAttribute(6, "Target", "#datetimepiccontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Focus");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder => BuildDateTimePicker(tooltipBuilder, "datetimepiccontd")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Shared by both branches of BuildRenderTree; pickerId is null when no tooltip is used,
        /// and then no ID attribute is added.
        /// </summary>
        private void BuildDateTimePicker(RenderTreeBuilder builder, string? pickerId)
        {
            builder.OpenComponent<SfDateTimePicker<DateTime?>>(0);
            if (pickerId != null)
            {
                builder.AddAttribute(1, "ID", pickerId);
            }
            builder.AddAttribute(2, "Enabled", Disabled);
            builder.AddAttribute(3, "FloatLabelType", FloatLabelType.Auto);
            builder.AddAttribute(4, "Placeholder", genericDateTimePickerVal);
            builder.AddAttribute(5, "value", CustomDateTimeValue);
            // Picker edits go through the CustomDateTimeValue setter, which tells the parent
            // through CustomDateTimeValueChanged.
            builder.AddAttribute(6, "valueChanged", EventCallback.Factory.Create<DateTime?>(this, newValue => CustomDateTimeValue = newValue));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(eventsBuilder =>
            {
                // The events child wires the day-cell hook that disables past days, plus a blur
                // handler.
                eventsBuilder.OpenComponent<DateTimePickerEvents<DateTime?>>(0);
                eventsBuilder.AddAttribute(1, "Blur", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.BlurEventArgs>(this, vBluredd));
                eventsBuilder.AddAttribute(2, "OnRenderDayCell", EventCallback.Factory.Create<RenderDayCellEventArgs>(this, DisableDateRD));
                eventsBuilder.CloseComponent();
            }));
            // Captures the picker instance whose current view DisableDateRD checks.
            builder.AddComponentReferenceCapture(8, reference => genericDateTimePicker = (SfDateTimePicker<DateTime?>)reference);
            builder.CloseComponent();
        }

        #region IDisposable Support
        /// <summary>
        /// Performs the same release as the interface dispose methods.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }
        #endregion

        #region IAsyncDisposable Support
        /// <summary>
        /// Releases the object reference made in the first render; if the component never rendered,
        /// it is null and nothing happens.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same release as DisposeAsync, for callers using the synchronous interface.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        #endregion
    }
}
