using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Billing.InvoicesPages
{
    /// <summary>
    /// The invoice dialog that the estimate pages open for an invoice raised from an estimate: it loads the
    /// invoice from the back end and shows its lines and totals. Closing it reports the invoice id back through
    /// dialogClosed, with true when the dialog was opened for editing.
    /// </summary>
    public partial class InvoicesDetails : ComponentBase
    {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Parameter]
        public Action<long, bool> dialogClosed { get; set; }
        [Parameter]
        public string margin { get; set; }
        [Parameter]
        public bool issub { get; set; }

        private bool visible;
        private Sales_Invoices invoice;
        private string headerText = "";
        private string loadMessage = "";
        private long invoiceID;
        private bool editMode;

        /// <summary>Subscription status the opener read from /GetSubStatus.</summary>
        public int SubStatus { get; private set; }
        /// <summary>Tab of the invoice the opener asked to show first.</summary>
        public int SelectedTab { get; private set; }

        /// <summary>
        /// Loads invoice id and shows it under its reference (the id when it has none). isSub is the company's
        /// subscription flag (GetisSub), as the openers read it.
        /// </summary>
        public async Task openDialog(long id, string reference, bool edit, int subStatus, bool isSub, int selectedTab = 0)
        {
            invoiceID = id;
            headerText = string.IsNullOrEmpty(reference) ? id.ToString() : reference;
            editMode = edit;
            SubStatus = subStatus;
            issub = isSub;
            SelectedTab = selectedTab;
            invoice = null;
            loadMessage = "Loading...";
            visible = true;
            StateHasChanged();
            try
            {
                await httpService.setToken();
                invoice = await _httpClient.GetFromJsonAsync<Sales_Invoices>($"/GetSpecificInvoice?invoiceID={id}",
                    new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                if (invoice == null)
                {
                    loadMessage = "Invoice not found.";
                }
            }
            catch (Exception)
            {
                loadMessage = "Failed to load the invoice.";
            }
            StateHasChanged();
        }

        private void closeDialog()
        {
            visible = false;
            dialogClosed?.Invoke(invoiceID, editMode);
            StateHasChanged();
        }
    }
}
