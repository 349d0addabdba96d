/*
 * Renders a Syncfusion drop-down list whose value is a long chosen from a generic item collection,
 * optionally wrapped in a hover tooltip and followed by an edit button. After the first render it
 * reads an "isConfig" flag from browser local storage, which sets the list width and whether the
 * edit button can show. It then resolves the label text and the wrapper's CSS display from the
 * rename-field and regional vocabulary lists through setValues. Changes made in the list go
 * through the CustomDropDownValue setter, which raises both change callbacks. Once the first
 * render is done, OnParametersSet allows a re-render only when the bound value differs from the
 * last one seen, and triggerBinding2 lifts that block when the data source is replaced.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class DropDownListFieldLongNN<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Parameter]
        public Type entityType { get; set; }


        /// <summary>
        /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld. It
        /// is not passed anywhere in this class.
        /// </summary>
        private DotNetObjectReference<DropDownListFieldLongNN<TItem>> ObjectReference;

        public ValidationMessageStore ValidationMessageStore;

        /// <summary>
        /// Passed as-is to the list's Enabled attribute, so the default of true leaves the list
        /// enabled.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;

        [Parameter]
        public List<RenameField> renameFields { get; set; }
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public Action<string> addCalled { get; set; }
        [Parameter]
        public Action<string> editCalled { get; set; }
        [Parameter]
        public string entityTypeOverride { get; set; }
        [Parameter]
        public string itemValue { get; set; }
        [Parameter]
        public string itemText { get; set; }
        [Parameter]
        public string nameOfString { get; set; }
        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public bool isAllowFiltering { get; set; }
        [Parameter]
        public string filterBarPlaceholderOver { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        SfButton editBut;

        /// <summary>
        /// An empty string renders the bare list; any other text wraps the list in a tooltip that
        /// shows this text on hover.
        /// </summary>
        [Parameter]
        public string TTContent { get; set; } = "";
        [Parameter]
        public ObservableCollection<TItem> DataSource { get; set; }
        SfDropDownList<long, TItem> genericDropDowns;
        public string genericTextBoxVis { get; set; }
        [Parameter]
        public string genericDropDownsVal { get; set; }
        SfCheckBox<bool> genericCheckBox;
        /// <summary>
        /// Passed to the list as its width. OnAfterRenderAsync sets it to full width when the
        /// stored isConfig is false, and keeps the 50px reduction when it is true.
        /// </summary>
        public string testS = "calc(100% - 50px)";

        long _value { get; set; }

        [Parameter]
        public long CustomDropDownValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Returning on an equal value means assigning the current value raises no
                // callbacks. For example, going from 5 to 7 stores 7 and raises both callbacks
                // with 7, while assigning 7 again does nothing.
                if (EqualityComparer<long>.Default.Equals(value, _value)) return;
                // Both callbacks are started without being awaited, and each gets the new value.
                _value = value; CustomDropDownValueChanged.InvokeAsync(value); ValueChanged.InvokeAsync(value);
            }
        }
        long _valueL { get; set; }

        private bool FirstRender { get; set; }
        private long CustomCustDropValuePrev { get; set; }
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Until OnAfterRenderAsync sets FirstRender, shouldRender keeps its initial true. After
        /// that, a parameter update renders only if the value changed. With a previous value of 3,
        /// an incoming 3 sets it to false, while an incoming 4 sets it to true and records 4.
        /// </summary>
        protected override void OnParametersSet() // Compare the previous and current values inside OnParametersSet
        {
            if (this.FirstRender)
            {
                shouldRender = CustomDropDownValue != this.CustomCustDropValuePrev;
                this.CustomCustDropValuePrev = this.CustomDropDownValue;
            }
        }

        private bool shouldRender = true;
        /// <summary>
        /// StateHasChanged also passes through this check, so triggerBinding repaints only while
        /// shouldRender is true. triggerBinding2 sets the flag first.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        [Parameter]
        public EventCallback<long> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<long> CustomDropDownValueChanged { get; set; }
        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }
        [Parameter]
        public bool canEdit { get; set; } = true;
        [Parameter]
        public bool DDreadonly { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Wired to the edit button's OnClick and forwards an empty string. editCalled must be set
        /// whenever isConfig and canEdit let the button show.
        /// </summary>
        public void editItem(MouseEventArgs args)
        {
            editCalled.Invoke("");
        }
        public bool isConfig { get; set; }
        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal
        {
            get;
            set;
        }
        async void vBluredd()
        {
        }
        [Parameter]
        public Action<bool> focussedPassMS { get; set; }
        /// <summary>
        /// Wired to the list's Focus event. It passes true to focussedPassMS, which must therefore
        /// be set.
        /// </summary>
        async void vFocused()
        {
            focussedPassMS.Invoke(true);
        }

        /// <summary>
        /// A null value returns "". Otherwise the profile id bytes are read from AppContext3 or
        /// from the session, depending on isBlazor, and the out argument replaces the 500-byte
        /// array. Only when an id is present is every MergeName replaced by its MergeValue, in list
        /// order. If both braces remain, all braces are then removed. For example, "{Client} name"
        /// with the pair Client→Customer becomes "Customer name"; with no id it becomes "Client
        /// name".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string regVocabLngVal = value;
            if (regVocabLngVal != null)
            {
                byte[] value2 = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out value2);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out value2);
                }
                string ProfileDataID = value2 == null ? null : Convert.ToString(Encoding.UTF8.GetString(value2));
                if (ProfileDataID != null)
                    foreach (RegionalVocab rV in regionalVocab)
                    {
                        regVocabLngVal = regVocabLngVal.Replace(rV.MergeName, rV.MergeValue);
                    }
                if (regVocabLngVal.Contains('{') && regVocabLngVal.Contains('}'))
                {
                    regVocabLngVal = regVocabLngVal.Replace("{", "").Replace("}", "");
                }
                return regVocabLngVal;
            }
            else
                return "";
        }
        /// <summary>
        /// The lookup key is the type override (or else the table name), a hyphen and the field
        /// name, such as "Order-Amount". The result starts as the vocabulary-processed value, which
        /// is never null because GetRegionalVocabNA returns "" for null. A rename entry with that
        /// key then replaces it with its FieldName. The method runs synchronously, since it awaits
        /// nothing.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string result = rfd.value;
            string _typeName = "";
            if (rfd.typeOverride == null)
            {
                _typeName = rfd.tableName;
            }
            else
                _typeName = rfd.typeOverride;
            string _ID = _typeName + "-" + rfd.fieldName;
            string regVocabLngVal = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (regVocabLngVal != null)
            {
                result = regVocabLngVal;
            }
            var q = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (q != null)
            {
                result = q.FieldName;
            }
            return result;
        }
        /// <summary>
        /// Uses the same key as GetRenamedFieldNA. It yields "none" only when a matching entry has
        /// IsVisible false, and "block" when there is no entry. The result becomes the wrapper's
        /// CSS display value.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string result = "";
            string _typeName = "";
            if (rfd.typeOverride == null)
            {
                _typeName = rfd.tableName;
            }
            else
                _typeName = rfd.typeOverride;
            string _ID = _typeName + "-" + rfd.fieldName;
            bool isVisible = true;
            var q = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (q != null)
            {
                isVisible = q.IsVisible;
            }
            if (!isVisible)
                return "none";
            else
                return "block";
        }

        /// <summary>
        /// Does nothing unless entityType, renameFields and regionalVocab are all set. In that case
        /// genericTextBoxVis stays null, and the style is rendered as just "display:". It always
        /// returns true, and the resolved genericDropDownsVal becomes the list's placeholder.
        /// </summary>
        public async Task<bool> setValues()
        {

            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfdV = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                this.genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdV);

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
                this.genericDropDownsVal = await GetRenamedFieldNA(rfd);
            }
            return true;
        }

        /// <summary>
        /// Each character is drawn from the 26 letters that start at offset; Random.Next's upper
        /// bound is exclusive, so 'A' gives A–Z and 'a' gives a–z. For example, size 5 with
        /// lowerCase true gives five letters from a–z.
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
        private readonly Random _random = new Random();

        protected override async Task OnParametersSetAsync()
        {
        }

        public async void triggerBinding()
        {
            this.StateHasChanged();
        }
        /// <summary>
        /// Setting shouldRender before StateHasChanged makes sure the new collection is drawn, even
        /// when the last parameter update had blocked rendering.
        /// </summary>
        public async void triggerBinding2(ObservableCollection<TItem> _collection)
        {
            this.DataSource = _collection;
            this.shouldRender = true;
            this.StateHasChanged();
        }
        /// <summary>
        /// The steps run only once. A missing "isConfig" key leaves isConfig false and the width at
        /// its initial value. setValues fills in the label and display, and StateHasChanged then
        /// shows them. FirstRender is set last, so this extra render is not blocked by the value
        /// comparison in OnParametersSet.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    bool _isConfig = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = _isConfig;
                    if (_isConfig)
                    {
                        testS = "calc(100% - 50px)";
                    }
                    else
                        testS = "calc(100%)";

                }
                await setValues();
                this.ObjectReference = DotNetObjectReference.Create(this);
                this.StateHasChanged();
                FirstRender = true;
            }
        }
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// When there is no tooltip, the list is built inside a region so that its own sequence
        /// numbers, starting at 0, do not clash with the wrapper's. In the tooltip branch, it gets
        /// a separate sequence space inside the ChildContent fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.OpenRegion(3);
                BuildDropDownList(builder, "_NNdDDLAss");
                builder.CloseRegion();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                // RandomString runs on every render, so the tooltip gets a fresh ID each time.
                builder.AddAttribute(5, "ID", RandomString(5, true));
                // This selector matches the ID that this branch gives to the inner list.
                builder.AddAttribute(6, "Target", "#doprdownlongnncontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Hover");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    BuildDropDownList(tooltipBuilder, "doprdownlongnncontd");
                }));
                builder.CloseComponent();
            }
            // The edit button appears only when the stored isConfig flag and the canEdit parameter
            // are both true.
            if (isConfig && canEdit)
            {
                builder.OpenComponent<SfButton>(10);
                builder.AddAttribute(11, "Content", "");
                builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editItem));
                builder.AddAttribute(13, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(14, "type", "button");
                builder.AddAttribute(15, "IconCss", "e-icons e-edit-06");
                builder.AddComponentReferenceCapture(16, reference => editBut = (SfButton)reference);
                builder.CloseComponent();
            }
            builder.CloseElement();
            // Defines the glyph content for the e-edit-06 and e-plus icon classes; the edit
            // button's IconCss uses the first one.
            builder.AddMarkupContent(17, "<style>\n    /*.footer {\n        text-indent: 1.2em;\n        display: block;\n        font-size: 15px;\n        line-height: 40px;\n        border-top: 1px solid #e0e0e0;\n    }*/\n\n    .e-edit-06::before {\n        content: '\\e7a3';\n    }\n\n\n    .e-plus::before {\n        content: '\\e7f9';\n    }\n</style>");
        }

        /// <summary>
        /// Builds the list with one of two IDs, depending on the caller. It is bound two ways to
        /// CustomDropDownValue: the list shows the value, and selections come back through the
        /// setter.
        /// </summary>
        private void BuildDropDownList(RenderTreeBuilder builder, string id)
        {
            builder.OpenComponent<SfDropDownList<long, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "ID", id);
            builder.AddAttribute(3, "Enabled", Disabled);
            builder.AddAttribute(4, "AllowFiltering", isAllowFiltering);
            builder.AddAttribute(5, "Readonly", DDreadonly);
            builder.AddAttribute(6, "FilterBarPlaceholder", filterBarPlaceholderOver);
            builder.AddAttribute(7, "Width", testS);
            builder.AddAttribute(8, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(9, "Placeholder", genericDropDownsVal);
            builder.AddAttribute(10, "DataSource", DataSource);
            builder.AddAttribute(11, "Value", CustomDropDownValue);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<long>(this, newValue => CustomDropDownValue = newValue));
            // The ValueExpression tells the list which property it is bound to, as Blazor's form
            // binding expects alongside Value and ValueChanged.
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<long>>)(() => CustomDropDownValue));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)BuildDropDownContent);
            builder.AddComponentReferenceCapture(15, reference => genericDropDowns = (SfDropDownList<long, TItem>)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// The events child connects the list's Blur and Focus to vBluredd and vFocused. The field
        /// settings name the item properties that supply each option's value and text.
        /// </summary>
        private void BuildDropDownContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListEvents<long, TItem>>(0);
            builder.AddAttribute(1, "Blur", EventCallback.Factory.Create<object>(this, new Action(vBluredd)));
            builder.AddAttribute(2, "Focus", EventCallback.Factory.Create<object>(this, new Action(vFocused)));
            builder.CloseComponent();
            builder.OpenComponent<DropDownListFieldSettings>(3);
            builder.AddAttribute(4, "Value", itemValue);
            builder.AddAttribute(5, "Text", itemText);
            builder.CloseComponent();
        }

        /// <summary>
        /// Drops the reference to the items and releases the object reference, if one was created
        /// after the first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSource = null;
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Does the same cleanup as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            DataSource = null;
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
