/*
 * Renders a text input with an optional fixed caption label above it, using the Syncfusion
 * SfTextBox. When a tooltip text is supplied, the input is wrapped in an SfTooltip that opens on
 * focus. After the first render, setValues works out the caption text and the CSS display value
 * from the rename-field entries and regional vocabulary, then forces one more render so they
 * appear. After that first render, OnParametersSet only lets the component re-render when the
 * bound text has changed. The text is two-way bound through CustomTextValue and
 * CustomTextValueChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection.Metadata;
using System.Text;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Implements both IDisposable and IAsyncDisposable; either path releases the
    /// DotNetObjectReference created after the first render.
    /// </summary>
    public class TextboxFieldFixedLabel : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public bool Disabled { get; set; } = true;

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isMultiLine { get; set; } = false;
        [Parameter]
        public bool isReadOnly { get; set; } = false;
        /// <summary>
        /// Field name joined to the type name to build the lookup key used by the rename and
        /// visibility lookups.
        /// </summary>
        [Parameter]
        public string nameOfString { get; set; }

        /// <summary>
        /// Starting caption text, before regional vocabulary substitution and renaming are applied.
        /// </summary>
        [Parameter]
        public string defaultNameOfString { get; set; }
        [Parameter]
        public bool isCreate { get; set; }

        [Parameter]
        public string genericTextBoxPlaceHolder { get; set; }

        [Parameter]
        public FloatLabelType floatType { get; set; } = FloatLabelType.Auto;

        /// <summary>
        /// Caption text set by setValues and shown in the label when isCreate is false.
        /// </summary>
        public string genericTextBoxVal { get; set; }
        /// <summary>
        /// CSS display value, either "none" or "block", set by setValues; it stays null until then,
        /// which leaves the wrapper style as just "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }

        /// <summary>
        /// An empty string selects the plain textbox branch, and any other value wraps the input in
        /// a tooltip.
        /// </summary>
        [Parameter]
        public string TTContent { get; set; } = "";

        private string _value { get; set; }

        [Parameter]
        public string CustomTextValue
        {
            get { return _value; }
            set
            {
                // Skipping equal values keeps the parent's callback from firing again when the
                // parent writes the same text back through the binding.
                if (EqualityComparer<string>.Default.Equals(value, _value))
                    return;

                _value = value;
                // The callback is started but not awaited, so the setter returns before the parent
                // has handled the change.
                CustomTextValueChanged.InvokeAsync(value);

            }
        }

        private bool FirstRender { get; set; }
        private string CustomCustDropValuePrev { get; set; }

        /// <summary>
        /// This gate only takes effect once FirstRender is set, so the initial render and the
        /// StateHasChanged call after setValues always go through.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // The shouldRender flag is only updated here, so a StateHasChanged call made while
                // it is false is suppressed until new parameters arrive with different text.
                this.shouldRender = CustomTextValue != CustomCustDropValuePrev;

                // A null value is stored as "", so a later null value compared against it still
                // counts as a change and allows a render.
                CustomCustDropValuePrev = CustomTextValue ?? "";
            }
        }

        protected override bool ShouldRender() => shouldRender;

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
        /// <summary>
        /// Wired to the Blur event of both textbox variants.
        /// </summary>
        private async void vBluredd()
        {


        }

        /// <summary>
        /// Builds a string of letters using Random.Next, whose upper bound is exclusive, so each
        /// character falls in 'A'..'Z' or, with lowerCase, 'a'..'z'. For example, RandomString(5,
        /// true) gives five lowercase letters.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';
            const int lettersOffset = 26;

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        /// <summary>
        /// Null input returns "". Otherwise each MergeName is replaced by its MergeValue, and any
        /// remaining curly braces are stripped.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {

            string toReturn = value;



            if (toReturn != null)
            {

                byte[] c = new byte[500];

                // The out argument always overwrites the preallocated array, so c holds whatever
                // the ProfileDataID lookup returned.
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out c);
                }
                else
                {
                    mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out c);
                }

                // Encoding.GetString never returns null, so the only real condition is that the
                // lookup gave a non-null byte array.
                if (c != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(c)) != null)
                {
                    // regionalVocab must not be null here; setValues only reaches this path after
                    // checking that it is not null.
                    foreach (var item in regionalVocab)
                    {
                        toReturn = toReturn.Replace(item.MergeName, item.MergeValue);
                    }
                }


                // Both braces must be present before any are removed. For example, "{Client} Name"
                // with no vocabulary match becomes "Client Name", while a MergeName of "{Client}"
                // with MergeValue "Customer" would first give "Customer Name".
                if (toReturn.Contains('{') && toReturn.Contains('}'))
                {
                    toReturn = toReturn.Replace("{", "").Replace("}", "");
                }

                return toReturn;

            }


            return "";
        }

        /// <summary>
        /// Gives the caption in order of precedence: a matching rename entry's FieldName, then the
        /// vocabulary-substituted value. The component's own renameFields and regionalVocab are
        /// used, not the copies carried on rfd.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            string toReturn = rfd.value;


            string wc = "";

            if (rfd.typeOverride == null)
            {
                wc = rfd.tableName;
            }
            else
            {
                wc = rfd.typeOverride;
            }

            // The key is the override, or the table name when there is no override, plus "-" and
            // the field name. For example, "Order" and "Total" give "Order-Total".
            string _ID = wc + "-" + rfd.fieldName;




            var string1 = GetRegionalVocabNA(rfd.value, regionalVocab);
            // GetRegionalVocabNA never returns null, so this branch always replaces toReturn, with
            // "" when rfd.value is null.
            if (string1 != null)
            {
                toReturn = string1;
            }

            // Only the first entry with a matching ID is used; any duplicate IDs are ignored.
            var string2 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (string2 != null)
            {
                toReturn = string2.FieldName;

            }


            return toReturn;
        }

        /// <summary>
        /// Builds the same type-and-field key as GetRenamedFieldNA. It maps the matching entry's
        /// IsVisible to a CSS display value, and treats the field as visible when there is no
        /// matching entry.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string ttype = "";

            if (rfd.typeOverride == null)
            {
                ttype = rfd.tableName;
            }
            else
            {
                ttype = rfd.typeOverride;
            }

            string _ID = ttype + "-" + rfd.fieldName;

            bool visible = true;

            var string2 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (string2 != null)
            {
                visible = string2.IsVisible;
            }

            if (visible == false)
            {
                return "none";
            }

            return "block";
        }

        /// <summary>
        /// Does nothing unless entityType, renameFields and regionalVocab are all set. When it does
        /// run, visibility is resolved before the caption. It always returns true.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null)
            {
                if (renameFields != null)
                {
                    renameFieldData rfd = new renameFieldData();
                    rfd.renameFields = renameFields;
                    rfd.fieldName = nameOfString;
                    rfd.entType = entityType;
                    rfd.typeOverride = entityTypeOverride;

                    rfd.tableName = entityType.Name;

                    genericTextBoxVis = await this.GetRenamedFieldDetailVisNA(rfd);


                    var x = new renameFieldDatas();

                    x.value = defaultNameOfString;
                    x.renameFields = renameFields;
                    x.regionalVocab = regionalVocab;
                    x.fieldName = nameOfString;

                    x.typeName = entityType.Name;

                    x.typeOverride = entityTypeOverride;

                    x.tableName = entityType.Name;

                    x.entType = entityType;
                    genericTextBoxVal = await this.GetRenamedFieldNA(x);
                }

            }

            return true;

        }
        protected override async Task OnParametersSetAsync()
        {

            var xx = entityType;
        }
        /// <summary>
        /// Runs setValues only on the first render, because the caption and visibility depend on
        /// parameters being set. StateHasChanged then shows the results while shouldRender is still
        /// true.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                await setValues();


                //Add the static method reference to the object for JSInterop


                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();

                // Set render variable so that actions dont repeat
                FirstRender = true;
            }


        }


        /// <summary>
        /// Created on the first render and released by whichever dispose method runs.
        /// </summary>
        private DotNetObjectReference<TextboxFieldFixedLabel> ObjectReference { get; set; }

        public async void DisposeOld()
        {


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            // The display value comes from the rename-field visibility lookup, so a field marked
            // not visible hides the whole block, label included.
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            builder.AddMarkupContent(3, "\n\n\n\n\n\n\n\n");
            // The caption label is rendered only in non-create mode.
            if (!isCreate)
            {
                builder.AddContent(4, "        ");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "row mt-3");
                builder.AddMarkupContent(7, "\n            ");
                builder.OpenElement(8, "label");
                builder.AddAttribute(9, "class", "e-float-text e-label-top");
                builder.AddAttribute(10, "style", "font-size: 11.8px;");
                builder.AddContent(11, genericTextBoxVal);
                builder.CloseElement();
                builder.AddMarkupContent(12, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(13, "\n");
            }
            builder.AddMarkupContent(14, "\n");
            if (TTContent == "")
            {
                builder.AddContent(15, "        ");
                builder.OpenComponent<SfTextBox>(16);
                builder.AddAttribute(17, "Multiline", isMultiLine);
                builder.AddAttribute(18, "Readonly", isReadOnly);
                builder.AddAttribute(19, "FloatLabelType", floatType);
                // The Disabled value is passed as Enabled exactly as given.
                builder.AddAttribute(20, "Enabled", Disabled);
                builder.AddAttribute(21, "Placeholder", genericTextBoxPlaceHolder);
                builder.AddAttribute(22, "Blur", EventCallback.Factory.Create<FocusOutEventArgs>(this, vBluredd));
                builder.AddAttribute(23, "Value", CustomTextValue);
                // Writing through the CustomTextValue setter sends user edits on to the parent's
                // CustomTextValueChanged.
                builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { CustomTextValue = value; }));
                builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                // Keeps a reference to whichever SfTextBox instance is currently rendered.
                builder.AddComponentReferenceCapture(26, reference => genericTextBox = (SfTextBox)reference);
                builder.CloseComponent();
                builder.AddMarkupContent(27, "\n");
            }
            else
            {
                builder.AddContent(28, "        ");
                builder.OpenComponent<SfTooltip>(29);
                // RandomString runs on every render, so the tooltip gets a new ID each time this
                // branch renders.
                builder.AddAttribute(30, "ID", RandomString(5, true));
                // The tooltip finds the inner textbox by this fixed ID, so it must match the ID
                // set on the SfTextBox below.
                builder.AddAttribute(31, "Target", "#textwithlabelcontd");
                builder.AddAttribute(32, "Content", TTContent);
                builder.AddAttribute(33, "OpensOn", "Focus");
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.AddMarkupContent(35, "\n\n\n            ");
                    childBuilder.OpenComponent<SfTextBox>(36);
                    // Fixed element ID that the tooltip's Target selector depends on.
                    childBuilder.AddAttribute(37, "ID", "textwithlabelcontd");
                    childBuilder.AddAttribute(38, "Multiline", isMultiLine);
                    childBuilder.AddAttribute(39, "Readonly", isReadOnly);
                    childBuilder.AddAttribute(40, "Enabled", Disabled);
                    childBuilder.AddAttribute(41, "FloatLabelType", floatType);
                    childBuilder.AddAttribute(42, "Placeholder", genericTextBoxPlaceHolder);
                    childBuilder.AddAttribute(43, "Blur", EventCallback.Factory.Create<FocusOutEventArgs>(this, vBluredd));
                    childBuilder.AddAttribute(44, "Value", CustomTextValue);
                    childBuilder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { CustomTextValue = value; }));
                    childBuilder.AddAttribute(46, "ValueExpression", (Expression<Func<string>>)(() => CustomTextValue));
                    childBuilder.AddComponentReferenceCapture(47, reference => genericTextBox = (SfTextBox)reference);
                    childBuilder.CloseComponent();
                    childBuilder.AddMarkupContent(48, "\n\n        ");
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(49, "\n");
            }
            builder.AddMarkupContent(50, "\n\n\n\n");
            builder.CloseElement();
        }


        private Syncfusion.Blazor.Inputs.SfTextBox genericTextBox;
        private Syncfusion.Blazor.Buttons.SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;
        private bool shouldRender = true;
        private readonly Random _random = new();

        /// <summary>
        /// Releases the JS interop reference if one was created on the first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same release as DisposeAsync, for callers that use the synchronous interface.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        public System.Collections.Generic.List<RenameField> renameFieldsPrev { get; set; } = new System.Collections.Generic.List<RenameField>();

    }
}
