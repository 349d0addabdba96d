using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    /// <summary>
    /// Asks before deleting Assets: the one whose id openDialog was given, or else the rows selected in the list
    /// (cascaded as "selectedConts"). Yes sends them to /DeleteAssets (the counterpart of the list's /UnDeleteAssets)
    /// and hands the deleted rows to dialogClosed.
    /// </summary>
    public partial class AssetsDelete : ComponentBase
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        public Guid? AssetID = null;

        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "selectedConts")] private List<Assets> selectedContacts { get; set; }
        [Parameter] public Action<List<Assets>> dialogClosed { get; set; }

        public async void openDialog(Guid? assetID = null)
        {
            AssetID = assetID;
            await DialogObj.ShowAsync();
        }

        private async void OnOKClick()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            List<Assets> toDelete = AssetID != null
                ? new List<Assets> { new Assets { AssetID = AssetID.Value } }
                : selectedContacts;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            await (await _httpClient.PutAsJsonAsync("/DeleteAssets", toDelete, options)).Content.ReadFromJsonAsync<bool>(options);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(toDelete);
        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
    }
}
