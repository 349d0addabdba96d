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
    /// A job's visits (Activities_Items_Day, entity "visit"): create, list, update, delete, the
    /// overlap check against the same user's stored visits, and what the gaps scheduler reads
    /// (the company's users with their profile, each user's visits on a day).
    /// </summary>
    public class Visits : IRoutes
    {
        public IResult Handle(Request r)
        {
            var list = r.List(Visit);
            switch (r.Route)
            {
                case "GetVisitsBasedOnJob":
                    long jobId = L(JsonValue.Create(r.Q("SelectedJobID")));
                    return Results.Json(JobData.Array(Of(r, Visit, "ActivityItemId", jobId).Where(v => !B(v["InActive"])).OrderBy(v => S(v["DayItemDate"])).ThenBy(v => S(v["StartTime"]))));
                case "CreateVisitItemForCurrentJob":
                    var day = r.Body?["visitday"] as JsonObject;
                    if (day == null) { return Results.Json(false); }
                    var v = Plain(day);
                    v["DayItemId"] = 0;
                    v["ActivityItemId"] ??= r.Body["ai"]?["ActivityItemID"]?.DeepClone();
                    v["InActive"] = false;
                    r.Store.AssignKey(r.CompanyId, Visit, "DayItemId", v);
                    list.Add(v);
                    r.Store.Save();
                    return Results.Json(true);
                case "UpdateVisitItem":
                    var found = Find(r, r.Body?["DayItemId"]);
                    if (found == null) { return Results.Json(false); }
                    foreach (var p in Plain((JsonObject)r.Body).ToList()) { if (p.Key != "DayItemId") { found[p.Key] = p.Value?.DeepClone(); } }
                    r.Store.Save();
                    return Results.Json(true);
                case "DeleteVisit":
                    var gone = Find(r, r.Body?["DayItemId"]);
                    if (gone != null) { list.Remove(gone); r.Store.Save(); }
                    return Results.Json(gone != null);
                case "CheckForOverlappingVisits":
                    var clashes = Overlapping(r, r.Body as JsonObject).ToList();
                    return Results.Json(new JsonObject
                    {
                        ["vistsdays"] = new JsonArray(clashes.Select(c => (JsonNode)WithJob(r, c)).ToArray()),
                        ["timespanlist"] = new JsonArray(clashes.Select(c => (JsonNode)JsonValue.Create(S(c["StartTime"]))).ToArray()),
                        ["boolret"] = clashes.Count > 0,
                    });
                case "GetVisitsBasedOnUserJob":
                    // The user's visits on the day asked, other than the job's own.
                    string user = S(r.Body?["calu"]?["UserID"]);
                    var date = Date(r.Body?["currentDate"]);
                    long own = L(r.Body?["ai"]?["ActivityItemID"]);
                    return Results.Json(JobData.Array(list.OfType<JsonObject>().Where(x => !B(x["InActive"]) && user != null && S(x["UserID"]) == user
                        && date != null && S(x["DayItemDate"]) == DateOnly.FromDateTime(date.Value).ToString("yyyy-MM-dd") && L(x["ActivityItemId"]) != own
                        && x["StartTime"] != null && x["EndTime"] != null)));
                case "SearchTasksForJobVisit":
                    long parent = L(r.Body?["ParentID"]);
                    return Results.Json(JobData.Array(r.List("todolistitem").OfType<JsonObject>()
                        .Where(t => L(t["Activities_Items_ID"]) == parent && Search.Has(t, S(r.Body?["SearchText"]), "Name", "Description"))));
                case "GetUserForIDJustNameAsync": return Results.Text(S(User(r, r.Body?["userid"])?["DisplayName"]) ?? "");
                case "GetUserPDCmpForID": return Results.Json(Profile(r, User(r, r.Body?["userid"])));
                case "GetUsersForIDStringAsync":
                    // The account (Users) with its profile and profile data, as a chosen slot's user is read.
                    var acc = User(r, r.Body?["userid"]);
                    var pd = Profile(r, acc);
                    if (pd == null) { return Results.Json((object)null); }
                    var prof = (JsonObject)pd["Profile"].DeepClone();
                    pd.Remove("Profile");
                    prof["ProfileData"] = new JsonArray(pd);
                    return Results.Json(new JsonObject { ["UserID"] = S(acc["UserID"]), ["Username"] = S(acc["Email"]), ["Email"] = S(acc["Email"]), ["Profiles"] = new JsonArray(prof) });
                case "GetCalendarUsers":
                    string text = r.Q("searchText");
                    return Results.Json(new JsonArray(r.Store.Users.OfType<JsonObject>().Where(u => L(u["CompanyID"]) == r.CompanyId)
                        .Where(u => string.IsNullOrEmpty(text) || S(u["DisplayName"])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true)
                        .Select(u => (JsonNode)Profile(r, u)).ToArray()));
                // The users' skills and job types as the Users family keeps them (UserID / ProfileID = the user's key).
                case "GetAllUserSkillsets": return Results.Json(Kept(r, "userskillset"));
                case "GetAllUsersJobTypes2": return Results.Json(Kept(r, "userjobtype"));
                case "GetAllUsersUnavailability": return Results.Json(Kept(r, "usersunavailable"));
                case "GetUserForIDCheckForSkillsetsAndTypesAsync":
                    // The caller's profile setting; a profile that never set it checks (on).
                    var mine = r.List("profiledata").OfType<JsonObject>().FirstOrDefault(p => S(p["ProfileDataID"]) == S(r.User["ProfileDataID"]));
                    return Results.Json(mine?["CheckForSkillsetsAndTypes"] is JsonValue cv ? B(cv) : true);
            }
            return null;
        }

        private static JsonArray Kept(Request r, string name) =>
            JobData.Array(r.Store.Has(r.CompanyId, name) ? r.List(name).OfType<JsonObject>() : Enumerable.Empty<JsonObject>());

        private static JsonObject Plain(JsonObject day)
        {
            var v = (JsonObject)day.DeepClone();
            foreach (var nav in new[] { "ActivityItem", "ItemAssociation", "Supplier", "ToDoListItem", "Activities_Items_Day_Task_Mapping" }) { v.Remove(nav); }
            return v;
        }

        private static JsonObject Find(Request r, JsonNode id) =>
            r.List(Visit).OfType<JsonObject>().FirstOrDefault(v => S(v["DayItemId"]) == S(id));

        private static JsonObject WithJob(Request r, JsonObject v)
        {
            var o = (JsonObject)v.DeepClone();
            var job = FindJob(r, L(v["ActivityItemId"]));
            o["ActivityItem"] = job == null ? null : new JsonObject { ["ActivityItemID"] = job["ActivityItemID"]?.DeepClone(), ["ActivityItemName"] = job["ActivityItemName"]?.DeepClone() };
            return o;
        }

        /// <summary>The same user's stored visits on the same day whose start–end overlaps the one sent (touching ends do not clash).</summary>
        public static IEnumerable<JsonObject> Overlapping(Request r, JsonObject day)
        {
            string user = S(day?["UserID"]);
            string date = S(day?["DayItemDate"]);
            if (user == null || date == null || !TimeSpan.TryParse(S(day["StartTime"]), out var start) || !TimeSpan.TryParse(S(day["EndTime"]), out var end)) { return Enumerable.Empty<JsonObject>(); }
            return r.List(Visit).OfType<JsonObject>().Where(v => !B(v["InActive"]) && S(v["UserID"]) == user && S(v["DayItemDate"]) == date
                && S(v["DayItemId"]) != S(day["DayItemId"])
                && TimeSpan.TryParse(S(v["StartTime"]), out var s) && TimeSpan.TryParse(S(v["EndTime"]), out var e) && s < end && start < e);
        }

        internal static JsonObject User(Request r, JsonNode userId) =>
            r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => L(u["CompanyID"]) == r.CompanyId && string.Equals(S(u["UserID"]), S(userId), StringComparison.OrdinalIgnoreCase));

        /// <summary>A user's profile record with its Profile (UserID, UserName) as ProfileData reads it.</summary>
        private static JsonObject Profile(Request r, JsonObject user)
        {
            if (user == null) { return null; }
            var pd = r.List("profiledata").OfType<JsonObject>().FirstOrDefault(p => S(p["ProfileDataID"]) == S(user["ProfileDataID"]));
            var o = (JsonObject)(pd?.DeepClone() ?? new JsonObject { ["ProfileDataID"] = user["ProfileDataID"]?.DeepClone() });
            o["Profile"] = new JsonObject { ["UserID"] = S(user["UserID"]), ["UserName"] = S(user["Email"]), ["ProfileID"] = o["ProfileID"]?.DeepClone() };
            return o;
        }
    }
}
