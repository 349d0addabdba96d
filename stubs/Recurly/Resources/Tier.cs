// Stand-in for the Recurly library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Recurly.Resources
{
    /// <summary>One quantity tier of a tiered add-on, with its price per currency.</summary>
    public class Tier
    {
        [JsonPropertyName("currencies")]
        public List<AddOnPricing> Currencies { get; set; }
    }
}
