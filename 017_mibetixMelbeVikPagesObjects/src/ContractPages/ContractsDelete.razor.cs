/*
 * Confirmation dialog for deleting contracts. openDialog records an optional contract id and shows
 * the dialog. OnOKClick turns that id, or failing that the cascaded selection, into a list. It
 * posts the list, hides the spinner and dialog, and passes the same list back through
 * dialogClosed. ContractID is the state shared between the two calls.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages
{
    /// <summary>
    /// Asks before deleting Contracts: the one whose id openDialog was given, or else the rows selected in the list
    /// (cascaded as "selectedConts"). Yes sends them to /DeleteContracts (the counterpart of the list's
    /// /UnDeleteContracts) and hands the deleted rows to dialogClosed.
    /// </summary>
    public partial class ContractsDelete : ComponentBase
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Null means the cascaded selection is deleted; each openDialog call overwrites it, so
        /// calling it with no id clears an id left from an earlier opening.
        /// </summary>
        public long? ContractID = null;

        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "selectedConts")] private List<Customers_Contracts> selectedContacts { get; set; }
        [Parameter] public Action<List<Customers_Contracts>> dialogClosed { get; set; }

        public async void openDialog(long? contractID = null)
        {
            ContractID = contractID;
            await DialogObj.ShowAsync();
        }

        private async void OnOKClick()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            // With openDialog(42) this is one stub holding only CustomerContractID 42; with
            // openDialog() it is selectedContacts unchanged, which may be null or empty.
            List<Customers_Contracts> toDelete = ContractID != null
                ? new List<Customers_Contracts> { new Customers_Contracts { CustomerContractID = ContractID.Value } }
                : selectedContacts;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            // Awaiting the body keeps the spinner up until the server has answered.
            await (await _httpClient.PostAsJsonAsync("/DeleteContracts", toDelete, options)).Content.ReadFromJsonAsync<bool>(options);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            await DialogObj.HideAsync();
            // Runs after the dialog is hidden, with the same list that was posted.
            dialogClosed?.Invoke(toDelete);
        }

        private void OnCancelClick()
        {
            // Cancel only hides the dialog; dialogClosed is not invoked, so the parent gets no
            // list.
            DialogObj.HideAsync();
        }
    }
}
