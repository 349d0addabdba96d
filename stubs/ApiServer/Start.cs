// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The routes the start calls (shell, start page, sign-in follow-ups) and the company's own
    /// settings. Module statuses follow the company's billing state: on while it is paid
    /// (SubscriptionStatus not 0) or its trial runs, off otherwise.
    /// </summary>
    public static class Start
    {
        private static readonly string[] RateMethods = { "Manual", "Customer", "Site", "User", "Contract", "Inheritance" };
        private static readonly string[] Modules = { "Estimates", "Jobs", "Invoicing", "Projects", "Assets", "AI", "Forms", "PS", "TS", "Reporting", "CP", "OM", "Cont", "SO" };

        public static Dictionary<string, bool> ModuleStatuses(JsonObject company)
        {
            bool paid = company?["SubscriptionStatus"]?.ToString() is string s && s != "0";
            bool trial = company?["TrialEndDate"]?.GetValue<DateTime>() > DateTime.UtcNow;
            return Modules.ToDictionary(m => m, m => paid || trial);
        }

        /// <summary>Answers a start route, or null when the route is not one of them.</summary>
        public static IResult Handle(Store store, string filesRoot, JsonObject user, long companyId, string route, IQueryCollection q, JsonNode body)
        {
            lock (store.Gate)
            {
                var company = store.Company(companyId);
                var profile = store.List(companyId, "profiledata").OfType<JsonObject>().FirstOrDefault(p => Store.SameKey(p["ProfileDataID"], user["ProfileDataID"].ToString()));
                var perms = store.List(companyId, "permission").OfType<JsonObject>().FirstOrDefault(p => Store.SameKey(p["PermissionsID"], user["PermissionsID"]?.ToString()));
                var statuses = ModuleStatuses(company);
                switch (route)
                {
                    case "testToken": return Results.Json(user["ProfileDataID"].GetValue<long>());
                    case "GetUserNameAsync": return Results.Text(user["DisplayName"]?.ToString() ?? "");
                    case "getProfileData":
                    case "GetUserForIDAsyncU": return Results.Json(profile?.DeepClone());
                    case "GetUserIDAsync": return Results.Json(Guid.Parse(user["UserID"].ToString()));
                    case "SetupNewUser": return Accounts.SetupNewUser(store, user, companyId, body);

                    case "GetAllCompany":
                        var answered = company?.DeepClone() as JsonObject;
                        // The rate methods that the job rate routes take (JobLines: 0 Manual ... 5 Inheritance), for the rate method boxes.
                        if (answered != null)
                        {
                            foreach (var list in new[] { "SellingRateType", "CostRateType" }) { answered[list] ??= new JsonArray(RateMethods.Select((t, i) => (JsonNode)new JsonObject { ["ID"] = i, ["Text"] = t }).ToArray()); }
                        }
                        return Results.Json(answered);
                    case "SaveCompany": return Merge(store, company, body, "ProfileCompanyID");
                    case "GetAllCompanyCatId": return Results.Text(company?["CompanyCatalog"]?.ToString() ?? "");
                    case "GetCompanyCountry": return Results.Json(company?["CompanyCountry"]?.DeepClone());
                    case "GetIsEnterprise": return Results.Json(company?["isEnterprise"]?.ToString() == "true");
                    case "GetisSub": return Results.Json(company?["isSub"]?.ToString() == "true");
                    case "GetAllCompanyDetails":
                        var details = Project(company, "Industry", "SubscriptionStatus", "isSub", "ProfileCompanyID", "TaxCodeId", "itemUnspecified", "State", "TrialEndDate", "CompanyCatalog");
                        details["countryID"] = (company?["CompanyCountry"]?["CountryID"] ?? company?["CountryID"])?.DeepClone();
                        return Results.Json(details);
                    case "GetAllCompanyDetailsNav":
                        return Results.Json(Project(company, "Industry", "SubscriptionStatus", "isSub", "ProfileCompanyID", "TaxCodeId", "itemUnspecified", "State", "CompanyCatalog", "Email", "WorkPhone", "TrialEndDate"));
                    case "GetAllCompanyNotifications": return Results.Json(store.List(companyId, "companynotification").FirstOrDefault()?.DeepClone());
                    case "SaveCompanyNotifications": return Merge(store, store.List(companyId, "companynotification").FirstOrDefault() as JsonObject, body, "NotificationsID");

                    case "GetLastUpdate": return Results.Json(perms?["LastUpdated"]?.GetValue<DateTime>() ?? DateTime.MinValue);
                    case "getInitialPermissions": return Results.Json(perms?.DeepClone());
                    case "setInitialPermissions":
                        if (perms == null || body is not JsonObject) { return Results.Json(false); }
                        Merge(store, perms, body, "PermissionsID");
                        perms["LastUpdated"] = DateTime.UtcNow;
                        store.Save();
                        return Results.Json(true);

                    case "GetAllStatus":
                        var all = new JsonObject();
                        foreach (var m in statuses) { all[(m.Key == "Projects" ? "Set" : "Get") + m.Key + "Status"] = m.Value; }
                        return Results.Json(all);
                    case "GetSubStatus": return Results.Json(int.TryParse(company?["SubscriptionStatus"]?.ToString(), out int sub) ? sub : 0);
                    case "GetSubscriptionStatus":
                        // Billing: no plan is held here, so the company is unpaid unless its own record says otherwise.
                        bool active = statuses.Values.FirstOrDefault();
                        return Results.Json(new JsonObject
                        {
                            ["AccountCode"] = Accounts.Field(body, "accountCode") ?? company?["CompanyCatalog"]?.ToString(),
                            ["ExpirationReason"] = active ? null : "non - payment",
                            ["ExpiresAt"] = company?["SubscriptionStatus"]?.ToString() != "0" ? null : company?["TrialEndDate"]?.DeepClone(),
                            ["CanceledAt"] = null,
                            ["PausedAt"] = null,
                        });

                    case "existsFolderCompany": return Results.Json(Directory.Exists(Folder(filesRoot, body)));
                    case "createNewAccountfoldersComp": return Results.Json(Directory.CreateDirectory(Folder(filesRoot, body)).Exists);

                    case "CountAllOverdueRemindersTask": return Results.Json(Overdue(store, companyId).Count);
                    case "GetAllOverdueRemindersTaskMini": return Results.Json(new JsonArray(Overdue(store, companyId).Select(r => r.DeepClone()).ToArray()));
                    case "dismissReminderMini": return Mark(store, companyId, body, "Dismissed", true);
                    case "CompleteReminderMini": return Mark(store, companyId, body, "IsCompleted", true);
                    case "UnCompleteReminderMini": return Mark(store, companyId, body, "IsCompleted", false);
                }
                // GetAssetsStatus, GetJobsStatus, ... one module each.
                if (route.StartsWith("Get") && route.EndsWith("Status") && statuses.TryGetValue(route[3..^6], out bool on)) { return Results.Json(on); }
                if (route == "SetProjectsStatus") { return Results.Json(statuses["Projects"]); }
                return null;
            }
        }

        /// <summary>Copies the posted fields onto a record, keeping its key.</summary>
        private static IResult Merge(Store store, JsonObject record, JsonNode body, string key)
        {
            if (record == null || body is not JsonObject posted) { return Results.Json(false); }
            foreach (var p in posted.ToList())
            {
                if (p.Key != key) { record[p.Key] = p.Value?.DeepClone(); }
            }
            store.Save();
            return Results.Json(true);
        }

        private static JsonObject Project(JsonObject record, params string[] names)
        {
            var o = new JsonObject();
            foreach (var n in names) { o[n] = record?[n]?.DeepClone(); }
            return o;
        }

        /// <summary>The company's file folder; the caller sends its catalog name without hyphens.</summary>
        private static string Folder(string root, JsonNode body)
        {
            return Path.Combine(root, Path.GetFileName(body?.ToString() ?? "_"));
        }

        private static List<JsonObject> Overdue(Store store, long companyId)
        {
            return store.List(companyId, "reminder").OfType<JsonObject>()
                .Where(r => r["DueDate"]?.GetValue<DateTime>() < DateTime.Now && r["IsCompleted"]?.ToString() != "true" && r["Dismissed"]?.ToString() != "true")
                .ToList();
        }

        private static IResult Mark(Store store, long companyId, JsonNode body, string field, bool value)
        {
            string id = body?["ReminderItemID"]?.ToString();
            var r = store.List(companyId, "reminder").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["ReminderItemID"], id));
            if (r == null) { return Results.Json(false); }
            r[field] = value;
            store.Save();
            return Results.Json(true);
        }
    }
}
