// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The estimate reads by key that 008's and 010's helpers call (CalcTotals' fixed price, the images tab's full
    /// order, the AI materials' line add), sent with no key at all: 400, as every read by key without one (README).
    /// With a key they go on to the Estimates family (the stored order, or 404 when it is missing).
    /// </summary>
    public class ByKey : IRoutes
    {
        public IResult Handle(Request r) => r.Route switch
        {
            "calculateEstimateFixedPrice" when r.Q("orderid") == null => Results.BadRequest(),
            "GetOrderFull" when (r.Q("orderID") ?? r.Q("orderid") ?? r.Q("id")) == null => Results.BadRequest(),
            "AddOrderItemToEntityPreCalc" when r.Body?["ordid"] == null || r.Body?["qes"] == null => Results.BadRequest(),
            _ => null,
        };
    }
}
