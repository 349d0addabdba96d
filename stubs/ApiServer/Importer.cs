// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The importers (part 015): rows read from an Excel sheet stored in bulk as customers, sites,
    /// suppliers, contacts, assets and stock items; inventory and price lists ("stockpricelist":
    /// StockPriceListID, PriceListName, FileName, isInventory, LastImportDate: when rows were last imported into it); the stock categories, list
    /// categories with their sub categories (ParentID) and units of measure ("unitofmeasure",
    /// MeasureID) that a stock sheet names; and the look-ups by name or YourID that link the rows.
    /// </summary>
    public class Importer : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "stockpricelist", "unitofmeasure" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "BulkCreateCustomers":
                    int scs = (int)ApiServer.Store.Number(r.Body?["scs"]);
                    int nc = Store(r, "customer", "CustomerID", r.Body?["cl"]).Count;
                    return Results.Text(nc + " " + (scs == 1 ? "sites" : scs == 2 ? "suppliers" : "customers") + " imported.");
                case "BulkCreateContacts":
                    return Results.Text(Store(r, "contact", "ContactID", r.Body?["cl"]).Count + " contacts imported.");
                case "BulkCreateAssets":
                    return Results.Text(Store(r, "asset", "AssetID", r.Body?["cl"]).Count + " assets imported.");

                case "GetContactByIdAsync" when r.Q("yourID") != null:
                case "GetCustomerFromYourID":
                case "GetCustFromYourID":
                    // A customer's own reference (the YourID a sheet row names) is its CustomerRef.
                    return Results.Json(IdOf(r, "customer", "CustomerID", "CustomerRef", r.Q("yourID")));
                case "GetCustomerByNameS":
                    return Results.Json(IdOf(r, "customer", "CustomerID", "CustomerName", r.Q("name")));

                case "CreatePriceList":
                    var pl = new JsonObject { ["StockPriceListID"] = 0, ["PriceListName"] = r.Body?["name"]?.DeepClone(), ["FileName"] = r.Body?["FName"]?.DeepClone(), ["isInventory"] = r.Body?["isInventory"]?.GetValue<bool>() == true };
                    r.Store.AssignKey(r.CompanyId, "stockpricelist", "StockPriceListID", pl);
                    r.List("stockpricelist").Add(pl);
                    r.Store.Save();
                    return Results.Json(pl["StockPriceListID"].GetValue<long>());
                case "DeletePriceList":
                    var lists = r.List("stockpricelist");
                    var gone = Inventory.Find(r, "stockpricelist", "StockPriceListID", r.Body?["plid"]?.ToString());
                    if (gone == null) { return Results.Json(false); }
                    lists.Remove(gone);
                    r.Store.Save();
                    return Results.Json(true);
                case "GetStockPrices":
                case "GetStockPriceLists":
                    bool inventory = r.Route == "GetStockPrices";
                    return Results.Json(new JsonArray(r.List("stockpricelist").OfType<JsonObject>()
                        .Where(l => (l["isInventory"]?.ToString() == "true") == inventory).Select(l => l.DeepClone()).ToArray()));
                case "GetStockPricesByID":
                    var one = Inventory.Find(r, "stockpricelist", "StockPriceListID", r.Q("id"));
                    return one == null ? Results.NotFound() : Results.Json(one.DeepClone());

                case "BulkCreateStockCats":
                    foreach (var c in Items(r.Body?["cl"])) { Named(r, "stockcategory", "StockCategoryID", c["Name"]?.ToString(), null); }
                    r.Store.Save();
                    return Results.Json(true);
                case "BulkCreateStockListandSubsCats":
                    foreach (var c in Items(r.Body))
                    {
                        var parent = Named(r, "stocklistcategory", "StockCategoryID", c["Name"]?.ToString(), null);
                        foreach (var sub in Items(c["StockListSubCategory"])) { Named(r, "stocklistsubcategory", "StockCategoryID", sub["Name"]?.ToString(), parent); }
                    }
                    r.Store.Save();
                    return Results.Json(true);
                case "BulkCreateStockUOMS":
                    foreach (var u in Items(r.Body)) { Named(r, "unitofmeasure", "MeasureID", u["Name"]?.ToString(), null); }
                    r.Store.Save();
                    return Results.Json(true);
                case "GetUnitsOfMeasureByName": return ByName(r, "unitofmeasure");
                case "GetCategoryByName": return ByName(r, "stockcategory");
                case "GetCategoryListByName": return ByName(r, "stocklistcategory");
                case "GetCategorySubListByName": return ByName(r, "stocklistsubcategory");

                case "BulkCreateStocks":
                    var made = new JsonArray();
                    foreach (var s in Items(r.Body)) { made.Add(CreateStock(r, s)); }
                    Imported(r, Items(r.Body));
                    r.Store.Save();
                    return Results.Json(new JsonObject { ["name"] = made.Count + " items imported.", ["stks"] = made });
                case "BulkUpdateStocks":
                    var updated = new JsonArray();
                    int added = 0;
                    foreach (var s in Items(r.Body))
                    {
                        var old = Inventory.Stocks(r).FirstOrDefault(x => Inventory.Same(x["StockPriceListID"], s["StockPriceListID"]) && x["YourID"]?.ToString() == s["YourID"]?.ToString());
                        if (old == null) { updated.Add(CreateStock(r, s)); added++; continue; }
                        updated.Add(UpdateStock(r, old, s));
                    }
                    Imported(r, Items(r.Body));
                    r.Store.Save();
                    return Results.Json(new JsonObject { ["name"] = (updated.Count - added) + " items updated, " + added + " added.", ["stks"] = updated });
            }
            return null;
        }

        /// <summary>The lists that the imported rows went into were last imported now (their LastImportDate).</summary>
        private static void Imported(Request r, IEnumerable<JsonObject> rows)
        {
            foreach (var id in rows.Select(s => s["StockPriceListID"]?.ToString()).Distinct())
            {
                if (Inventory.Find(r, "stockpricelist", "StockPriceListID", id) is JsonObject list) { list["LastImportDate"] = DateTime.Now; }
            }
        }

        private static IEnumerable<JsonObject> Items(JsonNode n) => (n as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        /// <summary>Stores each row as a new record with a new key.</summary>
        private static List<JsonObject> Store(Request r, string name, string key, JsonNode rows)
        {
            var stored = new List<JsonObject>();
            foreach (var row in Items(rows))
            {
                var o = (JsonObject)row.DeepClone();
                o[key] = key == "AssetID" ? Guid.Empty.ToString() : 0;
                r.Store.AssignKey(r.CompanyId, name, key, o);
                r.List(name).Add(o);
                stored.Add(o);
            }
            r.Store.Save();
            return stored;
        }

        private static long IdOf(Request r, string list, string key, string field, string value) =>
            value == null ? 0 : r.List(list).OfType<JsonObject>().FirstOrDefault(x => string.Equals(x[field]?.ToString(), value, StringComparison.OrdinalIgnoreCase))?[key]?.GetValue<long>() ?? 0;

        /// <summary>The record of that name, made when there is none yet (a sub category under its parent list category).</summary>
        private static JsonObject Named(Request r, string list, string key, string name, JsonObject parent)
        {
            if (string.IsNullOrEmpty(name)) { return null; }
            var found = r.List(list).OfType<JsonObject>().FirstOrDefault(x => string.Equals(x["Name"]?.ToString(), name, StringComparison.OrdinalIgnoreCase)
                && (parent == null || Inventory.Same(x["ParentID"], parent[key])));
            if (found != null) { return found; }
            found = new JsonObject { [key] = 0, ["Name"] = name };
            if (parent != null) { found["ParentID"] = parent[key].DeepClone(); }
            r.Store.AssignKey(r.CompanyId, list, key, found);
            r.List(list).Add(found);
            return found;
        }

        private static IResult ByName(Request r, string list)
        {
            var found = r.List(list).OfType<JsonObject>().FirstOrDefault(x => string.Equals(x["Name"]?.ToString(), r.Q("name"), StringComparison.OrdinalIgnoreCase));
            return found == null ? Results.NotFound() : Results.Json(found.DeepClone());
        }

        /// <summary>A sheet row as a stock item: its prices, and its quantity put into the bin the row names.</summary>
        private static JsonObject CreateStock(Request r, JsonObject row)
        {
            var s = Inventory.Plain(row);
            s["StockID"] = 0;
            r.Store.AssignKey(r.CompanyId, "stock", "StockID", s);
            BothCosts(s, row);
            r.List("stock").Add(s);
            foreach (var p in Items(row["Stock_Prices"])) { Inventory.AddPrice(r, s, p); }
            PutQuantities(r, s, row);
            return Inventory.Full(r, s);
        }

        private static JsonObject UpdateStock(Request r, JsonObject old, JsonObject row)
        {
            foreach (var p in Inventory.Plain(row)) { if (p.Key != "StockID") { old[p.Key] = p.Value?.DeepClone(); } }
            BothCosts(old, row);
            var prices = Inventory.Prices(r, old["StockID"].ToString()).ToList();
            foreach (var p in Items(row["Stock_Prices"]))
            {
                var same = prices.FirstOrDefault(x => Inventory.Same(x["PriceBandIDRef"], p["PriceBandIDRef"]));
                if (same == null) { Inventory.AddPrice(r, old, p); continue; }
                foreach (var f in p) { if (f.Key != "StockPriceID" && f.Key != "StockID") { same[f.Key] = f.Value?.DeepClone(); } }
            }
            PutQuantities(r, old, row);
            return Inventory.Full(r, old);
        }

        /// <summary>A sheet's cost comes as Cost (the review grid's column, the list's Cost) or Cost2 (what the costing page and the
        /// selling price read): the one sent fills the other.</summary>
        private static void BothCosts(JsonObject s, JsonObject row)
        {
            if (row["Cost"] == null && row["Cost2"] != null) { s["Cost"] = row["Cost2"].DeepClone(); }
            if (row["Cost2"] == null && row["Cost"] != null) { s["Cost2"] = row["Cost"].DeepClone(); }
        }

        /// <summary>Sets the quantity in each bin the row names; the difference is recorded as a movement.</summary>
        private static void PutQuantities(Request r, JsonObject stock, JsonObject row)
        {
            foreach (var w in Items(row["Warehouse_BinItems"]))
            {
                if (w["Quantity"] == null) { continue; }
                var bin = Inventory.Find(r, "bin", "BinID", w["BinID"]?.ToString()) ?? new JsonObject { ["BinID"] = w["BinID"]?.DeepClone(), ["WarehouseID"] = w["WarehouseID"]?.DeepClone() };
                decimal now = Inventory.BinItems(r, stock["StockID"].ToString()).Where(b => Inventory.Same(b["BinID"], bin["BinID"])).Sum(b => ApiServer.Store.Number(b["Quantity"]));
                decimal wanted = ApiServer.Store.Number(w["Quantity"]);
                if (wanted != now)
                {
                    Inventory.Move(r, stock, wanted < now ? bin : null, wanted > now ? bin : null, Math.Abs(wanted - now), ApiServer.Store.Number(stock["Cost2"] ?? stock["Cost"]), wanted > now ? "Inventory In" : "Inventory Out", wanted > now ? 1 : 2);
                }
                var item = Inventory.BinItems(r, stock["StockID"].ToString()).FirstOrDefault(b => Inventory.Same(b["BinID"], bin["BinID"]));
                if (item != null)
                {
                    foreach (var f in new[] { "MinLevel", "MaxLevel", "ReorderLevel" }) { if (w[f] != null) { item[f] = w[f].DeepClone(); } }
                }
            }
        }
    }
}
