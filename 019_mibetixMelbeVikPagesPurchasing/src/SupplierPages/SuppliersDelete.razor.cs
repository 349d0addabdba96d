/*
 * Confirms deletion of suppliers: openDialog records which target to use and shows the dialog, and
 * OnOKClick later builds the list to delete from that choice. The rows are sent with an authorised
 * PUT, and the same list is passed back to the host. CustomerID is shared state between the two
 * steps, so openDialog must run before OK.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    /// <summary>
    /// Asks before deleting suppliers: the one whose id openDialog was given, or else the rows selected in
    /// the list (cascaded as "selectedConts"). Yes sends them to /DeleteSuppliers (the counterpart of the
    /// list's /UnDeleteSuppliers) and hands the deleted rows to dialogClosed.
    /// </summary>
    public partial class SuppliersDelete : ComponentBase
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        public int? CustomerID = null;

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "selectedConts")] private List<MiniCustomerSearch> selectedContacts { get; set; }
        [Parameter] public Action<List<MiniCustomerSearch>> dialogClosed { get; set; }

        /// <summary>
        /// The parameter defaults to null, so openDialog() with no argument clears any id left from
        /// an earlier opening and makes OK use the cascaded selection.
        /// </summary>
        public async void openDialog(int? id = null)
        {
            CustomerID = id;
            await DialogObj.ShowAsync();
        }

        private async void OnOKClick()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // For example, openDialog(42) yields one entry with CustomerID 42, while openDialog()
            // sends selectedContacts as they stand.
            List<MiniCustomerSearch> toDelete = CustomerID != null
                ? new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = CustomerID.Value } }
                : selectedContacts;
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            await httpService.setToken();
            await (await _httpClient.PutAsJsonAsync("/DeleteSuppliers", toDelete, options)).Content.ReadFromJsonAsync<bool>(options);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            await DialogObj.HideAsync();
            // The host receives exactly the list that was sent, such as the single-id entry.
            dialogClosed(toDelete);
        }

        /// <summary>
        /// Cancel only hides the dialog and does not call dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
    }
}
