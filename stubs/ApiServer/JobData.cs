// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace ApiServer
{
    /// <summary>
    /// What the job routes share: the job records (entity "activityitem"), their part lines
    /// ("quoteitem", by ActivitiesItemID), timesheets ("timesheet", by ActivityItemId),
    /// expenses ("expense", by ActivityItemID) and visits ("visit", by ActivityItemId),
    /// and the totals computed from them.
    /// </summary>
    public static class JobData
    {
        public const string Job = "activityitem", Part = "quoteitem", Timesheet = "timesheet", Expense = "expense", Visit = "visit";

        public static string S(JsonNode n) => n is JsonValue v ? v.ToString() : null;

        public static decimal D(JsonNode n) => decimal.TryParse(S(n), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

        public static bool B(JsonNode n) => S(n) == "true" || S(n) == "True";

        public static long L(JsonNode n) => long.TryParse(S(n), out var l) ? l : 0;

        public static DateTime? Date(JsonNode n) => n is JsonValue v && v.TryGetValue<DateTime>(out var t) ? t : DateTime.TryParse(S(n), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : null;

        /// <summary>Hours in a TimeOnly ("02:30:00") or a DateTime's time of day.</summary>
        public static decimal Hours(JsonNode n)
        {
            string s = S(n);
            if (s == null) { return 0; }
            if (TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var t)) { return (decimal)t.TotalHours; }
            return Date(n) is DateTime d ? (decimal)d.TimeOfDay.TotalHours : 0;
        }

        public static long Id(Request r, string name) => L(r.Query[name].ToString() is string s && s.Length > 0 ? JsonValue.Create(s) : null);

        public static IEnumerable<JsonObject> Of(Request r, string entity, string key, long jobId) =>
            r.List(entity).OfType<JsonObject>().Where(x => L(x[key]) == jobId);

        public static JsonObject FindJob(Request r, long id) =>
            r.List(Job).OfType<JsonObject>().FirstOrDefault(x => L(x["ActivityItemID"]) == id);

        public static bool Labour(JsonObject q) => B(q["IsLabourItem"]);

        public static IEnumerable<JsonObject> Parts(Request r, long jobId) =>
            Of(r, Part, "ActivitiesItemID", jobId).Where(q => !B(q["IsExpensesItem"]));

        /// <summary>Chargeable part lines: quantity × price (or cost), labour lines apart.</summary>
        public static decimal PartsPrice(Request r, long jobId, bool labour) =>
            Parts(r, jobId).Where(q => Labour(q) == labour && !B(q["NonChargeable"]))
                .Sum(q => D(q["Quantity"]) * (labour && q["LabourSellingPrice"] != null ? D(q["LabourSellingPrice"]) : D(q["ItemPrice"])));

        public static decimal PartsCost(Request r, long jobId, bool labour) =>
            Parts(r, jobId).Where(q => Labour(q) == labour)
                .Sum(q => D(q["Quantity"]) * (labour && q["LabourCost"] != null ? D(q["LabourCost"]) : D(q["ItemCost"])));

        /// <summary>Each kind of time on a timesheet with its charge (price) and charge-cost fields.</summary>
        private static readonly (string time, string price, string cost)[] Times =
        {
            ("ActualDuration", "NormalLabourCharge", "NormalLabourChargeCost"),
            ("Overtime", "OutOfHoursLabourCharge", "OutOfHoursLabourChargeCost"),
            ("TravelTime", "TravelCharge", "TravelChargeCost"),
            ("CalloutTime", "CalloutCharge", "CalloutChargeCost"),
            ("DoubleTime", "ChargeRate2_0", "ChargeCost2_0"),
            ("Time1_25", "ChargeRate1_25", "ChargeCost1_25"),
            ("Time1_5", "ChargeRate1_5", "ChargeCost1_5"),
            ("Time1_75", "ChargeRate1_75", "ChargeCost1_75"),
            ("Time2_0", "ChargeRate2_0", "ChargeCost2_0"),
            ("Time2_25", "ChargeRate2_25", "ChargeCost2_25"),
            ("Time2_5", "ChargeRate2_5", "ChargeCost2_5"),
            ("BreakTime", "BreakCharge", "BreakChargeCost"),
        };

        /// <summary>The job's active timesheets: hours of each kind × its hourly rate, plus miles and km × their rates.</summary>
        public static decimal TimesheetsTotal(Request r, long jobId, bool cost) =>
            Of(r, Timesheet, "ActivityItemId", jobId).Where(t => !B(t["InActive"]) && (cost || S(t["Billable"]) != "false"))
                .Sum(t => Times.Sum(k => Hours(t[k.time]) * D(t[cost ? k.cost : k.price]))
                    + D(t["Miles"]) * D(t[cost ? "MilesChargeCost" : "MilesCharge"]) + D(t["KM"]) * D(t[cost ? "KmChargeCost" : "KmCharge"]));

        public static IEnumerable<JsonObject> Expenses(Request r, long jobId) =>
            Of(r, Expense, "ActivityItemID", jobId).Where(e => !B(e["InActive"]));

        /// <summary>An expense is charged at its sell price (else its cost) × quantity (1 when none).</summary>
        public static decimal ExpensesPrice(Request r, long jobId) =>
            Expenses(r, jobId).Sum(e => (e["Quantity"] == null ? 1 : D(e["Quantity"])) * (e["Sell"] != null ? D(e["Sell"]) : D(e["Cost"])));

        public static decimal ExpensesCost(Request r, long jobId) =>
            Expenses(r, jobId).Sum(e => (e["Quantity"] == null ? 1 : D(e["Quantity"])) * D(e["Cost"]));

        /// <summary>The rate (percent) of a tax code id, from the company's stored tax codes.</summary>
        public static decimal Rate(Request r, JsonNode taxCodeId)
        {
            string id = S(taxCodeId);
            if (id == null) { return 0; }
            var tc = r.List("taxcode").OfType<JsonObject>().FirstOrDefault(t => S(t["TaxCodeID"]) == id || S(t["TaxCodesID"]) == id);
            return tc == null ? 0 : D(tc["value"] ?? tc["Value"] ?? tc["Rate"]);
        }

        /// <summary>Tax of the chargeable part lines: quantity × price × their tax code's rate / 100.</summary>
        public static decimal Tax(Request r, long jobId) =>
            Parts(r, jobId).Where(q => !B(q["NonChargeable"]))
                .Sum(q => D(q["Quantity"]) * (Labour(q) && q["LabourSellingPrice"] != null ? D(q["LabourSellingPrice"]) : D(q["ItemPrice"])) * Rate(r, q["TaxCodesID"]) / 100);

        /// <summary>The job's net: its fixed price when one is set, else parts + parts labour + timesheets + expenses.</summary>
        public static decimal Net(Request r, long jobId)
        {
            var job = FindJob(r, jobId);
            if (job?["JobFixedPrice"] != null) { return D(job["JobFixedPrice"]); }
            return PartsPrice(r, jobId, false) + PartsPrice(r, jobId, true) + TimesheetsTotal(r, jobId, false) + ExpensesPrice(r, jobId);
        }

        /// <summary>Minutes from the job's start (ScheduledDate) to its end (ActivityItemEndDateTime); 0 without both.</summary>
        public static double Duration(JsonObject job)
        {
            var start = Date(job?["ScheduledDate"]);
            var end = Date(job?["ActivityItemEndDateTime"]);
            return start != null && end != null && end > start ? (end.Value - start.Value).TotalMinutes : 0;
        }

        public static JsonObject Customer(Request r, JsonNode id)
        {
            string s = S(id);
            return s == null ? null : r.List("customer").OfType<JsonObject>().FirstOrDefault(c => S(c["CustomerID"]) == s);
        }

        /// <summary>The job with its customer, site, contact, project, type, status, lines, quote and tasks joined, as GetActivityItemById answers it.</summary>
        public static JsonObject Full(Request r, JsonObject job)
        {
            var o = (JsonObject)job.DeepClone();
            long id = L(o["ActivityItemID"]);
            if (o["Activity"] is not JsonObject act) { o["Activity"] = act = new JsonObject { ["ActivityID"] = L(o["ActivityID"]) }; }
            act["CustomerCrefNavigation"] = Customer(r, act["CustomerCref"])?.DeepClone();
            act["ClientCrefNavigation"] = Customer(r, act["ClientCref"])?.DeepClone();
            act["OEMCrefNavigation"] = Customer(r, act["OEMCref"])?.DeepClone();
            act["ContactCrefNavigation"] = Notes.Find(r, "contact", "ContactID", S(act["ContactCref"]))?.DeepClone();
            act["SiteContactCrefNavigation"] = Notes.Find(r, "contact", "ContactID", S(act["SiteContactCref"]))?.DeepClone();
            // Its project (Project, by the activity's ProjectID), whose dates the job's StartDateForProject / EndDateForProject read.
            act["Project"] = S(act["ProjectID"]) is string pid ? r.List("project").OfType<JsonObject>().FirstOrDefault(p => S(p["ProjectID"]) == pid)?.DeepClone() : null;
            o["Customer"] = Customer(r, o["CustomerID"])?.DeepClone();
            string type = S(o["ActivityItemTypeID"]);
            o["ActivityItemType"] = type == null ? null : JobTypes(r).FirstOrDefault(t => S(t["ActivityItemTypeID"]) == type)?.DeepClone();
            o["Quotes_Items"] = new JsonArray(Of(r, Part, "ActivitiesItemID", id).Select(x => x.DeepClone()).ToArray());
            // Its quote (Quotes, keyed by the job's QuoteID): the lines of that quote, whose totals the parts page's save reads.
            o["Quote"] = new JsonObject { ["ActivityQuoteID"] = L(o["QuoteID"]), ["Quotes_Items"] = new JsonArray(Of(r, Part, "QuoteID", L(o["QuoteID"])).Select(x => x.DeepClone()).ToArray()) };
            o["Activities_Items_Timesheet"] = new JsonArray(Of(r, Timesheet, "ActivityItemId", id).Where(t => !B(t["InActive"])).Select(x => x.DeepClone()).ToArray());
            o["Expenses"] = new JsonArray(Expenses(r, id).Select(x => x.DeepClone()).ToArray());
            o["Activities_Items_Day"] = new JsonArray(Of(r, Visit, "ActivityItemId", id).Select(x => x.DeepClone()).ToArray());
            o["ToDoListItems"] = new JsonArray(Of(r, "todolistitem", "Activities_Items_ID", id).Select(x => x.DeepClone()).ToArray());
            return o;
        }

        /// <summary>The job types, under whichever route name the admin pages stored them.</summary>
        public static IEnumerable<JsonObject> JobTypes(Request r) => Named(r, "activityitemtype", "actitemtype", "jobtype");

        /// <summary>The job statuses, likewise.</summary>
        public static IEnumerable<JsonObject> JobStatuses(Request r) => Named(r, "activityitemstatus", "actitemstatus", "jobstatus");

        /// <summary>The records stored under any of these entity names.</summary>
        public static IEnumerable<JsonObject> Named(Request r, params string[] names) =>
            names.SelectMany(n => r.Store.Has(r.CompanyId, n) ? r.List(n).OfType<JsonObject>() : Enumerable.Empty<JsonObject>());

        public static JsonArray Array(IEnumerable<JsonNode> items) => new JsonArray(items.Select(x => x?.DeepClone()).ToArray());
    }
}
