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
                case "GetDropDownName":
                    return Results.Text(S(r.List("sparedropdownvalue").OfType<JsonObject>().FirstOrDefault(x => S(x["SpareDropdownValueID"]) == r.Q("value"))?["Name"]) ?? "");
            }
            return null;
        }

        private static IResult List(Request r, string name, Func<JsonObject, bool> where = null) =>
            Results.Json(JobData.Array(r.List(name).OfType<JsonObject>().Where(where ?? (_ => true))));

    }
}
