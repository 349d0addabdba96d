// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static ApiServer.JobData;

namespace ApiServer
{
    /// <summary>
    /// A job's lines: its part and charge lines (Quotes_Items, entity "quoteitem") as the parts page
    /// adds, lists, updates, deletes and taxes them, and its timesheets as the job's timesheet page
    /// adds and updates them with the charge rates and costs of the user who did the work.
    /// </summary>
    public class JobLines : IRoutes
    {
        private static readonly string[] RateFields =
        {
            "NormalLabourCharge", "OutOfHoursLabourCharge", "TravelCharge", "CalloutCharge", "MilesCharge", "KmCharge", "BreakCharge",
            "ChargeRate1_25", "ChargeRate1_5", "ChargeRate1_75", "ChargeRate2_0", "ChargeRate2_25", "ChargeRate2_5",
        };

        private static readonly string[] CostFields =
        {
            "NormalLabourChargeCost", "OutOfHoursLabourChargeCost", "TravelChargeCost", "CalloutChargeCost", "MilesChargeCost", "KmChargeCost", "BreakChargeCost",
            "ChargeCost1_25", "ChargeCost1_5", "ChargeCost1_75", "ChargeCost2_0", "ChargeCost2_25", "ChargeCost2_5",
        };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "AddStockItemToEntityPreCalc": return AddPart(r);
                case "GetStockByIDPartValSaveAsync":
                    // The save's check of a line's item (its type and bin rows), as stored.
                    var vs = r.List("stock").OfType<JsonObject>().FirstOrDefault(x => S(x["StockID"]) == r.Q("stockID"));
                    return vs == null ? Results.NotFound() : Results.Json(Inventory.Full(r, vs));
                case "SearchJobQuotePartsAndChargesMini":
                    long parent = L(r.Body?["ParentID"]);
                    return Results.Json(new JsonArray(r.List(Part).OfType<JsonObject>().Where(q => L(q["QuoteID"]) == parent && !B(q["IsExpensesItem"]))
                        .OrderBy(q => L(q["ItemIndex"])).ThenBy(q => L(q["QuoteItemID"])).Select(q => (JsonNode)Selection(r, q)).ToArray()));
                case "DeleteQuoteItems":
                    var qi = r.Body?["qi"];
                    var gone = r.List(Part).OfType<JsonObject>().FirstOrDefault(q => S(q["QuoteItemID"]) == S(qi?["QuoteItemID"]));
                    if (gone != null) { r.List(Part).Remove(gone); r.Store.Save(); }
                    return Results.Json(gone != null);
                case "UnassOrderItemsQuoteItems":
                    // Before a job line (qi) is deleted, the estimate lines (Orders_Items) that point at it point at it no more.
                    foreach (var oi in r.List("orderitem").OfType<JsonObject>().Where(o => L(o["QuoteItemID"]) != 0 && S(o["QuoteItemID"]) == S(r.Body?["qi"]?["QuoteItemID"])))
                    {
                        oi["QuoteItemID"] = null;
                    }
                    r.Store.Save();
                    return Results.Json(true);
                case "UnassOrderItemsPOItems":
                    // Purchase order lines (PurchaseOrders_Items) keep no job line: there is nothing to unlink.
                    return Results.Json(true);
                case "calculateJustPartsTotalTax":
                    // The lines sent: quantity × price × their tax code's rate / 100.
                    decimal tax = (r.Body?["q"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
                        .Sum(q => D(q["Quantity"]) * D(q["Price"]) * (q["TaxCodeValue"] != null ? D(q["TaxCodeValue"]) : Rate(r, q["TaxCodeID"])) / 100);
                    var job = FindJob(r, L(r.Body?["jobid"]));
                    return Results.Json(new JsonObject { ["fl"] = (float)Math.Round(tax, 2), ["boo"] = job?["JobFixedPrice"] != null, ["it"] = null });
                case "SearchJobAssetsMini":
                case "SearchJobAssets2":
                    // The job's assets (Activities_Items_Assets, "jobasset"), as stored.
                    long assetsOf = r.Route == "SearchJobAssets2" ? L(JsonValue.Create(r.Q("ParentID"))) : L(r.Body?["ParentID"]);
                    return Results.Json(JobData.Array(Named(r, "jobasset").Where(a => L(a["ActivityItemID"] ?? a["ActivitiesItemID"]) == assetsOf)));
                case "SearchCustomerAssets":
                    // The assets of the customer or site sent (parentid; -1 all), matching the search text, as MiniAssets.
                    long owner = L(r.Body?["parentid"]);
                    string text = S(r.Body?["searchText"]) ?? "";
                    return Results.Json(JobData.Array(r.List("asset").OfType<JsonObject>()
                        .Where(a => (owner == -1 || Assets.OwnedBy(a, owner.ToString())) && (S(a["Name"]) ?? "").Contains(text, StringComparison.OrdinalIgnoreCase))
                        .Select(a => new JsonObject { ["AssetID"] = a["AssetID"]?.DeepClone(), ["Name"] = a["Name"]?.DeepClone(), ["SerialNumber"] = a["SerialNumber"]?.DeepClone() })));
                case "UpdateAssetJobItem":
                    // The assets chosen for the job ({ai, asset}) become its job assets, not complete.
                    long toJob = L(r.Body?["ai"]?["ActivityItemID"]);
                    foreach (var a in (r.Body?["asset"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var ja = new JsonObject { ["Activities_Items_Assets_ID"] = 0, ["ActivityItemID"] = toJob, ["Activities_Items_ID"] = toJob, ["AssetID"] = a["AssetID"]?.DeepClone(), ["Name"] = a["Name"]?.DeepClone(), ["SerialNumber"] = a["SerialNumber"]?.DeepClone(), ["IsComplete"] = false };
                        r.Store.AssignKey(r.CompanyId, "jobasset", "Activities_Items_Assets_ID", ja);
                        r.List("jobasset").Add(ja);
                    }
                    r.Store.Save();
                    return Results.Json(toJob != 0);
                case "CompleteJobAsset":
                    var done = SentJobAsset(r);
                    if (done != null) { done["IsComplete"] = true; }
                    r.Store.Save();
                    return Results.Json(done != null);
                case "DeleteJobAsset":
                    // The job's asset link sent (MiniAsset) is removed; the asset itself stays.
                    var unlink = SentJobAsset(r);
                    if (unlink != null) { r.List("jobasset").Remove(unlink); r.Store.Save(); }
                    return Results.Json(unlink != null);
                case "SearchJobQuoteCustomForms2":
                    // The job's forms (Activities_Items_CustomFormDetailsNID, "jobform"), as stored.
                    long formsOf = L(r.Body?["ParentID"]?["ActivityItemID"]);
                    return Results.Json(JobData.Array(Named(r, "jobform").Where(f => L(f["ActivityItemID"] ?? f["ActivitiesItemID"]) == formsOf)));
                case "GetPOItemsForQIAmount":
                case "GetGRNItemsForQIAmountReceived":
                    return Results.Json(new JsonArray());
                case "AddTimesheetsandUpdateJob":
                case "UpdateTimesheetsandJob":
                    return SaveTimesheet(r);
                case "UpdateChargeRatesOfJobByType":
                case "UpdateChargeCostOfJobByType":
                    return Rates(r, r.Route == "UpdateChargeCostOfJobByType");
            }
            return null;
        }

        /// <summary>The stored job asset whose key the body sends (Complete and Delete of the equipment tab), or null.</summary>
        private static JsonObject SentJobAsset(Request r) =>
            r.List("jobasset").OfType<JsonObject>().FirstOrDefault(x => L(x["Activities_Items_Assets_ID"]) == L(r.Body?["Activities_Items_Assets_ID"]));

        /// <summary>Stores a line from the parts grid (QuickStockSelection) on the job, priced as sent, else at the stock's price.</summary>
        private static IResult AddPart(Request r)
        {
            var qs = r.Body?["qss"] as JsonObject;
            var act = r.Body?["activities_Items"] as JsonObject;
            if (qs == null || act == null) { return Results.BadRequest(); }
            long jobId = L(act["ActivityItemID"]);
            var stock = r.List("stock").OfType<JsonObject>().FirstOrDefault(s => S(s["StockID"]) == S(qs["StockID"]));
            var q = new JsonObject
            {
                ["QuoteItemID"] = 0, ["ActivitiesItemID"] = jobId, ["QuoteID"] = L(act["QuoteID"]) != 0 ? L(act["QuoteID"]) : jobId,
                ["StockID"] = qs["StockID"]?.DeepClone(), ["Description"] = qs["Description"]?.DeepClone() ?? stock?["StockDescription"]?.DeepClone(),
                ["Quantity"] = qs["Quantity"]?.DeepClone() ?? 1,
                ["ItemPrice"] = qs["Price"]?.DeepClone() ?? stock?["Price"]?.DeepClone() ?? 0,
                ["OriginalItemPrice"] = qs["OriginalPrice"]?.DeepClone() ?? qs["Price"]?.DeepClone(),
                ["ItemCost"] = qs["Cost"]?.DeepClone() ?? stock?["Cost"]?.DeepClone(),
                ["TaxCodesID"] = qs["TaxCodeID"]?.DeepClone(), ["SupplierID"] = qs["SupplierID"]?.DeepClone(),
                ["BinID"] = qs["BinItemID"]?.DeepClone(), ["UnitOfMeasureID"] = qs["UnitofMeasureID"]?.DeepClone(),
                ["ItemIndex"] = qs["indexPosition"]?.DeepClone(), ["IsLabourItem"] = qs["IsTask"]?.DeepClone(),
                ["Barcode"] = qs["Barcode"]?.DeepClone(), ["SerialNumber"] = qs["SerialNumber"]?.DeepClone(),
                ["AutoConvertToAsset"] = qs["AutoConvertToAsset"]?.DeepClone(), ["BundleGroup"] = qs["BundleGroup"]?.DeepClone(), ["BundleParent"] = qs["BundleParent"]?.DeepClone(),
                ["UpdatedDate"] = DateTime.Now,
            };
            r.Store.AssignKey(r.CompanyId, Part, "QuoteItemID", q);
            r.List(Part).Add(q);
            r.Store.Save();
            return Results.Json(q.DeepClone());
        }

        /// <summary>A stored line as the parts grid reads it (QuickStockSelection), with its stock's name and its tax rate.</summary>
        private static JsonObject Selection(Request r, JsonObject q)
        {
            var stock = r.List("stock").OfType<JsonObject>().FirstOrDefault(s => S(s["StockID"]) == S(q["StockID"]));
            decimal qty = D(q["Quantity"]), price = D(q["ItemPrice"]), cost = D(q["ItemCost"]), rate = Rate(r, q["TaxCodesID"]);
            return new JsonObject
            {
                // TQuoteItemsEditId is the row's identity on the parts page (its delete finds the row by it): a stored line's own id.
                ["QuoteItemID"] = q["QuoteItemID"]?.DeepClone(), ["TQuoteItemsEditId"] = q["QuoteItemID"]?.DeepClone(), ["indexPosition"] = q["ItemIndex"]?.DeepClone(), ["Quantity"] = qty,
                ["OriginalPrice"] = q["OriginalItemPrice"]?.DeepClone() ?? price, ["Price"] = price, ["Cost"] = q["ItemCost"]?.DeepClone(),
                ["totalPrice"] = qty * price * (1 + rate / 100), ["totalCost"] = qty * cost,
                ["StockID"] = q["StockID"]?.DeepClone(), ["StockName"] = stock?["StockName"]?.DeepClone(), ["StockDescription"] = stock?["StockDescription"]?.DeepClone(),
                ["Description"] = q["Description"]?.DeepClone(), ["SupplierID"] = q["SupplierID"]?.DeepClone(), ["UnitofMeasureID"] = q["UnitOfMeasureID"]?.DeepClone(),
                ["BinItemID"] = q["BinID"]?.DeepClone(), ["TaxCodeID"] = q["TaxCodesID"]?.DeepClone(), ["TaxCodeValue"] = rate,
                ["IsTask"] = q["IsLabourItem"]?.DeepClone(), ["JobAssetID"] = q["JobAssetID"]?.DeepClone(), ["InvoiceItemID"] = q["InvoiceItemID"]?.DeepClone(),
                ["Barcode"] = q["Barcode"]?.DeepClone(), ["SerialNumber"] = q["SerialNumber"]?.DeepClone(), ["AutoConvertToAsset"] = q["AutoConvertToAsset"]?.DeepClone(),
                ["BundleGroup"] = q["BundleGroup"]?.DeepClone(), ["BundleParent"] = q["BundleParent"]?.DeepClone(),
                ["OnOrder"] = q["OnOrder"]?.DeepClone(), ["GoodsFullyReceived"] = q["GoodsFullyReceived"]?.DeepClone(),
                // A stored line is not being edited (isEdit false): its button, labelled by editState (JobsPartsPage.RowButtons), reads Edit.
                ["editState"] = "Edit",
            };
        }

        /// <summary>Adds or updates the timesheet sent (ts) on the job sent (act), and keeps the job's own record.</summary>
        private static IResult SaveTimesheet(Request r)
        {
            var ts = r.Body?["ts"] as JsonObject;
            var act = r.Body?["act"] as JsonObject;
            if (ts == null) { return Results.Json(false); }
            long jobId = L(act?["ActivityItemID"]);
            if (jobId != 0) { ts["ActivityItemId"] = jobId; }
            Timesheets.Keep(r, ts);
            var job = FindJob(r, jobId);
            if (job != null)
            {
                foreach (var k in new[] { "TypeOfChargeRates", "TypeOfChargeCost", "IsChargeRatesOverriden", "ChargeRateNotNull", "ChargeCostNotNull" })
                {
                    if (act.ContainsKey(k)) { job[k] = act[k]?.DeepClone(); }
                }
            }
            r.Store.Save();
            return Results.Json(true);
        }

        /// <summary>
        /// The charge rates (or costs) of each timesheet sent, or of the job's stored timesheets, from where the job's
        /// method (TypeOfChargeRates / TypeOfChargeCost: 0 Manual, 1 Customer, 2 Site, 3 User, 4 Contract, 5 Inheritance)
        /// takes them: the job's customer's or site's charge rates (CustomerChargeRate), its contract's, the profile of
        /// the user who did the work, or the first of these in the company's inheritance order that has the rate.
        /// Manual, or a source without the rate, leaves a timesheet its own.
        /// </summary>
        private static IResult Rates(Request r, bool cost)
        {
            var act = r.Body?["act"] as JsonObject;
            long jobId = L(act?["ActivityItemID"]);
            var sent = (r.Body?["ts"] as JsonArray)?.OfType<JsonObject>().ToList() ?? Of(r, Timesheet, "ActivityItemId", jobId).ToList();
            var fields = cost ? CostFields : RateFields;
            string method = new[] { "Manual", "Customer", "Site", "User", "Contract", "Inheritance" }.ElementAtOrDefault((int)L(act?[cost ? "TypeOfChargeCost" : "TypeOfChargeRates"]));
            var order = method == "Inheritance" ? (S(r.Store.Company(r.CompanyId)?["ChargeRateInheritanceOrder"]) ?? "").Split(',') : new[] { method };
            var answer = new JsonArray();
            bool any = false;
            foreach (var ts in sent)
            {
                var o = (JsonObject)ts.DeepClone();
                var sources = order.Select(m => Source(r, act, ts, m)).Where(x => x != null).ToList();
                foreach (var f in fields)
                {
                    // The customer's charge rates name the break rate BreakChargeRate.
                    var v = sources.Select(x => x[f] ?? (f == "BreakCharge" ? x["BreakChargeRate"] : null)).FirstOrDefault(x => x != null);
                    if (v != null) { o[f] = v.DeepClone(); }
                    any |= o[f] != null;
                }
                answer.Add(o);
            }
            var job = act == null ? new JsonObject() : (JsonObject)act.DeepClone();
            job[cost ? "ChargeCostNotNull" : "ChargeRateNotNull"] = any;
            return Results.Json(new JsonObject { ["act"] = job, ["ts"] = answer });
        }

        /// <summary>The record a method (by name) takes a timesheet's rates from, or null.</summary>
        private static JsonObject Source(Request r, JsonObject act, JsonObject ts, string method)
        {
            var a = act?["Activity"] as JsonObject;
            switch (method?.Trim())
            {
                case "Customer": return Customer(r, a?["CustomerCref"] ?? act?["CustomerID"])?["CustomerChargeRate"] as JsonObject;
                case "Site": return Customer(r, a?["ClientCref"])?["CustomerChargeRate"] as JsonObject;
                case "Contract": return Named(r, "customercontract").FirstOrDefault(c => L(c["CustomerContractID"]) != 0 && S(c["CustomerContractID"]) == S(act?["ContractID"]));
                case "User":
                    var user = r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => L(u["CompanyID"]) == r.CompanyId && string.Equals(S(u["UserID"]), S(ts["UserID"]), StringComparison.OrdinalIgnoreCase));
                    return user == null ? null : r.List("profiledata").OfType<JsonObject>().FirstOrDefault(p => S(p["ProfileDataID"]) == S(user["ProfileDataID"]));
            }
            return null;
        }
    }
}
