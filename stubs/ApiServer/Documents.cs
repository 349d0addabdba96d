// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Documents and images of every record (entity "document"): CreateAndAddDocumentAzure makes the record,
    /// UploadFilesToStorage*/UploadFileToStorageThumbAPIImage keep the bytes (multipart) in the company's file
    /// folder under FilesRoot, getDocumentFromStorage* serve them back (a TestLink answers a one-use link that a
    /// browser opens without a token), renameDocumentFromStorage, deleteDocumentFromStorage/DeleteDocument,
    /// Search*Documents, getStockImage(s), getContainerSize (the bytes kept). No storage plan is held here:
    /// GetAddonsList answers [] and UpdateStorageSubscriptionAddon null (GetSubscriptionForCompany: Users.cs).
    /// </summary>
    public class Documents : IRoutes
    {
        /// <summary>Search&lt;X&gt;Documents → the page types (baseEntity) whose documents it lists.</summary>
        private static readonly Dictionary<string, string[]> Searches = new()
        {
            ["Contact"] = new[] { "Customers_Contacts" }, ["Stock"] = new[] { "Stock" }, ["Customer"] = new[] { "Customers", "CustSuppSite" },
            ["Asset"] = new[] { "Assets" }, ["Job"] = new[] { "Activities_Items" }, ["Project"] = new[] { "Projects" }, ["Order"] = new[] { "Orders" },
            ["Invoice"] = new[] { "Sales_Invoices", "Purchase_Invoices", "Credit_Notes" }, ["User"] = new[] { "ProfileData" },
            ["Traceable"] = new[] { "Warehouse_Bin_TraceableItems" },
        };

        /// <summary>One-use download links: key → (company folder, file name, download name).</summary>
        private static readonly ConcurrentDictionary<string, (string, string, string)> Links = new();

        public IEnumerable<string> Entities => new[] { "document" };

        public IResult HandleAnonymous(Request r)
        {
            if (r.Route != "documentLink" || r.Q("key") is not string key || !Links.TryRemove(key, out var link)) { return null; }
            string path = Path.Combine(link.Item1, link.Item2);
            return File.Exists(path) ? Results.File(File.ReadAllBytes(path), "application/octet-stream", link.Item3) : Results.NotFound();
        }

        public IResult Handle(Request r)
        {
            string folder = Folder(r);
            switch (r.Route)
            {
                case "CreateAndAddDocumentAzure":
                    if (r.Body is not JsonObject b) { return Results.Json(new JsonObject { ["value"] = "Nothing was sent.", ["data"] = -1 }); }
                    var doc = new JsonObject
                    {
                        ["DocumentID"] = 0, ["Name"] = b["name"]?.ToString(), ["Description"] = b["description"]?.ToString(), ["FileType"] = b["ext"]?.ToString(),
                        ["DateAdded"] = DateTime.Now, ["AddedBy"] = r.User["DisplayName"]?.ToString() ?? r.User["Email"]?.ToString(),
                        ["IsImage"] = b["isImage"]?.ToString() == "true", ["FileSize"] = b["fileSize"]?.DeepClone() ?? 0,
                        ["BaseEntity"] = b["baseEntity"]?.ToString(), ["EntityID"] = b["entityID"]?.ToString() ?? b["baseEntityID"]?.ToString(),
                        ["IsPlan"] = b["isPlan"]?.ToString() == "true", ["IsProject"] = b["isProject"]?.ToString() == "true",
                    };
                    r.Store.KeyOf("document", doc);
                    r.Store.AssignKey(r.CompanyId, "document", "DocumentID", doc);
                    r.List("document").Add(doc);
                    r.Store.Save();
                    return Results.Json(new JsonObject { ["value"] = "", ["data"] = doc["DocumentID"].DeepClone() });
                case "UploadFilesToStorageAPIImage": case "UploadFilesToStorageAPIAIImage": case "UploadFilesToStorageAPIEstimateDocTemp":
                    return Results.Json(Keep(r, folder));
                case "UploadFileToStorageThumbAPIImage":
                    return Results.Json(Keep(r, Path.Combine(folder, "thumbs")));
                case "getDocumentFromStorageAPI":
                {
                    string path = FilePath(r, folder, r.Q("fileName"), r.Q("isThumb") == "true");
                    if (path == null) { return Results.NoContent(); }
                    return Results.File(File.ReadAllBytes(path), "application/octet-stream", DownloadName(r, r.Q("fileName")));
                }
                case "getDocumentFromStorage": case "getStockImage":
                {
                    var stockImage = r.Route == "getStockImage" ? StockImage(r) : null;
                    string name = r.Q("fileName") ?? (stockImage == null ? null : stockImage["DocumentID"] + stockImage["FileType"]?.ToString());
                    string path = FilePath(r, folder, name, r.Q("isThumb") == "true");
                    if (r.Route == "getStockImage")
                    {
                        if (stockImage == null) { return Results.Json((object)null); }
                        var o = Out(stockImage);
                        if (path != null) { o["tempImage"] = DataUri(path); }
                        return Results.Json(o);
                    }
                    return Results.Json(new JsonObject { ["data"] = path == null ? null : Convert.ToBase64String(File.ReadAllBytes(path)), ["name"] = path == null ? null : DownloadName(r, name) });
                }
                case "getStockImages":
                {
                    string stock = r.Q("stockID");
                    var imgs = Docs(r).Where(d => d["BaseEntity"]?.ToString() == "Stock" && Store.SameKey(d["EntityID"], stock) && d["IsImage"]?.ToString() == "true");
                    return Results.Json(new JsonArray(imgs.Select(d =>
                    {
                        var o = Out(d);
                        string path = FilePath(r, folder, d["DocumentID"] + d["FileType"]?.ToString(), true);
                        if (path != null) { o["tempImage"] = DataUri(path); }
                        return (JsonNode)o;
                    }).ToArray()));
                }
                case "getDocumentFromStorageAPITestLink":
                {
                    string name = r.Body?["fileName"]?.ToString() ?? r.Body?.ToString();
                    string path = FilePath(r, folder, name, r.Body?["isThumb"]?.ToString() == "true");
                    if (path == null) { return Results.Json(new JsonObject { ["link"] = "error", ["name"] = name }); }
                    string key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                    Links[key] = (Path.GetDirectoryName(path), Path.GetFileName(path), DownloadName(r, name));
                    var req = r.Http.Request;
                    return Results.Json(new JsonObject { ["link"] = $"{req.Scheme}://{req.Host}/documentLink?key={key}", ["name"] = DownloadName(r, name) });
                }
                case "renameDocumentFromStorage":
                {
                    var d = Docs(r).FirstOrDefault(x => Store.SameKey(x["DocumentID"], r.Body?["docID"]?.ToString()));
                    string newName = r.Body?["nameName"]?.ToString();
                    if (d == null || string.IsNullOrWhiteSpace(newName)) { return Results.Json(false); }
                    d["Name"] = newName;
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "deleteDocumentFromStorage": case "deleteAIImageDocumentFromStorage":
                {
                    string name = Path.GetFileName(r.Body?.ToString() ?? "");
                    bool any = false;
                    foreach (var p in new[] { Path.Combine(folder, name), Path.Combine(folder, "thumbs", name) })
                    {
                        if (name.Length > 0 && File.Exists(p)) { File.Delete(p); any = true; }
                    }
                    // A record whose bytes never arrived may still be deleted.
                    return Results.Json(any || Docs(r).Any(d => d["DocumentID"] + d["FileType"]?.ToString() == name));
                }
                case "DeleteDocument":
                {
                    var d = Docs(r).FirstOrDefault(x => Store.SameKey(x["DocumentID"], Accounts.Field(r.Body, "DocumentID") ?? r.Body?.ToString()));
                    if (d == null) { return Results.Json(false); }
                    r.List("document").Remove(d);
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "getContainerSize":
                    return Results.Json(Directory.Exists(folder) ? new DirectoryInfo(folder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0L);
                case "UpdateStorageSubscriptionAddon":
                    return Results.Json((object)null);
                case "GetAddonsList":
                    return Results.Json(new JsonArray());
            }
            if (r.Route.StartsWith("Search") && r.Route.EndsWith("Documents") && Searches.TryGetValue(r.Route[6..^9], out var types))
            {
                var rows = Of(r, types).Where(d => Notes.InRange(r.Body, d["DateAdded"]) && Notes.Matches(r.Body, d, "Name", "Description"));
                return Results.Json(new JsonArray(rows.Take(Most(r)).Select(d => (JsonNode)Out(d)).ToArray()));
            }
            return null;
        }

        /// <summary>
        /// A record's documents as a search posts it (fields in any case): those of a page type in types whose EntityID is the
        /// ParentID, pictures or not as isImage asks (either when it is not sent), newest first.
        /// </summary>
        public static IEnumerable<JsonObject> Of(Request r, string[] types)
        {
            string parent = Accounts.Field(r.Body, "ParentID");
            bool? image = Accounts.Field(r.Body, "isImage") is string iv ? iv == "true" : null;
            return Docs(r).Where(d => types.Contains(d["BaseEntity"]?.ToString()) && Store.SameKey(d["EntityID"], parent)
                    && (image == null || (d["IsImage"]?.ToString() == "true") == image))
                .OrderByDescending(d => JobData.Date(d["DateAdded"]));
        }

        /// <summary>The most results a search asks for (MaxResults), or no bound.</summary>
        public static int Most(Request r) => int.TryParse(Accounts.Field(r.Body, "MaxResults"), out int m) && m > 0 ? m : int.MaxValue;

        /// <summary>The company's file folder (its catalog without hyphens, as the start makes it).</summary>
        public static string Folder(Request r)
        {
            string catalog = r.Store.Company(r.CompanyId)?["CompanyCatalog"]?.ToString()?.Replace("-", "") ?? "company" + r.CompanyId;
            return Path.Combine(r.FilesRoot, Path.GetFileName(catalog));
        }

        private static IEnumerable<JsonObject> Docs(Request r) => r.List("document").OfType<JsonObject>();

        private static JsonObject Out(JsonObject d)
        {
            var o = (JsonObject)d.DeepClone();
            o["tempImage"] = null;
            return o;
        }

        private static JsonObject StockImage(Request r)
        {
            string stock = r.Q("stockID");
            return Docs(r).FirstOrDefault(d => d["BaseEntity"]?.ToString() == "Stock" && Store.SameKey(d["EntityID"], stock) && d["IsImage"]?.ToString() == "true");
        }

        /// <summary>Keeps each posted file under its file name ("&lt;DocumentID&gt;&lt;ext&gt;"), when a document record has that key.</summary>
        private static bool Keep(Request r, string folder)
        {
            if (!r.Http.Request.HasFormContentType) { return false; }
            var files = r.Http.Request.Form.Files;
            if (files.Count == 0) { return false; }
            Directory.CreateDirectory(folder);
            foreach (var f in files)
            {
                string name = Path.GetFileName(f.FileName ?? "");
                if (name.Length == 0) { return false; }
                using var s = File.Create(Path.Combine(folder, name));
                f.CopyTo(s);
                var d = Docs(r).FirstOrDefault(x => x["DocumentID"] + x["FileType"]?.ToString() == name);
                if (d != null && !folder.EndsWith("thumbs")) { d["FileSize"] = f.Length; }
            }
            r.Store.Save();
            return true;
        }

        private static string FilePath(Request r, string folder, string name, bool thumb)
        {
            if (string.IsNullOrEmpty(name)) { return null; }
            name = Path.GetFileName(name);
            string p = Path.Combine(folder, thumb ? "thumbs" : "", name);
            if (thumb && !File.Exists(p)) { p = Path.Combine(folder, name); }
            return File.Exists(p) ? p : null;
        }

        /// <summary>The document's own name with its extension, for a download.</summary>
        private static string DownloadName(Request r, string fileName)
        {
            var d = Docs(r).FirstOrDefault(x => x["DocumentID"] + x["FileType"]?.ToString() == fileName);
            if (d == null) { return fileName; }
            string n = d["Name"]?.ToString() ?? fileName;
            string ext = d["FileType"]?.ToString() ?? "";
            return n.EndsWith(ext, StringComparison.OrdinalIgnoreCase) ? n : n + ext;
        }

        private static string DataUri(string path)
        {
            string ext = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            string mime = ext is "png" or "gif" or "bmp" or "webp" ? "image/" + ext : ext is "svg" ? "image/svg+xml" : "image/jpeg";
            return $"data:{mime};base64,{Convert.ToBase64String(File.ReadAllBytes(path))}";
        }
    }
}
