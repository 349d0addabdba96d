// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The AI routes. No model is here, so each answers an empty suggestion in the form its caller reads,
    /// and the caller keeps what the user typed: no work description (desc ""), no cost (cost null), no markup (0), no
    /// simpler product name (simpleName ""), no trade examples or materials (""), no build type ("") or trade layout ([]), and speech text handed back as it was sent (nothing refined).
    /// </summary>
    public class Ai : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetAISuggestedWorkDescriptionPara": return Results.Json(new JsonObject { ["desc"] = "" });
                case "GetAISuggestedCostParaMini": case "GetAISuggestedCostPara2": return Results.Json(new JsonObject { ["cost"] = null });
                // The parts page's AI pricing and markup: no markup (0), so each line keeps its price.
                case "GetAISuggestedMarkupPara2": return Results.Json(new JsonObject { ["markup"] = 0 });
                case "GetSimpleName": return Results.Json(new JsonObject { ["simpleName"] = "" });
                case "RefineSpeechText": return Results.Json(new JsonObject { ["textret"] = r.Body?["Text"]?.ToString() ?? "" });
                // The estimate's AI start: the trade is kept on the company; no example work or materials are suggested.
                case "GetWorkingOnTradeAI": case "GetMaterialsTradeAI": return Results.Json("");
                // No build type is suggested (buildtype ""), and no trade layout (no trades): the page keeps its own trade list.
                case "GetTypeAI": return Results.Json(new JsonObject { ["buildtype"] = "" });
                case "GetAIEstimateLayout": return Results.Json(new JsonArray());
                case "SaveCompanyTrade":
                    var company = r.Store.Company(r.CompanyId);
                    if (company == null || r.Body?["tradeName"] == null) { return Results.Json(false); }
                    company["Trade"] = r.Body["tradeName"].ToString();
                    r.Store.Save();
                    return Results.Json(true);
            }
            return null;
        }
    }
}
