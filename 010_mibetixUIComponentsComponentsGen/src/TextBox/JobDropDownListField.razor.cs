/*
 * Renders a single-value job picker: a Syncfusion dropdown of MiniJob items, keyed by
 * ActivityItemID and shown by ActivityItemName. Search text is sent to the server, and the matches
 * become the picker's filtered list. The bound value comes in through CustomJobDropValue, whose
 * setter fetches that one job so the picker can show its name, then reports the value back through
 * ValueChanged and CustomJobDropValueChanged. After the first render, setValues resolves the
 * placeholder label and display style from rename fields and regional vocabulary. FirstRender then
 * turns on the check in OnParametersSet that skips re-renders while the value is unchanged.
 * Searches share one isSearching flag, and a search started while another is in flight returns
 * null without a request.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class JobDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and disposed by Dispose, DisposeAsync
        /// and DisposeOld.
        /// </summary>
        private DotNetObjectReference<JobDropDownListField> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; }

        /// <summary>
        /// Set by the component reference capture in RenderJobPicker, so it is null until the
        /// picker is first created; the search helpers call popup and spinner methods on it.
        /// </summary>
        private SfDropDownList<long?, MiniJob> genericJobPicker;
        private SfCheckBox<bool> genericCheckBox;

        [Parameter] public System.Type entityType { get; set; }
        [Parameter] public List<RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public string entityTypeOverride { get; set; }

        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }

        /// <summary>
        /// Passed unchanged to the picker's Enabled attribute, so the default of true leaves the
        /// picker enabled and false turns it off.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;

        [Parameter] public object pageData { get; set; }

        /// <summary>
        /// Called by onValueChange with the selected ID, and only when a value is set.
        /// </summary>
        [Parameter] public System.Action<long> CValueChanged { get; set; }

        /// <summary>
        /// An empty string renders the bare picker; any other text wraps the picker in a hover
        /// tooltip that shows this content.
        /// </summary>
        [Parameter] public string TTContent { get; set; } = "";

        public ObservableCollection<MiniJob> DataSourceObs { get; set; } = new ObservableCollection<MiniJob>();

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        private System.Type models = typeof(MiniJob);

        /// <summary>
        /// The getter hands out a new list copied from DataSourceObs. The setter ignores null, so
        /// passing null keeps the current items rather than emptying the picker.
        /// </summary>
        [Parameter]
        public List<MiniJob> DataSource
        {
            get { return DataSourceObs.ToList(); }
            set
            {
                if (value != null)
                {
                    DataSourceObs = new ObservableCollection<MiniJob>(value);
                }
            }
        }

        /// <summary>
        /// Placeholder label of the picker; it stays "Job" unless setValues finds all its inputs
        /// and replaces it with the renamed field text.
        /// </summary>
        [Parameter] public string genericPickerVal { get; set; } = "Job";
        /// <summary>
        /// CSS display value, "none" or "block" once setValues has run; until then it is null and
        /// the wrapper's style attribute ends at "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }

        /// <summary>
        /// Backing store for CustomJobDropValue, written by its setter after the single-job fetch
        /// has been started.
        /// </summary>
        long? _value { get; set; }

        [Parameter]
        public long? CustomJobDropValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Setting the same value again returns here, so a repeated parameter set or the
                // picker echoing its own value causes no fetch and no callbacks.
                if (EqualityComparer<long?>.Default.Equals(value, _value)) return;
                if (value.HasValue)
                {
                    // Fire-and-forget on the renderer's dispatcher: the lines after this block set
                    // _value and raise the callbacks without waiting for the fetch to finish.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    CancellationToken cancellationToken = new CancellationToken();
                    JsonSerializerOptions setting = new JsonSerializerOptions();
                    setting.PropertyNameCaseInsensitive = false;
                    setting.ReferenceHandler = ReferenceHandler.Preserve;
                    setting.MaxDepth = 128;
                    // Fetches only the chosen job, so the list can hold an item whose ID matches
                    // the value and the picker can show its name; for value 42 the request is
                    // /getSingleJobMiniNA?id=42.
                    MiniJob tempval = await _httpClient.GetFromJsonAsync<MiniJob>(("/getSingleJobMiniNA?id=" + value.Value.ToString()), setting, cancellationToken);
                    if (DataSourceObs == null)
                    {
                        DataSourceObs = new ObservableCollection<MiniJob>();
                    }
                    else
                    {
                        DataSourceObs.Clear();
                    }
                    // After the clear above the list is empty here, so it ends up holding exactly
                    // one new MiniJob carrying only the fetched ID and name.
                    if (DataSourceObs != null && DataSourceObs.Count == 0)
                    {
                        MiniJob tempmini = new MiniJob();
                        tempmini.ActivityItemID = tempval.ActivityItemID;
                        tempmini.ActivityItemName = tempval.ActivityItemName;
                        DataSourceObs.Add(tempmini);
                    }
                    // Forces a render even if OnParametersSet has switched rendering off, because
                    // the items changed without any parameter change.
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
                // A null value skips the fetch and keeps the current items, but still clears the
                // stored value and reports null to both callbacks.
                _value = value;
                // Neither callback is awaited. This setter runs both for parameters from the
                // parent and for the picker's ValueChanged binding in RenderJobPicker.
                CustomJobDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }
        /// <summary>
        /// Returned by ShouldRender. It stays true until the first render is done, is then
        /// recomputed on each parameter set, and is forced back to true by the value fetch and by
        /// triggerBinding2.
        /// </summary>
        private bool shouldRender = true;
        /// <summary>
        /// Set at the end of the first OnAfterRenderAsync; before that, OnParametersSet leaves
        /// shouldRender alone.
        /// </summary>
        private bool FirstRender { get; set; } = false;
        /// <summary>
        /// Last value seen by OnParametersSet, with null stored as 0.
        /// </summary>
        private long? CustomCustDropValuePrev { get; set; } = null;
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Re-renders only when the value differs from the last one seen. For example, 5
                // followed by 5 skips the second render. Because null is stored as 0 and null
                // never equals 0, a null value re-renders on every parameter set.
                shouldRender = (CustomJobDropValue == CustomCustDropValuePrev) ? false : true;
                CustomCustDropValuePrev = CustomJobDropValue ?? 0;
            }
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// The setter raises both callbacks with the same value; after a user change, onValueChange
        /// raises CustomJobDropValueChanged once more.
        /// </summary>
        [Parameter] public EventCallback<long?> ValueChanged { get; set; }
        [Parameter] public EventCallback<long?> CustomJobDropValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }


        [Parameter] public System.Action<EditContext, string> blurredPassMS { get; set; }
        public ValidationMessageStore ValidationMessageStore;
        string genericTextBoxBindVal { get; set; }
        //method to retrieve filtered data from the data source
        private async void searchCombo(FilteringEventArgs args)
        {
            // Hides the popup and shows the spinner around the server search, then reopens the
            // popup over the picker's current data source.
            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinnerAsync();
            await getDComboBoxData(args.Text);
            await genericJobPicker.HideSpinnerAsync();
            await genericJobPicker.ShowPopup();
        }

        async Task searchDD()
        {
            string test = "";
            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinner();
            await getDComboBoxData(test);
            await genericJobPicker.HideSpinner();
            // Waits 200 ms and re-renders before reopening, so the popup opens after that render.
            await Task.Delay(200);

            StateHasChanged();

            await genericJobPicker.ShowPopup();
        }

        //method to retrieve filtered data from the data source
        private async Task CCFilter(FilteringEventArgs args)
        {
            string value = args.Text;
            // Stops the picker from filtering its own local items; the server's matches are handed
            // to FilterAsync instead.
            args.PreventDefaultAction = true;
            // A null text skips the search and leaves the list as it is.
            if (value != null)
            {
                // Resolves to null when another search is in flight, when the request fails, or
                // when pageData is neither of the handled types.
                List<MiniJob> mres = await getDComboBoxData(value);
                await this.genericJobPicker.FilterAsync(mres);
            }
        }

        private async void clearSel(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            (pageData as Customers_Contacts).Customer = null;
            StateHasChanged();
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Builds size random letters for the tooltip's ID in BuildRenderTree; each call gives a
        /// new string, so the tooltip ID changes on every render.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new System.Text.StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.

            // char is a single Unicode character
            char offset = lowerCase ? 'a' : 'A';
            const int lettersOffset = 26; // A...Z or a..z: length=26

            for (var i = 0; i < size; i++)
            {
                // Random.Next excludes its upper bound, so with offset 'a' the range is 'a' to 'a'
                // + 25, that is a to z.
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }


        /// <summary>
        /// Guards getDComboBoxData so that an overlapping search, such as one from fast typing,
        /// returns null at once instead of sending a second request.
        /// </summary>
        private bool isSearching = false;

        private async void searchComboD(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await searchDD();
        }

        /// <summary>
        /// Returns up to ten matches from the server for the search text, or null. Both handled
        /// pageData types send the same request; any other type sends none.
        /// </summary>
        private async Task<List<MiniJob>> getDComboBoxData(string argst)
        {

            try
            {
                // The flag is set before the first await and cleared on both return paths that
                // send a request, and in the catch.
                if (isSearching == false)
                {
                    isSearching = true;
                    // A null pageData makes GetType throw, which the catch below turns into a null
                    // result.
                    if (this.pageData.GetType() == typeof(Customers_Contacts))
                    {
                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();
                        JsonSerializerOptions setting = new JsonSerializerOptions();
                        setting.PropertyNameCaseInsensitive = false;
                        setting.ReferenceHandler = ReferenceHandler.Preserve;
                        setting.MaxDepth = 128;
                        // The text is escaped before it goes into the query, so "A&B" is sent as
                        // A%26B and cannot add a parameter; a null text is sent as an empty
                        // search.
                        List<MiniJob> tempJobs = await _httpClient.GetFromJsonAsync<List<MiniJob>>("/SimpleJobsSearchMini?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? ""), setting, cancellationToken);
                        isSearching = false;
                        return tempJobs;
                    }
                    else if (this.pageData.GetType() == typeof(tempTS))
                    {
                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();
                        JsonSerializerOptions setting = new JsonSerializerOptions();
                        setting.PropertyNameCaseInsensitive = false;
                        setting.ReferenceHandler = ReferenceHandler.Preserve;
                        setting.MaxDepth = 128;
                        List<MiniJob> tempJobs = await _httpClient.GetFromJsonAsync<List<MiniJob>>("/SimpleJobsSearchMini?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? ""), setting, cancellationToken);
                        isSearching = false;
                        return tempJobs;
                    }

                }
            }
            catch (Exception e)
            {
                // Any failure here, such as a network error or JSON that does not match MiniJob,
                // frees the flag and returns null.
                isSearching = false;
                return null;
            }
            return null;
        }
        private async void CCBlur(object args)
        {
        }

        /// <summary>
        /// Runs on the picker's ValueChange event.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<long?, MiniJob> args)
        {
            if (args.Value != null)
            {
                if (pageData != null)
                {
                    if (this.pageData.GetType() == typeof(Customers_Contacts))
                    {
                    }
                    else if (this.pageData.GetType() == typeof(tempTS))
                    {
                    }
                }
            }
            else
            {
                // When the picker is cleared and pageData is a tempTS, its selAI is set to null so
                // the page drops the old item.
                if (pageData != null)
                {
                    if (this.pageData.GetType() == typeof(Customers_Contacts))
                    {
                    }
                    else if (this.pageData.GetType() == typeof(tempTS))
                    {
                        (pageData as tempTS).selAI = null;
                    }
                }
            }
            // CValueChanged is called only when a value is set, so a cleared picker never reaches
            // it with a null; a parent that gives no CValueChanged is skipped.
            if (CustomJobDropValue != null)
            {
                CValueChanged?.Invoke(CustomJobDropValue.Value);
            }
            // The setter also raises this callback when the picker writes the value, so the parent
            // hears about a user change twice.
            await CustomJobDropValueChanged.InvokeAsync(CustomJobDropValue);
        }

        /// <summary>
        /// Wired to the picker's Blur event; it has no body, so leaving the picker neither
        /// validates nor changes the value.
        /// </summary>
        private async void vBluredd()
        {
        }

        /// <summary>
        /// Replaces each vocab MergeName with its MergeValue in list order, then removes every
        /// brace when the text holds at least one { and one }. With value "{Job}" and an entry
        /// mapping Job to Task, the text becomes "{Task}" and then "Task". A null value yields an
        /// empty string.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string retval = value;
            if (value != null)
            {
                byte[] egid = new byte[500];
                // The profile ID is read from the Blazor context or from the session, and the
                // replacements run only when an ID is found.
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out egid);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out egid);
                }

                if (egid != null && (System.Text.Encoding.UTF8.GetString(egid)) != null)
                {
                    foreach (var item in regionalVocab)
                    {
                        // Later entries see the output of earlier ones, so the order of
                        // regionalVocab can change the result.
                        retval = retval.Replace(item.MergeName, item.MergeValue);
                    }
                }
                if (retval.Contains('{') && retval.Contains('}'))
                {
                    retval = retval.Replace("{", "").Replace("}", "");
                }
                return retval;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the lookup ID from the table or override name, a dash and the field name; for
        /// example, typeOverride "TS" and field "Job" give "TS-Job". The vocab text is used first,
        /// and a rename entry with that ID replaces it. Because the vocab helper returns an empty
        /// string for a null value, a null default with no matching entry gives an empty label.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string textToShow = rfd.value;
            string _tts = "";
            if (rfd.typeOverride == null)
            {
                _tts = rfd.tableName;
            }
            else
            {
                _tts = rfd.typeOverride;
            }
            string _ID = _tts + "-" + rfd.fieldName;
            string regV = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (regV != null)
            {
                textToShow = regV;
            }
            RenameField v1 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (v1 != null)
            {
                textToShow = v1.FieldName;
            }
            return textToShow;
        }

        /// <summary>
        /// Uses the same ID as GetRenamedFieldNA and turns the entry's IsVisible into a CSS display
        /// value; with no matching entry, the field stays visible.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string _tts = "";
            if (rfd.typeOverride == null)
            {
                _tts = rfd.tableName;
            }
            else
            {
                _tts = rfd.typeOverride;
            }
            string _ID = _tts + "-" + rfd.fieldName;
            bool visible = true;
            RenameField v1 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (v1 != null)
            {
                visible = v1.IsVisible;
            }

            if (!visible)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }

        /// <summary>
        /// Runs once from the first OnAfterRenderAsync. If entityType, renameFields or
        /// regionalVocab is null, it changes nothing and the defaults stay; it returns true in
        /// either case.
        /// </summary>
        public async Task<bool> setValues()
        {
            if ((entityType != null) && (renameFields != null) && (regionalVocab != null) && (renameFields != null))
            {
                // The table name is the entity type's Name; entityTypeOverride, when given, takes
                // its place in the lookup ID.
                renameFieldData rfd = new renameFieldData { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };
                this.genericTextBoxVis = await this.GetRenamedFieldDetailVisNA(rfd);
                renameFieldDatas rfd2 = new renameFieldDatas { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };
                this.genericPickerVal = await this.GetRenamedFieldNA(rfd2);
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The labels are resolved after the first render, and StateHasChanged re-renders with
            // them while shouldRender is still true. FirstRender is set last, so OnParametersSet
            // starts skipping renders only after this point.
            if (firstRender)
            {
                await setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                StateHasChanged();
                FirstRender = true;
            }
        }

        /// <summary>
        /// Lets a parent push a new list: the given collection instance becomes DataSourceObs, and
        /// rendering is forced back on.
        /// </summary>
        public async Task<bool> triggerBinding2(ObservableCollection<MiniJob> _collection)
        {
        
            this.DataSourceObs = _collection;

            this.shouldRender = true;

            try
            {
                this.StateHasChanged();
            }
            catch (Exception e)
            {
                // StateHasChanged throws when it is called off the renderer's dispatcher, so the
                // retry goes through InvokeAsync.
                await InvokeAsync(() => StateHasChanged());
            }

            return true;
        }

        /// <summary>
        /// Disposes the object reference without clearing the data source, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The outer div carries the visibility from setValues. With tooltip text, the picker's
            // ID is jobdropdowncontd, so the tooltip's Target selector #jobdropdowncontd points at
            // it; without tooltip text, the picker gets _jobdDDAss.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "col-md pl-0");
            __builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            if (TTContent == "")
            {
                __builder.AddContent(3, RenderJobPicker("_jobdDDAss"));
            }
            else
            {
                __builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(4);
                __builder.AddAttribute(5, "ID", RandomString(5, true));
                __builder.AddAttribute(6, "Target", "#jobdropdowncontd");
                __builder.AddAttribute(7, "Content", TTContent);
                __builder.AddAttribute(8, "OpensOn", "Hover");
                __builder.AddAttribute(9, "ChildContent", RenderJobPicker("jobdropdowncontd"));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            // The style block is emitted after the div on every render.
            __builder.AddMarkupContent(10, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Builds the dropdown with the given element ID. The two-way binding sends each selection
        /// through the CustomJobDropValue setter, which reloads the list with just the selected
        /// job.
        /// </summary>
        private RenderFragment RenderJobPicker(string pickerId) => picker =>
        {
            picker.OpenComponent<SfDropDownList<long?, MiniJob>>(0);
            picker.AddAttribute(1, "EnableVirtualization", false);
            picker.AddAttribute(2, "ID", pickerId);
            picker.AddAttribute(3, "Width", "calc(100%)");
            picker.AddAttribute(4, "CssClass", "e-multi-column");
            picker.AddAttribute(5, "Enabled", Disabled);
            picker.AddAttribute(6, "ShowClearButton", true);
            picker.AddAttribute(7, "FilterBarPlaceholder", "Enter search text here");
            picker.AddAttribute(8, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            picker.AddAttribute(9, "Placeholder", genericPickerVal);
            picker.AddAttribute(10, "AllowFiltering", true);
            picker.AddAttribute(11, "PopupHeight", "400px");
            picker.AddAttribute(12, "DataSource", DataSourceObs);
            picker.AddAttribute(13, "Value", CustomJobDropValue);
            picker.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<long?>(this, newValue => { CustomJobDropValue = newValue; }));
            // ValueExpression lets an enclosing EditContext identify the bound field for
            // validation messages.
            picker.AddAttribute(15, "ValueExpression", (System.Linq.Expressions.Expression<Func<long?>>)(() => CustomJobDropValue));
            picker.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListTemplates<MiniJob>>(17);
                content.AddAttribute(18, "HeaderTemplate", (RenderFragment)RenderJobHeader);
                content.AddAttribute(19, "ItemTemplate", (RenderFragment<MiniJob>)RenderJobItem);
                content.CloseComponent();
                content.OpenComponent<DropDownListFieldSettings>(20);
                // Items show ActivityItemName and are keyed by ActivityItemID, which matches the
                // long? value type.
                content.AddAttribute(21, "Text", "ActivityItemName");
                content.AddAttribute(22, "Value", "ActivityItemID");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<long?, MiniJob>>(23);
                content.AddAttribute(24, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                // Only Filtering reaches the server; Blur and ValueChange run local handlers.
                content.AddAttribute(25, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
                content.AddAttribute(26, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<long?, MiniJob>>(this, onValueChange));
                content.CloseComponent();
            }));
            // Stores the picker instance for the search helpers when the picker is created.
            picker.AddComponentReferenceCapture(27, component => genericJobPicker = (SfDropDownList<long?, MiniJob>)component);
            picker.CloseComponent();
        };

        /// <summary>
        /// Draws the column header only for the two page types that getDComboBoxData searches for.
        /// </summary>
        private void RenderJobHeader(RenderTreeBuilder header)
        {
            if (pageData.GetType() == typeof(Customers_Contacts) || pageData.GetType() == typeof(tempTS))
            {
                header.AddMarkupContent(0, "<table><tr><th>ID</th><th>Name</th></tr></table>\n");
            }
        }

        /// <summary>
        /// Each item renders as a one-row table with its ID and name, lined up under the header
        /// columns.
        /// </summary>
        private RenderFragment RenderJobItem(MiniJob job) => row =>
        {
            if (pageData.GetType() == typeof(Customers_Contacts) || pageData.GetType() == typeof(tempTS))
            {
                row.OpenElement(0, "table");
                row.OpenElement(1, "tbody");
                row.OpenElement(2, "tr");
                row.OpenElement(3, "td");
                row.AddContent(4, job.ActivityItemID);
                row.CloseElement();
                row.OpenElement(5, "td");
                row.AddContent(6, job.ActivityItemName);
                row.CloseElement();
                row.CloseElement();
                row.CloseElement();
                row.CloseElement();
            }
        };

        /// <summary>
        /// Drops the item list and disposes the object reference; Dispose does the same work
        /// synchronously.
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
