// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The company's lookup lists that the drop-down editors (010's *DDDialog and Edit* dialogs) add to, edit
    /// and delete, and that the pages read back: tax codes, units, teams, job and estimate types, statuses,
    /// asset types, builder groups, nominal codes, invoice stages, regions, job titles, departments, price bands,
    /// payment terms and types, warehouses and bins, spare drop-down values.
    /// </summary>
    public class Lookups : IRoutes
    {
        /// <summary>Entity name → key property (as the model spells it).</summary>
        private static readonly Dictionary<string, string> Keys = new()
        {
            ["taxcode"] = "TaxCodeID", ["unitofmeasure"] = "MeasureID", ["team"] = "TeamID", ["activityitemtype"] = "ActivityItemTypeID",
            ["jobstatus"] = "ActivityItemStatusID", ["orderstatus"] = "OrderItemStatusID", ["estitemtype"] = "EstimateItemTypeID",
            ["assettype"] = "AssetTypeID", ["assetsubtype"] = "AssetSubTypeID", ["stockcategory"] = "StockCategoryID",
            ["stocklistcategory"] = "StockCategoryID", ["stocklistsubcategory"] = "StockCategoryID", ["nominalcode"] = "NominalCodeID",
            ["invoicestage"] = "StageID", ["region"] = "RegionID", ["jobtitle"] = "ID", ["department"] = "DepartmentID",
            ["priceband"] = "PriceBandID", ["paymentterm"] = "TermID", ["paymenttype"] = "PaymentTypeID", ["warehouse"] = "WarehouseID",
            ["bin"] = "BinID", ["sparedropdownvalue"] = "SpareDropdownValueID", ["reminder"] = "ReminderItemID",
        };

        /// <summary>Search&lt;X&gt;Reminders (a record's reminders tab) → the reminder's field that holds the record's key (ParentID).</summary>
        private static readonly Dictionary<string, string> ReminderOwners = new()
        {
            ["Customer"] = "CustomerID", ["Contact"] = "ContactID", ["Stock"] = "StockID", ["Order"] = "OrderID",
            ["Job"] = "ActivityItemID", ["User"] = "OwnerProfileDataID",
        };

        /// <summary>List routes → entity.</summary>
        private static readonly Dictionary<string, string> Lists = new(StringComparer.OrdinalIgnoreCase)
        {
            ["GetTaxCodes"] = "taxcode", ["GetUnitsofMeasure"] = "unitofmeasure", ["GetUnitsofMeasureMini"] = "unitofmeasure",
            ["GetTeams"] = "team", ["GetUsersTeams"] = "team", ["GetUSerTeamsList"] = "team",
            ["GetActItemTypes"] = "activityitemtype", ["GetActivityItemTypes"] = "activityitemtype", ["GetJobStatuses"] = "jobstatus",
            ["GetOrderStatus"] = "orderstatus", ["GetOrderStatusMini"] = "orderstatus", ["GetEstItemTypes"] = "estitemtype",
            ["GetAssetTypes"] = "assettype", ["GetAssetSubTypes"] = "assetsubtype", ["GetStockCategory"] = "stockcategory",
            ["GetStockListCategory"] = "stocklistcategory",
            ["GetNominalCodes"] = "nominalcode", ["GetInvoiceStagesOrd"] = "invoicestage", ["GetRegions"] = "region", ["GetRegionsMini"] = "region",
            ["GetJobTitles"] = "jobtitle", ["GetDepartments"] = "department", ["GetPriceBands"] = "priceband", ["GetPaymentTerms"] = "paymentterm",
            ["GetPaymentTypes"] = "paymenttype", ["GetWarehousess"] = "warehouse", ["GetStockWarehouses"] = "warehouse",
            ["GetAllBins"] = "bin", ["GetAllSpareDropDownItemsTask"] = "sparedropdownvalue",
        };

        /// <summary>One record by key: route → (entity, query parameter).</summary>
        private static readonly Dictionary<string, (string, string)> ById = new(StringComparer.OrdinalIgnoreCase)
        {
            ["GetTaxCodeByID"] = ("taxcode", null), ["GetUnitsofMeasureByID"] = ("unitofmeasure", null), ["GetActivityItemTypeById"] = ("activityitemtype", null),
            ["GetActivityItemTypeByIdOrd"] = ("activityitemtype", null), ["GetCategoriesAsync"] = ("stockcategory", null), ["GetWarehousesByID"] = ("warehouse", null),
            ["GetWarehousesBinByID"] = ("bin", null),
        };

        /// <summary>Add/Update routes of the Edit* dialogs (answer true) → entity.</summary>
        private static readonly Dictionary<string, string> Writes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["AddJobTypeToGCM"] = "activityitemtype", ["UpdateJobTypeToGCM"] = "activityitemtype", ["AddJobStatusToGCM"] = "jobstatus", ["UpdateJobStatusToGCM"] = "jobstatus",
            ["AddOrderStatusToGCM"] = "orderstatus", ["UpdateOrderStatusToGCM"] = "orderstatus", ["AddEstTypeToGCM"] = "estitemtype", ["UpdateEstTypeCatToGCM"] = "estitemtype",
            ["AddUnitToGCM"] = "unitofmeasure", ["UpdateUnitToGCM"] = "unitofmeasure", ["AddTeamToGCM"] = "team", ["UpdateTeamToGCM"] = "team",
            ["AddAssetTypeAndFormsToGCM"] = "assettype", ["UpdateAssetTypeAndFormsToGCM"] = "assettype", ["AddAssetSubTypeAndFormsToGCM"] = "assetsubtype",
            ["UpdateAssetSubTypeAndFormsToGCM"] = "assetsubtype", ["AddStockCat"] = "stockcategory", ["UpdateStockCat"] = "stockcategory",
            ["AddInvoiceStageToGCM"] = "invoicestage", ["UpdateInvoiceStageToGCM"] = "invoicestage",
        };

        /// <summary>Delete routes (answer "" when gone, else the reason) → entity.</summary>
        private static readonly Dictionary<string, string> Deletes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["DeleteActivitiesItemsType"] = "activityitemtype", ["DeleteJobStatus"] = "jobstatus", ["DeleteEstimateStatus"] = "orderstatus",
            ["DeleteOrdersItemsType"] = "estitemtype", ["DeleteUnit"] = "unitofmeasure", ["DeleteTeam"] = "team", ["DeleteAssetType"] = "assettype",
            ["DeleteAssetSubType"] = "assetsubtype", ["DeleteStockCat"] = "stockcategory", ["DeleteInvoiceStageC"] = "invoicestage",
        };

        /// <summary>Whole-list saves (the grid's rows as edited; a row left out is deleted) → entity. Answer {value, data}.</summary>
        private static readonly Dictionary<string, string> Replaces = new(StringComparer.OrdinalIgnoreCase)
        {
            ["updateTaxCodesValues"] = "taxcode", ["updatePriceBandsValues"] = "priceband", ["updatePaymentTermsValues"] = "paymentterm",
            ["updatePaymentTypesValues"] = "paymenttype", ["updateWarehousesValues"] = "warehouse", ["updateGenericListsJobTitles"] = "jobtitle",
            ["updateGenericListsRegions"] = "region", ["updateGenericListsDepartments"] = "department", ["updateGenericListsStockCategory"] = "stockcategory",
            ["updateGenericListsStockListCategory"] = "stocklistcategory", ["updateGenericListsStockListSubCategory"] = "stocklistsubcategory",
            ["updateGenericListsUsers_Teams"] = "team", ["updateNominalCodesValues"] = "nominalcode",
        };

        public IEnumerable<string> Entities => Keys.Keys;

        public IResult Handle(Request r)
        {
            string route = r.Route;
            if (Lists.TryGetValue(route, out var entity))
            {
                var rows = Rows(r, entity);
                if (route.StartsWith("GetTaxCodes")) { rows = rows.Where(t => t["active"]?.ToString() != "false"); }
                return Results.Json(new JsonArray(rows.Select(Out).ToArray()));
            }
            switch (route)
            {
                case "GetTaxCodesMini": case "GetTaxCodesMiniCalc":
                    return Results.Json(new JsonArray(Rows(r, "taxcode").Where(t => t["active"]?.ToString() != "false").Select(Out).ToArray()));
                case "GetTaxCodesSales": case "GetTaxCodesPurchase":
                    string flag = route.EndsWith("Sales") ? "IsSaleTaxCode" : "IsPurchaseTaxCode";
                    return Results.Json(new JsonArray(Rows(r, "taxcode").Where(t => t["active"]?.ToString() != "false" && t[flag]?.ToString() != "false").Select(Out).ToArray()));
                case "GetInvoiceStages":
                    var stages = Rows(r, "invoicestage");
                    if (r.Q("acttype") is string at) { stages = stages.Where(s => Store.SameKey(s["ActivityTypeID"], at)); }
                    return Results.Json(new JsonArray(stages.Select(Out).ToArray()));
                case "GetBinsForWarehouse": case "GetBinsForWarehouseInactive":
                    string wh = r.Q("warehouseID") ?? r.Q("id") ?? r.Query.FirstOrDefault().Value.ToString();
                    bool inactive = route.EndsWith("Inactive");
                    return Results.Json(new JsonArray(Rows(r, "bin").Where(b => Store.SameKey(b["WarehouseID"], wh) && (inactive || b["InActive"]?.ToString() != "true")).Select(Out).ToArray()));
                case "RefreshAssignedWarehouses":
                    if (r.Body?["newWarehouse"] is JsonObject nw) { Upsert(r, "warehouse", nw); r.Store.Save(); }
                    return Results.Json(new JsonArray(Rows(r, "warehouse").Select(Out).ToArray()));
                case "updateSpareValues":
                    return ReplaceWhere(r, "sparedropdownvalue", r.Body?["spareDDtoSet"] as JsonArray, "ParentID", r.Body?["parentID"]);
                case "updateWarehousesBinsValues":
                    return ReplaceWhere(r, "bin", r.Body?["spareDDtoSet"] as JsonArray, "WarehouseID", r.Body?["wareHouseID"]);
                case "UpdateReminderBasedOnOtherTemp":
                    if (r.Body is not JsonObject rem) { return Results.Json(false); }
                    Upsert(r, "reminder", rem);
                    r.Store.Save();
                    return Results.Json(true);
            }
            if (route.StartsWith("Search") && route.EndsWith("Reminders") && ReminderOwners.TryGetValue(route[6..^9], out var owner))
            {
                return Results.Json(new JsonArray(Rows(r, "reminder").Where(x => Store.SameKey(x[owner], r.Body?["ParentID"]?.ToString())).Select(x => x.DeepClone()).ToArray()));
            }
            if (ById.TryGetValue(route, out var byId))
            {
                string id = r.Body is JsonValue bv ? bv.ToString() : r.Query.FirstOrDefault().Value.ToString();
                var found = Rows(r, byId.Item1).FirstOrDefault(x => Store.SameKey(x[Keys[byId.Item1]], id));
                return found == null ? Results.Json((object)null) : Results.Json(Out(found));
            }
            if (Writes.TryGetValue(route, out entity))
            {
                if (r.Body is not JsonObject o) { return Results.Json(false); }
                if (route.StartsWith("Add")) { o = (JsonObject)o.DeepClone(); o[Keys[entity]] = 0; }
                Upsert(r, entity, o);
                r.Store.Save();
                return Results.Json(true);
            }
            if (Deletes.TryGetValue(route, out entity))
            {
                string id = r.Body is JsonObject d ? d[Keys[entity]]?.ToString() : r.Body?.ToString();
                var list = List(r, entity);
                var gone = list.OfType<JsonObject>().Where(x => Store.SameKey(x[Keys[entity]], id)).ToList();
                foreach (var g in gone) { list.Remove(g); }
                r.Store.Save();
                return Results.Json(gone.Count > 0 ? "" : "It was not found.");
            }
            if (Replaces.TryGetValue(route, out entity))
            {
                return ReplaceWhere(r, entity, r.Body as JsonArray, null, null);
            }
            return null;
        }

        private static JsonArray List(Request r, string entity)
        {
            r.Store.KeyOf(entity, new JsonObject { [Keys.TryGetValue(entity, out var k) ? k : "ID"] = 0 });
            return r.List(entity);
        }

        private static IEnumerable<JsonObject> Rows(Request r, string entity) => List(r, entity).OfType<JsonObject>();

        /// <summary>A stored row as answered: tax codes also carry the one-line text the drop-downs show.</summary>
        private static JsonNode Out(JsonObject row)
        {
            var o = (JsonObject)row.DeepClone();
            if (o.ContainsKey("TaxCodeID"))
            {
                decimal.TryParse(o["value"]?.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var v);
                o["FormatTaxCodeValueOneLine"] = ((o["reference"]?.ToString() ?? "") + " " + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "%").Trim();
            }
            return o;
        }

        /// <summary>Stores a row: merged into the one with its key, or added with a new key.</summary>
        private static JsonObject Upsert(Request r, string entity, JsonObject posted)
        {
            string key = Keys.TryGetValue(entity, out var k) ? k : r.Store.KeyOf(entity, posted);
            r.Store.KeyOf(entity, new JsonObject { [key] = 0 });
            var list = r.List(entity);
            var item = (JsonObject)posted.DeepClone();
            item.Remove("FormatTaxCodeValueOneLine");
            string id = item[key]?.ToString();
            var existing = id == null || id == "0" ? null : list.OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x[key], id));
            if (existing != null)
            {
                foreach (var p in item.ToList()) { existing[p.Key] = p.Value?.DeepClone(); }
                return existing;
            }
            item[key] = 0;
            r.Store.AssignKey(r.CompanyId, entity, key, item);
            list.Add(item);
            return item;
        }

        /// <summary>The grid's rows replace the stored ones (those whose field equals value, or all): new rows get keys, rows left out go.</summary>
        private static IResult ReplaceWhere(Request r, string entity, JsonArray sent, string field, JsonNode value)
        {
            if (sent == null) { return Results.Json(new JsonObject { ["value"] = false, ["data"] = "Nothing was sent." }); }
            string key = Keys[entity];
            var list = List(r, entity);
            var kept = new List<string>();
            foreach (var row in sent.OfType<JsonObject>())
            {
                var o = (JsonObject)row.DeepClone();
                // A row that names its own parent keeps it (the bins editor lists every bin with its own Warehouse column).
                if (field != null && (o[field] == null || o[field].GetValueKind() == System.Text.Json.JsonValueKind.Null)) { o[field] = value?.DeepClone(); }
                kept.Add(Upsert(r, entity, o)[key].ToString());
            }
            foreach (var gone in list.OfType<JsonObject>().Where(x => (field == null || Store.SameKey(x[field], value?.ToString())) && !kept.Contains(x[key]?.ToString())).ToList())
            {
                list.Remove(gone);
            }
            r.Store.Save();
            return Results.Json(new JsonObject { ["value"] = true, ["data"] = "" });
        }
    }
}
