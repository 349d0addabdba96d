using System.Collections.Generic;
using Newtonsoft.Json;
namespace mibetix.NorsaVan
{
    /// <summary>
    /// Newtonsoft.Json serializes these public fields under their own names, so the names become
    /// the JSON keys, unless a JsonProperty attribute sets the key.
    /// </summary>
    public class PushNotificationRequest
    {
        public List<string> registration_ids;

        [JsonProperty("notification")]
        public NotificationMessageBody bodymes;
        public Dictionary<string, string> data;

    }
    public class NotificationMessageBody
    {
        public string title;
        public string body;
    }
}
