// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// What no server here can do: nothing is mailed or texted. Outbox() writes a message to the stand-in's log
    /// and to a file in the company's outbox folder (FilesRoot/&lt;catalog&gt;/outbox); other families call it for
    /// their mail and SMS routes. StoreNewLogMessage (the app's error boundary, sent without a token) goes to the
    /// log. GoogleSignIn answers 400: no Google sign-in is here. v3/mail/send is the mail service's send (the app's
    /// SendGrid client, pointed here by its SendGridHost setting): each message, with its attachments, goes to the outbox
    /// of the company whose account sends or replies, else to the stand-in's own outbox (FilesRoot/outbox), and 202 answers.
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
                case "v3/mail/send":
                {
                    if (r.Body is not JsonObject m) { return Results.BadRequest(); }
                    string from = m["from"]?["email"]?.ToString(), replyTo = m["reply_to"]?["email"]?.ToString();
                    var account = Accounts.Find(r.Store, from) ?? Accounts.Find(r.Store, replyTo);
                    string folder = account == null ? r.FilesRoot
                        : Documents.Folder(new Request { Store = r.Store, FilesRoot = r.FilesRoot, CompanyId = account["CompanyID"].GetValue<long>() });
                    var content = m["content"] as JsonArray;
                    string html = content?.FirstOrDefault(c => c?["type"]?.ToString() == "text/html")?["value"]?.ToString() ?? content?.FirstOrDefault()?["value"]?.ToString();
                    foreach (var p in (m["personalizations"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        string to = string.Join(", ", (p["to"] as JsonArray ?? new JsonArray()).Select(t => t?["email"]?.ToString()));
                        string path = Outbox(folder, "mail", to, p["subject"]?.ToString() ?? m["subject"]?.ToString(), html);
                        foreach (var a in (m["attachments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                        {
                            File.WriteAllBytes(Path.ChangeExtension(path, null) + "-" + Path.GetFileName(a["filename"]?.ToString() ?? "attachment"), Convert.FromBase64String(a["content"]?.ToString() ?? ""));
                        }
                    }
                    return Results.StatusCode(202);
                }
            }
            return null;
        }

        public IResult Handle(Request r) => null;

        /// <summary>Logs a mail or SMS and keeps it as a JSON file in the company's outbox; answers the file's path.</summary>
        public static string Outbox(Request r, string kind, string to, string subject, string body) => Outbox(Documents.Folder(r), kind, to, subject, body);

        private static string Outbox(string companyFolder, string kind, string to, string subject, string body)
        {
            string folder = Path.Combine(companyFolder, "outbox");
            Directory.CreateDirectory(folder);
            // Named by the moment it was written; another message of the same millisecond gets the next free number, not its file.
            string name = $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{kind}", path = Path.Combine(folder, name + ".json");
            for (int n = 2; File.Exists(path); n++) { path = Path.Combine(folder, $"{name}-{n}.json"); }
            var message = new JsonObject { ["Kind"] = kind, ["To"] = to, ["Subject"] = subject, ["Body"] = body, ["Date"] = DateTime.UtcNow };
            File.WriteAllText(path, message.ToJsonString());
            Console.WriteLine($"[outbox] {kind} to {to}: {subject} (not sent; kept in {path})");
            return path;
        }
    }
}
