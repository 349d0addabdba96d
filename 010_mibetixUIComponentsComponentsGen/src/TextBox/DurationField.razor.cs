/*
 * Renders a duration editor as four Syncfusion numeric boxes for days, hours, minutes and seconds
 * under a label, kept in step with the two-way bound CustomTimeValue TimeSpan. An incoming value
 * is split into the four int fields by setVal. An edit writes its own field through ValueChanged,
 * and the box's ValueChange event runs vValChanged, which rebuilds a TimeSpan and pushes it back
 * through CustomTimeValueChanged. After the first render, setValues works out the label text and
 * the display style from renameFields and regionalVocab. FirstRender is then switched on, so later
 * parameter updates re-render only when the value differs; the object reference made at that point
 * is released on dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Net.Http;
using System.Net.Http.Json;
using Newtonsoft.Json;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using System.Collections.Generic;
using System.Linq;
using static Microsoft.AspNetCore.Components.Web.RenderMode;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq.Expressions;


namespace mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;


public partial class DurationField : ComponentBase, IDisposable, IAsyncDisposable
{
     #region Global Vars

    #region Instancing of class being used, if needed.
    private DotNetObjectReference<DurationField> ObjectReference;
    #endregion

    #region Bound UI Elements - Text box, select list, check box, etc.
    /// <summary>
    /// Filled by the component reference capture in BuildDurationBox, one field per box, each time
    /// the box is rendered.
    /// </summary>
    private SfNumericTextBox<int?>? genericDurationDayField { get; set; }
    private SfNumericTextBox<int?>? genericDurationHourField { get; set; }
    private SfNumericTextBox<int?>? genericDurationMinuteField{ get; set; }

    private SfNumericTextBox<int?>? genericDurationSecondField { get; set; }
    private SfCheckBox<bool>? genericCheckBox{ get; set; }
    #endregion

    #region Parameters
    [Parameter]
    public bool Disabled { get; set; } = true;
    [Parameter]
    public string TTContent { get; set; } = "";
    [Inject]
    private HttpService? httpService { get; set; }
    [Inject]
    private HttpClient? _httpClient { get; set; }
    [Parameter]
    public Type? entityType { get; set; }
    [Parameter]
    public List<RenameField>? renameFields { get; set; }
    [Parameter]
    public List<RegionalVocab>? regionalVocab { get; set; }
    [Parameter]
    public string? entityTypeOverride { get; set; }
    [Parameter]
    public string? nameOfString { get; set; }
    [Parameter]
    public string? defaultNameOfString { get; set; }
    #endregion

    #region Reusable Elements - Checkbox, buttons
    public string? genericTextBoxVis { get; set; }

    /// <summary>
    /// Label shown above the boxes; it keeps this default unless setValues finds entityType,
    /// renameFields and regionalVocab all set.
    /// </summary>
    public string? genericDurationFieldVal { get; set; } = "Duration";

    public ValidationMessageStore? ValidationMessageStore;
    /// <summary>
    /// Backing store for CustomTimeValue; the four int fields below are derived from it by setVal.
    /// </summary>
    private TimeSpan? _value;
    [Parameter]
    public TimeSpan? CustomTimeValue
    {
        get
        {
            return _value;
        }
        // Runs both when the parent passes a parameter and when vValChanged assigns a rebuilt
        // value, so both paths refresh the boxes and raise the change callback.
        set
        {
            // Only a different value updates _value and raises CustomTimeValueChanged; an equal
            // value still goes through setVal so the boxes are redrawn from it.
            if (!EqualityComparer<TimeSpan?>.Default.Equals(value, _value))
            {

                // setVal is given the new value directly, because _value is not assigned until the
                // next line.
                setVal(value);
                _value = value;
                // The callback is started without being awaited, so the setter returns before the
                // parent handles it.
                CustomTimeValueChanged.InvokeAsync(value);
            }
            else
            {
                setVal(value);
            }
        }
    }
    #endregion Reusable Elements - Checkbox, buttons


        #region Variables for creating a random ID
    private readonly Random _random = new Random();

    /// <summary>
    /// Whole days of the current TimeSpan, bound to the Days box; hours, seconds and minutes below
    /// hold the matching TimeSpan components.
    /// </summary>
    private int? days = 0;

    private int? hours = 0;

    private int? seconds = 0;

    private int? minutes = 0;

    #endregion Variables for creating a random ID

    #endregion Global Vars


    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<RenameField>? renameFieldsPrev { get; set; } = new List<RenameField>();

    private bool shouldRender = true;
    private bool FirstRender
    {
        get;
        set;
    }
    /// <summary>
    /// Last CustomTimeValue seen after the first render, compared against each new parameter set to
    /// decide whether to re-render.
    /// </summary>
    private TimeSpan? CustomCustDropValuePrev;
    protected override void OnParametersSet()
    {
        // Stays false until OnAfterRenderAsync finishes its first pass, so every parameter update
        // before then keeps shouldRender true.
        if (FirstRender)
        {
            shouldRender = !EqualityComparer<TimeSpan?>.Default.Equals(CustomTimeValue, CustomCustDropValuePrev);
            // A null value is stored as TimeSpan.Zero, so a later null is compared against Zero
            // and counts as a change.
            CustomCustDropValuePrev = CustomTimeValue ?? TimeSpan.Zero;
        }
    }
    /// <summary>
    /// Blazor also consults this after StateHasChanged, so while shouldRender is false the
    /// StateHasChanged calls in setVal and setVals do not redraw the boxes.
    /// </summary>
    protected override bool ShouldRender() => shouldRender;






    #region SfTooltip UI Elements Parameters
    [Parameter]
    public EventCallback<TimeSpan?> CustomTimeValueChanged { get; set; }
    [Parameter]
    public EventCallback<int?> CustomDaysValueChanged { get; set; }
    [Parameter]
    public EventCallback<int?> CustomHoursValueChanged { get; set; }
    #endregion SfTooltip UI Elements Parameters

    #region Validation Controls
    [CascadingParameter, Parameter]
    public FluentValidator? fluentValidator { get; set; }
    protected override async Task OnInitializedAsync()
    {


    }

    #endregion Validation Controls



    #region Callbackmethod registration
    [Parameter]
    public Action<EditContext, string>? blurredPassMS { get; set; }
    #endregion Callbackmethod registration





    #region Bound Variables

    private string? DurationFieldVal { get; set; }
    #endregion Bound Variables


    #region Methods for setting values

    /// <summary>
    /// Same split as setVal but reads the stored _value; callable from outside to resync the boxes.
    /// </summary>
    public async void setVals()
    {
        if (_value.HasValue)
        {
            days = _value.Value.Days;
            hours = _value.Value.Hours;
            seconds = _value.Value.Seconds;
            minutes = _value.Value.Minutes;
        }
        else
        {
            days = 0;
            hours = 0;
            minutes = 0;
            seconds = 0;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Splits a TimeSpan into its Days, Hours, Minutes and Seconds parts, so 1.02:30:15 gives 1, 2,
    /// 30 and 15; null resets all four to zero.
    /// </summary>
    private async void setVal(TimeSpan? _values)
    {
        if (_values.HasValue)
        {
            days = _values.Value.Days;
            hours = _values.Value.Hours;
            seconds = _values.Value.Seconds;
            minutes = _values.Value.Minutes;
        }
        else
        {
            days = 0;
            hours = 0;
            minutes = 0;
            seconds = 0;
        }
        StateHasChanged();
    }
    #endregion Methods for setting values











    #region Value Changed Methods

    private async void vValChanged(Syncfusion.Blazor.Inputs.NumericChangeEventArgs<int?> args){
        // The TimeSpan constructor carries overflow upward: 0 days and 24 hours gives a value of 1
        // day, which the setter then feeds back through setVal, so the boxes show 1 and 0.
        CustomTimeValue = new TimeSpan(days ?? 0, hours ?? 0, minutes ?? 0, seconds ?? 0);
    }

    private async void vBluredd() {}
    #endregion Value Changed Methods

    #region Helpers
        #region Used to RandomString generation for use in generating unique Ids
    /// <summary>
    /// Random.Next treats its upper bound as exclusive, so each character falls in one 26-letter
    /// run starting at the chosen offset.
    /// </summary>
    public string RandomString(int size, bool lowerCase = false)
    {
        var builder = new StringBuilder(size);

        // Unicode/ASCII Letters are divided into two blocks
        // (Letters 65–90 / 97–122):
        // The first group containing the uppercase letters and
        // the second group containing the lowercase.

        // char is a single Unicode character
        var offset = lowerCase ? 'a' : 'A';

        for (var i = 0; i < size; i++)
        {
            var @char = (char)_random.Next(offset, offset + 26);

            // Append the character to
            // the end of the builder.
            builder.Append(@char);
        }

        // Convert to string
        return lowerCase
            ? builder.ToString().ToLower()
            : builder.ToString();
    }
        #endregion Used to RandomString generation for use in generating unique Ids
            
        #region Regional Vocab Functionality
    /// <summary>
    /// Returns "" for a null value; otherwise applies the vocab replacements and strips braces.
    /// </summary>
    public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var vocabValueAdded = value;
            if (vocabValueAdded != null)
            {
                // Overwritten by whichever TryGetValue runs below.
                byte[] ProfileDataIDA = new byte[500];
                // The profile id is read from the Blazor context store or from the session,
                // depending on how the app runs.
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out ProfileDataIDA);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out ProfileDataIDA);
                }
                if (ProfileDataIDA != null && Convert.ToString(Encoding.UTF8.GetString(ProfileDataIDA)) != null) //employer
                {
                    // Replacements are applied in list order, so a later entry can rewrite text
                    // inserted by an earlier one.
                    foreach (var vocab in regionalVocab)
                    {
                        vocabValueAdded = vocabValueAdded.Replace(vocab.MergeName, vocab.MergeValue);
                    }
                }
                // Braces are removed only when both kinds appear, e.g. "{X} Start" with no
                // matching vocab entry becomes "X Start", while "{X Start" is returned unchanged.
                if (vocabValueAdded.Contains('{') && vocabValueAdded.Contains('}'))
                {
                    vocabValueAdded = vocabValueAdded.Replace("{", "").Replace("}", "");
                }
                return vocabValueAdded;
            }

            return "";
        }

    #endregion Regional Vocab Functionality

        #region RenameField Functionality

        #region Text Rename functionality
    /// <summary>
    /// Replaces default field name with renamed field name if it exists or vocab merge name
    /// </summary>
    /// <param name="rfd"></param>
    /// <returns></returns>
    public async Task<string>? GetRenamedFieldNA(renameFieldDatas rfd)
    {
        // Start from the default text, then let regional vocab and finally an explicit rename
        // override it.
        var returnVal = rfd.value;



        string tType = "";
        // typeOverride takes precedence over tableName in building the key that rename entries are
        // matched on.
        if (rfd.typeOverride == null)
        {
            tType = rfd.tableName;
        }
        else
        {
            tType = rfd.typeOverride;
        }
        #region Testing Regional Vocab first
        // Regional Vocab - Testing First

        string _ID = tType + "-" + rfd.fieldName;

        // GetRegionalVocabNA returns a string on every path, so this branch always runs and
        // returnVal is always replaced.
        var vocabValueAdded = GetRegionalVocabNA(rfd.value, regionalVocab);
        if (vocabValueAdded != null)
        {
            returnVal = vocabValueAdded;
        }




        #endregion Testing Regional Vocab first
        // A rename entry wins over the vocab text; with tableName "Job" and fieldName "Length" the
        // entry looked up has ID "Job-Length".
        RenameField? renamedField = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (renamedField != null)
        {
            returnVal = renamedField.FieldName;
        }

        return returnVal;
    }
        #endregion Text Rename functionality

        #region Visibility Rename functionality
        /// <summary>
        /// Builds the same "type-field" key as GetRenamedFieldNA and maps the matching entry's
        /// IsVisible to a CSS display value.
        /// </summary>
        public async Task<string>? GetRenamedFieldDetailVisNA(renameFieldData rfd)
    {

        string tType = "";
        if (rfd.typeOverride == null)
        {
            tType = rfd.tableName;
        }
        else
        {
            tType = rfd.typeOverride;
        }

        string _ID = tType + "-" + rfd.fieldName;

        // With no matching rename entry the field stays visible.
        bool ifv = true;
        RenameField? renamedField = renameFields.FirstOrDefault(x => x.ID == _ID);
        if (renamedField != null)
        {
            ifv = renamedField.IsVisible;
        }
        if (!ifv)
        {
            // The returned string is placed after "display:" in the outer div's style by
            // BuildRenderTree.
            return "none";
        }
        return "block";
    }
        #endregion Visibility Rename functionality
        #endregion RenameFields functionality
    #endregion Helpers



    public async Task<bool> setValues()
    {

        // When any of these is missing, neither the visibility nor the label is resolved, so the
        // label stays "Duration" and the style attribute is just "display:".
        if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
        {

            renameFieldData rfd = new renameFieldData
            {
                renameFields = renameFields,
                fieldName = this.nameOfString,
                entType = entityType,
                typeOverride = entityTypeOverride,
                tableName = entityType.Name
            };

            genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);
            renameFieldDatas rfds = new renameFieldDatas
            {
                value = defaultNameOfString,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = this.nameOfString,
                typeName = entityType.Name,
                typeOverride = entityTypeOverride,
                tableName = entityType.Name,
                entType = entityType
            };

            genericDurationFieldVal = await GetRenamedFieldNA(rfds);
        }


        // Returns true whether or not anything was resolved.
        return true;
    }

    protected override async Task OnParametersSetAsync()
    {
    }


    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        // setValues runs once, after the first render, so the first paint shows the default label,
        // and StateHasChanged then redraws with the resolved label and visibility.
        if (firstRender)
        {
            await setValues();
            ObjectReference = DotNetObjectReference.Create(this);
            StateHasChanged();
            // Set last so that OnParametersSet starts gating renders only after the first render
            // and its follow-up have been queued.
            FirstRender = true;
        }
    }
    /// <summary>
    /// Releases the object reference if one was created; the two dispose methods below do the same.
    /// </summary>
    public async void DisposeOld()
    {


        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }
    #region RenderView
    /// <summary>
    /// Lays out the label row, then a row with days and hours, then a row with minutes and seconds,
    /// each box drawn by BuildDurationBox.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "col-md pl-0");
        __builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
        __builder.AddMarkupContent(3, "\n\n    ");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "container-fluid");
        __builder.AddMarkupContent(6, "\n\n\n        ");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "row mb-1 mt-1");
        __builder.AddMarkupContent(9, "\n\n\n\n\n            ");
        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "col-md");
        __builder.AddMarkupContent(12, "\n                ");
        __builder.AddContent(13, genericDurationFieldVal);
        __builder.AddMarkupContent(14, "\n\n            ");
        __builder.CloseElement();
        __builder.AddMarkupContent(15, "\n        ");
        __builder.CloseElement();
        __builder.AddMarkupContent(16, "\n\n\n        ");
        __builder.OpenElement(17, "div");
        __builder.AddAttribute(18, "class", "row mb-1 mt-1");
        __builder.AddMarkupContent(19, "\n\n\n\n\n            ");
        __builder.OpenElement(20, "div");
        __builder.AddAttribute(21, "class", "col-md");
        __builder.AddMarkupContent(22, "\n");
        // Days is capped at 365; the gap up to sequence 59 leaves room for the helper's region.
        BuildDurationBox(__builder, 23, 365, "Days", days, __value => days = __value, () => days, __value => genericDurationDayField = __value);
        __builder.AddContent(59, "            ");
        __builder.CloseElement();
        __builder.AddMarkupContent(60, "\n            ");
        __builder.OpenElement(61, "div");
        __builder.AddAttribute(62, "class", "col-md");
        __builder.AddMarkupContent(63, " \n");
        // Hours is capped at 24, minutes and seconds at 60, so a maximum entry overflows into the
        // next unit when vValChanged builds the TimeSpan.
        BuildDurationBox(__builder, 64, 24, "Hours", hours, __value => hours = __value, () => hours, __value => genericDurationHourField = __value);
        __builder.AddContent(100, "            ");
        __builder.CloseElement();
        __builder.AddMarkupContent(101, "\n        ");
        __builder.CloseElement();
        __builder.AddMarkupContent(102, "\n\n        ");
        __builder.OpenElement(103, "div");
        __builder.AddAttribute(104, "class", "row mb-1 mt-1");
        __builder.AddMarkupContent(105, "\n            ");
        __builder.OpenElement(106, "div");
        __builder.AddAttribute(107, "class", "col-md");
        __builder.AddMarkupContent(108, "\n");
        BuildDurationBox(__builder, 109, 60, "Minutes", minutes, __value => minutes = __value, () => minutes, __value => genericDurationMinuteField = __value);
        __builder.AddContent(145, "            ");
        __builder.CloseElement();
        __builder.AddMarkupContent(146, "\n            ");
        __builder.OpenElement(147, "div");
        __builder.AddAttribute(148, "class", "col-md");
        __builder.AddMarkupContent(149, "\n");
        BuildDurationBox(__builder, 150, 60, "Seconds", seconds, __value => seconds = __value, () => seconds, __value => genericDurationSecondField = __value);
        __builder.AddContent(186, "            ");
        __builder.CloseElement();
        __builder.AddMarkupContent(187, "\n        ");
        __builder.CloseElement();
        __builder.AddMarkupContent(188, "\n    ");
        __builder.CloseElement();
        __builder.AddMarkupContent(189, "\n\n");
        __builder.CloseElement();
    }

    /// <summary>
    /// Draws one numeric box inside its own region, so its inner sequence numbers 0 to 13 can
    /// repeat across the four calls without clashing with the outer ones.
    /// </summary>
    private void BuildDurationBox(RenderTreeBuilder __builder, int sequence, int max, string label, int? value, Action<int?> valueSetter, Expression<Func<int?>> valueExpression, Action<SfNumericTextBox<int?>> referenceSetter)
    {
        // Mobile devices get a numeric keyboard instead of the spin buttons
        bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

        RenderFragment childContent = __builder2 =>
        {
            // Attaches a NumericTextBoxEvents child so that a value change in this box calls
            // vValChanged and a blur calls vBluredd.
            __builder2.AddMarkupContent(0, isMobile ? "\n                    " : "\n                        ");
            __builder2.OpenComponent<NumericTextBoxEvents<int?>>(1);
            __builder2.AddAttribute(2, "Blur", EventCallback.Factory.Create<NumericBlurEventArgs<int?>>(this, vBluredd));
            __builder2.AddAttribute(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.NumericChangeEventArgs<int?>>(this, vValChanged));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(4, "\n                    ");
        };

        __builder.OpenRegion(sequence);
        __builder.AddContent(0, "                    ");
        __builder.OpenComponent<SfNumericTextBox<int?>>(1);
        __builder.AddAttribute(2, "Max", (int?)max);
        // The two branches use different sequence numbers, 3 and 4, so Blazor's diff can tell
        // which attribute it is when the branch changes.
        if (isMobile)
        {
            __builder.AddAttribute(3, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
        }
        else
        {
            __builder.AddAttribute(4, "ShowSpinButton", true);
        }
        // The box's Enabled state follows the Disabled parameter as passed, which defaults to
        // true.
        __builder.AddAttribute(5, "Enabled", Disabled);
        __builder.AddAttribute(6, "FloatLabelType", FloatLabelType.Auto);
        __builder.AddAttribute(7, "Placeholder", label);
        __builder.AddAttribute(8, "Value", value);
        // Writes the edited number into the matching field through the setter lambda passed in by
        // BuildRenderTree.
        __builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueSetter));
        __builder.AddAttribute(10, "ValueExpression", valueExpression);
        __builder.AddAttribute(11, "ChildContent", childContent);
        // Stores the rendered component in the field picked by the caller.
        __builder.AddComponentReferenceCapture(12, __value => referenceSetter(__value as SfNumericTextBox<int?>));
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n");
        __builder.CloseRegion();
    }
    #endregion RenderView

    /// <summary>
    /// Same release as Dispose; whichever runs first disposes the reference, and the
    /// null-conditional call keeps a repeat call harmless.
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
