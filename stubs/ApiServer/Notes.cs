// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Notes and call history (HistoryNotes, entity "historynote") of customers, contacts, stock, assets, jobs,
    /// estimates, invoices and users: NoteCreate's AddCCXNoteHistory / updateNote, the notes and calls pages'
    /// Search*Notes / Search*History, DeleteHistoryNote; and the change log's SearchGenericHistory (newest first) / DeleteChangeLog,
    /// whose entries the store writes as each audited record is saved (Store.Audit).
    /// </summary>
    public class Notes : IRoutes
    {
        /// <summary>NoteCreate's parentType → the HistoryNotes link field.</summary>
        private static readonly Dictionary<string, string> Links = new()
        {
            ["Customers_Contacts"] = "ContactID", ["Stock"] = "StockID", ["Customers"] = "CustomerID", ["Assets"] = "AssetID",
            ["Jobs"] = "ActivityItemID", ["Order"] = "OrderID", ["Sales_Invoices"] = "Sales_InvoiceID", ["ProfileData"] = "UserID",
        };

        /// <summary>The search routes' middle word → link field.</summary>
        private static readonly Dictionary<string, string> Searches = new()
        {
            ["Contact"] = "ContactID", ["Stock"] = "StockID", ["Customer"] = "CustomerID", ["Asset"] = "AssetID", ["Job"] = "ActivityItemID",
            ["Order"] = "OrderID", ["Invoice"] = "Sales_InvoiceID", ["User"] = "UserID",
        };

        public IEnumerable<string> Entities => new[] { "historynote", "changelog" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "AddCCXNoteHistory":
                    string type = r.Body?["parentType"]?.ToString();
                    if (type == null || !Links.TryGetValue(type, out var link)) { return Results.Json(false); }
                    string parent = r.Body["parentID"]?.ToString();
                    var note = new JsonObject
                    {
                        ["HistoryNoteID"] = 0, ["IsNote"] = r.Body["isNote"]?.ToString() != "false",
                        [link] = long.TryParse(parent, out long n) ? JsonValue.Create(n) : JsonValue.Create(parent),
                        ["DateAdded"] = DateTime.Now, ["AddedBy"] = r.Body["addedBy"]?.ToString(), ["Description"] = r.Body["description"]?.ToString(),
                        ["Subject"] = r.Body["subject"]?.ToString(),
                    };
                    r.Store.KeyOf("historynote", note);
                    r.Store.AssignKey(r.CompanyId, "historynote", "HistoryNoteID", note);
                    r.List("historynote").Add(note);
                    r.Store.Save();
                    return Results.Json(true);
                case "updateNote":
                    var stored = Find(r, "historynote", "HistoryNoteID", r.Body?["HistoryNoteID"]?.ToString());
                    if (stored == null) { return Results.Json(false); }
                    foreach (var f in new[] { "Subject", "Description", "VisibleInPortal", "Rating", "InActive" })
                    {
                        if (r.Body is JsonObject b && b.ContainsKey(f)) { stored[f] = b[f]?.DeepClone(); }
                    }
                    stored["ModifiedDate"] = DateTime.Now;
                    r.Store.Save();
                    return Results.Json(true);
                case "DeleteHistoryNote":
                    return Results.Json(Remove(r, "historynote", "HistoryNoteID", r.Body?["HistoryNoteID"]?.ToString()));
                case "SearchGenericHistory":
                    var logs = r.List("changelog").OfType<JsonObject>()
                        .Where(c => Store.SameKey(c["EntityID"], r.Body?["ParentID"]?.ToString()) && (r.Body?["objectTypetext"] == null || Store.SameKey(c["Table"], r.Body["objectTypetext"].ToString())))
                        .Where(c => InRange(r.Body, c["Date"]) && Matches(r.Body, c, "ChangedValues", "UserName")).OrderByDescending(c => JobData.Date(c["Date"]));
                    return Results.Json(new JsonArray(logs.Take(Max(r.Body)).Select(c => c.DeepClone()).ToArray()));
                case "DeleteChangeLog":
                    return Results.Json(Remove(r, "changelog", "Id", r.Body?["Id"]?.ToString()));
            }
            // Search<X>Notes (notes) and Search<X>History (calls: history entries that are not notes).
            bool notes = r.Route.EndsWith("Notes");
            if (r.Route.StartsWith("Search") && (notes || r.Route.EndsWith("History"))
                && Searches.TryGetValue(r.Route[6..^(notes ? 5 : 7)], out var field))
            {
                string parent = r.Body?["ParentID"]?.ToString();
                var rows = r.List("historynote").OfType<JsonObject>()
                    .Where(h => Store.SameKey(h[field], parent) && (h["IsNote"]?.ToString() == "true") == notes)
                    .Where(h => InRange(r.Body, h["DateAdded"]) && Matches(r.Body, h, "Subject", "Description", "AddedBy"))
                    .OrderByDescending(h => JobData.Date(h["DateAdded"]));
                return Results.Json(new JsonArray(rows.Take(Max(r.Body)).Select(h => h.DeepClone()).ToArray()));
            }
            return null;
        }

        /// <summary>The record of an entity whose key is id (null when none, or no id).</summary>
        public static JsonObject Find(Request r, string entity, string key, string id) =>
            id == null ? null : r.List(entity).OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x[key], id));

        private static bool Remove(Request r, string entity, string key, string id)
        {
            var found = Find(r, entity, key, id);
            if (found == null) { return false; }
            r.List(entity).Remove(found);
            r.Store.Save();
            return true;
        }

        private static int Max(JsonNode body) => int.TryParse(body?["MaxResults"]?.ToString(), out int m) && m > 0 ? m : int.MaxValue;

        /// <summary>The search's date range (fromDate..toDate, whole days), when it sends one.</summary>
        public static bool InRange(JsonNode body, JsonNode date)
        {
            if (date == null) { return true; }
            var d = JobData.Date(date);
            if (JobData.Date(body?["fromDate"]) is DateTime from && d < from.Date) { return false; }
            if (JobData.Date(body?["toDate"]) is DateTime to && d >= to.Date.AddDays(1)) { return false; }
            return true;
        }

        /// <summary>The search text (SearchText), when sent, found in one of the fields (any case).</summary>
        public static bool Matches(JsonNode body, JsonObject row, params string[] fields)
        {
            return Search.Has(row, (body?["SearchText"] ?? body?["searchText"])?.ToString(), fields);
        }
    }
}
