/*
 * Edits the sales and purchase tax codes of one Stock and saves it. openDialog must come first: it
 * sets PageData, clears saveFailed, loads the two code lists one after the other, re-renders and
 * only then shows the dialog. saveSubmit then sends PageData as it stands, including whatever the
 * bound fields have changed.
 */
using System.Collections.ObjectModel;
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
    /// The "Tax" dialog of an inventory item: the sales tax code (from /GetTaxCodesSales) and the
    /// purchase tax code (from /GetTaxCodesPurchase) of the item given to openDialog. Save stores the
    /// item through /UpdateStock and tells the host through fieldUpdatedCasc and additionalDetailsCreated;
    /// dialogClosed follows whenever the dialog closes.
    /// </summary>
    public partial class InventoryTaxDetailsPage : ComponentBase
    {
        private SfDialog DialogObj;
        /// <summary>
        /// Reset by each openDialog. It is true when the last save got a false reply, and in that
        /// case no callback runs and the dialog stays open.
        /// </summary>
        private bool saveFailed;
        public Stock PageData { get; set; } = new Stock();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new();
        public ObservableCollection<MiniTaxCodes> _taxCodesP { get; set; } = new();

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// Used for every request. Property names match case-sensitively, and
        /// ReferenceHandler.Preserve reads and writes $id/$ref metadata.
        /// </summary>
        private readonly JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        public async void openDialog(Stock ro)
        {
            PageData = ro;
            saveFailed = false;
            // setToken is awaited before each of the two requests, not once for both.
            await httpService.setToken();
            _taxCodes = new ObservableCollection<MiniTaxCodes>(await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", options));
            await httpService.setToken();
            _taxCodesP = new ObservableCollection<MiniTaxCodes>(await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesPurchase", options));
            // Re-rendering before ShowAsync lets the dialog appear with both lists already in
            // place.
            await InvokeAsync(StateHasChanged);
            await DialogObj.ShowAsync();
        }

        private async Task saveSubmit()
        {
            await httpService.setToken();
            var res = await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, options);
            saveFailed = !await res.Content.ReadFromJsonAsync<bool>(options);
            if (saveFailed)
            {
                return;
            }
            // Both callbacks get true before the dialog hides, and dialogClosed then follows
            // through diaClose.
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
