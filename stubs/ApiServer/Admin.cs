// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The admin settings pages (001, 011): the charge rate inheritance order (kept in the company's
    /// ChargeRateInheritanceOrder as a comma list), the sales
    /// invoice forms for the alerts pages, a new login's default price band, payment term and tax code
    /// (GenerateDefaults), and the geocode refresh (no map service here: no match).
    /// </summary>
    public class Admin : IRoutes
    {
        public IResult Handle(Request r)
        {
            var company = r.Store.Company(r.CompanyId);
            switch (r.Route)
            {
                case "getChargeOrder":
                    return Results.Json((company?["ChargeRateInheritanceOrder"]?.ToString() ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));
                case "setChargeOrder":
                    string order = string.Join(",", (r.Body as JsonArray)?.Select(x => x?.ToString()) ?? Array.Empty<string>());
                    company["ChargeRateInheritanceOrder"] = order;
                    r.Store.Save();
                    return Results.Json(order);
                case "GetSalesInvoiceCustomFormsAlerts":
                    return Results.Json(new JsonArray(r.List("form").OfType<JsonObject>()
                        .Where(f => f["IsCustomSalesInvoiceForm"]?.ToString() == "true").Select(f => f.DeepClone()).ToArray()));
                // GenerateDefaults: a new login's price band, payment term and tax code, kept as the lookup lists' records.
                case "CreatePriceBands":
                    return Add(r, "priceband", "PriceBandID", new JsonObject
                    {
                        ["BandName"] = r.Body?["name"]?.DeepClone(), ["IsStandard"] = r.Body?["isStandard"]?.DeepClone(), ["IncludesTax"] = r.Body?["IncludesTax"]?.DeepClone(),
                        ["UseMarkup"] = r.Body?["UseMarkup"]?.DeepClone(), ["JobMarkup"] = r.Body?["JobMarkup"]?.DeepClone(),
                    });
                case "CreatePaymentTerm":
                    return Add(r, "paymentterm", "TermID", new JsonObject { ["TextValue"] = r.Body?["name"]?.DeepClone(), ["DueDays"] = r.Body?["dueDays"]?.DeepClone() });
                case "CreateTaxCode":
                    return Add(r, "taxcode", "TaxCodeID", new JsonObject
                    {
                        ["type"] = r.Body?["purch"]?.ToString(), ["reference"] = r.Body?["refs"]?.DeepClone(), ["value"] = r.Body?["value"]?.DeepClone(),
                        ["valueText"] = r.Body?["valtext"]?.DeepClone(), ["active"] = true,
                    });
                case "RefreshCompanyGeocode":
                    return Results.Json(new JsonObject { ["longitude"] = null, ["latitude"] = null });
            }
            return null;
        }

        private static IResult Add(Request r, string entity, string key, JsonObject record)
        {
            record[key] = 0;
            r.Store.AssignKey(r.CompanyId, entity, key, record);
            r.List(entity).Add(record);
            r.Store.Save();
            return Results.Json(true);
        }
    }
}
