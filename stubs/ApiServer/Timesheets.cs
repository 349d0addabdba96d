// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Timesheets (Activities_Items_Timesheet, kept as the "timesheet" records): the time clock card (023),
    /// the timesheets list (021) and a job's timesheets (022). Also the company's time charge visibility
    /// (made at registration), and the card's job look-ups.
    /// </summary>
    public class Timesheets : IRoutes
    {
        /// <summary>A row's time bands.</summary>
        private static readonly string[] Bands = { "ActualDuration", "Overtime", "DoubleTime", "TravelTime", "BreakTime", "Time1_25", "Time1_5", "Time1_75", "Time2_0", "Time2_25", "Time2_5" };

        public IEnumerable<string> Entities => new[] { "timesheet" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetTimeChargeVis": return Results.Json(r.List("timechargevi").FirstOrDefault()?.DeepClone());
                case "SaveTimeChargeVis":
                    if (r.List("timechargevi").FirstOrDefault() is not JsonObject vis || r.Body is not JsonObject posted) { return Results.Json(false); }
                    foreach (var p in posted.Where(p => p.Key.EndsWith("Vis"))) { vis[p.Key] = p.Value?.DeepClone(); }
                    r.Store.Save();
                    return Results.Json(true);

                case "CreateNewTimesheet":
                    // A blank row with its own key, stored when it is added.
                    return Results.Json(new JsonObject { ["TimesheetItemId"] = NewId(r), ["CreatedDate"] = DateTime.UtcNow, ["UserID"] = r.User["UserID"]?.DeepClone() });
                case "AddTimesheets":
                case "UpdateTimesheets":
                    var rows = r.Body is JsonArray a ? a.OfType<JsonObject>().ToList() : r.Body is JsonObject o ? new List<JsonObject> { o } : new List<JsonObject>();
                    if (rows.Count == 0) { return Results.Json(false); }
                    foreach (var row in rows) { Keep(r, row); }
                    r.Store.Save();
                    return Results.Json(true);

                case "GetTimesheetTimeDay":
                case "GetTimesheetTimeWeek":
                    var today = DateOnly.FromDateTime(DateTime.Now);
                    var from = r.Route.EndsWith("Day") ? today : today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                    var total = TimeSpan.Zero;
                    foreach (var ts in r.List("timesheet").OfType<JsonObject>().Where(t => Store.SameKey(t["UserID"], r.User["UserID"]?.ToString())))
                    {
                        if (DateOnly.TryParse(ts["TimesheetItemDate"]?.ToString(), out var d) && d >= from && d <= today) { total += Duration(ts); }
                    }
                    return Results.Json(total);

                case "getSingleJobMini":
                case "getSingleJobMiniNA":
                    var job = Find(r, "id", "ActivityItemID", "activityitem");
                    if (job is not JsonObject j) { return (IResult)job; }
                    return Results.Json(new JsonObject { ["ActivityItemID"] = j["ActivityItemID"]?.DeepClone(), ["ActivityItemName"] = j["ActivityItemName"]?.DeepClone() });

            }
            return null;
        }

        /// <summary>Adds a row or merges it into the stored one with its key.</summary>
        internal static void Keep(Request r, JsonObject posted)
        {
            var list = r.List("timesheet");
            var row = (JsonObject)posted.DeepClone();
            // Not kept: the linked records, and the totals the model works out from the row itself.
            foreach (var nav in new[] { "ActivityItem", "Customer", "ItemAssociation", "JobAsset", "Supplier", "ToDoListItem", "RealJob", "HierarchyCompanyLookup" }) { row.Remove(nav); }
            // Nor the rates' aliases (NormalLabourCharge2, ChargeRate1_252...): read back, a stale alias would overwrite its rate.
            foreach (var calc in row.Select(p => p.Key).Where(k => k.EndsWith("Calculated") || k.EndsWith("CalculatedCost") || k == "CalculatedTotal" || k.EndsWith("Charge2") || (k.StartsWith("ChargeRate") && k.EndsWith("2"))).ToList()) { row.Remove(calc); }
            string id = row["TimesheetItemId"]?.ToString();
            var existing = id == null || id == "0" ? null : list.OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["TimesheetItemId"], id));
            row["UpdatedDate"] ??= DateTime.UtcNow;
            if (existing != null)
            {
                foreach (var p in row.ToList()) { existing[p.Key] = p.Value?.DeepClone(); }
                return;
            }
            if (id == null || id == "0") { row["TimesheetItemId"] = NewId(r); }
            row["CreatedDate"] ??= DateTime.UtcNow;
            row["UserID"] ??= r.User["UserID"]?.DeepClone();
            list.Add(row);
        }

        /// <summary>A key no stored or handed-out row has (handed out by CreateNewTimesheet before the row is added).</summary>
        private static long NewId(Request r)
        {
            long max = r.List("timesheet").OfType<JsonObject>().Select(x => long.TryParse(x["TimesheetItemId"]?.ToString(), out long n) ? n : 0).DefaultIfEmpty(0).Max();
            long id;
            do { id = r.Store.Next("timesheet:" + r.CompanyId); } while (id <= max);
            return id;
        }

        /// <summary>The time of all the row's time bands.</summary>
        public static TimeSpan Duration(JsonObject ts)
        {
            var total = TimeSpan.Zero;
            foreach (var b in Bands)
            {
                if (TimeOnly.TryParse(ts[b]?.ToString(), System.Globalization.CultureInfo.InvariantCulture, out var t)) { total += t.ToTimeSpan(); }
            }
            return total;
        }

        /// <summary>A record by the key in a query parameter: the record, or 400 without the key, or 404.</summary>
        private static object Find(Request r, string param, string key, params string[] lists)
        {
            string id = r.Q(param);
            if (id == null) { return Results.BadRequest(); }
            return lists.SelectMany(l => r.List(l).OfType<JsonObject>()).FirstOrDefault(x => Store.SameKey(x[key], id)) ?? (object)Results.NotFound();
        }
    }
}
