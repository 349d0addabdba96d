// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The estimate parts page's trade actions: New Job from a trade asks for the job type named as the trade
    /// (JobTypeLookup, the name posted as a JSON string): its ActivityItemTypeID (any case), or null when no job type
    /// has that name, so the job takes the company's default type.
    /// </summary>
    public class EstimateActions : IRoutes
    {
        public IResult Handle(Request r)
        {
            if (r.Route != "JobTypeLookup") { return null; }
            string name = r.Body?.ToString();
            var type = r.List("activityitemtype").OfType<JsonObject>().FirstOrDefault(t => string.Equals(t["Name"]?.ToString(), name, StringComparison.OrdinalIgnoreCase));
            return Results.Json(type?["ActivityItemTypeID"]?.DeepClone());
        }
    }
}
