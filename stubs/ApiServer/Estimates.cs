// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Estimates (part 014): the estimate list and its counts, an estimate with its categories and lines, its
    /// status steps, and every estimate total, worked out from the stored lines ("orderitem", Orders_Items):
    /// price = quantity × ItemPrice, cost = quantity × ItemCost, labour lines are those with IsTask, tax =
    /// price × the line's tax code rate (TaxCodes.value, in percent; the estimate type's tax code when the type
    /// has one), and a fixed price (the customer's price for the estimate type, else the type's own) replaces
    /// the selling price and takes no tax. A bundle's children are priced through their parent row.
    /// </summary>
    public sealed class Estimates : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "order", "orderitem", "ordercat", "invoiceestimatestage", "taxcode", "template", "columnsvisibilityorderlist", "proposal" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetOrdersNew": return Results.Json(OrdersList(r));
                case "GetOrdersCount": return Results.Json(Active(r).Count());
                case "GetRecentOrdersPenCount": return Results.Json(Active(r).Count(o => Status(o) == 3));
                case "GetRecentOrdersAppCount": return Results.Json(Active(r).Count(o => Status(o) == 4));
                case "GetRecentOrdersDecCount": return Results.Json(Active(r).Count(o => Status(o) == 5));
                case "GetDeclinedOrdersCount": return Results.Json(Active(r).Count(o => o["DeclinedRequest"]?.ToString() == "true"));
                case "GetInactiveOrdersCount": return Results.Json(Orders(r).Count(IsDeleted));
                case "GetOrder":
                case "GetOrderMob":
                    {
                        var o = Order(r, r.Q("orderID"));
                        return o == null ? Results.NotFound() : Results.Json(Simplified(r, o));
                    }
                case "GetSpecificOrderOnly":
                case "GetSpecificOrder":
                case "GetSpecificOrderDetails":
                case "GetOrderFull":
                    {
                        var o = Order(r, r.Q("orderID") ?? r.Q("orderid") ?? r.Q("id"));
                        return o == null ? Results.NotFound() : Results.Json(Full(r, o));
                    }
                case "CreateOrder":
                case "CreateOrderClone":
                    return CreateOrder(r);
                case "DeleteOrder":
                    {
                        var o = Order(r, r.Body?.ToString());
                        if (o == null) { return Results.NotFound(); }
                        o["IsDeleted"] = true;
                        r.Store.Save();
                        return Results.Json(Simplified(r, o));
                    }
                case "DeleteOrders": return MarkDeleted(r, true);
                case "UnDeleteOrders": return MarkDeleted(r, false);
                case "updateOrderBasic":
                case "UpdateOrderNoFormsNoCats":
                    return Merge(r, Order(r, Accounts.Field(r.Body, "OrderID") ?? r.Body?["OrderID"]?.ToString() ?? r.Body?["ai"]?["OrderID"]?.ToString()), r.Body?["ai"] as JsonObject ?? r.Body as JsonObject);
                case "MarkForPosting":
                    {
                        var o = Order(r, r.Body?["OrderID"]?.ToString());
                        if (o == null) { return Results.Json(false); }
                        o["ReadyForPosting"] = true;
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "updateTemplateID":
                case "updateTemplateQuoteID":
                    return Merge(r, Order(r, r.Body?["OrderID"]?.ToString() ?? r.Body?["orderID"]?.ToString()), r.Body as JsonObject);
                case "SetOrderCompletion": return SetStatus(r, true, false, false);
                case "SetOrderPending": return SetStatus(r, false, true, false);
                case "SetOrderCancelled": return SetStatus(r, false, false, true);

                case "GetProfileColumnsVisibilityEstimate":
                    {
                        var v = r.List("columnsvisibilityorderlist").OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["ProfileDataId"], r.User["ProfileDataID"]?.ToString()));
                        if (v != null) { return Results.Json(v.DeepClone()); }
                        // A profile that has chosen no columns yet sees the estimate's main ones.
                        var d = new JsonObject { ["ColumnVisibilityId"] = 0, ["ProfileDataId"] = r.User["ProfileDataID"]?.DeepClone() };
                        foreach (var c in new[] { "ReferenceColumn", "DateColumn", "BilledToColumn", "AddressColumn", "StatusColumn", "TypeColumn", "GrossColumn", "ProfitColumn" }) { d[c] = true; }
                        return Results.Json(d);
                    }
                case "saveColumnVisibilityOrderListAPI":
                    {
                        if (r.Body is not JsonObject posted) { return Results.Json(false); }
                        var list = r.List("columnsvisibilityorderlist");
                        var v = list.OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["ProfileDataId"], r.User["ProfileDataID"]?.ToString()));
                        if (v == null) { list.Add(v = new JsonObject { ["ColumnVisibilityId"] = list.Count + 1 }); }
                        foreach (var p in posted.ToList()) { if (p.Key != "ColumnVisibilityId") { v[p.Key] = p.Value?.DeepClone(); } }
                        v["ProfileDataId"] = r.User["ProfileDataID"]?.DeepClone();
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "GetStagesMini":
                    return Results.Json(new JsonArray(r.List("invoicestage").OfType<JsonObject>().Select(x => (JsonNode)new JsonObject { ["StageID"] = x["StageID"]?.DeepClone(), ["Name"] = x["Name"]?.DeepClone() }).ToArray()));
                case "GetQuoteTemplates": return Results.Json(new JsonArray(Templates(r, true).Select(t => t.DeepClone()).ToArray()));
                case "GetTemplates": return Results.Json(new JsonArray(Templates(r, false).Select(t => t.DeepClone()).ToArray()));
                case "GetQuoteTemplatesCount": return Results.Json(Templates(r, true).Count());
                case "GetTemplatesCount": return Results.Json(Templates(r, false).Count());
                case "CheckForPaywall":
                    // A bid needs a plan while the company is unpaid and out of its trial.
                    return Results.Json(!Start.ModuleStatuses(r.Store.Company(r.CompanyId))["Estimates"]);
                case "extendTrial":
                    // No trial is held here (the billing stand-in answers unpaid): true answers that it can't be extended again.
                    return Results.Json(true);
                case "GetAllCompanyPart":
                    {
                        var c = r.Store.Company(r.CompanyId);
                        return Results.Json(new JsonObject { ["CountryID"] = (c?["CountryID"] ?? c?["CompanyCountry"]?["CountryID"])?.DeepClone(), ["EnableTexasTax"] = c?["EnableTexasTax"]?.DeepClone(), ["UseAvCost"] = c?["UseAvCost"]?.DeepClone() });
                    }
                case "GetJobRequests":
                    return Results.Json(Orders(r).Count(o => o["isRequest"]?.ToString() == "true" && Store.SameKey(o["OriginatingOrderID"], r.Q("orderID"))));
                case "checkforJustQRexists":
                    return Results.Json(Lines(r, r.Body?["OrderID"]?.ToString()).Any(l => Store.SameKey(l["OrderCatID"], r.Body?["OrderCatID"]?.ToString()) && l["IsQuoteRequest"]?.ToString() == "true"));
                case "getProposalsList":
                    {
                        var o = Order(r, r.Body?["orderID"]?.ToString());
                        var rows = r.List("proposal").OfType<JsonObject>().Where(p => o != null && Store.SameKey(p["orderID"], o["OrderID"].ToString())).Select(p => p.DeepClone());
                        return Results.Json(new JsonArray(rows.ToArray()));
                    }
                case "GetStockByIDMiniAddPartAsync":
                    {
                        var st = r.List("stock").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["StockID"], r.Q("stockID")));
                        return st == null ? Results.NotFound() : Results.Json(new JsonObject
                        {
                            ["StockID"] = st["StockID"]?.DeepClone(), ["Name"] = (st["Name"] ?? st["StockName"])?.DeepClone(), ["Description"] = st["Description"]?.DeepClone(),
                            ["SellingPrice"] = st["SellingPrice"]?.ToString(), ["StockType"] = st["StockType"]?.ToString(), ["StockTypeT"] = st["StockType"]?.ToString(),
                        });
                    }

                // A stock item picked for a line: the item with its price levels, no customer price unless one is
                // stored for the customer and item, and the item's warehouse bin rows.
                case "GetStockByIDAddPartAsync":
                    {
                        var st = r.List("stock").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["StockID"], r.Q("stockID")));
                        if (st == null) { return Results.NotFound(); }
                        var full = Inventory.Full(r, st);
                        foreach (var p in (full["Stock_Prices"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()) { p["SellingPrice"] = Inventory.SellingPrice(r, st, p); }
                        return Results.Json(full);
                    }
                case "GetItemCostForCustomer":
                    {
                        var cp = r.List("customerstockprice").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["CustomerID"], r.Body?["customerID"]?.ToString()) && Store.SameKey(x["StockID"], r.Body?["s"]?.ToString()));
                        return cp?["Price"] == null ? Results.Content("null", "application/json") : Results.Json(cp["Price"].DeepClone());
                    }
                case "GetAllowedWarehousesForStockItem":
                    return Results.Json(new JsonArray(r.List("warehousebinitem").OfType<JsonObject>().Where(x => Store.SameKey(x["StockID"], r.Q("stockID"))).Select(x => x.DeepClone()).ToArray()));

                // Categories and lines.
                case "AddOrderCat":
                    {
                        // The category as stored: the page's own flags and grid rows stay on the page.
                        if (r.Body is not JsonObject posted) { return Results.NotFound(); }
                        var cat = new JsonObject();
                        foreach (var k in new[] { "Name", "Notes", "DisplayOrder", "OrderID", "ItemIndex", "Discount" }) { cat[k] = posted[k]?.DeepClone(); }
                        cat["OrderCatID"] = 0;
                        r.Store.AssignKey(r.CompanyId, "ordercat", "OrderCatID", cat);
                        r.List("ordercat").Add(cat);
                        r.Store.Save();
                        return Results.Json(cat.DeepClone());
                    }
                case "SearchOrderPartsCats":
                    {
                        string id = r.Body?["ParentID"]?.ToString();
                        var cats = r.List("ordercat").OfType<JsonObject>().Where(c => Store.SameKey(c["OrderID"], id))
                            .OrderBy(c => Store.Number(c["ItemIndex"])).Select(c => c.DeepClone()).ToArray();
                        return Results.Json(new JsonArray(cats));
                    }
                case "SearchOrderPartsAndChargesMini":
                case "SearchOrderPartsAndChargesBundleMini":
                    {
                        string id = r.Body?["ParentID"]?.ToString();
                        string cat = r.Body?["OrderCatID"]?.ToString();
                        string group = r.Body?["bundleGroup"]?.ToString();
                        var rows = Lines(r, id).Where(l => (cat == null || cat == "0" || Store.SameKey(l["OrderCatID"], cat))
                            && (r.Route.Contains("Bundle") ? group != null && Store.SameKey(l["BundleGroup"], group) && l["BundleParent"]?.ToString() != "true" : TopLevel(l)))
                            .OrderBy(l => Store.Number(l["ItemIndex"])).Select(l => (JsonNode)Selection(r, l)).ToArray();
                        return Results.Json(new JsonArray(rows));
                    }
                case "AddOrderItemToEntityPreCalc":
                    {
                        var qes = r.Body?["qes"] as JsonObject;
                        var order = Order(r, r.Body?["ordid"]?.ToString());
                        if (qes == null || order == null) { return Results.NotFound(); }
                        var line = Line(qes);
                        line["OrderID"] = order["OrderID"]?.DeepClone();
                        line["OrderItemID"] = 0;
                        r.Store.AssignKey(r.CompanyId, "orderitem", "OrderItemID", line);
                        r.List("orderitem").Add(line);
                        r.Store.Save();
                        return Results.Json(line.DeepClone());
                    }
                case "GetOrderItemsByIDSaveAsync":
                    {
                        var line = r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], r.Q("orderItemID")));
                        return line == null ? Results.NotFound() : Results.Json(line.DeepClone());
                    }
                case "updateOrderItem":
                    {
                        var line = r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], r.Body?["OrderItemID"]?.ToString()));
                        if (line == null || r.Body is not JsonObject posted) { return Results.Json(false); }
                        foreach (var p in posted.ToList()) { line[p.Key] = p.Value?.DeepClone(); }
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "DeleteOrderItems":
                    {
                        string id = r.Body?["orderitid"]?.ToString();
                        var list = r.List("orderitem");
                        var line = list.OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], id));
                        if (line == null) { return Results.Json(false); }
                        list.Remove(line);
                        r.Store.Save();
                        return Results.Json(true);
                    }
                case "updateOrderItemIndexesSimple":
                    foreach (var i in (r.Body as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var line = r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], i["OrderItemID"]?.ToString()));
                        if (line != null) { line["ItemIndex"] = i["indexPosition"]?.DeepClone(); }
                    }
                    r.Store.Save();
                    return Results.Json(true);
                case "UpdateOrderCat":
                    {
                        var cat = r.List("ordercat").OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["OrderCatID"], r.Body?["OrderCatID"]?.ToString()));
                        if (cat == null || r.Body is not JsonObject posted) { return Results.NotFound(); }
                        foreach (var k in new[] { "Name", "Notes", "DisplayOrder", "ItemIndex", "Discount" }) { cat[k] = posted[k]?.DeepClone(); }
                        r.Store.Save();
                        return Results.Json(cat.DeepClone());
                    }
                case "deleteCatsandItems":
                    {
                        // The estimate's id (PageData.OrderID): every trade and line of it goes.
                        string id = r.Body?.ToString();
                        var items = r.List("orderitem");
                        foreach (var l in items.OfType<JsonObject>().Where(l => Store.SameKey(l["OrderID"], id)).ToList()) { items.Remove(l); }
                        var cats = r.List("ordercat");
                        foreach (var c in cats.OfType<JsonObject>().Where(c => Store.SameKey(c["OrderID"], id)).ToList()) { cats.Remove(c); }
                        r.Store.Save();
                        return Results.Json(true);
                    }

                // Totals, from the stored lines.
                case "calculateEstimatePartsPrice": return Total(r, l => !Labour(l), Price);
                case "calculateEstimateLaborPrice": return Total(r, Labour, Price);
                case "calculateEstimatePartsCost": return Total(r, l => !Labour(l), Cost);
                case "calculateEstimatePartsLaborCost": return Total(r, Labour, Cost);
                case "calculateEstimateTax":
                    {
                        var o = Order(r, r.Q("orderid"));
                        if (o == null) { return Results.NotFound(); }
                        return Results.Json((float)Tax(r, o));
                    }
                case "calculateEstimateTotalNetPrice":
                    {
                        var o = Order(r, r.Q("orderid"));
                        if (o == null) { return Results.NotFound(); }
                        return Results.Json((float)Net(r, o));
                    }
                case "CalculateEstimateProfit":
                    {
                        var o = Order(r, r.Q("orderid"));
                        if (o == null) { return Results.NotFound(); }
                        return Results.Json((float)Profit(r, o));
                    }
                case "calculateEstimateFixedPrice":
                    {
                        var o = Order(r, r.Q("orderid"));
                        if (o == null) { return Results.NotFound(); }
                        var f = Fixed(r, o).price;
                        return f == null ? Results.Content("null", "application/json") : Results.Json((float)f.Value);
                    }
                case "calculateJustPartsTotalTaxOrder":
                    {
                        var o = Order(r, r.Body?["orderid"]?.ToString());
                        (decimal? price, int? kind) f = o == null ? (null, null) : Fixed(r, o);
                        decimal tax = 0;
                        foreach (var q in (r.Body?["q"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                        {
                            decimal rate = TypeRate(r, o) ?? (q["TaxCodeValue"] != null ? Store.Number(q["TaxCodeValue"]) : CodeRate(r, q["TaxCodeID"]?.ToString()));
                            tax += Store.Number(q["Quantity"]) * Store.Number(q["Price"]) * rate / 100;
                        }
                        return Results.Json(new JsonObject { ["fl"] = f.price != null ? 0f : (float)tax, ["bo"] = f.price != null, ["intt"] = f.kind });
                    }
                case "isEstimateTypeTaxApplied":
                    {
                        var o = Order(r, r.Q("orderID"));
                        return Results.Json(o != null && TypeRate(r, o) != null);
                    }
                case "GetInvoiceEstimateStagesForOrder":
                    {
                        var stages = r.List("invoiceestimatestage").OfType<JsonObject>().Where(s => Store.SameKey(s["OrderID"], r.Q("orderID")));
                        return Results.Json(new JsonArray(stages.Select(s => s.DeepClone()).ToArray()));
                    }

                // Charts, from the estimates' states and totals.
                case "GetChartEstTotals":
                    return Results.Json(new JsonObject
                    {
                        ["estimatesDraft"] = Active(r).Count(o => Status(o) == 0),
                        ["estimatesWon"] = Active(r).Count(o => Status(o) == 4),
                        ["estimatesPending"] = Active(r).Count(o => Status(o) == 3),
                        ["estimatesLost"] = Active(r).Count(o => Status(o) == 5),
                    });
                case "GetChartEstWinRate":
                    {
                        int won = Active(r).Count(o => Status(o) == 4), lost = Active(r).Count(o => Status(o) == 5);
                        return Results.Json(new JsonObject { ["ratewin"] = won + lost == 0 ? 0 : Math.Round(100m * won / (won + lost), 2) });
                    }
                case "GetChartEstProfitable":
                    {
                        var profits = Active(r).Select(o => Profit(r, o)).ToList();
                        return Results.Json(new JsonObject
                        {
                            ["profitable"] = profits.Count(p => p > 0),
                            ["profitableA"] = profits.Where(p => p > 0).Sum(),
                            ["nonprofitable"] = profits.Count(p => p <= 0),
                            ["nonprofitableA"] = profits.Where(p => p <= 0).Sum(),
                            ["totalProfit"] = profits.Sum(),
                        });
                    }
                case "GetJobRequestsExpire":
                    {
                        var now = DateTime.Now;
                        var req = Active(r).Where(o => o["isRequest"]?.ToString() == "true" && o["requestExpires"] != null)
                            .Select(o => JobData.Date(o["requestExpires"])).ToList();
                        return Results.Json(new JsonObject
                        {
                            ["expired"] = req.Count(d => d < now.AddDays(-7)),
                            ["justexpired"] = req.Count(d => d < now && d >= now.AddDays(-7)),
                            ["expiring"] = req.Count(d => d >= now && d < now.AddDays(7)),
                        });
                    }
            }
            return null;
        }

        // ---- estimates ----

        private static IEnumerable<JsonObject> Orders(Request r) => r.List("order").OfType<JsonObject>();

        private static IEnumerable<JsonObject> Active(Request r) => Orders(r).Where(o => !IsDeleted(o));

        private static bool IsDeleted(JsonObject o) => o["IsDeleted"]?.ToString() == "true";

        internal static JsonObject Order(Request r, string id) => id == null ? null : Orders(r).FirstOrDefault(o => Store.SameKey(o["OrderID"], id));

        /// <summary>The list's quick views: 3 pending (sent), 4 approved (won), 5 declined (lost), 0 draft.</summary>
        private static int Status(JsonObject o)
        {
            if (o["IsComplete"]?.ToString() == "true") { return 4; }
            if (o["IsCancelled"]?.ToString() == "true") { return 5; }
            if (o["Pending"]?.ToString() == "true") { return 3; }
            return 0;
        }

        internal static JsonObject Customer(Request r, JsonNode id) => id == null ? null
            : r.List("customer").OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["CustomerID"], id.ToString()));

        internal static string CustomerName(JsonObject c)
        {
            if (c == null) { return null; }
            return c["isPerson"]?.ToString() == "true" ? $"{c["Salutaion"]} {c["FirstName"]} {c["SurName"]}".Trim() : c["CustomerName"]?.ToString();
        }

        private static object OrdersList(Request r)
        {
            var args = r.Body as JsonObject;
            int mode = (int)Store.Number(args?["searchMode"]);
            string text = args?["searchText"]?.ToString();
            var from = JobData.Date(args?["from"]);
            var to = JobData.Date(args?["to"]);
            var rows = (mode == 100 ? Orders(r).Where(IsDeleted) : Active(r)).Where(o => mode switch
            {
                2 => o["DeclinedRequest"]?.ToString() == "true",
                3 or 4 or 5 => Status(o) == mode,
                _ => true,
            });
            bool est = args?["showEst"]?.ToString() == "true", req = args?["showReq"]?.ToString() == "true";
            if (est != req) { rows = rows.Where(o => (o["isRequest"]?.ToString() == "true") == req); }
            var list = rows.Select(o => Simplified(r, o)).Where(s =>
                (string.IsNullOrEmpty(text) || new[] { "UserDefinedID", "CustomerName", "FullBillingAddress", "FullDeliveryAddress", "OrderName" }
                    .Any(k => s[k]?.ToString().Contains(text, StringComparison.OrdinalIgnoreCase) == true))
                && (from == null || JobData.Date(s["OrderDate"]) >= from)
                && (to == null || JobData.Date(s["OrderDate"]) <= to))
                .OrderByDescending(s => Store.Number(s["OrderID"])).ToList();
            int max = Math.Max(1, (int)Store.Number(args?["MaxResults"]));
            int page = Math.Max(1, (int)Store.Number(args?["pageNumber"]));
            return new JsonObject
            {
                ["fcount"] = list.Count,
                ["ests"] = new JsonArray(list.Skip((page - 1) * max).Take(max).Select(s => (JsonNode)s).ToArray()),
            };
        }

        /// <summary>An estimate as its list row (EstimateSimplified), with its totals from the lines.</summary>
        private static JsonObject Simplified(Request r, JsonObject o)
        {
            var s = new JsonObject();
            foreach (var k in new[] { "OrderID", "UserDefinedID", "OrderDate", "FullBillingAddress", "FullDeliveryAddress", "ReadyForPosting", "PostedToERP", "InvoiceDate",
                "SpareDate1", "SpareDate2", "SpareTime1", "SpareTime2", "SpareNum1", "SpareNum2", "SpareNum3", "SpareNum4", "SpareBool1", "SpareBool2", "SpareBool3", "SpareBool4",
                "SpareDropDown1", "SpareDropDown2", "SpareDropDown3", "SpareDropDown4", "Spare1", "Spare2", "Spare3", "Spare4", "Spare5", "isRequest", "OrderName", "CreatedBy" })
            {
                s[k] = o[k]?.DeepClone();
            }
            var c = Customer(r, o["CustomerID"]);
            s["CustomerName"] = CustomerName(c);
            s["CustomerTaxCodeID"] = c?["TaxCodeID"]?.DeepClone();
            s["BillingCity"] = c?["BillingCity"]?.DeepClone();
            s["BillingState"] = c?["BillingState"]?.DeepClone();
            s["BillingZipCode"] = c?["BillingZipCode"]?.DeepClone();
            s["OrderTypeID"] = o["OrdersItemTypeID"]?.DeepClone();
            s["OrderTypeName"] = r.List("estitemtype").OfType<JsonObject>().FirstOrDefault(t => Store.SameKey(t["EstimateItemTypeID"], o["OrdersItemTypeID"]?.ToString()))?["Name"]?.DeepClone();
            s["orderStatus"] = Status(o) switch { 3 => "Pending", 4 => "Approved", 5 => "Declined", _ => "Draft" };
            decimal net = Net(r, o), tax = Tax(r, o);
            s["NET"] = net;
            s["VAT"] = Math.Round(tax, 2);
            s["Gross"] = Math.Round(net + tax, 2);
            s["Profit"] = Profit(r, o);
            s["TotalInvoiced"] = r.List("salesinvoice").OfType<JsonObject>().Where(i => Store.SameKey(i["OrderID"], o["OrderID"]?.ToString())).Sum(i => Store.Number(i["Gross"]));
            return s;
        }

        /// <summary>The stored estimate with its customer, contact and lines (Orders with its navigations).</summary>
        private static JsonObject Full(Request r, JsonObject o)
        {
            var full = (JsonObject)o.DeepClone();
            full["Customer"] = Customer(r, o["CustomerID"])?.DeepClone();
            full["Contact"] = o["ContactID"] == null ? null
                : r.List("contact").OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["CustomerContactsID"] ?? c["ContactID"], o["ContactID"].ToString()))?.DeepClone();
            full["Orders_Items"] = new JsonArray(Lines(r, o).Select(l => l.DeepClone()).ToArray());
            return full;
        }

        private static IResult CreateOrder(Request r)
        {
            var posted = r.Body as JsonObject;
            if (posted == null) { return Results.NotFound(); }
            // EstimatesClone posts {orderID, cloneSettings}: the copy takes the source's customer, addresses and type;
            // its details (name, notes, spare fields) with CloneDetails, its dates with CloneDates (else dated today),
            // its categories and lines with CloneOrderItems.
            var source = r.Route == "CreateOrderClone" ? Order(r, posted["orderID"]?.ToString()) : null;
            if (r.Route == "CreateOrderClone" && source == null) { return Results.NotFound(); }
            var settings = posted["cloneSettings"] as JsonObject;
            bool Setting(string k) => settings?[k]?.ToString() == "true";
            var order = (JsonObject)(source ?? posted).DeepClone();
            if (source != null)
            {
                foreach (var k in new[] { "IsComplete", "Pending", "IsCancelled", "IsDeleted", "ReadyForPosting", "PostedToERP", "TemplateIDRef", "TemplateQuoteIDRef" }) { order.Remove(k); }
                foreach (var k in order.Select(p => p.Key).ToList())
                {
                    bool detail = k is "OrderName" or "Note" or "Notes" or "CustomerDocNo" || k.StartsWith("Spare");
                    bool date = k.EndsWith("Date") && k != "OrderDate";
                    if ((detail && !Setting("CloneDetails")) || (date && !Setting("CloneDates"))) { order.Remove(k); }
                }
                if (!Setting("CloneDates")) { order.Remove("OrderDate"); }
            }
            foreach (var k in new[] { "Customer", "Contact", "Orders_Items", "Project" }) { order.Remove(k); }
            order["OrderID"] = 0;
            r.Store.AssignKey(r.CompanyId, "order", "OrderID", order);
            if (string.IsNullOrEmpty(order["UserDefinedID"]?.ToString()) || source != null) { order["UserDefinedID"] = "EST-" + order["OrderID"]; }
            order["OrderDate"] ??= DateTime.Now.ToString("o"); // as text, the way a posted or stored date reads (the accounts export parses it)
            order["CreatedBy"] = r.User["Email"]?.DeepClone();
            r.List("order").Add(order);
            if (source != null && Setting("CloneOrderItems"))
            {
                // The copy takes the source's categories and lines.
                var cats = r.List("ordercat");
                var items = r.List("orderitem");
                foreach (var cat in cats.OfType<JsonObject>().Where(c => Store.SameKey(c["OrderID"], source["OrderID"].ToString())).ToList())
                {
                    var nc = (JsonObject)cat.DeepClone();
                    nc["OrderCatID"] = 0;
                    nc["OrderID"] = order["OrderID"].DeepClone();
                    r.Store.AssignKey(r.CompanyId, "ordercat", "OrderCatID", nc);
                    cats.Add(nc);
                    foreach (var l in items.OfType<JsonObject>().Where(l => Store.SameKey(l["OrderCatID"], cat["OrderCatID"].ToString())).ToList())
                    {
                        var nl = (JsonObject)l.DeepClone();
                        nl["OrderItemID"] = 0;
                        nl["OrderID"] = order["OrderID"].DeepClone();
                        nl["OrderCatID"] = nc["OrderCatID"].DeepClone();
                        r.Store.AssignKey(r.CompanyId, "orderitem", "OrderItemID", nl);
                        items.Add(nl);
                    }
                }
            }
            r.Store.Save();
            return Results.Json(order.DeepClone());
        }

        private static IResult MarkDeleted(Request r, bool deleted)
        {
            var ids = new List<string>();
            foreach (var e in (r.Body as JsonArray) ?? new JsonArray())
            {
                ids.Add(e is JsonObject eo ? eo["OrderID"]?.ToString() : e?.ToString());
            }
            var hit = Orders(r).Where(o => ids.Any(id => Store.SameKey(o["OrderID"], id))).ToList();
            foreach (var o in hit) { o["IsDeleted"] = deleted; }
            r.Store.Save();
            return Results.Json(hit.Count > 0);
        }

        private static IResult Merge(Request r, JsonObject order, JsonObject posted)
        {
            if (order == null || posted == null) { return Results.Json(false); }
            foreach (var p in posted.ToList())
            {
                if (p.Key is "OrderID" or "Customer" or "Contact" or "Orders_Items" or "Project" or "IsDeleted" || p.Value is JsonArray) { continue; }
                order[p.Key] = p.Value?.DeepClone();
            }
            r.Store.Save();
            return Results.Json(true);
        }

        /// <summary>SetOrderCompletion / Pending / Cancelled ({orderID}, or the details page's orderComplCanData {a, isCancelled}:
        /// the order and whether its box was ticked): sets the estimate's state (an unticked box clears it) and answers it.</summary>
        private static IResult SetStatus(Request r, bool complete, bool pending, bool cancelled)
        {
            var o = Order(r, Accounts.Field(r.Body, "orderID") ?? r.Body?["orderID"]?.ToString() ?? r.Body?["OrderID"]?.ToString() ?? r.Body?["a"]?.ToString());
            if (o == null) { return Results.Json(false); }
            bool on = r.Body?["isCancelled"]?.ToString() != "false";
            o["IsComplete"] = complete && on;
            o["Pending"] = pending && on;
            o["IsCancelled"] = cancelled && on;
            r.Store.Save();
            return Results.Json(true);
        }

        /// <summary>The company's document templates ("template", PageGen): proposal (quote) templates are TemplateType 1.</summary>
        private static IEnumerable<JsonObject> Templates(Request r, bool quote) =>
            r.List("template").OfType<JsonObject>().Where(t => (t["TemplateType"]?.ToString() == "1") == quote);

        // ---- lines and totals ----

        private static IEnumerable<JsonObject> Lines(Request r, string orderId) =>
            r.List("orderitem").OfType<JsonObject>().Where(l => Store.SameKey(l["OrderID"], orderId));

        internal static IEnumerable<JsonObject> Lines(Request r, JsonObject o) => Lines(r, o["OrderID"]?.ToString());

        /// <summary>A row of the parts grid: not a bundle's child (a child is priced through its parent).</summary>
        internal static bool TopLevel(JsonObject l) => l["BundleGroup"] == null || l["BundleParent"]?.ToString() == "true";

        private static bool Labour(JsonObject l) => l["IsTask"]?.ToString() == "true";

        internal static decimal Price(JsonObject l) => Store.Number(l["Quantity"]) * Store.Number(l["ItemPrice"]);

        internal static decimal Cost(JsonObject l) => Store.Number(l["Quantity"]) * Store.Number(l["ItemCost"]);

        private static IResult Total(Request r, Func<JsonObject, bool> which, Func<JsonObject, decimal> amount)
        {
            var o = Order(r, r.Q("orderid"));
            if (o == null) { return Results.NotFound(); }
            return Results.Json((float)Lines(r, o).Where(TopLevel).Where(which).Sum(amount));
        }

        /// <summary>The selling total before tax: the fixed price where one applies, else the lines' prices.</summary>
        internal static decimal Net(Request r, JsonObject o) => Fixed(r, o).price ?? Lines(r, o).Where(TopLevel).Sum(Price);

        /// <summary>
        /// The profit as the estimate's page works it out (008 CalcTotals.calctotals): for each of the estimate's categories, its
        /// rows' prices with their tax, the category's and then the estimate's Discount added on as a percentage (or, under a
        /// fixed price, that price, which the page adds once, with the first category), less its rows' cost.
        /// </summary>
        internal static decimal Profit(Request r, JsonObject o)
        {
            decimal? fixedPrice = Fixed(r, o).price;
            var lines = Lines(r, o).Where(TopLevel).ToList();
            decimal profit = 0;
            foreach (var cat in r.List("ordercat").OfType<JsonObject>().Where(c => Store.SameKey(c["OrderID"], o["OrderID"]?.ToString())))
            {
                var rows = lines.Where(l => Store.SameKey(l["OrderCatID"], cat["OrderCatID"]?.ToString())).ToList();
                decimal selling = fixedPrice ?? rows.Sum(l => Price(l) * (1 + Rate(r, o, l) / 100)) * (1 + Store.Number(cat["Discount"]) / 100) * (1 + Store.Number(o["Discount"]) / 100);
                profit += selling - rows.Sum(Cost);
                fixedPrice = fixedPrice == null ? null : 0;
            }
            return profit;
        }

        /// <summary>The tax of an estimate: none under a fixed price, else each line's price × its rate.</summary>
        internal static decimal Tax(Request r, JsonObject o) => Fixed(r, o).price != null ? 0 : Lines(r, o).Where(TopLevel).Sum(l => Price(l) * Rate(r, o, l) / 100);

        /// <summary>
        /// The fixed price of an estimate: the customer's price for the estimate's type (kind 0), else the
        /// type's own fixed price (kind 1); none when neither is set.
        /// </summary>
        private static (decimal? price, int? kind) Fixed(Request r, JsonObject o)
        {
            string type = o["OrdersItemTypeID"]?.ToString();
            if (type == null) { return (null, null); }
            var mapping = r.List("customersactivityitemstypesmapping").OfType<JsonObject>()
                .FirstOrDefault(m => Store.SameKey(m["ActivityItemTypeID"], type) && Store.SameKey(m["CustomerID"], o["CustomerID"]?.ToString()) && m["FixedPrice"] != null);
            if (mapping != null) { return (Store.Number(mapping["FixedPrice"]), 0); }
            var t = r.List("activityitemtype").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["ActivityItemTypeID"], type));
            return t?["FixedPrice"] != null ? (Store.Number(t["FixedPrice"]), 1) : (null, null);
        }

        /// <summary>The tax rate of the estimate's type, when the type carries a tax code.</summary>
        private static decimal? TypeRate(Request r, JsonObject o)
        {
            string type = o?["OrdersItemTypeID"]?.ToString();
            var t = type == null ? null : r.List("activityitemtype").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["ActivityItemTypeID"], type));
            return t?["TaxCodeId"] != null ? CodeRate(r, t["TaxCodeId"].ToString()) : null;
        }

        internal static decimal Rate(Request r, JsonObject o, JsonObject l) => TypeRate(r, o) ?? CodeRate(r, l["TaxCodesID"]?.ToString());

        /// <summary>A tax code's rate in percent (TaxCodes.value); 0 for no code.</summary>
        public static decimal CodeRate(Request r, string id) => id == null ? 0
            : Store.Number(r.List("taxcode").OfType<JsonObject>().FirstOrDefault(t => Store.SameKey(t["TaxCodeID"], id))?["value"]);

        /// <summary>A stored line (Orders_Items) from a parts-grid row (QuickEstimateItemSelection).</summary>
        private static JsonObject Line(JsonObject q)
        {
            var l = new JsonObject
            {
                ["OrderItemID"] = q["OrderItemID"]?.DeepClone(), ["StockID"] = q["StockID"]?.DeepClone(), ["ItemPrice"] = Store.Number(q["Price"]),
                ["OriginalItemPrice"] = q["OriginalPrice"]?.DeepClone(), ["PriceOverride"] = q["OverriddenPrice"]?.ToString() == "true",
                ["Quantity"] = Store.Number(q["Quantity"]), ["TaxCodesID"] = q["TaxCodeID"]?.DeepClone(), ["Description"] = q["Description"]?.DeepClone(),
                ["BinID"] = q["BinItemID"]?.DeepClone(), ["UnitOfMeasureString"] = q["UnitofMeasureString"]?.DeepClone(), ["ItemIndex"] = q["indexPosition"]?.DeepClone(),
                ["ItemCost"] = q["Cost"]?.DeepClone(), ["TraceableItemId"] = q["WhBinTraceableItemId"]?.DeepClone(), ["SerialNumber"] = q["SerialNumber"]?.DeepClone(),
                ["Barcode"] = q["Barcode"]?.DeepClone(), ["QuoteItemID"] = q["QuoteItemID"]?.DeepClone(), ["SupplierID"] = q["SupplierID"]?.DeepClone(),
                ["UnitOfMeasureID"] = q["UnitofMeasureID"]?.DeepClone(), ["PrimeCost"] = q["PrimeCost"]?.DeepClone(), ["ProvisionalSum"] = q["ProvisionalSum"]?.DeepClone(),
                ["IsTask"] = q["IsTask"]?.DeepClone(), ["AppearOnForm"] = q["AppearOnForm"]?.DeepClone(), ["BundleGroup"] = q["BundleGroup"]?.DeepClone(),
                ["BundleParent"] = q["BundleParent"]?.DeepClone(), ["TraceGroup"] = q["TraceGroup"]?.DeepClone(), ["TraceParent"] = q["TraceParent"]?.DeepClone(),
                ["OrderCatID"] = q["OrderCatID"]?.DeepClone(), ["IsQuoteRequest"] = q["IsQuoteRequest"]?.DeepClone(), ["WastagePercentage"] = q["WastagePercentage"]?.DeepClone(),
                ["includeTO"] = q["includeTO"]?.DeepClone(), ["BunItemDiscount"] = q["Discount"]?.DeepClone(), ["coverage"] = q["coverage"]?.DeepClone(),
                ["perItemCost"] = q["peritemCost"]?.DeepClone(), ["UpdatedDate"] = DateTime.Now,
            };
            return l;
        }

        /// <summary>A parts-grid row (QuickEstimateItemSelection) from a stored line, with its totals and its stock's names.</summary>
        private static JsonObject Selection(Request r, JsonObject l)
        {
            var stock = l["StockID"] == null ? null : r.List("stock").OfType<JsonObject>().FirstOrDefault(s => Store.SameKey(s["StockID"], l["StockID"].ToString()));
            string uomId = (l["UnitOfMeasureID"] ?? l["UnitofMeasureID"])?.ToString();
            var uom = uomId == null ? null : r.List("unitofmeasure").OfType<JsonObject>().FirstOrDefault(u => Store.SameKey(u["MeasureID"], uomId));
            var q = new JsonObject
            {
                ["MeasureName"] = uom?["Name"]?.DeepClone(), ["UnitofMeasureType"] = uom?["measureType"]?.DeepClone(), ["UnitofMeasureUnit"] = uom?["measureUnit"]?.DeepClone(),
                // TQuoteItemsEditId is the row's identity on the parts page (AI costing finds its row by it): a stored line's own id.
                ["OrderItemID"] = l["OrderItemID"]?.DeepClone(), ["TQuoteItemsEditId"] = l["OrderItemID"]?.DeepClone(), ["StockID"] = l["StockID"]?.DeepClone(), ["Price"] = l["ItemPrice"]?.DeepClone(),
                ["OriginalPrice"] = l["OriginalItemPrice"]?.DeepClone(), ["OverriddenPrice"] = l["PriceOverride"]?.ToString() == "true",
                ["Quantity"] = Store.Number(l["Quantity"]), ["TaxCodeID"] = l["TaxCodesID"]?.DeepClone(), ["TaxCodeValue"] = CodeRate(r, l["TaxCodesID"]?.ToString()),
                ["Description"] = l["Description"]?.DeepClone(), ["BinItemID"] = l["BinID"]?.DeepClone(), ["UnitofMeasureString"] = l["UnitOfMeasureString"]?.DeepClone(),
                ["indexPosition"] = l["ItemIndex"]?.DeepClone(), ["Cost"] = l["ItemCost"]?.DeepClone(), ["WhBinTraceableItemId"] = Store.Number(l["TraceableItemId"]),
                ["SerialNumber"] = l["SerialNumber"]?.DeepClone(), ["Barcode"] = l["Barcode"]?.DeepClone(), ["QuoteItemID"] = l["QuoteItemID"]?.DeepClone(),
                ["SupplierID"] = l["SupplierID"]?.DeepClone(), ["UnitofMeasureID"] = l["UnitOfMeasureID"]?.DeepClone(), ["PrimeCost"] = l["PrimeCost"]?.DeepClone(),
                ["ProvisionalSum"] = l["ProvisionalSum"]?.DeepClone(), ["IsTask"] = l["IsTask"]?.DeepClone(), ["AppearOnForm"] = l["AppearOnForm"]?.DeepClone(),
                ["BundleGroup"] = l["BundleGroup"]?.DeepClone(), ["BundleParent"] = l["BundleParent"]?.DeepClone(), ["TraceGroup"] = l["TraceGroup"]?.DeepClone(),
                ["TraceParent"] = l["TraceParent"]?.DeepClone(), ["OrderCatID"] = l["OrderCatID"]?.DeepClone(), ["IsQuoteRequest"] = l["IsQuoteRequest"]?.DeepClone(),
                ["WastagePercentage"] = l["WastagePercentage"]?.DeepClone(), ["includeTO"] = l["includeTO"]?.ToString() == "true", ["Discount"] = l["BunItemDiscount"]?.DeepClone(),
                ["coverage"] = l["coverage"]?.DeepClone(), ["peritemCost"] = l["perItemCost"]?.DeepClone(),
                ["totalPrice"] = Price(l), ["totalCost"] = Cost(l),
                ["StockName"] = stock?["StockName"]?.DeepClone() ?? stock?["Name"]?.DeepClone(), ["stockName"] = stock?["StockName"]?.DeepClone() ?? stock?["Name"]?.DeepClone(),
                ["stockCode"] = stock?["StockCode"]?.DeepClone(), ["stockDescription"] = stock?["Description"]?.DeepClone(),
            };
            return q;
        }
    }
}
