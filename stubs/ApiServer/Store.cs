// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace ApiServer
{
    /// <summary>
    /// Everything the jobs store: the accounts, and per company one list of JSON records per
    /// entity name. Held in memory; written to a JSON file after each change when a path is set.
    /// Each save also keeps the change log (008 ChangeLog, "changelog") of the audited records.
    /// </summary>
    public class Store
    {
        public readonly object Gate = new object();
        private readonly string _path;
        private readonly JsonObject _root;

        /// <summary>The signed-in account of the request being answered (null for a route sent without a token): the change log's user.</summary>
        public static readonly AsyncLocal<JsonObject> Caller = new AsyncLocal<JsonObject>();

        /// <summary>The records whose changes are logged: entity → the Table and key that 010's Audit Log tab searches by.</summary>
        private static readonly Dictionary<string, (string table, string key)> Audited = new()
        {
            ["customer"] = ("Customers", "CustomerID"), ["contact"] = ("Customers_Contacts", "ContactID"), ["stock"] = ("Stock", "StockID"),
            ["order"] = ("Orders", "OrderID"), ["activityitem"] = ("Activities_Items", "ActivityItemID"),
        };

        /// <summary>Each audited record's plain fields as last saved, by company, entity and key.</summary>
        private readonly Dictionary<string, string> _saved = new();

        public Store(string path)
        {
            _path = path;
            _root = path != null && File.Exists(path)
                ? (JsonObject)JsonNode.Parse(File.ReadAllText(path))
                : new JsonObject { ["users"] = new JsonArray(), ["companies"] = new JsonObject(), ["keys"] = new JsonObject(), ["next"] = new JsonObject() };
            Audit(false);
        }

        public JsonArray Users => (JsonArray)_root["users"];

        public void Save()
        {
            Audit(true);
            if (_path != null) { File.WriteAllText(_path, _root.ToJsonString()); }
        }

        /// <summary>
        /// Compares each audited record's plain fields with those last saved and, when logging, adds a ChangeLog to its
        /// company for each record made or changed since: ChangedValues lists "Field: old → new" for each field that
        /// changed (for a new record, each field given a value), KeyValues the record's key as JSON, by the caller.
        /// </summary>
        private void Audit(bool log)
        {
            lock (Gate)
            {
                foreach (var company in ((JsonObject)_root["companies"]).ToList())
                {
                    foreach (var (entity, (table, key)) in Audited)
                    {
                        foreach (var record in (company.Value?[entity] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>())
                        {
                            string id = record[key]?.ToString(), at = $"{company.Key}/{entity}/{id}";
                            var now = new JsonObject(record.Where(p => p.Value is JsonValue).Select(p => KeyValuePair.Create(p.Key, p.Value.DeepClone())));
                            string text = now.ToJsonString();
                            _saved.TryGetValue(at, out var before);
                            if (id == null || text == before) { continue; }
                            _saved[at] = text;
                            var old = before == null ? new JsonObject() : (JsonObject)JsonNode.Parse(before);
                            var changes = now.Where(p => p.Key != key && !Same(old[p.Key], p.Value) && (before != null || !Same(null, p.Value) && !Same(false, p.Value) && !Same(0, p.Value)))
                                .Select(p => $"{p.Key}: {old[p.Key]} → {p.Value}").ToList();
                            if (!log || changes.Count == 0) { continue; }
                            var caller = Caller.Value;
                            var entry = new JsonObject
                            {
                                ["Id"] = 0, ["User"] = caller?["UserID"]?.DeepClone() ?? Guid.Empty.ToString(), ["Date"] = DateTime.Now, ["Table"] = table,
                                ["KeyValues"] = new JsonObject { [key] = record[key].DeepClone() }.ToJsonString(), ["ChangedValues"] = string.Join("; ", changes),
                                ["UserName"] = (caller?["DisplayName"] ?? caller?["Email"])?.DeepClone(), ["EntityID"] = id,
                            };
                            long companyId = long.Parse(company.Key);
                            AssignKey(companyId, "changelog", "Id", entry);
                            List(companyId, "changelog").Add(entry);
                        }
                    }
                }
            }
        }

        /// <summary>Two stored values alike: the same text (null as ""), the same number or the same moment.</summary>
        private static bool Same(JsonNode a, JsonNode b)
        {
            string x = a?.ToString() ?? "", y = b?.ToString() ?? "";
            return x == y || decimal.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var m) && decimal.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) && m == n
                || x.Length > 9 && y.Length > 9 && DateTimeOffset.TryParse(x, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) && DateTimeOffset.TryParse(y, CultureInfo.InvariantCulture, DateTimeStyles.None, out var e) && d == e;
        }

        /// <summary>The next number of a running counter (accounts, companies).</summary>
        public long Next(string counter)
        {
            var next = (JsonObject)_root["next"];
            long n = (next[counter]?.GetValue<long>() ?? 0) + 1;
            next[counter] = n;
            return n;
        }

        public bool Has(long companyId, string name)
        {
            return ((JsonObject)_root["companies"])[companyId.ToString()]?[name] != null;
        }

        public JsonArray List(long companyId, string name)
        {
            var companies = (JsonObject)_root["companies"];
            var company = companies[companyId.ToString()] as JsonObject;
            if (company == null) { companies[companyId.ToString()] = company = new JsonObject(); }
            if (company[name] is not JsonArray list) { company[name] = list = new JsonArray(); }
            return list;
        }

        /// <summary>The company's own record (the one that /GetAllCompany answers).</summary>
        public JsonObject Company(long companyId)
        {
            return List(companyId, "company").FirstOrDefault() as JsonObject;
        }

        /// <summary>
        /// The key property of an entity: the name first recorded for it, else a property named
        /// "&lt;entity&gt;ID" (any case, underscores ignored), else "ID", else the first "...ID" whose
        /// stem begins the entity name or begins with it.
        /// </summary>
        public string KeyOf(string name, JsonObject sample)
        {
            var keys = (JsonObject)_root["keys"];
            var known = keys[name]?.GetValue<string>();
            if (known != null) { return known; }
            if (sample == null) { return null; }
            string found = null;
            foreach (var p in sample)
            {
                string n = Norm(p.Key);
                if (n == name + "id" || n == name + "sid") { found = p.Key; break; }
            }
            found ??= sample.Select(p => p.Key).FirstOrDefault(k => k == "ID" || k == "Id");
            found ??= sample.Select(p => p.Key).FirstOrDefault(k => k.EndsWith("ID") && k.Length > 2
                && (Norm(k[..^2]).StartsWith(name) || name.StartsWith(Norm(k[..^2]))));
            found ??= "ID";
            keys[name] = found;
            return found;
        }

        /// <summary>
        /// Gives the record a new key when it has none (null, 0 or an empty GUID); as a database's identity, a number once
        /// given is not given again after its record is deleted (records that still point at it would take the new one).
        /// </summary>
        public void AssignKey(long companyId, string name, string key, JsonObject item)
        {
            var v = item[key];
            string text = v?.ToString();
            bool isGuid = Guid.TryParse(text, out var g);
            if (v != null && text != "0" && !(isGuid && g == Guid.Empty)) { return; }
            if (isGuid) { item[key] = Guid.NewGuid().ToString(); return; }
            long max = 0;
            foreach (var other in List(companyId, name).OfType<JsonObject>())
            {
                if (long.TryParse(other[key]?.ToString(), out long n) && n > max) { max = n; }
            }
            var next = (JsonObject)_root["next"];
            string counter = companyId + "/" + name;
            long given = Math.Max(max, next[counter]?.GetValue<long>() ?? 0) + 1;
            next[counter] = given;
            item[key] = given;
        }

        public static bool SameKey(JsonNode a, string b)
        {
            return a != null && b != null && string.Equals(a.ToString(), b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A stored or sent number; 0 when there is none or it is not a number.</summary>
        public static decimal Number(JsonNode n) =>
            n is JsonValue v && decimal.TryParse(v.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;

        public static string Norm(string s)
        {
            return s.Replace("_", "").ToLowerInvariant();
        }

        /// <summary>
        /// Turns what a caller sent with reference metadata into plain JSON: "$id" is dropped,
        /// {"$values": [...]} becomes the array, and a {"$ref"} back-reference becomes null.
        /// </summary>
        public static JsonNode Plain(JsonNode node)
        {
            switch (node)
            {
                case JsonObject o:
                    if (o.ContainsKey("$ref")) { return null; }
                    if (o.ContainsKey("$values")) { return Plain(o["$values"]); }
                    var copy = new JsonObject();
                    foreach (var p in o)
                    {
                        if (p.Key == "$id") { continue; }
                        copy[p.Key] = Plain(p.Value);
                    }
                    return copy;
                case JsonArray a:
                    var arr = new JsonArray();
                    foreach (var e in a) { arr.Add(Plain(e)); }
                    return arr;
                default:
                    return node?.DeepClone();
            }
        }
    }
}
