// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace ApiServer
{
    /// <summary>
    /// The back end that GlobalVariable.ApiDomain points at. Settings (environment or
    /// command line): --urls (default http://127.0.0.1:5090), APISERVER_DATA (a JSON file under
    /// the working directory that keeps the store between runs; none = memory only),
    /// APISERVER_JWT_KEY (token signing key; none = a new random key each start).
    /// </summary>
    public static class Program
    {
        private static Store store;
        private static Tokens tokens;
        private static string filesRoot;
        /// <summary>The route families (every IRoutes class in this program), asked in turn.</summary>
        private static readonly List<IRoutes> families = typeof(Program).Assembly.GetTypes()
            .Where(t => typeof(IRoutes).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
            .OrderBy(t => t.Name).Select(t => (IRoutes)Activator.CreateInstance(t)).ToList();

        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]) && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ASPNETCORE_URLS")))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5090");
            }
            // Property names go out as the models spell them: most callers read case-sensitively.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();

            string dataFile = builder.Configuration["APISERVER_DATA"];
            store = new Store(string.IsNullOrEmpty(dataFile) ? null : Path.GetFullPath(dataFile));
            tokens = new Tokens(builder.Configuration["APISERVER_JWT_KEY"], TimeSpan.FromHours(12));
            filesRoot = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(dataFile) ? Path.GetTempPath() : Path.GetDirectoryName(Path.GetFullPath(dataFile)), "apiserver-files"));

            app.Map("/{**route}", (Func<HttpContext, string, Task<IResult>>)Dispatch);
            app.Run();
        }

        /// <summary>A JSON answer of nothing is written as null (the framework writes no body for it, which callers can't read).</summary>
        private static IResult NullAsJson(IResult answer)
        {
            bool empty = answer is Microsoft.AspNetCore.Http.IValueHttpResult { Value: null } && answer is Microsoft.AspNetCore.Http.IContentTypeHttpResult
                && (answer as Microsoft.AspNetCore.Http.IStatusCodeHttpResult)?.StatusCode is null or 200;
            return empty ? Results.Text("null", "application/json") : answer;
        }

        private static async Task<IResult> Dispatch(HttpContext ctx, string route)
        {
            route = (route ?? "").Trim('/');
            var q = ctx.Request.Query;
            JsonNode body = null;
            bool json = ctx.Request.ContentType == null || ctx.Request.ContentType.Contains("json") || ctx.Request.ContentType.StartsWith("text/");
            if (json && (ctx.Request.ContentLength > 0 || ctx.Request.Headers.TransferEncoding.Count > 0))
            {
                try { body = Store.Plain(await JsonNode.ParseAsync(ctx.Request.Body)); }
                catch (JsonException) { return Results.BadRequest(); }
            }

            switch (route.ToLowerInvariant())
            {
                case "accounts/registration": return Accounts.Register(store, body);
                case "tokencontroller": return Accounts.Login(store, tokens, Accounts.Field(body, "userName") ?? q["userName"], Accounts.Field(body, "password") ?? q["password"]);
                case "checkuserexistscontroller": return Results.Json(Accounts.Find(store, q["userName"]) != null);
                case "checkifgooglecontroller": return Results.Json(Accounts.Find(store, q["userName"])?["Google"]?.GetValue<bool>() == true);
                case "forgot-password": return Accounts.Forgot(store, q["Email"]);
                case "resettokenval": return Results.Json(Accounts.ResetTokenMatches(store, Accounts.Field(body, "email") ?? q["email"], Accounts.Field(body, "token") ?? q["token"]));
                case "changepassword": return body?["username"] != null ? Accounts.SetFirstPassword(store, body["username"]?.ToString(), body["password"]?.ToString())
                    : Accounts.ChangePassword(store, Accounts.Field(body, "email") ?? q["email"], Accounts.Field(body, "token") ?? q["token"], Accounts.Field(body, "password") ?? q["password"]);
            }

            foreach (var f in families)
            {
                IResult anonymous;
                lock (store.Gate) { anonymous = f.HandleAnonymous(new Request { Store = store, FilesRoot = filesRoot, Http = ctx, Route = route, Query = q, Body = body }); }
                if (anonymous != null) { return NullAsJson(anonymous); }
            }

            // Every other route is the signed-in user's: a valid bearer token is required.
            string auth = ctx.Request.Headers.Authorization.ToString();
            var payload = tokens.Validate(auth.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? auth.Substring(7).Trim() : null);
            JsonObject user = null;
            if (payload != null)
            {
                lock (store.Gate) { user = Accounts.Find(store, Tokens.Claim(payload, "Email")); }
            }
            if (user == null) { return Results.Unauthorized(); }
            Store.Caller.Value = user;
            long companyId = user["CompanyID"].GetValue<long>();

            // A read of one record by its key (…ById, …ByID, GetSpecific…) sent without any key is a bad request.
            if ((route.Contains("ById", StringComparison.OrdinalIgnoreCase) || route.StartsWith("GetSpecific")) && q.Count == 0 && body == null) { return Results.BadRequest(); }
            var answer = Start.Handle(store, filesRoot, user, companyId, route, q, body);
            if (answer != null) { return NullAsJson(answer); }
            var request = new Request { Store = store, FilesRoot = filesRoot, Http = ctx, User = user, CompanyId = companyId, Route = route, Query = q, Body = body };
            foreach (var f in families)
            {
                lock (store.Gate) { answer = f.Handle(request); }
                if (answer != null) { return NullAsJson(answer); }
            }
            if (Entities.TryParse(route, out var verb, out var entity, out bool count))
            {
                return NullAsJson(Entities.Handle(store, companyId, verb, entity, count, q, body, route.Contains("ById", StringComparison.OrdinalIgnoreCase)));
            }
            return Results.NotFound();
        }
    }
}
