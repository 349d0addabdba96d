// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
extern alias app;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Customers, sites and suppliers (013, 019): one list of customer records, told apart by
    /// IsCustomer / IsSite (a supplier has neither). A delete sets Active false (the lists' "Deleted"
    /// view and the undelete routes read it back); searches answer the list rows (MiniCustomerSearch)
    /// with the parent site's and region's names; the customer's own groups, addresses, fixed prices
    /// and charge rates are kept on the record; the reminders tab lists the reminders whose CustomerID it is.
    /// </summary>
    public class Customers : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "columnvisibility", "group" };

        /// <summary>The list columns shown before a user chooses (every list's model names them alike).</summary>
        private static readonly string[] DefaultColumns = { "ReferenceColumn", "NameColumn", "AddressColumn", "CityColumn", "PhoneColumn", "EmailColumn", "JobTitleColumn", "SupplierColumn", "OrderDateColumn", "StatusColumn", "OverallTaxColumn" };

        /// <summary>The lists whose column choices this family keeps (customers, sites, contacts, suppliers, purchase orders).</summary>
        private static readonly string[] Lists = { "Customer", "Site", "Contact", "Supplier", "POList" };

        public static JsonArray All(Request r) => r.List("customer");

        public static JsonObject Find(Request r, string id) =>
            All(r).OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["CustomerID"], id));

        public static string Kind(JsonObject c) =>
            c["IsSite"]?.ToString() == "true" ? "site" : c["IsCustomer"]?.ToString() == "true" ? "customer" : "supplier";

        public static bool Active(JsonObject c) => c["Active"]?.ToString() != "false";

        public static string Text(JsonNode n) => n?.ToString() ?? "";

        /// <summary>The list row of a customer record: its plain fields, the parent's and region's names.</summary>
        public static JsonObject Mini(Request r, JsonObject c)
        {
            var skip = new HashSet<string> { "CustomerNameFull", "CurrentCustomerType", "CurrentCustomerTypeInt", "FullAddress", "CustomerTypeLabel", "Region", "ParentSite", "ContractPeriod" };
            var m = new JsonObject();
            foreach (var p in c)
            {
                if (p.Value is JsonValue && !skip.Contains(p.Key)) { m[p.Key] = p.Value.DeepClone(); }
            }
            var parent = c["ParentSiteID"] == null ? null : Find(r, c["ParentSiteID"].ToString());
            m["ParentSite"] = parent?["CustomerName"]?.DeepClone();
            var region = r.List("region").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["RegionID"], c["RegionID"]?.ToString()));
            m["Region"] = region?["RegionName"]?.DeepClone() ?? region?["Name"]?.DeepClone();
            return m;
        }

        public static bool Matches(JsonObject c, string text)
        {
            if (string.IsNullOrWhiteSpace(text)) { return true; }
            return new[] { "CustomerName", "CustomerRef", "FirstName", "SurName", "BillingEmail", "Phone", "BillingCity", "BillingZipCode" }
                .Any(k => Text(c[k]).Contains(text.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public IResult Handle(Request r)
        {
            string route = r.Route;
            switch (route)
            {
                case "CreateCustomerQuick":
                    // A new record with the caller's defaults, not stored until CreateCustomer: a customer unless the caller says otherwise.
                    return Results.Json(new JsonObject
                    {
                        ["CustomerID"] = 0, ["Active"] = true, ["Account"] = true, ["isPerson"] = false, ["IsCustomer"] = true, ["IsSite"] = false,
                        ["ParentSiteID"] = r.Body?["parentID"]?.DeepClone(),
                        ["CreatedBy"] = r.User["DisplayName"]?.DeepClone() ?? r.User["Email"]?.DeepClone(),
                        ["TaxCodeID"] = r.Store.Company(r.CompanyId)?["TaxCodeId"]?.DeepClone(),
                    });
                case "CreateCustomer":
                    if (r.Body is not JsonObject posted) { return Results.BadRequest(); }
                    return Results.Json(Create(r, new JsonObject(posted.Select(p => KeyValuePair.Create(ModelNames.GetValueOrDefault(p.Key, p.Key), p.Value?.DeepClone())))).DeepClone());
                case "UpdateCustomer":
                    {
                        var c = Find(r, r.Body?["CustomerID"]?.ToString());
                        if (c == null || r.Body is not JsonObject b) { return Results.Json(false); }
                        foreach (var p in b.ToList()) { c[p.Key] = p.Value?.DeepClone(); }
                        Touch(r, c);
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "CloneCustSuppSite":
                    {
                        var src = r.Body?["cust"] as JsonObject ?? r.Body?["mcust"] as JsonObject;
                        var stored = Find(r, src?["CustomerID"]?.ToString());
                        if (stored == null) { return Results.NotFound(); }
                        var copy = (JsonObject)stored.DeepClone();
                        copy["CustomerID"] = 0;
                        copy["CustomerName"] = Text(stored["CustomerName"]) + " (copy)";
                        // The client's CustomerNameFull sets CustomerName when read (after it), so a company's copy carries the new name there too.
                        if (copy["isPerson"]?.ToString() != "true") { copy["CustomerNameFull"] = copy["CustomerName"].DeepClone(); }
                        copy["CustomerRef"] = null;
                        copy["DateAdded"] = null;
                        if (r.Body?["datet"] is JsonValue d && d.ToString() != DateTime.MinValue.ToString("yyyy-MM-ddTHH:mm:ss")) { copy["DateAdded"] = d.DeepClone(); }
                        return Results.Json(Create(r, copy).DeepClone());
                    }
                case "DeleteCustomers":
                case "DeleteSuppliers":
                case "DeleteMiniCustomerSearch":
                    return SetActive(r, false);
                case "UnDeleteCustomers":
                case "UnDeleteSuppliers":
                case "UnDeleteMiniCustomerSearch":
                    return SetActive(r, true);
                case "SetMobileAccessC":
                    foreach (var row in (r.Body?["cs"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var c = Find(r, row["CustomerID"]?.ToString());
                        if (c != null) { c["AllowMobile"] = r.Body["allow"]?.DeepClone(); }
                    }
                    r.Store.Save();
                    return Results.Json(true);
                case "SetParentCustomer":
                    foreach (var row in (r.Body?["cs"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var c = Find(r, row["CustomerID"]?.ToString());
                        if (c != null) { c["ParentSiteID"] = r.Body["parentID"]?.DeepClone(); Touch(r, c); }
                    }
                    r.Store.Save();
                    return Results.Json(true);
                case "GetCustomerForListByIdMinis":
                    {
                        var c = Find(r, r.Q("id"));
                        return c == null ? Results.NotFound() : Results.Json(Mini(r, c));
                    }
                case "GetCustSiteSuppSimpleModelsMini":
                    return Search(r);
                case "GetCustSiteSuppSimpleModels":
                    return Search(r, full: true);
                case "SimpleSearchGroups":
                    {
                        // The groups dialog's list: the company's groups matching searchText, at most MaxResults.
                        var rows = r.List("group").OfType<JsonObject>().Where(g => Text(g["GroupName"]).Contains(Text(r.Body?["searchText"]).Trim(), StringComparison.OrdinalIgnoreCase));
                        int max = int.TryParse(r.Body?["MaxResults"]?.ToString(), out int m) && m > 0 ? m : int.MaxValue;
                        return Results.Json(new JsonArray(rows.Take(max).Select(g => g.DeepClone()).ToArray()));
                    }
                case "GetGroupsForCustomer":
                    return Results.Json(Find(r, r.Body?.ToString())?["Customers_Groups"]?.DeepClone() ?? new JsonArray());
                case "CreateAndAddCustomerGroup":
                    {
                        // {custId, g}: the group is made when it is not stored yet, then the customer joins it once.
                        var c = Find(r, r.Body?["custId"]?.ToString());
                        if (c == null || r.Body?["g"] is not JsonObject pg) { return Results.NotFound(); }
                        var g = r.List("group").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["GroupID"], pg["GroupID"]?.ToString()));
                        if (g == null)
                        {
                            g = new JsonObject { ["GroupID"] = 0, ["GroupName"] = pg["GroupName"]?.DeepClone() };
                            r.Store.AssignKey(r.CompanyId, "group", "GroupID", g);
                            r.List("group").Add(g);
                        }
                        var joined = c["Customers_Groups"] as JsonArray ?? (JsonArray)(c["Customers_Groups"] = new JsonArray());
                        if (!joined.OfType<JsonObject>().Any(x => Store.SameKey(x["GroupID"], g["GroupID"].ToString())))
                        {
                            long next = All(r).OfType<JsonObject>().SelectMany(x => (x["Customers_Groups"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                                .Select(x => (long)Store.Number(x["CustomerGroupdID"])).DefaultIfEmpty(0).Max() + 1;
                            joined.Add(new JsonObject { ["CustomerGroupdID"] = next, ["CustomerID"] = c["CustomerID"].DeepClone(), ["GroupID"] = g["GroupID"].DeepClone() });
                        }
                        r.Store.Save();
                        return Results.Json(joined.DeepClone());
                    }
                case "CreateCustomerAddress":
                case "UpdateCustomerAddress":
                case "DeleteCustomerAddress":
                    return Address(r);
                case "GetCustomersCount": return Count(r, "customer", true);
                case "GetInactiveCustomersCount": return Count(r, "customer", false);
                case "GetSitesCount": return Count(r, "site", true);
                case "GetInactiveSitesCount": return Count(r, "site", false);
                case "GetSuppliersCount": return Count(r, "supplier", true);
                case "GetInactiveSuppliersCount": return Count(r, "supplier", false);
            }
            if (route.StartsWith("GetProfileColumnsVisibility") && Lists.Contains(route["GetProfileColumnsVisibility".Length..]))
            {
                string list = route["GetProfileColumnsVisibility".Length..];
                var found = r.List("columnvisibility").OfType<JsonObject>()
                    .FirstOrDefault(x => Text(x["List"]) == list && Store.SameKey(x["ProfileDataId"], r.User["ProfileDataID"]?.ToString()));
                var answer = (JsonObject)found?.DeepClone() ?? new JsonObject { ["ColumnVisibilityId"] = 0, ["ProfileDataId"] = r.User["ProfileDataID"]?.DeepClone() };
                if (found == null)
                {
                    // A profile that has chosen no columns yet sees the record's main ones.
                    foreach (var c in DefaultColumns) { answer[c] = true; }
                }
                answer.Remove("List");
                return Results.Json(answer);
            }
            if (route.StartsWith("saveColumnVisibility") && route.EndsWith("ListAPI") && r.Body is JsonObject vis
                && Lists.Contains(route["saveColumnVisibility".Length..^"ListAPI".Length].Replace("PO", "POList")))
            {
                string list = route["saveColumnVisibility".Length..^"ListAPI".Length].Replace("PO", "POList");
                var all = r.List("columnvisibility");
                foreach (var old in all.OfType<JsonObject>().Where(x => Text(x["List"]) == list && Store.SameKey(x["ProfileDataId"], r.User["ProfileDataID"]?.ToString())).ToList()) { all.Remove(old); }
                var rec = (JsonObject)vis.DeepClone();
                rec["List"] = list;
                rec["ProfileDataId"] = r.User["ProfileDataID"]?.DeepClone();
                r.Store.AssignKey(r.CompanyId, "columnvisibility", "ColumnVisibilityId", rec);
                all.Add(rec);
                r.Store.Save();
                return Results.Json(true);
            }
            return null;
        }

        /// <summary>The customer model's names by the camelCase that a body posted with the web defaults spells them in (014's new estimate): stored as the model spells them, as a back end binding the model reads them.</summary>
        private static readonly Dictionary<string, string> ModelNames = typeof(app::mibetix.shared.ModelsCore.Customers).GetProperties()
            .GroupBy(p => JsonNamingPolicy.CamelCase.ConvertName(p.Name)).ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>Stores a new customer record with its key, dates and creator.</summary>
        public static JsonObject Create(Request r, JsonObject c)
        {
            c["CustomerID"] = 0;
            r.Store.AssignKey(r.CompanyId, "customer", "CustomerID", c);
            c["Active"] ??= true;
            c["DateAdded"] ??= DateTime.Now.ToString("o");
            c["CreatedBy"] ??= r.User["DisplayName"]?.DeepClone() ?? r.User["Email"]?.DeepClone();
            if (string.IsNullOrEmpty(Text(c["CustomerRef"]))) { c["CustomerRef"] = c["CustomerID"].ToString(); }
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
            var ids = (r.Body as JsonArray)?.Select(x => x is JsonObject o ? o["CustomerID"]?.ToString() : x?.ToString()).ToList() ?? new List<string> { r.Body?.ToString() };
            int n = 0;
            foreach (var id in ids)
            {
                var c = Find(r, id);
                if (c != null) { c["Active"] = active; Touch(r, c); n++; }
            }
            r.Store.Save();
            return Results.Json(n > 0);
        }

        /// <summary>
        /// The Property Details tab's addresses, kept where its list reads them ("customersaddress", by AddressID):
        /// create and update answer the stored address (the dialog reads it back), delete whether it went.
        /// </summary>
        private static IResult Address(Request r)
        {
            if (r.Body is not JsonObject posted) { return Results.BadRequest(); }
            var all = r.List("customersaddress");
            var found = all.OfType<JsonObject>().FirstOrDefault(a => posted["AddressID"]?.ToString() is string id && id != "0" && Store.SameKey(a["AddressID"], id));
            if (r.Route == "DeleteCustomerAddress")
            {
                if (found != null) { all.Remove(found); r.Store.Save(); }
                return Results.Json(found != null);
            }
            if (found == null)
            {
                found = new JsonObject { ["AddressID"] = 0 };
                r.Store.AssignKey(r.CompanyId, "customersaddress", "AddressID", found);
                all.Add(found);
            }
            foreach (var p in posted.Where(p => p.Key != "AddressID" && p.Value is not JsonArray).ToList()) { found[p.Key] = p.Value?.DeepClone(); }
            r.Store.Save();
            return Results.Json(found.DeepClone());
        }

        private static IResult Count(Request r, string kind, bool active) =>
            Results.Json(All(r).OfType<JsonObject>().Count(c => Kind(c) == kind && Active(c) == active));

        /// <summary>
        /// setCustomerSearchData: customers (isCustomer), sites (isSite) or suppliers (neither);
        /// searchMode 100 the deleted ones; text, parent, region, stage and type filters; isRecents the
        /// latest changed first; a page of MaxResults rows (mini records, or whole ones when full), with the whole count in pagen.
        /// </summary>
        private static IResult Search(Request r, bool full = false)
        {
            var q = r.Body as JsonObject ?? new JsonObject();
            string kind = q["isSite"]?.ToString() == "true" ? "site" : q["isCustomer"]?.ToString() == "true" ? "customer" : "supplier";
            bool deleted = q["searchMode"]?.ToString() == "100";
            var rows = All(r).OfType<JsonObject>().Where(c => Kind(c) == kind && Active(c) != deleted && Matches(c, q["searchText"]?.ToString()));
            foreach (var parentKey in new[] { "customerParentID", "siteParentID" })
            {
                if (q[parentKey] is JsonValue pv) { rows = rows.Where(c => Store.SameKey(c["ParentSiteID"], pv.ToString())); }
            }
            if (q["isGroupFilter"]?.ToString() == "true" && q["groups"]?["GroupID"] is JsonValue gv)
            {
                rows = rows.Where(c => (c["Customers_Groups"] as JsonArray)?.Any(x => Store.SameKey(x?["GroupID"], gv.ToString())) == true);
            }
            var regions = (q["regions"] as JsonArray)?.Select(x => x?["RegionID"]?.ToString()).ToList();
            if (regions?.Count > 0) { rows = rows.Where(c => regions.Contains(c["RegionID"]?.ToString())); }
            var stages = (q["stages"] as JsonArray)?.Select(x => x?["StageID"]?.ToString()).ToList();
            if (stages?.Count > 0) { rows = rows.Where(c => stages.Contains(c["StageID"]?.ToString())); }
            var types = (q["custType"] as JsonArray)?.Select(x => Text(x?["Value"] ?? x?["Text"] ?? x)).ToList();
            if (types?.Count > 0) { rows = rows.Where(c => types.Any(t => c[t]?.ToString() == "true")); }
            if (q["lastUpdatedDateFrom"] is JsonValue from && DateTime.TryParse(from.ToString(), out var f)) { rows = rows.Where(c => DateTime.TryParse(Text(c["LastUpdated"]), out var d) && d >= f); }
            if (q["lastUpdatedDateTo"] is JsonValue to && DateTime.TryParse(to.ToString(), out var t2)) { rows = rows.Where(c => DateTime.TryParse(Text(c["LastUpdated"]), out var d) && d <= t2.AddDays(1)); }
            var list = q["isRecents"]?.ToString() == "true"
                ? rows.OrderByDescending(c => Text(c["LastUpdated"])).ToList()
                : rows.OrderBy(c => Text(c["CustomerName"])).ToList();
            int max = int.TryParse(q["MaxResults"]?.ToString(), out int m) && m > 0 ? m : list.Count;
            int page = int.TryParse(q["pageNumber"]?.ToString(), out int p) && p > 0 ? p : 1;
            var pageRows = list.Skip((page - 1) * max).Take(Math.Max(max, 1)).Select(c => full ? c.DeepClone() : (JsonNode)Mini(r, c)).ToArray();
            return Results.Json(new JsonObject { ["customers"] = new JsonArray(pageRows), ["pagen"] = list.Count });
        }
    }
}
