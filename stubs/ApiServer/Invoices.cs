// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Invoices raised from estimates ("salesinvoice", Sales_Invoices with its Invoice_Items) and the estimate's
    /// payment stages ("invoiceestimatestage"). ProcessOrderToInvoices invoices the estimate's next stage that
    /// has no invoice yet (its amount, or its percentage of the estimate's gross), or the whole estimate when it
    /// has no stages; the estimate's lines are copied (a picked product's by its name), or one line is made when
    /// asked (oneLItem) or for a stage.
    /// </summary>
    public sealed class Invoices : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "salesinvoice", "invoiceestimatestage" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "ProcessOrderToInvoices": return Results.Json(Process(r));
                case "GetInvoiceForEstimate":
                    {
                        string id = r.Body?["orderID"]?.ToString();
                        return Results.Json(new JsonArray(All(r).Where(i => Store.SameKey(i["OrderID"], id)).Select(i => (JsonNode)Simplified(r, i)).ToArray()));
                    }
                case "GetInvoices":
                    {
                        var args = r.Body as JsonObject;
                        string text = args?["searchText"]?.ToString();
                        string customer = args?["parentCustomerID"]?.ToString();
                        var list = All(r).Where(i => customer == null || Store.SameKey(i["CustomerID"], customer)).Select(i => Simplified(r, i))
                            .Where(s => string.IsNullOrEmpty(text) || new[] { "UserDefinedID", "CustomerName", "FullBillingAddress" }
                                .Any(k => s[k]?.ToString().Contains(text, StringComparison.OrdinalIgnoreCase) == true))
                            .OrderByDescending(s => Store.Number(s["InvoiceID"])).ToList();
                        return Results.Json(new JsonObject { ["invoices"] = new JsonArray(list.Select(s => (JsonNode)s).ToArray()), ["pagen"] = list.Count });
                    }
                case "GetSpecificInvoice":
                    {
                        var inv = All(r).FirstOrDefault(i => Store.SameKey(i["InvoiceID"], r.Q("invoiceID")));
                        if (inv == null) { return Results.NotFound(); }
                        var full = (JsonObject)inv.DeepClone();
                        full["Customer"] = Estimates.Customer(r, inv["CustomerID"])?.DeepClone();
                        return Results.Json(full);
                    }
                case "SaveInvoiceEstStage":
                    {
                        string id = r.Body?["orderID"]?.ToString();
                        var stages = r.List("invoiceestimatestage");
                        foreach (var s in stages.OfType<JsonObject>().Where(s => Store.SameKey(s["OrderID"], id) && s["InvoiceID"] == null).ToList()) { stages.Remove(s); }
                        foreach (var s in (r.Body?["stages"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                        {
                            if (s["InvoiceID"] != null) { continue; }
                            var copy = (JsonObject)s.DeepClone();
                            copy["OrderID"] = r.Body["orderID"].DeepClone();
                            copy["StageID"] = 0;
                            r.Store.AssignKey(r.CompanyId, "invoiceestimatestage", "StageID", copy);
                            stages.Add(copy);
                        }
                        r.Store.Save();
                        return Results.Json(true);
                    }
            }
            return null;
        }

        private static IEnumerable<JsonObject> All(Request r) => r.List("salesinvoice").OfType<JsonObject>();

        /// <summary>Makes the invoice and answers its id, or -1 when the estimate is missing or fully invoiced.</summary>
        private static long Process(Request r)
        {
            var o = Estimates.Order(r, r.Body?["orderID"]?.ToString());
            if (o == null) { return -1; }
            decimal net = Estimates.Net(r, o), tax = Estimates.Tax(r, o), gross = net + tax;
            var stages = r.List("invoiceestimatestage").OfType<JsonObject>().Where(s => Store.SameKey(s["OrderID"], o["OrderID"].ToString())).ToList();
            var stage = stages.FirstOrDefault(s => s["InvoiceID"] == null);
            if (stages.Count > 0 && stage == null) { return -1; }
            decimal share = 1;
            if (stage != null && gross != 0)
            {
                share = stage["Amount"] != null ? Store.Number(stage["Amount"]) / gross : Store.Number(stage["Percentage"]) / 100;
            }
            var lines = Estimates.Lines(r, o).Where(Estimates.TopLevel).ToList();
            var items = new JsonArray();
            if (stage != null || r.Body?["oneLItem"]?.ToString() == "true")
            {
                items.Add(new JsonObject
                {
                    ["Description"] = (stage?["Name"]?.ToString() ?? o["OrderName"]?.ToString() ?? "") + " (" + o["UserDefinedID"] + ")",
                    ["Quantity"] = 1m, ["ItemPrice"] = Math.Round(net * share, 2), ["ItemCost"] = Math.Round(lines.Sum(Estimates.Cost) * share, 2),
                    ["TaxAmount"] = Math.Round(tax * share, 2), ["ItemIndex"] = 0,
                });
            }
            else
            {
                int index = 0;
                foreach (var l in lines)
                {
                    // A line picked by its stock no. holds no description of its own: it is shown by its stock's name; a line whose unit
                    // was picked (Unit Required) holds only UnitOfMeasureID: it is shown by its unit's name.
                    items.Add(new JsonObject
                    {
                        ["StockID"] = l["StockID"]?.DeepClone(), ["Description"] = (string.IsNullOrEmpty(l["Description"]?.ToString()) ? Inventory.Find(r, "stock", "StockID", l["StockID"]?.ToString())?["StockName"] : l["Description"])?.DeepClone(), ["Quantity"] = l["Quantity"]?.DeepClone(),
                        ["ItemPrice"] = l["ItemPrice"]?.DeepClone(), ["ItemCost"] = l["ItemCost"]?.DeepClone(), ["TaxCodesID"] = l["TaxCodesID"]?.DeepClone(),
                        ["TaxAmount"] = Math.Round(Estimates.Price(l) * Estimates.Rate(r, o, l) / 100, 2), ["UnitOfMeasureString"] = (string.IsNullOrEmpty(l["UnitOfMeasureString"]?.ToString()) ? Inventory.Find(r, "unitofmeasure", "MeasureID", l["UnitOfMeasureID"]?.ToString())?["Name"] : l["UnitOfMeasureString"])?.DeepClone(),
                        ["IsTask"] = l["IsTask"]?.DeepClone(), ["OrderCatID"] = l["OrderCatID"]?.DeepClone(), ["ItemIndex"] = index++,
                    });
                }
            }
            var inv = new JsonObject
            {
                ["InvoiceID"] = 0,
                ["OrderID"] = o["OrderID"].DeepClone(),
                ["CustomerID"] = o["CustomerID"]?.DeepClone(),
                ["InvoiceDate"] = DateTime.Now,
                ["FullBillingAddress"] = o["FullBillingAddress"]?.DeepClone(),
                ["FullDeliveryAddress"] = o["FullDeliveryAddress"]?.DeepClone(),
                ["Net"] = Math.Round(net * share, 2),
                ["VAT"] = Math.Round(tax * share, 2),
                ["Gross"] = Math.Round(net * share, 2) + Math.Round(tax * share, 2),
                ["Invoice_Items"] = items,
                ["CreatedBy"] = r.User["Email"]?.DeepClone(),
            };
            r.Store.AssignKey(r.CompanyId, "salesinvoice", "InvoiceID", inv);
            inv["UserDefinedID"] = "INV-" + inv["InvoiceID"];
            inv["InvoiceNo"] = inv["UserDefinedID"].DeepClone();
            inv["UserDefinedReference"] = inv["UserDefinedID"].DeepClone();
            foreach (var item in items.OfType<JsonObject>())
            {
                item["InvoiceID"] = inv["InvoiceID"].DeepClone();
                item["InvoiceItemID"] = r.Store.Next("invoiceitem");
            }
            r.List("salesinvoice").Add(inv);
            if (stage != null) { stage["InvoiceID"] = inv["InvoiceID"].DeepClone(); }
            r.Store.Save();
            return (long)Store.Number(inv["InvoiceID"]);
        }

        private static JsonObject Simplified(Request r, JsonObject i)
        {
            var c = Estimates.Customer(r, i["CustomerID"]);
            return new JsonObject
            {
                ["InvoiceID"] = i["InvoiceID"]?.DeepClone(), ["UserDefinedID"] = i["UserDefinedID"]?.DeepClone(), ["InvoiceDate"] = i["InvoiceDate"]?.DeepClone(),
                ["CustomerName"] = Estimates.CustomerName(c), ["CustomerID"] = i["CustomerID"]?.DeepClone(), ["CustomerTaxCodeID"] = c?["TaxCodeID"]?.DeepClone(),
                ["FullBillingAddress"] = i["FullBillingAddress"]?.DeepClone(), ["FullDeliveryAddress"] = i["FullDeliveryAddress"]?.DeepClone(),
                ["BillingCity"] = c?["BillingCity"]?.DeepClone(), ["BillingState"] = c?["BillingState"]?.DeepClone(), ["BillingZipCode"] = c?["BillingZipCode"]?.DeepClone(),
                ["NET"] = i["Net"]?.DeepClone(), ["VAT"] = i["VAT"]?.DeepClone(), ["Gross"] = i["Gross"]?.DeepClone(), ["GROSS2"] = i["Gross"]?.DeepClone(),
                ["AmountOutstanding"] = i["Gross"]?.DeepClone(), ["CreatedBy"] = i["CreatedBy"]?.DeepClone(),
            };
        }
    }
}
