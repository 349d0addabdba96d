/*
 * Renders a searchable task picker for choosing one to-do item by its numeric id, with an optional
 * hover tooltip around it. The selected id is two-way bound through CustomJobDropValue. Setting it
 * fetches that single task from the server so the list can show it, and typing in the filter bar
 * sends a search request whose results replace the popup items. After the first render, setValues
 * works out the placeholder text and the CSS display value from the rename and regional vocabulary
 * lists. From then on, OnParametersSet and ShouldRender redraw the component only when the bound
 * id changes or a load has finished.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Popups;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Wraps a Syncfusion dropdown list built in code. Its own shouldRender flag decides whether a
    /// parameter update redraws the picker.
    /// </summary>
    public class TaskDropDownListField : ComponentBase, IDisposable, IAsyncDisposable    
    {
        /// <summary>
        /// Passed to the picker as its Enabled setting, so the default of true leaves the picker
        /// usable.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        [Parameter]
        public bool redOnly { get; set; }

        /// <summary>
        /// Serves as the picker's placeholder. After the first render, setValues replaces it with
        /// the renamed or vocabulary-translated field label.
        /// </summary>
        [Parameter]
        public string genericPickerVal { get; set; } = "Job";

        /// <summary>
        /// Created after the first render and released in both dispose methods and in DisposeOld.
        /// </summary>
        private DotNetObjectReference<TaskDropDownListField> ObjectReference;
        /// <summary>
        /// Filled by the component reference capture in BuildJobPicker. It stays null until the
        /// picker has rendered once, and the search methods call popup and spinner methods on it.
        /// </summary>
        private SfDropDownList<int?, ToDoListItems> genericJobPicker;
        private SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public string entityTypeOverride { get; set; }



        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }
        [Parameter]
        public object pageData { get; set; }
        /// <summary>
        /// Holds the CSS display value ("block" or "none") that setValues computes. It is null
        /// until then, so the wrapper's style starts as a bare "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }
        private Type models = typeof(ToDoListItems);
        

        [Parameter]
        public Action<Int32> CValueChanged { get; set; }
        /// <summary>
        /// The getter returns a new list copied from DataSourceObs. A null assignment is ignored,
        /// so the current items are kept.
        /// </summary>
        [Parameter]
        public List<ToDoListItems> DataSource { get { return DataSourceObs.ToList(); } set { if (value != null) DataSourceObs = new ObservableCollection<ToDoListItems>(value); } }
        /// <summary>
        /// The collection actually bound to the picker. LoadSingleTaskAsync, triggerBinding2 and
        /// the dispose methods replace or clear it.
        /// </summary>
        public ObservableCollection<ToDoListItems> DataSourceObs { get; set; }
        Int32? _value;
        [Parameter]
        public int? CustomJobDropValue
        {
            get => _value;
            set
            {
                // An unchanged value returns early. The picker's ValueChanged callback writes back
                // into this property, so without this check the callbacks below would fire again
                // for a value that did not change.
                if (EqualityComparer<int?>.Default.Equals(value, _value))
                {
                    return;
                }

                if (value != null)
                {
                    httpService.setTokenNA();

                    // The task is loaded in the background and the list is rebuilt when it
                    // arrives, after which the picker renders again.
                    _ = LoadSingleTaskAsync(value.Value);
                }

                // The value is stored at once; the list follows when the task has arrived.
                _value = value;

                // Both callbacks are started without awaiting, so the setter returns before the
                // parents have handled the change.
                CustomJobDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }
        /// <summary>
        /// Fetches one task by id and makes it the only item in the list. This lets the picker show
        /// a label for a value that was set from outside rather than picked from a search.
        /// </summary>
        private async Task LoadSingleTaskAsync(int id)
        {
            try
            {
                ToDoListItems singleTask = await _httpClient.GetFromJsonAsync<ToDoListItems>("/getSingleTask?id=" + id.ToString(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // If the bound value has moved on while the request was pending, this response is
                // stale and is dropped. For example, the value is set to 7 and then to 9, and the
                // reply for 7 arrives last: it is ignored.
                if (_value != id)
                    return;
                if (DataSourceObs == null)
                {
                    DataSourceObs = new ObservableCollection<ToDoListItems>();
                }
                else
                {
                    DataSourceObs.Clear();
                }
                if (DataSourceObs != null && DataSourceObs.Count == 0)
                    DataSourceObs.Add(singleTask);
                // ShouldRender returns this flag, so it must be true before StateHasChanged or the
                // redraw would be skipped.
                shouldRender = true;
                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Stays false until the first OnAfterRenderAsync has finished. Until then, OnParametersSet
        /// leaves shouldRender as it is.
        /// </summary>
        private bool FirstRender
        { get; set; }
        private int? CustomCustDropValuePrev
        { get; set; }

        /// <summary>
        /// Redraws only when the bound id differs from the one seen on the previous parameter pass.
        /// For example, if a parent re-renders twice with value 5, the first pass compares 5 with
        /// the stored id and the second compares 5 with 5, which gives false and skips the redraw.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                shouldRender = CustomJobDropValue != CustomCustDropValuePrev;
                // A null value is stored as 0.
                CustomCustDropValuePrev = CustomJobDropValue ?? 0;
            }
        }

        /// <summary>
        /// Blazor does not consult this for the first render, so the picker always draws once.
        /// Later renders depend on the flag set by OnParametersSet, LoadSingleTaskAsync and
        /// triggerBinding2.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }


        [Parameter]
        public EventCallback<int?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<int?> CustomJobDropValueChanged { get; set; }


        [CascadingParameter]
        [Parameter]
        public FluentValidator? fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
           
        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }
  

        /// <summary>
        /// Hides the popup, shows the spinner while the search runs, then reopens the popup. It
        /// needs genericJobPicker, so it can only work after the first render.
        /// </summary>
        private async void searchCombo(FilteringEventArgs args)
        {
            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinnerAsync();

            await getDComboBoxData(args.Text);

            await genericJobPicker.HideSpinnerAsync();
            await genericJobPicker.ShowPopup();
        }
        /// <summary>
        /// Runs the same search with empty text. The short delay and the StateHasChanged call come
        /// before the popup is reopened.
        /// </summary>
        private async Task searchDD()
        {
            string test = "";
            await genericJobPicker.HidePopup();
            await genericJobPicker.ShowSpinner();
            await getDComboBoxData(test);
            await genericJobPicker.HideSpinner();
            await Task.Delay(200);
            this.StateHasChanged();
            await genericJobPicker.ShowPopup();

        }
        /// <summary>
        /// Guards getDComboBoxData so that only one search request is in flight at a time.
        /// </summary>
        private bool isSearching = false;
        /// <summary>
        /// Setting PreventDefaultAction stops the picker's built-in local filtering. The server
        /// results are then handed to FilterAsync as the new popup items, and a null text skips the
        /// search.
        /// </summary>
        private async Task CCFilter(FilteringEventArgs args)
        {
            String text = args.Text;
            args.PreventDefaultAction = true;
            if (text != null)
            {
                List<ToDoListItems> lstCustomers = await getDComboBoxData(text);
                await this.genericJobPicker.FilterAsync(lstCustomers, null);
            }

        }
        /// <summary>
        /// Clears the customer on the page data, which this method casts to Customers_Contacts.
        /// </summary>
        private async void clearSel(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            (this.pageData as Customers_Contacts).Customer = null;
            this.StateHasChanged();
        }
        /// <summary>
        /// Builds a string of random letters. With size 5 and lowerCase set, offset is 'a', so each
        /// Next call returns a code from 97 to 122, which is 'a' to 'z', as in "kqzbe".
        /// BuildRenderTree uses it for the tooltip id, so each render gives the tooltip a new id.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new System.Text.StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';

            for (var i = 0; i < size; i++)
            {
                char @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }

            if (lowerCase)
                return builder.ToString().ToLower(); ;

            return builder.ToString();
        }
        private readonly Random _random = new();
        private async void searchComboD(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await searchDD();
         
        }
        /// <summary>
        /// Searches tasks on the server, capped at ten results, with the text URL-escaped and null
        /// sent as empty. It returns null when a search is already running, when the page data is
        /// not tempTS, or when the request fails. The guard flag is cleared after a success or an
        /// exception.
        /// </summary>
        private async Task<List<ToDoListItems>> getDComboBoxData(String argst)
        {
            try
            {
                if (!isSearching)
                {
                    isSearching = true;

                if(pageData.GetType() == typeof(tempTS))
                {
                    await httpService.setToken();
                    List<ToDoListItems> customersForCombo = await _httpClient.GetFromJsonAsync<List<ToDoListItems>>("/SearchTasks?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? ""),
                        new System.Text.Json.JsonSerializerOptions
                        {

                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
                    isSearching = false;
                    return customersForCombo;
                }

                }
            }
            catch(Exception ekc)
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
        /// Handles a change made in the picker. Clearing the selection while the page data is
        /// tempTS also clears its selAI.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<int?, ToDoListItems> args)
        {


            if (args.Value != null)
            {
                if (pageData != null && pageData.GetType() != typeof(Customers_Contacts) && pageData.GetType() == typeof(tempTS))
                {
                }
            }
            else
            {
                if (pageData != null && pageData.GetType() != typeof(Customers_Contacts) && pageData.GetType() == typeof(tempTS))
                {
                    (this.pageData as tempTS).selAI = null;
                }
            }

            // CValueChanged is called only when a value is present, and only when the parent gives
            // one.
            if (CustomJobDropValue.HasValue)
            {
                CValueChanged?.Invoke(CustomJobDropValue.Value);
            }

            // Reports the value held by the property, which the picker's ValueChanged binding has
            // already updated.
            await CustomJobDropValueChanged.InvokeAsync(this.CustomJobDropValue);
        }

        private async void vBluredd()
        {
           
        }



        /// <summary>
        /// Replaces each vocabulary MergeName in the text with its MergeValue, but only when the
        /// lookup for "ProfileDataID" in the current context or session yields bytes. Any remaining
        /// braces are then stripped when both kinds are present, so "{Job} list" with no matching
        /// entry becomes "Job list". A null input gives "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var value2 = value;
            if (value2 != null)
            {
                byte[] isBlazor = new byte[500];
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out isBlazor);
                }
                else
                {
                    mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out isBlazor);
                }

                if (isBlazor != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(isBlazor)) != null)
                {
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        // Replacements are applied in list order, so text produced by an earlier
                        // entry can be matched by a later one.
                        value2 = value2.Replace(rv.MergeName, rv.MergeValue);
                    }
                }
                if (value2.Contains('{') && value2.Contains('}'))
                {
                    value2 = value2.Replace("{", "").Replace("}", "");
                }

                return value2;
            }
            else
            {
                return "";
            }
           
        }


        public async Task<string> GetRenamedFieldNA(mibetix.shared.ModelsEx.renameFieldDatas rfd)
        {
            string value = rfd.value;
            string finalName = "";
            if (rfd.typeOverride == null)
            {
                finalName = rfd.tableName;
            }
            else
            {
                finalName = rfd.typeOverride;
            }
            string _ID = finalName + "-" + rfd.fieldName;
            string rvValue = GetRegionalVocabNA(rfd.value, this.regionalVocab);

            if (rvValue != null)
                value = rvValue;

            // FirstOrDefault takes the first entry with a matching key, so later duplicates have
            // no effect.
            RenameField? renameField = this.renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renameField != null)
            {
                value = renameField.FieldName;
            }

            return value;
        }


        /// <summary>
        /// Returns a CSS display value built from the same key as GetRenamedFieldNA. With no
        /// matching rename entry the field stays visible ("block"), and an entry whose IsVisible is
        /// false gives "none".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(mibetix.shared.ModelsEx.renameFieldData rfd)
        {
            string finalName = "";
            if (rfd.typeOverride == null)
            {
                finalName = rfd.tableName;
            }
            else
            {
                finalName = rfd.typeOverride;
            }
            string _ID = finalName + "-" + rfd.fieldName;

            bool isVis = true;
            RenameField? renameField = this.renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renameField != null)
            {
                isVis = renameField.IsVisible;
            }
            if (!isVis)
            {
                return "none";
            }

            return "block";

        }




        /// <summary>
        /// Does nothing unless the entity type, rename fields and vocabulary are all supplied.
        /// Otherwise it sets the visibility first and then the placeholder from
        /// defaultNameOfString, so the label parameter acts as the fallback text.
        /// </summary>
        public async Task<bool> setValues()
        {

            
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {

                mibetix.shared.ModelsEx.renameFieldData rfd = new mibetix.shared.ModelsEx.renameFieldData
                {
                    renameFields = this.renameFields,
                    fieldName = this.nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                this.genericTextBoxVis = await this.GetRenamedFieldDetailVisNA(rfd);

                var rfds = new mibetix.shared.ModelsEx.renameFieldDatas
                {
                    value = this.defaultNameOfString,
                    renameFields = this.renameFields,
                    regionalVocab = this.regionalVocab,
                    fieldName = this.nameOfString,
                    typeName = entityType.Name,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name,
                    entType = entityType
                };

                this.genericPickerVal = await GetRenamedFieldNA(rfds);
            }

            
            return true;

        }

        protected override async Task OnParametersSetAsync()
        {
            
        }

        /// <summary>
        /// On the first render it computes the labels, creates the object reference and asks for a
        /// redraw so the new placeholder and display value appear. FirstRender is set last, so
        /// OnParametersSet starts gating redraws only after this setup.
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

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        [Parameter]
        public string TTContent { get; set; } = "";
      
        /// <summary>
        /// Lets a parent swap in a new item collection and force a redraw. If calling
        /// StateHasChanged directly throws, for example when called off the renderer's context, the
        /// redraw is dispatched through InvokeAsync instead.
        /// </summary>
        public async Task<bool> triggerBinding2(ObservableCollection<ToDoListItems> _collection
            )
        {
            this.DataSourceObs = _collection;
            this.shouldRender = true;
            try
            {
                this.StateHasChanged();
            }
            catch (Exception eee)
            {
                await this.InvokeAsync(() => this.StateHasChanged());
            }
            return true;
        }

        public async void DisposeOld()
        {
            if (null != this.ObjectReference)
            {
                this.ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Starts true so the renders that follow parameter updates before FirstRender is set are
        /// not blocked.
        /// </summary>
        private bool shouldRender = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            // An empty tooltip text renders the picker bare. Otherwise the picker is wrapped in a
            // hover tooltip, and its id changes to match the tooltip's Target selector.
            if (TTContent == "")
            {
                // Both branches call BuildJobPicker, which uses the same sequence numbers (20 to
                // 57) in either position.
                BuildJobPicker(builder, "_jobdDD");
            }
            else
            {
                builder.OpenComponent<SfTooltip>(3);
                builder.AddAttribute(4, "ID", RandomString(5, true));
                builder.AddAttribute(5, "Target", "#jobdropdowncontd");
                builder.AddAttribute(6, "Content", TTContent);
                builder.AddAttribute(7, "OpensOn", "Hover");
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(tooltipBuilder => BuildJobPicker(tooltipBuilder, "jobdropdowncontd")));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(100, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Builds the dropdown with its templates, field mapping and events. Value and ValueChanged
        /// are bound to CustomJobDropValue, so a pick runs that property's setter and its
        /// single-task load.
        /// </summary>
        private void BuildJobPicker(RenderTreeBuilder builder, string id)
        {
            builder.OpenComponent<SfDropDownList<int?, ToDoListItems>>(20);
            builder.AddAttribute(21, "EnableVirtualization", false);
            builder.AddAttribute(22, "Width", "calc(100%)");
            builder.AddAttribute(23, "ID", id);
            builder.AddAttribute(24, "CssClass", "e-multi-column");
            builder.AddAttribute(25, "Readonly", redOnly);
            builder.AddAttribute(26, "Enabled", Disabled);
            builder.AddAttribute(27, "ShowClearButton", true);
            builder.AddAttribute(28, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(29, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(30, "Placeholder", genericPickerVal);
            builder.AddAttribute(31, "AllowFiltering", true);
            builder.AddAttribute(32, "PopupHeight", "400px");
            builder.AddAttribute(33, "DataSource", DataSourceObs);
            builder.AddAttribute(34, "Value", CustomJobDropValue);
            builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<int?>(this, newValue => CustomJobDropValue = newValue));
            builder.AddAttribute(36, "ValueExpression", (Expression<Func<int?>>)(() => CustomJobDropValue));
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<DropDownListTemplates<ToDoListItems>>(38);
                childBuilder.AddAttribute(39, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                {
                    // The header and item templates render content only when the page data is
                    // tempTS. For any other page data the rows are empty.
                    if (pageData.GetType() == typeof(tempTS))
                    {
                        headerBuilder.AddMarkupContent(40, "<table><tr><th>ID</th><th>Name</th></tr></table>");
                    }
                }));
                childBuilder.AddAttribute(41, "ItemTemplate", (RenderFragment<ToDoListItems>)(item => itemBuilder =>
                {
                    if (pageData.GetType() == typeof(tempTS))
                    {
                        itemBuilder.OpenElement(42, "table");
                        itemBuilder.OpenElement(43, "tbody");
                        itemBuilder.OpenElement(44, "tr");
                        itemBuilder.OpenElement(45, "td");
                        itemBuilder.AddContent(46, item.ToDoListItemId);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(47, "td");
                        itemBuilder.AddContent(48, item.Name);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.AddContent(49, " ");
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                }));
                childBuilder.CloseComponent();

                childBuilder.OpenComponent<DropDownListFieldSettings>(50);
                childBuilder.AddAttribute(51, "Text", "Name");
                childBuilder.AddAttribute(52, "Value", "ToDoListItemId");
                childBuilder.CloseComponent();

                childBuilder.OpenComponent<DropDownListEvents<int?, ToDoListItems>>(53);
                // Blur goes to vBluredd, which does nothing. Filtering and ValueChange go to
                // CCFilter and onValueChange.
                childBuilder.AddAttribute(54, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                childBuilder.AddAttribute(55, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
                childBuilder.AddAttribute(56, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int?, ToDoListItems>>(this, onValueChange));
                childBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(57, picker => genericJobPicker = (SfDropDownList<int?, ToDoListItems>)picker);
            builder.CloseComponent();
        }

        /// <summary>
        /// Drops the item collection and releases the object reference. Dispose does the same work.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
           
            this.DataSourceObs = null;
            if (null != this.ObjectReference)
            {
                this.ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
           
            this.DataSourceObs = null;
            if (null != this.ObjectReference)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
