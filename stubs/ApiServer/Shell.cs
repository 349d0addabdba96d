// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The shell's own reads (NavMenu: the module switches of the start and lists menus) and the guide popups, which GuideMethods* send without a token
    /// and answer for the company the request names (companyIDStr: its catalog or its number).
    /// </summary>
    public class Shell : IRoutes
    {
        /// <summary>The NavMenu switch names, and the module each follows.</summary>
        private static readonly (string Name, string Module)[] StartStatuses =
        {
            ("invstatus", "Invoicing"), ("eststatus", "Estimates"), ("projstatus", "Projects"), ("assstatus", "Assets"), ("jobstatus", "Jobs"),
            ("formsstatus", "Forms"), ("psstatus", "PS"), ("tsstatus", "TS"), ("repstatus", "Reporting"), ("contstatus", "Cont"),
        };
        private static readonly string[] ListStatuses = { "projstatus", "assstatus", "jobstatus", "psstatus", "tsstatus", "contstatus" };

        public IResult Handle(Request r)
        {
            var company = r.Store.Company(r.CompanyId);
            switch (r.Route)
            {
                case "GetStartupStatus":
                case "GetStartupListStatus":
                    var on = Start.ModuleStatuses(company);
                    var list = new JsonArray();
                    foreach (var s in StartStatuses.Where(s => r.Route == "GetStartupStatus" || ListStatuses.Contains(s.Name)))
                    {
                        list.Add(new JsonObject { ["statusName"] = s.Name, ["active"] = on[s.Module] });
                    }
                    return Results.Json(list);
            }
            return null;
        }

        public IResult HandleAnonymous(Request r)
        {
            string route = r.Route;
            if (!route.EndsWith("GuidePopups") && route != "getGuidePopup") { return null; }
            string named = Accounts.Field(r.Body, "companyIDStr");
            long? companyId = null;
            foreach (var u in r.Store.Users.OfType<JsonObject>())
            {
                long id = u["CompanyID"].GetValue<long>();
                var c = r.Store.Company(id);
                if (named != null && (Store.SameKey(c?["CompanyCatalog"], named) || named == id.ToString())) { companyId = id; break; }
            }
            // A company not found has no guides (a list reads [], one guide null, an update false).
            var guides = companyId == null ? new JsonArray() : r.Store.List(companyId.Value, "guidepopup");
            string gid = Accounts.Field(r.Body, "id");
            var guide = guides.OfType<JsonObject>().FirstOrDefault(g => gid != null && g["id"]?.ToString() == gid);
            switch (route)
            {
                case "getGuidePopups":
                    string table = Accounts.Field(r.Body, "tableName");
                    return Results.Json(new JsonArray(guides.OfType<JsonObject>().Where(g => table == null || g["tableName"]?.ToString() == table).Select(g => g.DeepClone()).ToArray()));
                case "getGuidePopup":
                    return Results.Json(guide?.DeepClone());
                case "updateAllGuidePopups":
                    // Starts the company's guides again (the Tutorials entry): every popup not completed, none waiting.
                    foreach (var g in guides.OfType<JsonObject>()) { g["hasCompleted"] = "0"; g["waitflag"] = null; }
                    r.Store.Save();
                    return Results.Json(companyId != null);
                case "updateGuidePopups":
                case "uncompleteGuidePopups":
                case "waitflagGuidePopups":
                    if (guide == null) { return Results.Json(false); }
                    foreach (var field in new[] { "guideMessage", "hasCompleted", "waitflag", "tableName" })
                    {
                        string v = Accounts.Field(r.Body, field);
                        if (v != null) { guide[field] = v; }
                    }
                    r.Store.Save();
                    return Results.Json(true);
            }
            return null;
        }
    }
}
