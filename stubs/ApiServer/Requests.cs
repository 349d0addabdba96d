// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Quote requests (part 020): an estimate's request for quotes ("jobrequest", RequestID) with its
    /// recipients ("jobrequestrec", RecID) and the estimate lines it covers ("jobrequestpart",
    /// RequestPartID). Each recipient gets the request as an estimate of its own: made in the company
    /// whose catalog the sender names (the recipient's own company when it has signed up here, else the
    /// sender's), with the sender as its customer and the requested lines copied (OriginatingOrderID =
    /// the sender's line), so it shows in that company's estimates list.
    /// </summary>
    public class Requests : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "jobrequest", "jobrequestrec", "jobrequestpart", "group" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "CreateNewQuoteRequest":
                    return Results.Json(new JsonObject
                    {
                        ["RequestID"] = 0, ["DateRequested"] = Assets.Now(), ["IsQuoteRequest"] = true, ["Cancelled"] = false,
                        ["EmailFrom"] = r.User["Email"]?.ToString(), ["JobRequests_Rec"] = new JsonArray(), ["JobRequest_Parts"] = new JsonArray(),
                    });
                case "CreateReqCSNoForms": return Results.Json(Save(r, r.Body?["requests"] as JsonObject, r.Body?["requestRec"] as JsonObject, r.Body?["reqParts"] as JsonArray, r.Body?["isFirst"]?.ToString() == "true"));
                case "UpdateReqCSNoForms": return Results.Json(Save(r, r.Body?["requests"] as JsonObject, r.Body?["requestRec"] as JsonObject, null, false));
                case "UpdateRequest": return Update(r, "jobrequest", "RequestID");
                case "GetJobRequestByIdMin":
                    var jr = Notes.Find(r, "jobrequest", "RequestID", r.Q("id"));
                    return jr == null ? Results.NotFound() : Results.Json(Full(r, jr));
                case "GetJobRequestRecByID":
                    var rec = Notes.Find(r, "jobrequestrec", "RecID", r.Q("id"));
                    return rec == null ? Results.NotFound() : Results.Json(WithRequest(r, rec));
                case "GetJobRequestByIdR": goto case "GetJobRequestByIdMin";
                case "UpdateRequestRec": return Update(r, "jobrequestrec", "RecID");
                case "SubmitRequestCrossDb": return Results.Json(Submit(r, r.Body as JsonObject));
                case "AcceptRequestCrossDb":
                case "DeclineRequestCrossDb":
                case "ReopenRequestCrossDb":
                case "SetStatusOfRequestCrossDb": return Results.Json(Answer(r, r.Body as JsonObject));
                case "OriginalCompanyCrossDb":
                    long oc2 = long.TryParse(r.Body?.ToString(), out long ocv) ? ocv : 0;
                    return Results.Json(oc2 > 0 && r.Store.Has(oc2, "company") ? r.Store.Company(oc2)?.DeepClone() : null);
                case "UpdateOrderStatusCSNoFormsForRequest":
                    // The requester's decision on the recipient's estimate (found by the recipient's catalog and the request).
                    var decided = Copy(r, r.Body?["foreigncompanyGuid"]?.ToString(), r.Body?["req"]?["RequestID"]?.ToString());
                    if (decided == null) { return Results.Json((object)null); }
                    decided["wonRequest"] = r.Body?["won"]?.ToString() == "true";
                    // A won invitation's priced lines become the requester's lines (price and cost, as the accept sets them).
                    foreach (var wp in (decided["wonRequest"]?.ToString() == "true" ? r.Body?["req"]?["JobRequest_Parts"] as JsonArray : null)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        if (r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], wp["OriginatingOrderID"]?.ToString())) is not JsonObject won) { continue; }
                        won["Quantity"] = Store.Number(wp["Quantity"]);
                        won["ItemPrice"] = Store.Number(wp["Price"]);
                        won["ItemCost"] = Store.Number(wp["Price"]);
                    }
                    r.Store.Save();
                    return Results.Json(decided.DeepClone());
                case "GetJobRequestRecinReq":
                    // The recipients of every request that covers one of the posted estimate lines.
                    var lines = (r.Body as JsonArray)?.OfType<JsonObject>().Select(q => q["OrderItemID"]?.ToString()).ToList() ?? new List<string>();
                    var requests = r.List("jobrequestpart").OfType<JsonObject>().Where(p => lines.Any(l => Store.SameKey(p["Order_ItemsID"], l)))
                        .Select(p => p["RequestID"]?.ToString()).Distinct().ToList();
                    return Results.Json(new JsonArray(r.List("jobrequestrec").OfType<JsonObject>()
                        .Where(x => requests.Any(q => Store.SameKey(x["RequestID"], q))).Select(x => (JsonNode)WithRequest(r, x)).ToArray()));
                case "DeleteReqRecCSNoForms":
                    var gone = Notes.Find(r, "jobrequestrec", "RecID", r.Body?["requestRec"]?["RecID"]?.ToString());
                    if (gone == null) { return Results.Json(false); }
                    r.List("jobrequestrec").Remove(gone);
                    if (r.Body?["lastone"]?.ToString() == "true" && Notes.Find(r, "jobrequest", "RequestID", gone["RequestID"]?.ToString()) is JsonObject last) { last["Cancelled"] = true; }
                    r.Store.Save();
                    return Results.Json(true);
                case "CreateOrderCSNoFormsForRequest": return Results.Json(MakeEstimate(r, r.Body as JsonObject));
                case "UpdateOrderCSNoFormsForRequest":
                case "SetCancelOrderCSNoFormsForRequest":
                    var made = Copy(r, r.Body?["foreigncompanyGuid"]?.ToString(), r.Body?["requests"]?["RequestID"]?.ToString() ?? r.Body?["request"]?["RequestID"]?.ToString());
                    if (made == null) { return Results.Json((object)null); }
                    if (r.Route == "SetCancelOrderCSNoFormsForRequest") { made["IsCancelled"] = true; }
                    else
                    {
                        made["Note"] = r.Body?["desc"]?.DeepClone();
                        made["RequestNotes"] = r.Body?["refer"]?.DeepClone();
                    }
                    r.Store.Save();
                    return Results.Json(made.DeepClone());
                case "SearchJobRequestDocuments":
                    string reqId = r.Body?["ParentID"]?.ToString();
                    return Results.Json(new JsonArray(r.List("document").OfType<JsonObject>().Where(d => Store.SameKey(d["RequestID"], reqId)).Select(d => d.DeepClone()).ToArray()));
                // The recipient's records as the send reads them: each answers null when there is none (the caller then makes one).
                case "GetUserByEmail":
                    var user = Accounts.Find(r.Store, r.Q("Email"));
                    return Results.Json(user == null ? null : r.Store.List((long)Store.Number(user["CompanyID"]), "profiledata").OfType<JsonObject>()
                        .FirstOrDefault(p => Store.SameKey(p["ProfileDataID"], user["ProfileDataID"]?.ToString()))?.DeepClone());
                case "GetCompanyFromProfileDataCompID":
                    long other = long.TryParse(r.Q("companyID"), out long oc) ? oc : 0;
                    return Results.Json(other > 0 && r.Store.Has(other, "company") ? r.Store.Company(other)?.DeepClone() : null);
                case "GetCustomerByEmail":
                    return Results.Json(Customers.All(r).OfType<JsonObject>().FirstOrDefault(c => string.Equals(c["BillingEmail"]?.ToString(), r.Q("email"), StringComparison.OrdinalIgnoreCase))?.DeepClone());
                case "GetContactByIdAsync" when r.Q("id") != null && Notes.Find(r, "contact", "ContactID", r.Q("id")) == null:
                    return Results.Json((object)null);
                case "CreateNewContact":
                    // A blank contact for the customer named (not stored until CreateContact).
                    return Results.Json(new JsonObject { ["ContactID"] = 0, ["CustomerID"] = r.Body?["parentID"]?.DeepClone(), ["Active"] = true });
                case "CreateCustomerPlusGroups":
                    return r.Body is JsonObject newCust ? Results.Json(Customers.Create(r, (JsonObject)newCust.DeepClone()).DeepClone()) : Results.BadRequest();
                case "GetGroupsMini":
                    return Results.Json(new JsonArray(r.List("group").Select(g => g?.DeepClone()).ToArray()));
            }
            return null;
        }

        /// <summary>The stored record of entity whose key the body carries, with the body's plain fields merged in; false when none is stored.</summary>
        private static IResult Update(Request r, string entity, string key)
        {
            var stored = Notes.Find(r, entity, key, r.Body?[key]?.ToString());
            if (stored == null) { return Results.Json(false); }
            Merge(stored, r.Body as JsonObject);
            r.Store.Save();
            return Results.Json(true);
        }

        private static void Merge(JsonObject into, JsonObject from)
        {
            foreach (var p in from?.ToList() ?? new List<KeyValuePair<string, JsonNode>>())
            {
                if (p.Value is JsonArray || p.Value is JsonObject) { continue; }
                into[p.Key] = p.Value?.DeepClone();
            }
        }

        private static JsonObject Add(Request r, string entity, string key, JsonObject item)
        {
            item[key] = 0;
            r.Store.AssignKey(r.CompanyId, entity, key, item);
            r.List(entity).Add(item);
            return item;
        }

        /// <summary>Stores the request (new when it has no key), one recipient, and the lines it covers.</summary>
        private static JsonObject Save(Request r, JsonObject posted, JsonObject recipient, JsonArray parts, bool isFirst)
        {
            if (posted == null) { return null; }
            var request = Notes.Find(r, "jobrequest", "RequestID", posted["RequestID"]?.ToString());
            if (request == null || isFirst && posted["RequestID"]?.ToString() == "0")
            {
                request = new JsonObject();
                Merge(request, posted);
                request["DateRequested"] ??= Assets.Now();
                Add(r, "jobrequest", "RequestID", request);
            }
            else { Merge(request, posted); }
            request["LastUpdatedBy"] = r.User["Email"]?.ToString();
            string id = request["RequestID"].ToString();
            if (recipient != null)
            {
                var rec = Notes.Find(r, "jobrequestrec", "RecID", recipient["RecID"]?.ToString());
                if (rec == null) { rec = new JsonObject(); Merge(rec, recipient); Add(r, "jobrequestrec", "RecID", rec); }
                else { Merge(rec, recipient); }
                rec["RequestID"] = long.Parse(id);
                rec.Remove("Request");
            }
            foreach (var p in parts?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                if (r.List("jobrequestpart").OfType<JsonObject>().Any(x => Store.SameKey(x["RequestID"], id) && Store.SameKey(x["Order_ItemsID"], p["Order_ItemsID"]?.ToString()))) { continue; }
                var part = new JsonObject();
                Merge(part, p);
                part["RequestID"] = long.Parse(id);
                Add(r, "jobrequestpart", "RequestPartID", part);
            }
            r.Store.Save();
            return Full(r, request);
        }

        private static JsonObject Full(Request r, JsonObject request)
        {
            var o = (JsonObject)request.DeepClone();
            string id = request["RequestID"]?.ToString();
            o["JobRequests_Rec"] = new JsonArray(r.List("jobrequestrec").OfType<JsonObject>().Where(x => Store.SameKey(x["RequestID"], id)).Select(x => x.DeepClone()).ToArray());
            o["JobRequest_Parts"] = new JsonArray(r.List("jobrequestpart").OfType<JsonObject>().Where(x => Store.SameKey(x["RequestID"], id) && x["RequestRecID"] == null).Select(x => x.DeepClone()).ToArray());
            return o;
        }

        private static JsonObject WithRequest(Request r, JsonObject rec)
        {
            var o = (JsonObject)rec.DeepClone();
            var request = Notes.Find(r, "jobrequest", "RequestID", rec["RequestID"]?.ToString());
            if (request != null) { o["Request"] = request.DeepClone(); }
            o["JobRequest_Parts"] = new JsonArray(r.List("jobrequestpart").OfType<JsonObject>().Where(x => Store.SameKey(x["RequestRecID"], rec["RecID"]?.ToString())).Select(x => x.DeepClone()).ToArray());
            return o;
        }

        /// <summary>The company the request goes to: the one whose catalog the sender named, else the sender's own.</summary>
        private static long Recipient(Request r, string catalog) => Staging.ByCatalog(r.Store, catalog) is long c && c > 0 ? c : r.CompanyId;

        /// <summary>The estimate a request made for a recipient (found by the request it came from).</summary>
        private static JsonObject Copy(Request r, string catalog, string requestId)
        {
            long company = Recipient(r, catalog);
            return r.Store.List(company, "order").OfType<JsonObject>().LastOrDefault(o => o["isRequest"]?.ToString() == "true"
                && Store.SameKey(o["RequesterCompanyID"], r.CompanyId.ToString()) && (requestId == null || Store.SameKey(o["RequestID"], requestId) || o["RequestID"] == null));
        }

        /// <summary>
        /// A recipient submits its estimate (submitCrossDbReq, sent from the recipient's company): in the requester's
        /// company (compID) its invitation (the request covering the recipient line's OriginatingOrderID, sent to this
        /// company's catalog) is marked Submitted and gets the priced lines (RequestRecID, OriginatingOrderID = the
        /// requester's line). Answers the requester's order, the selling total and the invitation (orderID -1 when none).
        /// </summary>
        /// <summary>
        /// The recipient's invitation in the requester's company (compID): the request covering the recipient line's
        /// OriginatingOrderID (originatingorderitemID), sent to this company's catalog. Null when there is none.
        /// </summary>
        private static JsonObject Invitation(Request r, JsonObject q, out long requester, out JsonObject request)
        {
            request = null;
            requester = long.TryParse(q?["compID"]?.ToString(), out long c) ? c : 0;
            if (requester <= 0 || !r.Store.Has(requester, "company")) { return null; }
            var mine = r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], q["originatingorderitemID"]?.ToString()));
            var parts = r.Store.List(requester, "jobrequestpart").OfType<JsonObject>().Where(p => p["RequestRecID"] == null && Store.SameKey(p["Order_ItemsID"], mine?["OriginatingOrderID"]?.ToString())).ToList();
            string catalog = r.Store.Company(r.CompanyId)?["CompanyCatalog"]?.ToString();
            var rec = r.Store.List(requester, "jobrequestrec").OfType<JsonObject>().LastOrDefault(x => parts.Any(p => Store.SameKey(x["RequestID"], p["RequestID"]?.ToString()))
                && string.Equals(x["QRIdentifiter"]?.ToString()?.Replace("-", ""), catalog?.Replace("-", ""), StringComparison.OrdinalIgnoreCase));
            request = rec == null ? null : r.Store.List(requester, "jobrequest").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["RequestID"], rec["RequestID"]?.ToString()));
            return request == null ? null : rec;
        }

        /// <summary>
        /// The recipient opens, accepts, declines or reopens (setStatusOfRequestCrossData / acceptCrossDbReq /
        /// declineCrossDbReqReq / reopenCrossDbReq): its invitation is marked Opened, Accepted or Declined (with the
        /// notes), or no longer Submitted (its priced lines go).
        /// Answers the requester's order ID (-1 when no invitation matches).
        /// </summary>
        private static long Answer(Request r, JsonObject q)
        {
            var rec = Invitation(r, q, out long requester, out JsonObject request);
            if (rec == null) { return -1; }
            if (r.Route == "SetStatusOfRequestCrossDb") { rec["Opened"] = true; rec["DateOpened"] ??= Assets.Now(); }
            else if (r.Route == "AcceptRequestCrossDb") { rec["Accepted"] = true; rec["AcceptedDate"] = Assets.Now(); }
            else if (r.Route == "DeclineRequestCrossDb") { rec["Declined"] = true; rec["DateDeclined"] = Assets.Now(); rec["RequestNotes"] = q["reqNotes"]?.DeepClone(); }
            else
            {
                rec["Submitted"] = false;
                DropPricedLines(r, requester, rec);
            }
            r.Store.Save();
            return (long)Store.Number(request["OrderID"]);
        }

        /// <summary>Drops the invitation's priced lines from the requester's request lines, and answers those lines.</summary>
        private static JsonArray DropPricedLines(Request r, long requester, JsonObject rec)
        {
            var parts = r.Store.List(requester, "jobrequestpart");
            foreach (var old in parts.OfType<JsonObject>().Where(p => Store.SameKey(p["RequestRecID"], rec["RecID"]?.ToString())).ToList()) { parts.Remove(old); }
            return parts;
        }

        private static JsonObject Submit(Request r, JsonObject q)
        {
            var none = new JsonObject { ["orderID"] = -1, ["totaltoRet"] = q?["SellingTotal"]?.DeepClone(), ["recID"] = 0 };
            var rec = Invitation(r, q, out long requester, out JsonObject request);
            if (rec == null) { return none; }
            rec["Submitted"] = true;
            rec["DateSubmitted"] = Assets.Now();
            rec["RequestNotes"] = q["reqNotes"]?.DeepClone();
            var parts = DropPricedLines(r, requester, rec);
            foreach (var e in (q["qes"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var line = r.List("orderitem").OfType<JsonObject>().FirstOrDefault(l => Store.SameKey(l["OrderItemID"], e["OrderItemID"]?.ToString()));
                if (line?["OriginatingOrderID"] == null) { continue; }
                decimal qty = Store.Number(e["Quantity"]), price = Store.Number(e["Price"]);
                var p = new JsonObject
                {
                    ["RequestPartID"] = 0, ["RequestID"] = rec["RequestID"]?.DeepClone(), ["RequestRecID"] = rec["RecID"]?.DeepClone(), ["Details"] = e["Description"]?.DeepClone(),
                    ["Order_ItemsID"] = line["OriginatingOrderID"].DeepClone(), ["OriginatingOrderID"] = line["OriginatingOrderID"].DeepClone(),
                    ["Quantity"] = qty, ["Price"] = price, ["TotalPrice"] = qty * price,
                };
                r.Store.AssignKey(requester, "jobrequestpart", "RequestPartID", p);
                parts.Add(p);
            }
            r.Store.Save();
            return new JsonObject { ["orderID"] = request["OrderID"]?.DeepClone(), ["totaltoRet"] = q["SellingTotal"]?.DeepClone(), ["recID"] = rec["RecID"]?.DeepClone() };
        }

        /// <summary>The recipient's category (trade) for a requested line's: made once per estimate, named as the sender's.</summary>
        private static JsonNode Category(Request r, long company, JsonObject order, string senderCat)
        {
            var from = r.List("ordercat").OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["OrderCatID"], senderCat));
            if (from == null) { return null; }
            var cats = r.Store.List(company, "ordercat");
            var cat = cats.OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["OrderID"], order["OrderID"]?.ToString()) && Store.SameKey(c["FromCatID"], senderCat));
            if (cat == null)
            {
                cat = new JsonObject { ["Name"] = from["Name"]?.DeepClone(), ["DisplayOrder"] = from["DisplayOrder"]?.DeepClone(), ["OrderID"] = order["OrderID"]?.DeepClone(), ["FromCatID"] = from["OrderCatID"]?.DeepClone(), ["OrderCatID"] = 0 };
                r.Store.AssignKey(company, "ordercat", "OrderCatID", cat);
                cats.Add(cat);
            }
            return cat["OrderCatID"].DeepClone();
        }

        /// <summary>The recipient's estimate: the sender as its customer, the requested lines copied (with their trades).</summary>
        private static JsonObject MakeEstimate(Request r, JsonObject args)
        {
            if (args?["order"] is not JsonObject sent) { return null; }
            long company = Recipient(r, args["foreigncompanyGuid"]?.ToString());
            var store = r.Store;
            var customers = store.List(company, "customer");
            var posted = args["cust"] as JsonObject ?? new JsonObject();
            var cust = customers.OfType<JsonObject>().FirstOrDefault(c => Store.SameKey(c["CallingCatalog"], posted["CallingCatalog"]?.ToString()) && posted["CallingCatalog"] != null);
            if (cust == null)
            {
                cust = new JsonObject();
                Merge(cust, posted);
                cust["CustomerID"] = 0;
                store.KeyOf("customer", cust);
                store.AssignKey(company, "customer", "CustomerID", cust);
                customers.Add(cust);
            }
            var order = new JsonObject
            {
                ["OrderID"] = 0, ["CustomerID"] = cust["CustomerID"]?.DeepClone(), ["OrderName"] = sent["OrderName"]?.DeepClone(),
                ["Note"] = args["desc"]?.DeepClone(), ["RequestNotes"] = args["refer"]?.DeepClone(), ["OrderDate"] = sent["OrderDate"]?.DeepClone() ?? Assets.Now(),
                ["isRequest"] = true, ["RequesterCompanyID"] = r.CompanyId, ["PostalName"] = cust["CustomerName"]?.DeepClone(),
            };
            store.KeyOf("order", order);
            store.AssignKey(company, "order", "OrderID", order);
            store.List(company, "order").Add(order);
            var wanted = (args["qeisel"] as JsonArray)?.OfType<JsonObject>().Select(q => q["OrderItemID"]?.ToString()).ToList() ?? new List<string>();
            var items = new JsonArray();
            foreach (var line in r.List("orderitem").OfType<JsonObject>().Where(l => wanted.Any(w => Store.SameKey(l["OrderItemID"], w))).ToList())
            {
                var copy = new JsonObject();
                foreach (var p in line.Where(p => p.Value is not JsonObject && p.Value is not JsonArray)) { copy[p.Key] = p.Value?.DeepClone(); }
                copy["OriginatingOrderID"] = line["OrderItemID"]?.DeepClone();
                copy["OrderID"] = order["OrderID"].DeepClone();
                copy["OrderItemID"] = 0;
                copy["OrderCatID"] = Category(r, company, order, line["OrderCatID"]?.ToString());
                store.KeyOf("orderitem", copy);
                store.AssignKey(company, "orderitem", "OrderItemID", copy);
                store.List(company, "orderitem").Add(copy);
                items.Add(copy.DeepClone());
            }
            store.Save();
            var answer = (JsonObject)order.DeepClone();
            answer["Orders_Items"] = items;
            return answer;
        }
    }
}
