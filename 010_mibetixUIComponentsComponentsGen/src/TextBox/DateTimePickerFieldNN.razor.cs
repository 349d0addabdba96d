/*
 * Blazor component that shows a date-time picker with a label whose text and visibility come from
 * per-field rename settings and regional vocabulary. After the first render, setValues builds the
 * label and the CSS display value, then forces one more render. From then on, OnParametersSet lets
 * the component redraw only when the bound date or Disabled has changed since the previous
 * parameter pass. A two-way bound date value raises CustomDateTimeValueChanged whenever it is
 * given a new value. The .NET object reference created on first render is released by any of the
 * dispose methods.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using System.Text;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using System.Security.Principal;
using system = mibetix.shared;
using Accelist.FluentValidation.Blazor;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class DateTimePickerFieldNN : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created in OnAfterRenderAsync on the first render and released by DisposeAsync, Dispose
        /// or DisposeOld, each of which does nothing if it was never created.
        /// </summary>
        DotNetObjectReference<DateTimePickerFieldNN> ObjectReference;
        public List<shared.ModelsCore.RenameField> renameFieldsPrev { get; set; } = new List<shared.ModelsCore.RenameField>();

        SfDateTimePicker<DateTime> genericDateTimePicker;
        SfCheckBox<bool> genericCheckBox;

        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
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
        private string genericTextBoxBindVal { get; set; }
        public string genericDateTimePickerVal { get; set; }//this is the Text Label
        public string genericTextBoxVis { get; set; }
        [Parameter]
        public string TTContent { get; set; } = "";
        public string RandomString(int size, bool lowerCase = false)
        {
            // Each character is drawn from the 26 letters starting at startChar, because the upper
            // bound of Random.Next is exclusive; for example, size 4 could give "QXAB".
            var builder = new StringBuilder(size);
            var startChar = lowerCase ? 'a' : 'A';

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(startChar, startChar + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }
        private readonly Random _random = new Random();

        [Parameter]
        public EventCallback<DateTime> ValueChanged { get; set; }
        private DateTime _value;
        [Parameter]
        public DateTime CustomDateTimeValue
        {
            get => _value;
            // Setting the same date again is ignored, so the callback fires only on a real change.
            // The setter raises CustomDateTimeValueChanged, not ValueChanged.
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(value, _value))
                    return;
                _value = value;
                CustomDateTimeValueChanged.InvokeAsync(value);
            }
        }
        [Parameter]
        public EventCallback<DateTime> CustomDateTimeValueChanged { get; set; }

        /// <summary>
        /// These hold the date and Disabled seen on the last parameter pass. They start at
        /// DateTime's default and false, while Disabled defaults to true. So the first comparison
        /// after the first render redraws unless the date is still default and Disabled has been
        /// set to false.
        /// </summary>
        private DateTime CustomCustDropValuePrev { get; set; }

        private bool DisabledPrev { get; set; }

        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Runs only after the first render has finished. Rendering is suppressed when the
                // bound value and Disabled equal the ones seen on the previous parameter pass, so unrelated
                // parent re-renders do not redraw the picker. The previous values are then updated
                // for the next comparison.
                shouldRender = CustomDateTimeValue != CustomCustDropValuePrev || Disabled != DisabledPrev;
                CustomCustDropValuePrev = CustomDateTimeValue;
                DisabledPrev = Disabled;
            }
        }

        public Microsoft.AspNetCore.Components.Forms.ValidationMessageStore ValidationMessageStore;
        [CascadingParameter, Parameter]
        public Microsoft.AspNetCore.Components.Forms.FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        private async void vBluredd()
        {
        }



        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            // Null input returns an empty string, so callers always get a non-null result.
            string returnValue = value;
            if (returnValue != null)
            {
                // The 500-byte array is only an initial value, because TryGetValue assigns its out
                // argument. It reads ProfileDataID from AppContext3 under Blazor and from the
                // AppContext2 session otherwise.
                byte[] d_ProfileDataID = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out d_ProfileDataID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out d_ProfileDataID);
                }
                // Vocabulary substitution runs only when a ProfileDataID value was found. Each
                // entry's MergeName is replaced in turn, so a later entry can act on text produced
                // by an earlier one.
                if (d_ProfileDataID != null && Convert.ToString(Encoding.UTF8.GetString(d_ProfileDataID)) != null)
                {
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        returnValue = returnValue.Replace(rv.MergeName, rv.MergeValue);
                    }
                }


                // Braces are stripped only when both kinds appear. For example, "{Order} Date"
                // with no matching entry becomes "Order Date", but "{Order Date" keeps its brace.
                if (returnValue.Contains('{') && returnValue.Contains('}'))
                {
                    returnValue = returnValue.Replace("{", "")
                                             .Replace("}", "");
                }
                return returnValue;
            }
            return "";
        }
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string rn = rfd.value;
            string _typename = "";
            // The lookup key is the override, or the table name if there is none, plus "-" plus
            // the field name; for example, table "Invoice" and field "DueDate" give
            // "Invoice-DueDate".
            if (rfd.typeOverride == null) { _typename = rfd.tableName; } else { _typename = rfd.typeOverride; }


            string _ID = _typename + "-" + rfd.fieldName;

            string RegionalVocabResult = GetRegionalVocabNA(rfd.value, regionalVocab);//get first the regional vocab, there is precedence for renamed field
            if (RegionalVocabResult != null)
            {
                rn = RegionalVocabResult;
            }
            //if there is a name change we need to incorporate that here, overwrite the 
            var lrn = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (lrn != null)
            {
                rn = lrn.FieldName;
            }



            return rn;
        }

        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string _typename = "";
            if (rfd.typeOverride == null) { _typename = rfd.tableName; } else { _typename = rfd.typeOverride; }



            string _ID = _typename + "-" + rfd.fieldName;


            //if there is a name change we need to incorporate that here, overwrite the 
            var lrn = renameFields.FirstOrDefault(x => x.ID == _ID);

            // Only an entry with IsVisible explicitly false hides the field. A missing entry, null
            // or true all give "block".
            bool? vsBD = true;

            if (lrn != null)
            {
                vsBD = lrn.IsVisible;
            }

            if (vsBD == false)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }
        /// <summary>
        /// Starts true, so every render happens until FirstRender is set and OnParametersSet begins
        /// comparing values.
        /// </summary>
        private bool shouldRender = true;
        protected override bool ShouldRender() => this.shouldRender;

        private bool FirstRender { get; set; }
        public async Task<bool> setValues()
        {
            // these checks prevents the error: null property exception from rendering
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                renameFieldData rfdGenericTextBoxVis = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name
                };
                // Holds a CSS display value, "none" or "block", rather than a label.
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfdGenericTextBoxVis);

                renameFieldDatas rfd = new renameFieldDatas()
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
                genericDateTimePickerVal = await GetRenamedFieldNA(rfd);

            }


            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            _ = entityType;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The label is built after the first render, and StateHasChanged redraws with it while
            // shouldRender is still true. FirstRender is set last, so OnParametersSet starts
            // suppressing renders only after this initial redraw has been requested.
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
