// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Document templates of the designer (entity "template", PageGen, key TemplateID; TemplateType 0 document,
    /// 1 quote, 2 invoice). GetTemplates/GetQuoteTemplates (and their counts) list the stored documents and quotes. createDefault(Quote|Invoice)Template answer an unsaved template (TemplateID 0) filled
    /// from the company's record; createTemplate stores one and answers its key; updateTemplate(EmailOnly) merge;
    /// DeleteTemplateByID removes. Template images (logo, cover, descriptionImage, ...) are kept as files in the
    /// company's folder under templates/ (UploadTemplateImageToStorageAPI, getTemplateImage, DeleteTemplateImages);
    /// getPrisaToImage answers the company's own logo (SetCompanyLogo) for "logo", else a blank image.
    /// </summary>
    public class Templates : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "createDefaultQuoteTemplate": return Results.Json(Default(r, 1, "Quote"));
                case "createDefaultInvoiceTemplate": return Results.Json(Default(r, 2, "Invoice"));
                case "createDefaultTemplate": return Results.Json(Default(r, 0, "Proposal"));
                // The estimate's document lists: proposals (documents, type 0) and quotes (type 1), as stored.
                case "GetTemplates": return Results.Json(new JsonArray(OfType(r, 0).Select(t => t.DeepClone()).ToArray()));
                case "GetQuoteTemplates": return Results.Json(new JsonArray(OfType(r, 1).Select(t => t.DeepClone()).ToArray()));
                case "GetTemplatesCount": return Results.Json(OfType(r, 0).Count());
                case "GetQuoteTemplatesCount": return Results.Json(OfType(r, 1).Count());
                case "createTemplate":
                {
                    if (r.Body is not JsonObject t) { return Null; }
                    t = (JsonObject)t.DeepClone();
                    t["TemplateID"] = 0;
                    t["updated"] = DateTime.UtcNow;
                    t["updatedby"] = r.User["Email"]?.ToString();
                    r.Store.KeyOf("template", t);
                    r.Store.AssignKey(r.CompanyId, "template", "TemplateID", t);
                    r.List("template").Add(t);
                    r.Store.Save();
                    return Results.Json(t["TemplateID"].GetValue<long>());
                }
                case "updateTemplate": case "updateTemplateEmailOnly":
                {
                    var t = Find(r, r.Body?["TemplateID"]?.ToString());
                    if (t == null || r.Body is not JsonObject b) { return Results.Json(false); }
                    foreach (var p in b.ToList()) { if (p.Key != "TemplateID") { t[p.Key] = p.Value?.DeepClone(); } }
                    t["updated"] = DateTime.UtcNow;
                    t["updatedby"] = r.User["Email"]?.ToString();
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "DeleteTemplateByID":
                {
                    var t = Find(r, r.Body?.ToString());
                    if (t == null) { return Results.Json(false); }
                    r.List("template").Remove(t);
                    string dir = Path.Combine(Documents.Folder(r), "templates");
                    if (Directory.Exists(dir)) { foreach (var f in Directory.GetFiles(dir, t["TemplateID"] + "-*")) { File.Delete(f); } }
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "GetAllCompanyName":
                    // The templates' company name, read as plain text.
                    return Results.Text(r.Store.Company(r.CompanyId)?["CompanyName"]?.ToString() ?? "");
                case "GetSpecificOrderForTemplateMini":
                {
                    // The estimate with its customer's addresses and its totals from the stored lines (Estimates.Net/Tax).
                    var o = Estimates.Order(r, r.Q("orderID"));
                    if (o == null) { return Results.NotFound(); }
                    var c = r.List("customer").OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x["CustomerID"], o["CustomerID"]?.ToString()));
                    var m = new JsonObject();
                    foreach (var k in new[] { "OrderID", "CustomerID", "CustomerDocNo", "InvoiceDate", "InvoiceNo", "Note", "LastUpdatedBy", "CreatedBy", "QuoteNo", "DefaultTaxCodeID",
                        "OrderTakenBy", "UserDefinedReference", "ProjectID", "OrderTakenByEmail", "ActivitiesItemTypeID", "StatusID", "ContactID", "ContactTel" }) { m[k] = o[k]?.DeepClone(); }
                    foreach (var k in new[] { "BillingPostalName", "BillingAddress1", "BillingAddress2", "BillingAddress3", "BillingAddress4", "BillingCity", "BillingState", "BillingZipCode", "BillingCountry",
                        "PostalName", "Address1", "Address2", "Address3", "Address4", "ZipCode", "City", "State", "Country" }) { m[k] = (o[k] ?? c?[k])?.DeepClone(); }
                    m["BillingPostalName"] ??= c?["CustomerName"]?.DeepClone();
                    m["CustomerNameFull"] = c?["CustomerName"]?.DeepClone();
                    m["UserDefinedReference"] ??= o["UserDefinedID"]?.DeepClone();
                    m["UseBillingAddress"] = o["UseBillingAddress"]?.ToString() == "true";
                    m["OrderDate"] = o["OrderDate"]?.DeepClone() ?? DateTime.Now;
                    m["DeliveryDate"] = (o["DeliveryDate"] ?? m["OrderDate"]).DeepClone();
                    m["RequestedDate"] = (o["RequestedDate"] ?? m["OrderDate"]).DeepClone();
                    m["UpdatedDate"] = (o["UpdatedDate"] ?? m["OrderDate"]).DeepClone();
                    m["Status"] = int.TryParse(o["Status"]?.ToString(), out int st) ? st : 0;
                    m["PaymentTermDays"] = int.TryParse((o["PaymentTermDays"] ?? c?["PaymentTermDays"])?.ToString(), out int pt) ? pt : 0;
                    decimal net = Estimates.Net(r, o), vat = Estimates.Tax(r, o);
                    m["Net"] = net; m["VAT"] = vat; m["Gross"] = net + vat;
                    m["orderItemsCount"] = Estimates.Lines(r, o).Count();
                    return Results.Json(m);
                }
                case "UploadWebFileToStorage12":
                {
                    // A document sent for signature: its HTML (fileB) is kept as the estimate's (or invoice's) next version,
                    // under sent/, and listed by getProposalsList; the caller reads the version number.
                    string id = r.Body?["fileName"]?.ToString(), inv = r.Body?["isInv"]?.ToString() == "true" ? "1" : "0";
                    long version = r.List("proposal").OfType<JsonObject>().Count(p => Store.SameKey(p["orderID"], id) && p["isInv"]?.ToString() == inv) + 1;
                    string dir = Path.Combine(Documents.Folder(r), "sent");
                    Directory.CreateDirectory(dir);
                    File.WriteAllBytes(Path.Combine(dir, $"{(inv == "1" ? "invoice" : "order")}-{id}-{version}.html"), Convert.FromBase64String(r.Body?["fileB"]?.ToString() ?? ""));
                    r.List("proposal").Add(new JsonObject { ["orderID"] = id, ["versionNo"] = version.ToString(), ["isInv"] = inv, ["isApproved"] = "0", ["isDeclined"] = "0",
                        ["isViewed"] = "0", ["compID"] = r.CompanyId.ToString(), ["modtimeticks"] = DateTime.UtcNow.Ticks.ToString(), ["accesstimeticks"] = "" });
                    r.Store.Save();
                    return Results.Json(version);
                }
                case "UpdateOrderNoFormsNoCatsTemplate":
                    return Results.Json(r.List("order").OfType<JsonObject>().Any(o => Store.SameKey(o["OrderID"], r.Body?.ToString())));
                case "UpdateInvoiceNoFormsNoCatsTemplate":
                    return Results.Json(r.List("invoice").OfType<JsonObject>().Any(o => Store.SameKey(o["InvoiceID"], r.Body?.ToString())));
                case "UploadTemplateImageToStorageAPI":
                {
                    if (!r.Http.Request.HasFormContentType || r.Http.Request.Form.Files.Count == 0) { return Results.Json(false); }
                    foreach (var f in r.Http.Request.Form.Files)
                    {
                        // The file name is "<TemplateID>~<name>", the form field the image's slot.
                        string[] parts = (f.FileName ?? "").Split('~', 2);
                        if (parts.Length < 2 || Find(r, parts[0]) == null) { return Results.Json(false); }
                        string dir = Path.Combine(Documents.Folder(r), "templates");
                        Directory.CreateDirectory(dir);
                        foreach (var old in Directory.GetFiles(dir, $"{parts[0]}-{Path.GetFileName(f.Name)}.*")) { File.Delete(old); }
                        using var s = File.Create(Path.Combine(dir, $"{parts[0]}-{Path.GetFileName(f.Name)}{Path.GetExtension(parts[1])}"));
                        f.CopyTo(s);
                    }
                    return Results.Json(true);
                }
                case "getTemplateImage":
                {
                    string path = Image(r, r.Body?["templateID"]?.ToString(), r.Body?["name"]?.ToString());
                    return path == null ? Null : Results.Json(ImageFile(r.Body?["name"]?.ToString(), path, r.Body?["templateID"]));
                }
                case "DeleteTemplateImages":
                {
                    string path = Image(r, r.Body?["templateID"]?.ToString(), r.Body?["name"]?.ToString());
                    if (path == null) { return Results.Json(false); }
                    File.Delete(path);
                    return Results.Json(true);
                }
                case "getPrisaToImage":
                {
                    string folder = Documents.Folder(r);
                    string logo = r.Q("name") == "logo" && Directory.Exists(folder) ? Directory.GetFiles(folder, "logo.*").FirstOrDefault() : null;
                    if (logo != null) { return Results.Json(ImageFile("logo", logo, 0)); }
                    // No logo or picture of the company's own: a blank (transparent 1x1) image, so the page shows none.
                    return Results.Json(new JsonObject { ["id"] = r.Q("name"), ["Name"] = r.Q("name"), ["templateID"] = 0, ["ext"] = ".png", ["byteData"] = Blank });
                }
            }
            return null;
        }

        /// <summary>A JSON null (Results.Json(null) writes no body, which the callers' readers can't read).</summary>
        private const string Blank = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

        private static IResult Null => Results.Text("null", "application/json");

        private static IEnumerable<JsonObject> OfType(Request r, int type) =>
            r.List("template").OfType<JsonObject>().Where(t => (int)Store.Number(t["TemplateType"]) == type);

        private static JsonObject Find(Request r, string id) =>
            id == null ? null : r.List("template").OfType<JsonObject>().FirstOrDefault(t => Store.SameKey(t["TemplateID"], id));

        private static string Image(Request r, string templateID, string name)
        {
            string dir = Path.Combine(Documents.Folder(r), "templates");
            if (templateID == null || string.IsNullOrEmpty(name) || !Directory.Exists(dir)) { return null; }
            return Directory.GetFiles(dir, $"{templateID}-{Path.GetFileName(name)}.*").FirstOrDefault();
        }

        private static JsonObject ImageFile(string name, string path, JsonNode templateID) => new()
        {
            ["id"] = name, ["Name"] = name, ["templateID"] = templateID?.DeepClone(), ["ext"] = Path.GetExtension(path),
            ["byteData"] = Convert.ToBase64String(File.ReadAllBytes(path)),
        };

        /// <summary>A new template of the kind asked for, with the company's own name, address and contacts, every block shown.</summary>
        private static JsonObject Default(Request r, int type, string kind)
        {
            var c = r.Store.Company(r.CompanyId) ?? new JsonObject();
            string S(params string[] names) => names.Select(n => c[n]?.ToString()).FirstOrDefault(v => !string.IsNullOrEmpty(v));
            var t = new JsonObject
            {
                ["TemplateID"] = 0, ["TemplateType"] = type, ["TemplateName"] = $"{S("CompanyName", "Name")} {kind.ToLowerInvariant()}".Trim(),
                ["TemplateBasicPage"] = type != 0, ["HeaderColorStyle"] = "#1e3a5f", ["FontType"] = 0, ["FontSize"] = 1,
                ["PrintMarginsTop"] = 10, ["PrintMarginsLeft"] = 10, ["PrintMarginsRight"] = 10, ["PrintMarginsBottom"] = 10,
                ["AddressText"] = string.Join(", ", new[] { S("Address1", "AddressLine1"), S("Address2", "AddressLine2"), S("City", "Town") }.Where(x => x != null)),
                ["AddressCityText"] = S("City", "Town"), ["AddressStateText"] = S("State"), ["AddressZipText"] = S("ZipCode", "PostCode", "Zip"),
                ["TelText"] = S("WorkPhone", "Tel", "Phone"), ["WebsiteText"] = S("Website", "WebSite"), ["EmailText"] = S("Email"),
                ["ShowCompanyName"] = true, ["ShowAddress"] = true, ["ShowTel"] = true, ["ShowWebsite"] = true, ["showEmail"] = true,
                ["ShowReference"] = true, ["ShowDescription"] = true, ["ShowExpirationDate"] = type == 1, ["ShowTerms"] = true, ["ShowCreatedBy"] = true,
                ["ShowItems"] = true, ["IncludebundlleItems"] = true, ["IncludeTaxOnTotals"] = true,
                ["ShowStockCode"] = false, ["ShowStockCodeText"] = "Code", ["ShowStockCodeIndex"] = 0,
                ["ShowRef"] = false, ["ShowRefText"] = "Ref", ["ShowRefIndex"] = 1,
                ["ShowDescriptionLine"] = true, ["ShowDescriptionLineText"] = "Description", ["ShowDescriptionIndex"] = 2,
                ["ShowQuantities"] = true, ["ShowQuantitiesText"] = "Qty", ["ShowQuantitiesIndex"] = 3,
                ["ShowUnits"] = false, ["ShowUnitsText"] = "Units", ["ShowUnitsIndex"] = 4,
                ["ShowRate"] = true, ["ShowRateText"] = "Rate", ["ShowRateIndex"] = 5,
                ["ShowItemsTotal"] = true, ["ShowItemsTotalText"] = "Total", ["ShowItemsTotalIndex"] = 6,
                ["ShowDescriptionSummary"] = true, ["ShowDiscountTotal"] = true, ["ShowPaymentTerms"] = type == 2, ["ShowAccountSummary"] = type == 2,
                ["CoverVisible"] = type == 0, ["LetterVisible"] = type == 0, ["QuoteItemsVisible"] = true, ["SummaryVisible"] = true, ["TermsVisible"] = true, ["FooterVisible"] = true,
                ["LogoVis"] = true, ["LogoSize"] = 1, ["LogoPlacement"] = 0, ["useDefaultLogo"] = true,
                ["introdutionTitle"] = "Introduction", ["quoteitemsTitle"] = kind == "Invoice" ? "Invoice items" : "Quote items", ["summaryTitle"] = "Summary", ["termsTitle"] = "Terms",
                ["DescriptionLetter"] = "", ["ShowDescriptionLetter"] = type == 0, ["CreatedByText"] = "Prepared by", ["ShowReferenceText"] = "Reference", ["ValidText"] = "Valid until", ["ValidTextShow"] = type == 1,
                ["EmailSubject"] = $"{kind} from {S("CompanyName", "Name")}", ["EmailUseGreeting"] = true, ["AttachPDF"] = true, ["EmailFull"] = false,
            };
            return t;
        }
    }
}
