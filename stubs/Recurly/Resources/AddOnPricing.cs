// Stand-in for the Recurly library (not served here): written from this project's callers.
using System.Text.Json.Serialization;

namespace Recurly.Resources
{
    /// <summary>The price of one unit in one currency ("GBP", "USD"...), in major units.</summary>
    public class AddOnPricing
    {
        [JsonPropertyName("currency")]
        public string Currency { get; set; }

        [JsonPropertyName("unitAmount")]
        public decimal? UnitAmount { get; set; }
    }
}
