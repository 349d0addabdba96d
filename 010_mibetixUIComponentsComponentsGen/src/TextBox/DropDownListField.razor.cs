/*
 * A generic Blazor dropdown that wraps a Syncfusion SfDropDownList of nullable int values over an
 * ObservableCollection of TItem, with an optional hover tooltip and an edit button. On its first
 * render it reads "isConfig" from local storage to pick the dropdown width and whether to show the
 * edit button. It then derives the placeholder text and visibility from the renameFields and
 * regionalVocab lists. Selection flows from the inner dropdown into CustomDropDownValue, which
 * raises both bound change callbacks, and onValueChange also passes the value to the CValueChanged
 * action. After that first pass, OnParametersSet lets the component re-render only when the value
 * or overrideConfig changes, while triggerBinding2 forces a render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text;
using mibetix.shared.ModelsCore;
using System.Linq;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System;
using System.Threading.Tasks;
using mibetix.Global;
using Syncfusion.Blazor.Calendars;
using System.Linq.Expressions;
using Syncfusion.Blazor.Inputs;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class DropDownListField<TItem> : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created once at the end of the first render and released by Dispose, DisposeAsync or
        /// DisposeOld; the null check in those methods covers disposal before any render.
        /// </summary>
        DotNetObjectReference<DropDownListField<TItem>> ObjectReference;
        /* Set Parameters */
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient? _httpClient { get; set; }
        [Parameter]
        public Type entityType { get; set; }
        [Parameter]
        public string ids { get; set; } = "_typepoptemp";
        [Parameter]
        public bool Disabled { get; set; } = true;
        [Parameter]
        public string TTContent { get; set; } = "";
        /// <summary>
        /// CSS width handed to the dropdown; the 50px reduction leaves room beside it for the edit
        /// button, and OnAfterRenderAsync picks the final value.
        /// </summary>
        public string testS = "calc(100% - 50px)";

        [Parameter]
        public List<RenameField> renameFields { get; set; }
        /// <summary>
        /// Initialised here so the Clear calls in both dispose methods never meet a null list.
        /// </summary>
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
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

        [Parameter]
        public Action<int?> CValueChanged { get; set; }

        [Parameter]
        public bool DDreadonly { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public bool canEdit { get; set; } = true;

        [Parameter]
        public bool? overrideConfig { get; set; } = false;

        [Parameter]
        public bool showClear { get; set; }
        /* Property Declaration */

        SfButton editBut;

        /// <summary>
        /// Returned by ShouldRender; it stays true until FirstRender is set, then OnParametersSet
        /// recomputes it on each parameter update.
        /// </summary>
        private bool shouldRender = true;

        /// <summary>
        /// Filled by the component reference capture in RenderDropDown, so it is null until the
        /// dropdown has rendered once; refreshDataSource depends on it.
        /// </summary>
        SfDropDownList<int?, TItem> genericDropDowns;

        SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        /// <summary>
        /// Placeholder text for the dropdown; setValues sets it from defaultNameOfString after
        /// regional vocabulary and rename rules are applied.
        /// </summary>
        public string genericDropDownsVal { get; set; } = null;

        /// <summary>
        /// CSS display value ("block" or "none") for the wrapper div; until setValues runs it is
        /// null and the style renders as "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }

        private int? _value { get; set; }
        private long? _valueL { get; set; }
        /// <summary>
        /// Two-way bound value; the dropdown's ValueChanged callback writes here, so each user
        /// selection runs this setter.
        /// </summary>
        [Parameter]
        public int? CustomDropDownValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Setting the same value again returns early, so neither callback fires twice for
                // one selection or for parameter echoes coming back from the parent.
                if (EqualityComparer<int?>.Default.Equals(value, _value)) return;

                _value = value;
                // Both callbacks start without being awaited, so the setter returns before the
                // parent handlers have finished.
                CustomDropDownValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public ObservableCollection<TItem> DataSource {
            get;
            set;
        }
        /// <summary>
        /// Set only at the end of the first OnAfterRenderAsync pass, which keeps the
        /// render-skipping logic in OnParametersSet off until initial setup is done.
        /// </summary>
        bool FirstRender { get; set; }
        /*Methods*/

        int? CustomCustDropValuePrev { get; set; }
        bool? overrideConfigPrev { get; set; }
        /// <summary>
        /// Compares the incoming value and overrideConfig with the ones seen on the previous
        /// parameter update to decide whether to re-render.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // For example, if the value stays 5 and overrideConfig stays false, shouldRender
                // becomes false and the parent's re-render skips this component.
                this.shouldRender = !(CustomDropDownValue == CustomCustDropValuePrev && overrideConfig == overrideConfigPrev);
                // The stored previous values are the GetValueOrDefault forms, so a null
                // overrideConfig is remembered as false and a null value as 0.
                overrideConfigPrev = overrideConfig.GetValueOrDefault();
                CustomCustDropValuePrev = CustomDropDownValue.GetValueOrDefault();
            }

        }
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<int?> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<int?> CustomDropDownValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator? fluentValidator { get; set; }

        [Parameter]
        public bool isEstimate { get; set; }



        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Handle genericDropDowns value change.
        /// </summary>
        /// <param name="args"></param>
        private async void onValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, TItem> args)
        {
            // Passes the current bound value to the CValueChanged action, cast to int when set and
            // as null when cleared; nothing is sent if no action was supplied.
            if (CustomDropDownValue != null)
            {
                if (CValueChanged != null)
                {
                    CValueChanged((int)CustomDropDownValue);
                }
            }
            else
            {
                if (CValueChanged != null)
                {
                    CValueChanged(null);
                }
            }
        }
        /// <summary>
        /// The event arguments are ignored, and editCalled always receives an empty string.
        /// </summary>
        public void editItem(MouseEventArgs args)
        {
            editCalled?.Invoke("");
        }

        public bool isConfig { get; set; }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        private string genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {
        }


        [Parameter]
        public Action<bool> focussedPassMS { get; set; }
        /// <summary>
        /// Only reports focus, always with true; the blur handler wired next to it does nothing.
        /// </summary>
        private async void vFocused()
        {
            focussedPassMS?.Invoke(true);
        }


        /// <summary>
        /// Awaits genericDropDowns, so it must not run before the first render has captured that
        /// reference.
        /// </summary>
        public async void refreshDataSource()
        {
            await genericDropDowns.RefreshDataAsync();
        }

        /* Methods */
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            // Returns an empty string for null input; otherwise it applies vocabulary
            // substitutions and then strips braces.
            var temp = value;
            if (temp != null)
            {
                // The session or app-context lookup below overwrites this buffer; substitution
                // runs only when a "ProfileDataID" entry yields non-null bytes.
                byte[] valueBytes = new byte[500];
                // The Blazor app context and the ASP.NET session are two separate sources for the
                // same "ProfileDataID" key.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out valueBytes);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out valueBytes);
                }
                if (valueBytes != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(valueBytes)) != null)
                {
                    // Each MergeName is replaced in list order, so a later entry can act on text
                    // an earlier entry inserted.
                    foreach (var rm in regionalVocab)
                    {
                        temp = temp.Replace(rm.MergeName, rm.MergeValue);
                    }
                }
                // Braces are removed only when the text contains both; for example, "{Client}"
                // with a vocab entry mapping Client to Customer becomes "{Customer}" and then
                // "Customer".
                if (temp.Contains('{') && temp.Contains('}'))
                {
                    temp = temp.Replace("{", "").Replace("}", "");
                }
                return temp;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Produces display text for a field: first the regional vocabulary result for rfd.value,
        /// then a matching rename rule's FieldName, which takes precedence if one exists.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string data_new = rfd.value;
            string _tableName_ = "";
            if (rfd.typeOverride == null)
            {
                _tableName_ = rfd.tableName;
            }
            else
            {
                _tableName_ = rfd.typeOverride;
            }
            // The rename key is table and field joined by a dash; for example, typeOverride null,
            // tableName "Order" and fieldName "StatusId" give "Order-StatusId".
            string _ID = _tableName_ + "-" + rfd.fieldName;
            string data2 = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (data2 != null) data_new = data2;
            // FirstOrDefault uses the first rule with that ID, so later duplicates are ignored.
            var rnf = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rnf != null)
            {
                data_new = rnf.FieldName;
            }
            return data_new;
        }

        /// <summary>
        /// Maps a rename rule's IsVisible flag to a CSS display value built from the same
        /// table-field key; without a matching rule the field stays visible.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string data_new = "";
            if (rfd.typeOverride == null)
            {
                data_new = rfd.tableName;
            }
            else
            {
                data_new = rfd.typeOverride;
            }
            string _ID = data_new + "-" + rfd.fieldName;
            bool _show = true;
            var rnf = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rnf != null)
            {
                _show = rnf.IsVisible;
            }
            if (_show == false) return "none";
            return "block";
        }

        /// <summary>
        /// Computes the wrapper visibility and the placeholder text; it is called once from the
        /// first OnAfterRenderAsync pass, and StateHasChanged follows it there.
        /// </summary>
        public async Task<bool> setValues()
        {
            // When entityType, renameFields or regionalVocab is missing, nothing is set: the
            // placeholder stays null and the display style stays empty.
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfd = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                // The visibility lookup uses entityTypeOverride when it is given and
                // entityType.Name otherwise.
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);

                renameFieldDatas rfd2 = new renameFieldDatas()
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
                // Uses the same table-field key as above, but the starting text is
                // defaultNameOfString, not nameOfString.
                genericDropDownsVal = await GetRenamedFieldNA(rfd2);
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            var check = entityType;
        }

        /// <summary>
        /// Builds size random letters from one case; it is used for a fresh tooltip ID on every
        /// render.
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
                // Random.Next excludes its upper bound, so offset + 26 yields exactly 26 letters;
                // for 'a' (97) the range is 97 to 122.
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }
        private readonly Random _random = new Random();

        public async void triggerBinding()
        {
            StateHasChanged();
        }
        /// <summary>
        /// Replaces the data source and sets shouldRender, so this render happens even if
        /// OnParametersSet had turned rendering off.
        /// </summary>
        public async void triggerBinding2(ObservableCollection<TItem> _collection)
        {
            DataSource = _collection;
            shouldRender = true;
            StateHasChanged();
        }

        /// <summary>
        /// Runs the setup that needs JS interop, so it waits until after the first render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The local storage value decides config mode; with the key missing, only
                // overrideConfig decides the width.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var isConfig2 = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = isConfig2;
                    if (isConfig2)
                    {
                        // In config mode the edit button is shown, so the dropdown gives up 50px
                        // for it.
                        testS = "calc(100% - 50px)";
                    }
                    else
                    {
                        if (overrideConfig == true)
                        {
                            testS = "calc(100% - 50px)";
                        }
                        else
                        {
                            testS = "calc(100%)";
                        }
                    }
                }
                else
                {
                    if (overrideConfig == true)
                    {
                        testS = "calc(100% - 50px)";
                    }
                    else
                    {
                        testS = "calc(100%)";
                    }
                }



                // Created here on every first render and released by the dispose methods.
                ObjectReference = DotNetObjectReference.Create(this);
                // Placeholder and visibility are computed only after the first render, so that
                // render shows neither; StateHasChanged then shows them.
                await setValues();
                StateHasChanged();
                // Set last so OnParametersSet starts comparing only after setup; the
                // previous-value fields are still unset at that point.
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

        /* Layout */
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            // genericTextBoxVis hides or shows the whole block, including the dropdown and the
            // edit button.
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            // With no tooltip text the dropdown is given the caller's ids; otherwise it is wrapped
            // in a tooltip.
            if (TTContent == "")
            {
                builder.OpenRegion(3);
                RenderDropDown(builder, ids);
                builder.CloseRegion();
            }
            else
            {
                builder.OpenComponent<SfTooltip>(4);
                builder.AddAttribute(5, "ID", RandomString(5, true));
                // The tooltip finds its target by this fixed ID, which is why the dropdown inside
                // is given the same "dropdownlistcontd" ID and not ids.
                builder.AddAttribute(6, "Target", "#dropdownlistcontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Hover");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    RenderDropDown(tooltipBuilder, "dropdownlistcontd");
                }));
                builder.CloseComponent();
            }

            // The edit button appears in config mode unless canEdit is false; overrideConfig below
            // adds one independently of config mode.
            if (isConfig && canEdit)
            {
                builder.OpenRegion(10);
                RenderEditButton(builder);
                builder.CloseRegion();
            }

            if (overrideConfig == true)
            {
                builder.OpenRegion(11);
                RenderEditButton(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();

            // Style rules that set the icon glyphs for the e-edit-06 class used by the edit button
            // and for the e-plus class.
            builder.AddMarkupContent(12,
                "<style>\n" +
                "    .e-edit-06::before {\n" +
                "        content: '\\e7a3';\n" +
                "    }\n\n" +
                "    .e-plus::before {\n" +
                "        content: '\\e7f9';\n" +
                "    }\n" +
                "</style>");
        }

        /// <summary>
        /// Shared by both branches of BuildRenderTree; sequence numbers start at 0 because each
        /// call sits in its own region or child fragment.
        /// </summary>
        private void RenderDropDown(RenderTreeBuilder builder, string dropDownId)
        {
            builder.OpenComponent<SfDropDownList<int?, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "ID", dropDownId);
            builder.AddAttribute(3, "AllowFiltering", isAllowFiltering);
            builder.AddAttribute(4, "Readonly", DDreadonly);
            // The Enabled attribute takes the Disabled parameter as it is, so the default of true
            // leaves the dropdown enabled.
            builder.AddAttribute(5, "Enabled", Disabled);
            builder.AddAttribute(6, "ShowClearButton", showClear);
            builder.AddAttribute(7, "FilterBarPlaceholder", filterBarPlaceholderOver);
            // testS keeps its initial reduced width until the first OnAfterRenderAsync pass has
            // finished.
            builder.AddAttribute(8, "Width", testS);
            builder.AddAttribute(9, "FloatLabelType", FloatLabelType.Auto);
            // Shown as a floating label because FloatLabelType is Auto.
            builder.AddAttribute(10, "Placeholder", genericDropDownsVal);
            builder.AddAttribute(11, "DataSource", DataSource);
            builder.AddAttribute(12, "Value", CustomDropDownValue);
            // Writing to the property runs its setter, which skips unchanged values and raises
            // both change callbacks.
            builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<int?>(this, selected => CustomDropDownValue = selected));
            // Gives the dropdown an expression for the bound property, which Blazor form binding
            // uses to identify the field.
            builder.AddAttribute(14, "ValueExpression", (Expression<Func<int?>>)(() => CustomDropDownValue));
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // Connects the dropdown's blur, focus and change events to this component's
                // handlers.
                childBuilder.OpenComponent<DropDownListEvents<int?, TItem>>(16);
                childBuilder.AddAttribute(17, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                childBuilder.AddAttribute(18, "Focus", EventCallback.Factory.Create<object>(this, vFocused));
                childBuilder.AddAttribute(19, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, TItem>>(this, onValueChange));
                childBuilder.CloseComponent();

                // Tells the dropdown which TItem properties hold the value and the display text.
                childBuilder.OpenComponent<DropDownListFieldSettings>(20);
                childBuilder.AddAttribute(21, "Value", itemValue);
                childBuilder.AddAttribute(22, "Text", itemText);
                childBuilder.CloseComponent();
            }));
            // Keeps the latest instance so refreshDataSource can call it.
            builder.AddComponentReferenceCapture(23, reference => genericDropDowns = (SfDropDownList<int?, TItem>)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Icon-only button with empty Content; a click goes through editItem to editCalled.
        /// </summary>
        private void RenderEditButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "Content", "");
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editItem));
            builder.AddAttribute(3, "IconPosition", IconPosition.Left);
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "IconCss", "e-icons e-edit-06");
            // The captured reference is stored but is not read anywhere in this class.
            builder.AddComponentReferenceCapture(6, reference => editBut = (SfButton)reference);
            builder.CloseComponent();
        }

        #region Dispose Function 
        /// <summary>
        /// Drops the data source reference, clears renameFieldsPrev and releases the object
        /// reference created on first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSource = null;
            renameFieldsPrev.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Repeats DisposeAsync's steps synchronously for callers that dispose through IDisposable.
        /// </summary>
        public async void Dispose()
        {
            DataSource = null;
            renameFieldsPrev.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion
    }
}
