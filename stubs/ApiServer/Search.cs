// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// The shared pickers' searches (010's CustSup*, CustomerSearchDialog, ProductSearchDialog, StockDropDownListField,
    /// Contact/Asset/Contract/Job/Task/User/Building pickers): the stored records whose text holds what was typed
    /// (any case), less those the lists show as deleted, at most MaxResults, in the Mini shapes the pickers read; and their by-key reads.
    /// </summary>
    public class Search : IRoutes
    {
        public IResult Handle(Request r)
        {
            var body = r.Body as JsonObject;
            string text = body?["searchText"]?.ToString() ?? body?["searcharg"]?.ToString() ?? r.Q("searchText");
            int max = int.TryParse(body?["MaxResults"]?.ToString() ?? r.Q("MaxResults"), out int m) && m > 0 ? m : int.MaxValue;
            string id = body?["id"]?.ToString();
            switch (r.Route)
            {
                // Customers, sites and suppliers are customer records: a site has IsSite, a supplier IsCustomer false.
                case "SimpleSiteCustomerSuppliersSearchMini": return Customers(r, c => true, text, max);
                case "SimpleCustomerSearchMini": case "SimpleCustomersForSiteSearchMini": return Customers(r, c => !Flag(c, "IsSite") && c["IsCustomer"]?.ToString() != "false", text, max);
                case "SimpleSupplierSearchMini": case "SimpleSupplierSearchOnlyInvMini": return Customers(r, c => !Flag(c, "IsSite") && c["IsCustomer"]?.ToString() == "false", text, max);
                case "SimpleSiteSearchMini": return Customers(r, c => Flag(c, "IsSite"), text, max);
                // The timesheets list's filter lists: whole records, at most "results", inactive ones only when asked.
                case "SearchCustomers": case "SearchSuppliers": case "SearchAssets":
                    bool suppliers = r.Route == "SearchSuppliers", assets = r.Route == "SearchAssets";
                    int results = int.TryParse(body?["results"]?.ToString(), out int n) && n > 0 ? n : int.MaxValue;
                    bool inactive = body?["includeInactive"]?.ToString() == "true";
                    return List(Rows(r, assets ? "asset" : "customer").Where(c => (inactive || c["Active"]?.ToString() != "false")
                        && (assets ? Has(c, text, "Name", "SerialNumber") : !Flag(c, "IsSite") && (c["IsCustomer"]?.ToString() == "false") == suppliers
                            && Has(c, text, "CustomerName", "CustomerRef", "FirstName", "SurName"))), results, c => c.DeepClone());
                case "SimpleSiteForCustomerSearchMini": return Customers(r, c => Flag(c, "IsSite") && (id == null || id == "-1" || Store.SameKey(c["ParentSiteID"], id)), text, max);
                case "GetCustomerByNameMini": case "GetCustomerByNamesFull": case "GetCustomerForListById":
                {
                    string v = r.Q("id");
                    var c = Rows(r, "customer").FirstOrDefault(x => Store.SameKey(x["CustomerID"], v) || string.Equals(x["CustomerName"]?.ToString(), v, StringComparison.OrdinalIgnoreCase));
                    return c == null ? Results.Json((object)null) : Results.Json(r.Route.EndsWith("Mini") ? MiniCustomer(c) : c.DeepClone());
                }

                case "CountOtherAddresses": return Results.Json(Rows(r, "customersaddress").Count());
                case "SearchCustomerOtherAddresses": return List(Rows(r, "customersaddress").Where(a => Store.SameKey(a["CustomerID"], r.Q("ParentID"))), int.MaxValue, a => a.DeepClone());
                case "SearchCustomerOtherAddressesMini":
                    return List(Rows(r, "customersaddress").Where(a => Store.SameKey(a["CustomerID"], r.Q("ParentID")) && Has(a, text, "PostalName", "Address1", "City", "ZipCode")), max, Building);
                case "getAddressById": case "getAddressByIdAsyncAPI":
                {
                    var a = Rows(r, "customersaddress").FirstOrDefault(x => Store.SameKey(x["AddressID"], r.Q("addressID")));
                    return a == null ? Results.Json((object)null) : Results.Json(r.Route == "getAddressById" ? a.DeepClone() : Building(a));
                }

                case "SimpleContactsSearchMini":
                    string cust = r.Q("id");
                    return List(Rows(r, "contact").Where(c => Contacts.Active(c) && (cust == null || cust == "-1" || cust == "0" || Store.SameKey(c["CustomerID"], cust)) && Has(c, text, "Firstname", "Surname", "PostalName", "WorkEmail", "WorkPhone", "MobilePhone")), max, Contact);
                case "GetContactByIdNA": case "GetContactByNameNA":
                {
                    string v = r.Q("id");
                    var c = Rows(r, "contact").FirstOrDefault(x => Store.SameKey(x["ContactID"], v) || string.Equals(Contact(x)["FullName"].ToString(), v, StringComparison.OrdinalIgnoreCase));
                    return c == null ? Results.Json((object)null) : Results.Json(Contact(c));
                }

                case "SimpleAssetsSearchMini": return List(Rows(r, "asset").Where(a => Assets.Active(a) && Has(a, text, "Name", "SerialNumber", "Details")), max, Asset);
                case "GetAssetByIdNAS":
                {
                    var a = Rows(r, "asset").FirstOrDefault(x => Store.SameKey(x["AssetID"], r.Q("id")));
                    return a == null ? Results.Json((object)null) : Results.Json(Asset(a));
                }
                case "SimpleContractsSearchMini": return List(Rows(r, "customercontract").Where(c => Contracts.Active(c) && Has(c, text, "Decsription", "UserDefinedReference")), max, Contract);
                case "GetContractByIdMiniNoAsync":
                {
                    var c = Rows(r, "customercontract").FirstOrDefault(x => Store.SameKey(x["CustomerContractID"], r.Q("id")));
                    return c == null ? Results.Json((object)null) : Results.Json(Contract(c));
                }
                case "SimpleJobsSearchMini":
                    return List(Rows(r, "activityitem").Where(j => !JobData.B(j["InActive"]) && Has(j, text, "ActivityItemName", "ActivityItemDetails", "UserDefinedReference")), max,
                        j => new JsonObject { ["ActivityItemID"] = j["ActivityItemID"]?.DeepClone(), ["ActivityItemName"] = j["ActivityItemName"]?.DeepClone() });
                case "SearchTasks": return List(Rows(r, "todolistitem").Where(t => Has(t, text, "Name", "Description")), max, t => t.DeepClone());
                case "getSingleTask":
                {
                    var t = Rows(r, "todolistitem").FirstOrDefault(x => Store.SameKey(x["ToDoListItemId"], r.Q("id")));
                    return t == null ? Results.Json((object)null) : Results.Json(t.DeepClone());
                }
                case "GetAllCompanyUsersMiniSimpleTask":
                    return List(Rows(r, "profiledata").Where(p => Has(p, text, "Firstname", "Surname", "UserName")), max, p => User(r, p));
                case "GetUserByIDMini":
                {
                    var p = Rows(r, "profiledata").FirstOrDefault(x => Store.SameKey(x["ProfileDataID"], r.Q("id")) || Store.SameKey(x["UserID"], r.Q("id")));
                    return p == null ? Results.Json((object)null) : Results.Json(User(r, p));
                }

                // Products.
                case "SimpleStockSearch":
                    string stype = r.Q("Stype");
                    return List(Stocks(r, text).Where(s => stype == null || Store.SameKey(s["StockType"], stype)), max, s => new JsonObject
                    {
                        ["StockID"] = s["StockID"]?.DeepClone(), ["StockName"] = s["StockName"]?.DeepClone(), ["StockPrice"] = Price(r, s), ["StockDescription"] = s["StockDescription"]?.DeepClone(),
                    });
                case "SimpleStocksSearchMini": case "SimpleStocksSearchBundleMini":
                    return List(Filtered(r, text), max, s => MiniStock(r, s));
                case "SimpleStocksSearchBrowseMini": case "SimpleStocksSearchBrowseBundleMini":
                    return List(Filtered(r, text), max, s =>
                    {
                        var o = MiniStock(r, s);
                        o["CostPrice"] = (s["Cost"] ?? s["Cost2"])?.ToString();
                        return o;
                    });
                case "GetStockByIDBasicDDpop":
                {
                    var s = Rows(r, "stock").FirstOrDefault(x => Store.SameKey(x["StockID"], r.Q("stockID")));
                    return s == null ? Results.Json((object)null) : Results.Json(MiniStock(r, s));
                }
                case "GetBothStockPrices": return Results.Json(new JsonArray(Rows(r, "stockpricelist").Select(x => x.DeepClone()).ToArray()));
                case "TraceableStocksSearchMini":
                    return List(Rows(r, "warehousebintraceableitem").Where(t => Has(t, text, "stockName", "SerialNumber", "Barcode", "Description")), max, Traceable);
                case "GetTraceableByIDAddAsync":
                {
                    var t = Rows(r, "warehousebintraceableitem").FirstOrDefault(x => Store.SameKey(x["WhBinTraceableItemId"], r.Q("traceID")));
                    return t == null ? Results.Json((object)null) : Results.Json(Traceable(t));
                }
            }
            return null;
        }

        private static IEnumerable<JsonObject> Rows(Request r, string entity) => r.List(entity).OfType<JsonObject>();

        private static bool Flag(JsonObject o, string f) => o[f]?.ToString() == "true";

        /// <summary>True when nothing was typed, or a field holds the typed text.</summary>
        public static bool Has(JsonObject o, string text, params string[] fields) =>
            string.IsNullOrWhiteSpace(text) || fields.Any(f => o[f]?.ToString().Contains(text.Trim(), StringComparison.OrdinalIgnoreCase) == true);

        private static IResult List(IEnumerable<JsonObject> rows, int max, Func<JsonObject, JsonNode> shape) =>
            Results.Json(new JsonArray(rows.Take(max).Select(shape).ToArray()));

        private static IResult Customers(Request r, Func<JsonObject, bool> kind, string text, int max) =>
            List(Rows(r, "customer").Where(c => kind(c) && ApiServer.Customers.Active(c) && Has(c, text, "CustomerName", "CustomerRef", "FirstName", "SurName", "BillingPostalName", "BillingAddress1", "BillingZipCode", "BillingEmail", "Phone")), max, MiniCustomer);

        private static JsonNode MiniCustomer(JsonObject c)
        {
            var o = new JsonObject();
            foreach (var f in new[] { "CustomerID", "CustomerRef", "CustomerName", "BillingPostalName", "BillingAddress1", "BillingZipCode", "BillingEmail", "Phone" }) { o[f] = c[f]?.DeepClone(); }
            string name = c["CustomerName"]?.ToString();
            if (string.IsNullOrEmpty(name)) { name = $"{c["FirstName"]} {c["SurName"]}".Trim(); o["CustomerName"] = name; }
            o["CustomerNameFull"] = string.Join(", ", new[] { name, c["BillingAddress1"]?.ToString(), c["BillingZipCode"]?.ToString() }.Where(x => !string.IsNullOrEmpty(x)));
            return o;
        }

        private static JsonNode Building(JsonObject a) => new JsonObject
        {
            ["AddressID"] = a["AddressID"]?.DeepClone(), ["PostalName"] = a["PostalName"]?.DeepClone(), ["Address1"] = a["Address1"]?.DeepClone(), ["Address2"] = a["Address2"]?.DeepClone(),
            ["Address3"] = a["Address3"]?.DeepClone(), ["Address4"] = a["Address4"]?.DeepClone(), ["City"] = a["City"]?.DeepClone(), ["State"] = a["State"]?.DeepClone(),
            ["ZipCode"] = a["ZipCode"]?.DeepClone(), ["Phone"] = a["Phone"]?.DeepClone(), ["Country"] = a["Country"]?.DeepClone(),
        };

        private static JsonObject Contact(JsonObject c) => new JsonObject
        {
            ["CustomerContactID"] = c["ContactID"]?.DeepClone(), ["FullName"] = $"{c["Firstname"]} {c["Surname"]}".Trim(),
            ["Phone"] = (c["WorkPhone"] ?? c["MobilePhone"])?.DeepClone(), ["Email"] = c["WorkEmail"]?.DeepClone(),
        };

        private static JsonNode Asset(JsonObject a) => new JsonObject
        {
            ["AssetID"] = a["AssetID"]?.DeepClone(), ["Name"] = a["Name"]?.DeepClone(), ["SerialNumber"] = a["SerialNumber"]?.DeepClone(),
            ["IsEquipment"] = a["IsEquipment"]?.DeepClone(), ["IsVehicle"] = a["IsVehicle"]?.DeepClone(),
        };

        private static JsonNode Contract(JsonObject c) => new JsonObject
        {
            ["CustomerContractID"] = c["CustomerContractID"]?.DeepClone(), ["UserDefinedID"] = c["UserDefinedReference"]?.DeepClone(),
            ["ContractName"] = c["Decsription"]?.DeepClone(), ["Decsription"] = c["Decsription"]?.DeepClone(), ["ContractTypeID"] = c["ContractTypeID"]?.DeepClone(),
        };

        /// <summary>A profile as MiniUser: its UserID, or its account's when the profile holds none.</summary>
        private static JsonNode User(Request r, JsonObject p) => new JsonObject
        {
            ["ProfileDataID"] = p["ProfileDataID"]?.DeepClone(),
            ["UserID"] = Guid.TryParse((p["UserID"] ?? r.Store.Users.OfType<JsonObject>().FirstOrDefault(u => Store.SameKey(u["CompanyID"], r.CompanyId.ToString()) && Store.SameKey(u["ProfileDataID"], p["ProfileDataID"]?.ToString()))?["UserID"])?.ToString(), out var g) ? g.ToString() : null,
            ["Fullname"] = FullName(p), ["WorkPhone"] = p["WorkPhone"]?.DeepClone(),
        };

        public static string FullName(JsonObject p)
        {
            string name = p["Fullname"]?.ToString() ?? $"{p["Firstname"]} {p["Surname"]}".Trim();
            return name.Length > 0 ? name : p["UserName"]?.ToString();
        }

        private static JsonNode Traceable(JsonObject t) => new JsonObject
        {
            ["WhBinTraceableItemId"] = t["WhBinTraceableItemId"]?.DeepClone(), ["Name"] = t["stockName"]?.DeepClone(), ["Description"] = t["Description"]?.DeepClone(),
            ["Barcode"] = t["Barcode"]?.DeepClone(), ["QRCode"] = t["QRCode"]?.DeepClone(), ["DataMatrix"] = t["DataMatrix"]?.DeepClone(), ["SerialNumber"] = t["SerialNumber"]?.DeepClone(),
            ["IsPicked"] = t["IsPicked"]?.DeepClone(), ["OriginatingAssetID"] = t["OriginatingAssetID"]?.DeepClone(),
        };

        private static IEnumerable<JsonObject> Stocks(Request r, string text) =>
            Rows(r, "stock").Where(s => s["InActive"]?.ToString() != "true" && Has(s, text, "StockName", "StockDescription", "StockCode", "Barcode", "catalogueNumber", "YourID", "brand"));

        /// <summary>The product search's filters: category, list category and sub category, supplier (each only when sent).</summary>
        private static IEnumerable<JsonObject> Filtered(Request r, string text)
        {
            bool Eq(JsonObject s, string field, string param) => r.Body?[param] is not JsonValue v || Store.SameKey(s[field], v.ToString());
            return Stocks(r, text).Where(s => Eq(s, "StockCategoryID", "catID") && Eq(s, "StockListCategoryID", "catlistPID")
                && Eq(s, "StockListSubCategoryID", "catlistPSubID") && Eq(s, "DefaultSupplierID", "supID"));
        }

        private static JsonObject MiniStock(Request r, JsonObject s) => new JsonObject
        {
            ["StockID"] = s["StockID"]?.DeepClone(), ["Name"] = s["StockName"]?.DeepClone(), ["Description"] = s["StockDescription"]?.DeepClone(),
            ["SellingPrice"] = Price(r, s)?.ToString(CultureInfo.InvariantCulture), ["StockType"] = s["StockType"]?.ToString(), ["StockTypeT"] = s["StockTypeT"]?.DeepClone(),
        };

        /// <summary>The item's default selling price: its default price record, else the price it was saved with.</summary>
        private static decimal? Price(Request r, JsonObject s)
        {
            var prices = (s["Stock_Prices"] as JsonArray)?.OfType<JsonObject>()
                ?? Rows(r, "stockprice").Where(p => Store.SameKey(p["StockID"], s["StockID"]?.ToString()));
            var p = prices.FirstOrDefault(x => Flag(x, "IsDefaultStockPrice") || Flag(x, "isDefaultStockPrice") || Store.SameKey(x["StockPriceID"], s["DefaultStockPriceID"]?.ToString()))
                ?? prices.FirstOrDefault();
            string v = p?["Price"]?.ToString() ?? s["tempPrice"]?.ToString() ?? s["newStockPrice"]?.ToString();
            return decimal.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : null;
        }
    }
}
