// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// One family of routes (Estimates, Jobs, Inventory, ...), each in a file of its own. The dispatcher
    /// finds every class that implements this and asks each in turn, after the start routes and before
    /// the generic record families (Entities).
    /// </summary>
    public interface IRoutes
    {
        /// <summary>Answers a signed-in caller's route, or null when the route is not this family's. Runs under Store.Gate.</summary>
        IResult Handle(Request r);

        /// <summary>Answers a route that its caller sends without a token (r.User is null), or null.</summary>
        IResult HandleAnonymous(Request r) => null;

        /// <summary>Entity names this family keeps as generic records. Informational: every entity's list read answers [] (a count 0) before anything is stored.</summary>
        IEnumerable<string> Entities => System.Array.Empty<string>();
    }

    /// <summary>What a route was sent, and whose company it is for.</summary>
    public sealed class Request
    {
        public Store Store { get; init; }
        public string FilesRoot { get; init; }
        public HttpContext Http { get; init; }
        /// <summary>The signed-in account (null for an anonymous route).</summary>
        public JsonObject User { get; init; }
        public long CompanyId { get; init; }
        /// <summary>The route as sent, without slashes (e.g. "GetCustomerById").</summary>
        public string Route { get; init; }
        public IQueryCollection Query { get; init; }
        /// <summary>The JSON body, made plain (see Store.Plain); null when none or not JSON.</summary>
        public JsonNode Body { get; init; }

        /// <summary>The company's list of records of an entity (see Store.List).</summary>
        public JsonArray List(string name) => Store.List(CompanyId, name);

        public string Q(string name) => Query[name].ToString() is string s && s.Length > 0 ? s : null;
    }
}
