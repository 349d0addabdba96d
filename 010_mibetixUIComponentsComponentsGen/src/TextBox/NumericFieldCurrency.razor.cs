/*
 * A Syncfusion numeric box for a decimal? currency value whose label and visibility come from the
 * company's rename fields and the regional vocabulary. After the first render, OnAfterRenderAsync
 * calls setValues. setValues builds the label through GetRenamedFieldNA, which applies the
 * vocabulary and then any rename, and the display style through GetRenamedFieldDetailVisNA;
 * FirstRender is then set. From then on OnParametersSet compares the bound value, isReadOnly,
 * Disabled and TTContent with saved snapshots, and ShouldRender skips a re-render when none of
 * them changed. Edits go out through CustomNumericValue's setter, which raises
 * CustomNumericValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;


using Microsoft.JSInterop;


using System.Linq.Expressions;

using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// The currency field of NumericFieldCurrencyLong for a decimal amount (prices with cents): the same
    /// label, rename and validation handling, its value a decimal?. ids names the field for the page's styling.
    /// </summary>
    public partial class NumericFieldCurrency
    {
        [Parameter]
        public string ids { get; set; }

        [Inject]
        mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        DotNetObjectReference<NumericFieldCurrency> ObjectReference;
        SfNumericTextBox<decimal?> genericDateTimePicker;
        Syncfusion.Blazor.Buttons.SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;

        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; }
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
        public bool Disabled { get; set; } = true;

        public string genericDateTimePickerVal { get; set; }

        public string genericTextBoxVis { get; set; }
        [Parameter]
        public bool isReadOnly { get; set; } = false;

        /// <summary>
        /// Without a value from the parent, the bounds are 1000000 and -1000000.
        /// </summary>
        [Parameter]
        public decimal DDMax { get; set; } = 1000000;
        [Parameter]
        public decimal DDMin { get; set; } = -1000000;
        [Parameter]
        public string TTContent { get; set; } = "";

        private decimal? _value { get; set; }
        [Parameter]
        public decimal? CustomNumericValue
        {
            get { return _value; }
            // The change callback fires only when the new value differs, so a parent that passes
            // back the value it just received does not cause a second notification.
            set
            {
                if (_value != value)
                {
                    _value = value;
                    CustomNumericValueChanged.InvokeAsync(value);
                }
            }
        }

        bool FirstRender { get; set; }

        /// <summary>
        /// Snapshots of the last parameter pass; OnParametersSet compares against them to decide
        /// whether to re-render.
        /// </summary>
        decimal? CustomCustDropValuePrev { get; set; }
        bool isReadOnlyPrev;
        bool DisabledPrev;
        string TTContentPrev;

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        bool shouldRender = true;

        protected override void OnParametersSet()
        {


            if (FirstRender)
            {


                // After the first render, re-render only when the bound value, isReadOnly, Disabled
                // or TTContent differs from the last snapshot. Until FirstRender is set,
                // shouldRender keeps its initial true.
                this.shouldRender = CustomNumericValue == CustomCustDropValuePrev && isReadOnly == isReadOnlyPrev && Disabled == DisabledPrev && TTContent == TTContentPrev ? false : true;
                // A null value is saved as 0, so a value that stays null never equals the
                // snapshot. For example, null after null compares null against 0, and every
                // parameter pass then re-renders.
                CustomCustDropValuePrev = CustomNumericValue ?? default(decimal);
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }
        /// <summary>
        /// Blazor also consults this after first render for StateHasChanged calls, so once a pass
        /// finds nothing changed, internal refreshes are suppressed until a later pass sees a
        /// change.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<decimal?> CustomNumericValueChanged { get; set; }

        [CascadingParameter]
        [Parameter]
        public FluentValidator fluentValidator { get; set; }


        protected override async Task OnInitializedAsync()
        {



        }



        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }





        private string genericTextBoxBindVal { get; set; }

        async void vBluredd()
        {
        }


        /// <summary>
        /// Returns "" for a null value. Otherwise each MergeName is replaced with its MergeValue,
        /// but only when a ProfileDataID entry is found in the Blazor app context or else the
        /// session. For example, "{Customer} Cost" with "{Customer}" mapped to "Client" gives
        /// "Client Cost".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var textTransformedDesc = value;
            if (textTransformedDesc != null)
            {
                // This array is overwritten by TryGetValue's out argument, which is null when the
                // key is absent; the null check below relies on that.
                var PrimaryProfileID_ = new byte[500];
                var Stuf_ = false;
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                    Stuf_ = mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out PrimaryProfileID_);
                else
                    Stuf_ = mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out PrimaryProfileID_);

                if (PrimaryProfileID_ != null && Convert.ToString(Encoding.UTF8.GetString(PrimaryProfileID_)) != null)
                {
                    foreach (var onerv in regionalVocab)
                    {
                        textTransformedDesc = textTransformedDesc.Replace(onerv.MergeName, onerv.MergeValue);
                    }
                }
                // Braces are stripped only when both kinds appear, so "{Cost}" becomes "Cost" but
                // a lone "{" stays.
                if(textTransformedDesc.Contains('{') && textTransformedDesc.Contains('}'))
                {
                    textTransformedDesc = textTransformedDesc.Replace("{", "").Replace("}", "");
                }
                return textTransformedDesc;
            }
            else
                return "";
        }


        /// <summary>
        /// The rename key is typeOverride, or tableName when there is none, joined to fieldName
        /// with "-". For example, tableName "Stock" and fieldName "Cost2" give "Stock-Cost2". A
        /// matching rename's FieldName replaces the vocabulary label.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(mibetix.shared.ModelsEx.renameFieldDatas rfd)
        {
            var textTransformed = rfd.value;
            string PrefixType = "";
            if (rfd.typeOverride == null)
                PrefixType = rfd.tableName;
            else
                PrefixType = rfd.typeOverride;

            var _ID = PrefixType + "-" + rfd.fieldName;

            // GetRegionalVocabNA returns "" rather than null, so the vocabulary result always
            // replaces rfd.value here.
            var textTransformedDesc = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (textTransformedDesc != null)
                textTransformed = textTransformedDesc;

      
            var render_rename_field = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (render_rename_field != null)
                textTransformed = render_rename_field.FieldName;


            return textTransformed;
        }

        /// <summary>
        /// Uses the same key rule as GetRenamedFieldNA. The result is "none" only when a matching
        /// rename marks the field hidden; with no match the field shows as "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(mibetix.shared.ModelsEx.renameFieldData rfd)
        {
            string PrefixType = "";
            if (rfd.typeOverride == null)
                PrefixType = rfd.tableName;
            else
                PrefixType = rfd.typeOverride;

            var _ID = PrefixType + "-" + rfd.fieldName;
            bool IsVisible = true;
            var render_rename_field = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (render_rename_field != null)
                IsVisible = render_rename_field.IsVisible;

            if (!IsVisible)
                return "none";

            return "block";
        }

        /// <summary>
        /// Runs only when entityType, renameFields and regionalVocab are all set. Otherwise
        /// genericTextBoxVis and genericDateTimePickerVal keep their previous values. It returns
        /// true either way.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null)
            {

                if (renameFields != null)
                {

                    mibetix.shared.ModelsEx.renameFieldData mp = new mibetix.shared.ModelsEx.renameFieldData
                    {
                        renameFields = renameFields,
                        fieldName = nameOfString,
                        entType = entityType,
                        typeOverride = entityTypeOverride,
                        tableName = entityType.Name,

                    };

                    genericTextBoxVis = await GetRenamedFieldDetailVisNA(mp);


                }



                // The label starts from defaultNameOfString; entityTypeOverride, when given,
                // replaces the entity's name in the rename key.
                mibetix.shared.ModelsEx.renameFieldDatas mh = new mibetix.shared.ModelsEx.renameFieldDatas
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

                genericDateTimePickerVal = await GetRenamedFieldNA(mh);
            }

            return true;
        }

        protected override async Task OnParametersSetAsync()
        {

            if (entityType != null)
            {
            }

        }


        /// <summary>
        /// Each character comes from offset up to offset + 26 exclusive, so only 'A' to 'Z', or 'a'
        /// to 'z' when lowerCase is set. A size of 3 gives three such letters.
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


        /// <summary>
        /// setValues runs after the first render, so the label and visibility appear only on the
        /// re-render from StateHasChanged. That re-render goes through because shouldRender is
        /// still true. FirstRender is set last so that snapshotting in OnParametersSet starts only
        /// after this.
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





        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// DisposeOld, DisposeAsync and Dispose each release the same DotNetObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }


        public async void Dispose()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }




    }

}
