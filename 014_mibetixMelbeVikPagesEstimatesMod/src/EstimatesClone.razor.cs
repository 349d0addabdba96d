using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    /// <summary>
    /// The estimate list's clone dialog: asks which parts of the estimates to copy (items, details, dates), confirms,
    /// then asks the back end to clone each estimate with those options and reports true through dialogClosed.
    /// </summary>
    public partial class EstimatesClone : ComponentBase
    {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>The estimates selected in the list; openDialog() clones these.</summary>
        [CascadingParameter(Name = "selectedConts")]
        public List<EstimateSimplified> selectedConts { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        private ConfirmDialog largeDialog;

        private bool cloneItems = true;
        private bool cloneDetails = true;
        private bool cloneDates = false;
        private bool isCloning;
        private List<long> orderIDs = new List<long>();

        /// <summary>Opens the dialog for the estimates selected in the list.</summary>
        public async void openDialog()
        {
            orderIDs = (selectedConts ?? new List<EstimateSimplified>()).Where(x => x != null).Select(x => x.OrderID).ToList();
            await DialogObj.ShowAsync();
        }

        /// <summary>Opens the dialog for the one estimate orderID; no estimate (null) leaves nothing to clone.</summary>
        public async void openDialog(long? orderID)
        {
            orderIDs = orderID != null ? new List<long> { orderID.Value } : new List<long>();
            await DialogObj.ShowAsync();
        }

        private void OnOKClick()
        {
            largeDialog.openDialog("Confirm Clone", "Are you sure you want to clone selected estimates?");
        }

        private void OnCancelClick()
        {
            _ = DialogObj.HideAsync();
        }

        /// <summary>
        /// ConfirmDialog calls this with true for Ok and false for Cancel. On Ok: posts one clone request an estimate,
        /// in list order, then closes and tells the list to refresh. isCloning keeps a second confirmation from starting
        /// another run.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (!args || isCloning)
            {
                return;
            }
            isCloning = true;
            await SpinnerObj.ShowAsync();
            var settings = new CloneOrderSettings { CloneOrderItems = cloneItems, CloneDetails = cloneDetails, CloneDates = cloneDates };
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            foreach (var id in orderIDs)
            {
                await httpService.setToken();
                var response = await _httpClient.PostAsJsonAsync("/CreateOrderClone", new { orderID = id, cloneSettings = settings }, options);
                await response.Content.ReadFromJsonAsync<Orders>(options);
            }
            await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();
            isCloning = false;
            dialogClosed?.Invoke(true);
            StateHasChanged();
        }
    }
}
