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
    /// Jobs (022): the draft, create, clone, list and counts, status, delete, and the job totals,
    /// each computed from the job's stored part lines, timesheets and expenses (see JobData).
    /// </summary>
    public class Jobs : IRoutes
    {
        public IEnumerable<string> Entities => new[] { Job, Part, Timesheet, Expense, Visit, "faultcode", "project", "jobcolumnsvisibility" };

        public IResult Handle(Request r)
        {
            long jobId = Id(r, "jobid");
            switch (r.Route)
            {
                case "calculateJobPartsPrice": return Num(PartsPrice(r, jobId, false));
                case "calculateJobPartsCost": return Num(PartsCost(r, jobId, false));
                case "calculateJobPartsLaborPrice": return Num(PartsPrice(r, jobId, true));
                case "calculateJobPartsLaborCost": return Num(PartsCost(r, jobId, true));
                case "calculateJobTimesheetsPrice": return Num(TimesheetsTotal(r, jobId, false));
                case "calculateJobTimesheetsCost": return Num(TimesheetsTotal(r, jobId, true));
                case "calculateJobTax": return Num(Tax(r, jobId));
                case "calculateJobTotalNetPrice": return Num(Net(r, jobId));
                case "calculateJobTotalGross": return Num(Net(r, jobId) + Tax(r, jobId));
                case "calculateJobFixedPrice":
                    var fj = FindJob(r, jobId);
                    return fj?["JobFixedPrice"] == null ? Results.Text("null", "application/json") : Num(D(fj["JobFixedPrice"]));
                case "calcDuration": return Results.Json(Duration(FindJob(r, jobId)));
                case "GetJobForProfit":
                    // The caller sends the job's QuoteID: profit is net less the parts, labour, timesheet and expense costs.
                    var pj = r.List(Job).OfType<JsonObject>().FirstOrDefault(j => L(j["QuoteID"]) == jobId || L(j["ActivityItemID"]) == jobId);
                    long pid = L(pj?["ActivityItemID"]);
                    return Num(pj == null ? 0 : Net(r, pid) - PartsCost(r, pid, false) - PartsCost(r, pid, true) - TimesheetsTotal(r, pid, true) - ExpensesCost(r, pid));

                case "CreateNewJobNoSave": return Results.Json(Draft(r));
                case "CreateJobQuoteCS": return Create(r, r.Body?["act"] as JsonObject, r.Body?["datacq"] as JsonArray);
                case "CreateJobClone": return Clone(r);
                case "UpdateJob":
                case "UpdateJobAndSkillsetsToGCM":
                    // The details page's save ({ai, cfdetails}), or Misc Data's (the job itself, with its skillset and
                    // fault code mappings): the job's own fields and its activity over the stored job.
                    var ai = r.Route == "UpdateJob" ? r.Body?["ai"] as JsonObject : r.Body as JsonObject;
                    var uj = FindJob(r, L(ai?["ActivityItemID"]));
                    if (uj == null || ai == null) { return Results.Json(false); }
                    var sent = Strip((JsonObject)ai.DeepClone());
                    foreach (var p in sent.ToList()) { if (p.Key != "ActivityItemID" && !p.Key.StartsWith("$")) { uj[p.Key] = p.Value?.DeepClone(); } }
                    // The details page picks a customer into its activity (CustomerCref) and shows the job's Customer (CustomerID): the job's customer follows its activity's.
                    if (uj["Activity"] is JsonObject ua && ua["CustomerCref"] != null) { uj["CustomerID"] = ua["CustomerCref"].DeepClone(); }
                    return Saved(r, true);
                case "GetJobsAndSDs": return Search(r);
                // The list's site link reads the job's site (a customer record) by key.
                case "SimpleCustomerSearchWithIncludesByID":
                    var site = Customer(r, JsonValue.Create(r.Q("id")));
                    return site == null ? Results.NotFound() : Results.Json(site.DeepClone());
                case "GetJobsCount": return Results.Json(r.List(Job).OfType<JsonObject>().Count(j => CountMode(r, j, (int)L(JsonValue.Create(r.Q("searchMode"))))));
                case "GetAllInJobListCount": return Results.Json(Active(r).Count());
                case "GetRecentAllInJobListCount": return Results.Json(Active(r).Count(Recent));
                case "JobsListSearchJobRequestsCount": return Results.Json(r.Store.Has(r.CompanyId, "jobrequest") ? r.List("jobrequest").Count : 0);
                case "GetJob":
                    var sj = FindJob(r, jobId);
                    return sj == null ? Results.NotFound() : Results.Json(Simplified(r, sj));
                case "changeStatus":
                    foreach (var j in Jobs_(r, r.Body?["si"]))
                    {
                        j["IsComplete"] = B(r.Body["iscomplete"]);
                        j["Reviewed"] = B(r.Body["isreviewed"]);
                        j["PenciledIn"] = B(r.Body["ispencilled"]);
                        if (B(r.Body["iscomplete"])) { j["ActivityItemCompletionTime"] ??= DateTime.Now; }
                    }
                    return Saved(r, true);
                case "DeleteJob":
                case "DeleteJobs":
                case "UnDeleteJobs":
                    var hit = Jobs_(r, r.Body).ToList();
                    foreach (var j in hit) { j["InActive"] = r.Route != "UnDeleteJobs"; }
                    r.Store.Save();
                    if (r.Route == "DeleteJob") { return Results.Json(hit.FirstOrDefault()?.DeepClone()); }
                    return r.Route == "UnDeleteJobs" ? Results.Json(hit.Count > 0) : Results.Json(JobData.Array(hit));
                case "SetJobCompletion":
                case "SetJobCancelled":
                case "SetJobPenciledIn":
                    return SetFlag(r);
                case "MarkJobQuotesAsReviewed":
                    foreach (var j in Jobs_(r, r.Body)) { j["Reviewed"] = true; }
                    return Saved(r, true);
                case "ProcessJobsheetEmail": return Email(r, r.Body as JsonObject);
                // No invoice is raised from a job here (the invoices family holds estimates' invoices).
                case "GetInvoiceStatusText":
                case "GetInvoiceStatusTextMain": return Results.Text("Not invoiced");
                case "GetJobText": return Results.Text(StatusText(FindJob(r, L(r.Body?["ActivityItemID"])) ?? r.Body as JsonObject));
                case "GetProfileColumnsVisibilityJob":
                    // The user's saved choice, else a record with no column set (the list's own defaults).
                    return Results.Json(r.List("jobcolumnsvisibility").OfType<JsonObject>().FirstOrDefault(c => S(c["UserID"]) == S(r.User["UserID"]))?.DeepClone()
                        ?? new JsonObject { ["ColumnVisibilityId"] = 0, ["ProfileDataId"] = r.User["ProfileDataID"]?.DeepClone() });
                case "saveColumnVisibilityJobListAPI":
                    var cols = r.List("jobcolumnsvisibility");
                    var mine = cols.OfType<JsonObject>().FirstOrDefault(c => S(c["UserID"]) == S(r.User["UserID"]));
                    if (mine != null) { cols.Remove(mine); }
                    if (r.Body is JsonObject cb) { var c = (JsonObject)cb.DeepClone(); c["UserID"] = S(r.User["UserID"]); cols.Add(c); }
                    return Saved(r, true);
                // The company's job settings, as its jobs settings page saves them.
                case "GetAllowSearchAllSitesCustomers": return Results.Json(B(r.Store.Company(r.CompanyId)?["AllowSearchAllSiteCustomers"]));
                case "GetAllowSearchAllCustomerSites": return Results.Json(B(r.Store.Company(r.CompanyId)?["AllowSearchAllCustomerSites"]));
                case "isJobTypeTaxApplied":
                    string tid = r.Q("id") ?? r.Q("jobtypeid") ?? r.Q("typeid");
                    return Results.Json(JobTypes(r).FirstOrDefault(t => S(t["ActivityItemTypeID"]) == tid) is JsonObject tt && B(tt["IsTaxApplied"] ?? tt["TaxApplied"]));
            }
            if (r.Route.StartsWith("GetActivityItemById"))
            {
                var job = FindJob(r, L(JsonValue.Create(r.Q("id") ?? r.Q("jobid") ?? r.Q("ID") ?? S(r.Body))));
                return job == null ? Results.NotFound() : Results.Json(Full(r, job));
            }
            return null;
        }

        /// <summary>Each job's sheet goes to the outbox (nothing is mailed here), to the recipients ticked that have an address; true when one went.</summary>
        private static IResult Email(Request r, JsonObject b)
        {
            int sent = 0;
            foreach (var job in Jobs_(r, b?["jobIDs"]).ToList())
            {
                var act = job["Activity"] as JsonObject;
                var user = r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => L(u["CompanyID"]) == r.CompanyId && string.Equals(S(u["UserID"]), S(job["AssignedUser"]), StringComparison.OrdinalIgnoreCase));
                var to = new List<string>();
                if (B(b["sendToUser"])) { to.Add(S(job["AssignedUserEmail"]) ?? S(user?["Email"])); }
                if (B(b["sendToCustomer"])) { to.Add(S(Customer(r, act?["CustomerCref"] ?? job["CustomerID"])?["BillingEmail"])); }
                if (B(b["sendToSite"])) { to.Add(S(Customer(r, act?["ClientCref"])?["BillingEmail"])); }
                if (B(b["emailOthers"])) { to.AddRange((S(b["otherEmails"]) ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
                to = to.Where(t => !string.IsNullOrWhiteSpace(t)).Distinct().ToList();
                if (to.Count == 0) { continue; }
                var s = Simplified(r, job);
                Messaging.Outbox(r, B(b["sendAsPDF"]) ? "jobsheet-pdf" : "jobsheet", string.Join(", ", to), $"Job {S(s["UserDefinedReference"]) ?? S(s["ActivityItemID"])}: {S(s["ActivityItemName"])}",
                    $"{S(s["JobCustomer_CustomerName"])}\n{S(s["ActivityItemDetails"])}\nScheduled: {S(s["ScheduledDate"])}\nAssigned: {S(s["AssignedUserName"])}\nTotal: {Net(r, L(job["ActivityItemID"])) + Tax(r, L(job["ActivityItemID"])):0.00}");
                sent++;
            }
            return Results.Json(sent > 0);
        }

        /// <summary>The job's progress as the details page's badge names it, from its flags, user and due time.</summary>
        public static string StatusText(JsonObject j)
        {
            if (j == null) { return "Request"; }
            if (B(j["IsCancelled"])) { return "Cancelled"; }
            if (B(j["IsComplete"])) { return !string.IsNullOrEmpty(S(j["FurtherworksDesc"])) ? "Further Work is Required" : B(j["NeedsNewServiceDate"]) ? "Another Service Required" : "Complete"; }
            if (B(j["PenciledIn"])) { return "Penciled In"; }
            if (S(j["AssignedUser"]) == null) { return "Unassigned"; }
            var due = Date(j["DueBy"]) ?? Date(j["ActivityItemEndDateTime"]);
            return due < DateTime.Now ? "Due Time Missed" : due < DateTime.Now.AddDays(1) ? "Due Time Expiring" : "Awaiting Completion";
        }

        private static IResult Num(decimal d) => Results.Json((float)Math.Round(d, 2));

        private static IResult Saved(Request r, bool answer)
        {
            r.Store.Save();
            return Results.Json(answer);
        }

        private static IEnumerable<JsonObject> Active(Request r) => r.List(Job).OfType<JsonObject>().Where(j => !B(j["InActive"]));

        private static bool Recent(JsonObject j) => Date(j["DateAdded"]) > DateTime.Now.AddDays(-7);

        /// <summary>The stored jobs a body names: a key, a list of keys, jobs, or list rows ({Job: {ActivityItemID}}).</summary>
        private static IEnumerable<JsonObject> Jobs_(Request r, JsonNode body)
        {
            var ids = new HashSet<long>();
            foreach (var n in body is JsonArray a ? a.ToList() : new List<JsonNode> { body })
            {
                if (n is JsonValue) { ids.Add(L(n)); }
                else if (n is JsonObject o) { ids.Add(L(o["ActivityItemID"] ?? o["Job"]?["ActivityItemID"] ?? o["ID"])); }
            }
            return r.List(Job).OfType<JsonObject>().Where(j => ids.Contains(L(j["ActivityItemID"])));
        }

        private static JsonObject Draft(Request r) => new JsonObject
        {
            ["ActivityItemID"] = 0, ["ActivityID"] = 0, ["QuoteID"] = 0, ["DateAdded"] = DateTime.Now, ["AddedBy"] = S(r.User["Email"]),
            ["IsComplete"] = false, ["IsCancelled"] = false, ["InActive"] = false, ["IsQuote"] = false, ["IsChargeable"] = true,
            ["ActivityItemGUID"] = Guid.NewGuid().ToString(),
            ["Activity"] = new JsonObject { ["ActivityID"] = 0, ["ChargeCustomer"] = true },
        };

        private static IResult Create(Request r, JsonObject act, JsonArray lines)
        {
            if (act == null) { return Results.BadRequest(); }
            var job = Strip((JsonObject)act.DeepClone());
            if (job["Activity"] is JsonObject a) { job["CustomerID"] ??= a["CustomerCref"]?.DeepClone(); }
            job["ActivityItemID"] = 0;
            r.Store.AssignKey(r.CompanyId, Job, "ActivityItemID", job);
            long id = L(job["ActivityItemID"]);
            job["ActivityID"] = id;
            job["QuoteID"] = id;
            if (job["Activity"] is JsonObject a2) { a2["ActivityID"] = id; }
            job["DateAdded"] ??= DateTime.Now;
            var company = r.Store.Company(r.CompanyId);
            if (company != null && long.TryParse(S(company["SuffixJobId"]), out long suffix))
            {
                // The next job takes the next number of the company's running reference.
                company["SuffixJobId"] = (suffix + 1).ToString().PadLeft(S(company["SuffixJobId"]).Length, '0');
            }
            r.List(Job).Add(job);
            foreach (var l in lines?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var q = new JsonObject
                {
                    ["QuoteItemID"] = 0, ["ActivitiesItemID"] = id, ["QuoteID"] = id, ["StockID"] = l["StockID"]?.DeepClone(),
                    ["Description"] = l["Description"]?.DeepClone(), ["Quantity"] = l["Quantity"]?.DeepClone() ?? 1,
                    ["ItemPrice"] = l["Price"]?.DeepClone() ?? 0, ["ItemCost"] = l["Cost"]?.DeepClone(), ["TaxCodesID"] = l["TaxCodeID"]?.DeepClone(),
                    ["IsLabourItem"] = l["IsTask"]?.DeepClone(),
                };
                r.Store.AssignKey(r.CompanyId, Part, "QuoteItemID", q);
                r.List(Part).Add(q);
            }
            r.Store.Save();
            return Results.Json(Full(r, job));
        }

        /// <summary>The job without its navigations (customer, type, lines, visits...), its project's dates (read from the project) and the aliases of its rate methods (TypeOfChargeRates2...: read back, a stale alias would overwrite its method), as it is stored.</summary>
        private static JsonObject Strip(JsonObject job)
        {
            foreach (var nav in new[] { "Customer", "Contact", "ActivityItemType", "StatusNavigation", "Quotes_Items", "Quote", "Expenses", "Activities_Items_Timesheet", "Activities_Items_Day", "StartDateForProject", "EndDateForProject", "TypeOfChargeRates2", "TypeOfChargeCost2", "IsChargeRatesOverriden2" }) { job.Remove(nav); }
            if (job["Activity"] is JsonObject a)
            {
                foreach (var nav in new[] { "CustomerCrefNavigation", "ClientCrefNavigation", "ContactCrefNavigation", "SiteContactCrefNavigation", "OEMCrefNavigation", "JobCustomer", "JobSite", "Project" }) { a.Remove(nav); }
            }
            return job;
        }

        private static IResult Clone(Request r)
        {
            var b = r.Body as JsonObject;
            var from = b?["actitem"] as JsonObject;
            if (from == null) { return Results.BadRequest(); }
            var set = b["clonejsettings"] as JsonObject ?? new JsonObject();
            long oldId = L(from["ActivityItemID"]);
            var src = FindJob(r, oldId) ?? from;
            var copy = (JsonObject)src.DeepClone();
            copy["Activity"] = (b["act"] ?? src["Activity"])?.DeepClone();
            copy["ActivityItemName"] = b["summary"]?.DeepClone() ?? copy["ActivityItemName"]?.DeepClone();
            copy["ActivityItemDetails"] = B(set["CloneDetails"]) ? b["details"]?.DeepClone() ?? copy["ActivityItemDetails"]?.DeepClone() : null;
            if (!B(set["CloneJobType"])) { copy["ActivityItemTypeID"] = null; }
            if (!B(set["CloneUserStatus"])) { copy["AssignedUser"] = null; copy["AssignedUserName"] = null; copy["Status"] = null; }
            if (!B(set["CloneOrderNumber"])) { copy["CustomerOrderNumber"] = null; }
            if (!B(set["CloneSkillset"])) { copy["UserSkillSetID"] = null; }
            if (!B(set["CloneChargeability"])) { copy["IsChargeable"] = true; }
            if (!B(set["CloneTimeAssignment"])) { copy["ScheduledDate"] = null; copy["ActivityItemEndDateTime"] = null; }
            copy["IsComplete"] = false;
            copy["IsCancelled"] = false;
            copy["InActive"] = false;
            copy["DateAdded"] = DateTime.Now;
            copy["ActivityItemGUID"] = Guid.NewGuid().ToString();
            var made = Create(r, copy, null);
            var job = r.List(Job).OfType<JsonObject>().Last();
            long id = L(job["ActivityItemID"]);
            void CopyLines(string entity, string key, string jobKey, string flag)
            {
                if (!B(set[flag])) { return; }
                foreach (var l in Of(r, entity, jobKey, oldId).ToList())
                {
                    var c = (JsonObject)l.DeepClone();
                    c[key] = 0;
                    c[jobKey] = id;
                    if (entity == Part) { c["QuoteID"] = id; }
                    r.Store.AssignKey(r.CompanyId, entity, key, c);
                    r.List(entity).Add(c);
                }
            }
            CopyLines(Part, "QuoteItemID", "ActivitiesItemID", "ClonePartsCharges");
            CopyLines(Timesheet, "TimesheetItemId", "ActivityItemId", "CloneTimesheetItems");
            CopyLines(Expense, "ExpenseID", "ActivityItemID", "CloneExpenses");
            r.Store.Save();
            return Results.Json(Full(r, job));
        }

        private static IResult SetFlag(Request r)
        {
            // The body carries the job (or its key) and the wanted value.
            var b = r.Body as JsonObject;
            var job = FindJob(r, L(b?["ActivityItemID"] ?? b?["jobid"] ?? b?["jobID"] ?? b?["act"]?["ActivityItemID"] ?? b?["ai"]?["ActivityItemID"] ?? (r.Body is JsonValue ? r.Body : null)));
            if (job == null) { return Results.Json(false); }
            var val = b?.FirstOrDefault(p => p.Value is JsonValue v && (S(v) == "true" || S(v) == "false")).Value;
            bool on = val == null || B(val);
            switch (r.Route)
            {
                case "SetJobCompletion":
                    job["IsComplete"] = on;
                    job["ActivityItemCompletionTime"] = on ? DateTime.Now : null;
                    break;
                case "SetJobCancelled": job["IsCancelled"] = on; break;
                default: job["PenciledIn"] = on; break;
            }
            return Saved(r, true);
        }

        /// <summary>The list's quick views: 0 all, 1 recent, 2 complete, 3 incomplete, 4 cancelled, 5 no user, 6 not reviewed, 8 further work, 9 invoiced, 10 un-invoiced, 100 deleted.</summary>
        private static bool Mode(Request r, JsonObject j, int mode)
        {
            bool deleted = B(j["InActive"]);
            if (mode == 100) { return deleted; }
            if (deleted) { return false; }
            bool invoiced = r.Store.Has(r.CompanyId, "invoice") && r.List("invoice").OfType<JsonObject>().Any(i => L(i["ActivityItemID"]) == L(j["ActivityItemID"]));
            return mode switch
            {
                1 => Recent(j),
                2 => B(j["IsComplete"]),
                3 => !B(j["IsComplete"]) && !B(j["IsCancelled"]),
                4 => B(j["IsCancelled"]),
                5 => S(j["AssignedUser"]) == null,
                6 => !B(j["Reviewed"]),
                8 => !string.IsNullOrEmpty(S(j["FurtherworksDesc"])),
                9 => invoiced,
                10 => !invoiced,
                _ => true,
            };
        }

        /// <summary>The counts number their views otherwise: 10 further work, 11 invoiced, 12 un-invoiced.</summary>
        private static bool CountMode(Request r, JsonObject j, int mode) => Mode(r, j, mode switch { 10 => 8, 11 => 9, 12 => 10, _ => mode });

        private static IResult Search(Request r)
        {
            var b = r.Body as JsonObject ?? new JsonObject();
            int mode = (int)L(b["searchMode"]);
            string text = S(b["searchText"])?.Trim();
            var from = Date(b["from"]);
            var to = Date(b["to"]);
            var cFrom = Date(b["createdDateFrom"]);
            var cTo = Date(b["createdDateTo"]);
            string user = S(b["userID"]);
            var types = (b["actitemtypes"] as JsonArray)?.Select(t => S(t?["ActivityItemTypeID"])).ToList();
            var statuses = (b["actitemstatus"] as JsonArray)?.Select(t => S(t?["ActivityItemStatusID"] ?? t?["StatusID"] ?? t?["ID"])).ToList();
            var projects = (b["projects"] as JsonArray)?.Select(t => S(t?["ProjectID"])).ToList();
            var skills = (b["userSkills"] as JsonArray)?.Select(t => S(t?["SkillsetID"])).ToList();
            var custRegions = (b["regions1"] as JsonArray)?.Select(t => S(t?["RegionID"])).ToList();
            var siteRegions = (b["regions2"] as JsonArray)?.Select(t => S(t?["RegionID"])).ToList();
            string toDo = S(b["workToBeDone"]), done = S(b["workCompleted"]), hd = S(b["hds"]?["HierarchyDefinitionID"]);
            var rows = r.List(Job).OfType<JsonObject>().Where(j => Mode(r, j, mode) || B(b["isRecents"]) && Recent(j))
                .Where(j => skills == null || skills.Count == 0 || (j["Activities_Items_Skillsets_Mapping"] as JsonArray)?.Any(m => skills.Contains(S(m?["SkillsetID"]))) == true)
                // "Has Contracts" ticked: the switch's Yes (isWithoutContractsFilter, the page's hasContractBool) lists the jobs with a contract, No those without.
                .Where(j => !B(b["enableHasContract"]) || (S(j["ContractID"]) != null) == B(b["isWithoutContractsFilter"]))
                .Where(j => hd == null || Named(r, "hierarchycompanylookup").Any(h => S(h["ActivityItemID"]) == S(j["ActivityItemID"]) && S(h["HierarchyDefinitionID"]) == hd))
                .Select(j => Simplified(r, j))
                .Where(s => string.IsNullOrEmpty(text) || new[] { "ActivityItemName", "UserDefinedReference", "ActivityItemDetails", "JobCustomer_CustomerName", "JobSite_CustomerName", "AssignedUserName" }
                    .Any(k => S(s[k])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true || k == "UserDefinedReference" && S(s["ActivityItemID"]) == text))
                // The date ranges hold back only jobs whose date (scheduled, else proposed, as the list's Date shows it) lies outside them (an undated job stays listed).
                .Where(s => from == null || !(Date(s["ScheduledDate"] ?? s["ProposedDate"]) < from))
                .Where(s => to == null || !(Date(s["ScheduledDate"] ?? s["ProposedDate"]) > to))
                .Where(s => cFrom == null || !(Date(s["DateAdded"]) < cFrom))
                .Where(s => cTo == null || !(Date(s["DateAdded"]) > cTo))
                .Where(s => user == null || S(s["AssignedUser"]) == user)
                .Where(s => types == null || types.Count == 0 || types.Contains(S(s["ActivityItemTypeID"])))
                .Where(s => statuses == null || statuses.Count == 0 || statuses.Contains(S(s["Status"])))
                .Where(s => projects == null || projects.Count == 0 || projects.Contains(S(s["ProjectID"])))
                .Where(s => custRegions == null || custRegions.Count == 0 || custRegions.Contains(S(Customer(r, s["JobCustomer_CustomerId"])?["RegionID"])))
                .Where(s => siteRegions == null || siteRegions.Count == 0 || siteRegions.Contains(S(Customer(r, s["JobSite_CustomerId"])?["RegionID"])))
                .Where(s => string.IsNullOrEmpty(toDo) || S(s["ActivityItemName"])?.Contains(toDo, StringComparison.OrdinalIgnoreCase) == true)
                .Where(s => string.IsNullOrEmpty(done) || S(s["ActivityItemDetails"])?.Contains(done, StringComparison.OrdinalIgnoreCase) == true)
                .OrderByDescending(s => L(s["ActivityItemID"])).ToList();
            int max = (int)L(b["MaxResults"]);
            int page = Math.Max(1, (int)L(b["pageNumber"]));
            var shown = max > 0 ? rows.Skip((page - 1) * max).Take(max) : rows;
            // The totals switch (showTotals) asks for each listed job's totals, as the client's calcDurations names them.
            if (B(b["showTotals"]))
            {
                foreach (var s in shown)
                {
                    long id = L(s["ActivityItemID"]);
                    decimal net = Net(r, id), tax = Tax(r, id);
                    s["CalcDurationSum"] = Duration(FindJob(r, id));
                    s["TotalCalculatedNetPriceSum"] = (float)net;
                    s["TotalCalculatedLabourSum"] = (float)TimesheetsTotal(r, id, false);
                    s["TotalCalculatedPartsSum"] = (float)PartsPrice(r, id, false);
                    s["TaxSum"] = (float)tax;
                    s["GrossSum"] = (float)(net + tax);
                }
            }
            return Results.Json(new JsonObject { ["jobsList"] = JobData.Array(shown), ["pageN"] = rows.Count });
        }

        private static readonly string[] SimpleFields =
        {
            "ActivityItemID", "ActivityItemName", "ScheduledDate", "ProposedDate", "ActivityItemEndDateTime", "DueBy", "ActivityItemDetails", "UserDefinedReference",
            "IsQuote", "IsComplete", "IsCancelled", "DateAdded", "Paid", "AssignedUser", "AssignedUserName", "AddedBy", "ProposedDuration", "InActive",
            "EstimatedDuration", "ActivityItemTypeID", "Status", "NeedsNewServiceDate", "ActivityItemCompletionTime", "Reviewed", "SpareDate1", "SpareDate2",
            "SpareDatetime1", "SpareDatetime2", "SpareTime1", "SpareTime2", "SpareNum1", "SpareNum2", "SpareNum3", "SpareNum4", "SpareBool1", "SpareBool2",
            "SpareBool3", "SpareBool4", "SpareDropDown1", "SpareDropDown2", "SpareDropDown3", "SpareDropDown4", "NextServiceDateBooked", "FurtherworksDesc",
            "CustomerOrderNumber", "QuoteID", "PenciledIn", "Spare1", "Spare2", "Spare3", "Spare4", "Spare5",
        };

        /// <summary>The job as the list reads it (JobSimplified): its own fields, with its customer's and site's names and addresses.</summary>
        public static JsonObject Simplified(Request r, JsonObject j)
        {
            var o = new JsonObject();
            foreach (var f in SimpleFields) { if (j[f] != null) { o[f] = j[f].DeepClone(); } }
            // The assigned user (the job summary's team leader) by name, as the list's Assigned To reads it.
            if (Visits.User(r, j["AssignedUser"]) is JsonObject assigned) { o["AssignedUserName"] = assigned["DisplayName"]?.DeepClone(); }
            var act = j["Activity"] as JsonObject;
            var cust = Customer(r, act?["CustomerCref"] ?? j["CustomerID"]);
            var site = Customer(r, act?["ClientCref"]);
            // The job's own status (Activities_Items_Status), as the list's Status column reads it.
            if (JobStatuses(r).FirstOrDefault(st => S(st["ActivityItemStatusID"] ?? st["StatusID"]) == S(j["Status"])) is JsonObject status) { o["Activities_Items_Status"] = status.DeepClone(); }
            if (cust != null)
            {
                o["JobCustomer_CustomerId"] = cust["CustomerID"]?.DeepClone();
                o["JobCustomer_CustomerName"] = cust["CustomerName"]?.DeepClone();
                o["JobCustomer_BillingCity"] = cust["BillingCity"]?.DeepClone();
                o["JobCustomer_BillingZipCode"] = cust["BillingZipCode"]?.DeepClone();
                o["JobCustomer_Phone"] = cust["Phone"]?.DeepClone();
                o["CustomerRef"] = cust["CustomerRef"]?.DeepClone();
            }
            if (site != null)
            {
                o["JobSite_CustomerId"] = site["CustomerID"]?.DeepClone();
                o["JobSite_CustomerName"] = site["CustomerName"]?.DeepClone();
                o["JobSite_BillingCity"] = site["BillingCity"]?.DeepClone();
                o["JobSite_BillingZipCode"] = site["BillingZipCode"]?.DeepClone();
                o["JobSite_Phone"] = site["Phone"]?.DeepClone();
            }
            foreach (var f in new[] { "ActivityCity", "ActivityState", "ActivityCountry", "ActivityPostcode", "CustomerContact", "CustomerContactTel", "ActivityContact", "ActivityContactTel", "BillingAddress1", "BillingAddress2", "ProjectID" })
            {
                if (act?[f] != null) { o[f] = act[f].DeepClone(); }
            }
            // Its project's alias and its contract (the list's Project and Contract Renewal columns, and their links).
            if (S(o["ProjectID"]) is string pid && r.List("project").OfType<JsonObject>().FirstOrDefault(p => S(p["ProjectID"]) == pid) is JsonObject project) { o["Project_Alias"] = project["Alias"]?.DeepClone(); }
            if (S(j["ContractID"]) is string cid)
            {
                o["contractID"] = j["ContractID"].DeepClone();
                var contract = Named(r, "customercontract").FirstOrDefault(c => S(c["CustomerContractID"]) == cid);
                o["contractName"] = contract?["Decsription"]?.DeepClone();
                o["renewalDate"] = contract?["EndDate"]?.DeepClone();
            }
            return o;
        }
    }
}
