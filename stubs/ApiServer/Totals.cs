// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// 008's CalcTotalsInvoice / CalcTotalsChangeOrder tax routes: the tax of the lines sent (q), each line's
    /// Quantity × Price × its rate / 100, the rate being the line's TaxCodeValue or else its tax code's stored value
    /// (fl; bo false: no fixed price here). The tax breakdown (calculategetHowTaxIsCalc*) answers as area the sales-tax
    /// look-up that 001's company details stored, zipped, in the company's JobSheetEmailHTML (null while none is stored).
    /// </summary>
    public class Totals : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "calculateJustPartsTotalTaxInvoice": case "calculateJustPartsChangeTotalTaxChangeOrder":
                    decimal tax = 0;
                    foreach (var q in (r.Body?["q"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        decimal rate = q["TaxCodeValue"] != null ? Store.Number(q["TaxCodeValue"])
                            : Store.Number(r.List("taxcode").OfType<JsonObject>().FirstOrDefault(t => Store.SameKey(t["TaxCodeID"], q["TaxCodeID"]?.ToString()))?["value"]);
                        tax += Store.Number(q["Quantity"]) * Store.Number(q["Price"]) * rate / 100;
                    }
                    return Results.Json(new JsonObject { ["fl"] = (float)tax, ["bo"] = false, ["intt"] = null });
                case "calculategetHowTaxIsCalcInvoice": case "calculategetHowTaxIsCalcOrder":
                    return Results.Json(new JsonObject { ["area"] = r.Store.Company(r.CompanyId)?["JobSheetEmailHTML"]?.DeepClone(), ["value"] = null });
            }
            return null;
        }

    }
}
