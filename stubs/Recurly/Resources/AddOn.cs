// Stand-in for the Recurly library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Recurly.Resources
{
    /// <summary>
    /// A plan add-on as the back end lists it (/GetAddonsList, /GetGenericAddonsList): its code and its
    /// prices per currency, flat or by tier. Callers read the price in major units (UnitAmount × 100 = cents).
    /// </summary>
    public class AddOn
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("currencies")]
        public List<AddOnPricing> Currencies { get; set; }

        [JsonPropertyName("tiers")]
        public List<Tier> Tiers { get; set; }
    }
}
