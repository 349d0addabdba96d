// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static ApiServer.JobData;

namespace ApiServer
{
    /// <summary>
    /// The look-ups that the job pages read on opening (layouts, renamed fields, regional words,
    /// hierarchy, job types and statuses, skillsets, tax codes, units, spare drop-downs, users), each
    /// answered from the company's stored records of that name: an empty list while none are stored.
    /// Interim: the look-up family of the admin pages answers these too once it is in the build.
    /// </summary>
    public class JobLookups : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetLayouts": return List(r, "layout", x => S(x["PanelID"]) == r.Q("panelID"));
                case "GetRenameFieldsForModule": return List(r, "renamefield", x => S(x["ID"]) == r.Q("ID"));
                case "GetRegionalVocabsByID": return List(r, "regionalvocab");
                case "GetRenamedFieldsNA":
                    return Results.Json(new JsonArray(Names(r).Select(f => (JsonNode)new JsonObject { ["typeName"] = f, ["value"] = S(r.Body?["value"]), ["newValue"] = false }).ToArray()));
                case "GetRenamedFieldsVisAPINA":
                    return Results.Json(new JsonArray(Names(r).Select(f => (JsonNode)new JsonObject
                    {
                        ["typeName"] = f, ["value"] = Hidden(r, f) ? false : B(r.Body?["value"]), ["isUpdated"] = Hidden(r, f),
                    }).ToArray()));
                case "GetRenamedFieldNA": return Results.Json(S(r.Body?["value"]) ?? "");
                case "GetRenamedFieldVisAPINA": return Results.Json(!Hidden(r, S(r.Body?["fieldName"])) && B(r.Body?["value"]));
                case "GetIsHierarchy": return Results.Json(B(r.Store.Company(r.CompanyId)?["isHierarchy"]));
                case "GetHierarchyDefs": return List(r, "hierarchydefinition");
                case "GetJobTypes":
                case "GetActItemTypes":
                    return Results.Json(JobData.Array(JobTypes(r)));
                case "GetJobStatuses":
                case "GetActItemStatus":
                    return Results.Json(JobData.Array(JobStatuses(r)));
                case "GetSkillsets": return List(r, "skillset");
                case "GetNominalCodes": return List(r, "nominalcode");
                case "GetTaxCodesSales":
                case "GetTaxCodesPurchase":
                    string flag = r.Route == "GetTaxCodesSales" ? "IsSaleTaxCode" : "IsPurchaseTaxCode";
                    return Results.Json(new JsonArray(r.List("taxcode").OfType<JsonObject>().Where(t => S(t[flag]) != "false")
                        .Select(t => (JsonNode)new JsonObject { ["TaxCodeID"] = t["TaxCodeID"]?.DeepClone(), ["FormatTaxCodeValueOneLine"] = S(t["reference"]) + " " + S(t["value"]) + "%" }).ToArray()));
                case "GetUnitsofMeasureMini": return List(r, "unitsofmeasure");
                case "GetDefaultContactEmails": return List(r, "defaultcontactsemailmethod");
                case "GetDefaultContactPhones": return List(r, "defaultcontactsphonemethod");
                case "GetAllSpareDropDownItemsTask": return List(r, "sparedropdownvalue");
                case "GetDropDownName":
                    return Results.Text(S(r.List("sparedropdownvalue").OfType<JsonObject>().FirstOrDefault(x => S(x["SpareDropdownValueID"]) == r.Q("value"))?["Name"]) ?? "");
                case "GetAllCompanyUsersMiniSimpleTask":
                    return Results.Json(new JsonArray(r.Store.Users.OfType<JsonObject>().Where(u => L(u["CompanyID"]) == r.CompanyId).Select(u => (JsonNode)new JsonObject
                    {
                        ["ProfileDataID"] = u["ProfileDataID"]?.DeepClone(), ["UserID"] = S(u["UserID"]), ["Fullname"] = S(u["DisplayName"]),
                    }).ToArray()));
            }
            return null;
        }

        private static IResult List(Request r, string name, Func<JsonObject, bool> where = null) =>
            Results.Json(JobData.Array(r.List(name).OfType<JsonObject>().Where(where ?? (_ => true))));

        private static IEnumerable<string> Names(Request r) =>
            (r.Body?["fieldName"] as JsonArray)?.Select(S).Where(s => s != null) ?? Enumerable.Empty<string>();

        /// <summary>A field that the company's stored renames mark hidden.</summary>
        private static bool Hidden(Request r, string field) =>
            r.List("renamefield").OfType<JsonObject>().Any(x => S(x["FieldName"]) == field && S(x["IsVisible"]) == "false");
    }
}
