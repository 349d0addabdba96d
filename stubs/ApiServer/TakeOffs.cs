// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace ApiServer
{
    /// <summary>
    /// Take-offs (009): the plan documents of an estimate, invoice or job are its documents (the Documents family's records
    /// and bytes) whose file is a picture; each frame of the picture is a page. A page's turn, new name, deletion and
    /// scale are kept per page ("planpage"); what is drawn on a page for a line is kept with its quantity ("planobject",
    /// one per kind, line, document and page). Thumbnails, pages and totals are computed from those.
    /// </summary>
    public class TakeOffs : IRoutes
    {
        /// <summary>Search&lt;X&gt;PlanDocuments (and the count, Count&lt;X&gt;PlanDocuments) → the page types (BaseEntity) whose documents it lists.</summary>
        private static readonly Dictionary<string, string[]> Parents = new()
        {
            ["Order"] = new[] { "Orders" }, ["Invoice"] = new[] { "Sales_Invoices", "Credit_Notes" }, ["Job"] = new[] { "Activities_Items" },
        };

        public IEnumerable<string> Entities => new[] { "planpage", "planobject" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "getPlansThumbsForDocument":
                {
                    var doc = Doc(r, r.Q("docID"));
                    if (doc == null) { return Results.Json(new JsonArray()); }
                    var rows = new JsonArray();
                    foreach (int n in Pages(r, doc))
                    {
                        using var img = PageImage(r, doc, n);
                        img.Mutate(x => x.Resize(new ResizeOptions { Mode = ResizeMode.Max, Size = new Size(260, 260) }));
                        using var ms = new MemoryStream();
                        img.SaveAsJpeg(ms);
                        var t = Thumb(r, doc, n, Convert.ToBase64String(ms.ToArray()));
                        var drawn = Objects(r, doc, n).ToList();
                        t["includeTO"] = drawn.Count > 0;
                        t["quantity"] = drawn.Count;
                        rows.Add(t);
                    }
                    return Results.Json(rows);
                }
                case "getPlan":
                {
                    var doc = Doc(r, r.Body?["docID"]?.ToString());
                    int n = (int)Store.Number(r.Body?["pageN"]);
                    if (doc == null || !Pages(r, doc).Contains(n)) { return Results.NotFound(); }
                    using var img = PageImage(r, doc, n);
                    using var ms = new MemoryStream();
                    // Phones are sent JPEG, others PNG (the caller labels the data so).
                    if (r.Body?["isDroid"]?.ToString() == "true" || r.Body?["isIOS"]?.ToString() == "true") { img.SaveAsJpeg(ms); } else { img.SaveAsPng(ms); }
                    var t = Thumb(r, doc, n, Convert.ToBase64String(ms.ToArray()));
                    t["width"] = img.Width;
                    t["height"] = img.Height;
                    return Results.Json(t);
                }
                case "setPageImageScale":
                {
                    var doc = Doc(r, r.Body?["docID"]?.ToString());
                    if (doc == null) { return Results.Json(false); }
                    Page(r, doc, (int)Store.Number(r.Body?["pageN"]), true)["Scale"] = Store.Number(r.Body?["scale"]).ToString(CultureInfo.InvariantCulture);
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "rotateAndSaveSplitImages": case "deleteAndSaveSplitImages":
                {
                    var doc = Doc(r, r.Body?["docID"]?.ToString());
                    int n = (int)Store.Number(r.Body?["PageN"] ?? r.Body?["pageN"]);
                    if (doc == null || !Pages(r, doc).Contains(n)) { return Results.Json(false); }
                    var p = Page(r, doc, n, true);
                    if (r.Route == "deleteAndSaveSplitImages") { p["deleted"] = true; }
                    else
                    {
                        // The angle sent is the page's turn from how it was shown (90 a click), added to what it had.
                        if (r.Body?["rotate"]?.ToString() == "true") { p["angle"] = ((int)Store.Number(p["angle"]) + (int)Store.Number(r.Body?["angle"])) % 360; }
                        string newName = r.Body?["newName"]?.ToString();
                        if (!string.IsNullOrWhiteSpace(newName)) { p["OverrideName"] = newName; }
                    }
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "saveOrderPlanObjects": case "saveInvoicePlanObjects": case "saveChangeOrderPlanObjects": case "saveJobPlanObjects":
                {
                    if (r.Body is not JsonObject b) { return Results.Json(false); }
                    string kind = r.Route[4..^11];
                    string item = (b["orderItemID"] ?? b["invoiceItemID"] ?? b["jobItemID"])?.ToString();
                    if (string.IsNullOrEmpty(item)) { return Results.Json(false); }
                    var o = r.List("planobject").OfType<JsonObject>().FirstOrDefault(x => x["kind"]?.ToString() == kind && Store.SameKey(x["itemID"], item)
                        && Store.SameKey(x["docID"], b["docID"]?.ToString()) && Store.SameKey(x["PageN"], b["PageN"]?.ToString()));
                    if (o == null) { r.List("planobject").Add(o = new JsonObject { ["kind"] = kind, ["itemID"] = item, ["docID"] = b["docID"]?.DeepClone(), ["PageN"] = b["PageN"]?.DeepClone() }); }
                    o["data"] = b["data"]?.ToString();
                    o["quan"] = Store.Number(b["quan"]);
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "loadOrderPlanObjects":
                {
                    // Every kind of line loads here: isChange true = a change order's line, false = an invoice's or a job's, unset = an estimate's.
                    string change = r.Body?["isChange"]?.ToString();
                    var kinds = change == "true" ? new[] { "ChangeOrder" } : change == "false" ? new[] { "Invoice", "Job" } : new[] { "Order" };
                    var o = Saved(r).FirstOrDefault(x => kinds.Contains(x["kind"]?.ToString()) && Store.SameKey(x["itemID"], r.Body?["orderItemID"]?.ToString())
                        && Store.SameKey(x["docID"], r.Body?["docID"]?.ToString()) && Store.SameKey(x["PageN"], r.Body?["PageN"]?.ToString()));
                    string data = o?["data"]?.ToString();
                    return Results.Text(string.IsNullOrEmpty(data) ? "empty" : data);
                }
                case "totalOtherPages":
                {
                    // The line's quantities drawn on every other page (of this and other plans).
                    string doc = r.Body?["docID"]?.ToString(), page = r.Body?["PageN"]?.ToString();
                    var rows = Saved(r).Where(x => Store.SameKey(x["itemID"], r.Body?["orderItemID"]?.ToString()) && !(Store.SameKey(x["docID"], doc) && Store.SameKey(x["PageN"], page)));
                    return Results.Json((float)rows.Sum(x => Store.Number(x["quan"])));
                }
                case "totalEachPage":
                {
                    string doc = r.Body?["docID"]?.ToString(), item = r.Body?["orderItemID"]?.ToString();
                    var rows = Saved(r).Where(x => Store.SameKey(x["itemID"], item) && Store.SameKey(x["docID"], doc)).GroupBy(x => x["PageN"]?.ToString());
                    return Results.Json(new JsonArray(rows.Select(g => (JsonNode)new JsonObject
                    {
                        ["PageN"] = g.Key, ["docID"] = r.Body?["docID"]?.DeepClone(), ["orderItemID"] = r.Body?["orderItemID"]?.DeepClone(), ["totalCount"] = (float)g.Sum(x => Store.Number(x["quan"])),
                    }).ToArray()));
                }
                case "loadOrderPlansMeasureObject": case "loadInvoicePlansMeasureObject": case "loadJobPlansMeasureObject":
                {
                    // One stored measurement's drawing (the Controls family keeps them), to add to the page.
                    var m = r.List("planmeasurement").OfType<JsonObject>().FirstOrDefault(x => x["gud"]?.ToString() == r.Body?["gud"]?.ToString());
                    string data = m?["data"]?.ToString();
                    return Results.Text(string.IsNullOrEmpty(data) ? "empty" : data);
                }
            }
            bool count = r.Route.StartsWith("Count");
            if ((r.Route.StartsWith("Search") || count) && r.Route.EndsWith("PlanDocuments") && Parents.TryGetValue(r.Route[(count ? 5 : 6)..^13], out var types))
            {
                var rows = Documents.Of(r, types).Where(d => IsPicture(r, d)).Take(Documents.Most(r));
                if (count) { return Results.Json(rows.Count()); }
                return Results.Json(new JsonArray(rows.Select(d => d.DeepClone()).ToArray()));
            }
            return null;
        }

        private static IEnumerable<JsonObject> Saved(Request r) => r.List("planobject").OfType<JsonObject>();

        private static JsonObject Doc(Request r, string id) =>
            id == null ? null : r.List("document").OfType<JsonObject>().FirstOrDefault(d => Store.SameKey(d["DocumentID"], id));

        private static string FilePath(Request r, JsonObject doc) => Path.Combine(Documents.Folder(r), Path.GetFileName(doc["DocumentID"] + doc["FileType"]?.ToString()));

        /// <summary>Whether the document's kept bytes are a picture (a PDF or sheet can't be shown as plan pages here).</summary>
        private static bool IsPicture(Request r, JsonObject doc)
        {
            string path = FilePath(r, doc);
            try { return File.Exists(path) && Image.Identify(path) != null; }
            catch (Exception) { return false; }
        }

        /// <summary>The page numbers of a plan: one a frame of its picture, without the pages deleted.</summary>
        private static List<int> Pages(Request r, JsonObject doc)
        {
            if (!IsPicture(r, doc)) { return new List<int>(); }
            using var img = Image.Load(FilePath(r, doc));
            return Enumerable.Range(0, img.Frames.Count).Where(n => Page(r, doc, n, false)?["deleted"]?.ToString() != "true").ToList();
        }

        /// <summary>Page n of the plan, turned as it was saved.</summary>
        private static Image PageImage(Request r, JsonObject doc, int n)
        {
            using var img = Image.Load(FilePath(r, doc));
            var page = img.Frames.CloneFrame(n);
            int angle = (int)Store.Number(Page(r, doc, n, false)?["angle"]);
            if (angle != 0) { page.Mutate(x => x.Rotate(angle)); }
            return page;
        }

        private static JsonObject Page(Request r, JsonObject doc, int n, bool create)
        {
            string id = doc["DocumentID"].ToString();
            var p = r.List("planpage").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["docID"], id) && Store.SameKey(x["pageN"], n.ToString()));
            if (p == null && create) { r.List("planpage").Add(p = new JsonObject { ["docID"] = doc["DocumentID"].DeepClone(), ["pageN"] = n }); }
            return p;
        }

        /// <summary>What is drawn on page n of the plan, for any line.</summary>
        private static IEnumerable<JsonObject> Objects(Request r, JsonObject doc, int n) =>
            Saved(r).Where(x => Store.SameKey(x["docID"], doc["DocumentID"].ToString()) && Store.SameKey(x["PageN"], n.ToString()));

        private static JsonObject Thumb(Request r, JsonObject doc, int n, string bytes)
        {
            var p = Page(r, doc, n, false);
            string name = doc["Name"]?.ToString() + " p. " + (n + 1);
            return new JsonObject
            {
                ["id"] = doc["DocumentID"] + "_" + n, ["Name"] = name, ["OverrideName"] = p?["OverrideName"]?.ToString() ?? name, ["docID"] = doc["DocumentID"].DeepClone(),
                ["byteData"] = bytes, ["pageN"] = n, ["Scale"] = p?["Scale"]?.ToString() ?? "", ["isDeleted"] = false, ["includeTO"] = false, ["isChecked"] = false,
                ["quantity"] = 0, ["totalCount"] = 0, ["ext"] = doc["FileType"]?.ToString(), ["width"] = 0, ["height"] = 0,
            };
        }
    }
}
