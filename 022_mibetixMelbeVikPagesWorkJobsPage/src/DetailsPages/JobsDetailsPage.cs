/*
 * Fetches job figures over HTTP for a job details page and turns the job site address into
 * coordinates. Each request first calls httpService.setToken, then sends a JSON GET through
 * _httpClient with options that need exact property-name case and honour reference metadata.
 * stats7 writes the formatted profit into the first accordion item, checkIfJobtypeTax returns a
 * flag for the current activity item, and GetCustGeocode caches the company country before passing
 * a region code and the site address to gm. tabChange and DisposeOld cancel the shared source;
 * DisposeOld also disposes ObjectReference.
 */
namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.SplitButtons;

using Tewr.Blazor.FileReader;


    public partial class JobsDetailsPage : JobsBase, IDisposable, IAsyncDisposable
    {

        ///
        /// <summary>The tab change.</summary>
        ///
        public async void tabChange()
        {

            // Cancelling source signals any work that was handed its token; with no source set,
            // nothing happens.
            if (source != null)
            {
                source.Cancel();
            }
        }

       ///
        /// <summary>stats over view data.</summary>
        ///
        private async Task stats7(long custID,CancellationToken canToken)
        {
            await httpService.setToken();
            // The request gets a default token, so canToken cannot stop the HTTP call itself.
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions serialtions = new JsonSerializerOptions();
            serialtions.PropertyNameCaseInsensitive = false;
            serialtions.ReferenceHandler = ReferenceHandler.Preserve;
            serialtions.MaxDepth = 128;

            // The profit comes from the quote's ParentID and is read as float, then converted to
            // decimal for currency formatting.
            var temp = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>($"/GetJobForProfit?ParentID=" +this.PageData.QuoteID.ToString(), serialtions, cancellationToken));
            

            // Formats as currency with two decimals in the current culture, e.g. 1234.5 gives
            // "$1,234.50" under en-US.
            AccordionItems.FirstOrDefault().totalProfit = temp.ToString("C2",System.Globalization.CultureInfo.CurrentCulture);

            // The check runs only after the profit is stored, so a late cancellation still throws
            // OperationCanceledException to the caller.
            if (canToken.IsCancellationRequested)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }


        public async Task<bool> checkIfJobtypeTax()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions serialtions = new JsonSerializerOptions();
            serialtions.PropertyNameCaseInsensitive = false;
            serialtions.ReferenceHandler = ReferenceHandler.Preserve;
            serialtions.MaxDepth = 128;

            // The server decides whether tax applies, keyed by ActivityItemID rather than QuoteID.
            return await _httpClient.GetFromJsonAsync<bool>($"/isJobTypeTaxApplied?jobid=" + this.PageData.ActivityItemID.ToString(), serialtions, cancellationToken);
        }




        #region

            
        protected async Task<Tuple<float?, float?>> GetCustGeocode()
        {
            try
            {
                //Get Country ID
                if (countryID == 0)
                {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    JsonSerializerOptions serialtions = new JsonSerializerOptions();
                    serialtions.PropertyNameCaseInsensitive = false;
                    serialtions.ReferenceHandler = ReferenceHandler.Preserve;
                    serialtions.MaxDepth = 128;

                    mibetix.shared.ModelsAuthCore.Countries result = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>($"/GetCompanyCountry", serialtions, cancellationToken);
                    
                    countryID = result.CountryID;
                }
                var gv = new mibetix.Global.GlobalVariable();
                var bKey = gv.bingKey;
                // Maps the country ID to a region code: 4 gives GB, 1 AU, 2 CA, and 3 or any other
                // value US.
                var countryToSearch = "US";
                if (countryID== 4)
                {
                    countryToSearch = "GB";
                }
                if (countryID == 1)
                {
                    countryToSearch = "AU";
                }
                if (countryID == 2)
                {
                    countryToSearch = "CA";
                }
                if (countryID == 3)
                {
                    countryToSearch = "US";
                }

                return await gm.GetGeocodefromAddress(bKey,countryToSearch, this.PageData.JobFormatedSiteAddress,
                                         this.PageData.JobActivityPostcode);
                
            }
            catch (System.Exception)
            {
                // Any failure, including the country lookup, yields null rather than a tuple, so
                // callers must check for null.
                return null;

            }

        }

        #endregion
        
        public async void DisposeOld()
        {
            if (source != null)
            {
                source.Cancel();
            }

            // Releases the object reference after cancelling pending work, so the cancellation
            // happens before the reference is released.
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
                        
}
