// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The company's custom forms (012): a new form's blank record with its own FormID, the forms list
    /// (MiniForm, from the stored forms' title and type), a form with its fields by FormID, and clone.
    /// /CreateForm stores the form through the generic "form" records.
    /// </summary>
    public class Forms : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "form" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "DownloadJobsheetEmail":
                case "DownloadJobsheetAssetEmail2":
                case "DownloadJobsheetUserEmail":
                    // A filled form's PDF (View on a job's, an asset's or a user's forms tab) is drawn by the back end's renderer,
                    // which is not rebuilt here: it answers no file (null), which those tabs show as nothing.
                    return Results.Json((object)null);
                case "CreateNewCustomForm":
                    return Results.Json(new JsonObject { ["FormID"] = Guid.NewGuid().ToString(), ["CustomFieldDetails"] = new JsonArray(), ["CustomFormAssociations"] = new JsonArray() });
                case "GetCustomFormsMini":
                    return Results.Json(new JsonArray(r.List("form").OfType<JsonObject>().Select(f => new JsonObject
                    {
                        ["FormID"] = f["FormID"]?.DeepClone(),
                        ["FormName"] = f["TitleText"]?.DeepClone(),
                        ["FormTypeProcessed"] = f["Formtype2"]?.DeepClone(),
                        ["JobTypeProcessed"] = f["Formjobtype2"]?.DeepClone(),
                    }).ToArray()));
                case "GetCustomFormFieldsAsync":
                    var form = Find(r, r.Body?.ToString());
                    return form == null ? Results.NotFound() : Results.Json(form.DeepClone());
                case "CloneCustomForm":
                    var source = Find(r, r.Body?["FormID"]?.ToString());
                    if (source == null) { return Results.Json(false); }
                    var copy = (JsonObject)source.DeepClone();
                    copy["FormID"] = Guid.NewGuid().ToString();
                    r.List("form").Add(copy);
                    r.Store.Save();
                    return Results.Json(true);
            }
            return null;
        }

        private static JsonObject Find(Request r, string id)
        {
            return r.List("form").OfType<JsonObject>().FirstOrDefault(f => Store.SameKey(f["FormID"], id));
        }
    }
}
