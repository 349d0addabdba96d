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
    /// The look-ups that the job pages read on opening and that no other family answers (hierarchy,
    /// job types and statuses by the jobs' route names, skillsets, default contact methods, a spare
    /// drop-down's name), each from the company's stored records: an empty list while none are stored.
    /// </summary>
    public class JobLookups : IRoutes
    {
        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "GetIsHierarchy": return Results.Json(B(r.Store.Company(r.CompanyId)?["isHierarchy"]));
                case "GetHierarchyDefs": return List(r, "hierarchydefinition");
                case "GetJobTypes": return Results.Json(JobData.Array(JobTypes(r)));
                case "GetActItemStatus": return Results.Json(JobData.Array(JobStatuses(r)));
                case "GetSkillsets": return List(r, "skillset");
                case "GetDefaultContactEmails": return List(r, "defaultcontactsemailmethod");
                case "GetDefaultContactPhones": return List(r, "defaultcontactsphonemethod");
                // A new job's form fields: those of the custom forms ("form") associated with the job's type.
                case "AddJobTypeFormsToJob":
                    {
                        string type = S(r.Body?["at"]?["ActivityItemTypeID"]);
                        var forms = r.List("form").OfType<JsonObject>().Where(f => (f["CustomFormAssociations"] as JsonArray)?.OfType<JsonObject>().Any(a => S(a["ActivityItemTypeID"]) == type) == true);
                        return Results.Json(JobData.Array(forms.SelectMany(f => (f["CustomFieldDetails"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())));
                    }
                // A customer's or site's default address (its own addresses, then the stored "customersaddress" ones): null while it has none.
                case "getDefaultAddressById":
                    {
                        string id = r.Q("customerID");
                        var own = (r.List("customer").OfType<JsonObject>().FirstOrDefault(c => S(c["CustomerID"]) == id)?["Customers_AddressesCustomer"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
                        var all = own.Concat(r.List("customersaddress").OfType<JsonObject>().Where(a => S(a["CustomerID"]) == id)).Where(a => S(a["InActive"]) != "true").ToList();
                        return Results.Json((all.FirstOrDefault(a => S(a["IsDefault"]) == "true") ?? all.FirstOrDefault())?.DeepClone());
                    }
                // A customer, site or contract chosen for a job: the job as sent, with its stored timesheets (the callers read it and apply nothing).
                case "updateChargeRatesforCustSite":
                    {
                        string job = S(r.Body?["act"]?["ActivityItemID"]);
                        return Results.Json(new JsonObject { ["act"] = r.Body?["act"]?.DeepClone(), ["ts"] = JobData.Array(r.List("timesheet").OfType<JsonObject>().Where(t => job != null && job != "0" && S(t["ActivityItemId"]) == job)) });
                    }
                case "GetDropDownName":
                    return Results.Text(S(r.List("sparedropdownvalue").OfType<JsonObject>().FirstOrDefault(x => S(x["SpareDropdownValueID"]) == r.Q("value"))?["Name"]) ?? "");
            }
            return null;
        }

        private static IResult List(Request r, string name, Func<JsonObject, bool> where = null) =>
            Results.Json(JobData.Array(r.List(name).OfType<JsonObject>().Where(where ?? (_ => true))));

    }
}
