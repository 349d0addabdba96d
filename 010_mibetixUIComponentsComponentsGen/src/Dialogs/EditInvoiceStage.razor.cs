using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Creates or edits one invoice stage of an estimate type. The other stages of that type come
    /// with it, so the percentages of all stages together can be kept within 100.
    /// </summary>
    public partial class EditInvoiceStage : ComponentBase
    {
        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        private SfDialog DialogObj;

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        private InvoiceStages selectedStage = new InvoiceStages();
        private List<InvoiceStages> stages = new List<InvoiceStages>();
        private bool isNew;
        public string errorText = "";

        /// <summary>
        /// A new stage (isNewStage true) is made for the given estimate type; otherwise the given
        /// stage is edited in place and keeps its own type.
        /// </summary>
        public async void openDialog(InvoiceStages stage, List<InvoiceStages> allStages, int? activityTypeID, bool isNewStage)
        {
            isNew = isNewStage;
            stages = allStages ?? new List<InvoiceStages>();
            selectedStage = isNewStage || stage == null ? new InvoiceStages { ActivityTypeID = activityTypeID } : stage;
            errorText = "";
            StateHasChanged();
            await DialogObj.ShowAsync();
        }

        private async void OnSaveClick()
        {
            int others = stages.Where(x => x.StageID != selectedStage.StageID || isNew).Sum(x => x.Percentage ?? 0);
            if (others + (selectedStage.Percentage ?? 0) > 100)
            {
                errorText = "The stages of this type would come to more than 100%.";
                StateHasChanged();
                return;
            }
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            if (isNew)
                await _httpClient.PostAsJsonAsync("/AddInvoiceStageToGCM", selectedStage, options);
            else
                await _httpClient.PutAsJsonAsync("/UpdateInvoiceStageToGCM", selectedStage, options);
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(true);
        }

        private async void OnCancelClick()
        {
            await DialogObj.HideAsync();
        }
    }
}
