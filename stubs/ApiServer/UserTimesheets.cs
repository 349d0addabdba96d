// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The timesheets list page (021): its search, its two quick-view counts and its delete, over the
    /// timesheet records that AddTimesheets/UpdateTimesheets keep ("timesheet", key TimesheetItemId).
    /// "Recently added" is a timesheet saved in the last 7 days. A listed row carries its job's name.
    /// </summary>
    public class UserTimesheets : IRoutes
    {
        public const string List = "timesheet";
        private const string Key = "TimesheetItemId";

        public IEnumerable<string> Entities => new[] { List };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetTimesheetCount": return Results.Json(All(r).Count);
                case "GetRecentTimesheetCount": return Results.Json(All(r).Count(Recent));
                case "SearchAllTimesheetItems": return Results.Json(Search(r, r.Body));
                case "DeleteTimesheets":
                    var ids = ((r.Body as JsonArray) ?? new JsonArray(r.Body?.DeepClone())).Select(t => (t as JsonObject)?[Key]?.ToString() ?? t?.ToString()).ToList();
                    var list = r.Store.List(r.CompanyId, List);
                    var gone = list.OfType<JsonObject>().Where(t => ids.Any(id => Store.SameKey(t[Key], id))).ToList();
                    foreach (var t in gone) { list.Remove(t); }
                    r.Store.Save();
                    return Results.Json(gone.Count > 0);
            }
            return null;
        }

        private static List<JsonObject> All(Request r) => r.List(List).OfType<JsonObject>().ToList();

        private static bool Recent(JsonObject t) => JobData.Date(t["UpdatedDate"]) > DateTime.UtcNow.AddDays(-7);

        /// <summary>searchTimesheetsData → searchTimesheetsDataRet: by quick view (1 recent), user, job, dates and text, a page at a time.</summary>
        private static JsonObject Search(Request r, JsonNode q)
        {
            IEnumerable<JsonObject> list = All(r);
            if (q?["searchMode"]?.ToString() == "1") { list = list.Where(Recent); }
            if (q?["UserID"] is JsonValue user) { list = list.Where(t => Store.SameKey(t["UserID"], user.ToString())); }
            if (q?["ActivityItemID"] is JsonValue job) { list = list.Where(t => Store.SameKey(t["ActivityItemId"], job.ToString())); }
            if (JobData.Date(q?["fromDate"])?.Date is DateTime from) { list = list.Where(t => JobData.Date(t["TimesheetItemDate"])?.Date is not DateTime d || d >= from); }
            if (JobData.Date(q?["toDate"])?.Date is DateTime to) { list = list.Where(t => JobData.Date(t["TimesheetItemDate"])?.Date is not DateTime d || d <= to); }
            string text = q?["searchText"]?.ToString();
            if (!string.IsNullOrEmpty(text)) { list = list.Where(t => t["Notes"]?.ToString()?.Contains(text, StringComparison.OrdinalIgnoreCase) == true); }
            var all = list.OrderByDescending(t => JobData.Date(t["TimesheetItemDate"])?.Date).ToList();
            int max = int.TryParse(q?["MaxResults"]?.ToString(), out int m) ? m : 0;
            int page = int.TryParse(q?["pageNumber"]?.ToString(), out int p) && p > 0 ? p : 1;
            var shown = max > 0 ? all.Skip((page - 1) * max).Take(max) : all;
            return new JsonObject { ["ts"] = new JsonArray(shown.Select(t => Named(r, t)).ToArray()), ["countP"] = all.Count };
        }

        /// <summary>A row as listed: with its job's name (JobName, which the rows' tooltip shows).</summary>
        private static JsonNode Named(Request r, JsonObject t)
        {
            var o = (JsonObject)t.DeepClone();
            o["JobName"] = JobData.FindJob(r, JobData.L(t["ActivityItemId"]))?["ActivityItemName"]?.DeepClone();
            return o;
        }
    }
}
