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
    /// (made at registration), the card's job and task look-ups, and the rate and cost passes that copy
    /// the user's stored charge rates and cost rates onto each row's filled time bands.
    /// </summary>
    public class Timesheets : IRoutes
    {
        /// <summary>The time bands of a row, with the charge-rate and cost-rate fields that price them (row, then ProfileData).</summary>
        private static readonly (string Band, string Charge, string Cost, string ProfileCharge, string ProfileCost)[] Bands =
        {
            ("ActualDuration", "NormalLabourCharge", "NormalLabourChargeCost", "NormalLabourCharge", "NormalLabourChargeCost"),
            ("Overtime", "OutOfHoursLabourCharge", "OutOfHoursLabourChargeCost", "OutOfHoursLabourCharge", "OutOfHoursLabourChargeCost"),
            ("DoubleTime", "CalloutCharge", "CalloutChargeCost", "CalloutCharge", "CalloutChargeCost"),
            ("TravelTime", "TravelCharge", "TravelChargeCost", "TravelCharge", "TravelChargeCost"),
            ("BreakTime", "BreakCharge", "BreakChargeCost", "BreakChargeRate", "BreakChargeCost"),
            ("Time1_25", "ChargeRate1_25", "ChargeCost1_25", "ChargeRate1_25", "ChargeCost1_25"),
            ("Time1_5", "ChargeRate1_5", "ChargeCost1_5", "ChargeRate1_5", "ChargeCost1_5"),
            ("Time1_75", "ChargeRate1_75", "ChargeCost1_75", "ChargeRate1_75", "ChargeCost1_75"),
            ("Time2_0", "ChargeRate2_0", "ChargeCost2_0", "ChargeRate2_0", "ChargeCost2_0"),
            ("Time2_25", "ChargeRate2_25", "ChargeCost2_25", "ChargeRate2_25", "ChargeCost2_25"),
            ("Time2_5", "ChargeRate2_5", "ChargeCost2_5", "ChargeRate2_5", "ChargeCost2_5"),
            ("Miles", "MilesCharge", "MilesChargeCost", "MilesCharge", "MilesChargeCost"),
            ("KM", "KmCharge", "KmChargeCost", "KmCharge", "KmChargeCost"),
        };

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
                    var job = Find(r, "id", "ActivityItemID", "activityitem");
                    if (job is not JsonObject j) { return (IResult)job; }
                    return Results.Json(new JsonObject { ["ActivityItemID"] = j["ActivityItemID"]?.DeepClone(), ["ActivityItemName"] = j["ActivityItemName"]?.DeepClone() });
                case "getSingleTask":
                    var task = Find(r, "id", "ToDoListItemId", "todoitem", "todolistitem");
                    return task is JsonObject t2 ? Results.Json(t2.DeepClone()) : (IResult)task;
                case "GetActivityItemByIdForTSCalc":
                    var item = Find(r, "id", "ActivityItemID", "activityitem");
                    if (item is not JsonObject ai) { return (IResult)item; }
                    var full = (JsonObject)ai.DeepClone();
                    full["Activities_Items_Timesheet"] = new JsonArray(r.List("timesheet").OfType<JsonObject>()
                        .Where(x => Store.SameKey(x["ActivityItemId"], ai["ActivityItemID"]?.ToString())).Select(x => x.DeepClone()).ToArray());
                    return Results.Json(full);

                case "UpdateChargeRatesOfJobByType":
                case "UpdateChargeCostOfJobByType":
                    return Price(r, r.Route == "UpdateChargeRatesOfJobByType");
            }
            return null;
        }

        /// <summary>Adds a row or merges it into the stored one with its key.</summary>
        private static void Keep(Request r, JsonObject posted)
        {
            var list = r.List("timesheet");
            var row = (JsonObject)posted.DeepClone();
            foreach (var nav in new[] { "ActivityItem", "Customer", "ItemAssociation", "JobAsset", "Supplier", "ToDoListItem", "RealJob", "HierarchyCompanyLookup" }) { row.Remove(nav); }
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

        /// <summary>The time of all the row's time bands (miles and km are distances, not time).</summary>
        public static TimeSpan Duration(JsonObject ts)
        {
            var total = TimeSpan.Zero;
            foreach (var b in Bands.Take(11))
            {
                if (TimeOnly.TryParse(ts[b.Band]?.ToString(), System.Globalization.CultureInfo.InvariantCulture, out var t)) { total += t.ToTimeSpan(); }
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

        /// <summary>
        /// UpdateChargeRatesOfJobByType / UpdateChargeCostOfJobByType: the rows sent in ts, or those of the job sent
        /// in act, each get the charge rates (or cost rates) of their user (otherUserId, else the row's UserID, else
        /// the caller) on the bands they fill; the others stay empty. Answers {act, ts} with the priced rows.
        /// </summary>
        private static IResult Price(Request r, bool charge)
        {
            var act = r.Body?["act"] as JsonObject;
            var rows = (r.Body?["ts"] as JsonArray ?? act?["Activities_Items_Timesheet"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            string other = r.Body?["otherUserId"]?.ToString();
            var priced = new JsonArray();
            foreach (var row in rows)
            {
                var copy = (JsonObject)row.DeepClone();
                var profile = Profile(r, other ?? row["UserID"]?.ToString() ?? r.User["UserID"]?.ToString());
                foreach (var b in Bands)
                {
                    bool filled = copy[b.Band] != null;
                    copy[charge ? b.Charge : b.Cost] = filled ? profile?[charge ? b.ProfileCharge : b.ProfileCost]?.DeepClone() : null;
                }
                priced.Add(copy);
            }
            return Results.Json(new JsonObject { ["act"] = act?.DeepClone(), ["ts"] = priced });
        }

        private static JsonObject Profile(Request r, string userId)
        {
            var account = r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => Store.SameKey(u["UserID"], userId) && Store.SameKey(u["CompanyID"], r.CompanyId.ToString()));
            return account == null ? null : r.List("profiledata").OfType<JsonObject>().FirstOrDefault(p => Store.SameKey(p["ProfileDataID"], account["ProfileDataID"]?.ToString()));
        }
    }
}
