using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Edits the company's nominal codes: openDialog loads them from /GetNominalCodes, Save sends the edited list to
    /// /updateNominalCodesValues and tells the page through dialogClosed, which then reloads its nominal drop-downs.
    /// </summary>
    public partial class NominalsDDDialog<TItem> : ComponentBase
    {
        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        public ObservableCollection<NominalCodes> GridData { get; set; }
        private SfDialog DialogObjDD;

        private readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        /// <summary>The callers pass 1, the company's one list of codes.</summary>
        public async void openDialog(int args)
        {
            await httpService.setToken();
            GridData = new ObservableCollection<NominalCodes>(await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options) ?? new List<NominalCodes>());
            await InvokeAsync(StateHasChanged);
            await DialogObjDD.ShowAsync();
        }

        private async Task OnSaveClick()
        {
            await httpService.setToken();
            await (await _httpClient.PutAsJsonAsync("/updateNominalCodesValues", GridData.ToList(), options)).Content.ReadFromJsonAsync<bool>(options);
            await DialogObjDD.HideAsync();
            dialogClosed?.Invoke(true);
        }

        private async Task OnCancelClick()
        {
            await DialogObjDD.HideAsync();
            dialogClosed?.Invoke(false);
        }
    }
}
