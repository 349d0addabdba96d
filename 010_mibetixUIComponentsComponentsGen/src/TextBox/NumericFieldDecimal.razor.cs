/*
 * Renders a decimal entry box whose label, visibility and optional tooltip come from the parent's
 * field-rename and regional-vocabulary lists. After the first render, setValues works out the
 * label text (genericDateTimePickerVal) and CSS display value (genericTextBoxVis) through
 * GetRenamedFieldNA and GetRenamedFieldDetailVisNA, then forces one repaint. From then on,
 * OnParametersSet compares the bound value, read-only state, disabled state and tooltip text with
 * their previous copies, and ShouldRender skips repaints when none has changed. BuildRenderTree
 * picks between a plain box and one wrapped in a tooltip, each with a mobile variant. The value
 * flows back to the parent through the CustomNumericValue setter and CustomNumericValueChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using jsonLib = System.Text.Json;
using jsonSerLib = System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using System.Text;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class NumericFieldDecimal : ComponentBase, IDisposable, IAsyncDisposable
    {

        #region "Passing Paramater Value" 


        /// <summary>
        /// Passed as the element id of the numeric box in the branches without a tooltip. The
        /// tooltip branches use a fixed id instead.
        /// </summary>
        [Parameter] public string ids { get; set; } = "_numdectemp";
        /// <summary>
        /// Defaults to true, so the box stays disabled unless the parent passes false.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;
        /// <summary>
        /// DDMax, DDMin and DDDec are passed to the numeric box as its range and decimal places.
        /// With the defaults, values run from -1,000,000 to 1,000,000 with 2 decimals.
        /// </summary>
        [Parameter] public decimal DDMax { get; set; } = 1000000;
        [Parameter] public decimal DDMin { get; set; } = -1000000;
        [Parameter] public int DDDec { get; set; } = 2;
        /// <summary>
        /// An empty string selects the plain layout in BuildRenderTree. Any other text wraps the
        /// box in a tooltip showing this text.
        /// </summary>
        [Parameter] public string TTContent { get; set; } = "";

        #endregion


        #region "Screen Blocker" 

		/// <summary>
		/// Created once after the first render and released by Dispose, DisposeAsync or DisposeOld.
		/// </summary>
		private DotNetObjectReference<NumericFieldDecimal> ObjectReference;

        #endregion" 
		
        #region "Services Injections"
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        #endregion

        #region " Generic Control Parameteres for external use of the control "

        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public string entityTypeOverride { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Starts true, so every render before the first OnAfterRenderAsync goes ahead. This
        /// includes the StateHasChanged call that shows the computed label.
        /// </summary>
        private bool shouldRender = true;

        /// <summary>
        /// Label text produced by GetRenamedFieldNA, handed to the numeric box alongside
        /// FloatLabelType.Auto.
        /// </summary>
        public string genericDateTimePickerVal {get; set; }
        /// <summary>
        /// Either "none" or "block" from GetRenamedFieldDetailVisNA, appended to "display:" on the
        /// outer div. It stays unset when setValues skips its work.
        /// </summary>
        public string genericTextBoxVis {get; set; }
        /// <summary>
        /// Filled by the component reference callback in BuildRenderTree with the rendered numeric
        /// box.
        /// </summary>
        SfNumericTextBox<decimal?> genericDateTimePicker;
        [Parameter] public bool isReadOnly { get; set; } =false;

        [Parameter] public string titleP { get; set; }


        /// <summary>
        /// Two-way bindable value; the numeric box writes back through this setter.
        /// </summary>
        [Parameter] public decimal? CustomNumericValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Returning early on an equal value stops the change callback from firing again
                // when the parent echoes the same value back. Without it, parent and child could
                // keep re-notifying each other. The callback is started but not awaited.
                if (EqualityComparer<decimal?>.Default.Equals(value, _value)) return;
                _value = value;
                CustomNumericValueChanged.InvokeAsync(value);
            }
        }
        
        /// <summary>
        /// Set only at the end of the first OnAfterRenderAsync, so change tracking in
        /// OnParametersSet starts after the label and visibility are known.
        /// </summary>
        private bool FirstRender { get; set; } = false; 

        /// <summary>
        /// Last bound value seen by OnParametersSet, with null stored as 0.
        /// </summary>
        private decimal? CustomCustDropValuePrev { get; set; }
        private bool isReadOnlyPrev;
        private bool DisabledPrev;
        private string TTContentPrev;

         /// <summary>
         /// Before FirstRender is true this does nothing, so shouldRender keeps its initial true.
         /// </summary>
         protected override void OnParametersSet()
        {
            if(FirstRender)
            {
                // Renders only when the bound value, isReadOnly, Disabled or TTContent differs from
                // the last one seen, so unrelated parent re-renders do not rebuild the Syncfusion
                // box. A null value is stored as 0, so a later null compares unequal to the stored
                // 0 and still renders.
                shouldRender = (CustomNumericValue !=CustomCustDropValuePrev )
                    || isReadOnly != isReadOnlyPrev || Disabled != DisabledPrev || TTContent != TTContentPrev;
                CustomCustDropValuePrev = CustomNumericValue ?? 0;
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }

        /// <summary>
        /// Returns the flag computed in OnParametersSet. A StateHasChanged call is also suppressed
        /// while it is false.
        /// </summary>
        protected override bool ShouldRender()
        {
        return shouldRender;
        }

        private decimal? _value;
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public EventCallback<decimal?> CustomNumericValueChanged { get; set; }

        [CascadingParameter] [Parameter] public FluentValidator fluentValidator { get; set; }

        #endregion " 

        protected override async Task OnInitializedAsync()
        {
          
        }

        [Parameter] public Action<EditContext,string> blurredPassMS { get; set; }
        SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;

        private string genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {
            
        }

        /// <summary>
        /// Builds display text from value. It applies every MergeName-to-MergeValue swap in list
        /// order, then strips all braces if both '{' and '}' remain. Example: "{Client} Amount"
        /// with MergeName "{Client}" and MergeValue "Customer" gives "Customer Amount". Without a
        /// matching entry it becomes "Client Amount". A null value returns "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
           var newValue = value;

           if(newValue != null)
           {

            // The out argument below replaces this array, or sets it to null when the key is
            // missing.
            byte[] x = new byte[500];

            // The profile entry is read from AppContext3 when running under Blazor and from the
            // session in AppContext2 otherwise.
            if (AppContext3.isBlazor) {
            mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out x);
            }
            else
            {
            mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out x);
            }

                // Vocabulary swaps happen only when a ProfileDataID entry was found. regionalVocab
                // must then be non-null, and each MergeName must be non-empty, since
                // string.Replace rejects an empty search string.
                if(x != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(x))!=null)
                {
                    foreach (RegionalVocab f in regionalVocab)
                        {
                            newValue = newValue.Replace(f.MergeName, f.MergeValue);
                        }
                }

                if(newValue.Contains('{') && newValue.Contains('}'))
                {
                newValue = newValue.Replace("{","").Replace("}", "");
                  }

                return newValue;
           }
           else
           {
               return "";
           }
        }


        /// <summary>
        /// Works out the label in order of precedence: a matching rename entry's FieldName, then
        /// the regional-vocabulary form of rfd.value. Because GetRegionalVocabNA returns "" rather
        /// than null, a null rfd.value ends as an empty label unless a rename entry matches.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            var newFieldName = rfd.value;

            var entityName = "";
            // typeOverride, when given, replaces the table name in the lookup key.
            if(rfd.typeOverride == null)
            {
                entityName = rfd.tableName;
            }
            else
            {
                entityName = rfd.typeOverride;
            }

            // Key format shared with RenameField.ID, for example "Invoice-Amount" for table
            // "Invoice" and field "Amount".
            var _ID = entityName + "-" + rfd.fieldName;



            
            var regionalTxt = GetRegionalVocabNA(rfd.value, regionalVocab);

            if(regionalTxt != null)
            {
                newFieldName = regionalTxt;
            }
            
            // The first entry whose ID equals the key wins; later duplicates are ignored.
            var rf = renameFields.FirstOrDefault((RenameField x) => x.ID == _ID);

            if(rf != null) 
            {
                newFieldName = rf.FieldName;
            }


            return newFieldName;
        }

        /// <summary>
        /// Gives the CSS display value for the field. It returns "none" only when a rename entry
        /// with the same key exists and has IsVisible false. A missing entry or a visible one gives
        /// "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            
            var entityName = "";
            if(rfd.typeOverride == null)
            {
                entityName = rfd.tableName;
            }
            else
            {
                entityName = rfd.typeOverride;
            }

            var _ID = entityName + "-" + rfd.fieldName ;

            var isNotVis = true;
            var rf = renameFields.FirstOrDefault((RenameField x) => x.ID ==_ID);

            if(rf != null)
            {
                isNotVis = rf.IsVisible;
            }
            
            if(isNotVis == false)
            {
                return "none";
            }

            return "block";
        }
        /// <summary>
        /// Computes visibility first and then the label. Both results are stored in fields that
        /// BuildRenderTree reads. It always returns true, even when the guard skips the work.
        /// </summary>
        public async Task<bool> setValues()
        {
            // Guard for the lookups below. entityType.Name is used as the table name, and
            // renameFields and regionalVocab are read without null checks.
            if(entityType != null && renameFields !=null && regionalVocab !=null && renameFields !=null)
            {
                 // The field name comes from nameOfString. The label's starting text comes from
                 // defaultNameOfString.
                 renameFieldData rfdvis = new renameFieldData{ renameFields = this.renameFields, fieldName = this.nameOfString, entType = this.entityType, typeOverride = entityTypeOverride, tableName = this.entityType.Name };
                 genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdvis);
            
                renameFieldDatas rfd = new renameFieldDatas
                {
                    value = this.defaultNameOfString,
                    renameFields = this.renameFields,
                    regionalVocab = this.regionalVocab,
                    fieldName = this.nameOfString,
                    typeName = this.entityType.Name,
                    typeOverride = entityTypeOverride,
                    tableName = this.entityType.Name,
                    entType = this.entityType
                };

                genericDateTimePickerVal = await GetRenamedFieldNA(rfd);

            }

            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            var prox = entityType;
        }

         /// <summary>
         /// Returns size letters drawn from A to Z, or a to z when lowerCase is true. Random.Next
         /// excludes its upper bound, so offset + 26 yields 'A' through 'Z'. For example, size 3
         /// might give "QKD".
         /// </summary>
         public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);

            var offset = lowerCase ? 'a' : 'A';

            const int lettersOffset = 26; // A...Z or a...z: length=26

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            if (!lowerCase)
                return builder.ToString();
            return builder.ToString().ToLower();
        }


        /// <summary>
        /// Runs the label and visibility lookups only once, after the first render. Later parameter
        /// changes do not recompute them.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                 await setValues();
				
				ObjectReference = DotNetObjectReference.Create(this);
               
                // Repaints so the label and display value computed above appear. shouldRender is
                // still true at this point.
                StateHasChanged();

                // Set last, so OnParametersSet begins comparing previous values only after the
                // computed state is shown.
                FirstRender = true;
            }
        }

        /// <summary>
        /// Releases the object reference the same way as Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
     
        /// <summary>
        /// Outer div carries the tooltip text from titleP and the display value. Inside it,
        /// TTContent and the platform pick one of four numeric-box variants. Each variant binds
        /// CustomNumericValue, captures the box into genericDateTimePicker and attaches a Blur
        /// handler to vBluredd.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "col-md pl-0");
            __builder.AddAttribute(2, "title", titleP);
            // With genericTextBoxVis unset, this becomes just "display:".
            __builder.AddAttribute(3, "style", "display:" + genericTextBoxVis);
            __builder.AddMarkupContent(4, "\n\n\n\n");
            if (TTContent == "")
            {
                #pragma warning disable BL0005
                if(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
#pragma warning restore BL0005
                    __builder.AddContent(5, "            ");
                    // On Android or iOS, inputmode "decimal" asks the browser for a digit keypad with a decimal point.
                    // The range, decimals, read-only state and label are otherwise the same as in
                    // the desktop branch.
                    __Blazor.mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDecimal.TypeInference.CreateSfNumericTextBox_0<decimal?>(__builder, 6, 7, ids, 8, new Dictionary<string, object>{
                { "inputmode", "decimal" }
            }, 9, DDMax, 10, DDMin, 11, DDDec, 12, isReadOnly, 13, Disabled, 14, FloatLabelType.Auto, 15, genericDateTimePickerVal, 16, CustomNumericValue, 17, EventCallback.Factory.Create<decimal?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => CustomNumericValue = __value, CustomNumericValue)), 18, () => CustomNumericValue, 19, ((__builder2) => {
                __builder2.AddMarkupContent(20, "\n                ");
                __builder2.OpenComponent<NumericTextBoxEvents<decimal?>>(21);
                __builder2.AddAttribute(22, "Blur", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<NumericBlurEventArgs<decimal?>>>(EventCallback.Factory.Create<NumericBlurEventArgs<decimal?>>(this, vBluredd)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(23, "\n            ");
            }), 24, ((__value) => genericDateTimePicker = (__value)));
                    __builder.AddMarkupContent(25, "\n");
                }
                else
                {
                    __builder.AddContent(26, "            ");
                    __Blazor.mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDecimal.TypeInference.CreateSfNumericTextBox_1<decimal?>(__builder, 27, 28, ids, 29, 
#pragma warning disable BL0005
                    true
#pragma warning restore BL0005
                    , 30, DDMax, 31, DDMin, 32, DDDec, 33, isReadOnly, 34, Disabled, 35, FloatLabelType.Auto, 36, genericDateTimePickerVal, 37, CustomNumericValue, 38, EventCallback.Factory.Create<decimal?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => CustomNumericValue = __value, CustomNumericValue)), 39, () => CustomNumericValue, 40, ((__builder2) => {
                __builder2.AddMarkupContent(41, "\n                ");
                __builder2.OpenComponent<NumericTextBoxEvents<decimal?>>(42);
                __builder2.AddAttribute(43, "Blur", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<NumericBlurEventArgs<decimal?>>>(EventCallback.Factory.Create<NumericBlurEventArgs<decimal?>>(this, vBluredd)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(44, "\n            ");
            }), 45, ((__value) => genericDateTimePicker = (__value)));
                    __builder.AddMarkupContent(46, "\n");
                }
            }
            else
            {
                __builder.AddContent(47, "        ");
                // The tooltip attaches by CSS selector, so Target "#numdeccontd" must match the id
                // given to the numeric box inside it. The ids parameter is not used in this
                // branch.
                __builder.OpenComponent<SfTooltip>(48);
                __builder.AddAttribute(49, "ID", "Tooltip");
                __builder.AddAttribute(50, "Target", "#numdeccontd");
                __builder.AddAttribute(51, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(TTContent));
                __builder.AddAttribute(52, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(53, "\n\n");
                #pragma warning disable BL0005
                if(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
#pragma warning restore BL0005
                    __builder2.AddContent(54, "                ");
                    // Inside the tooltip, the mobile box gets the decimal input mode and a fixed
                    // id matching the tooltip target.
                    __Blazor.mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDecimal.TypeInference.CreateSfNumericTextBox_2<decimal?>(__builder2, 55, 56, "numdeccontd", 57, new Dictionary<string, object>{
                { "inputmode", "decimal" }
            }, 58, DDDec, 59, DDMax, 60, isReadOnly, 61, Disabled, 62, FloatLabelType.Auto, 63, genericDateTimePickerVal, 64, CustomNumericValue, 65, EventCallback.Factory.Create<decimal?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => CustomNumericValue = __value, CustomNumericValue)), 66, () => CustomNumericValue, 67, ((__builder3) => {
                __builder3.AddMarkupContent(68, "\n                    ");
                __builder3.OpenComponent<NumericTextBoxEvents<decimal?>>(69);
                __builder3.AddAttribute(70, "Blur", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<NumericBlurEventArgs<decimal?>>>(EventCallback.Factory.Create<NumericBlurEventArgs<decimal?>>(this, vBluredd)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(71, "\n                ");
            }), 72, ((__value) => genericDateTimePicker = (__value)));
                    __builder2.AddMarkupContent(73, "\n");
                }
                else
                {
                    __builder2.AddContent(74, "                ");
                    __Blazor.mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDecimal.TypeInference.CreateSfNumericTextBox_3<decimal?>(__builder2, 75, 76, "numdeccontd", 77, 
#pragma warning disable BL0005
                    true
#pragma warning restore BL0005
                    , 78, DDDec, 79, DDMax, 80, isReadOnly, 81, Disabled, 82, FloatLabelType.Auto, 83, genericDateTimePickerVal, 84, CustomNumericValue, 85, EventCallback.Factory.Create<decimal?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => CustomNumericValue = __value, CustomNumericValue)), 86, () => CustomNumericValue, 87, ((__builder3) => {
                __builder3.AddMarkupContent(88, "\n                    ");
                __builder3.OpenComponent<NumericTextBoxEvents<decimal?>>(89);
                __builder3.AddAttribute(90, "Blur", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<NumericBlurEventArgs<decimal?>>>(EventCallback.Factory.Create<NumericBlurEventArgs<decimal?>>(this, vBluredd)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(91, "\n                ");
            }), 92, ((__value) => genericDateTimePicker = (__value)));
                    __builder2.AddMarkupContent(93, "\n");
                }
                __builder2.AddMarkupContent(94, "\n        ");
            }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(95, "\n");
            }
            __builder.AddMarkupContent(96, "\n");
            __builder.CloseElement();
        }

        
        #region "Blocks Screen"

        /// <summary>
        /// Async disposal path, releasing the same object reference as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }


        }

        #endregion


        /// <summary>
        /// Used only by RandomString.
        /// </summary>
        private readonly Random _random = new Random();

        /// <summary>
        /// Synchronous disposal path, releasing the object reference created after the first
        /// render, if one exists.
        /// </summary>
        public void Dispose()
        {
            
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

    }
}
