// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System;
using System.Text.Json.Serialization;

namespace Tewr.Blazor.FileReader
{
    /// <summary>A file's details as the script sends them (lastModified in milliseconds since 1970 UTC).</summary>
    public class BrowserFileInfo : IFileInfo
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("size")]
        public long Size { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("lastModified")]
        public long? LastModified { get; set; }

        [JsonIgnore]
        public DateTime? LastModifiedDate => LastModified.HasValue ? DateTimeOffset.FromUnixTimeMilliseconds(LastModified.Value).UtcDateTime : null;
    }
}
