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
    /// Uninstalls an asset: the removal date (today unless changed) closes the history entry openDialog was given, or
    /// with none the asset's open entry. It goes to /UninstallAsset, then additionalDetailsCreated is told so the
    /// history reloads; closing tells dialogClosed.
    /// </summary>
    public partial class AssetsUninstallDetailsEditPage : ComponentBase
    {
        private SfDialog DialogObj;

        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        public Assets Asset { get; set; }
        public Assets_LocationHistory PageData { get; set; }

        public async void openDialog(Assets asset, Assets_LocationHistory entry)
        {
            Asset = asset;
            PageData = entry ?? new Assets_LocationHistory { AssetID = asset.AssetID };
            PageData.RemovalDate ??= DateTimeProvider.Now;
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
            await _httpClient.PutAsJsonAsync("/UninstallAsset", PageData, options);
            additionalDetailsCreated?.Invoke(true);
            await DialogObj.HideAsync();
        }

        private void diaClose(CloseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
    }
}
