/*
 * Classes that the Autosuggest reply is read into, three levels deep: BingAutoSuggest holds
 * resourceSets, each Resourceset holds resources, and each Resource holds value entries with a
 * name and an address. AutoComplete in GeoCodeMethods walks all three levels.
 */
namespace mibetix.shared.ModelsEx.Bing;

public class BingAutoSuggest
{
    public string authenticationResultCode { get; set; }
    public string brandLogoUri { get; set; }
    public string copyright { get; set; }
    public Resourceset[] resourceSets { get; set; }
    public int statusCode { get; set; }
    public string statusDescription { get; set; }
    public string traceId { get; set; }
}

public class Resourceset
{
    public int estimatedTotal { get; set; }
    public Resource[] resources { get; set; }
}

public class Resource
{
    public string __type { get; set; }
    public Value[] value { get; set; }
}

public class Value
{
    public string __type { get; set; }
    public Address address { get; set; }
    public string name { get; set; }
}
