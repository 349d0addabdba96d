/*
 * Wraps a Syncfusion numeric text box for a nullable int, with two-way binding through
 * CustomNumericValue and CustomNumericValueChanged. After the first render, setValues works out a
 * label and a CSS display value ("none" or "block") from renameFields and regionalVocab, keyed by
 * the entity type name (or entityTypeOverride) and nameOfString. The label starts from
 * defaultNameOfString, gets regional vocabulary replacements when a ProfileDataID is found, loses
 * its braces, and is overridden by a matching RenameField. Once that first render completes,
 * FirstRender is set, and OnParametersSet then limits redraws. The dispose methods release the
 * DotNetObjectReference created on first render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Text;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using System.Runtime.CompilerServices;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
#pragma warning disable CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005
    public partial class NumericFieldInt : IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Null until the first OnAfterRenderAsync creates it; each of the three dispose methods
        /// releases it when it is set.
        /// </summary>
        DotNetObjectReference<NumericFieldInt> ObjectReference;

        #region variables

        /// <summary>
        /// Defaults to true, so the control starts disabled unless the parent passes false.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
        [Parameter]
        public string TTContent { get; set; } = "";
        private SfNumericTextBox<int?> genericDateTimePicker;

        [Parameter]
        public int DDMax { get; set; } = 1000000;
        [Parameter]
        public int DDMin { get; set; } = -1000000;
        /// <summary>
        /// Receives the label from GetRenamedFieldNA in setValues; stays null when setValues skips
        /// its work because entityType, renameFields or regionalVocab is null.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }

        private SfCheckBox<bool> genericCheckBox;

        /// <summary>
        /// Receives "none" or "block" from GetRenamedFieldDetailVisNA; stays null under the same
        /// conditions as the label.
        /// </summary>
        public string genericTextBoxVis { get; set; }

        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        [Parameter]
        public bool isReadOnly { get; set; }
        [Parameter]
        public Type entityType { get; set; }
        [Parameter]
        public List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [Parameter]
        public List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public string entityTypeOverride { get; set; }
        [Parameter]
        public string nameOfString { get; set; }
        [Parameter]
        public string defaultNameOfString { get; set; }


#pragma warning disable MA0046 // Use EventHandler<T> to declare events
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }



        private int? _value { get; set; }
        [Parameter]
        public int? CustomNumericValue
        {
            get => _value;
            // The equality check stops a loop when the parent feeds the same value back after the
            // callback: setting 5 while holding 5, or null while holding null, returns without
            // raising CustomNumericValueChanged. The InvokeAsync task is not awaited, so the
            // setter returns before the parent has handled the change.
            set
            {
                if (EqualityComparer<int?>.Default.Equals(value, _value))
                    return;
                _value = value;
                CustomNumericValueChanged.InvokeAsync(value);
            }
        }

        [Parameter]
        public EventCallback<int?> CustomNumericValueChanged { get; set; }
#pragma warning restore MA0046 // Use EventHandler<T> to declare events

        #endregion
        private bool FirstRender { get; set; }
        /// <summary>
        /// Because a null value is saved as 0, a later null value still differs from it (null !=
        /// 0), so a parameter pass that keeps a null value triggers another redraw.
        /// </summary>
        private int? CustomCustDropValuePrev { get; set; }
        private bool isReadOnlyPrev;
        private bool DisabledPrev;
        private string TTContentPrev;
        [Parameter]
        public Action<EditContext, string?>? blurredPassMS { get; set; }
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Parameter updates only decide whether to redraw once the first render has
                // finished; until then shouldRender stays true. Other parameter changes with the
                // same value, isReadOnly, Disabled and TTContent skip the redraw.
                shouldRender = CustomNumericValue != CustomCustDropValuePrev
                    || isReadOnly != isReadOnlyPrev || Disabled != DisabledPrev || TTContent != TTContentPrev;
                // This keeps the values from the last check for comparison. A null value is stored
                // as 0.
                CustomCustDropValuePrev = CustomNumericValue ?? 0;
                isReadOnlyPrev = isReadOnly;
                DisabledPrev = Disabled;
                TTContentPrev = TTContent;
            }
        }

#pragma warning disable BL0006 
        /// <summary>
        /// This returns the flag that OnParametersSet computes, so redraws follow changes of the
        /// value, isReadOnly, Disabled and TTContent only.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
#pragma warning restore BL0006 

        /// <summary>
        /// Starts true so that every render before FirstRender is set goes ahead.
        /// </summary>
        private bool shouldRender = true;

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Returns "" for a null input. Vocabulary replacements run only when a ProfileDataID entry
        /// is found, read from AppContext3 when isBlazor is set and from the AppContext2 session
        /// otherwise. Example: "{Client} Name" with no matching MergeName becomes "Client Name"
        /// through the brace removal.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string renamedField = value;
            if (renamedField != null)
            {
                // The out argument of TryGetValue always overwrites this buffer, so its size has
                // no effect.
                byte[] currentProfileDataID = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out currentProfileDataID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out currentProfileDataID);
                }
                // The decoded text is only checked for null; it is not used to pick replacements.
                string? ID = currentProfileDataID == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(currentProfileDataID));
                if (ID != null)
                {
                    foreach (RegionalVocab suz in regionalVocab)
                    {
                        renamedField = renamedField.Replace(suz.MergeName, suz.MergeValue);
                    }
                }
                // Braces are stripped only when both kinds appear, so "a{b" keeps its brace.
                if (renamedField.Contains('{') && renamedField.Contains('}'))
                {
                    renamedField = renamedField.Replace("{", "").Replace("}", "");
                }
                return renamedField;
            }
            else
            {
                return ""; ;
            }
        }
        /// <summary>
        /// The lookup key is the type (typeOverride if set, otherwise tableName), a hyphen, and
        /// fieldName; for example, "Order" and "Qty" give "Order-Qty". The vocabulary result
        /// replaces rfd.value first, and a RenameField with that ID then takes priority through its
        /// FieldName.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(mibetix.shared.ModelsEx.renameFieldDatas rfd)
        {
            string? renamedField = rfd.value;
            string itemType = "";
            if (rfd.typeOverride == null)
            {
                itemType = rfd.tableName;
            }
            else
            {
                itemType = rfd.typeOverride;
            }
            string _ID = itemType + "-" + rfd.fieldName;
            string renameDetailVocabValue = "";
            renameDetailVocabValue = GetRegionalVocabNA(rfd.value, regionalVocab);

            if (renameDetailVocabValue != null)
            {
                renamedField = renameDetailVocabValue;
            }
            RenameField rn = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rn != null)
            {
                renamedField = rn.FieldName;
            }

            return renamedField;
        }


        /// <summary>
        /// Uses the same key as GetRenamedFieldNA. Visibility defaults to true, so only a matching
        /// RenameField whose IsVisible is explicitly false yields "none"; a missing entry or a null
        /// IsVisible gives "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(mibetix.shared.ModelsEx.renameFieldData rfd)
        {
            string itemType = "";
            if (rfd.typeOverride == null)
            {
                itemType = rfd.tableName;
            }
            else
            {
                itemType = rfd.typeOverride;
            }
            string _ID = itemType + "-" + rfd.fieldName;
            bool? ret = true;
            RenameField rn = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (rn != null)
            {
                ret = rn.IsVisible;
            }
            if (ret == false)
            {
                return "none";
            }
            return "block";
        }

        /// <summary>
        /// Returns true whether or not the guard lets the lookups run. Visibility uses nameOfString
        /// as the field, and the label starts from defaultNameOfString.
        /// </summary>
        public async Task<bool> setValues()
        {


            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                mibetix.shared.ModelsEx.renameFieldData rfd = new mibetix.shared.ModelsEx.renameFieldData
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);


                mibetix.shared.ModelsEx.renameFieldDatas rfd2 = new mibetix.shared.ModelsEx.renameFieldDatas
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
                genericDateTimePickerVal = await GetRenamedFieldNA(rfd2);
            }

            return true;
        }

        /// <summary>
        /// The validator can arrive as a cascading value or be passed directly as a parameter.
        /// </summary>
        [CascadingParameter]
        [Parameter]
        public FluentValidator? fluentValidator { get; set; } = null;
        public Microsoft.AspNetCore.Components.Forms.ValidationMessageStore ValidationMessageStore;
        private string genericTextBoxBindVal { get; set; }
        private async void vBluredd() {
        }

        private readonly Random _random = new Random();
        /// <summary>
        /// Random.Next excludes its upper bound, so each character falls in the 26 letters starting
        /// at 'A' or 'a'; size 3 gives three letters, such as "QXB".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);
            char offset = lowerCase ? 'a' : 'A';
            for (int i = 0; i < size; i++)
            {
                char @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }


#pragma warning disable CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005
        protected override async Task OnParametersSetAsync()
        {
            Type? type1type = entityType;
        }
#pragma warning restore CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005

        public List<mibetix.shared.ModelsCore.RenameField> renameFieldsPrev { get; set; } = new();


        /// <summary>
        /// setValues runs before StateHasChanged so the queued render shows the computed label and
        /// visibility. FirstRender is set only afterward, so OnParametersSet first compares against
        /// default previous values; a value of 7 against a null previous value causes a redraw.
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

#pragma warning disable CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005
        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose(); ;
        }

        /// <summary>
        /// Disposes the same reference as Dispose and DisposeOld, so whichever one runs first
        /// releases it.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        public async void Dispose()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }
#pragma warning restore CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005
    }
#pragma warning restore ASP0006, BL0006, CS1591, CS1573, CS0419, CS0168, CS0649, CS0169, CA1416, CA1416, BL0005
}
