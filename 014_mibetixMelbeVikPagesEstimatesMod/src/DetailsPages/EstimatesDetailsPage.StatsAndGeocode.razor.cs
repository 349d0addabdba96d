/*
 * Part of the estimate details page that loads the estimate's profit and tax flag from the server,
 * geocodes the order's site address, and cancels the page's running work on tab changes and
 * disposal. Each server call sets the auth token through httpService before it sends its request.
 * The requests are keyed by PageData.OrderID. The cancellation source in source is shared with
 * other loading code, and the company country ID is cached in countryID across geocode calls.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Syncfusion.Blazor.RichTextEditor;
using Microsoft.AspNetCore.WebUtilities;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesDetailsPage : EstimatesBase, IDisposable
    {
        private async Task stats7(long custID, CancellationToken canToken)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The server returns the profit as a float, which is cast to decimal and formatted
            // with "C2" in the current culture, so 1234.5 under en-US becomes "$1,234.50". The
            // result is written to the first accordion item, so that list must not be empty.
            var amountResult = await _httpClient.GetFromJsonAsync<float>("/CalculateEstimateProfit?orderid=" + PageData.OrderID.ToString(), options);
            decimal Profit = (decimal)amountResult;
            AccordionItems.FirstOrDefault().totalProfit = Profit.ToString("C2");
            // Cancellation is checked only after the profit has been written, so a cancel during
            // the request still updates the item before OperationCanceledException is thrown.
            if (canToken.IsCancellationRequested)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }

        public async Task<bool> checkIfJobtypeTax()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            return await _httpClient.GetFromJsonAsync<bool>("/isEstimateTypeTaxApplied?orderID=" + PageData.OrderID.ToString(), options);
        }


        protected async Task<Tuple<float?, float?>> GetCustGeocode()
        {
            try
            {
                // The company country is fetched only while countryID is still 0; later calls
                // reuse the cached value.
                if (countryID == 0)
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    var coutryResult = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);
                    countryID = coutryResult.CountryID;
                }



                var bingKey = new Global.GlobalVariable().bingKey;

                // Each ID without its own branch, including 0, keeps "US"; for example, countryID
                // 2 yields "CA".
                var comCountryCode = "US";
                if (countryID == 4)
                {
                    comCountryCode = "GB";
                }
                if (countryID == 1)
                {
                    comCountryCode = "AU";
                }
                if (countryID == 2)
                {
                    comCountryCode = "CA";
                }
                if (countryID == 3)
                {
                    comCountryCode = "US";
                }

                return await gmm.GetGeocodefromAddress(bingKey, comCountryCode, PageData.OrderFormatedSiteAddressGeo, PageData.ZipCode);
            }
            catch (Exception ex)
            {
                // Any failure in the country lookup or the geocode returns null rather than a
                // tuple, so callers must check for null.
                return null;
            }
        }

        public async void tabChangeTempsReload()
        {
            if (source != null)
            {
                // Cancels in-flight loading before the lists are cleared, so earlier work does not
                // refill them.
                source.Cancel();
            }
            TemplateItems.Clear();
            QLData.Clear();
            QLQuoteData.Clear();
            await loadTemplateItemsList();
        }

        public async void tabChange()
        {
            if (source != null)
            {
                source.Cancel();
            }
        }


        public async void DisposeOld()
        {
            if (source != null)
            {
                source.Cancel();
            }

            // The null-conditional call makes this a no-op when no object reference was ever
            // created.
            ObjectReference?.Dispose();
        }

    }
}
