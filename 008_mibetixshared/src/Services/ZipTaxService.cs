/*
 * Looks up tax data for an address from the zip-tax web API. getZipTax reads the API key from
 * GlobalVariable, sends the address as a query parameter and returns one ZipTaxResult. An empty
 * key or a non-OK status gives back a blank result, and any exception is caught and its message
 * stored in the result's error field.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using JsonSerializer = System.Text.Json.JsonSerializer;
using mibetix.Global;
using mibetix.shared.ModelsEx.Tax;
using System.Net.Http.Headers;

namespace mibetix.shared.Services
{
    public class ZipTaxService
    {


        public async Task<ZipTaxResult> getZipTax(string args)
        {
            ZipTaxResult taxData = new ZipTaxResult();
            try
            {
                GlobalVariable gv = new GlobalVariable();
                var apiKey = gv.zipTaxKey;

                if (!String.IsNullOrEmpty(apiKey))
                {
                    // Serializing a string to JSON wraps it in quotes and escapes it, and
                    // Uri.EscapeDataString then percent-encodes it, so 1 Main St is sent as
                    // %221%20Main%20St%22.
                    var jsonStringArgs = JsonSerializer.Serialize(args);

                    var apiCallTax = new StringContent(jsonStringArgs, Encoding.UTF8, "application/json");

                    using (HttpClient _httpClient = new HttpClient())
                    {
                        _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");

                        HttpResponseMessage response = await _httpClient.GetAsync("https://api.zip-tax.com/request/v40?key=" + apiKey + "&address=" + Uri.EscapeDataString(jsonStringArgs));
                        if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            ZipTax data = await response.Content.ReadFromJsonAsync<ZipTax>();

                            var y = 0;
                            // When several results come back, the loop leaves the last one in
                            // taxData; with none, the empty result made at the start is returned.
                            // A null results list throws inside the try, so the caller gets its
                            // message in error.
                            foreach (ZipTaxResult item in data.results)
                            {
                                taxData = item;
                                y++;
                            }
                        }
                    }
                }

            }
            catch (Exception _)
            {
                // The message is written onto whatever taxData held at that moment: the empty
                // default, or a result already taken from the response.
                taxData.error = _.Message;
            }



            return taxData;
        }
    }
}
