// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Assets (part 017): the list with its filters and counts, create with the serial check, clone,
    /// delete (an asset goes inactive and can be undeleted), details with the customer, site, type and
    /// sub-type they name, location history (movement, uninstall), traceable parts and tasks.
    /// Records: "asset" (AssetID), "locationhistory" (LocationID), "todolistitem" (ToDoListItemId),
    /// "assettype", "assetsubtype", column settings per profile.
    /// </summary>
    public class Assets : IRoutes
    {
        private static readonly string[] Navigations = { "AssetType", "AssetSubType", "CustomerAddress", "BelongsToCrefNavigation", "CurrentClientCrefNavigation", "OriginatorCrefNavigation" };

        /// <summary>The columns a profile sees before it has saved its own choice.</summary>
        private static readonly string[] ListColumns = { "NameColumn", "SerialColumn", "TypeColumn", "SubTypeColumn", "CurrentlyAtColumn", "AddressColumn", "DetailsColumn", "LastUpdatedColumn" };

        public IEnumerable<string> Entities => new[] { "locationhistory", "todolistitem" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "CreateNewAsset":
                    return Results.Json(new JsonObject { ["AssetID"] = Guid.Empty.ToString(), ["Active"] = true, ["LastUpdatedDate"] = Now() });
                case "CreateAsset":
                    return r.Body is JsonObject posted ? Results.Json(Store(r, posted, true)) : Results.BadRequest();
                case "CloneAsset":
                    if (r.Body?["c"] is not JsonObject source) { return Results.BadRequest(); }
                    var copy = Find(r, source["AssetID"]?.ToString()) ?? source;
                    copy = (JsonObject)copy.DeepClone();
                    copy["AssetID"] = Guid.Empty.ToString();
                    // A serial names one asset only (BeUniqueSerial), so the copy starts without one.
                    copy["SerialNumber"] = null;
                    if (r.Body["now"] != null) { copy["LastUpdatedDate"] = r.Body["now"].DeepClone(); }
                    return Results.Json(Store(r, copy, true));
                case "UpdateAsset":
                case "UpdateAssetAndFormsToGCM":
                case "UpdateAssetAndSkillsetsToGCM":
                    if (r.Body is not JsonObject upd || Find(r, upd["AssetID"]?.ToString()) == null) { return Results.Json(false); }
                    Store(r, upd, false);
                    return Results.Json(true);
                case "BeUniqueSerial":
                    return Results.Text(SerialUsedOn(r, r.Body?["serial"]?.ToString(), r.Body?["assID"]?.ToString()));
                case "DeleteAssets":
                case "UnDeleteAssets":
                    return Results.Json(SetEach(r, r.Body as JsonArray, "Active", r.Route == "UnDeleteAssets"));
                case "SetMobileAccessA":
                    return Results.Json(SetEach(r, r.Body?["cs"] as JsonArray, "DisallowMobile", r.Body?["allow"]?.ToString() != "true"));
                case "GetAssetById":
                case "GetAssetByIdMov":
                case "GetAssetForListById":
                case "GetAssetWithDetails":
                    var a = Find(r, Key(r));
                    return a == null ? Results.NotFound() : Results.Json(Joined(r, a));
                case "GetAssets":
                    return GetAssets(r);
                case "SearchOtherSiteAssets":
                {
                    // Linked Items' "all sites" switch: the active assets of the customer sent (ParentID) and of its sites (ParentSiteID).
                    string owner = r.Body?["ParentID"]?.ToString();
                    var owners = r.List("customer").OfType<JsonObject>().Where(c => Store_SameKey(c["ParentSiteID"], owner)).Select(c => c["CustomerID"]?.ToString()).Append(owner).ToList();
                    return Results.Json(new JsonArray(All(r).Where(x => Active(x) && owners.Any(o => OwnedBy(x, o)))
                        .Where(x => Search.Has(x, r.Body?["SearchText"]?.ToString(), "Name", "SerialNumber", "Details")).Take(Documents.Most(r)).Select(x => (JsonNode)Joined(r, x)).ToArray()));
                }
                case "GetAssetsCount": return Results.Json(All(r).Count(x => Active(x)));
                case "GetAvailableAssetsCount": return Results.Json(All(r).Count(x => Active(x) && Available(x)));
                case "GetInactiveAssetsCount": return Results.Json(All(r).Count(x => !Active(x)));
                case "GetProfileColumnsVisibilityAsset": return ColumnSettings(r, "columnsvisibilityasset", null, ListColumns);
                case "saveColumnVisibilityAssetListAPI": return ColumnSettings(r, "columnsvisibilityasset", r.Body as JsonObject, ListColumns);
                case "SearchAssetJobsCount":
                    string id = Key(r);
                    return Results.Json(r.List("activityitem").OfType<JsonObject>().Count(j => Store_SameKey(j["AssetID"], id)
                        || (j["Activities_Items_Assets"] as JsonArray)?.OfType<JsonObject>().Any(m => Store_SameKey(m["AssetID"], id)) == true));
                case "SearchAllAssetCustomForms":
                    // The forms filled in on the jobs that hold the asset (job assets "jobasset", forms "jobform").
                    string formsFor = r.Body?["ParentEntity"]?.ToString();
                    var jobs = JobData.Named(r, "jobasset").Where(m => Store_SameKey(m["AssetID"], formsFor)).Select(m => (m["ActivityItemID"] ?? m["ActivitiesItemID"])?.ToString())
                        .Concat(r.List("activityitem").OfType<JsonObject>().Where(j => Store_SameKey(j["AssetID"], formsFor)).Select(j => j["ActivityItemID"]?.ToString())).ToList();
                    return Results.Json(new JsonArray(JobData.Named(r, "jobform").Where(f => jobs.Any(j => Store_SameKey(f["ActivityItemID"] ?? f["ActivitiesItemID"], j))
                        && Search.Has(f, r.Body?["SearchText"]?.ToString(), "TitleText", "FormName")).Select(f => f.DeepClone()).ToArray()));
                case "SearchAssetLocationHistoryBasic":
                    string aid = Key(r);
                    return Results.Json(new JsonArray(r.List("locationhistory").OfType<JsonObject>()
                        .Where(h => Store_SameKey(h["AssetID"], aid) && h["InActive"]?.ToString() != "true")
                        .OrderByDescending(h => h["InstallationDate"]?.ToString()).Select(h => { var o = (JsonObject)h.DeepClone(); o["CrefNavigation"] = Customer(r, h["Cref"]); return o; }).ToArray()));
                case "AddLocationHistory":
                    return r.Body is JsonObject move ? Results.Json(Move(r, move)) : Results.BadRequest();
                case "UninstallAsset":
                    return r.Body is JsonObject un ? Results.Json(Uninstall(r, un)) : Results.BadRequest();
                case "AddToDoItem":
                case "UpdateToDoItem":
                    return r.Body is JsonObject todo ? Results.Json(SaveToDo(r, todo) != null) : Results.BadRequest();
                case "GetTraceableByIDAsync":
                    var unit = Inventory.Find(r, "warehousebintraceableitem", "WhBinTraceableItemId", r.Q("traceID"));
                    return unit == null ? Results.NotFound() : Results.Json(unit.DeepClone());
                case "GetTraceableItemsForSelectedAsset":
                    string forAsset = r.Body?["assetId"]?.ToString();
                    string text = r.Body?["SearchText"]?.ToString();
                    return Results.Json(new JsonArray(r.List("warehousebintraceableitem").OfType<JsonObject>()
                        .Where(t => Store_SameKey(t["AssetID"], forAsset) && Search.Has(t, text, "SerialNumber", "BatchNumber", "Notes"))
                        .Select(t => t.DeepClone()).ToArray()));
                case "UpdateTraceableAssetItem":
                case "DeleteAssetTraceableItems":
                    return Results.Json(LinkTraceable(r, r.Body?["whitems"] as JsonObject, r.Body?["asset"]?["AssetID"]?.ToString(), r.Route == "UpdateTraceableAssetItem"));
            }
            return null;
        }

        /// <summary>The time now as the JSON text that stored dates are read back from.</summary>
        internal static JsonNode Now() => JsonValue.Create(DateTime.Now.ToString("o"));

        internal static bool Store_SameKey(JsonNode a, string b) => ApiServer.Store.SameKey(a, b);

        /// <summary>Whether the asset is at, or belongs to, the customer or site whose key is given.</summary>
        internal static bool OwnedBy(JsonObject a, string owner) => Store_SameKey(a["CurrentClientCref"], owner) || Store_SameKey(a["BelongsToCref"], owner);

        /// <summary>The key the caller sent: a posted value (a GUID as JSON) or the one query value.</summary>
        internal static string Key(Request r)
        {
            if (r.Body is JsonValue v) { return v.ToString(); }
            return r.Query.Count > 0 ? r.Query.First().Value.ToString() : null;
        }

        private static List<JsonObject> All(Request r) => r.List("asset").OfType<JsonObject>().ToList();

        internal static JsonObject Find(Request r, string id) => id == null ? null : All(r).FirstOrDefault(x => Store_SameKey(x["AssetID"], id));

        public static bool Active(JsonObject a) => a["Active"]?.ToString() != "false";

        /// <summary>Available: installed at no site and not out on repair or hire.</summary>
        private static bool Available(JsonObject a) => a["CustomerAddressID"] == null && a["CurrentClientCref"] == null && a["OnRepair"]?.ToString() != "true";

        /// <summary>Stores a posted asset (new, or merged into the stored one), without the records it only points at.</summary>
        private static JsonObject Store(Request r, JsonObject posted, bool isNew)
        {
            var item = (JsonObject)posted.DeepClone();
            foreach (var n in Navigations) { item.Remove(n); }
            item["LastUpdatedDate"] ??= Now();
            if (!isNew) { item["LastUpdatedDate"] = Now(); }
            var list = r.List("asset");
            var existing = isNew ? null : Find(r, item["AssetID"]?.ToString());
            if (existing != null)
            {
                foreach (var p in item.ToList()) { existing[p.Key] = p.Value?.DeepClone(); }
                r.Store.Save();
                return Joined(r, existing);
            }
            if (item["Active"] == null) { item["Active"] = true; }
            r.Store.AssignKey(r.CompanyId, "asset", "AssetID", item);
            list.Add(item);
            r.Store.Save();
            return Joined(r, item);
        }

        /// <summary>The asset with the customers, site, type and sub-type that its keys name.</summary>
        internal static JsonObject Joined(Request r, JsonObject a)
        {
            var o = (JsonObject)a.DeepClone();
            o["CurrentClientCrefNavigation"] = Customer(r, a["CurrentClientCref"]);
            o["BelongsToCrefNavigation"] = Customer(r, a["BelongsToCref"]);
            o["CustomerAddress"] = Address(r, a["CustomerAddressID"]);
            o["AssetType"] = ByKey(r, "assettype", "AssetTypeID", a["AssetTypeID"]);
            o["AssetSubType"] = ByKey(r, "assetsubtype", "AssetSubTypeID", a["AssetSubTypeID"]);
            return o;
        }

        internal static JsonObject Customer(Request r, JsonNode id)
        {
            var c = ByKey(r, "customer", "CustomerID", id);
            if (c == null) { return null; }
            // Only the customer's own fields: its lists point back at other records.
            foreach (var p in c.ToList()) { if (p.Value is JsonArray) { c.Remove(p.Key); } }
            return c;
        }

        internal static JsonObject Address(Request r, JsonNode id)
        {
            if (id == null) { return null; }
            string key = id.ToString();
            var found = r.List("customersaddress").OfType<JsonObject>().FirstOrDefault(x => Store_SameKey(x["AddressID"], key));
            found ??= r.List("customer").OfType<JsonObject>().SelectMany(c => (c["Customers_AddressesCustomer"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                .FirstOrDefault(x => Store_SameKey(x["AddressID"], key));
            return found?.DeepClone() as JsonObject;
        }

        internal static JsonObject ByKey(Request r, string entity, string key, JsonNode id)
        {
            if (id == null) { return null; }
            return r.List(entity).OfType<JsonObject>().FirstOrDefault(x => Store_SameKey(x[key], id.ToString()))?.DeepClone() as JsonObject;
        }

        /// <summary>Empty when no other asset holds the serial; else the asset (and its customer) that does.</summary>
        private static string SerialUsedOn(Request r, string serial, string assetId)
        {
            if (string.IsNullOrWhiteSpace(serial)) { return ""; }
            var other = All(r).FirstOrDefault(x => string.Equals(x["SerialNumber"]?.ToString()?.Trim(), serial.Trim(), StringComparison.OrdinalIgnoreCase)
                && !Store_SameKey(x["AssetID"], assetId));
            if (other == null) { return ""; }
            var customer = Customer(r, other["CurrentClientCref"]);
            string name = other["Name"]?.ToString() ?? "";
            return customer == null ? name : name + " (" + customer["CustomerName"] + ")";
        }

        private static bool SetEach(Request r, JsonArray posted, string field, bool value)
        {
            var ids = posted?.OfType<JsonObject>().Select(x => x["AssetID"]?.ToString()).ToList() ?? new List<string>();
            var hit = All(r).Where(x => ids.Any(id => Store_SameKey(x["AssetID"], id))).ToList();
            foreach (var a in hit) { a[field] = value; a["LastUpdatedDate"] = Now(); }
            r.Store.Save();
            return hit.Count > 0;
        }

        /// <summary>A "True"/"False" filter (empty = any) against a yes/no field (null = no).</summary>
        private static bool Flag(string filter, JsonNode value)
        {
            if (string.IsNullOrEmpty(filter)) { return true; }
            return string.Equals(filter, value?.ToString() == "true" ? "True" : "False", StringComparison.OrdinalIgnoreCase);
        }

        private static bool InWarranty(JsonNode start, JsonNode end)
        {
            var now = DateTime.Now;
            bool started = start == null || DateTime.TryParse(start.ToString(), out var s) && s <= now;
            return end != null && DateTime.TryParse(end.ToString(), out var e) && e >= now && started;
        }

        private static IResult GetAssets(Request r)
        {
            var q = r.Body as JsonObject ?? new JsonObject();
            int mode = int.TryParse(q["searchMode"]?.ToString(), out int m) ? m : 0;
            IEnumerable<JsonObject> list = All(r);
            list = mode == 100 ? list.Where(x => !Active(x)) : list.Where(Active);
            if (mode == 2) { list = list.Where(Available); }
            string text = q["searchText"]?.ToString();
            list = list.Where(x => Search.Has(x, text, "Name", "SerialNumber", "Details", "BelongsToYourID", "CurrentClientYourID"));
            if (q["asstyp"]?["AssetTypeID"] is JsonNode t) { list = list.Where(x => Store_SameKey(x["AssetTypeID"], t.ToString())); }
            if (q["asssubtyp"]?["AssetSubTypeID"] is JsonNode st) { list = list.Where(x => Store_SameKey(x["AssetSubTypeID"], st.ToString())); }
            string repair = q["onRepairFilter"]?.ToString(), site = q["onSiteFilter"]?.ToString(), vehicle = q["isVehicleFilter"]?.ToString(), equip = q["isEquipmentFilter"]?.ToString();
            list = list.Where(x => Flag(repair, x["OnRepair"]) && Flag(site, x["OnSite"]) && Flag(vehicle, x["IsVehicle"]) && Flag(equip, x["IsEquipment"]));
            string w1 = q["inWarrantyFilter"]?.ToString(), w2 = q["inOtherWarrantyFilter"]?.ToString();
            if (!string.IsNullOrEmpty(w1)) { list = list.Where(x => InWarranty(x["Warranty1Start"], x["Warranty1End"]).ToString() == w1); }
            if (!string.IsNullOrEmpty(w2)) { list = list.Where(x => InWarranty(x["Warranty2Start"], x["Warranty2End"]).ToString() == w2); }
            if (DateTime.TryParse(q["updatedDateFilterFrom"]?.ToString(), out var from)) { list = list.Where(x => DateTime.TryParse(x["LastUpdatedDate"]?.ToString(), out var d) && d >= from); }
            if (DateTime.TryParse(q["updatedDateFilterTo"]?.ToString(), out var to)) { list = list.Where(x => DateTime.TryParse(x["LastUpdatedDate"]?.ToString(), out var d) && d < to.Date.AddDays(1)); }
            if (q["parentCustomerID"] is JsonNode pc)
            {
                string c = pc.ToString();
                list = list.Where(x => OwnedBy(x, c));
            }
            if (q["custAdd"] is JsonArray adds)
            {
                var ids = adds.OfType<JsonObject>().Select(x => x["AddressID"]?.ToString()).ToList();
                list = list.Where(x => ids.Any(id => Store_SameKey(x["CustomerAddressID"], id)));
            }
            if (q["hd"]?["HierarchyDefinitionID"] is JsonNode hd)
            {
                list = list.Where(x => (x["HierarchyCompanyLookup"] as JsonArray)?.OfType<JsonObject>().Any(h => Store_SameKey(h["HierarchyDefinitionID"], hd.ToString())) == true);
            }
            var all = list.OrderByDescending(x => x["LastUpdatedDate"]?.ToString()).ToList();
            int max = int.TryParse(q["MaxResults"]?.ToString(), out int mx) && mx > 0 ? mx : all.Count;
            int page = int.TryParse(q["pageNumber"]?.ToString(), out int pg) && pg > 0 ? pg : 1;
            var shown = all.Skip((page - 1) * max).Take(max).Select(x => (JsonNode)Joined(r, x)).ToArray();
            return Results.Json(new JsonObject { ["asss"] = new JsonArray(shown), ["pagen"] = all.Count });
        }

        /// <summary>The signed-in profile's column switches (stored when the list saves them; the default columns until then).</summary>
        internal static IResult ColumnSettings(Request r, string entity, JsonObject save, string[] defaults)
        {
            string profile = r.User["ProfileDataID"]?.ToString();
            var list = r.List(entity);
            var mine = list.OfType<JsonObject>().FirstOrDefault(x => Store_SameKey(x["ProfileDataId"], profile));
            if (save == null)
            {
                if (mine != null) { return Results.Json(mine.DeepClone()); }
                var fresh = new JsonObject { ["ColumnVisibilityId"] = 0, ["ProfileDataId"] = long.Parse(profile) };
                foreach (var c in defaults) { fresh[c] = true; }
                return Results.Json(fresh);
            }
            if (mine == null)
            {
                mine = new JsonObject { ["ColumnVisibilityId"] = list.Count + 1 };
                list.Add(mine);
            }
            foreach (var p in save.ToList()) { if (p.Key != "ColumnVisibilityId") { mine[p.Key] = p.Value?.DeepClone(); } }
            mine["ProfileDataId"] = long.Parse(profile);
            r.Store.Save();
            return Results.Json(true);
        }

        /// <summary>A new location: the one the asset was at ends where this one begins, and the asset is on site.</summary>
        private static JsonObject Move(Request r, JsonObject posted)
        {
            var entry = (JsonObject)posted.DeepClone();
            entry.Remove("Asset");
            entry.Remove("CrefNavigation");
            string assetId = entry["AssetID"]?.ToString();
            var list = r.List("locationhistory");
            foreach (var open in list.OfType<JsonObject>().Where(h => Store_SameKey(h["AssetID"], assetId) && h["RemovalDate"] == null))
            {
                open["RemovalDate"] = entry["InstallationDate"]?.DeepClone() ?? Now();
            }
            entry["LocationID"] = 0;
            entry["AddedBy"] ??= r.User["Email"]?.ToString();
            r.Store.KeyOf("locationhistory", entry);
            r.Store.AssignKey(r.CompanyId, "locationhistory", "LocationID", entry);
            list.Add(entry);
            var asset = Find(r, assetId);
            if (asset != null && entry["RemovalDate"] == null) { asset["OnSite"] = true; asset["LastUpdatedDate"] = Now(); }
            r.Store.Save();
            return entry;
        }

        /// <summary>The asset leaves where it is: its open location (or the one sent) gets the removal date.</summary>
        private static bool Uninstall(Request r, JsonObject posted)
        {
            string assetId = posted["AssetID"]?.ToString();
            var list = r.List("locationhistory").OfType<JsonObject>().Where(h => Store_SameKey(h["AssetID"], assetId)).ToList();
            var entry = list.FirstOrDefault(h => posted["LocationID"]?.ToString() is string l && l != "0" && Store_SameKey(h["LocationID"], l))
                ?? list.Where(h => h["RemovalDate"] == null).OrderByDescending(h => h["InstallationDate"]?.ToString()).FirstOrDefault();
            if (entry != null) { entry["RemovalDate"] = posted["RemovalDate"]?.DeepClone() ?? Now(); }
            var asset = Find(r, assetId);
            if (asset != null)
            {
                asset["OnSite"] = false;
                asset["CustomerAddressID"] = null;
                asset["LastUpdatedDate"] = Now();
            }
            r.Store.Save();
            return entry != null || asset != null;
        }

        private static JsonObject SaveToDo(Request r, JsonObject posted)
        {
            var item = (JsonObject)posted.DeepClone();
            r.Store.KeyOf("todolistitem", item);
            var list = r.List("todolistitem");
            var existing = list.OfType<JsonObject>().FirstOrDefault(x => item["ToDoListItemId"]?.ToString() is string k && k != "0" && Store_SameKey(x["ToDoListItemId"], k));
            if (existing != null)
            {
                foreach (var p in item.ToList()) { existing[p.Key] = p.Value?.DeepClone(); }
                item = existing;
            }
            else
            {
                item["ToDoListItemId"] = 0;
                r.Store.AssignKey(r.CompanyId, "todolistitem", "ToDoListItemId", item);
                list.Add(item);
            }
            if (item["IsComplete"]?.ToString() == "true") { item["CompletedDate"] ??= Now(); }
            // The task's user by name, as the job's Tasks tab lists it.
            item["UserName"] = Visits.User(r, item["UserId"])?["DisplayName"]?.DeepClone();
            r.Store.Save();
            return (JsonObject)item.DeepClone();
        }

        /// <summary>A traceable stock item fitted to (or taken off) an asset.</summary>
        private static bool LinkTraceable(Request r, JsonObject item, string assetId, bool fit)
        {
            string id = item?["WhBinTraceableItemId"]?.ToString();
            var stored = r.List("warehousebintraceableitem").OfType<JsonObject>().FirstOrDefault(x => Store_SameKey(x["WhBinTraceableItemId"], id));
            if (stored == null) { return false; }
            stored["AssetID"] = fit ? assetId : null;
            r.Store.Save();
            return true;
        }
    }
}
