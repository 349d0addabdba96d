/*
 * Keeps the caller's Stock as PageData, shows the dialog, and on save sends PageData with
 * $id/$ref-preserving options, reading back a bool. A false answer sets saveFailed and leaves the
 * dialog open. A true answer fires both callbacks, then hides the dialog.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// The "Barcodes and SKU" dialog of an inventory item: its barcode and catalogue number (SKU).
    /// Save stores the item given to openDialog through /UpdateStock and tells the host through
    /// fieldUpdatedCasc and additionalDetailsCreated; dialogClosed follows whenever the dialog closes.
    /// </summary>
    public partial class InventoryBarCodeDetailsPage : ComponentBase
    {
        private SfDialog DialogObj;
        private bool saveFailed;
        public Stock PageData { get; set; } = new Stock();

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        private readonly JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        /// <summary>
        /// As async void, an exception from ShowAsync is not returned to the caller.
        /// </summary>
        public async void openDialog(Stock ro)
        {
            PageData = ro;
            // Cleared on every open so a failure from an earlier save is not shown again.
            saveFailed = false;
            await InvokeAsync(StateHasChanged);
            await DialogObj.ShowAsync();
        }

        private async Task saveSubmit()
        {
            await httpService.setToken();
            var res = await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, options);
            // The status code is not checked. Only the bool in the body decides, and a body that
            // is not a bool throws here.
            saveFailed = !await res.Content.ReadFromJsonAsync<bool>(options);
            if (saveFailed)
            {
                return;
            }
            // These run before HideAsync, so the host handles the update while the dialog is still
            // open.
            fieldUpdatedCasc?.Invoke(true);
            additionalDetailsCreated?.Invoke(true);
            await DialogObj.HideAsync();
        }

        private void diaClose(CloseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
    }
}
