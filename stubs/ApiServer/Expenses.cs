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
    /// Expenses (022's ExpensesList): the list with its views (0 all, 1 unpaid, 2 paid, 100 deleted),
    /// counts, a new record, add, update, delete (marked inactive) and undelete.
    /// </summary>
    public class Expenses : IRoutes
    {
        public IResult Handle(Request r)
        {
            var list = r.List(Expense);
            switch (r.Route)
            {
                case "GetExpenses":
                case "GetRecentExpenses":
                    return Search(r, r.Route == "GetRecentExpenses");
                case "GetExpensesCount":
                    // The body is the wanted Paid state (null: all).
                    string paid = S(r.Body);
                    return Results.Json(Live(r).Count(e => paid == null || B(e["Paid"]) == (paid == "true")));
                case "GetInactiveExpensesCount": return Results.Json(list.OfType<JsonObject>().Count(e => B(e["InActive"])));
                case "CreateNewExpense":
                    return Results.Json(new JsonObject
                    {
                        ["ExpenseID"] = 0, ["DateAdded"] = DateTime.Now, ["AddedBy"] = S(r.User["Email"]), ["Username"] = S(r.User["DisplayName"]),
                        ["UserID"] = S(r.User["UserID"]), ["Cost"] = 0, ["Quantity"] = 1, ["Paid"] = false, ["InActive"] = false,
                    });
                case "AddExpenses":
                    if (r.Body is not JsonObject add) { return Results.Json(false); }
                    var e = (JsonObject)add.DeepClone();
                    e.Remove("ActivityItem");
                    e["ExpenseID"] = 0;
                    r.Store.AssignKey(r.CompanyId, Expense, "ExpenseID", e);
                    e["DateAdded"] ??= DateTime.Now;
                    e["InActive"] = false;
                    list.Add(e);
                    r.Store.Save();
                    return Results.Json(true);
                case "UpdateExpenses":
                    var upd = r.Body as JsonObject;
                    var found = Find(r, upd?["ExpenseID"]);
                    if (found == null) { return Results.Json(false); }
                    foreach (var p in upd.ToList()) { if (p.Key != "ExpenseID" && p.Key != "ActivityItem" && p.Key != "HierarchyCompanyLookup") { found[p.Key] = p.Value?.DeepClone(); } }
                    r.Store.Save();
                    return Results.Json(true);
                case "DeleteExpense":
                    var one = Find(r, r.Body);
                    if (one != null) { one["InActive"] = true; r.Store.Save(); }
                    return Results.Json(one?.DeepClone());
                case "DeleteExpenses":
                case "UnDeleteExpenses":
                    var hit = (r.Body as JsonArray ?? new JsonArray()).Select(x => Find(r, x is JsonObject o ? o["ExpenseID"] : x)).Where(x => x != null).ToList();
                    foreach (var h in hit) { h["InActive"] = r.Route == "DeleteExpenses"; }
                    r.Store.Save();
                    return r.Route == "DeleteExpenses" ? Results.Json(JobData.Array(hit)) : Results.Json(hit.Count > 0);
            }
            return null;
        }

        private static JsonObject Find(Request r, JsonNode id) =>
            r.List(Expense).OfType<JsonObject>().FirstOrDefault(e => S(e["ExpenseID"]) == S(id));

        private static IEnumerable<JsonObject> Live(Request r) => r.List(Expense).OfType<JsonObject>().Where(e => !B(e["InActive"]));

        private static IResult Search(Request r, bool recent)
        {
            var b = r.Body as JsonObject ?? new JsonObject();
            int mode = (int)L(b["searchMode"]);
            string text = S(b["searchText"])?.Trim();
            var from = Date(b["fromDate"]);
            var to = Date(b["toDate"]);
            var rows = r.List(Expense).OfType<JsonObject>()
                .Where(e => mode == 100 ? B(e["InActive"]) : !B(e["InActive"]))
                .Where(e => mode != 1 || !B(e["Paid"]))
                .Where(e => mode != 2 || B(e["Paid"]))
                .Where(e => !recent || Date(e["DateAdded"]) > DateTime.Now.AddDays(-7))
                .Where(e => string.IsNullOrEmpty(text) || new[] { "Description", "Reference", "Username", "PaidBy" }.Any(k => S(e[k])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true))
                .Where(e => from == null || Date(e["DateAdded"]) >= from)
                .Where(e => to == null || Date(e["DateAdded"]) <= to)
                .OrderByDescending(e => L(e["ExpenseID"])).ToList();
            int max = (int)L(b["MaxResults"]);
            int page = Math.Max(1, (int)L(b["pageNumber"]));
            var shown = max > 0 ? rows.Skip((page - 1) * max).Take(max) : rows;
            return Results.Json(new JsonObject { ["expns"] = JobData.Array(shown), ["PageN"] = rows.Count });
        }
    }
}
