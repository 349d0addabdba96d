// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// A quote request's recipient without an account (020's send, and 011's activation): the e-mail's
    /// uniqueness, the staging portals a new company is given ("stagingportal": stagesID, taken, takenDate,
    /// staged; made here when none is free), the company itself (CreateCompany: its catalog is the portal's
    /// guid, so the request's estimate lands there: Activation makes it), and its catalog groups.
    /// </summary>
    public class Staging : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "stagingportal", "groupcat" };

        private static JsonArray Portals(Request r) => r.List("stagingportal");

        private static JsonObject Portal(Request r, string id) =>
            Portals(r).OfType<JsonObject>().FirstOrDefault(p => Norm(p["stagesID"]?.ToString()) == Norm(id));

        private static string Norm(string guid) => guid?.Replace("{", "").Replace("}", "").Replace("-", "").Trim('"').ToLowerInvariant();

        /// <summary>The company whose catalog is this guid (with or without dashes), or 0.</summary>
        public static long ByCatalog(Store store, string guid)
        {
            for (long c = 1; guid != null && store.Has(c, "company"); c++)
            {
                if (Norm(store.Company(c)?["CompanyCatalog"]?.ToString()) == Norm(guid)) { return c; }
            }
            return 0;
        }

        /// <summary>A portal nobody has taken (one is made when there is none).</summary>
        private static JsonObject Free(Request r)
        {
            var p = Portals(r).OfType<JsonObject>().FirstOrDefault(x => x["taken"]?.ToString() != "true");
            if (p == null)
            {
                p = new JsonObject { ["stagesID"] = Guid.NewGuid().ToString(), ["taken"] = false, ["takenDate"] = DateTime.UtcNow, ["staged"] = false };
                Portals(r).Add(p);
            }
            return p;
        }

        private static IResult Mark(Request r, string id, Action<JsonObject> set)
        {
            var p = Portal(r, id);
            if (p == null) { return Results.Json(false); }
            set(p);
            r.Store.Save();
            return Results.Json(true);
        }

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "testUniqueProfileSD": return Results.Json(Accounts.Find(r.Store, r.Body?.ToString()) == null);
                case "getStageTaken":
                    {
                        // The portal taken longest ago and not yet made a company; else the one the next request gets.
                        var p = Portals(r).OfType<JsonObject>().Where(x => x["taken"]?.ToString() == "true" && x["staged"]?.ToString() != "true")
                            .OrderBy(x => JobData.Date(x["takenDate"])).FirstOrDefault() ?? Free(r);
                        r.Store.Save();
                        return Results.Json(new JsonObject { ["takenDate"] = p["takenDate"]?.DeepClone(), ["stagesID"] = p["stagesID"]?.DeepClone() });
                    }
                case "setStagingPortal": return Mark(r, r.Body?.ToString(), p => p["taken"] = false);
                case "getFreeStagingPortal":
                    {
                        var p = Free(r);
                        r.Store.Save();
                        return Results.Json(p["stagesID"]?.DeepClone());
                    }
                case "setStagingPortalCreate": return Mark(r, r.Body?.ToString(), p => { p["taken"] = true; p["takenDate"] = DateTime.UtcNow; });
                case "precreateStaged":
                    {
                        var p = Free(r);
                        r.Store.Save();
                        return Results.Json(p["stagesID"]?.ToString());
                    }
                // No template stock is held here, so there is none to set: true when the company exists.
                case "setTemplateStockTaxcodes":
                    return Results.Json(ByCatalog(r.Store, r.Body?.ToString()) > 0);
                case "GetCompanyFromProfileDataCompGUID":
                    {
                        long c = ByCatalog(r.Store, r.Q("companyID"));
                        return Results.Json(c > 0 ? r.Store.Company(c)?.DeepClone() : null);
                    }
                case "InsertGroupCats":
                    {
                        long c = (long)Store.Number(r.Body?["ProfileCompanyID"]);
                        if (c <= 0 || !r.Store.Has(c, "company")) { return Results.Json(false); }
                        r.Store.List(c, "groupcat").Add(new JsonObject { ["GroupID"] = r.Body["GroupID"]?.DeepClone(), ["ProfileCompanyID"] = c });
                        r.Store.Save();
                        return Results.Json(true);
                    }
            }
            return null;
        }

        /// <summary>setStaging (Activation answers the route, token or not): the sender's portal of that guid is now a company.</summary>
        public static void Staged(Store store, string id)
        {
            for (long c = 1; store.Has(c, "company"); c++)
            {
                var p = store.List(c, "stagingportal").OfType<JsonObject>().FirstOrDefault(x => Norm(x["stagesID"]?.ToString()) == Norm(id));
                if (p != null) { p["staged"] = true; store.Save(); }
            }
        }
    }
}
