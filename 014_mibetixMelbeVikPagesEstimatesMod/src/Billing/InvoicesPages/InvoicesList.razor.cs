/*
 * Lists invoices on its route, but only when the invoicing switch reports on. It searches through
 * /GetInvoices, opens a chosen invoice in the invoicesDetails dialog with a freshly fetched sub
 * status, and searches again when that dialog reports a change.
 */
using System.Collections.Generic;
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
    [Route("/Billing/InvoicesPages/invoiceslist")]
    public partial class InvoicesList
    {
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The field is static, so one options instance serves every instance of the page. Property
        /// names must match in case, and $id/$ref metadata is written and read.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        private List<InvoiceSimplified> invoices;
        private string searchText = "";
        private InvoicesDetails invoicesDetails;

        // The invoicing module's switch, as the nav menu reads it: off (unpaid), the page shows its title only.
        private bool invstatus;

        protected override async Task OnInitializedAsync()
        {
            await httpService.setToken();
            invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", options);
            if (invstatus)
            {
                // With the switch off, no search runs and invoices stays null.
                await search();
            }
        }

        private async Task search()
        {
            // searchMode 0 with MaxResults 10000 caps the list at 10000 rows, and showTotals is
            // set to true. searchText starts empty.
            var args = new salesInvoiceGetData
            {
                searchText = searchText,
                searchMode = 0,
                MaxResults = 10000,
                showTotals = true
            };
            await httpService.setToken();
            var ret = await (await _httpClient.PostAsJsonAsync("/GetInvoices", args, options)).Content.ReadFromJsonAsync<salesInvoiceGetDataRet>(options);
            // A null reply becomes an empty list, so after any search invoices is never null.
            invoices = ret?.invoices ?? new List<InvoiceSimplified>();
        }

        private async Task openInvoice(InvoiceSimplified invoice)
        {
            await httpService.setToken();
            // The sub status is fetched again on every open and passed straight through to
            // openDialog.
            int subStatus = await _httpClient.GetFromJsonAsync<int>("/GetSubStatus", options);
            await invoicesDetails.openDialog(invoice.InvoiceID, invoice.UserDefinedID, true, subStatus, false);
        }

        private async void invoiceClosed(long id, bool changed)
        {
            // Only a reported change triggers a new search. InvokeAsync(StateHasChanged) is needed
            // because this runs as a plain delegate, not an EventCallback.
            if (changed)
            {
                await search();
                await InvokeAsync(StateHasChanged);
            }
        }
    }
}
