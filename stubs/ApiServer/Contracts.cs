// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Contracts (part 017): the list with its filters (type, customer, job type, start dates, expiring,
    /// not started, an asset's contracts) and counts, clone by the clone settings, delete (the contract
    /// goes inactive and can be undeleted). Records: "customercontract" (CustomerContractID, as
    /// /CreateCustomerContract stores them), "customercontracttype".
    /// </summary>
    public class Contracts : IRoutes
    {
        /// <summary>The columns a profile sees before it has saved its own choice.</summary>
        private static readonly string[] ListColumns = { "ReferenceColumn", "SiteCustomerColumn", "DescriptionColumn", "TypeColumn", "StartDateColumn", "EndDateColumn", "NextBillDateColumn", "LastBillDateColumn" };

        public IEnumerable<string> Entities => new[] { "customercontract", "customercontracttype" };

        /// <summary>The fields each clone setting carries over; the rest always go with the copy.</summary>
        private static readonly Dictionary<string, string[]> CloneGroups = new Dictionary<string, string[]>
        {
            ["CloneContractType"] = new[] { "ContractTypeID" },
            ["CloneJobType"] = new[] { "ActivityItemTypeID" },
            ["CloneDiscounts"] = new[] { "StockDiscountPercent", "NonStockDiscountPercent", "FreetextDiscountPercent", "TimesheetDiscountPercent" },
            ["CloneBilling"] = new[] { "NextBillingDate", "LastBillingDate", "BillingPeriod", "BillingUnit" },
            ["CloneDetails"] = new[] { "Decsription", "UserDefinedReference", "CustomerOrderNumber", "NextCustomerOrderNumber", "SalesPerson" },
            ["CloneAssets"] = new[] { "Customers_Contracts_Assets" },
            ["CloneCriteria"] = new[] { "Customers_Contracts_Criteria" },
            ["CloneNominals"] = new[] { "Customers_Contracts_Nominals" },
        };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetContracts": return GetContracts(r);
                case "GetContractsCount": return Results.Json(All(r).Count(Active));
                case "GetInactiveContractsCount": return Results.Json(All(r).Count(c => !Active(c)));
                case "GetContractByIDAsync":
                    var found = Find(r, r.Q("contractID") ?? r.Q("id") ?? Assets.Key(r));
                    return found == null ? Results.NotFound() : Results.Json(Joined(r, found));
                case "setContractTypes":
                    return Results.Json(new JsonArray(r.List("customercontracttype").Select(t => t?.DeepClone()).ToArray()));
                case "DeleteContracts":
                case "UnDeleteContracts":
                    var ids = (r.Body as JsonArray)?.OfType<JsonObject>().Select(c => c["CustomerContractID"]?.ToString()).ToList() ?? new List<string>();
                    var hit = All(r).Where(c => ids.Any(id => Store.SameKey(c["CustomerContractID"], id))).ToList();
                    foreach (var c in hit) { c["InActive"] = r.Route == "DeleteContracts"; }
                    r.Store.Save();
                    return Results.Json(hit.Count > 0);
                case "cloneContracts": return Clone(r);
                case "GetProfileColumnsVisibilityContract": return Assets.ColumnSettings(r, "columnsvisibilitycontract", null, ListColumns);
                case "saveColumnVisibilityContractListAPI": return Assets.ColumnSettings(r, "columnsvisibilitycontract", r.Body as JsonObject, ListColumns);
            }
            return null;
        }

        private static List<JsonObject> All(Request r) => r.List("customercontract").OfType<JsonObject>().ToList();

        private static JsonObject Find(Request r, string id) => id == null ? null : All(r).FirstOrDefault(c => Store.SameKey(c["CustomerContractID"], id));

        public static bool Active(JsonObject c) => c["InActive"]?.ToString() != "true";

        /// <summary>The contract with its customer, type, job type and the assets it covers.</summary>
        private static JsonObject Joined(Request r, JsonObject c)
        {
            var o = (JsonObject)c.DeepClone();
            o["Customer"] = Assets.Customer(r, c["CustomerID"]);
            o["ParentCustomer"] = Assets.Customer(r, c["ParentCustomerId"]);
            o["ContractType"] = Assets.ByKey(r, "customercontracttype", "ContractTypeID", c["ContractTypeID"]);
            o["ActivityItemType"] = JobData.JobTypes(r).FirstOrDefault(t => Store.SameKey(t["ActivityItemTypeID"], c["ActivityItemTypeID"]?.ToString()))?.DeepClone();
            if (o["Customers_Contracts_Assets"] is JsonArray links)
            {
                foreach (var l in links.OfType<JsonObject>())
                {
                    var a = Assets.Find(r, l["AssetID"]?.ToString());
                    l["Asset"] = a?.DeepClone();
                }
            }
            return o;
        }

        private static bool Covers(JsonObject c, string assetId)
        {
            return (c["Customers_Contracts_Assets"] as JsonArray)?.OfType<JsonObject>().Any(l => Store.SameKey(l["AssetID"], assetId) && l["InActive"]?.ToString() != "true") == true;
        }

        private static IResult GetContracts(Request r)
        {
            var q = r.Body as JsonObject ?? new JsonObject();
            int mode = int.TryParse(q["searchMode"]?.ToString(), out int m) ? m : 0;
            var now = DateTime.Now;
            IEnumerable<JsonObject> list = All(r);
            list = mode == 100 ? list.Where(c => !Active(c)) : list.Where(Active);
            string text = q["searchText"]?.ToString();
            list = list.Where(c => Search.Has(c, text, "Decsription", "UserDefinedReference", "CustomerOrderNumber", "SalesPerson"));
            if (q["contypes"]?["ContractTypeID"] is JsonNode t) { list = list.Where(c => Store.SameKey(c["ContractTypeID"], t.ToString())); }
            if (q["c"]?["CustomerID"] is JsonNode cu) { list = list.Where(c => Store.SameKey(c["CustomerID"], cu.ToString())); }
            if (q["actty"]?["ActivityItemTypeID"] is JsonNode at) { list = list.Where(c => Store.SameKey(c["ActivityItemTypeID"], at.ToString())); }
            if (q["parentCustomerID"] is JsonNode pc) { list = list.Where(c => Store.SameKey(c["CustomerID"], pc.ToString()) || Store.SameKey(c["ParentCustomerId"], pc.ToString())); }
            if (q["parentAssetID"] is JsonNode pa) { list = list.Where(c => Covers(c, pa.ToString())); }
            list = Between(list, "StartDate", q["startDateFrom"], q["startDateTo"]);
            list = Between(list, "EndDate", q["endDateFrom"], q["endDateTo"]);
            list = Between(list, "NextBillingDate", q["nextBillFrom"], q["nextBillTo"]);
            list = Between(list, "LastBillingDate", q["lastBillFrom"], q["lastBillTo"]);
            // Expiring: ends within the next 30 days; not started: starts after today.
            string expiring = q["searchExpiring"]?.ToString(), notStarted = q["searchNotStarted"]?.ToString();
            if (!string.IsNullOrEmpty(expiring))
            {
                list = list.Where(c => (JobData.Date(c["EndDate"]) is DateTime e && e >= now.Date && e <= now.Date.AddDays(30)).ToString() == expiring);
            }
            if (!string.IsNullOrEmpty(notStarted))
            {
                list = list.Where(c => (JobData.Date(c["StartDate"]) is DateTime s && s > now).ToString() == notStarted);
            }
            var all = list.OrderByDescending(c => c["DateAdded"]?.ToString()).ToList();
            int max = int.TryParse(q["MaxResults"]?.ToString(), out int mx) && mx > 0 ? mx : all.Count;
            int page = int.TryParse(q["pageNumber"]?.ToString(), out int pg) && pg > 0 ? pg : 1;
            var shown = all.Skip((page - 1) * max).Take(max).Select(c => (JsonNode)Joined(r, c)).ToArray();
            return Results.Json(new JsonObject { ["contrs"] = new JsonArray(shown), ["pagen"] = all.Count });
        }

        private static IEnumerable<JsonObject> Between(IEnumerable<JsonObject> list, string field, JsonNode from, JsonNode to)
        {
            if (JobData.Date(from) is DateTime f) { list = list.Where(c => JobData.Date(c[field]) >= f); }
            if (JobData.Date(to) is DateTime t) { list = list.Where(c => JobData.Date(c[field]) < t.Date.AddDays(1)); }
            return list;
        }

        private static IResult Clone(Request r)
        {
            var settings = r.Body?["clonesettings"] as JsonObject;
            var made = new JsonArray();
            foreach (var sent in (r.Body?["contrs"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var source = Find(r, sent["CustomerContractID"]?.ToString()) ?? sent;
                var copy = (JsonObject)source.DeepClone();
                foreach (var n in new[] { "Customer", "ParentCustomer", "ContractType", "ActivityItemType", "AssetType" }) { copy.Remove(n); }
                foreach (var g in CloneGroups)
                {
                    if (settings?[g.Key]?.ToString() == "true") { continue; }
                    foreach (var f in g.Value) { copy[f] = f.StartsWith("Customers_") ? new JsonArray() : null; }
                }
                copy["CustomerContractID"] = 0;
                copy["DateAdded"] = Assets.Now();
                copy["AddedBy"] = r.User["Email"]?.ToString();
                copy["InActive"] = false;
                r.Store.AssignKey(r.CompanyId, "customercontract", "CustomerContractID", copy);
                foreach (var l in (copy["Customers_Contracts_Assets"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                {
                    l["CustomerContractID"] = copy["CustomerContractID"]?.DeepClone();
                    l.Remove("Asset");
                }
                r.List("customercontract").Add(copy);
                made.Add(Joined(r, copy));
            }
            r.Store.Save();
            return Results.Json(made);
        }
    }
}
