// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// A job's Parts tab (022 JobsPartsPage.loadTraceStocksList): the received units of the traceable item picked on a line
    /// ({stockId, SearchText}: its "warehousebintraceableitem" records whose serial, barcode or description hold the text), as MiniAllStock.
    /// </summary>
    public class JobPartsTrace : IRoutes
    {
        public IResult Handle(Request r)
        {
            if (r.Route != "GetTraceableItemsForSelectedStockMini") { return null; }
            string stock = r.Body?["stockId"]?.ToString(), text = r.Body?["SearchText"]?.ToString();
            return Results.Json(new JsonArray(r.List("warehousebintraceableitem").OfType<JsonObject>()
                .Where(t => Store.SameKey(t["StockID"], stock) && Search.Has(t, text, "SerialNumber", "Barcode", "Description"))
                .Select(t => (JsonNode)new JsonObject
                {
                    ["WhBinTraceableItemId"] = t["WhBinTraceableItemId"]?.DeepClone(), ["StockID"] = t["StockID"]?.DeepClone(), ["Name"] = t["stockName"]?.DeepClone(),
                    ["Description"] = t["Description"]?.DeepClone(), ["Barcode"] = t["Barcode"]?.DeepClone(), ["SerialNumber"] = t["SerialNumber"]?.DeepClone(),
                }).ToArray()));
        }
    }
}
