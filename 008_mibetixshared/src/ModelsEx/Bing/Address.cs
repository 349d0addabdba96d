namespace mibetix.shared.ModelsEx.Bing;

/// <summary>
/// Address of one autosuggest entry, read from the reply JSON by property name.
/// </summary>
public class Address
{
    public string addressLine { get; set; }
    public string adminDistrict { get; set; }
    public string countryRegion { get; set; }
    public string countryRegionIso2 { get; set; }
    public string formattedAddress { get; set; }
    public string locality { get; set; }
    public string houseNumber { get; set; }
    public string streetName { get; set; }
    public string PostalCode { get; set; }
}
