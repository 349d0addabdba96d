// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The route families the callers share, read from the route name: a verb (Create, Add,
    /// Save, Set, Update, Delete, Clone, Get, GetAll, Count) and an entity, e.g. /CreateCustomer,
    /// /UpdateCustomer, /DeleteCustomers, /GetCustomerById?id=, /GetAllCustomerData?c=,
    /// /GetCustomersCount. Writes answer true (Save/Set/Update/Delete) or the stored record
    /// (Create/Add/Clone); reads answer what is stored: a list read of an entity with nothing stored
    /// answers [] (a count 0), a read by key of a record that is not there answers 404.
    /// </summary>
    public static class Entities
    {
        private static readonly string[] Verbs = { "GetAll", "Get", "CreateNew", "Create", "Add", "Save", "Set", "Update", "Delete", "Count", "Clone" };

        private static readonly string[] Suffixes = { "Async", "Task", "NAS", "NA", "Minis", "Mini", "WithoutIncludes", "NoIncludes", "OnlyActivity", "ForClone", "ForList", "Full", "ById", "ByID", "Count", "Quick", "Data" };

        /// <summary>Route names that stand for the same records under another name.</summary>
        private static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
        {
            ["profile"] = "profiledata", ["user"] = "profiledata", ["job"] = "activityitem", ["contactsite"] = "contact",
        };

        /// <summary>Sites and suppliers are customer records: by key they are found there; their own lists and counts are not answered here.</summary>
        private static readonly Dictionary<string, string> RecordAliases = new Dictionary<string, string>
        {
            ["site"] = "customer", ["supplier"] = "customer", ["custsuppsite"] = "customer",
        };

        public static bool TryParse(string route, out string verb, out string entity, out bool count)
        {
            verb = Verbs.FirstOrDefault(v => route.Length > v.Length && route.StartsWith(v, StringComparison.OrdinalIgnoreCase) && char.IsUpper(route[v.Length]));
            entity = null;
            count = false;
            if (verb == null) { return false; }
            string rest = route.Substring(verb.Length);
            count = verb == "Count" || rest.EndsWith("Count");
            bool stripped = true;
            while (stripped)
            {
                stripped = false;
                foreach (var s in Suffixes)
                {
                    if (rest.Length > s.Length && rest.EndsWith(s)) { rest = rest[..^s.Length]; stripped = true; }
                }
            }
            string e = Store.Norm(rest);
            if (e.EndsWith("ies")) { e = e[..^3] + "y"; }
            else if (e.EndsWith("s") && !e.EndsWith("ss") && !e.EndsWith("us")) { e = e[..^1]; }
            entity = Aliases.TryGetValue(e, out var a) ? a : e;
            return entity.Length > 0;
        }

        public static IResult Handle(Store store, long companyId, string verb, string entity, bool count, IQueryCollection query, JsonNode body, bool byId = false)
        {
            bool read = verb == "Get" || verb == "GetAll" || verb == "Count";
            bool byKey = !read || !count && (body is JsonValue || query.Count == 1);
            string name = byKey && RecordAliases.TryGetValue(entity, out var a) ? a : entity;
            lock (store.Gate)
            {
                if (read || verb == "Delete")
                {
                    return verb == "Delete" ? Delete(store, companyId, name, query, body) : Read(store, companyId, name, count, query, body, byId);
                }
                return Write(store, companyId, verb, name, body);
            }
        }

        private static IResult Write(Store store, long companyId, string verb, string name, JsonNode body)
        {
            var items = body is JsonArray arr ? arr.OfType<JsonObject>().ToList() : body is JsonObject o ? new List<JsonObject> { o } : null;
            if (items == null || items.Count == 0) { return Results.NotFound(); }
            var list = store.List(companyId, name);
            var stored = new JsonArray();
            foreach (var posted in items)
            {
                string key = store.KeyOf(name, posted);
                var item = posted;
                if (!item.ContainsKey(key))
                {
                    // A page's model that carries the record one level down (e.g. PageData.Stock).
                    item = item.Select(p => p.Value).OfType<JsonObject>().FirstOrDefault(c => c.ContainsKey(key)) ?? item;
                }
                item = (JsonObject)item.DeepClone();
                if (verb == "Clone") { item.Remove(key); }
                string keyText = item[key]?.ToString();
                var existing = keyText == null || keyText == "0" ? null
                    : list.OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x[key], keyText));
                if (existing != null)
                {
                    foreach (var p in item.ToList()) { existing[p.Key] = p.Value?.DeepClone(); }
                    stored.Add(existing.DeepClone());
                }
                else
                {
                    store.AssignKey(companyId, name, key, item);
                    list.Add(item);
                    stored.Add(item.DeepClone());
                }
            }
            store.Save();
            if (verb == "Save" || verb == "Set" || verb == "Update") { return Results.Json(true); }
            return Results.Json(body is JsonArray ? stored : stored[0]);
        }

        private static IResult Delete(Store store, long companyId, string name, IQueryCollection query, JsonNode body)
        {
            var list = store.List(companyId, name);
            if (list.Count == 0) { return Results.Json(false); }
            string key = store.KeyOf(name, list.FirstOrDefault() as JsonObject);
            var ids = new List<string>();
            ids.AddRange(query.Select(q => q.Value.ToString()));
            if (body is JsonValue v) { ids.Add(v.ToString()); }
            foreach (var o in (body as JsonArray)?.OfType<JsonObject>() ?? (body is JsonObject bo ? new[] { bo } : Array.Empty<JsonObject>()))
            {
                if (o[key] != null) { ids.Add(o[key].ToString()); }
            }
            foreach (var v2 in (body as JsonArray)?.OfType<JsonValue>() ?? Array.Empty<JsonValue>()) { ids.Add(v2.ToString()); }
            var gone = list.OfType<JsonObject>().Where(x => ids.Any(id => Store.SameKey(x[key], id))).ToList();
            foreach (var g in gone) { list.Remove(g); }
            store.Save();
            return Results.Json(gone.Count > 0);
        }

        private static IResult Read(Store store, long companyId, string name, bool count, IQueryCollection query, JsonNode body, bool byId)
        {
            var list = store.List(companyId, name).OfType<JsonObject>().ToList();
            string key = store.KeyOf(name, list.FirstOrDefault());
            string wanted = body is JsonValue v ? v.ToString() : null;
            if (wanted == null && !count && query.Count == 1)
            {
                var q = query.First();
                // Nothing stored yet: a read by key (a ById route, or the entity's key parameter) finds nothing; any other read is an empty list.
                if (list.Count == 0 && !byId && Store.Norm(q.Key) != name + "id") { return Results.Json(new JsonArray()); }
                bool isProperty = list.Any(x => x.Any(p => Store.Norm(p.Key) == Store.Norm(q.Key)));
                if (key != null && Store.Norm(q.Key) == Store.Norm(key) || Store.Norm(q.Key) == "id" || !isProperty) { wanted = q.Value.ToString(); }
            }
            if (wanted != null)
            {
                var found = key == null ? null : list.FirstOrDefault(x => Store.SameKey(x[key], wanted));
                return found == null ? Results.NotFound() : Results.Json(found.DeepClone());
            }
            foreach (var q in query)
            {
                if (list.Count > 0 && !list.Any(x => x.Any(p => Store.Norm(p.Key) == Store.Norm(q.Key)))) { return Results.NotFound(); }
                list = list.Where(x => x.Any(p => Store.Norm(p.Key) == Store.Norm(q.Key) && Store.SameKey(p.Value, q.Value.ToString()))).ToList();
            }
            if (count) { return Results.Json(list.Count); }
            return Results.Json(new JsonArray(list.Select(x => x.DeepClone()).ToArray()));
        }
    }
}
