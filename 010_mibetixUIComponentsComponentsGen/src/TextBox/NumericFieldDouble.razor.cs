/*
 * A Blazor component that wraps a Syncfusion numeric box for a nullable double and works out its
 * label text and CSS visibility from rename-field and regional-vocabulary lists. After the first
 * render, OnAfterRenderAsync calls setValues, which builds the label through GetRenamedFieldNA and
 * the display value through GetRenamedFieldDetailVisNA, then sets FirstRender. From then on,
 * OnParametersSet compares incoming parameters with saved copies to decide whether ShouldRender
 * lets a render happen. The CustomNumericValue setter raises CustomNumericValueChanged only when
 * the value really changes. The three dispose methods release the DotNetObjectReference made on
 * first render.
 */
using FluentValidation;
using FluentValidation.Results;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Threading.Tasks;
using Syncfusion.Blazor.Calendars;

using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System.Text.Json;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class NumericFieldDouble : ComponentBase, IDisposable, IAsyncDisposable
    {
       
        /// <summary>
        /// Created only on the first render in OnAfterRenderAsync, so it stays null until then;
        /// every dispose method checks for that.
        /// </summary>
        private DotNetObjectReference<NumericFieldDouble> ObjectReference;

        SfNumericTextBox<double?> genericDateTimePicker;
        SfCheckBox<bool> genericCheckBox;
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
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

        public string genericDateTimePickerVal { get; set; }
        

        public string genericTextBoxVis { get; set; }
        

        [Parameter]
        public bool isReadOnly { get; set; }


        [Parameter]
        public bool Disabled { get; set; } = true;
        [Parameter]
        public string TTContent { get; set; } = "";

        /// <summary>
        /// Backing store for CustomNumericValue; only the setter below writes it.
        /// </summary>
        double? _value {get;set;}
        [Parameter]
        public double? CustomNumericValue
        {
            get { return _value; }
            set
            {
                // Equal values, including null to null, return early, so a two-way bound parent
                // writing the same value back does not raise CustomNumericValueChanged again.
                if (EqualityComparer<double?>.Default.Equals(value, _value))
                    return;
                _value = value;
                // The callback task is not awaited, so the setter returns before the parent's
                // handler finishes.
                CustomNumericValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// Stays false until OnAfterRenderAsync finishes the first render; until then
        /// OnParametersSet compares nothing and the saved copies keep their defaults.
        /// </summary>
        bool FirstRender { get; set; }
        double? CustomCustDropValuePrev { get; set; }
        bool isReadOnlyPrev;
        bool DisabledPrev;
        string TTContentPrev;

        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // ShouldRender reads this flag, so a parent re-render that leaves
                // CustomNumericValue, isReadOnly, Disabled and TTContent unchanged skips this
                // component's render; before the first render has finished, every render goes ahead.
                shouldRender = CustomNumericValue != CustomCustDropValuePrev
                    || isReadOnly != isReadOnlyPrev || Disabled != DisabledPrev || TTContent != TTContentPrev;
                // A null value is saved as 0, so if CustomNumericValue stays null, the next check
                // is null != 0, which is true, and the render goes ahead.
                CustomCustDropValuePrev = CustomNumericValue.GetValueOrDefault();
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }
        private bool shouldRender = true;
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<double?> CustomNumericValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {


        }

        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        string genericTextBoxBindVal { get; set; }
        private async void vBluredd()
        {

        }
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Applies each vocabulary entry to the text in list order, then removes braces only when
        /// both '{' and '}' appear; for example "{Client} total" with MergeName "Client" and
        /// MergeValue "Patient" becomes "Patient total". A null value gives "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var newString = value;
            if (newString != null)
            {

                // If the lookup below finds nothing, id comes back null and the 500-byte array in
                // the next statement is used instead.
                byte[]? id = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out id);
                }
                else
                {

                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out id);
                }
                // Encoding.GetString never returns null, so the replacement loop runs for every
                // non-null value; regionalVocab must then be non-null, which setValues checks
                // before calling.
                var strProfileDataID = Convert.ToString(System.Text.Encoding.UTF8.GetString(id ?? new byte[500]));
                if (strProfileDataID != null)
                {
                    // Later entries act on text that earlier entries have already changed, so the
                    // order of the list matters.
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        newString = newString.Replace(rv.MergeName, rv.MergeValue);
                    }
                }
                if (newString.Contains('{') && newString.Contains('}'))
                {
                    newString = newString.Replace("{", "").Replace("}", "");
                }

                return newString;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Builds the key from typeOverride when it is set and from tableName otherwise: override
        /// null, table "Order", field "Total" gives "Order-Total". The vocabulary-adjusted text is
        /// the default, and a matching rename entry's FieldName replaces it. There is no await, so
        /// it finishes synchronously.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string returnValue = rfd.value;
            string tableN = "";
            if (rfd.typeOverride == null)
            {
                tableN = rfd.tableName;
            }
            else
            {
                tableN = rfd.typeOverride;
            }
            string _ID = tableN + "-" + rfd.fieldName;

            string regV = GetRegionalVocabNA(rfd.value, regionalVocab);
            // GetRegionalVocabNA never returns null, so returnValue always takes its result.
            if (regV != null) { returnValue = regV; };
            // If several entries share the key, only the first one counts.
            var selected = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (selected != null)
            {
                returnValue = selected.FieldName;
            }
            
            return returnValue;
        }
        /// <summary>
        /// Uses the same key rule as GetRenamedFieldNA and returns a CSS display value: "none" only
        /// when a matching entry has IsVisible false, and "block" when there is no match.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string tableN = "";
            if (rfd.typeOverride == null)
            {
                tableN = rfd.tableName;
            }
            else
            {
                tableN = rfd.typeOverride;
            }
            string _ID = tableN + "-" + rfd.fieldName;

            bool returnValue = true;

            var selected = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (selected != null)
            {
                returnValue = selected.IsVisible;
            }
            if (!returnValue)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }
        #region viscontrols
        /// <summary>
        /// Runs only when entityType, renameFields and regionalVocab are all non-null; otherwise
        /// the label and visibility keep their earlier values, which are null at first. It always
        /// returns true.
        /// </summary>
        public async Task<bool> setValues()
        {

            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                // tableName is always entityType.Name, and entityTypeOverride, when set, takes its
                // place in the lookup key.
                var rfd = new renameFieldData { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);



                var rfds = new renameFieldDatas { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };
                genericDateTimePickerVal = await GetRenamedFieldNA(rfds);
            }
            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            
        }

        /// <summary>
        /// The order matters: values are computed first, StateHasChanged shows them while
        /// shouldRender is still true, and only then does FirstRender turn on parameter comparison.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                await setValues();
                ObjectReference =DotNetObjectReference.Create(this);
                StateHasChanged();
                FirstRender = true;
            }
        }
        #endregion
        /// <summary>
        /// Same release logic as Dispose and DisposeAsync; none of these awaits anything.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
            
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Random.Next excludes its upper bound, so each character falls between offset and
        /// offset+25, that is 'A'–'Z' or 'a'–'z'; size 3 gives something like "QXB".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new System.Text.StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';
            for (int i = 0; i < size; i++)
            {
                char @char = (char)_random.Next(offset, offset + 26);
                _ = builder.Append(@char);
            }
            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        /// <summary>
        /// Releases the interop reference if the first render created one; otherwise it does
        /// nothing.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
