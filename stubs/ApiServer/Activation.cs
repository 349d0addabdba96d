// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The activation page (011 Activate, /Admin/activate, reached from the sign-up link without a token) and the
    /// quote request's new account (020): the e-mail checks, the company made from the posted createComp (its
    /// admin account as registration makes one, its catalog the posted companyID), and the calls that address that
    /// company by its catalog (with or without dashes): staging, its first tax codes, its default units, and the
    /// clearing of its stock items' tax codes. Answered with or without a token.
    /// </summary>
    public class Activation : IRoutes
    {
        public IResult Handle(Request r) => null;

        public IResult HandleAnonymous(Request r)
        {
            switch (r.Route)
            {
                case "testUniqueProfileD":
                    return Results.Json(Accounts.Find(r.Store, r.Q("email")) == null);
                case "IsSubTempemail":
                    // An account made for a quote request's recipient (a sub contractor's company, isSub) that has not
                    // set its own password yet: the page lets it do so.
                    var user = Accounts.Find(r.Store, r.Q("email"));
                    return Results.Json(user?["FirstPasswordUnset"]?.GetValue<bool>() == true && r.Store.Company(user["CompanyID"].GetValue<long>())?["isSub"]?.ToString() == "true");
                case "CreateCompany":
                    return Results.Json(Create(r));
                case "setStaging":
                    Staging.Staged(r.Store, r.Body?.ToString());
                    return Results.Json(Named(r, r.Body?.ToString()) != null);
                case "CreateTaxCodeInit":
                    long? id = Named(r, Accounts.Field(r.Body, "compID"));
                    if (id == null) { return Results.Json(false); }
                    var tax = new JsonObject
                    {
                        ["TaxCodeID"] = 0, ["type"] = r.Body?["purch"]?.ToString(), ["reference"] = r.Body?["refs"]?.DeepClone(), ["value"] = r.Body?["value"]?.DeepClone(),
                        ["valueText"] = r.Body?["valtext"]?.DeepClone(), ["active"] = true,
                    };
                    r.Store.AssignKey(id.Value, "taxcode", "TaxCodeID", tax);
                    r.Store.List(id.Value, "taxcode").Add(tax);
                    r.Store.Save();
                    return Results.Json(true);
                case "AllAddDefaultUnitsOfMeasure":
                case "USADefaultUnitsOfMeasure":
                    // No template units are held here (a company's units are the ones its pages and imports add).
                    return Results.Json(Named(r, r.Body?.ToString()) != null);
                case "clearTemplateStockTaxcodes":
                    long? company = Named(r, r.Body?.ToString());
                    if (company == null) { return Results.Json(false); }
                    foreach (var s in r.Store.List(company.Value, "stock").OfType<JsonObject>()) { s["TaxCodesID"] = null; s["PurchaseTaxCodeID"] = null; }
                    r.Store.Save();
                    return Results.Json(true);
            }
            return null;
        }

        /// <summary>The company whose catalog (dashes and braces aside) is the one sent (Staging's look-up), or null.</summary>
        private static long? Named(Request r, string catalog) =>
            string.IsNullOrEmpty(catalog) ? null : Staging.ByCatalog(r.Store, catalog) is long id && id > 0 ? id : null;

        /// <summary>A company and its admin from createComp, as registration makes them (unpaid, no trial); true when made.</summary>
        private static bool Create(Request r)
        {
            string catalog = Accounts.Field(r.Body, "companyID");
            string email = Accounts.Field(r.Body, "AdminEmail");
            // A sub-contractor's admin (a quote request's recipient) gets no password here: it sets its first one on the Activate page.
            bool isSub = r.Body?["isSub"]?.ToString() == "true";
            if (catalog == null || Named(r, catalog) != null) { return false; }
            var made = Accounts.Register(r.Store, new JsonObject
            {
                ["Email"] = email, ["Password"] = isSub ? Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)) : Accounts.Field(r.Body, "AdminPassword"), ["FirstName"] = Accounts.Field(r.Body, "AdminFirst"),
                ["LastName"] = Accounts.Field(r.Body, "AdminLast"), ["CompanyName"] = Accounts.Field(r.Body, "CompanyName"),
                ["Industry"] = string.IsNullOrEmpty(Accounts.Field(r.Body, "Industry")) ? null : Accounts.Field(r.Body, "Industry"),
            });
            if ((made as IStatusCodeHttpResult)?.StatusCode != 201) { return false; }
            var admin = Accounts.Find(r.Store, email);
            var company = r.Store.Company(admin["CompanyID"].GetValue<long>());
            company["CompanyCatalog"] = catalog;
            company["WorkPhone"] = Accounts.Field(r.Body, "WorkPhone");
            company["isSub"] = isSub;
            if (isSub) { admin["FirstPasswordUnset"] = true; }
            // The country chosen on the page; its currency as the settings pages set it (4: "£", else "$").
            int country = (int)Store.Number(r.Body?["CountryID"]);
            if (country > 0) { company["CompanyCountry"] = new JsonObject { ["CountryID"] = country, ["CountryCurrencyCharacter"] = country == 4 ? "£" : "$" }; }
            r.Store.Save();
            return true;
        }
    }
}
