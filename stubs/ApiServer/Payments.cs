// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// An invoice's payment stages (InvoicePaymentsPage, entity "invoiceestimatestage" shared with the estimate's
    /// stages): GetInvoiceEstimateStagesForInvoice lists those of the invoice; SaveInvoiceEstInvStage replaces them
    /// with the rows sent (each gets a new StageID).
    /// </summary>
    public class Payments : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetInvoiceEstimateStagesForInvoice":
                    return Results.Json(new JsonArray(r.List("invoiceestimatestage").OfType<JsonObject>()
                        .Where(s => Store.SameKey(s["InvoiceID"], r.Q("invoiceID"))).Select(s => s.DeepClone()).ToArray()));
                case "SaveInvoiceEstInvStage":
                    string id = r.Body?["invoiceID"]?.ToString();
                    if (id == null || r.Body["stages"] is not JsonArray sent) { return Results.Json(false); }
                    var stages = r.List("invoiceestimatestage");
                    foreach (var s in stages.OfType<JsonObject>().Where(s => Store.SameKey(s["InvoiceID"], id)).ToList()) { stages.Remove(s); }
                    r.Store.KeyOf("invoiceestimatestage", new JsonObject { ["StageID"] = 0 });
                    foreach (var s in sent.OfType<JsonObject>())
                    {
                        var copy = (JsonObject)s.DeepClone();
                        copy["InvoiceID"] = r.Body["invoiceID"].DeepClone();
                        copy["StageID"] = 0;
                        r.Store.AssignKey(r.CompanyId, "invoiceestimatestage", "StageID", copy);
                        stages.Add(copy);
                    }
                    r.Store.Save();
                    return Results.Json(true);
            }
            return null;
        }
    }
}
