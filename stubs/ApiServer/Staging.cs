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
    /// guid, so the request's estimate lands there), its first tax codes and its catalog groups.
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
                            .OrderBy(x => x["takenDate"]?.GetValue<DateTime>()).FirstOrDefault() ?? Free(r);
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
                case "setStaging": return Mark(r, r.Body?.ToString(), p => p["staged"] = true);
                case "CreateCompany": return Results.Json(CreateCompany(r, r.Body as JsonObject));
                case "CreateTaxCodeInit":
                    {
                        long c = ByCatalog(r.Store, r.Body?["compID"]?.ToString());
                        if (c == 0) { return Results.Json(false); }
                        var code = new JsonObject
                        {
                            ["TaxCodeID"] = 0, ["type"] = r.Body["purch"]?.DeepClone(), ["reference"] = r.Body["refs"]?.DeepClone(),
                            ["value"] = r.Body["value"]?.DeepClone(), ["valueText"] = r.Body["valtext"]?.DeepClone(), ["active"] = true,
                        };
                        r.Store.AssignKey(c, "taxcode", "TaxCodeID", code);
                        r.Store.List(c, "taxcode").Add(code);
                        r.Store.Save();
                        return Results.Json(true);
                    }
                // No template stock is held here, so there is none to clear or set: true when the company exists.
                case "clearTemplateStockTaxcodes":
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

        /// <summary>
        /// The company (createComp) with its catalog the posted guid, and its admin. A sub-contractor's
        /// admin (isSub) gets no password here: the invitation's owner sets one (forgot-password).
        /// </summary>
        private static bool CreateCompany(Request r, JsonObject b)
        {
            string catalog = b?["companyID"]?.ToString();
            string email = b?["AdminEmail"]?.ToString();
            if (catalog == null || ByCatalog(r.Store, catalog) > 0 || string.IsNullOrEmpty(email) || Accounts.Find(r.Store, email) != null) { return false; }
            long id = r.Store.Next("company");
            var country = r.Store.Company(r.CompanyId)?["CompanyCountry"];
            r.Store.List(id, "company").Add(new JsonObject
            {
                ["ProfileCompanyID"] = id, ["CompanyName"] = b["CompanyName"]?.DeepClone(), ["Email"] = email,
                ["ContactFirstname"] = b["AdminFirst"]?.DeepClone(), ["ContactSurname"] = b["AdminLast"]?.DeepClone(),
                ["Address1"] = b["A1"]?.DeepClone(), ["City"] = b["City"]?.DeepClone(), ["State"] = b["State"]?.DeepClone(),
                ["ZipCode"] = b["Postcode"]?.DeepClone(), ["Country"] = b["Country"]?.DeepClone(), ["Phone"] = b["WorkPhone"]?.DeepClone(),
                ["Industry"] = b["Industry"]?.DeepClone(), ["SubscriptionStatus"] = b["subscriptionStatus"]?.DeepClone(),
                ["TrialEndDate"] = b["TrialEndDate"]?.DeepClone(), ["isSub"] = b["isSub"]?.DeepClone(), ["ResellerName"] = b["ResellerName"]?.DeepClone(),
                ["CompanyCatalog"] = catalog,
                // The sender's country when it is the one posted (its CountryID), as the send reads it from the sender.
                ["CompanyCountry"] = Store.SameKey(country?["CountryID"], b["CountryID"]?.ToString()) ? country.DeepClone() : new JsonObject { ["CountryID"] = b["CountryID"]?.DeepClone() },
            });
            r.Store.List(id, "companynotification").Add(new JsonObject { ["NotificationsID"] = 1 });
            // The time charge visibility a company starts with (as at sign-up): the five plain types on, the rest off.
            r.Store.List(id, "timechargevi").Add(new JsonObject
            {
                ["CompanyTimeChargeID"] = id, ["ProfileCompanyID"] = id,
                ["NormalTimeVis"] = true, ["OvertimeVis"] = true, ["DoubleTimeVis"] = true, ["TravelTimeVis"] = true, ["BreakTimeVis"] = true,
                ["IdleTimeVis"] = false, ["Time125Vis"] = false, ["Time15Vis"] = false, ["Time2Vis"] = false, ["Time225Vis"] = false, ["time25Vis"] = false,
            });
            string password = b["isSub"]?.ToString() == "true" ? Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)) : b["AdminPassword"]?.ToString();
            Accounts.CreateUser(r.Store, id, email, password, new JsonObject { ["Firstname"] = b["AdminFirst"]?.DeepClone(), ["Surname"] = b["AdminLast"]?.DeepClone() }, true);
            r.Store.Save();
            return true;
        }
    }
}
