/*
 * Renders a Syncfusion time picker bound to a nullable DateTime, and derives its label and
 * visibility from rename and regional-vocabulary lists passed in as parameters. After the first
 * render, setValues builds an ID from the entity's table name (or its override) plus the field
 * name. It looks that ID up in renameFields to choose a CSS display value and a label, with
 * regional merge values applied to the default label first. CustomTimeValue raises
 * CustomTimeValueChanged only when the value actually changes, and once the first render is done,
 * OnParametersSet suppresses re-rendering when the incoming value matches the last one seen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MatBlazor;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Net.Http;
using Syncfusion.Blazor.Calendars;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class TimePickerField: ComponentBase, IAsyncDisposable, IDisposable
    {
        [Inject]
        private shared.ModelsEx.HttpService httpService { get; set; }

        /// <summary>
        /// Created only after the first render and null until then, which is why each dispose path
        /// checks it before disposing.
        /// </summary>
        private DotNetObjectReference<TimePickerField> ObjectReference;


        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; }
        [Parameter]
        public  Type entityType {get;set;}
        [Parameter]
        public List<RenameField> renameFields {get;set;}
        [Parameter]
        public string entityTypeOverride {get;set;}
        [Parameter]
        public List<RegionalVocab> regionalVocab {get;set;}
        [Parameter]
        public string nameOfString { get; set; }
        [Parameter]
        public string defaultNameOfString { get; set; }

        /// <summary>
        /// Label text computed by setValues; it stays null if entityType, renameFields or
        /// regionalVocab is null.
        /// </summary>
        public string genericDateTimePickerVal { get; set; }

        /// <summary>
        /// CSS display value, "block" or "none", set by setValues from the matching rename entry.
        /// </summary>
        public string genericTextBoxVis { get; set; }


        private DateTime? _value { get; set; }
        [Parameter]
        public DateTime? CustomTimeValue
        {
            get
            {
                return _value;
            }
            set
            {
                // Equal values return early, so assigning the same time, including null over null,
                // raises no callback.
                if (EqualityComparer<DateTime?>.Default.Equals(value, _value))
                {
                    return;
                }
                _value = value;
                // The callback task is started but not awaited, since a property setter cannot
                // await, so exceptions from it are not observed here.
                _ = CustomTimeValueChanged.InvokeAsync(value);

            }
        }



        /// <summary>
        /// Set to true at the end of the first OnAfterRenderAsync; until then OnParametersSet
        /// leaves shouldRender at its initial true.
        /// </summary>
        private bool FirstRender { get; set; }
        private DateTime? CustomCustDropValuePrev { get; set; }

        private bool shouldRender = true;
        protected override void OnParametersSet()
        {

            if (FirstRender)
            {
                shouldRender = CustomTimeValue != CustomCustDropValuePrev;
                // A null value is stored as the current UTC time, so when the next parameter set
                // also carries null the comparison is unequal and the component renders.
                CustomCustDropValuePrev = CustomTimeValue ?? DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Blazor consults this for StateHasChanged calls as well as parameter updates, apart from
        /// the initial render, so a false here also suppresses those repaints.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }






        [Parameter]
        public EventCallback<DateTime?> CustomTimeValueChanged { get; set; }

        [Parameter]
        public bool Disabled { get; set; } = true;

        [CascadingParameter]
        [Parameter]
        public Microsoft.AspNetCore.Components.Forms.FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }
        public Microsoft.AspNetCore.Components.Forms.ValidationMessageStore ValidationMessageStore;


        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }


        private string genericTextBoxBindVal { get; set; }

        private async void vBluredd()
        {

        }



        [Parameter]
        public string TTContent { get; set; } = "";

        /// <summary>
        /// Returns "" for null input. Merge substitutions run only when a ProfileDataID entry is
        /// found, in the Blazor app context or otherwise in the session. In both cases, text still
        /// holding both a '{' and a '}' then has every brace removed. Example: with MergeName "{A}"
        /// and MergeValue "B", "{A} time" becomes "B time"; without a profile ID it becomes "A
        /// time".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var ret = value;
            if (ret != null)
            {
                Byte[] ProfileID = new byte[500];
                if (shared.Helpers.AppContext3.isBlazor)
                {
                    shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out ProfileID);
                }
                else
                {
                    shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out ProfileID);
                }
                // The stored bytes are read as UTF-8 text; only whether the result is null matters
                // below.
                var profileid = ProfileID == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(ProfileID));
                if (profileid != null)
                {
                    foreach (var item in regionalVocab)
                    {
                        ret = ret.Replace(item.MergeName, item.MergeValue);
                    }
                }
                if (ret.Contains('{') && ret.Contains('}'))
                {
                  ret =  ret.Replace("{", "").Replace("}", "");
                }

                return ret;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The regional-vocabulary version of rfd.value is the fallback label, and a rename entry
        /// with a matching ID overrides it. Example: table "Visit", no override, field "Start"
        /// gives ID "Visit-Start", and an entry with that ID supplies its FieldName. It reads this
        /// component's regionalVocab and renameFields rather than the lists carried in rfd, and
        /// completes synchronously.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            var ret = rfd.value;
            var tableNameToUse = "";
            if (rfd.typeOverride == null)
            {
                tableNameToUse = rfd.tableName;
            }
            else
            {
                tableNameToUse = rfd.typeOverride;
            }
            var _ID = tableNameToUse + "-" + rfd.fieldName;
            var regionalText = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (regionalText != null)
            {
                ret = regionalText;
            }

            var renameFieldChoice = renameFields.FirstOrDefault(x => x.ID == _ID);

            if (renameFieldChoice != null)
            {
                ret = renameFieldChoice.FieldName;
            }
            return ret;
        }
        /// <summary>
        /// Uses the same table-or-override plus field ID as GetRenamedFieldNA. A field is hidden
        /// only when a matching entry has IsVisible false; with no match it stays visible.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            var ret = "";
            if (rfd.typeOverride == null)
            {
                ret = rfd.tableName;
            }
            else
            {
                ret = rfd.typeOverride;
            }
            var _ID = ret + "-" + rfd.fieldName;
            var isVis = true;
            var renameFieldChoice = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renameFieldChoice != null)
            {
                isVis = renameFieldChoice.IsVisible;
            }
            if (isVis == false)
            {
               return "none";
            }
            return "block";
        }


        /// <summary>
        /// Both outputs are computed only when entityType, renameFields and regionalVocab are all
        /// set; otherwise the earlier values are kept. It always returns true.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null)
            {
                if (renameFields != null)
                {
                    // The type's name serves as the table name unless entityTypeOverride is given.
                    var renFieldData = new renameFieldData
                    {
                        renameFields = renameFields,
                        fieldName = this.nameOfString,
                        entType = entityType,
                        typeOverride = entityTypeOverride,
                        tableName = entityType.Name
                    };

                    genericTextBoxVis = (await GetRenamedFieldDetailVisNA(renFieldData));
                    var rdata = new renameFieldDatas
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

                    genericDateTimePickerVal = (await GetRenamedFieldNA(rdata));
                }
            }



            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
            var x = this.entityType;
        }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();


        private SfTimePicker<DateTime?> genericDateTimePicker;
        private SfCheckBox<bool> genericCheckBox;

        private readonly System.Random _random = new System.Random();
        /// <summary>
        /// Each character is drawn from the 26 letters starting at 'A' or 'a'. Random.Next excludes
        /// its upper bound, so offset + 26 keeps 'Z' or 'z' as the last possible letter. A size of
        /// 0 gives an empty string.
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
            const int lettersOffset = 26; // A...Z or a..z: length = 26

            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            if (lowerCase)
            {
                return builder.ToString().ToLower();
            }

            return builder.ToString();
        }
        /// <summary>
        /// Label and visibility are resolved only after the first render, so the first frame has
        /// neither, and StateHasChanged then repaints with them. FirstRender is set last, so the
        /// shouldRender gating in OnParametersSet starts only after this repaint has been
        /// requested.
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
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Disposes the interop reference if it was ever created; before the first render there is
        /// nothing to release.
        /// </summary>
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
