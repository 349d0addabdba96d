/*
 * Wraps a Syncfusion nullable-bool checkbox as a Blazor component that keeps its value in sync
 * with a parent and works out a caption and visibility for the field it represents. After the
 * first render, setValues builds a lookup key from the entity type (or an override) and
 * nameOfString. It then stores a CSS display value from the matching RenameField and a caption
 * made from defaultNameOfString with regional vocabulary substituted and any matching rename
 * applied. Value changes go out through CustomCheckBoxValueChanged and the ValueChanged action.
 * OnParametersSet and ShouldRender share the shouldRender flag, so after the first render the
 * component re-renders only when the bound value changes.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class CheckBoxField
    {
        /// <summary>
        /// Created only in the first OnAfterRenderAsync pass, so it stays null until then and the
        /// dispose methods skip it.
        /// </summary>
        DotNetObjectReference<CheckBoxField> ObjectReference;
        /// <summary>
        /// As in the other fields, true lets the box be changed. Only the checkbox rendered without a tooltip receives this value.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;
        [Parameter] public string ids { get; set; }= "_cbtemp";
        [Parameter] public string TTContent { get; set; } = "";

        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        SfCheckBox<bool?> genericCheckBoxPickerBox { get; set; }

        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }
        [Parameter]
        public string entityTypeOverride { get; set; }
        /// <summary>
        /// Caption text produced by GetRenamedFieldNA in setValues; stays null until setValues has
        /// run with all three lookup parameters set.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }
        /// <summary>
        /// Either "block" or "none", set by setValues from the matching RenameField's IsVisible;
        /// null until then.
        /// </summary>
        public string genericTextBoxVis { get; set; }

        private bool? _value;
        [Parameter]
        public bool? CustomCheckBoxValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Assigning the value already held, including null over null, returns here, so the
                // parent is not notified twice for the same value.
                if (EqualityComparer<bool?>.Default.Equals(value, _value))
                {
                    return; // Prevent unnecessary updates
                }
                _value = value;
                // The callback task is not awaited, so the setter returns before the parent has
                // handled the change.
                CustomCheckBoxValueChanged.InvokeAsync(value); // Notify parent immediately
            }
        }
        /// <summary>
        /// Becomes true only at the end of the first OnAfterRenderAsync pass; until then
        /// OnParametersSet leaves shouldRender at its initial true.
        /// </summary>
        private bool FirstRender { get; set; }
        private bool? CustomCustDropValuePrev { get; set; }
        protected override void OnParametersSet()
        {
            
            if (FirstRender)
            {
                // The stored copy uses GetValueOrDefault, so null is kept as false. Example: true
                // arriving after false sets shouldRender true; false arriving again sets it false;
                // null arriving after false compares null with false and renders.
                if (CustomCheckBoxValue != CustomCustDropValuePrev)
                {
                    shouldRender = true;
                    CustomCustDropValuePrev = CustomCheckBoxValue.GetValueOrDefault();
                }
                else
                {
                    shouldRender = false;
                    CustomCustDropValuePrev = CustomCheckBoxValue.GetValueOrDefault();
                }
            }
            }
        protected override bool ShouldRender()
        {
            // After the first render, a parameter update that leaves CustomCheckBoxValue unchanged
            // suppresses the render that would follow.
            return shouldRender; // Allow re-rendering
        }
        [Parameter] public Action<bool?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<bool?> CustomCheckBoxValueChanged { get; set; }
        [CascadingParameter]
        [Parameter]public FluentValidator fluentValidator { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }
        [Parameter]
        public Action<EditContext,string> blurredPassMS { get; set; }
        public ValidationMessageStore ValidationMessageStore;
        string genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {

        }
        async void onValueChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // When the change event carries a null Checked, neither ValueChanged nor
            // CustomCheckBoxValueChanged is raised.
            if (args.Checked != null)
            {
                // Both branches pass the component's current CustomCheckBoxValue, not
                // args.Checked, to ValueChanged; the else branch passes null, which is that same
                // value.
                if (CustomCheckBoxValue != null)
                {
                    if (ValueChanged != null)
                    {
                        ValueChanged.Invoke(CustomCheckBoxValue);
                    }
                }
                else
                {
                    if (ValueChanged != null)
                    {
                        ValueChanged.Invoke(null);
                    }
                }

                  await CustomCheckBoxValueChanged.InvokeAsync(CustomCheckBoxValue);
            }
        }
        /// <summary>
        /// Returns "" for a null value; otherwise returns the value after vocabulary substitution
        /// and brace removal, never null.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {

            string vocabvalue = value;
            if (value != null)
            {
                byte[] profileID = new byte[500];
                // The profile id comes from AppContext3.Current when AppContext3.isBlazor is set,
                // otherwise from the session; the array allocated above is only the starting value
                // of the out argument.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out profileID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out profileID);
                }
                // Vocabulary is substituted only when a profile id was found. Entries are applied
                // in list order, each to the previous result, so a later MergeName can match text
                // produced by an earlier MergeValue.
                if (profileID != null && Convert.ToString(Encoding.UTF8.GetString(profileID)) != null)
                {
                    foreach (RegionalVocab erv in regionalVocab)
                    {
                        vocabvalue = vocabvalue.Replace(erv.MergeName, erv.MergeValue);
                    }
                }
                // All braces are stripped, but only when the text has at least one of each.
                // Example: "{Status}" with no matching vocabulary becomes "Status", while
                // "Status}" is returned unchanged.
                if (vocabvalue.Contains("{") && vocabvalue.Contains("}"))
                {
                    vocabvalue = vocabvalue.Replace("{", "").Replace("}", "");
                }
                return vocabvalue;
            }
            return "";
        }

        /// <summary>
        /// Builds the caption from rfd.value, replaces it with the vocabulary result, then lets a
        /// matching RenameField's FieldName override it. Uses the component's regionalVocab and
        /// renameFields, not the lists carried in rfd, and awaits nothing.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string fieldval = rfd.value;
            string type ="";
            if (rfd.typeOverride == null)
            {
                type = rfd.tableName;
            }
            else
            {
                type = rfd.typeOverride;
            }
            // Type and field name joined by a hyphen; table Order, field IsActive and no override
            // give "Order-IsActive".
            string _ID = type + "-" + rfd.fieldName;

            var datum = GetRegionalVocabNA(rfd.value, regionalVocab);
            // GetRegionalVocabNA never returns null, so fieldval is always replaced here, and a
            // null rfd.value becomes "".
            if (datum != null)
            {
                fieldval = datum;
            }

            // The first RenameField with the matching ID wins; later duplicates are ignored.
            var exist = renameFields.FirstOrDefault(x => x.ID == _ID);
          
            if (exist != null)
            {
                fieldval = exist.FieldName;
            }
            return fieldval;
        }

        /// <summary>
        /// Gives "none" only when a RenameField with the same type-field key has IsVisible false;
        /// no match, or a visible match, gives "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string type = "";
            if (rfd.typeOverride == null)
            {
                type = rfd.tableName;
            }
            else
            {
                type = rfd.typeOverride;
            }
            string _ID = type + "-" + rfd.fieldName;
            bool ret = true;
            var exist = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (exist != null)
            {
                ret = exist.IsVisible;  
            }
            if (!ret)
            {
                return "none";
            }

            return "block";
        }
        public async Task<bool> setValues()
        {
            // Does nothing unless entityType, renameFields and regionalVocab are all set; it
            // returns true either way.
            if (entityType != null && renameFields != null && regionalVocab != null)
            {
                renameFieldData renameFieldData = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(renameFieldData);
                renameFieldDatas renameFieldDatas = new renameFieldDatas()
                {
                    value = defaultNameOfString,
                    renameFields = renameFields,
                    regionalVocab = regionalVocab,
                    fieldName = nameOfString,
                    typeName = entityType.Name,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                    ,entType = entityType
                };
                genericDateTimePickerVal = await GetRenamedFieldNA(renameFieldDatas);
            }
            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            var _ = entityType;
        }


        /// <summary>
        /// Builds size random ASCII letters, uppercase by default or lowercase when asked; size 0
        /// gives "".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            StringBuilder builder = new StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):  
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.  

            // char is a single Unicode character  
            char offset = lowerCase ? 'a' : 'A';
            const int lettersOffset = 26; // A...Z or a..z: length=26  

            for (var i = 0; i < size; i++)
            {
                // Random.Next excludes its upper bound, so offset to offset + 26 covers exactly 26
                // letters; with 'A' (65) that is 65 through 90, 'A' through 'Z'.
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }


        readonly Random _random = new Random();
        /// <summary>
        /// Starts true so the initial render and the re-render after first-render setup both
        /// happen.
        /// </summary>
        private bool shouldRender = true;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // setValues runs before StateHasChanged so the re-render shows the resolved
                // caption and visibility.
                await setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                StateHasChanged();
                // Set last, so the value comparison in OnParametersSet starts only once this setup
                // is done.
                FirstRender = true;

            }
        }

        /// <summary>
        /// DisposeOld, DisposeAsync and Dispose each release the object reference the same way and
        /// do nothing if the first render never ran.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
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
