/*
 * Renders a Syncfusion time picker bound two-way to a nullable TimeOnly parameter, and wraps it in
 * a focus-triggered tooltip when TTContent is non-empty. After the first render, setValues looks
 * up a rename entry keyed "type-field" to pick the CSS display value, and applies regional
 * vocabulary to pick the placeholder label. It then asks for a re-render. From then on,
 * OnParametersSet compares the incoming value with the last one seen, and ShouldRender uses that
 * result to skip redraws. The DotNetObjectReference is created after the first render and released
 * by whichever dispose method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MAT = mibetix.shared.ModelsAuthCore;
using MST = mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public class TimeSpanPickerField : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<TimeSpanPickerField> ObjectReference;

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it stays null until the picker
        /// has rendered once.
        /// </summary>
        private SfTimePicker<TimeOnly?> genericDateTimePicker;

        private SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        HttpClient _httpClient { get; set; }
        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<MST.RenameField> renameFields { get; set; } = null;

        [Parameter]
        public List<MAT.RegionalVocab> regionalVocab { get; set; } = null;

        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        /// <summary>
        /// Placeholder label for the picker, computed by setValues; null until then.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }

        /// <summary>
        /// CSS display value ("block" or "none") from setValues, appended to the wrapper's style;
        /// null before setValues succeeds, giving "display:" with no value.
        /// </summary>
        public string genericTextBoxVis { get; set; }

        private TimeOnly? _value { get; set; }


        [Parameter]
        public TimeOnly? CustomTimeValue
        {
            get => _value;
            set
            {
                // Returning on equal values keeps a re-assigned but unchanged value from raising
                // CustomTimeValueChanged again.
                if (EqualityComparer<TimeOnly?>.Default.Equals(value, _value))
                {
                    return;
                }

                _value = value;
                // The callback is started but not awaited, so the setter returns before the parent
                // handles the change.
                _ = CustomTimeValueChanged.InvokeAsync(value);
            }
        }

        private bool FirstRender { get; set; }

        /// <summary>
        /// Last value recorded by OnParametersSet; null is stored as midnight.
        /// </summary>
        private TimeOnly? CustomCustDropValuePrev { get; set; }

        protected override void OnParametersSet()
        {
            // Gating starts only after OnAfterRenderAsync sets FirstRender, so earlier parameter
            // sets keep the initial shouldRender of true.
            if (FirstRender)
            {
                if (CustomTimeValue != CustomCustDropValuePrev)
                {
                    shouldRender = true;
                }
                else
                {
                    shouldRender = false;
                }

                // A null value is stored as 00:00:00. A later null then compares unequal to it, so
                // a null value keeps re-rendering, while 08:30 followed by 08:30 suppresses the
                // second render.
                CustomCustDropValuePrev = CustomTimeValue ?? TimeOnly.FromTimeSpan(TimeSpan.Zero);
            }
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<TimeOnly?> CustomTimeValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }
        private async void vBluredd()
        {
        }

        public string GetRegionalVocabNA(string value, List<MAT.RegionalVocab> regionalVocab)
        {
            string retValue = value;
            if (retValue != null)
            {

                // The initial buffer is replaced by the out argument of TryGetValue in whichever
                // branch runs.
                byte[] TenantIDBuff = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out TenantIDBuff);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out TenantIDBuff);
                }
                // Vocabulary is applied only when a ProfileDataID entry came back; if none did,
                // the text passes through except for brace stripping.
                if (TenantIDBuff != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(TenantIDBuff)) != null)
                {
                    foreach (MAT.RegionalVocab item in regionalVocab)
                    {
                        // Replacements run in list order on the running result, so "{Client} Time"
                        // with MergeName "{Client}" and MergeValue "Customer" becomes "Customer
                        // Time"; a later entry can match text produced by an earlier one.
                        retValue = retValue.Replace(item.MergeName, item.MergeValue);
                    }
                }
                // Removes every brace only when both kinds appear, so an unmatched "{Start}"
                // becomes "Start" but "{Start" is left as is.
                if (retValue.Contains('{') && retValue.Contains('}'))
                {
                    retValue = retValue.Replace("{", "").Replace("}", "");
                }
                return retValue;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the label: regional vocabulary is applied to the default text, then a rename
        /// entry with the same ID, if any, replaces it outright.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string _value = rfd.value;

            string typeOverr = "";
            if (rfd.typeOverride == null)
            {
                typeOverr = rfd.tableName;
            }
            else
            {
                typeOverr = rfd.typeOverride;
            }

            // The key is the override, or else the table name, joined to the field name, e.g.
            // "Order-StartTime".
            string _ID = typeOverr + "-" + rfd.fieldName;

            string VbReturn = GetRegionalVocabNA(rfd.value, regionalVocab);

            if (VbReturn != null)
            {
                _value = VbReturn;
            }
            // Only the first entry with a matching ID is used; duplicates after it are ignored.
            var rfs = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rfs != null)
            {
                _value = rfs.FieldName;
            }
            return _value;
        }

        /// <summary>
        /// Maps the rename entry's IsVisible to a CSS display value; with no matching entry the
        /// field is shown ("block").
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string _ID = "";
            if (rfd.typeOverride == null)
            {
                _ID = rfd.tableName + "-" + rfd.fieldName;
            }
            else
            {
                _ID = rfd.typeOverride + "-" + rfd.fieldName;
            }

            bool disabledVal = true;
            var rfs = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rfs != null)
            {
                disabledVal = rfs.IsVisible;
            }

            if (disabledVal == false)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }

        /// <summary>
        /// Needs entityType, renameFields and regionalVocab all non-null; otherwise it leaves
        /// visibility and label unset. It returns true in both cases.
        /// </summary>
        public async Task<bool> setValues()
        {

            if (entityType != null)
                if (renameFields != null)
                    if (regionalVocab != null)
                        if (renameFields != null)
                        {
                            renameFieldData nData = new renameFieldData()
                            {
                                renameFields = renameFields,
                                fieldName = nameOfString,
                                entType = entityType,
                                typeOverride = entityTypeOverride,
                                tableName = entityType.Name
                            };

                            // Visibility is resolved before the label, but the two lookups share
                            // no state, so either order gives the same results.
                            genericTextBoxVis = await GetRenamedFieldDetailVisNA(nData);

                            renameFieldDatas rData = new renameFieldDatas()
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
                            genericDateTimePickerVal = await GetRenamedFieldNA(rData);
                        }

            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            var test = entityType;
        }

        /// <summary>
        /// Produces size letters from a 26-letter range starting at 'a' or 'A'; used to give each
        /// tooltip instance an ID.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);

            // Beginning of A = 65, Beginning of a = 97.
            char offset = lowerCase ? 'a' : 'A';


            for (var i = 0; i < size; i++)
            {
                // Random.Next excludes its upper bound, so offset + 26 yields exactly the letters
                // A–Z or a–z.
                var randomChar = (char)_random.Next(offset, offset + 26);

                builder.Append(randomChar);
            }

            if (lowerCase)
                return builder.ToString().ToLower();

            return builder.ToString();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The lookups run only after the first render, because the first render is drawn with
            // null visibility and label.
            if (firstRender)
            {
                await setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                // Requests a second render so the computed label and visibility appear;
                // shouldRender is still true at this point.
                StateHasChanged();
                // Set last, so value-change gating in OnParametersSet applies only to parameter
                // sets after this render.
                FirstRender = true;
            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                // The reference is disposed but not cleared, so a later call on another dispose
                // method disposes the same object again.
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            // An empty TTContent draws the bare picker; any other value, including null, goes to
            // the tooltip branch.
            if (TTContent == "")
            {
                builder.OpenComponent<SfTimePicker<TimeOnly?>>(3);
                // Colons are escaped for the format string, giving a 24-hour hours:minutes:seconds
                // display.
                builder.AddAttribute(4, "Format", "HH\\:mm\\:ss");
                // The Disabled parameter is passed as the picker's Enabled attribute; its default
                // of true leaves the picker enabled.
                builder.AddAttribute(5, "Enabled", Disabled);
                builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(7, "Placeholder", genericDateTimePickerVal);
                builder.AddAttribute(8, "Value", CustomTimeValue);
                // Writes go through the CustomTimeValue setter, so user edits raise
                // CustomTimeValueChanged to the parent.
                builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => CustomTimeValue = newValue));
                builder.AddAttribute(10, "ValueExpression", (Expression<Func<TimeOnly?>>)(() => CustomTimeValue));
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(pickerBuilder =>
                {
                    pickerBuilder.OpenComponent<TimePickerEvents<TimeOnly?>>(0);
                    // Blur is routed to vBluredd, whose body is empty.
                    pickerBuilder.AddAttribute(1, "Blur", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.BlurEventArgs>(this, vBluredd));
                    pickerBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(12, picker => genericDateTimePicker = (SfTimePicker<TimeOnly?>)picker);
                builder.CloseComponent();
            }
            else
            {
                // Sequence numbers continue from 13 here, so the two branches never reuse a number
                // for different content.
                builder.OpenComponent<SfTooltip>(13);
                builder.AddAttribute(14, "ID", RandomString(5, true));
                // The tooltip finds the picker by the fixed element ID "timepickercontd" set
                // below.
                builder.AddAttribute(15, "Target", "#timepickercontd");
                builder.AddAttribute(16, "Content", TTContent);
                builder.AddAttribute(17, "OpensOn", "Focus");
                builder.AddAttribute(18, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<SfTimePicker<TimeOnly?>>(0);
                    tooltipBuilder.AddAttribute(1, "ID", "timepickercontd");
                    tooltipBuilder.AddAttribute(2, "Format", "HH\\:mm\\:ss");
                    tooltipBuilder.AddAttribute(3, "Enabled", Disabled);
                    tooltipBuilder.AddAttribute(4, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    tooltipBuilder.AddAttribute(5, "Placeholder", genericDateTimePickerVal);
                    tooltipBuilder.AddAttribute(6, "Value", CustomTimeValue);
                    tooltipBuilder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<TimeOnly?>(this, newValue => CustomTimeValue = newValue));
                    tooltipBuilder.AddAttribute(8, "ValueExpression", (Expression<Func<TimeOnly?>>)(() => CustomTimeValue));
                    tooltipBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(pickerBuilder =>
                    {
                        pickerBuilder.OpenComponent<TimePickerEvents<TimeOnly?>>(0);
                        pickerBuilder.AddAttribute(1, "Blur", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.BlurEventArgs>(this, vBluredd));
                        pickerBuilder.CloseComponent();
                    }));
                    tooltipBuilder.AddComponentReferenceCapture(10, picker => genericDateTimePicker = (SfTimePicker<TimeOnly?>)picker);
                    tooltipBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        [Parameter]
        public bool Disabled { get; set; } = true;

        [Parameter]
        public string TTContent { get; set; } = "";

        public List<MST.RenameField> renameFieldsPrev { get; set; } = new List<MST.RenameField>();
        /// <summary>
        /// Starts true so every render before the first-render bookkeeping goes through.
        /// </summary>
        private bool shouldRender = true;

        /// <summary>
        /// Same release as Dispose; the null check keeps disposal harmless when the component never
        /// completed a first render.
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

        private readonly Random _random = new Random();
    }

}
