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
    /// The other routes of 010's controls and 008's helpers: regional vocabulary and renamed fields, the company's
    /// catalog, address details and logo (a file in the company folder), custom forms and their fields (the Forms family's records), the form
    /// toolbox, hierarchy lookups, order/invoice addresses and map positions (the stored coordinates; none stored =
    /// no match, nulls), the accounts exports (records dated within from..to), take-off measurements kept per plan
    /// page, profile reads, and the validators' column lengths (none known here: an empty list, so no limit).
    /// </summary>
    public class Controls : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "regionalvocab", "renamefield", "toolboxitem", "hierarchycompanylookup", "hierarchydefinition", "planmeasurement" };

        /// <summary>A page type (as GenericHierarchyPage sends it) → its HierarchyCompanyLookup field.</summary>
        private static readonly Dictionary<string, string> HierarchyFields = new()
        {
            ["Customers"] = "CustomerID", ["Customers_Contacts"] = "ContactID", ["Assets"] = "AssetID", ["Stock"] = "StockID", ["Orders"] = "OrderID",
            ["Activities_Items"] = "ActivityItemID", ["ProfileData"] = "ProfileDataID", ["Projects"] = "ProjectID", ["Sales_Invoices"] = "InvoiceID",
            ["PurchaseOrders"] = "PurchaseOrderID", ["Customers_Contracts"] = "ContractID", ["JobRequests"] = "RequestID",
        };

        /// <summary>
        /// The validators' column lengths (GetEntityLengthProps*): none are held here, so each validator adds only its own
        /// rules. They are answered without a token too, since the validators are kept app-wide in the host and send none.
        /// </summary>
        public IResult HandleAnonymous(Request r) => r.Route.StartsWith("GetEntityLengthProps") ? Results.Json(new JsonArray()) : null;

        public IResult Handle(Request r)
        {
            var company = r.Store.Company(r.CompanyId);
            switch (r.Route)
            {
                case "GetRegionalVocabs":
                    return Results.Json(new JsonArray(Rows(r, "regionalvocab").Where(v => r.Body?["CountryID"] == null || Store.SameKey(v["CountryID"], r.Body["CountryID"].ToString())).Select(v => v.DeepClone()).ToArray()));
                case "GetRegionalVocab":
                {
                    string value = r.Body?["value"]?.ToString();
                    var vocab = (r.Body?["regionalV"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(v => string.Equals(v["MergeName"]?.ToString(), value, StringComparison.OrdinalIgnoreCase));
                    return Results.Json(new JsonObject { ["value"] = vocab?["MergeValue"]?.ToString() ?? value });
                }
                case "SetEditedFieldNA":
                {
                    string id = FieldId(r.Body, "overrideName");
                    var f = Rows(r, "renamefield").FirstOrDefault(x => x["ID"]?.ToString() == id);
                    if (f == null)
                    {
                        f = new JsonObject { ["RnfID"] = 0, ["ID"] = id };
                        r.Store.KeyOf("renamefield", f);
                        r.Store.AssignKey(r.CompanyId, "renamefield", "RnfID", f);
                        r.List("renamefield").Add(f);
                    }
                    f["FieldName"] = r.Body?["value"]?.ToString();
                    f["IsVisible"] = r.Body?["checkBoxValue"]?.ToString() != "false";
                    r.Store.Save();
                    return Results.Json(true);
                }
                case "GetRenamedFieldNA": case "GetRenamedFieldEditVisNA":
                {
                    string id = FieldId(r.Body, "typeOverride");
                    var f = Rows(r, "renamefield").FirstOrDefault(x => x["ID"]?.ToString() == id);
                    if (r.Route == "GetRenamedFieldEditVisNA") { return Results.Json(f?["IsVisible"]?.ToString() != "false"); }
                    string name = f?["FieldName"]?.ToString();
                    return Results.Json(string.IsNullOrEmpty(name) ? r.Body?["value"]?.ToString() : name);
                }
                // The list pages' forms of the same: every field of a type at once.
                case "GetRenameFieldsForModule": return Results.Json(new JsonArray(Rows(r, "renamefield").Select(f => f.DeepClone()).ToArray()));
                case "GetRegionalVocabsByID":
                    return Results.Json(new JsonArray(Rows(r, "regionalvocab").Where(v => Store.SameKey(v["CountryID"], r.Body?.ToString())).Select(v => v.DeepClone()).ToArray()));
                case "GetRenamedFieldsNA": case "GetRenamedFieldsVisAPINA":
                {
                    var names = (r.Body?["fieldName"] as JsonArray)?.Select(n => n?.ToString()) ?? Enumerable.Empty<string>();
                    string type = string.IsNullOrEmpty(r.Body?["typeOverride"]?.ToString()) ? r.Body?["typeName"]?.ToString() : r.Body["typeOverride"].ToString();
                    return Results.Json(new JsonArray(names.Select(n =>
                    {
                        var f = Rows(r, "renamefield").FirstOrDefault(x => x["ID"]?.ToString() == type + "." + n);
                        return (JsonNode)(r.Route == "GetRenamedFieldsNA"
                            ? new JsonObject { ["typeName"] = n, ["value"] = f?["FieldName"]?.DeepClone(), ["newValue"] = f != null }
                            : new JsonObject { ["typeName"] = n, ["value"] = f?["IsVisible"]?.ToString() != "false", ["isUpdated"] = f != null });
                    }).ToArray()));
                }
                case "GetRenamedFieldVisAPINA":
                    return Results.Json(Rows(r, "renamefield").FirstOrDefault(x => x["ID"]?.ToString() == FieldId(r.Body, "typeOverride"))?["IsVisible"]?.ToString() != "false");
                case "GetCatalog": return Results.Text(company?["CompanyCatalog"]?.ToString() ?? "");
                case "GetAllCompanyDetailsAddress":
                    return Results.Json(new JsonObject
                    {
                        ["Industry"] = company?["Industry"]?.DeepClone(), ["SubscriptionStatus"] = company?["SubscriptionStatus"]?.DeepClone(), ["isSub"] = company?["isSub"]?.DeepClone(),
                        ["ProfileCompanyID"] = company?["ProfileCompanyID"]?.DeepClone(), ["TaxCodeId"] = company?["TaxCodeId"]?.DeepClone(), ["state"] = company?["State"]?.DeepClone(),
                        ["city"] = company?["City"]?.DeepClone(), ["TrialEndDate"] = company?["TrialEndDate"]?.DeepClone(),
                    });
                case "GetCompanyLogo":
                {
                    var logo = Directory.Exists(Documents.Folder(r)) ? Directory.GetFiles(Documents.Folder(r), "logo.*").FirstOrDefault() : null;
                    if (logo == null) { return Results.Json((object)null); }
                    return Results.Json(new JsonObject { ["Name"] = Path.GetFileName(logo), ["ext"] = Path.GetExtension(logo), ["byteData"] = Convert.ToBase64String(File.ReadAllBytes(logo)) });
                }
                case "SetCompanyLogo":
                    return Results.Json(r.Body is JsonValue b64 && b64.TryGetValue<string>(out var s) && SaveLogo(r, Convert.FromBase64String(s), ".png"));
                case "SetCompanyLogoStr":
                {
                    var file = r.Http.Request.HasFormContentType ? r.Http.Request.Form.Files.FirstOrDefault() : null;
                    if (file == null) { return Results.Json(false); }
                    using var ms = new MemoryStream();
                    file.CopyTo(ms);
                    string ext = Path.GetExtension(file.FileName);
                    return Results.Json(SaveLogo(r, ms.ToArray(), string.IsNullOrEmpty(ext) ? ".png" : ext));
                }

                // Custom forms are the Forms family's "form" records, their fields held in CustomFieldDetails.
                case "GetCustomForms": return Results.Json(new JsonArray(Rows(r, "form").Select(f => f.DeepClone()).ToArray()));
                case "GetCustomFormAsync":
                {
                    var f = Rows(r, "form").FirstOrDefault(x => Store.SameKey(x["FormID"], r.Q("formID")));
                    return f == null ? Results.Json((object)null) : Results.Json(f.DeepClone());
                }
                case "GetCustomFormFieldsLeftAsync": case "GetCustomFormFieldsRightAsync":
                {
                    string column = r.Route.Contains("Left") ? "1" : "2";
                    var form = Rows(r, "form").FirstOrDefault(x => Store.SameKey(x["FormID"], r.Q("formID")));
                    var fields = ((form?["CustomFieldDetails"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                        .Where(x => (x["ColumnNum"]?.ToString() ?? "1") == column).OrderBy(x => x["OrderIndex"]?.GetValue<int>() ?? 0);
                    return Results.Json(new JsonArray(fields.Select(x => x.DeepClone()).ToArray()));
                }
                case "GetToolboxItems":
                {
                    bool Want(JsonObject t, string flag) => r.Q(flag) is not string v || v != "True" || t[flag]?.ToString() == "true";
                    var items = Rows(r, "toolboxitem").Where(t => Want(t, "IsData") && Want(t, "IsInput") && Want(t, "IsAdvanced") && Search.Has(t, r.Q("searchText"), "ItemDescription"));
                    return Results.Json(new JsonArray(items.Select(t => t.DeepClone()).ToArray()));
                }
                case "GetHierarchyCompanyLookups":
                {
                    string field = HierarchyFields.TryGetValue(r.Q("type") ?? "", out var hf) ? hf : null;
                    var rows = field == null ? Enumerable.Empty<JsonObject>() : Rows(r, "hierarchycompanylookup").Where(x => Store.SameKey(x[field], r.Q("id")));
                    return Results.Json(new JsonArray(rows.Select(x => x.DeepClone()).ToArray()));
                }
                case "GetHierarchyDefinitionById":
                {
                    var d = Rows(r, "hierarchydefinition").FirstOrDefault(x => Store.SameKey(x["HierarchyDefinitionID"] ?? x["ID"], r.Q("id")));
                    return d == null ? Results.Json((object)null) : Results.Json(d.DeepClone());
                }

                case "GetOrderAddress": return Address(Record(r, "order", r.Q("orderID")));
                case "GetInvoiceAddress": return Address(Record(r, "salesinvoice", r.Q("invoiceid")));
                case "GetOrderLongLat": return Position(Record(r, "order", r.Body?.ToString()));
                case "GetJobLongLat": return Position(Record(r, "activityitem", r.Body?.ToString()));
                case "GetInvoiceLongLat": return Position(Record(r, "salesinvoice", r.Body?.ToString()));
                case "GetUserForDefaultPosition": return Position(Profile(r, r.User["ProfileDataID"]?.ToString()));

                // An estimate's tax and gross from its lines, and its customer, as the accounts export writes them.
                case "GetOrdersForSage": return Dated(r, "order", "OrderDate", o =>
                {
                    o["VAT2"] = Estimates.Tax(r, o);
                    o["GROSS2"] = Estimates.Net(r, o) + Estimates.Tax(r, o);
                    o["Customer"] = Estimates.Customer(r, o["CustomerID"])?.DeepClone();
                    // The CSV's Date column reads InvoiceDate: the estimate's last invoice date, from its stored invoices.
                    o["InvoiceDate"] ??= Rows(r, "salesinvoice").Where(i => Store.SameKey(i["OrderID"], o["OrderID"]?.ToString()))
                        .Max(i => JobData.Date(i["InvoiceDate"]));
                });
                case "GetInvoicesForSage": return Dated(r, "salesinvoice", "InvoiceDate");
                case "GetPurchaseOrdersForSage": return Dated(r, "purchaseorder", "PurchaseOrderDate");

                case "getProfileDataNA": return Results.Json(Profile(r, r.User["ProfileDataID"]?.ToString())?.DeepClone());
                case "GetProfileDataByIdAsync":
                {
                    var p = Profile(r, r.Body?.ToString());
                    // With its Profile (the account's UserID), by which the user's documents tab finds the documents.
                    return p == null ? Results.Json((object)null) : Results.Json(Users.Full(r, p));
                }
            }
            // Take-off measurements of a plan page: load/save/delete{Order,Invoice,Job}Plan(s)Measure(ment)Objects.
            foreach (var kind in new[] { "Order", "Invoice", "Job" })
            {
                if (r.Route == $"load{kind}PlansMeasureObjects")
                {
                    var rows = Rows(r, "planmeasurement").Where(m => m["kind"]?.ToString() == kind && Store.SameKey(m["orderID"], r.Body?["orderID"]?.ToString())
                        && Store.SameKey(m["docID"], r.Body?["docID"]?.ToString()) && Store.SameKey(m["PageN"], r.Body?["PageN"]?.ToString()));
                    return Results.Json(new JsonArray(rows.Select(m => (JsonNode)new JsonObject
                    {
                        ["Description"] = m["name"]?.DeepClone(), ["orderID"] = m["orderID"]?.DeepClone(), ["Quantity"] = m["quan"]?.DeepClone(),
                        ["UnitofMeasureID"] = m["UOM"]?.DeepClone(), ["docID"] = m["docID"]?.DeepClone(), ["gud"] = m["gud"]?.DeepClone(), ["created"] = true,
                    }).ToArray()));
                }
                if (r.Route == $"save{kind}PlanMeasurementObjects")
                {
                    if (r.Body is not JsonObject posted) { return Results.Text(""); }
                    string gud = posted["gud"]?.ToString();
                    var m = Rows(r, "planmeasurement").FirstOrDefault(x => !string.IsNullOrEmpty(gud) && x["gud"]?.ToString() == gud);
                    if (m == null)
                    {
                        m = new JsonObject { ["gud"] = Guid.NewGuid().ToString(), ["kind"] = kind };
                        r.List("planmeasurement").Add(m);
                    }
                    foreach (var f in new[] { "data", "name", "docID", "PageN", "UOM", "quan", "orderID" }) { m[f] = posted[f]?.DeepClone(); }
                    r.Store.Save();
                    return Results.Text(m["gud"].ToString());
                }
                if (r.Route == $"delete{kind}PlanMeasurementObjects")
                {
                    var m = Rows(r, "planmeasurement").FirstOrDefault(x => x["kind"]?.ToString() == kind && x["gud"]?.ToString() == r.Body?["gud"]?.ToString());
                    if (m != null) { r.List("planmeasurement").Remove(m); r.Store.Save(); }
                    return Results.Json(m != null);
                }
            }
            return null;
        }

        private static IEnumerable<JsonObject> Rows(Request r, string entity) => r.List(entity).OfType<JsonObject>();

        /// <summary>A renamed field's key: the type (or the name it stands in for) and the field.</summary>
        private static string FieldId(JsonNode body, string overrideField)
        {
            string type = body?[overrideField]?.ToString();
            return (string.IsNullOrEmpty(type) ? body?["typeName"]?.ToString() : type) + "." + body?["fieldName"];
        }

        private static bool SaveLogo(Request r, byte[] bytes, string ext)
        {
            if (bytes.Length == 0) { return false; }
            string folder = Documents.Folder(r);
            Directory.CreateDirectory(folder);
            foreach (var old in Directory.GetFiles(folder, "logo.*")) { File.Delete(old); }
            File.WriteAllBytes(Path.Combine(folder, "logo" + ext), bytes);
            return true;
        }

        private static JsonObject Record(Request r, string entity, string id)
        {
            var list = Rows(r, entity).ToList();
            string key = r.Store.KeyOf(entity, list.FirstOrDefault());
            return key == null ? null : list.FirstOrDefault(x => Store.SameKey(x[key], id));
        }

        private static JsonObject Profile(Request r, string id) => Rows(r, "profiledata").FirstOrDefault(p => Store.SameKey(p["ProfileDataID"], id));

        private static IResult Address(JsonObject o)
        {
            if (o == null) { return Results.Json((object)null); }
            var a = new JsonObject();
            foreach (var f in new[] { "PostalName", "Address1", "Address2", "Address3", "Address4", "ZipCode", "City", "State", "Country" }) { a[f] = o[f]?.DeepClone(); }
            return Results.Json(a);
        }

        /// <summary>The stored coordinates; with none (no map look-up is here) both are null: no match.</summary>
        private static IResult Position(JsonObject o) =>
            Results.Json(new JsonObject { ["latitude"] = o?["Latitude"]?.DeepClone(), ["longitude"] = o?["Longitude"]?.DeepClone() });

        private static IResult Dated(Request r, string entity, string field, Action<JsonObject> complete = null)
        {
            DateTime.TryParse(r.Body?["from"]?.ToString(), out var from);
            bool hasTo = DateTime.TryParse(r.Body?["to"]?.ToString(), out var to);
            var rows = Rows(r, entity).Where(x => DateTime.TryParse((x[field] ?? x["DateAdded"])?.ToString(), out var d) && d >= from && (!hasTo || d <= to));
            var copies = rows.Select(x => (JsonObject)x.DeepClone()).ToList();
            copies.ForEach(x => complete?.Invoke(x));
            return Results.Json(new JsonArray(copies.ToArray()));
        }
    }
}
