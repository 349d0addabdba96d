using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    /// <summary>
    /// Moves an asset: edits the movement history entry openDialog was given, or with none a new entry (installed
    /// now, at the customer the asset is currently located at) for the asset. Save sends a new entry to /AddLocationHistory and an edited one to /UpdateLocationHistory,
    /// then tells additionalDetailsCreated so the history reloads; closing tells dialogClosed.
    /// </summary>
    public partial class AssetsMovementDetailsEditPage : ComponentBase
    {
        private SfDialog DialogObj;

        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        public Assets Asset { get; set; }
        public Assets_LocationHistory PageData { get; set; }
        private bool isNew;

        public async void openDialog(Assets asset, Assets_LocationHistory entry)
        {
            Asset = asset;
            isNew = entry == null;
            PageData = entry ?? new Assets_LocationHistory { AssetID = asset.AssetID, Cref = asset.CurrentClientCref, InstallationDate = DateTimeProvider.Now };
            StateHasChanged();
            await DialogObj.ShowAsync();
        }

        private async Task HandleValidSubmit()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            await _httpClient.PutAsJsonAsync(isNew ? "/AddLocationHistory" : "/UpdateLocationHistory", PageData, options);
            additionalDetailsCreated?.Invoke(true);
            await DialogObj.HideAsync();
        }

        private void diaClose(CloseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
    }
}
