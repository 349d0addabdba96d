// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The projects list (018): the search and its counts by view (0 active, 1 archived = InActive,
    /// 2 all, 100 deleted), delete and undelete (a deleted project is kept, marked Deleted), the
    /// project statuses and the user's column settings. Projects are the generic "project" records; a
    /// listed one carries its ParentCustomer (the stored customer of its ParentCustomerId).
    /// </summary>
    public class Projects : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "project" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetNewProjects":
                    var b = r.Body;
                    var found = InView(r, (int?)Num(b?["searchMode"]) ?? 0).Where(p =>
                        (string.IsNullOrEmpty(b?["searchText"]?.ToString())
                            || new[] { "Name", "Alias" }.Any(f => p[f]?.ToString().Contains(b["searchText"].ToString(), StringComparison.OrdinalIgnoreCase) == true))
                        && (b?["projStatus"]?["StatusId"] == null || Store.SameKey(p["StatusId"], b["projStatus"]["StatusId"].ToString()))
                        && (b?["priority"] == null || Store.SameKey(p["Priority"], b["priority"].ToString()))
                        && Within(p["StartDate"], b?["fromD"], b?["toD"])
                        && (b?["enableEndRange"]?.ToString() != "true" || Within(p["EndDate"], b?["endDateFrom"], b?["endDateTo"]))).ToList();
                    int size = Math.Max(1, (int?)Num(b?["MaxResults"]) ?? 10), page = Math.Max(1, (int?)Num(b?["pageNumber"]) ?? 1);
                    return Results.Json(new JsonObject
                    {
                        ["projects"] = new JsonArray(found.Skip((page - 1) * size).Take(size).Select(p => (JsonNode)Joined(r, p)).ToArray()),
                        ["pageN"] = found.Count,
                    });
                case "GetProjectsCount":
                    return Results.Json(InView(r, int.TryParse(r.Q("searchMode"), out int mode) ? mode : 0).Count());
                case "DeleteProjects":
                case "UnDeleteProjects":
                    var ids = (r.Body as JsonArray)?.Select(p => p?["ProjectID"]?.ToString()).ToList() ?? new List<string>();
                    var marked = r.List("project").OfType<JsonObject>().Where(p => ids.Any(id => Store.SameKey(p["ProjectID"], id))).ToList();
                    foreach (var p in marked) { p["Deleted"] = r.Route == "DeleteProjects"; }
                    r.Store.Save();
                    return Results.Json(marked.Count > 0);
                case "GetProjectStatus":
                    return Results.Json(new JsonArray(r.List("projectstatus").Select(s => s.DeepClone()).ToArray()));
                case "GetProfileColumnsVisibilityProject":
                    return Results.Json(r.List("columnsvisibilityproject").OfType<JsonObject>()
                        .FirstOrDefault(c => Store.SameKey(c["ProfileDataID"], r.User["ProfileDataID"].ToString()))?.DeepClone());
            }
            return null;
        }

        private static IEnumerable<JsonObject> InView(Request r, int mode)
        {
            return r.List("project").OfType<JsonObject>().Where(p =>
            {
                bool deleted = p["Deleted"]?.ToString() == "true", inactive = p["InActive"]?.ToString() == "true";
                return mode switch { 100 => deleted, 1 => !deleted && inactive, 2 => !deleted, _ => !deleted && !inactive };
            });
        }

        /// <summary>The project with its parent customer.</summary>
        private static JsonObject Joined(Request r, JsonObject p)
        {
            var o = (JsonObject)p.DeepClone();
            o["ParentCustomer"] = Assets.Customer(r, p["ParentCustomerId"]);
            return o;
        }

        private static long? Num(JsonNode n) => long.TryParse(n?.ToString(), out long v) ? v : null;

        private static bool Within(JsonNode value, JsonNode from, JsonNode to)
        {
            if (from == null && to == null) { return true; }
            if (!DateTime.TryParse(value?.ToString(), out var d)) { return false; }
            return (from == null || d >= DateTime.Parse(from.ToString())) && (to == null || d <= DateTime.Parse(to.ToString()));
        }
    }
}
