// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// What no server here can do: nothing is mailed or texted. Outbox() writes a message to the stand-in's log
    /// and to a file in the company's outbox folder (FilesRoot/&lt;catalog&gt;/outbox); other families call it for
    /// their mail and SMS routes. StoreNewLogMessage (the app's error boundary, sent without a token) goes to the
    /// log. GoogleSignIn answers 400: no Google sign-in is here.
    /// </summary>
    public class Messaging : IRoutes
    {
        public IResult HandleAnonymous(Request r)
        {
            switch (r.Route)
            {
                case "StoreNewLogMessage":
                    Console.WriteLine($"[app log] {r.Body?["errorMessage"]}\n{r.Body?["stack"]}");
                    return Results.Json(true);
                case "GoogleSignIn":
                    return Results.BadRequest("No Google sign-in is here.");
            }
            return null;
        }

        public IResult Handle(Request r) => null;

        /// <summary>Logs a mail or SMS and keeps it as a JSON file in the company's outbox; answers the file's path.</summary>
        public static string Outbox(Request r, string kind, string to, string subject, string body)
        {
            string folder = Path.Combine(Documents.Folder(r), "outbox");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{kind}.json");
            var message = new JsonObject { ["Kind"] = kind, ["To"] = to, ["Subject"] = subject, ["Body"] = body, ["Date"] = DateTime.UtcNow };
            File.WriteAllText(path, message.ToJsonString());
            Console.WriteLine($"[outbox] {kind} to {to}: {subject} (not sent; kept in {path})");
            return path;
        }
    }
}
