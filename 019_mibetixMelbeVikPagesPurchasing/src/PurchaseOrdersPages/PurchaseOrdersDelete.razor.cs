/*
 * Confirms and performs a bulk delete of purchase orders through one dialog. openDialog stores an
 * optional single id and shows the dialog, and OnOKClick builds the list to send, calls
 * httpService.setToken, waits for the server's reply, then closes and reports back. DialogObj and
 * SpinnerObj are set only after the markup has rendered, so openDialog must not run before then.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    /// <summary>
    /// Asks before deleting purchase orders: the one whose id openDialog was given, or else the rows
    /// selected in the list (cascaded as "selectedConts"). Yes sends them to /DeletePurchaseOrders (the
    /// counterpart of the list's /UnDeletePurchaseOrders) and hands the deleted orders to dialogClosed.
    /// </summary>
    public partial class PurchaseOrdersDelete : ComponentBase
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        public long? POrderID = null;

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "selectedConts")] private List<PurchaseOrdersSimplified> selectedContacts { get; set; }
        [Parameter] public Action<List<PurchaseOrders>> dialogClosed { get; set; }

        public async void openDialog(long? porderID = null)
        {
            // Calling with no id stores null, which clears an id left from an earlier call, so OK
            // falls back to the selected rows.
            POrderID = porderID;
            await DialogObj.ShowAsync();
        }

        private async void OnOKClick()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // A single id becomes a one-item list holding only PurchaseOrderID. For example,
            // openDialog(42) sends [{PurchaseOrderID: 42}].
            List<PurchaseOrdersSimplified> toDelete = POrderID != null
                ? new List<PurchaseOrdersSimplified> { new PurchaseOrdersSimplified { PurchaseOrderID = POrderID.Value } }
                : selectedContacts;
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            await httpService.setToken();
            await (await _httpClient.PutAsJsonAsync("/DeletePurchaseOrders", toDelete, options)).Content.ReadFromJsonAsync<bool>(options);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            await DialogObj.HideAsync();
            // Only ids reach the callback: each order is rebuilt as a new PurchaseOrders carrying
            // PurchaseOrderID alone, so callers must match on id.
            dialogClosed(toDelete.Select(o => new PurchaseOrders { PurchaseOrderID = o.PurchaseOrderID }).ToList());
        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
    }
}
