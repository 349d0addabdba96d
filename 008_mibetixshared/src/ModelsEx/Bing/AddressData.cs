/*
 * Holds one address broken into string parts, from country and districts down to street, house
 * number and a formatted line.
 */
namespace mibetix.shared.ModelsEx.Bing
{
    public class AddressData
    {
        public string? ID { get; set; }
        public string? Text { get; set; }
        public string? countryRegion { get; set; }
        public string? locality { get; set; }
        public string? adminDistrict { get; set; }
        public string? adminDistrict2 { get; set; }
        public string? countryRegionIso2 { get; set; }
        public string? houseNumber { get; set; }
        public string? addressLine { get; set; }
        public string? streetName { get; set; }
        public string? formattedAddress { get; set; }
        public string? businessName { get; set; }
        /// <summary>
        /// Unlike the fields above, Neighborhood and PostalCode are not marked nullable, yet they
        /// still start as null until set.
        /// </summary>
        public string Neighborhood { get; set; }

        public string PostalCode { get; set; }
    }



}
