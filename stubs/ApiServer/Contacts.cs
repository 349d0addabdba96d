// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Contacts (013): create, update, clone, delete (Active false, read back by the "Deleted
    /// Contacts" view and undelete), the list's search rows and counts.
    /// </summary>
    public class Contacts : IRoutes
    {
        private static JsonArray All(Request r) => r.List("contact");

        private static JsonObject Find(Request r, string id) =>
            All(r).OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["ContactID"], id));

        public static bool Active(JsonObject c) => c["Active"]?.ToString() != "false";

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "CreateContact":
                    if (r.Body is not JsonObject posted) { return Results.BadRequest(); }
                    return Results.Json(Create(r, (JsonObject)posted.DeepClone()).DeepClone());
                case "UpdateContact":
                    {
                        var c = Find(r, r.Body?["ContactID"]?.ToString());
                        if (c == null || r.Body is not JsonObject b) { return Results.Json(false); }
                        foreach (var p in b.ToList()) { c[p.Key] = p.Value?.DeepClone(); }
                        Touch(r, c);
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "GetAllContactData":
                    {
                        // The details page draws the parent (Browse) from the contact's Customer.
                        var c = Find(r, r.Q("id"));
                        if (c == null) { return Results.NotFound(); }
                        var o = (JsonObject)c.DeepClone();
                        o["Customer"] = Customers.Find(r, c["CustomerID"]?.ToString())?.DeepClone();
                        return Results.Json(o);
                    }
                case "CloneContact":
                    {
                        var src = r.Body?["c"] as JsonObject ?? r.Body?["cc"] as JsonObject;
                        var stored = Find(r, src?["ContactID"]?.ToString());
                        if (stored == null) { return Results.NotFound(); }
                        var copy = (JsonObject)stored.DeepClone();
                        copy["DateAdded"] = r.Body?["now"]?.DeepClone();
                        return Results.Json(Create(r, copy).DeepClone());
                    }
                case "DeleteContacts": return SetActive(r, false);
                case "UnDeleteContacts": return SetActive(r, true);
                case "GetContactsCount": return Results.Json(All(r).OfType<JsonObject>().Count(Active));
                case "GetInactiveContactsCount": return Results.Json(All(r).OfType<JsonObject>().Count(c => !Active(c)));
                case "GetContactsAPIMini":
                    {
                        // getContactsModel: searchMode 100 the deleted ones; text and customer filters; a page of MaxResults.
                        var q = r.Body as JsonObject ?? new JsonObject();
                        bool deleted = q["searchMode"]?.ToString() == "100";
                        string text = q["searchText"]?.ToString()?.Trim();
                        var rows = All(r).OfType<JsonObject>().Where(c => Active(c) != deleted);
                        if (!string.IsNullOrEmpty(text))
                        {
                            rows = rows.Where(c => new[] { "Firstname", "Surname", "WorkEmail", "WorkPhone", "MobilePhone", "ContactRef", "City" }
                                .Any(k => Customers.Text(c[k]).Contains(text, StringComparison.OrdinalIgnoreCase)));
                        }
                        if (q["parentCustomerID"] is JsonValue pv) { rows = rows.Where(c => Store.SameKey(c["CustomerID"], pv.ToString())); }
                        var list = rows.OrderBy(c => Customers.Text(c["Surname"])).ThenBy(c => Customers.Text(c["Firstname"])).ToList();
                        int max = int.TryParse(q["MaxResults"]?.ToString(), out int m) && m > 0 ? m : Math.Max(list.Count, 1);
                        int page = int.TryParse(q["pageNumber"]?.ToString(), out int p) && p > 0 ? p : 1;
                        var skip = new HashSet<string> { "FullAddress", "Firstname2", "FullName" };
                        var minis = list.Skip((page - 1) * max).Take(max).Select(c =>
                        {
                            var mini = new JsonObject();
                            foreach (var kv in c) { if (kv.Value is JsonValue && !skip.Contains(kv.Key)) { mini[kv.Key] = kv.Value.DeepClone(); } }
                            return (JsonNode)mini;
                        }).ToArray();
                        return Results.Json(new JsonObject { ["totalCount"] = list.Count, ["contacts"] = new JsonArray(minis) });
                    }
            }
            return null;
        }

        private static JsonObject Create(Request r, JsonObject c)
        {
            c["ContactID"] = 0;
            r.Store.AssignKey(r.CompanyId, "contact", "ContactID", c);
            c["Active"] = true;
            c["DateAdded"] ??= DateTime.Now.ToString("o");
            c["CreatedBy"] ??= r.User["DisplayName"]?.DeepClone() ?? r.User["Email"]?.DeepClone();
            if (string.IsNullOrEmpty(Customers.Text(c["ContactRef"]))) { c["ContactRef"] = c["ContactID"].ToString(); }
            Touch(r, c);
            All(r).Add(c);
            r.Store.Save();
            return c;
        }

        private static void Touch(Request r, JsonObject c)
        {
            c["LastUpdated"] = DateTime.Now.ToString("o");
            c["LastupdatedBy"] = r.User["DisplayName"]?.DeepClone() ?? r.User["Email"]?.DeepClone();
        }

        private static IResult SetActive(Request r, bool active)
        {
            int n = 0;
            foreach (var x in (r.Body as JsonArray) ?? new JsonArray())
            {
                var c = Find(r, x is JsonObject o ? o["ContactID"]?.ToString() : x?.ToString());
                if (c != null) { c["Active"] = active; Touch(r, c); n++; }
            }
            r.Store.Save();
            return Results.Json(n > 0);
        }
    }
}
