// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Purchase orders (019) to a supplier (a customer record, CustomerID), with their lines in
    /// PurchaseOrders_Items (Quantity, ItemPrice, StockID, Description, TaxCodeID). Each line's net is
    /// Quantity x ItemPrice and its tax net x the tax code's value (a percentage); the tax code is the
    /// line's own, else the order's, else the supplier's, else the company's. The order's NET2, VAT2 and
    /// GROSS2 (Gross in the list row) are the sums, worked out whenever the order is stored or read.
    /// A delete sets Active false (the deleted view and undelete read it back).
    /// </summary>
    public class Purchasing : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "purchaseorder", "taxcode" };

        private static JsonArray All(Request r) => r.List("purchaseorder");

        private static JsonObject Find(Request r, string id) =>
            All(r).OfType<JsonObject>().FirstOrDefault(p => Store.SameKey(p["PurchaseOrderID"], id));

        private static bool Active(JsonObject p) => p["Active"]?.ToString() != "false";


        /// <summary>Works out the order's net, tax and gross from its lines, onto the record.</summary>
        public static void Totals(Request r, JsonObject po)
        {
            var supplier = Customers.Find(r, po["CustomerID"]?.ToString());
            string orderCode = (po["DefaultTaxCodeID"] ?? po["CustomerTaxCodeID"] ?? supplier?["TaxCodeID"] ?? r.Store.Company(r.CompanyId)?["TaxCodeId"])?.ToString();
            var codes = r.List("taxcode").OfType<JsonObject>().ToList();
            decimal net = 0, tax = 0;
            foreach (var line in (po["PurchaseOrders_Items"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                decimal lineNet = Store.Number(line["Quantity"]) * Store.Number(line["ItemPrice"]);
                string code = line["TaxCodeID"]?.ToString() ?? orderCode;
                decimal rate = Store.Number(codes.FirstOrDefault(c => Store.SameKey(c["TaxCodeID"], code))?["value"]);
                decimal lineTax = Math.Round(lineNet * rate / 100m, 2, MidpointRounding.AwayFromZero);
                line["Net"] = lineNet;
                line["Tax"] = lineTax;
                net += lineNet;
                tax += lineTax;
            }
            po["NET2"] = net;
            po["VAT2"] = tax;
            po["GROSS2"] = net + tax;
        }

        /// <summary>
        /// How many of an item the open orders (not deleted, not fully received) still hold: their lines' quantities for it.
        /// No goods received notes are held here, so a line counts in full until its order is marked fully received.
        /// </summary>
        public static decimal OnOrder(Request r, string stockId) => All(r).OfType<JsonObject>().Where(p => Active(p) && p["FullyReceived"]?.ToString() != "true")
            .SelectMany(p => (p["PurchaseOrders_Items"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            .Where(l => Store.SameKey(l["StockID"], stockId)).Sum(l => Store.Number(l["Quantity"]));

        /// <summary>The list row (PurchaseOrdersSimplified) of an order, with the supplier's name and address.</summary>
        private static JsonObject Row(Request r, JsonObject po)
        {
            Totals(r, po);
            var row = (JsonObject)po.DeepClone();
            row.Remove("Customer");
            var s = Customers.Find(r, po["CustomerID"]?.ToString());
            row["CustomerName"] = s?["CustomerName"]?.DeepClone();
            row["SupplierCity"] = s?["BillingCity"]?.DeepClone();
            row["SupplierState"] = s?["BillingState"]?.DeepClone();
            row["SupplierZipCode"] = s?["BillingZipCode"]?.DeepClone();
            row["CustomerTaxCodeID"] = s?["TaxCodeID"]?.DeepClone();
            row["Gross"] = po["GROSS2"]?.DeepClone();
            return row;
        }

        private static bool InMode(JsonObject p, string mode) => mode switch
        {
            "100" => !Active(p),
            "2" => Active(p) && p["PostedToERP"]?.ToString() == "true",
            "3" => Active(p) && p["PostedToERP"]?.ToString() != "true",
            "4" => Active(p) && p["FullyReceived"]?.ToString() == "true",
            _ => Active(p),
        };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "CreatePurchaseOrder":
                case "CreatePurchaseOrders":
                    {
                        if (r.Body is not JsonObject posted) { return Results.BadRequest(); }
                        var po = (JsonObject)posted.DeepClone();
                        po["PurchaseOrderID"] = 0;
                        return Results.Json(Keep(r, po).DeepClone());
                    }
                case "GetSpecificPOrder":
                    {
                        var po = Find(r, r.Q("orderID") ?? r.Q("id"));
                        return po == null ? Results.NotFound() : Results.Json(Row(r, po));
                    }
                case "clonePurchaseOrders":
                    {
                        var src = Find(r, r.Body?["pos"]?["PurchaseOrderID"]?.ToString());
                        if (src == null) { return Results.NotFound(); }
                        var copy = (JsonObject)src.DeepClone();
                        copy["PurchaseOrderID"] = 0;
                        copy["UserDefinedID"] = null;
                        copy["PostedToERP"] = false;
                        copy["ReadyForPosting"] = false;
                        copy["FullyReceived"] = false;
                        // ClonePurchaseOrderSettings: the lines unless CloneOrderItems is off; the dates only when CloneDates is on.
                        var set = r.Body?["clonePOSet"];
                        if (set?["CloneOrderItems"]?.ToString() == "false") { copy["PurchaseOrders_Items"] = new JsonArray(); }
                        if (set?["CloneDates"]?.ToString() != "true")
                        {
                            copy["OrderDate"] = DateTime.Now.ToString("o");
                            copy["RequestedDate"] = null;
                            copy["DeliveryDate"] = null;
                        }
                        return Results.Json(new JsonArray(Row(r, Keep(r, copy))));
                    }
                case "DeletePurchaseOrders": return SetFlag(r, "Active", false);
                case "UnDeletePurchaseOrders": return SetFlag(r, "Active", true);
                case "MarkForPostingPO":
                    {
                        var po = Find(r, r.Body?["PurchaseOrderID"]?.ToString());
                        if (po == null) { return Results.Json(false); }
                        po["ReadyForPosting"] = true;
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "GetInactivePurchaseOrdersCount": return Results.Json(All(r).OfType<JsonObject>().Count(p => !Active(p)));
                case "GetPurchaseOrdersCount":
                    {
                        // POcountData: a null flag does not filter.
                        var rows = All(r).OfType<JsonObject>().Where(Active);
                        if (r.Body?["posted"] is JsonValue posted) { rows = rows.Where(p => (p["PostedToERP"]?.ToString() == "true") == (posted.ToString() == "true")); }
                        if (r.Body?["completed"] is JsonValue done) { rows = rows.Where(p => (p["FullyReceived"]?.ToString() == "true") == (done.ToString() == "true")); }
                        return Results.Json(rows.Count());
                    }
                case "GetPurchaseOrders":
                    {
                        // getPurchaseOrdersData: the quick view (mode), the supplier, text and order dates; a page of MaxResults.
                        var q = r.Body as JsonObject ?? new JsonObject();
                        string mode = q["mode"]?.ToString() ?? "0";
                        var rows = All(r).OfType<JsonObject>().Where(p => InMode(p, mode)).Select(p => Row(r, p));
                        if (q["parentSupplierID"] is JsonValue sv) { rows = rows.Where(p => Store.SameKey(p["CustomerID"], sv.ToString())); }
                        string text = q["searchText"]?.ToString()?.Trim();
                        if (!string.IsNullOrEmpty(text))
                        {
                            rows = rows.Where(p => new[] { "UserDefinedID", "UserDefinedReference", "CustomerName", "SupplierRef" }
                                .Any(k => Customers.Text(p[k]).Contains(text, StringComparison.OrdinalIgnoreCase)));
                        }
                        if (q["from"] is JsonValue f && DateTime.TryParse(f.ToString(), out var from)) { rows = rows.Where(p => !DateTime.TryParse(Customers.Text(p["OrderDate"]), out var d) || d >= from.Date); }
                        if (q["to"] is JsonValue t && DateTime.TryParse(t.ToString(), out var to)) { rows = rows.Where(p => !DateTime.TryParse(Customers.Text(p["OrderDate"]), out var d) || d < to.Date.AddDays(1)); }
                        var list = rows.OrderByDescending(p => Store.Number(p["PurchaseOrderID"])).ToList();
                        int max = int.TryParse(q["MaxResults"]?.ToString(), out int m) && m > 0 ? m : Math.Max(list.Count, 1);
                        int page = int.TryParse(q["pageNumber"]?.ToString(), out int pn) && pn > 0 ? pn : 1;
                        return Results.Json(new JsonObject
                        {
                            ["pos"] = new JsonArray(list.Skip((page - 1) * max).Take(max).Select(p => (JsonNode)p).ToArray()),
                            ["pageN"] = list.Count,
                        });
                    }
            }
            return null;
        }

        private static JsonObject Keep(Request r, JsonObject po)
        {
            r.Store.AssignKey(r.CompanyId, "purchaseorder", "PurchaseOrderID", po);
            po["Active"] = true;
            if (string.IsNullOrEmpty(Customers.Text(po["UserDefinedID"]))) { po["UserDefinedID"] = "PO" + po["PurchaseOrderID"]; }
            po["OrderDate"] ??= DateTime.Now.ToString("o");
            po["CreatedBy"] ??= r.User["DisplayName"]?.DeepClone() ?? r.User["Email"]?.DeepClone();
            Totals(r, po);
            All(r).Add(po);
            r.Store.Save();
            return po;
        }

        private static IResult SetFlag(Request r, string flag, bool value)
        {
            int n = 0;
            foreach (var x in (r.Body as JsonArray) ?? new JsonArray())
            {
                var po = Find(r, x is JsonObject o ? o["PurchaseOrderID"]?.ToString() : x?.ToString());
                if (po != null) { po[flag] = value; n++; }
            }
            r.Store.Save();
            return Results.Json(n > 0);
        }
    }
}
