/*
 * Renders a filterable Syncfusion drop-down list for choosing a CustomFormDetails record by its
 * Guid FormID, optionally wrapped in a hover tooltip. Search text typed into the list goes through
 * CCFilter to getDComboBoxData, which queries /GetCustomForms only when pageData is an
 * Assets_Types or Assets_SubTypes and hands the results back to the picker. Setting
 * CustomFormDropValue to a new id starts a background fetch from /GetCustomFormAsync, and the form
 * that comes back replaces the list so the chosen id can be shown. After the first render,
 * setValues works out the placeholder and display style from renameFields and regionalVocab. From
 * then on OnParametersSet compares the bound value with the last one seen to decide whether a
 * parameter update re-renders.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Lists;
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using System.Net.Http;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.Data;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class CustomFormDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }


        [Parameter]
        public object pageData { get; set; }


        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public Action<Guid?> CValueChanged { get; set; }


        [Parameter]
        public List<CustomFormDetails> DataSource
        {
            // ToList returns a new list on every read, so editing the returned list does not
            // change DataSourceObs.
            get { return DataSourceObs.ToList(); }
            // A null parameter is ignored, so the current collection stays in place.
            set { if (value != null) DataSourceObs = new ObservableCollection<CustomFormDetails>(value); }
        }
        /// <summary>
        /// Holds "none" or "block" once setValues has run and feeds the wrapper div's display
        /// style; before that it is null and the style is just "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }



        private Guid? _value { get; set; }
        [Parameter]
        public Guid? CustomFormDropValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Repeated sets of the same id return here, so there is no second fetch and no
                // duplicate change callbacks, even when the picker echoes the value back.
                if (EqualityComparer<Guid?>.Default.Equals(value, _value))
                {
                    return;
                }
                if (value.HasValue)
                {
                    // Not awaited, because a property setter cannot await.
                    httpService.setTokenNA();
                    CancellationToken cancellationToken = new CancellationToken();
                    // ReferenceHandler.Preserve reads $id/$ref metadata, and with case-insensitive
                    // matching off the JSON names must match the property casing exactly.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // The form is fetched without blocking. Once it arrives it becomes the only
                    // item in the list, which lets the drop-down find and show the selected id
                    // even if no search has been run.
                    _ = ShowFetchedFormAsync(_httpClient.GetFromJsonAsync<CustomFormDetails>("/GetCustomFormAsync?formID=" + value.Value.ToString(), options, cancellationToken));
                }
                // Assigned right after the fetch starts, so both callbacks get the new id before
                // the form arrives.
                _value = value;
                this.CustomFormDropValueChanged.InvokeAsync(value);
                this.ValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// If the fetch throws, the exception is raised at the await before the list is touched,
        /// and it stays in the discarded task. On success the list is emptied first, so it always
        /// ends with exactly the fetched form.
        /// </summary>
        private async Task ShowFetchedFormAsync(Task<CustomFormDetails> fetch)
        {
            CustomFormDetails ele = await fetch;
            if (DataSourceObs == null)
            {
                this.DataSourceObs = new ObservableCollection<CustomFormDetails>();
            }
            else
            {
                this.DataSourceObs.Clear();
            }
            if (this.DataSourceObs != null && this.DataSourceObs.Count == 0)
            {
                this.DataSourceObs.Add(ele);
            }
            // Forces ShouldRender to allow this render even if the last parameter update had
            // turned rendering off. InvokeAsync is used because the continuation may not run on
            // the renderer's dispatcher.
            shouldRender = true;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Holds the value from the last parameter update, with null stored as Guid.Empty. A null
        /// value therefore never equals it, and every update while nothing is selected allows a
        /// render.
        /// </summary>
        Guid? CustomCustDropValuePrev { get; set; } = null;

        public List<RenameField> renameFieldsPrev { get; set; }

        /// <summary>
        /// Set only at the end of the first OnAfterRenderAsync. Until then OnParametersSet leaves
        /// shouldRender at true.
        /// </summary>
        private bool FirstRender { get; set; } = false;

        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Example: the previous value is X and the new value is X, so this gives false and
                // the update does not re-render. A change from X to Y gives true.
                shouldRender = CustomFormDropValue != CustomCustDropValuePrev;
                CustomCustDropValuePrev = CustomFormDropValue.HasValue ? CustomFormDropValue : Guid.Empty;
            }
        }

        /// <summary>
        /// Also gates StateHasChanged, so code that must repaint sets shouldRender to true first.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<Guid?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<Guid?> CustomFormDropValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }
        /// <summary>
        /// Closes the popup and shows a spinner while the search runs, then reopens the popup.
        /// </summary>
        private async void searchCombo(FilteringEventArgs args)
        {
            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinnerAsync();
            List<CustomFormDetails> stringObject = await getDComboBoxData(args.Text);
            await genericJobPicker.HideSpinnerAsync();
            await genericJobPicker.ShowPopup();
        }
        /// <summary>
        /// Runs the same lookup with an empty search string, so the query parameter is sent empty.
        /// </summary>
        private async Task searchDD()
        {
            string test = "";

            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinner();

            List<CustomFormDetails> stringObject = await getDComboBoxData(test);

            await genericJobPicker.HideSpinner();

            await Task.Delay(200);
            StateHasChanged();

            await genericJobPicker.ShowPopup();
        }

        /// <summary>
        /// PreventDefaultAction stops the picker's own client-side filtering, so the items shown
        /// come from the server. When the lookup is busy, fails or pageData is another type, null
        /// is passed to FilterAsync.
        /// </summary>
        private async Task CCFilter(FilteringEventArgs args)
        {
            string query = args.Text;
            args.PreventDefaultAction = true;
            if (query != null)
            {
                List<CustomFormDetails> itemw = await getDComboBoxData(query);

                await genericJobPicker.FilterAsync(itemw, null, null);
            }
        }
        /// <summary>
        /// Clears the Customer on pageData read as Customers_Contacts, then repaints.
        /// </summary>
        private async void clearSel(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            (pageData as Customers_Contacts).Customer = null;
            StateHasChanged();
        }
        /// <summary>
        /// Builds a random run of letters. Random.Next excludes its upper bound, so offset + 26
        /// gives 'A'–'Z', or 'a'–'z' when lowerCase is set. Example: size 5 with lowerCase gives
        /// five letters from a to z.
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
            const int lettersOffset = 26; // A...Z or a..z: length = 26  

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }
        private readonly Random _random = new Random();

        private async void searchComboD(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await searchDD();
        }
        private Type models = typeof(CustomFormDetails);
        /// <summary>
        /// The isSearching flag makes a call that arrives while another is still running return
        /// null straight away instead of sending a second request. Both matched pageData types send
        /// the same request, and any other type gets null.
        /// </summary>
        private async Task<List<CustomFormDetails>> getDComboBoxData(string argst)
        {
            try
            {
                if (isSearching == false)
                { isSearching = true; }
                else
                {
                    return null;
                }
                // A null pageData throws here. The catch below clears isSearching and returns
                // null.
                if (pageData.GetType() == typeof(Assets_Types))
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // EscapeDataString turns "a&b" into "a%26b", so the text cannot start another
                    // query parameter. A null search is sent as "".
                    var output = await _httpClient.GetFromJsonAsync<List<CustomFormDetails>>("/GetCustomForms?searchStringUsed=" + Uri.EscapeDataString(argst ?? ""), options, cancellationToken);

                    isSearching = false;
                    return output;
                }
                if (pageData.GetType() == typeof(Assets_SubTypes))
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    var output = await _httpClient.GetFromJsonAsync<List<CustomFormDetails>>("/GetCustomForms?searchStringUsed=" + Uri.EscapeDataString(argst ?? ""), options, cancellationToken);

                    isSearching = false;
                    return output;
                }
            }
            catch (Exception ex)
            {
                isSearching = false;
                return null;
            }
            return null;
        }
        private async void CCBlur(object args)
        {
        }

        /// <summary>
        /// When the selection is cleared on a tempTS page, its selAI is reset. It then reports
        /// CustomFormDropValue, which is the property's current value and not args.Value, to both
        /// CValueChanged and CustomFormDropValueChanged.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<Guid?, CustomFormDetails> args)
        {
            if (args.Value != null)
            {
                if (pageData != null && pageData.GetType() == typeof(Assets_Types))
                {
                }
                else
                {
                    if (pageData != null && pageData.GetType() == typeof(Assets_SubTypes))
                    {
                    }
                }
            }
            else
            {
                if (pageData != null && pageData.GetType() == typeof(Customers_Contacts))
                {
                }
                else
                {
                    if (pageData != null && pageData.GetType() == typeof(tempTS))
                    {
                        (pageData as tempTS).selAI = null;
                    }
                }
            }
            if (CustomFormDropValue.HasValue)
            {
                CValueChanged?.Invoke(CustomFormDropValue.Value);
            }
            else
            {
                CValueChanged?.Invoke(null);
            }
            await CustomFormDropValueChanged.InvokeAsync(CustomFormDropValue);
        }
        private async void vBluredd()
        {
        }

        [Parameter]
        public bool Disabled { get; set; } = true;

        /// <summary>
        /// The collection bound to the picker. The DataSource setter and triggerBinding2 replace
        /// it, ShowFetchedFormAsync empties and refills it, and disposal sets it to null.
        /// </summary>
        public ObservableCollection<CustomFormDetails> DataSourceObs { get; set; } = new ObservableCollection<CustomFormDetails>();

        [Parameter]
        public string genericPickerVal { get; set; } = "Job";
        /// <summary>
        /// Filled by the reference capture during rendering, so it stays null until the picker has
        /// rendered once.
        /// </summary>
        private SfDropDownList<Guid?, CustomFormDetails> genericJobPicker;
        private SfCheckBox<bool> genericCheckBox;

        /// <summary>
        /// Merge values are applied only when a ProfileDataID is found in the Blazor context or the
        /// session, each MergeName being replaced in list order. Example: "{Job} Type" with a
        /// MergeName "{Job}" and MergeValue "Task" gives "Task Type". With no profile id the braces
        /// are stripped instead, giving "Job Type". A null value returns "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string output = value;
            if (output != null)
            {
                Byte[] sessioninfo = new Byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out sessioninfo);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out sessioninfo);
                }
                var ProfileDataID = sessioninfo != null ? Convert.ToString(Encoding.UTF8.GetString(sessioninfo)) : null;
                if (ProfileDataID != null)
                {
                    foreach (var rv in regionalVocab)
                    {
                        output = output.Replace(rv.MergeName, rv.MergeValue);
                    }
                }
                // Braces are removed only when both kinds are present, so "{Job" stays as it is.
                if (output.Contains('{') && output.Contains('}'))
                {
                    output = output.Replace("{", "").Replace("}", "");
                }
                return output;
            }
            return "";
        }
        /// <summary>
        /// The lookup key is "&lt;typeOverride or tableName&gt;-&lt;fieldName&gt;". Example:
        /// "Assets_Types-FormID". GetRegionalVocabNA never returns null, so its result always
        /// replaces the value, and a matching rename entry's FieldName then takes precedence over
        /// it.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string temp = rfd.value;
            string _tableName = "";
            if (rfd.typeOverride == null)
            {
                _tableName = rfd.tableName;
            }
            else
            {
                _tableName = rfd.typeOverride;
            }
            string _ID = _tableName + "-" + rfd.fieldName;
            string temp2 = GetRegionalVocabNA(rfd.value, this.regionalVocab);
            if (temp2 != null)
            {
                temp = temp2;
            }
            var tempR = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (tempR != null)
            {
                temp = tempR.FieldName;
            }
            return temp;
        }
        /// <summary>
        /// Builds the same key as GetRenamedFieldNA and returns "none" only when a matching entry
        /// has IsVisible false. With no entry it returns "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string _tableName = "";
            if (rfd.typeOverride == null)
            {
                _tableName = rfd.tableName;
            }
            else
            {
                _tableName = rfd.typeOverride;
            }
            string _ID = _tableName + "-" + rfd.fieldName;
            bool _vis = true;
            var temp = this.renameFields.FirstOrDefault(x => x.ID == _ID);
            if (temp != null)
            {
                _vis = temp.IsVisible;
            }
            if (_vis == false)
            {
                return "none";
            }
            return "block";
        }


        /// <summary>
        /// Runs only when entityType, renameFields and regionalVocab are all set, and otherwise
        /// leaves the visibility and placeholder as they are. It returns true in both cases.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (this.entityType != null && this.renameFields != null && this.regionalVocab != null && this.renameFields != null)
            {
                var rfdata = new renameFieldData()
                {
                    renameFields = this.renameFields,
                    fieldName = this.nameOfString,
                    entType = this.entityType,
                    typeOverride = this.entityTypeOverride,
                    tableName = this.entityType.Name
                };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdata);
                var rfdata2 = new renameFieldDatas()
                {
                    value = this.defaultNameOfString,
                    renameFields = this.renameFields,
                    regionalVocab = this.regionalVocab,
                    fieldName = this.nameOfString,
                    typeName = this.entityType.Name,
                    typeOverride = this.entityTypeOverride,
                    tableName = this.entityType.Name,
                    entType = this.entityType
                };
                genericPickerVal = await GetRenamedFieldNA(rfdata2);
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        private DotNetObjectReference<CustomFormDropDownListField> ObjectReference;

        /// <summary>
        /// Fills in the label and visibility after the first render, then repaints; shouldRender is
        /// still true at this point, so the repaint goes through. FirstRender is set last, so the
        /// value comparison in OnParametersSet starts only after this.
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
        public ValidationMessageStore ValidationMessageStore;
        /// <summary>
        /// Lets a parent swap in a new list. StateHasChanged throws InvalidOperationException when
        /// called off the renderer's dispatcher, so the call is retried through InvokeAsync.
        /// </summary>
        public async Task<bool> triggerBinding2(ObservableCollection<CustomFormDetails> _collection)
        {
            this.DataSourceObs = _collection;
            shouldRender = true;
            try
            {
                StateHasChanged();
            }
            catch (Exception ex)
            {
                _ = ex;
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }
            return true;
        }


        bool isSearching = false;

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed constants so the diff can match nodes between renders. An
        /// empty TTContent renders the picker alone, with ID "_jobDDs". Any other value, including
        /// null, wraps the picker without an ID in a hover tooltip aimed at "#jobdropdowncontd".
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                builder.AddContent(3, BuildPicker(true));
            }
            else
            {
                builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(4);
                // A new random ID is generated on every render.
                builder.AddAttribute(5, "ID", RandomString(5, true));
                builder.AddAttribute(6, "Target", "#jobdropdowncontd");
                builder.AddAttribute(7, "Content", TTContent);
                builder.AddAttribute(8, "OpensOn", "Hover");
                builder.AddAttribute(9, "ChildContent", BuildPicker(false));
                builder.CloseComponent();
            }
            builder.CloseElement();
            // The style block sits outside the div and is emitted on every render.
            builder.AddMarkupContent(10, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Binds the picker two-way to CustomFormDropValue, with ValueExpression providing the
        /// field identity for form validation. Text and Value both map to FormID, so the text shown
        /// is the id itself.
        /// </summary>
        private RenderFragment BuildPicker(bool withId) => builder =>
        {
            builder.OpenComponent<SfDropDownList<Guid?, CustomFormDetails>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "Width", "calc(100%)");
            if (withId)
            {
                builder.AddAttribute(3, "ID", "_jobDDs");
            }
            builder.AddAttribute(4, "CssClass", "e-multi-column");
            builder.AddAttribute(5, "ShowClearButton", true);
            builder.AddAttribute(6, "Enabled", Disabled);
            builder.AddAttribute(7, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(8, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(9, "Placeholder", genericPickerVal);
            builder.AddAttribute(10, "AllowFiltering", true);
            builder.AddAttribute(11, "PopupHeight", "400px");
            builder.AddAttribute(12, "DataSource", DataSourceObs);
            builder.AddAttribute(13, "Value", CustomFormDropValue);
            // Each selection goes through the property setter. Example: picking id X fetches X,
            // and the list shrinks to that one form.
            builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, value => CustomFormDropValue = value));
            builder.AddAttribute(15, "ValueExpression", (Expression<Func<Guid?>>)(() => CustomFormDropValue));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListTemplates<CustomFormDetails>>(0);
                content.AddAttribute(1, "HeaderTemplate", (RenderFragment)(header =>
                {
                    // Only Assets_Types and Assets_SubTypes get a header; for other page types the
                    // header and item rows render empty.
                    if (pageData.GetType() == typeof(Assets_Types))
                    {
                        header.AddMarkupContent(0, "<table><tr><th>ID</th><th>Name</th></tr></table>\n");
                    }
                    if (pageData.GetType() == typeof(Assets_SubTypes))
                    {
                        header.AddMarkupContent(1, "<table><tr><th>ID</th><th>Name</th></tr></table>\n");
                    }
                }));
                content.AddAttribute(2, "ItemTemplate", (RenderFragment<CustomFormDetails>)(item => row =>
                {
                    if (pageData.GetType() == typeof(Assets_Types))
                    {
                        BuildItemRow(row, 0, item);
                    }
                    if (pageData.GetType() == typeof(Assets_SubTypes))
                    {
                        // The two branches use separate sequence ranges (0–7 and 10–17), so their
                        // nodes never share sequence numbers.
                        BuildItemRow(row, 10, item);
                    }
                }));
                content.CloseComponent();
                content.OpenComponent<DropDownListFieldSettings>(3);
                content.AddAttribute(4, "Text", "FormID");
                content.AddAttribute(5, "Value", "FormID");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<Guid?, CustomFormDetails>>(6);
                content.AddAttribute(7, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                content.AddAttribute(8, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
                content.AddAttribute(9, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<Guid?, CustomFormDetails>>(this, onValueChange));
                content.CloseComponent();
            }));
            // Stores the live picker so the search and filter methods can drive its popup, spinner
            // and filtering.
            builder.AddComponentReferenceCapture(17, picker => genericJobPicker = (SfDropDownList<Guid?, CustomFormDetails>)picker);
            builder.CloseComponent();
        };

        /// <summary>
        /// Uses sequences from sequence to sequence + 7 to build a one-row table showing FormID and
        /// then TitleText, with a space added after the row.
        /// </summary>
        private void BuildItemRow(RenderTreeBuilder builder, int sequence, CustomFormDetails item)
        {
            builder.OpenElement(sequence, "table");
            builder.OpenElement(sequence + 1, "tbody");
            builder.OpenElement(sequence + 2, "tr");
            builder.OpenElement(sequence + 3, "td");
            builder.AddContent(sequence + 4, item.FormID);
            builder.CloseElement();
            builder.OpenElement(sequence + 5, "td");
            builder.AddContent(sequence + 6, item.TitleText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddContent(sequence + 7, " ");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Starts as true so the first renders happen. OnParametersSet may set it to false, and
        /// ShowFetchedFormAsync and triggerBinding2 set it back to true.
        /// </summary>
        private bool shouldRender = true;
        [Parameter]
        public string TTContent { get; set; } = "";
        /// <summary>
        /// Sets the list to null and releases the .NET object reference, the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSourceObs = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            DataSourceObs = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
