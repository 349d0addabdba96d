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
    /// The admin settings pages (001, 011): the charge rate inheritance order (kept in the company's
    /// ChargeRateInheritanceOrder as a comma list), the size of the company's file folder, the sales
    /// invoice forms for the alerts pages, and the geocode refresh (no map service here: no match).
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
                case "getContainerSize":
                    var folder = new DirectoryInfo(Path.Combine(r.FilesRoot, (company?["CompanyCatalog"]?.ToString() ?? "_").Replace("-", "")));
                    return Results.Json(folder.Exists ? folder.EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0L);
                case "GetSalesInvoiceCustomFormsAlerts":
                    return Results.Json(new JsonArray(r.List("form").OfType<JsonObject>()
                        .Where(f => f["IsCustomSalesInvoiceForm"]?.ToString() == "true").Select(f => f.DeepClone()).ToArray()));
                case "RefreshCompanyGeocode":
                    return Results.Json(new JsonObject { ["longitude"] = null, ["latitude"] = null });
            }
            return null;
        }
    }
}
