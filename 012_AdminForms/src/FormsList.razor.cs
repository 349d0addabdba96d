/*
 * Lists the company's custom forms in short form, tracks which ones are ticked, and opens the
 * create and clone dialogs. Startup loads the rename settings for CustomFormDetails and the
 * company details. When the company has a country, it then loads that country's regional
 * vocabulary, and finally the form list. A successful create or clone reloads the list and asks
 * for a render through InvokeAsync.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.MelbeVik.Pages.AdminForms.FormsDetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.MelbeVik.Pages.AdminForms
{
    [Route("/Admin/FormsList")]
    public partial class FormsList
    {
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        private List<MiniForm> forms;
        /// <summary>
        /// Holds references into forms. loadForms replaces it with an empty list, so no ticked
        /// entry outlives the objects it pointed to.
        /// </summary>
        private List<MiniForm> selectedForms = new List<MiniForm>();
        private FormsCreate formsCreate;
        private FormsClone formsClone;
        private List<RenameField> renameFields;
        private List<RegionalVocab> regionalVocab;

        protected override async Task OnInitializedAsync()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=CustomFormDetails", options);
            var company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);
            // Without a country the vocabulary request is skipped, and regionalVocab stays null.
            if (company.countryID != null)
            {
                // The country id is posted as the whole body, a bare JSON number, and the reply is
                // read as a list.
                var response = await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, options);
                regionalVocab = await response.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
            }
            await loadForms();
        }

        private async Task loadForms()
        {
            await httpService.setToken();
            forms = await _httpClient.GetFromJsonAsync<List<MiniForm>>("/GetCustomFormsMini", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            selectedForms = new List<MiniForm>();
        }

        private void select(MiniForm form, bool selected)
        {
            // Remove takes out the first equal entry and does nothing if the form is not in the
            // list.
            if (selected) { selectedForms.Add(form); } else { selectedForms.Remove(form); }
        }

        private void newForm()
        {
            formsCreate.openDialog();
        }

        private void cloneForms()
        {
            formsClone.openDialog();
        }

        private async void formCreated(bool created, CustomFormDetails form)
        {
            if (created)
            {
                await loadForms();
                // The handler is async void, so InvokeAsync queues the re-render on the renderer's
                // context after the awaited reload.
                await InvokeAsync(StateHasChanged);
            }
        }

        private async void formsCloned(bool cloned)
        {
            if (cloned)
            {
                await loadForms();
                await InvokeAsync(StateHasChanged);
            }
        }
    }
}
