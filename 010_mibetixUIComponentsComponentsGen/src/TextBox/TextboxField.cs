/*
 * Renders a Syncfusion text box inside a div, wrapped in a tooltip that opens on focus when
 * TTContent is non-empty. After the first render, setValues builds a placeholder from the default
 * text, regional vocabulary and rename entries, and a display style from the rename entries. Both
 * lookups use the key "<type name or override>-<field name>". The typed value flows back through
 * the CustomTextValue setter, which raises CustomTextValueChanged, while onValueChange also passes
 * the current value to CValueChanged. The DotNetObjectReference created after the first render is
 * released by each of the dispose methods.
 */
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
#nullable disable
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using Microsoft.JSInterop;
using System.Text;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class TextboxField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render; each dispose method releases it
        /// when it is set.
        /// </summary>
        private DotNetObjectReference<TextboxField> ObjectReference;
        /// <summary>
        /// Filled by the reference capture in either render branch, so vfocus only has a box to
        /// focus once the component has rendered.
        /// </summary>
        private SfTextBox genericTextBox;
        private SfCheckBox<bool> genericCheckBox;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Its Name is the table half of the rename key; setValues does nothing while this is null.
        /// </summary>
        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// When non-null, replaces entityType.Name as the table half of the rename key.
        /// </summary>
        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public bool isMultiLine { get; set; }
        [Parameter]
        public bool isReadOnly { get; set; }

        /// <summary>
        /// Passed to the text box's Enabled attribute, so the default true leaves the box enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;

        /// <summary>
        /// Used as the box ID only when there is no tooltip; the tooltip branch uses ttTargetId
        /// instead.
        /// </summary>
        [Parameter]
        public string ids { get; set; } = "_tbtemp";

        /// <summary>
        /// Field half of the rename key, e.g. "Total" in "Order-Total".
        /// </summary>
        [Parameter]
        public string nameOfString { get; set; }

        /// <summary>
        /// Starting placeholder text, before vocabulary replacement and any rename override.
        /// </summary>
        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public FloatLabelType floatType { get; set; } = FloatLabelType.Auto;
        /// <summary>
        /// Stays null until setValues has run with all three inputs present.
        /// </summary>
        public string genericTextBoxVal { get; set; }
        /// <summary>
        /// Holds "none" or "block" after setValues and feeds the wrapper's display style.
        /// </summary>
        public string genericTextBoxVis { get; set; }
        string _value { get; set; }

        [Parameter]
        public string CustomTextValue {
            get { return _value; }
            // Equal assignments return early, so CustomTextValueChanged is raised only when the
            // value actually changes; the returned task is not awaited.
            set {
                if (EqualityComparer<string>.Default.Equals(value, _value)) return; _value = value; CustomTextValueChanged.InvokeAsync(value);
            }
        }
        /// <summary>
        /// Becomes true after the first render; until then OnParametersSet leaves shouldRender
        /// alone.
        /// </summary>
        private bool FirstRender { get; set; }
        private string CustomCustDropValuePrev { get; set; }
        private bool? readonlyPrev { get; set; }
        /// <summary>
        /// After the first render, compares the incoming value with the stored previous value and
        /// the read-only flag with readonlyPrev to decide shouldRender.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                //Dirty Checking (use shouldRender only if there's a need)
                shouldRender = ((CustomTextValue != CustomCustDropValuePrev) || (isReadOnly != readonlyPrev));
                // A null value is stored as "", so if the value is null again next time, null !=
                // "" still counts as a change.
                CustomCustDropValuePrev = CustomTextValue ?? "";
            }
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Starts true so the initial renders always happen.
        /// </summary>
        private bool shouldRender = true;

        [Parameter]
        public EventCallback<string> CustomTextValueChanged { get; set; }

        [Parameter]
        public Action<string> CValueChanged { get; set; }


        public ValidationMessageStore ValidationMessageStore;

        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        private string genericTextBoxBindVal { get; set; }
        private async void vBluredd()
        {
        }


        readonly Random _random = new();
        /// <summary>
        /// Unique per instance, so the tooltip's "#" Target selector matches only this component's
        /// box; the "N" format gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string ttTargetId = "textfielcontd" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Because this is async void, callers cannot await the focus or catch its exceptions.
        /// </summary>
        public async void vfocus()
        {
            await genericTextBox.FocusAsync();
        }


        [Parameter]
        public string TTContent { get; set; } = "";

        /// <summary>
        /// Returns "" for null input. Vocabulary replacements are applied only when a ProfileDataID
        /// is stored. Example: "{Client} Name" with MergeName "{Client}" and MergeValue "Customer"
        /// gives "Customer Name". Without a profile, it only strips the braces, giving "Client
        /// Name".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string result = value;
            if (result != null)
            {

                // The Blazor context is read when AppContext3.isBlazor is set, otherwise the
                // session is read; the out argument replaces the initial array in either case.
                byte[] pdid = new byte[500]; if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("ProfileDataID", out pdid); }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out pdid);
                }

                // The stored bytes are decoded as UTF-8; a missing entry leaves the ID null, which
                // skips the replacements.
                string profileDataID = pdid == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(pdid));
                if (profileDataID != null)
                {
                    foreach (var item in regionalVocab)
                    {
                        result = result.Replace(item.MergeName, item.MergeValue);
                    }
                }
                // Braces are removed only when both '{' and '}' appear; a lone brace is kept.
                if (result.Contains('{') && result.Contains('}'))
                {
                    result = result.Replace("{", "").Replace("}", "");
                }
                return result;
            }
            return "";
        }

        /// <summary>
        /// Takes the regional-vocabulary result of rfd.value, then lets a matching rename entry's
        /// FieldName replace it. Example: typeOverride null, tableName "Order", fieldName "Total"
        /// looks up ID "Order-Total". It reads the component's regionalVocab and renameFields, not
        /// the copies inside rfd.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            string valueString = rfd.value;
            string tableNameFromFoxomExt = "";
            if (rfd.typeOverride == null)
                tableNameFromFoxomExt = rfd.tableName;
            else
                tableNameFromFoxomExt = rfd.typeOverride;

            string _ID = tableNameFromFoxomExt + "-" + rfd.fieldName;

            var regValue = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (regValue != null)
            {
                valueString = regValue;
            }

            // FirstOrDefault means the first entry with this ID wins if there are duplicates.
            var f = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (f != null)
            {
                valueString = f.FieldName;
            }

            return valueString;
        }

        /// <summary>
        /// Builds the same "&lt;table&gt;-&lt;field&gt;" key and returns "none" only when a
        /// matching entry has IsVisible false; no match gives "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {

            string tableNameFromFoxomExt = "";
            if (rfd.typeOverride == null)
                tableNameFromFoxomExt = rfd.tableName;
            else
                tableNameFromFoxomExt = rfd.typeOverride;

            string _ID = tableNameFromFoxomExt + "-" + rfd.fieldName;

            bool valueString = true;
            var f = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (f != null)
            {
                valueString = f.IsVisible;
            }

            if (!valueString) return "none";
            else return "block";
        }

        /// <summary>
        /// Requires entityType, renameFields and regionalVocab all non-null; otherwise both display
        /// values stay null. Visibility is computed before the placeholder, and the method always
        /// returns true.
        /// </summary>
        public async Task<bool> setValues()
        {

            if (entityType != null && renameFields != null && regionalVocab != null)
            {
                if (renameFields != null)
                {
                    var rfd = new renameFieldData()
                    {
                        renameFields = renameFields,
                        fieldName = nameOfString,
                        entType = entityType,
                        typeOverride = entityTypeOverride,
                        tableName = entityType.Name,
                    };
                    genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);

                    var rffDS = new renameFieldDatas()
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
                    genericTextBoxVal = await GetRenamedFieldNA(rffDS);
                }
            }

            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
        }


        /// <summary>
        /// Runs only for a non-null args.Value. It passes the component's CustomTextValue, not
        /// args.Value, to CValueChanged and then raises CustomTextValueChanged with it.
        /// </summary>
        private async void onValueChange(ChangedEventArgs args)
        {
            if (args.Value != null)
            {
                if (CustomTextValue != null)
                {
                    if (CValueChanged != null)
                        CValueChanged.Invoke(CustomTextValue);
                }
                else
                {
                    if (CValueChanged != null)
                        CValueChanged.Invoke(null);
                }
                await this.CustomTextValueChanged.InvokeAsync(this.CustomTextValue);
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so offset + 26 yields only the 26 letters starting
        /// at 'A' or 'a'.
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
        /// The labels are computed only after the first render, so the StateHasChanged call is what
        /// makes the placeholder and display style appear. FirstRender is set afterwards, so the
        /// dirty check in OnParametersSet starts only from later parameter updates.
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
        /// Both branches give the text box the same attributes with distinct sequence numbers; only
        /// the ID differs, being ids or ttTargetId.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            // Before setValues has run, genericTextBoxVis is null and the style becomes just
            // "display:".
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.OpenComponent<SfTextBox>(3);
                builder.AddAttribute(4, "ID", ids);
                builder.AddAttribute(5, "Multiline", isMultiLine);
                builder.AddAttribute(6, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, onValueChange));
                builder.AddAttribute(7, "Readonly", isReadOnly);
                builder.AddAttribute(8, "Enabled", Disabled);
                builder.AddAttribute(9, "FloatLabelType", floatType);
                builder.AddAttribute(10, "Placeholder", genericTextBoxVal);
                builder.AddAttribute(11, "Blur", EventCallback.Factory.Create<FocusOutEventArgs>(this, vBluredd));
                builder.AddAttribute(12, "Value", CustomTextValue);
                // Assigning through the setter raises CustomTextValueChanged for each new value
                // coming from the box.
                builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => CustomTextValue = newValue));
                // Lets the Syncfusion box and form validation identify the bound property.
                builder.AddAttribute(14, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                builder.AddComponentReferenceCapture(15, component => genericTextBox = (SfTextBox)component);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(16);
                // A fresh five-letter lowercase ID is generated on every render of this branch.
                builder.AddAttribute(17, "ID", RandomString(5, true));
                builder.AddAttribute(18, "Target", "#" + ttTargetId);
                builder.AddAttribute(19, "Content", TTContent);
                builder.AddAttribute(20, "OpensOn", "Focus");
                // The text box is rendered as the tooltip's child content, and the tooltip targets
                // it through ttTargetId.
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(child =>
                {
                    child.OpenComponent<SfTextBox>(22);
                    child.AddAttribute(23, "ID", ttTargetId);
                    child.AddAttribute(24, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, onValueChange));
                    child.AddAttribute(25, "Multiline", isMultiLine);
                    child.AddAttribute(26, "Readonly", isReadOnly);
                    child.AddAttribute(27, "Enabled", Disabled);
                    child.AddAttribute(28, "FloatLabelType", floatType);
                    child.AddAttribute(29, "Placeholder", genericTextBoxVal);
                    child.AddAttribute(30, "Blur", EventCallback.Factory.Create<FocusOutEventArgs>(this, vBluredd));
                    child.AddAttribute(31, "Value", CustomTextValue);
                    child.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => CustomTextValue = newValue));
                    child.AddAttribute(33, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                    child.AddComponentReferenceCapture(34, component => genericTextBox = (SfTextBox)component);
                    child.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }


        /// <summary>
        /// Releases the object reference when it exists, like Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same work as Dispose, without awaiting anything.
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
