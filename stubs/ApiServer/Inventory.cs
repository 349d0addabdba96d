// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Inventory (part 016): stock items, their prices (selling price from cost and markup as
    /// Stock_Prices.GetSellingPrice has it), quantities in warehouse bins, transfers between bins
    /// and the movements they leave. Records: "stock" (StockID), "stockprice" (StockPriceID, by
    /// StockID), "warehousebinitem" (WarehouseBinItemID: StockID, WarehouseID, BinID, Quantity),
    /// "stocktransaction" (one movement each), "warehouse" (WarehouseID) and "bin" (BinID, WarehouseID).
    /// </summary>
    public class Inventory : IRoutes
    {
        public IEnumerable<string> Entities => new[] { "stock", "stockprice", "warehousebinitem", "stocktransaction", "warehouse", "bin", "priceband", "stockcategory", "stocklistcategory", "stocklistsubcategory", "stockalternate", "stocksupplier", "stockbundle", "warehousebintraceableitem" };

        /// <summary>Navigation collections a posted stock carries; kept in their own lists, not in the stock record.</summary>
        private static readonly string[] Navigations = { "Stock_Prices", "Warehouse_BinItems", "DefaultStockPrice", "DefaultSupplier", "ManufacturerSupNavigation", "TaxCodes", "PurchaseTaxCode", "NominalCode", "PurchaseNominalCode", "Documents", "HierarchyCompanyLookup", "Quotes_Items", "Stock_AlternatesParentStock", "Stock_Supplier", "StockTypesCollection", "StockTypeT" };

        public IResult Handle(Request r)
        {
            switch (r.Route)
            {
                case "CreateNewStockItem": return Results.Json(NewStock(r));
                case "CreateStock": return Results.Json(CreateStock(r, r.Body?["c"] as JsonObject, Store.Number(r.Body?["sellingPrice"]), Store.Number(r.Body?["margin"]), Store.Number(r.Body?["quan"])));
                // No column lengths are held here, so the stock validator gets no length rules (its required-name rule still applies).
                case "GetStock": return Results.Json(Search(r, r.Body as JsonObject));
                case "GetStockCount":
                    int forSelling = int.TryParse(r.Q("forSelling"), out int fs) ? fs : 2;
                    return Results.Json(Active(r).Count(s => forSelling == 2 || (forSelling == 1 ? Flag(s, "SellingAllowed", true) : Flag(s, "BuyingAllowed", true))));
                case "getTraceStockImage":
                    // A traceable item's picture: the first image its Images tab stored for it, else null.
                    return Results.Json(r.List("document").OfType<JsonObject>().FirstOrDefault(d => d["BaseEntity"]?.ToString() == "Warehouse_Bin_TraceableItems"
                        && Store.SameKey(d["EntityID"], r.Body?["WhBinTraceableItemId"]?.ToString()) && d["IsImage"]?.ToString() == "true")?.DeepClone());
                case "GetInactiveStockCount": return Results.Json(Stocks(r).Count(s => Flag(s, "InActive", false)));
                case "GetStockForListById":
                case "GetStockByIDAsync":
                case "GetStockById":
                    var one = Find(r, "stock", "StockID", r.Q("id") ?? r.Q("stockID") ?? r.Body?.ToString());
                    return one == null ? Results.NotFound() : Results.Json(Full(r, one));
                case "GetStocksForMovementAsync": return Results.Json(new JsonArray(Active(r).Select(s => (JsonNode)Full(r, s)).ToArray()));
                case "UpdateStock":
                case "UpdateStockAlts":
                    return Results.Json(UpdateStock(r, r.Body as JsonObject));
                case "DeleteStockbyID":
                    var del = Find(r, "stock", "StockID", r.Body?.ToString());
                    if (del == null) { return Results.NotFound(); }
                    del["InActive"] = true;
                    r.Store.Save();
                    return Results.Json(Full(r, del));
                case "DeleteStocks":
                case "UnDeleteStock":
                    bool restore = r.Route == "UnDeleteStock";
                    var changed = new JsonArray();
                    foreach (var posted in (r.Body as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var s = Find(r, "stock", "StockID", posted["StockID"]?.ToString());
                        if (s == null) { continue; }
                        s["InActive"] = !restore;
                        changed.Add(Full(r, s));
                    }
                    r.Store.Save();
                    return restore ? Results.Json(changed.Count > 0) : Results.Json(changed);
                case "CloneStock": return Results.Json(Clone(r, r.Body?["c"] as JsonObject));

                case "GetProfileColumnsVisibilityStock": return Results.Json(ColumnsVisibility(r));
                case "saveColumnVisibilityStockListAPI":
                    if (r.Body is not JsonObject cv) { return Results.Json(false); }
                    foreach (var p in cv) { ColumnsVisibility(r)[p.Key] = p.Value?.DeepClone(); }
                    r.Store.Save();
                    return Results.Json(true);
                case "GetMiniSalesNominalCodes":
                case "GetMiniPurchaseNominalCodes":
                    // Sales codes are the credit side, purchase codes the debit side; a code marked neither is offered in both.
                    string side = r.Route.Contains("Sales") ? "Credit" : "Debit";
                    return Results.Json(new JsonArray(r.List("nominalcode").OfType<JsonObject>()
                        .Where(n => Flag(n, side, true) || !Flag(n, "Credit", false) && !Flag(n, "Debit", false))
                        .Select(n => (JsonNode)new JsonObject { ["NominalCodeID"] = n["NominalCodeID"]?.DeepClone(), ["Code"] = n["Code"]?.DeepClone(), ["Name"] = n["Name"]?.DeepClone() }).ToArray()));
                case "GetStockListSubCategory":
                case "GetStockListSubCategoryS":
                    var subs = r.List("stocklistsubcategory").OfType<JsonObject>().Where(c => r.Q("catID") == null || Same(c["ParentID"], r.Q("catID")));
                    return Results.Json(new JsonArray(subs.Select(c => c.DeepClone()).ToArray()));

                case "GetSellingPrice":
                    var sp = Find(r, "stock", "StockID", r.Body?["stockID"]?.ToString());
                    return Number(sp == null ? null : SellingPrice(r, sp, r.Body?["sp"] as JsonObject));
                case "GetstandardMarginPrice":
                    var sm = Find(r, "stock", "StockID", r.Body?["stockID"]?.ToString());
                    return Number(sm == null ? null : Margin(r, sm));
                case "SearchStockPrices":
                    return Results.Json(new JsonArray(Prices(r, r.Body?["ParentID"]?.ToString()).Select(p => (JsonNode)WithBand(r, p)).ToArray()));
                case "CreateStockPrice2":
                    // stkpr is written first and holds the item, so stk comes as a $ref: the price's StockID names it.
                    var ps = Find(r, "stock", "StockID", (r.Body?["stk"]?["StockID"] ?? r.Body?["stkpr"]?["StockID"])?.ToString());
                    if (ps == null || r.Body?["stkpr"] is not JsonObject newPrice) { return Results.Json(-1); }
                    return Results.Json(AddPrice(r, ps, newPrice)["StockPriceID"].GetValue<long>());
                case "UpdateStockPrice":
                    var up = r.Body as JsonObject;
                    var oldPrice = Find(r, "stockprice", "StockPriceID", up?["StockPriceID"]?.ToString());
                    if (oldPrice == null) { return Results.Json(false); }
                    foreach (var p in Plain(up)) { oldPrice[p.Key] = p.Value?.DeepClone(); }
                    oldPrice["LastUpdated"] = DateTime.Now;
                    TakeFixedPrice(r, oldPrice);
                    SetDefault(r, oldPrice);
                    r.Store.Save();
                    return Results.Json(true);
                case "DeleteStockPrices":
                    var ids = Keys(r.Body, "StockPriceID");
                    int gone = Remove(r, "stockprice", "StockPriceID", ids);
                    return Results.Json(gone > 0);

                case "SearchStockWarehousesNAS":
                    return Results.Json(new JsonArray(BinItems(r, r.Body?["ParentID"]?.ToString()).Select(b => (JsonNode)WithPlaces(r, b)).ToArray()));
                case "GetStockWarehousesBinByID":
                    var bi = Find(r, "warehousebinitem", "WarehouseBinItemID", r.Q("id"));
                    return bi == null ? Results.NotFound() : Results.Json(WithPlaces(r, bi));
                case "IsExistWarehouseBin":
                    // An edited location (isNew false) holds its own pair, so only a second one on that pair clashes.
                    return Results.Json(BinItems(r, r.Body?["StockID"]?.ToString()).Count(b => Same(b["BinID"], r.Body?["binID"]) && Same(b["WarehouseID"], r.Body?["warehouseID"]))
                        > (r.Body?["isNew"]?.ToString() == "false" ? 1 : 0));
                case "CreateAndAddWarehouseBinItem3":
                case "UpdateAndAddWarehouseBinItem":
                    return Results.Json(SaveBinItem(r, r.Body as JsonObject));
                case "DeleteWarehouseBinItem":
                    return Results.Json(Remove(r, "warehousebinitem", "WarehouseBinItemID", Keys(r.Body, "WarehouseBinItemID")) > 0);
                case "GetCountStockInWarehouses":
                    return Results.Json(BinItems(r, r.Body?["ParentID"]?.ToString()).Sum(b => Store.Number(b["Quantity"])));
                case "GetCountStockPerWarehouse":
                    return Results.Json(BinItems(r, r.Body?["stockID"]?.ToString()).Where(b => Same(b["WarehouseID"], r.Body?["ParentID"])).Sum(b => Store.Number(b["Quantity"])));
                // The transfer pages read each warehouse's bins, and a bin's items (Warehouse_BinItems) with their quantities.
                case "GetWarehousesAsync":
                    return Results.Json(new JsonArray(r.List("warehouse").OfType<JsonObject>().Where(w => !Flag(w, "InActive", false)).Select(w => (JsonNode)WithBins(r, w)).ToArray()));
                case "GetBinsByID":
                    var bin = Find(r, "bin", "BinID", r.Q("binID") ?? r.Q("id") ?? r.Query.FirstOrDefault().Value.ToString());
                    return bin == null ? Results.NotFound() : Results.Json(BinWithItems(r, bin, null));
                case "GetBinsForWarehouseWithQuan":
                case "GetBinsForWarehouseThatAreNotAssigned":
                    string stockId = r.Body?["cur"]?["StockID"]?.ToString();
                    var held = BinItems(r, stockId).ToList();
                    var bins = r.List("bin").OfType<JsonObject>().Where(b => Same(b["WarehouseID"], r.Body?["warehouseID"]));
                    bins = r.Route.EndsWith("WithQuan")
                        ? bins.Where(b => held.Any(h => Same(h["BinID"], b["BinID"]) && Store.Number(h["Quantity"]) > 0))
                        : bins.Where(b => !held.Any(h => Same(h["BinID"], b["BinID"])));
                    return Results.Json(new JsonArray(bins.Select(b => (JsonNode)BinWithItems(r, b, stockId)).ToArray()));
                case "ProcessTransfer":
                    return Results.Json(Transfer(r, r.Body as JsonObject));
                case "SearchStockTransfers":
                    return Results.Json(new JsonArray(r.List("stocktransaction").OfType<JsonObject>().Where(t => Same(t["StockID"], r.Body?["ParentID"]))
                        .OrderByDescending(t => JobData.Date(t["TransactionDate"])).Select(t => (JsonNode)Transaction(r, t)).ToArray()));
                case "GenerateStockMovements":
                    return Results.Json(Movements(r, r.Body as JsonObject));

                // Alternates (another item offered instead of this one), with the alternate item as Stock.
                case "CreateAlternate":
                    // stkalt is written first and holds the item as its Stock, so stk comes as a $ref: ParentStockID names it.
                    var parent = Find(r, "stock", "StockID", (r.Body?["stk"]?["StockID"] ?? r.Body?["stkalt"]?["ParentStockID"])?.ToString());
                    if (parent == null || r.Body?["stkalt"] is not JsonObject alt) { return Results.Json(-1); }
                    return Results.Json(Add(r, "stockalternate", "AlternateStockID", alt, "ParentStockID", parent["StockID"]));
                case "UpdateAlternate": return Results.Json(Update(r, "stockalternate", "AlternateStockID", r.Body as JsonObject));
                case "DeleteStockAlternates": return Results.Json(Remove(r, "stockalternate", "AlternateStockID", Keys(r.Body, "AlternateStockID")) > 0);
                case "SearchStockAlternates":
                    return Results.Json(Linked(r, "stockalternate", "ParentStockID", r.Body as JsonObject, a => WithStock(r, a)));
                // Alternate suppliers of an item, with the supplier (a customer record) as Supplier.
                case "CreateAlternateSupplier":
                    var supOf = Find(r, "stock", "StockID", (r.Body?["stk"]?["StockID"] ?? r.Body?["stksup"]?["StockID"])?.ToString());
                    if (supOf == null || r.Body?["stksup"] is not JsonObject sup) { return Results.Json(-1); }
                    return Results.Json(Add(r, "stocksupplier", "AlternateSupplierID", sup, "StockID", supOf["StockID"]));
                case "UpdateAlternateSupplier": return Results.Json(Update(r, "stocksupplier", "AlternateSupplierID", r.Body as JsonObject));
                case "DeleteStockSupplierAlternates": return Results.Json(Remove(r, "stocksupplier", "AlternateSupplierID", Keys(r.Body, "AlternateSupplierID")) > 0);
                case "SearchStockSupplierAlternates":
                    return Results.Json(Linked(r, "stocksupplier", "StockID", r.Body as JsonObject, a =>
                    {
                        var o = (JsonObject)a.DeepClone();
                        o["Supplier"] = Find(r, "customer", "CustomerID", a["SupplierID"]?.ToString())?.DeepClone();
                        return o;
                    }));
                // A bundle's lines, kept by the bundle's BundleID in the order shown (itemIndex).
                case "addStockBundle": return Results.Json(Add(r, "stockbundle", "StockBundleID", r.Body as JsonObject, null, null));
                case "updateStockBundle": return Results.Json(Update(r, "stockbundle", "StockBundleID", r.Body as JsonObject));
                case "DeleteBundleItems": return Results.Json(Remove(r, "stockbundle", "StockBundleID", Keys(r.Body?["bund"], "StockBundleID")) > 0);
                case "SearchStockBundles":
                case "SearchStockBundlesForPartAdd":
                    string bundle = r.Body?.ToString();
                    return Results.Json(new JsonArray(r.List("stockbundle").OfType<JsonObject>().Where(b => string.Equals(b["BundleID"]?.ToString(), bundle, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(b => Store.Number(b["itemIndex"])).Select(b => b.DeepClone()).ToArray()));

                // Traceable items: one serial-numbered unit each, held in a bin (WhBinItemId is that bin's stock row).
                case "IsExistTraceable":
                    string serial = r.Body?["serialnumber"]?.ToString();
                    return Results.Json(!string.IsNullOrEmpty(serial) && Traceables(r).Any(t => string.Equals(t["SerialNumber"]?.ToString(), serial, StringComparison.OrdinalIgnoreCase)
                        && Same(Find(r, "warehousebinitem", "WarehouseBinItemID", t["WhBinItemId"]?.ToString())?["BinID"], r.Body?["binID"])));
                case "ProcessTraceableItem":
                    return Results.Json(AddTraceable(r, r.Body as JsonObject));
                case "UpdateTraceableItem2":
                    var changedTrace = r.Body?["whbtraceitems"] as JsonObject;
                    var storedTrace = Find(r, "warehousebintraceableitem", "WhBinTraceableItemId", changedTrace?["WhBinTraceableItemId"]?.ToString());
                    if (storedTrace == null) { return Results.Json(false); }
                    foreach (var f in new[] { "SerialNumber", "Barcode", "Cost", "Price", "Description", "AssetTypeID", "AssetSubTypeID", "DateReceived", "Warranty1StartT", "Warranty1EndT", "Warranty2StartT", "Warranty2EndT", "QRCode", "DataMatrix" })
                    {
                        if (changedTrace.ContainsKey(f)) { storedTrace[f] = changedTrace[f]?.DeepClone(); }
                    }
                    storedTrace["LastUpdated"] = DateTime.Now;
                    r.Store.Save();
                    return Results.Json(true);
                case "GetTraceableItemById":
                    var trace = Find(r, "warehousebintraceableitem", "WhBinTraceableItemId", r.Q("id"));
                    return trace == null ? Results.NotFound() : Results.Json(WithBinItem(r, trace));
                case "GetTraceableItemsForSelectedStock":
                    string traceText = r.Body?["SearchText"]?.ToString();
                    return Results.Json(new JsonArray(Traceables(r).Where(t => Same(t["StockID"], r.Body?["stockId"]))
                        .Where(t => string.IsNullOrWhiteSpace(traceText) || ApiServer.Search.Has(t, traceText, "SerialNumber", "Barcode", "Description"))
                        .Select(t => (JsonNode)WithBinItem(r, t)).ToArray()));
                case "DeleteWarehouseBinTraceableItems":
                    return Results.Json(RemoveTraceable(r, r.Body?["whBinTraceItem"]?["WhBinTraceableItemId"]?.ToString()));
                case "ProcessTransferTraceable":
                    return Results.Json(MoveTraceable(r, r.Body as JsonObject));
            }
            return null;
        }

        // ---- alternates, alternate suppliers, bundles ----

        /// <summary>Stores a new record (linked to its owner when one is named) and answers its key.</summary>
        private static long Add(Request r, string list, string key, JsonObject posted, string ownerKey, JsonNode owner)
        {
            if (posted == null) { return -1; }
            var o = Plain(posted);
            o[key] = 0;
            if (ownerKey != null) { o[ownerKey] = owner.DeepClone(); }
            r.Store.AssignKey(r.CompanyId, list, key, o);
            o["LastUpdated"] = DateTime.Now;
            r.List(list).Add(o);
            r.Store.Save();
            return o[key].GetValue<long>();
        }

        private static bool Update(Request r, string list, string key, JsonObject posted)
        {
            var o = Find(r, list, key, posted?[key]?.ToString());
            if (o == null) { return false; }
            foreach (var p in Plain(posted)) { o[p.Key] = p.Value?.DeepClone(); }
            o["LastUpdated"] = DateTime.Now;
            r.Store.Save();
            return true;
        }

        /// <summary>The records linked to the item that ParentID names, matched on the linked item's or supplier's name when a search text is sent, at most MaxResults.</summary>
        private static JsonArray Linked(Request r, string list, string ownerKey, JsonObject q, Func<JsonObject, JsonObject> shape)
        {
            string text = q?["SearchText"]?.ToString();
            int max = (int)Store.Number(q?["MaxResults"]);
            var rows = r.List(list).OfType<JsonObject>().Where(x => Same(x[ownerKey], q?["ParentID"])).Select(shape)
                .Where(x => string.IsNullOrWhiteSpace(text) || (x["Stock"] is JsonObject s && ApiServer.Search.Has(s, text, "StockName", "StockCode", "StockDescription"))
                    || (x["Supplier"] is JsonObject c && ApiServer.Search.Has(c, text, "CustomerName", "CustomerRef")));
            return new JsonArray((max > 0 ? rows.Take(max) : rows).Select(x => (JsonNode)x).ToArray());
        }

        private static JsonObject WithStock(Request r, JsonObject alt)
        {
            var o = (JsonObject)alt.DeepClone();
            var s = Find(r, "stock", "StockID", alt["StockID"]?.ToString());
            o["Stock"] = s == null ? null : Full(r, s);
            return o;
        }

        // ---- traceable items ----

        private static IEnumerable<JsonObject> Traceables(Request r) => r.List("warehousebintraceableitem").OfType<JsonObject>();

        private static JsonObject WithBinItem(Request r, JsonObject trace)
        {
            var o = (JsonObject)trace.DeepClone();
            var item = Find(r, "warehousebinitem", "WarehouseBinItemID", trace["WhBinItemId"]?.ToString());
            o["WhBinItem"] = item == null ? null : WithPlaces(r, item);
            return o;
        }

        /// <summary>A received unit: stored with its serial and prices, and one more of the item put into the chosen bin.</summary>
        private static bool AddTraceable(Request r, JsonObject body)
        {
            var stock = Find(r, "stock", "StockID", body?["stk"]?.ToString());
            var temp = body?["temptrace"] as JsonObject;
            var bin = Find(r, "bin", "BinID", temp?["SelectedWarehouseBinID"]?.ToString());
            if (stock == null || temp == null || bin == null) { return false; }
            decimal q = temp["Quantity"] == null ? 1 : Store.Number(temp["Quantity"]);
            Move(r, stock, null, bin, q, Store.Number(temp["Cost"]), "Inventory In", 1);
            var item = BinItems(r, stock["StockID"].ToString()).First(b => Same(b["BinID"], bin["BinID"]));
            var t = new JsonObject
            {
                ["WhBinTraceableItemId"] = 0, ["StockID"] = stock["StockID"].DeepClone(), ["stockName"] = stock["StockName"]?.DeepClone(), ["WhBinItemId"] = item["WarehouseBinItemID"].DeepClone(),
                ["SerialNumber"] = temp["SerialNumber"]?.DeepClone(), ["Barcode"] = temp["Barcode"]?.DeepClone(), ["Cost"] = temp["Cost"]?.DeepClone(), ["Price"] = temp["Price"]?.DeepClone(),
                ["Quantity"] = q, ["Description"] = (body["desc"] ?? temp["Description"])?.DeepClone(), ["AssetTypeID"] = temp["AssetTypeID"]?.DeepClone(), ["AssetSubTypeID"] = temp["AssetSubTypeID"]?.DeepClone(),
                ["DateReceived"] = DateTime.Now, ["LastUpdated"] = DateTime.Now,
            };
            r.Store.AssignKey(r.CompanyId, "warehousebintraceableitem", "WhBinTraceableItemId", t);
            r.List("warehousebintraceableitem").Add(t);
            r.Store.Save();
            return true;
        }

        /// <summary>Removes a unit (not one fitted to an asset) and takes it out of its bin.</summary>
        private static bool RemoveTraceable(Request r, string id)
        {
            var t = Find(r, "warehousebintraceableitem", "WhBinTraceableItemId", id);
            if (t == null || !string.IsNullOrEmpty(t["AssetID"]?.ToString())) { return false; }
            var item = Find(r, "warehousebinitem", "WarehouseBinItemID", t["WhBinItemId"]?.ToString());
            var stock = Find(r, "stock", "StockID", t["StockID"]?.ToString());
            var bin = item == null ? null : Find(r, "bin", "BinID", item["BinID"]?.ToString());
            if (stock != null && bin != null) { Move(r, stock, bin, null, Store.Number(t["Quantity"] ?? 1), Store.Number(t["Cost"]), "Inventory Out", 2); }
            r.List("warehousebintraceableitem").Remove(t);
            r.Store.Save();
            return true;
        }

        /// <summary>Moves a unit to another bin (a movement of its quantity); answers the number of units moved.</summary>
        private static int MoveTraceable(Request r, JsonObject body)
        {
            var t = Find(r, "warehousebintraceableitem", "WhBinTraceableItemId", body?["whbintrace"]?["WhBinTraceableItemId"]?.ToString());
            var to = Find(r, "bin", "BinID", body?["towhBins"]?["BinID"]?.ToString());
            var stock = Find(r, "stock", "StockID", (t?["StockID"] ?? body?["cur"]?["StockID"])?.ToString());
            if (t == null || to == null || stock == null) { return 0; }
            var item = Find(r, "warehousebinitem", "WarehouseBinItemID", t["WhBinItemId"]?.ToString());
            var from = item == null ? null : Find(r, "bin", "BinID", item["BinID"]?.ToString());
            if (from != null && Same(from["BinID"], to["BinID"])) { return 0; }
            Move(r, stock, from, to, Store.Number(t["Quantity"] ?? 1), Store.Number(body["cost"]), "Inventory Movement", 3);
            t["WhBinItemId"] = BinItems(r, stock["StockID"].ToString()).First(b => Same(b["BinID"], to["BinID"]))["WarehouseBinItemID"].DeepClone();
            t["LastUpdated"] = DateTime.Now;
            r.Store.Save();
            return 1;
        }

        private static readonly string[] ShownColumns = { "IDColumn", "ReferenceColumn", "NameColumn", "DescriptionColumn", "CategoryColumn", "StockTypeColumn", "DefaultSupplierColumn", "StockPriceColumn", "BuyingAllowedColumn", "SellingAllowedColumn", "AllocatedColumn", "TotalColumn", "OnOrderColumn", "DefaultSellingPriceColumn", "CostColumn" };

        /// <summary>The signed-in profile's stock list columns; a profile without one starts with the main columns shown and the spare ones hidden.</summary>
        private static JsonObject ColumnsVisibility(Request r)
        {
            var list = r.List("columnsvisibilitystocklist");
            var mine = list.OfType<JsonObject>().FirstOrDefault(c => Same(c["ProfileDataId"], r.User["ProfileDataID"]));
            if (mine == null)
            {
                mine = new JsonObject { ["ColumnVisibilityId"] = list.Count + 1, ["ProfileDataId"] = r.User["ProfileDataID"].DeepClone() };
                foreach (var c in ShownColumns) { mine[c] = true; }
                list.Add(mine);
                r.Store.Save();
            }
            return mine;
        }

        // ---- stock records ----

        /// <summary>
        /// A new company's first warehouse and its bin (1 and 1: where the stock importer puts each row, and the create dialog an
        /// opening quantity), and its standard price band (1, no markup: GenerateDefaults' "Standard", the band the importer puts each
        /// row's price on, and the create route a new item's default price).
        /// </summary>
        public static void Defaults(Store store, long companyId)
        {
            store.List(companyId, "warehouse").Add(new JsonObject { ["WarehouseID"] = 1, ["WarehouseName"] = "Main", ["InActive"] = false });
            store.List(companyId, "bin").Add(new JsonObject { ["BinID"] = 1, ["BinName"] = "Main", ["WarehouseID"] = 1, ["InActive"] = false });
            store.List(companyId, "priceband").Add(new JsonObject { ["PriceBandID"] = 1, ["BandName"] = "Standard", ["IsStandard"] = true, ["IncludesTax"] = false, ["UseMarkup"] = false, ["JobMarkup"] = 0 });
        }

        internal static IEnumerable<JsonObject> Stocks(Request r) => r.List("stock").OfType<JsonObject>();

        private static IEnumerable<JsonObject> Active(Request r) => Stocks(r).Where(s => !Flag(s, "InActive", false));

        /// <summary>A new item's defaults: the company's tax code, buying and selling allowed.</summary>
        private static JsonObject NewStock(Request r)
        {
            var company = r.Store.Company(r.CompanyId);
            return new JsonObject
            {
                ["StockID"] = 0, ["StockType"] = 0, ["InActive"] = false, ["BuyingAllowed"] = true, ["SellingAllowed"] = true,
                ["TaxCodesID"] = company?["TaxCodeId"]?.DeepClone(), ["PurchaseTaxCodeID"] = company?["TaxCodeId"]?.DeepClone(),
                ["Stock_Prices"] = new JsonArray(), ["Warehouse_BinItems"] = new JsonArray(), ["imageURLs"] = new JsonArray(),
            };
        }

        /// <summary>The company's standard price band (IsStandard), the band an item's default price is on.</summary>
        private static JsonNode StandardBand(Request r) => r.List("priceband").OfType<JsonObject>().FirstOrDefault(b => Flag(b, "IsStandard", false))?["PriceBandID"]?.DeepClone();

        /// <summary>Stores a new item with its default price on the standard band (a markup when a margin is given, else the selling price) and its opening quantity.</summary>
        internal static JsonObject CreateStock(Request r, JsonObject posted, decimal sellingPrice, decimal margin, decimal quantity)
        {
            if (posted == null) { return null; }
            var s = Plain(posted);
            s["StockID"] = 0;
            r.Store.AssignKey(r.CompanyId, "stock", "StockID", s);
            s["LastUpdated"] = DateTime.Now;
            s["InActive"] ??= false;
            if (margin != 0) { s["ItemMargin"] = margin; }
            // The create dialog's unit 0 is "none chosen": no unit is kept (there is no unit 0 to read back).
            if (s["DimensionMeasure"] != null && Store.Number(s["DimensionMeasure"]) == 0) { s["DimensionMeasure"] = null; }
            // A bundle (type 3) gets the BundleID its lines are kept under (the bundle dialog's Add Item reads it).
            if (Store.Number(s["StockType"]) == 3 && s["BundleID"] == null) { s["BundleID"] = Guid.NewGuid(); }
            // The create dialog's "Cost Price" is Cost; the costing page and the selling price read the item's cost as Cost2.
            if (s["Cost2"] == null || s["Cost2"].GetValueKind() == System.Text.Json.JsonValueKind.Null) { s["Cost2"] = s["Cost"]?.DeepClone(); }
            r.List("stock").Add(s);
            var price = new JsonObject { ["UseMarkup"] = margin != 0, ["JobMarkup"] = margin != 0 ? margin : null, ["Price"] = margin != 0 ? 0 : sellingPrice, ["isDefaultStockPrice"] = true, ["IncludesTax"] = false, ["PriceBandIDRef"] = StandardBand(r) };
            AddPrice(r, s, price);
            foreach (var p in (posted["Stock_Prices"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()) { AddPrice(r, s, p); }
            if (quantity != 0)
            {
                var bin = r.List("bin").OfType<JsonObject>().FirstOrDefault();
                if (bin != null) { Move(r, s, null, bin, quantity, Store.Number(s["Cost2"] ?? s["Cost"]), "Initial Movement", 5); }
            }
            r.Store.Save();
            return Full(r, s);
        }

        /// <summary>The item with its prices, bin quantities, counts and selling price, as the pages read it.</summary>
        internal static JsonObject Full(Request r, JsonObject stock)
        {
            var s = (JsonObject)stock.DeepClone();
            string id = s["StockID"]?.ToString();
            var prices = Prices(r, id).ToList();
            s["Stock_Prices"] = new JsonArray(prices.Select(p => (JsonNode)WithBand(r, p)).ToArray());
            var def = DefaultPrice(r, stock);
            s["DefaultStockPrice"] = def == null ? null : WithBand(r, def);
            s["DefaultStockPriceID"] = def?["StockPriceID"]?.DeepClone();
            s["readonlyStockPrice"] = SellingPrice(r, stock, null) ?? 0;
            var items = BinItems(r, id).ToList();
            s["Warehouse_BinItems"] = new JsonArray(items.Select(b => (JsonNode)WithPlaces(r, b)).ToArray());
            decimal inStock = items.Sum(b => Store.Number(b["Quantity"]));
            s["CountStockInWarehouses"] = inStock;
            s["Available"] = inStock - Store.Number(s["CountAllocatedStockOnJobs"]);
            s["CountStockOnOrder"] = Purchasing.OnOrder(r, id);
            // The details page shows the supplier's and manufacturer's names from these navigations.
            s["DefaultSupplier"] = Find(r, "customer", "CustomerID", s["DefaultSupplierID"]?.ToString())?.DeepClone();
            s["ManufacturerSupNavigation"] = Find(r, "customer", "CustomerID", s["ManufacturerSup"]?.ToString())?.DeepClone();
            // The Products list's columns: the names of the item's builders category, list category and sub category, unit and
            // price list (an imported item's sheet names, or those of the records the details page links), and its supplier's lead time.
            foreach (var (name, list, key, field, nameField) in new[] { ("BuildersCategory", "stockcategory", "StockCategoryID", "StockCategoryID", "Name"),
                ("ListCategory", "stocklistcategory", "StockCategoryID", "StockListCategoryID", "Name"), ("SubListCategory", "stocklistsubcategory", "StockCategoryID", "StockListSubCategoryID", "Name"),
                ("UnitOfMeasureString", "unitofmeasure", "MeasureID", "DimensionMeasure", "Name"), ("PriceListName", "stockpricelist", "StockPriceListID", "StockPriceListID", "PriceListName") })
            {
                if (Find(r, list, key, s[field]?.ToString()) is JsonObject linked) { s[name] = linked[nameField]?.DeepClone(); }
            }
            s["SupplierLeadTimeDays"] = s["DefaultSupplier"]?["SupplierLeadTimeDays"]?.DeepClone();
            // The alternate suppliers, which the details page checks a new one against.
            s["Stock_Supplier"] = new JsonArray(r.List("stocksupplier").OfType<JsonObject>().Where(a => Same(a["StockID"], id)).Select(a => a.DeepClone()).ToArray());
            return s;
        }


        private static bool UpdateStock(Request r, JsonObject posted)
        {
            var s = Find(r, "stock", "StockID", posted?["StockID"]?.ToString());
            if (s == null) { return false; }
            var plain = Plain(posted);
            string cost2 = s["Cost2"]?.ToJsonString();
            foreach (var p in plain.ToList()) { s[p.Key] = p.Value?.DeepClone(); }
            // A cost changed on the costing page (Cost2) is the cost the list's Cost column shows too.
            if (s["Cost2"]?.ToJsonString() != cost2) { s["Cost"] = s["Cost2"]?.DeepClone(); }
            s["LastUpdated"] = DateTime.Now;
            var def = DefaultPrice(r, s);
            // The pricing page sends the margin (newstandardMarginPrice), the details page a fixed price (newStockPrice).
            if (posted["newstandardMarginPrice"] is JsonNode m && m.GetValueKind() != System.Text.Json.JsonValueKind.Null)
            {
                decimal margin = Store.Number(m);
                s["ItemMargin"] = margin;
                def ??= AddPrice(r, s, new JsonObject { ["isDefaultStockPrice"] = true, ["Price"] = 0 });
                def["UseMarkup"] = margin != 0;
                def["JobMarkup"] = margin;
            }
            if (posted["newStockPrice"] is JsonNode np && np.GetValueKind() != System.Text.Json.JsonValueKind.Null && !(def?["UseMarkup"]?.GetValue<bool>() == true && Store.Number(def["JobMarkup"]) != 0))
            {
                def ??= AddPrice(r, s, new JsonObject { ["isDefaultStockPrice"] = true });
                def["Price"] = Store.Number(np);
                def["UseMarkup"] = false;
            }
            s.Remove("newStockPrice");
            s.Remove("newstandardMarginPrice");
            r.Store.Save();
            return true;
        }

        private static JsonObject Clone(Request r, JsonObject posted)
        {
            var from = Find(r, "stock", "StockID", posted?["StockID"]?.ToString());
            if (from == null) { return null; }
            var s = (JsonObject)from.DeepClone();
            s["StockID"] = 0;
            r.Store.AssignKey(r.CompanyId, "stock", "StockID", s);
            s["LastUpdated"] = DateTime.Now;
            r.List("stock").Add(s);
            foreach (var p in Prices(r, from["StockID"].ToString()).ToList()) { AddPrice(r, s, (JsonObject)p.DeepClone()); }
            r.Store.Save();
            return Full(r, s);
        }

        private static IEnumerable<JsonObject> SearchAll(Request r, JsonObject q)
        {
            int mode = (int)Store.Number(q?["searchMode"]);
            var list = mode == 100 ? Stocks(r).Where(s => Flag(s, "InActive", false)) : Active(r);
            if (mode == 1) { list = list.Where(s => Flag(s, "BuyingAllowed", true)); }
            if (mode == 2) { list = list.Where(s => Flag(s, "SellingAllowed", true)); }
            string text = q?["searchText"]?.ToString();
            if (!string.IsNullOrWhiteSpace(text))
            {
                list = list.Where(s => new[] { "StockName", "StockCode", "StockDescription", "YourID", "Barcode", "catalogueNumber" }
                    .Any(f => s[f]?.ToString().Contains(text.Trim(), StringComparison.OrdinalIgnoreCase) == true));
            }
            if (q?["cat"]?["StockCategoryID"] is JsonNode cat) { list = list.Where(s => Same(s["StockCategoryID"], cat)); }
            if (q?["stockListCat"]?["StockCategoryID"] is JsonNode lc) { list = list.Where(s => Same(s["StockListCategoryID"], lc)); }
            if (q?["stockListSubCat"]?["StockCategoryID"] is JsonNode lsc) { list = list.Where(s => Same(s["StockListSubCategoryID"], lsc)); }
            if (q?["stockPriceList"]?["StockPriceListID"] is JsonNode pl) { list = list.Where(s => Same(s["StockPriceListID"], pl)); }
            if (q?["stockTypeL"]?["ID"] is JsonNode st) { list = list.Where(s => Same(s["StockType"], st)); }
            if (q?["minicust"]?["CustomerID"] is JsonNode man) { list = list.Where(s => Same(s["ManufacturerSup"], man)); }
            if (q?["minicust2"]?["CustomerID"] is JsonNode sup) { list = list.Where(s => Same(s["DefaultSupplierID"], sup)); }
            if (q?["wh"]?["WarehouseID"] is JsonNode w) { list = list.Where(s => BinItems(r, s["StockID"].ToString()).Any(b => Same(b["WarehouseID"], w))); }
            if (JobData.Date(q?["updatedDateFilterFrom"]) is DateTime from) { list = list.Where(s => JobData.Date(s["LastUpdated"]) >= from); }
            if (JobData.Date(q?["updatedDateFilterTo"]) is DateTime to) { list = list.Where(s => JobData.Date(s["LastUpdated"]) <= to); }
            string coln = q?["coln"]?.ToString();
            if (!string.IsNullOrEmpty(coln))
            {
                bool desc = q?["direction"]?.ToString() == "false";
                Func<JsonObject, (decimal, string)> key = s => (Store.Number(s[coln]), s[coln]?.ToString() ?? "");
                list = desc ? list.OrderByDescending(key) : list.OrderBy(key);
            }
            return list;
        }

        private static JsonObject Search(Request r, JsonObject q)
        {
            var all = SearchAll(r, q).ToList();
            int max = (int)Store.Number(q?["MaxResults"]);
            int page = Math.Max(1, (int)Store.Number(q?["pageNumber"]));
            var shown = max > 0 ? all.Skip((page - 1) * max).Take(max) : all;
            return new JsonObject { ["stocksl"] = new JsonArray(shown.Select(s => (JsonNode)Full(r, s)).ToArray()), ["pageN"] = all.Count };
        }

        // ---- prices ----

        internal static IEnumerable<JsonObject> Prices(Request r, string stockId) => r.List("stockprice").OfType<JsonObject>().Where(p => Same(p["StockID"], stockId));

        internal static JsonObject AddPrice(Request r, JsonObject stock, JsonObject posted)
        {
            var p = Plain(posted);
            p["StockPriceID"] = 0;
            r.Store.AssignKey(r.CompanyId, "stockprice", "StockPriceID", p);
            p["StockID"] = stock["StockID"].DeepClone();
            p["LastUpdated"] = DateTime.Now;
            TakeFixedPrice(r, p);
            r.List("stockprice").Add(p);
            SetDefault(r, p);
            r.Store.Save();
            return p;
        }

        /// <summary>A price marked default becomes the item's only default (DefaultStockPriceID).</summary>
        private static void SetDefault(Request r, JsonObject price)
        {
            var stock = Find(r, "stock", "StockID", price["StockID"]?.ToString());
            if (stock == null) { return; }
            if (price["isDefaultStockPrice"]?.ToString() == "true" || price["IsDefaultStockPrice"]?.ToString() == "true")
            {
                foreach (var other in Prices(r, stock["StockID"].ToString()).Where(o => o != price)) { other["isDefaultStockPrice"] = false; }
                price["isDefaultStockPrice"] = true;
                stock["DefaultStockPriceID"] = price["StockPriceID"].DeepClone();
            }
        }

        private static JsonObject DefaultPrice(Request r, JsonObject stock)
        {
            var prices = Prices(r, stock["StockID"]?.ToString()).ToList();
            return prices.FirstOrDefault(p => p["isDefaultStockPrice"]?.ToString() == "true")
                ?? prices.FirstOrDefault(p => Same(p["StockPriceID"], stock["DefaultStockPriceID"]));
        }

        /// <summary>A price as the pages read it: its band, and SellingPrice (the sales pricing grid's Price column) computed.</summary>
        private static JsonObject WithBand(Request r, JsonObject price)
        {
            var p = (JsonObject)price.DeepClone();
            p["PriceBandIDRefNavigation"] = Find(r, "priceband", "PriceBandID", price["PriceBandIDRef"]?.ToString())?.DeepClone();
            var stock = Find(r, "stock", "StockID", price["StockID"]?.ToString());
            p["SellingPrice"] = stock == null ? null : SellingPrice(r, stock, price);
            // The price dialog's edit saves the row's own Stock back (UpdateStock) after the price.
            p["Stock"] = stock == null ? null : Plain(stock);
            return p;
        }

        /// <summary>
        /// The selling price dialog edits a fixed price as SellingPrice (shown only for a band without markup and the
        /// price's UseMarkup off): that is the price's Price. A SellingPrice is otherwise only the computed value read back.
        /// </summary>
        private static void TakeFixedPrice(Request r, JsonObject price)
        {
            var sent = price["SellingPrice"];
            price.Remove("SellingPrice");
            var band = Find(r, "priceband", "PriceBandID", price["PriceBandIDRef"]?.ToString());
            if (sent == null || sent.GetValueKind() == System.Text.Json.JsonValueKind.Null || price["UseMarkup"]?.ToString() == "true" || band?["UseMarkup"]?.ToString() == "true") { return; }
            price["Price"] = Store.Number(sent);
        }

        /// <summary>
        /// As Stock_Prices.GetSellingPrice: the price band's markup, else the price's own markup, each
        /// as cost plus that percent of cost (Cost2, the "Cost" the pricing page edits); else the fixed Price.
        /// </summary>
        internal static decimal? SellingPrice(Request r, JsonObject stock, JsonObject price)
        {
            price ??= DefaultPrice(r, stock);
            if (price == null) { return null; }
            decimal? cost = stock["Cost2"] == null || stock["Cost2"].GetValueKind() == System.Text.Json.JsonValueKind.Null ? null : Store.Number(stock["Cost2"]);
            var band = Find(r, "priceband", "PriceBandID", price["PriceBandIDRef"]?.ToString());
            if (band?["UseMarkup"]?.ToString() == "true" && band["JobMarkup"] != null) { return cost + cost * Store.Number(band["JobMarkup"]) / 100; }
            if (price["UseMarkup"]?.ToString() == "true" && price["JobMarkup"] != null) { return cost + cost * Store.Number(price["JobMarkup"]) / 100; }
            return Store.Number(price["Price"]);
        }

        private static decimal? Margin(Request r, JsonObject stock)
        {
            var def = DefaultPrice(r, stock);
            if (def?["UseMarkup"]?.ToString() == "true") { return Store.Number(def["JobMarkup"]); }
            return stock["ItemMargin"] == null ? null : Store.Number(stock["ItemMargin"]);
        }

        // ---- warehouses, bins, quantities ----

        internal static IEnumerable<JsonObject> BinItems(Request r, string stockId) => r.List("warehousebinitem").OfType<JsonObject>().Where(b => Same(b["StockID"], stockId));

        private static JsonObject WithPlaces(Request r, JsonObject item)
        {
            var b = (JsonObject)item.DeepClone();
            b["Warehouse"] = Find(r, "warehouse", "WarehouseID", item["WarehouseID"]?.ToString())?.DeepClone();
            b["Bin"] = Find(r, "bin", "BinID", item["BinID"]?.ToString())?.DeepClone();
            return b;
        }

        private static JsonObject WithBins(Request r, JsonObject warehouse)
        {
            var w = (JsonObject)warehouse.DeepClone();
            w["WarehouseBins"] = new JsonArray(r.List("bin").OfType<JsonObject>().Where(b => Same(b["WarehouseID"], warehouse["WarehouseID"])).Select(b => b.DeepClone()).ToArray());
            return w;
        }

        /// <summary>A bin with the items held in it (only the given stock's when one is named), and that stock's quantity as tempQuan.</summary>
        private static JsonObject BinWithItems(Request r, JsonObject bin, string stockId)
        {
            var b = (JsonObject)bin.DeepClone();
            var items = r.List("warehousebinitem").OfType<JsonObject>().Where(i => Same(i["BinID"], bin["BinID"]) && (stockId == null || Same(i["StockID"], stockId))).ToList();
            b["Warehouse_BinItems"] = new JsonArray(items.Select(i => i.DeepClone()).ToArray());
            if (stockId != null) { b["tempQuan"] = items.Sum(i => Store.Number(i["Quantity"])); }
            b["Warehouse"] = Find(r, "warehouse", "WarehouseID", bin["WarehouseID"]?.ToString())?.DeepClone();
            return b;
        }

        /// <summary>Adds or updates a stock's place in a bin; a changed quantity is recorded as a movement.</summary>
        private static bool SaveBinItem(Request r, JsonObject body)
        {
            var posted = body?["whbinitem"] as JsonObject;
            string stockId = (body?["stk"]?["StockID"] ?? posted?["StockID"])?.ToString();
            var stock = Find(r, "stock", "StockID", stockId);
            string whId = (body?["warehouse"]?["WarehouseID"] ?? posted?["WarehouseID"])?.ToString();
            string binId = (body?["warehousebin"]?["BinID"] ?? posted?["BinID"])?.ToString();
            if (stock == null || whId == null || binId == null) { return false; }
            var item = Find(r, "warehousebinitem", "WarehouseBinItemID", posted?["WarehouseBinItemID"]?.ToString())
                ?? BinItems(r, stockId).FirstOrDefault(b => Same(b["BinID"], binId));
            decimal before = Store.Number(item?["Quantity"]);
            if (item == null)
            {
                item = new JsonObject { ["WarehouseBinItemID"] = 0, ["StockID"] = stock["StockID"].DeepClone(), ["Quantity"] = 0 };
                r.Store.AssignKey(r.CompanyId, "warehousebinitem", "WarehouseBinItemID", item);
                r.List("warehousebinitem").Add(item);
            }
            item["WarehouseID"] = long.Parse(whId);
            item["BinID"] = long.Parse(binId);
            if (body["Min"] != null) { item["MinLevel"] = body["Min"].DeepClone(); }
            if (body["Reorder"] != null) { item["ReorderLevel"] = body["Reorder"].DeepClone(); }
            if (posted?["MaxLevel"] != null) { item["MaxLevel"] = posted["MaxLevel"].DeepClone(); }
            item["LastUpdated"] = DateTime.Now;
            decimal quantity = body["Quantity"] == null ? before : Store.Number(body["Quantity"]);
            if (quantity != before)
            {
                item["Quantity"] = before;
                var bin = Find(r, "bin", "BinID", binId) ?? new JsonObject { ["BinID"] = long.Parse(binId), ["WarehouseID"] = long.Parse(whId) };
                Move(r, stock, quantity > before ? null : bin, quantity > before ? bin : null, Math.Abs(quantity - before), Store.Number(stock["Cost2"] ?? stock["Cost"]), quantity > before ? "Inventory In" : "Inventory Out", quantity > before ? 1 : 2);
            }
            r.Store.Save();
            return true;
        }

        /// <summary>transferMode 0 adds to the "to" bin, 1 takes from the "from" bin, 2 moves from the "from" bin to the "to" bin.</summary>
        private static bool Transfer(Request r, JsonObject body)
        {
            var stock = Find(r, "stock", "StockID", body?["stk"]?["StockID"]?.ToString());
            var to = Find(r, "bin", "BinID", body?["whbinsTo"]?["BinID"]?.ToString());
            var from = Find(r, "bin", "BinID", body?["whbinsFrom"]?["BinID"]?.ToString());
            decimal q = Store.Number(body?["quantity"]);
            int mode = (int)Store.Number(body?["transferMode"]);
            if (stock == null || (mode == 1 ? from : to) == null || q <= 0) { return false; }
            if (mode == 2)
            {
                if (from == null || Held(r, stock, from) < q) { return false; }
                Move(r, stock, from, to, q, Store.Number(body["cost"]), "Inventory Movement", 3);
            }
            else if (mode == 1)
            {
                if (Held(r, stock, from) < q) { return false; }
                Move(r, stock, from, null, q, Store.Number(body["cost"]), "Inventory Out", 2);
            }
            else { Move(r, stock, null, to, q, Store.Number(body["cost"]), "Inventory In", 1); }
            r.Store.Save();
            return true;
        }

        private static decimal Held(Request r, JsonObject stock, JsonObject bin) =>
            BinItems(r, stock["StockID"].ToString()).Where(b => Same(b["BinID"], bin["BinID"])).Sum(b => Store.Number(b["Quantity"]));

        /// <summary>Takes a quantity out of one bin and/or puts it into another, and records the movement (type as ConvertToMovementType numbers it).</summary>
        internal static void Move(Request r, JsonObject stock, JsonObject from, JsonObject to, decimal q, decimal cost, string typeName, int type)
        {
            foreach (var (bin, sign) in new[] { (from, -1m), (to, 1m) })
            {
                if (bin == null) { continue; }
                var item = BinItems(r, stock["StockID"].ToString()).FirstOrDefault(b => Same(b["BinID"], bin["BinID"]));
                if (item == null)
                {
                    item = new JsonObject { ["WarehouseBinItemID"] = 0, ["StockID"] = stock["StockID"].DeepClone(), ["WarehouseID"] = bin["WarehouseID"]?.DeepClone(), ["BinID"] = bin["BinID"].DeepClone(), ["Quantity"] = 0 };
                    r.Store.AssignKey(r.CompanyId, "warehousebinitem", "WarehouseBinItemID", item);
                    r.List("warehousebinitem").Add(item);
                }
                item["Quantity"] = Store.Number(item["Quantity"]) + sign * q;
                item["LastUpdated"] = DateTime.Now;
            }
            var t = new JsonObject
            {
                ["StockTransactionID"] = 0, ["StockID"] = stock["StockID"].DeepClone(), ["FromBinID"] = from?["BinID"]?.DeepClone(), ["ToBinID"] = to?["BinID"]?.DeepClone(),
                ["Quantity"] = q, ["Cost"] = cost, ["TransactionTypeName"] = typeName, ["TransactionType"] = type, ["TransactionDate"] = DateTime.Now,
            };
            r.Store.AssignKey(r.CompanyId, "stocktransaction", "StockTransactionID", t);
            r.List("stocktransaction").Add(t);
        }

        private static JsonObject Transaction(Request r, JsonObject t)
        {
            var o = (JsonObject)t.DeepClone();
            o["FromBin"] = Find(r, "bin", "BinID", t["FromBinID"]?.ToString())?.DeepClone();
            o["ToBin"] = Find(r, "bin", "BinID", t["ToBinID"]?.ToString())?.DeepClone();
            return o;
        }

        /// <summary>The movements of the sent items between the dates, as StockMovement rows.</summary>
        private static JsonArray Movements(Request r, JsonObject body)
        {
            var start = JobData.Date(body?["startDate"]) ?? DateTime.MinValue;
            var end = JobData.Date(body?["endDate"]) ?? DateTime.MaxValue;
            if (end.TimeOfDay == TimeSpan.Zero) { end = end.AddDays(1); }
            var ids = ((body?["allStocks"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()).Select(s => s["StockID"]?.ToString()).ToHashSet();
            var rows = new JsonArray();
            foreach (var t in r.List("stocktransaction").OfType<JsonObject>().Where(t => ids.Contains(t["StockID"]?.ToString())))
            {
                var when = JobData.Date(t["TransactionDate"]);
                if (when < start || when >= end) { continue; }
                var s = Find(r, "stock", "StockID", t["StockID"].ToString());
                rows.Add(new JsonObject
                {
                    ["StockId"] = t["StockID"].DeepClone(), ["Reference"] = s?["StockCode"]?.DeepClone(), ["Name"] = s?["StockName"]?.DeepClone(), ["Description"] = s?["StockDescription"]?.DeepClone(),
                    ["MovementQuantity"] = t["Quantity"].DeepClone(), ["CostPrice"] = t["Cost"]?.DeepClone(), ["SellingPrice"] = s == null ? 0 : SellingPrice(r, s, null) ?? 0,
                    ["MovementDate"] = when, ["CurrentMovementType"] = (int)StockMovementType((int)Store.Number(t["TransactionType"])),
                });
            }
            return rows;
        }

        /// <summary>ConvertToMovementType's numbering (1 in, 2 out, 3 movement, 5 initial) as the StockMovement.MovementType values.</summary>
        private static int StockMovementType(int type) => type switch { 1 => 0, 2 => 1, 3 => 2, 4 => 7, 5 => 8, _ => 9 };

        // ---- helpers ----

        /// <summary>A nullable number; a missing one is written as JSON null (not an empty body).</summary>
        private static IResult Number(decimal? v) => v == null ? Results.Text("null", "application/json") : Results.Json(v);

        internal static JsonObject Find(Request r, string list, string key, string id) =>
            id == null ? null : r.List(list).OfType<JsonObject>().FirstOrDefault(x => Store.SameKey(x[key], id));

        private static List<string> Keys(JsonNode body, string key)
        {
            var ids = new List<string>();
            foreach (var n in body as JsonArray ?? new JsonArray(body?.DeepClone()))
            {
                if (n is JsonObject o && o[key] != null) { ids.Add(o[key].ToString()); }
                else if (n is JsonValue v) { ids.Add(v.ToString()); }
            }
            return ids;
        }

        private static int Remove(Request r, string list, string key, List<string> ids)
        {
            var l = r.List(list);
            var gone = l.OfType<JsonObject>().Where(x => ids.Any(id => Store.SameKey(x[key], id))).ToList();
            foreach (var g in gone) { l.Remove(g); }
            r.Store.Save();
            return gone.Count;
        }

        /// <summary>A posted record without its navigation objects and the values computed on reading.</summary>
        internal static JsonObject Plain(JsonObject posted)
        {
            var o = new JsonObject();
            foreach (var p in posted)
            {
                if (Navigations.Contains(p.Key) || p.Key == "Stock" || p.Key == "PriceBandIDRefNavigation" || p.Key == "Warehouse" || p.Key == "Bin"
                    || p.Key == "CountStockInWarehouses" || p.Key == "Available" || p.Key == "readonlyStockPrice" || p.Key == "PriceListName" || p.Key == "SupplierLeadTimeDays") { continue; }
                o[p.Key] = p.Value?.DeepClone();
            }
            return o;
        }

        internal static bool Same(JsonNode a, JsonNode b) => a != null && b != null && Store.SameKey(a, b.ToString());

        internal static bool Same(JsonNode a, string b) => Store.SameKey(a, b);

        /// <summary>A nullable bool field, or the given default when it is unset.</summary>
        private static bool Flag(JsonObject o, string name, bool unset) => o[name] == null || o[name].GetValueKind() == System.Text.Json.JsonValueKind.Null ? unset : o[name].ToString() == "true";
    }
}
