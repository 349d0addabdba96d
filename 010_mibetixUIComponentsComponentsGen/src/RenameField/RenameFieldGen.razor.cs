/*
 * Shows an editable label and a checkbox for one field of an entity type, both backed by server
 * calls. On the first render, setValues posts the type name, the field name and the rename and
 * vocabulary lists to fetch the current label and the checkbox value, then the controls are made
 * visible. SetEditedField sends an edited label and checkbox value back in one POST and reports
 * the outcome to the parent through updatedField. Rendering is gated by a shouldRender flag:
 * OnParametersSet recomputes it from the previous pass's values, and the first-render load forces
 * it on.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Collections.Generic;
using System;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using System.Threading.Tasks;
using System.Net.Mail;
using System.Net.Http.Json;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace mibetix.UIComponents.Components.GenericControls.RenameField
{
    public partial class RenameFieldGen : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by any of the dispose methods. The null checks
        /// let disposal run even before the first render has happened.
        /// </summary>
        private DotNetObjectReference<RenameFieldGen> ObjectReference;
        private SfTextBox? genericTextBox;
        private SfCheckBox<bool>? genericCheckBox;
        /// <summary>
        /// Starts false, so nothing re-renders until the first-render load or a parameter pass with
        /// changed values sets it.
        /// </summary>
        private bool shouldRender = false;
        /// <summary>
        /// Set only after the first load finishes, so the controls appear already holding the
        /// fetched values.
        /// </summary>
        private bool controlsVisibile = false;

        [Parameter]
        public Action<bool> updatedField { get; set; }

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string overrideName { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public string nameOfString { get; set; } = null;

        [Parameter]
        public string defaultValue { get; set; } = null;


        /// <summary>
        /// Filled with the label fetched in setValues and null until then.
        /// </summary>
        public string genericTextBoxVal { get; set; } = null;

        public bool genericCheckBoxVal { get; set; } = false;


        public string genericTextBoxValPrev { get; set; } = null;
        public bool genericCheckBoxValPrev { get; set; } = false;
        private int? CustomCustDropValuePrev { get; set; }


        protected override void OnParametersSet()
        {
            // Compares against the values stored on the previous pass. Prev text is stored as an
            // empty string when the box value is null, so a value that stays null counts as
            // changed on later passes: null against "" gives true.
            this.shouldRender = genericTextBoxVal != genericTextBoxValPrev ||
                                        genericCheckBoxVal != genericCheckBoxValPrev;
            this.genericTextBoxValPrev = genericTextBoxVal ?? ""; ;
            this.genericCheckBoxValPrev = genericCheckBoxVal;

        }

        protected override bool ShouldRender()
        {
            return this.shouldRender;
        }

        protected override async Task OnInitializedAsync()
        {
        }

        public List<mibetix.shared.ModelsCore.RenameField> renameFieldsPrev { get; set; } = new List<mibetix.shared.ModelsCore.RenameField>();

        /// <summary>
        /// async void, so the Apply click handler cannot await this call; a failed request is
        /// reported to the parent through updatedField(false). Both the label and the visibility
        /// are saved in one request.
        /// </summary>
        public async void SetEditedField(string value, Type _type, List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab, List<mibetix.shared.ModelsCore.RenameField> renameFields, string fieldName, bool checkBoxValue, string overrideName = null)
        {

            var renameFieldSetDatas = new renameFieldSetDatas
            {
                value = value,
                typeName = _type.Name,

                regionalVocab = regionalVocab,
                renameFields = renameFields,
                fieldName = fieldName,
                checkBoxValue = checkBoxValue,
                overrideName = overrideName
            };
            
            try
            {
            await httpService.setToken();
            // Preserve writes reference metadata, so objects shared between the lists are written
            // once and cycles don't fail. The same options are used to read the reply.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var TestHttpResult = await _httpClient.PostAsJsonAsync("/SetEditedFieldNA", renameFieldSetDatas, options);
            TestHttpResult.EnsureSuccessStatusCode();
            var TestOp = await TestHttpResult.Content.ReadFromJsonAsync<bool>(options);

            // The parent is told only after the save reply has been read. It receives true on a
            // successful reply, whatever value the server answered, and false if the save fails.
            updatedField(true);
            }
            catch (Exception)
            {
                updatedField(false);
            }



        }

        public async Task<bool> setValues()
        {

            // If any of these three parameters is missing, nothing is fetched, yet the method
            // still returns true.
            if (entityType != null && renameFields != null && regionalVocab != null)
            {


                await httpService.setToken();
                // Only the label request carries defaultValue; the visibility request below omits
                // it.
                var q = new renameFieldDatas()
                {
                    value = defaultValue,
                    renameFields = renameFields,
                    regionalVocab = regionalVocab,
                    fieldName = nameOfString,
                    typeName = entityType.Name,
                    typeOverride = overrideName
                };
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                
                // Unlike SetEditedField, this method has no try/catch. An exception from either
                // request propagates to OnAfterRenderAsync before controlsVisibile is set, so the
                // controls stay hidden.
                var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldNA", q, options);
                var label = await response.Content.ReadFromJsonAsync<string>(options);

                this.genericTextBoxVal = label;



                // The second request uses setTokenNA, which is called without await, unlike the
                // awaited setToken above.
                httpService.setTokenNA();
                var w = new renameFieldData()
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    typeName = entityType.Name,
                    typeOverride = overrideName
                };
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                
                var ww = await _httpClient.PostAsJsonAsync("/GetRenamedFieldEditVisNA", w, options);
                var wwResult = await ww.Content.ReadFromJsonAsync<bool>(options);

                // The fetched values are only stored here; the caller forces the render that shows
                // them.
                this.genericCheckBoxVal = wwResult;

            }

            return true;
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // Runs after the first render, so that render shows no controls, and the fetched
                // values appear on the forced render below.
                await setValues();



                controlsVisibile = true;
                // Without raising the flag first, ShouldRender would return false and
                // StateHasChanged would draw nothing. The flag stays true until the next
                // OnParametersSet recomputes it.
                this.shouldRender = true;
                this.StateHasChanged();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            var test = entityType;
        }


        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// DisposeAsync, Dispose and DisposeOld do the same work: they dispose the
        /// DotNetObjectReference and nothing else.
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
