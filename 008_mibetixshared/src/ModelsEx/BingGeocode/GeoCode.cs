/*
 * GeoCodeMethods calls the Bing Maps REST service with a new HttpClient for each call and turns
 * its JSON into simple results. GetGeocodefromAddress sends a postal code and address line to the
 * Locations endpoint and returns a latitude/longitude pair taken from a resource rated Medium or
 * High. The two AutoComplete overloads send a search term to the Autosuggest endpoint, asking for
 * 4 suggestions on Android and iOS and 7 elsewhere, and flatten every suggestion into one
 * AddressData. The overloads differ only in whether a CancellationToken reaches GetAsync. GeoCode,
 * Resourceset, Resource, Point, Address and Geocodepoint are the shapes the Locations reply is
 * read into. Every method swallows exceptions, so callers see nulls or short lists instead of
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx.Bing;

namespace mibetix.shared.ModelsEx.BingGeocode;


/// <summary>
/// Geocoding and address autocomplete against the Bing Maps REST service.
/// </summary>
public class GeoCodeMethods
{
    /// <summary>
    /// Returns (latitude, longitude). Both stay null when bingKey is null or empty, when the status
    /// is not 200, or when no resource is rated Medium or High. Any exception is swallowed by the
    /// catch below, and values set before it are kept.
    /// </summary>
    public async Task<Tuple<float?, float?>> GetGeocodefromAddress(string bingKey, string country, string addressLine, string postalCode)
    {
            // Nullable so the caller can tell "not found" from a real 0,0 position.
            float? latitude = null;
            float? longitude = null;

        try
        {
            // An empty key skips the request entirely, and the caller gets (null, null) without
            // any network call.
            if (!string.IsNullOrEmpty(bingKey))
            {
                using HttpClient _httpClient = new HttpClient();
                // Asks for JSON, which ReadFromJsonAsync parses below.
                _httpClient.DefaultRequestHeaders
                          .Accept
                          .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));//ACCEPT header

                _httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");

                // The postal code and address line are escaped before they are inserted into the
                // query.
                var responseLASGDIFlood = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Locations/?postalCode={Uri.EscapeDataString(postalCode ?? string.Empty)}&addressLine={Uri.EscapeDataString(addressLine ?? string.Empty)}&key={bingKey}&countryRegion={country}");

                // Only an exact 200 counts; any other status, including other 2xx codes, leaves
                // both coordinates null.
                if (responseLASGDIFlood.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Reads into the GeoCode class in this file. Inside it, Resourceset and
                    // Resource resolve to this namespace's classes, which carry confidence and
                    // point, because the file's own namespace is searched before the imported Bing
                    // namespace.
                    var content = await responseLASGDIFlood!.Content.ReadFromJsonAsync<BingGeocode.GeoCode>();

                    // The break below leaves only the inner loop, so every resource set is
                    // scanned. A later set with a qualifying resource overwrites the coordinates
                    // taken from an earlier one.
                    foreach (var rsse in content.resourceSets)
                    {
                        foreach (var r in rsse.resources)
                        {
                            // The comparison is exact and case-sensitive, so a resource rated
                            // "Low", or one with no confidence, is passed over.
                            if (r.confidence == "Medium" || r.confidence == "High")
                            {
                                if (r.point != null && r.point.coordinates.Count() > 0)
                                {
                                    // coordinates[0] is read as latitude and coordinates[1] as
                                    // longitude, so a point of [51.5, -0.12] gives latitude 51.5
                                    // and longitude -0.12.
                                    latitude = r.point.coordinates[0];
                                }


                                if (r.point != null && r.point.coordinates.Count() > 0)
                                {
                                    longitude = r.point.coordinates[1];
                                }

                                // Stops at the first resource rated Medium or High in this set
                                // even when it had no point, so later resources in the same set
                                // are not tried.
                                break;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception f)
        {

        }

        // A Tuple of two nullable floats; callers read Item1 as latitude and Item2 as longitude.
        return new Tuple<float?, float?>(latitude, longitude);
    }

    /// <summary>
    /// Returns one AddressData per suggestion, or null when the key is empty or the status is not
    /// 200. cantok goes to each GetAsync. Cancelling makes GetAsync throw; the catch swallows the
    /// exception and the method returns the list, still empty at that point. The JSON read below is
    /// not given the token.
    /// </summary>
    public async Task<IEnumerable<AddressData>> AutoComplete(string term,string country, string llong, string llat, CancellationToken cantok)
    {
        // Each call collects its results in its own list, so a list returned earlier is left as
        // it is.
        // With both llat and llong empty, this gives "," and the userLocation parameter is left
        // out.
        var location = llat + "," + llong;
        // Starts as an empty list, so an exception thrown before any suggestion is added returns
        // an empty list rather than null.
        List<AddressData> results = new();
        try
        {
            // The key comes from GlobalVariable here, not from a parameter as in
            // GetGeocodefromAddress.
            string appTokenAcc = new GlobalVariable().bingKey;
            if (!string.IsNullOrEmpty(appTokenAcc))
            {
                HttpContent c = new StringContent(System.Text.Json.JsonSerializer.Serialize(term), Encoding.UTF8, "application/json");

                using HttpClient _httpClient = new HttpClient();
                _httpClient.DefaultRequestHeaders
                          .Accept
                          .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));//ACCEPT header

                _httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");
                HttpResponseMessage responseRepoGeneral;
                // Escaped so that spaces, '&' or '#' in the term stay inside the query value; a
                // null term becomes an empty query.
                term = Uri.EscapeDataString(term ?? string.Empty);

                // Concatenating null gives an empty string, so null coordinates also produce ","
                // and omit userLocation, just as empty ones do.
                if (location == ",")
                {
                    // Android and iOS ask for at most 4 results, all other platforms for 7; the
                    // choice is made on each call.
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=4&includeEntityTypes=Business,Address",cantok);
                    }
                    else
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=7&includeEntityTypes=Business,Address",cantok);
                    }
                }
                else
                {
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        // userLocation is sent as "lat,long", so llat 51.5 and llong -0.12 give
                        // userLocation=51.5,-0.12.
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=4&userLocation={location}&includeEntityTypes=Business,Address",cantok);
                    }
                    else
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=7&userLocation={location}&includeEntityTypes=Business,Address",cantok);
                    }
                }

                // A status other than 200 returns null rather than an empty list, so callers must
                // check for both.
                if (responseRepoGeneral.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Read with the Bing namespace classes, whose Resource holds a value array
                    // instead of point and confidence.
                    var content = await responseRepoGeneral!.Content.ReadFromJsonAsync<BingAutoSuggest>();

                    // One running counter across all sets and resources, so IDs are unique in the
                    // whole result. Two resources holding 3 and 2 values give IDs 0 to 4, not 0 to
                    // 2 and 0 to 1.
                    int asdsa = 0;
                    foreach (var values in content.resourceSets)
                    {
                        foreach (var value in values.resources)
                        {
                            foreach (var a in value.value)
                            {
                                var dataInnr = new AddressData();

                                if (a.name != null)
                                {
                                    dataInnr.businessName = a.name;
                                }

                                // A value entry with no address throws here, and the catch returns
                                // only the entries added before it.
                                if (a.address.formattedAddress != null)
                                {
                                    // Text becomes "name: address" when a name exists, so name
                                    // "Cafe" and address "1 Main St" give "Cafe: 1 Main St". With
                                    // no name it is the address alone, and with no
                                    // formattedAddress Text stays unset even if a name exists.
                                    if (dataInnr.businessName != null)
                                    {
                                        dataInnr.Text = dataInnr.businessName + ": " + a.address.formattedAddress;
                                    }
                                    else
                                    {
                                        dataInnr.Text = a.address.formattedAddress;
                                    }
                                }

                                // ID is the string form of the running counter, for example "0",
                                // "1", "2".
                                dataInnr.ID = asdsa.ToString();
                                // Each address field is copied only when present, so absent parts
                                // keep whatever AddressData starts with.
                                if (a.address.formattedAddress != null)
                                {
                                    dataInnr.formattedAddress = a.address.formattedAddress;
                                }

                                if (a.address.addressLine != null)
                                {
                                    dataInnr.addressLine = a.address.addressLine;
                                }

                                if (a.address.adminDistrict != null)
                                {
                                    dataInnr.adminDistrict = a.address.adminDistrict;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.countryRegionIso2 != null)
                                {
                                    dataInnr.countryRegionIso2 = a.address.countryRegionIso2;
                                }

                                if (a.address.locality != null)
                                {
                                    dataInnr.locality = a.address.locality;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.houseNumber != null)
                                {
                                    dataInnr.houseNumber = a.address.houseNumber;
                                }

                                if (a.address.streetName != null)
                                {
                                    dataInnr.streetName = a.address.streetName;
                                }

                                if (a.address.PostalCode != null)
                                {
                                    dataInnr.PostalCode = a.address.PostalCode;
                                }



                                // Every value entry is added, including ones with neither name nor
                                // formattedAddress.
                                results.Add(dataInnr);

                                // Incremented only after the add, so the first suggestion gets ID
                                // "0".
                                asdsa++;
                            }
                        }
                    }
                }
                else
                {
                    // Replaces the empty list, so callers get null for a failed request and an
                    // empty list for a reply with no suggestions.
                    results = null;
                }
            }
            else
            {
                // A missing key also gives null, and no request is sent.
                results = null;
            }
        }
        catch (Exception e)
        {

        }

        // May be a partial list when an exception stopped the loops part way.
        return results;
    }

    /// <summary>
    /// Builds the same requests and the same AddressData as the overload above, but with no
    /// cancellation token, so a request runs until it completes or fails.
    /// </summary>
    public async Task<IEnumerable<AddressData>> AutoComplete(string term,string country, string llong, string llat)
    {
        // Gives "," when both coordinates are empty, which drops userLocation from the query
        // below.
        var location = llat + "," + llong;
        List<AddressData> results = new();
        try
        {
            // Reads the key on every call; no client or key is cached between calls.
            string appTokenAcc = new GlobalVariable().bingKey;
            if (!string.IsNullOrEmpty(appTokenAcc))
            {
                HttpContent c = new StringContent(System.Text.Json.JsonSerializer.Serialize(term), Encoding.UTF8, "application/json");

                using HttpClient _httpClient = new HttpClient();
                _httpClient.DefaultRequestHeaders
                          .Accept
                          .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));//ACCEPT header

                _httpClient.DefaultRequestHeaders.Add("Connection", "keep-alive");
                HttpResponseMessage responseRepoGeneral;
                // Escaping happens after the empty key check, so a null term with no key never
                // reaches this line.
                term = Uri.EscapeDataString(term ?? string.Empty);

                if (location == ",")
                {
                    // Same 4 or 7 result split by platform as the token overload.
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=4&includeEntityTypes=Business,Address");
                    }
                    else
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=7&includeEntityTypes=Business,Address");
                    }
                }
                else
                {
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=4&userLocation={location}&includeEntityTypes=Business,Address");
                    }
                    else
                    {
                        responseRepoGeneral = await _httpClient.GetAsync($"https://dev.virtualearth.net/REST/v1/Autosuggest?key={appTokenAcc}&query={term}&countryFilter={country}&maxResults=7&userLocation={location}&includeEntityTypes=Business,Address");
                    }
                }

                // Only 200 leads to parsing; anything else sets results to null below.
                if (responseRepoGeneral.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var content = await responseRepoGeneral!.Content.ReadFromJsonAsync<BingAutoSuggest>();

                    // IDs again run from 0 across all sets in the reply.
                    int asdsa = 0;
                    foreach (var values in content.resourceSets)
                    {
                        foreach (var value in values.resources)
                        {
                            foreach (var a in value.value)
                            {
                                var dataInnr = new AddressData();

                                if (a.name != null)
                                {
                                    dataInnr.businessName = a.name;
                                }

                                if (a.address.formattedAddress != null)
                                {
                                    if (dataInnr.businessName != null)
                                    {
                                        dataInnr.Text = dataInnr.businessName + ": " + a.address.formattedAddress;
                                    }
                                    else
                                    {
                                        dataInnr.Text = a.address.formattedAddress;
                                    }
                                }

                                dataInnr.ID = asdsa.ToString();
                                if (a.address.formattedAddress != null)
                                {
                                    dataInnr.formattedAddress = a.address.formattedAddress;
                                }

                                if (a.address.addressLine != null)
                                {
                                    dataInnr.addressLine = a.address.addressLine;
                                }

                                if (a.address.adminDistrict != null)
                                {
                                    dataInnr.adminDistrict = a.address.adminDistrict;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.countryRegionIso2 != null)
                                {
                                    dataInnr.countryRegionIso2 = a.address.countryRegionIso2;
                                }

                                if (a.address.locality != null)
                                {
                                    dataInnr.locality = a.address.locality;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.countryRegion != null)
                                {
                                    dataInnr.countryRegion = a.address.countryRegion;
                                }

                                if (a.address.houseNumber != null)
                                {
                                    dataInnr.houseNumber = a.address.houseNumber;
                                }

                                if (a.address.streetName != null)
                                {
                                    dataInnr.streetName = a.address.streetName;
                                }

                                if (a.address.PostalCode != null)
                                {
                                    dataInnr.PostalCode = a.address.PostalCode;
                                }



                                // Suggestions keep the order in which the reply lists them.
                                results.Add(dataInnr);

                                asdsa++;
                            }
                        }
                    }
                }
                else
                {
                    // null for a failed status, as in the token overload.
                    results = null;
                }
            }
            else
            {
                results = null;
            }
        }
        catch (Exception e)
        {

        }

        // Empty, partial, full or null, depending on where the call stopped.
        return results;
    }
}

/// <summary>
/// Top-level Locations reply read by GetGeocodefromAddress, which reads only resourceSets from it.
/// </summary>
public class GeoCode
{
    public string authenticationResultCode { get; set; }
    public string brandLogoUri { get; set; }
    public string copyright { get; set; }
    public Resourceset[] resourceSets { get; set; }
    public int statusCode { get; set; }
    public string statusDescription { get; set; }
    public string traceId { get; set; }
}

/// <summary>
/// Shares its name with the class in the Bing namespace but holds this namespace's Resource.
/// </summary>
public class Resourceset
{
    public int estimatedTotal { get; set; }
    public Resource[] resources { get; set; }
}

/// <summary>
/// GetGeocodefromAddress reads only confidence and point from each resource.
/// </summary>
public class Resource
{
    public string __type { get; set; }
    public float[] bbox { get; set; }
    public string name { get; set; }
    /// <summary>
    /// May be absent; the geocoding loop checks it for null before reading coordinates.
    /// </summary>
    public Point point { get; set; }
    public Address address { get; set; }
    public string confidence { get; set; }
    public string entityType { get; set; }
    public Geocodepoint[] geocodePoints { get; set; }
    public string[] matchCodes { get; set; }
}

/// <summary>
/// coordinates is read as [latitude, longitude].
/// </summary>
public class Point
{
    public string type { get; set; }
    public float[] coordinates { get; set; }
}

/// <summary>
/// Address parts of a Locations resource; GetGeocodefromAddress does not read them.
/// </summary>
public class Address
{
    public string addressLine { get; set; }
    public string adminDistrict { get; set; }
    public string adminDistrict2 { get; set; }
    public string countryRegion { get; set; }
    public string formattedAddress { get; set; }
    public string locality { get; set; }
    public string postalCode { get; set; }
}

/// <summary>
/// Read from JSON with the rest of a resource but not used by the methods in this file.
/// </summary>
public class Geocodepoint
{
    public string type { get; set; }
    public float[] coordinates { get; set; }
    public string calculationMethod { get; set; }
    public string[] usageTypes { get; set; }
}
