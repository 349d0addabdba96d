// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace ApiServer
{
    /// <summary>
    /// Everything the jobs store: the accounts, and per company one list of JSON records per
    /// entity name. Held in memory; written to a JSON file after each change when a path is set.
    /// </summary>
    public class Store
    {
        public readonly object Gate = new object();
        private readonly string _path;
        private readonly JsonObject _root;

        public Store(string path)
        {
            _path = path;
            _root = path != null && File.Exists(path)
                ? (JsonObject)JsonNode.Parse(File.ReadAllText(path))
                : new JsonObject { ["users"] = new JsonArray(), ["companies"] = new JsonObject(), ["keys"] = new JsonObject(), ["next"] = new JsonObject() };
        }

        public JsonArray Users => (JsonArray)_root["users"];

        public void Save()
        {
            if (_path != null) { File.WriteAllText(_path, _root.ToJsonString()); }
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

        /// <summary>Gives the record a new key when it has none (null, 0 or an empty GUID).</summary>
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
            item[key] = max + 1;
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
