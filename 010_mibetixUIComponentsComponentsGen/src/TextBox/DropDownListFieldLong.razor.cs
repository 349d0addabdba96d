/*
 * A Blazor component, built by hand in BuildRenderTree, that wraps a Syncfusion drop-down list
 * bound to a nullable long, with an optional hover tooltip and edit button. On first render it
 * reads an "isConfig" flag from local storage to pick the list width, then builds the placeholder
 * text and display style from renameFields and regionalVocab. User selections flow from the
 * drop-down through the CustomDropDownValue setter, which raises both change callbacks. Once first
 * render finishes, OnParametersSet lets a re-render through only when the bound value differs from
 * the last one seen; triggerBinding2 turns rendering back on when it swaps the data source.
 */
using Blazored.LocalStorage;

using Microsoft.JSInterop;

using MatBlazor;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.InPlaceEditor;
using Syncfusion.Blazor.Inputs;


using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Collections.ObjectModel;
using System.Linq.Expressions;


using mibetix.shared.ModelsEx;
using System.Runtime.CompilerServices;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;



using mibetix.shared.Helpers;

using System.Collections;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Both IDisposable and IAsyncDisposable do the same work here: clear DataSource and dispose
    /// ObjectReference.
    /// </summary>
    public class DropDownListFieldLong<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created in the first-render branch of OnAfterRenderAsync and released by DisposeOld,
        /// Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<DropDownListFieldLong<TItem>> ObjectReference;


        SfButton? editBut;

        /// <summary>
        /// Filled by the reference capture in RenderDropDownList, whichever branch (plain or
        /// tooltip) rendered the list.
        /// </summary>
        SfDropDownList<long?, TItem>? genericDropDowns;

        SfCheckBox<bool>? genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }

        [Parameter]
        public Type entityType { get; set; }


        [Parameter]
        public List<RenameField> renameFields { get; set; }
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public Action<string> addCalled { get; set; }
        [Parameter]
        public Action<string> editCalled { get; set; }

        [Parameter]
        public string? entityTypeOverride { get; set; }

        /// <summary>
        /// Fed to the drop-down's Enabled attribute, so the default true leaves the list enabled
        /// and false disables it.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;

        [Parameter]
        public string? itemValue { get; set; }

        [Parameter]
        public string? itemText { get; set; }

        [Parameter]
        public string TTContent { get; set; } = "";

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public bool isAllowFiltering { get; set; }

        [Parameter]
        public string filterBarPlaceholderOver { get; set; }

        [Parameter]
        public bool DDreadonly { get; set; }

        [Parameter]
        public bool showClear { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter] public ObservableCollection<TItem> ? DataSource { get ; set ; }

        /// <summary>
        /// Used as the drop-down Placeholder; setValues overwrites whatever the parent passed with
        /// the renamed or vocabulary-substituted label.
        /// </summary>
        [Parameter]
        public string? genericDropDownsVal { get; set; }
        /// <summary>
        /// Drop-down width; first render replaces it with calc(100%) when local storage holds
        /// isConfig = false, and keeps this value when it is true or the key is absent.
        /// </summary>
        public string testS = "calc(100% - 50px)";
        /// <summary>
        /// Holds "none" or "block" after setValues; until then it is null, so the wrapper's first
        /// render carries style "display:" with no value.
        /// </summary>
        public string? genericTextBoxVis { get; set; }

        private long? _value { get; set; }
        private long? _valueL { get; set; }
        [Parameter]
        public long? CustomDropDownValue
        {
            get => _value;
            set
            {
                // Skipping equal values stops callbacks from firing again when the drop-down or
                // the parent hands back the value already held. A parent setting a new value
                // through the parameter also raises both callbacks.
                if (EqualityComparer<long?>.Default.Equals(value, _value)) return;
                _value = value;

                // The returned tasks are not awaited, so the setter returns before any handler
                // completes.
                CustomDropDownValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// Becomes true only at the end of the first OnAfterRenderAsync; until then OnParametersSet
        /// leaves shouldRender at its initial true.
        /// </summary>
        bool FirstRender { get; set; } = false;
        long? CustomCustDropValuePrev { get; set; } = null;

        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Trace: prev null, value 5 gives true and stores 5; value 5 again gives false. A
                // null value is stored as 0, and null == 0 is false for long?, so a null value
                // always re-enables rendering.
                shouldRender = !(CustomDropDownValue == CustomCustDropValuePrev);
                CustomCustDropValuePrev = CustomDropDownValue ?? 0;
            }

        }

        /// <summary>
        /// Blazor also consults this for StateHasChanged calls after the first render, so
        /// triggerBinding has no visible effect while the flag is false.
        /// </summary>
        protected override bool ShouldRender()
        {

            return shouldRender;
        }

        [Parameter]
        public EventCallback<long?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<long?> CustomDropDownValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }





        protected override async Task OnInitializedAsync()
        {


        }



        /// <summary>
        /// Wired to the edit button's OnClick; it passes an empty string and expects editCalled to
        /// be supplied whenever canEdit is true.
        /// </summary>
        public void editItem(MouseEventArgs args)
        {

            editCalled.Invoke("");

        }

        public Boolean isConfig { get; set; } = false;

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        string genericTextBoxBindVal { get; set; }


        async void vBluredd()
        {
        }

        [Parameter]
        public Action<bool> focussedPassMS { get; set; }
        /// <summary>
        /// Wired to the drop-down's Focus event through RenderDropDownChildContent; focussedPassMS
        /// must be supplied before the list gets focus.
        /// </summary>
        async void vFocused()
        {
            focussedPassMS.Invoke(true);

        }

        /// <summary>
        /// Returns "" for null input. Merge substitutions run only when a "ProfileDataID" entry
        /// exists in AppContext3 (Blazor) or the AppContext2 session, applied in list order. Braces
        /// are then stripped: "{Client} Name" with no profile entry becomes "Client Name".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string returnValue = value;

            if (value != null)
            {

                byte[] outByte = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out outByte);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out outByte);
                }

                // Only whether the entry exists matters below; the decoded text itself is not
                // used.
                string profileSess = outByte == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(outByte));

                if (profileSess != null)
                {
                    foreach (var regVocab in regionalVocab)
                    {
                        returnValue = returnValue.Replace(regVocab.MergeName, regVocab.MergeValue);
                    }

                }

                // Braces are removed only when both kinds are present, so a lone "{" stays in the
                // text.
                if (returnValue.Contains('{') && returnValue.Contains('}'))
                {

                    returnValue = returnValue.Replace("{", "");
                    returnValue = returnValue.Replace("}", "");
                }

                return returnValue;

            }


            return "";
        }

        /// <summary>
        /// Builds the lookup key from typeOverride, or tableName if it is null, plus "-" and
        /// fieldName; table "Order" and field "CustomerId" give "Order-CustomerId". A matching
        /// RenameField's FieldName replaces the vocabulary-substituted default. No awaits occur, so
        /// it completes synchronously.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string returnValue = rfd.value;
            string cCode = "";
            if (rfd.typeOverride == null)
            {
                cCode = rfd.tableName;
            }
            else
            {
                cCode = rfd.typeOverride;
            }
            string _ID = cCode + "-" + rfd.fieldName;

            // Substitution uses the component's regionalVocab parameter, not the list carried in
            // rfd.
            string? returnValueVoc = GetRegionalVocabNA(rfd.value, regionalVocab);

            if (returnValueVoc != null)
            {
                returnValue = returnValueVoc;
            }

            // With duplicate IDs the first entry in renameFields wins.
            var singleValue = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (singleValue != null)
            {

                returnValue = singleValue.FieldName;
            }



            return returnValue;
        }
        /// <summary>
        /// Uses the same key scheme as GetRenamedFieldNA; returns "none" only when a matching entry
        /// has IsVisible false, and "block" when there is no match.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string cCode = "";
            if (rfd.typeOverride == null)
            {
                cCode = rfd.tableName;
            }
            else
            {
                cCode = rfd.typeOverride;
            }
            string _ID = cCode + "-" + rfd.fieldName;
            Boolean returnIsVisible = true;
            var singleValue = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (singleValue != null)
            {

                returnIsVisible = singleValue.IsVisible;
            }
            if (!returnIsVisible)
            {
                return "none";
            }
            return "block";
        }
        /// <summary>
        /// Does nothing unless entityType, renameFields and regionalVocab are all non-null, leaving
        /// the placeholder and display style as they were; the result is always true. The first
        /// render calls it before StateHasChanged so the new values appear on the next render.
        /// </summary>
        public async Task<Boolean> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {


                // tableName always comes from entityType.Name; entityTypeOverride, when set, takes
                // precedence in the key.
                renameFieldData rfdF = new() { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };

                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdF);

                renameFieldDatas rfd = new() { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };



                genericDropDownsVal = await GetRenamedFieldNA(rfd);

            }



            return true;
        }


        #region Random Stuff
        private readonly Random _random = new Random();
        /// <summary>
        /// Random.Next excludes its upper bound, so each character is one of 26 letters starting at
        /// 'A' or 'a'; RandomString(5, true) yields five lowercase letters. The ToLower in the
        /// lowercase path leaves already-lowercase text unchanged.
        /// </summary>
        public string RandomString(int size, Boolean lowerCase = false)
        {
            var builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }

            if (!lowerCase) return builder.ToString();
            return builder.ToString().ToLower();
        }
        #endregion

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        private bool shouldRender = true;

        protected override async Task OnParametersSetAsync()
        {
        }

        [Parameter]
        public bool canEdit { get; set; } = true;
        public async void triggerBinding()
        {
            StateHasChanged();

        }
        
        /// <summary>
        /// Setting shouldRender first is what lets StateHasChanged re-render after OnParametersSet
        /// has switched rendering off. The parent can overwrite DataSource on its next parameter
        /// pass.
        /// </summary>
        public async void triggerBinding2(ObservableCollection<TItem> _collection)
        {
            DataSource = _collection;
            shouldRender = true;
            StateHasChanged();

        }
        /// <summary>
        /// The order matters: width, then labels and visibility, then a render request. FirstRender
        /// is set last, so parameter updates before this point never suppress rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                #region isConfig
                // Without the key, testS keeps its initial calc(100% - 50px).
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var result = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = result;

                    if (result)
                    {
                        testS = "calc(100% - 50px)";
                    }
                    else
                    {
                        testS = "calc(100%)";
                    }
                }
                #endregion

                await setValues();


                ObjectReference = DotNetObjectReference.Create(this);
                // Needed because width, placeholder and display style changed after the first
                // render; shouldRender is still true here.
                StateHasChanged();
                FirstRender = true;


            }
        }

        /// <summary>
        /// Releases only the object reference and leaves DataSource as it is.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// A wrapper div whose display comes from genericTextBoxVis holds the drop-down, either
        /// directly or inside an SfTooltip, followed by the edit button when canEdit is true. A
        /// style block is emitted after the div as its sibling.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            // Only the exact empty string takes the plain branch; a null TTContent goes to the
            // tooltip branch.
            if (TTContent == "")
            {
                RenderDropDownList(builder, 3, "_NNdDDLAssLong");
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                // A new random ID is generated on every render.
                builder.AddAttribute(5, "ID", RandomString(5, true));
                builder.AddAttribute(6, "Target", "#dropdownlongcontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Hover");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    // This ID must match the tooltip's Target selector "#dropdownlongcontd" for
                    // hover to attach.
                    RenderDropDownList(tooltipBuilder, 0, "dropdownlongcontd");
                }));
                builder.CloseComponent();
            }

            if (canEdit)
            {
                builder.OpenComponent<SfButton>(10);
                builder.AddAttribute(11, "Content", "");
                builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editItem));
                builder.AddAttribute(13, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(14, "type", "button");
                builder.AddAttribute(15, "IconCss", "e-icons e-edit-06");
                builder.AddComponentReferenceCapture(16, value => editBut = (SfButton)value);
                builder.CloseComponent();
            }

            builder.CloseElement();

            // Defines the icon glyphs for the e-edit-06 class used by the edit button and for an
            // e-plus class.
            builder.AddMarkupContent(17, "<style>\n    /*.footer {\n        text-indent: 1.2em;\n        display: block;\n        font-size: 15px;\n        line-height: 40px;\n        border-top: 1px solid #e0e0e0;\n    }*/\n\n    .e-edit-06::before {\n        content: '\\e7a3';\n    }\n\n\n    .e-plus::before {\n        content: '\\e7f9';\n    }\n</style>");
        }

        /// <summary>
        /// OpenRegion scopes the inner sequence numbers, so the caller can place the list at
        /// sequence 3 in the div or 0 inside the tooltip while its attributes keep the same
        /// numbering.
        /// </summary>
        private void RenderDropDownList(RenderTreeBuilder builder, int sequence, string id)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<long?, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "AllowFiltering", isAllowFiltering);
            builder.AddAttribute(3, "ID", id);
            builder.AddAttribute(4, "Enabled", Disabled);
            builder.AddAttribute(5, "ShowClearButton", showClear);
            builder.AddAttribute(6, "Readonly", DDreadonly);
            builder.AddAttribute(7, "FilterBarPlaceholder", filterBarPlaceholderOver);
            builder.AddAttribute(8, "Width", testS);
            builder.AddAttribute(9, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(10, "Placeholder", genericDropDownsVal);
            builder.AddAttribute(11, "DataSource", DataSource);
            // Value, ValueChanged and ValueExpression together form Blazor's two-way binding; a
            // user selection runs the CustomDropDownValue setter and so raises both parent
            // callbacks.
            builder.AddAttribute(12, "Value", CustomDropDownValue);
            builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<long?>(this, (long? newValue) => CustomDropDownValue = newValue));
            builder.AddAttribute(14, "ValueExpression", (Expression<Func<long?>>)(() => CustomDropDownValue));
            builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderDropDownChildContent);
            builder.AddComponentReferenceCapture(16, value => genericDropDowns = (SfDropDownList<long?, TItem>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Supplies the list's event hooks, the itemValue/itemText field mapping into TItem, and
        /// the text shown when DataSource has no rows.
        /// </summary>
        private void RenderDropDownChildContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListEvents<long?, TItem>>(0);
            builder.AddAttribute(1, "Blur", EventCallback.Factory.Create<object>(this, new System.Action(vBluredd)));
            builder.AddAttribute(2, "Focus", EventCallback.Factory.Create<object>(this, new System.Action(vFocused)));
            builder.CloseComponent();

            builder.OpenComponent<DropDownListFieldSettings>(3);
            builder.AddAttribute(4, "Value", itemValue);
            builder.AddAttribute(5, "Text", itemText);
            builder.CloseComponent();

            builder.OpenComponent<DropDownListTemplates<TItem>>(6);
            builder.AddAttribute(7, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.AddMarkupContent(0, "<span class='norecord'>No Records Returned</span>");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// No awaits occur; clearing DataSource drops the component's hold on the parent's
        /// collection.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSource = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
           

        }

        /// <summary>
        /// Same cleanup as DisposeAsync, declared async void with nothing awaited, so it runs
        /// synchronously.
        /// </summary>
        public async void Dispose()
        {
            DataSource = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
           

        }




    }
}
