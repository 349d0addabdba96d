/*
 * Holds one inventory item as mostly plain settable values: codes, names, costs and prices, stock
 * counts, sizes, supplier and tax links, categories, file links and typed spare fields, with
 * navigations and child collections beside the ids they match. Only StockTypeT and
 * StockTypesCollection compute anything, and each builds a new StockType lookup on every read and
 * works from the integer StockType. Nothing here keeps an id in step with its navigation, or a
 * count in step with warehouse rows, so whatever loads or saves the item must set both sides.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An inventory item; StockType holds the stock type code (see ModelsEx.MiniEntities.StockType).
    /// </summary>
    public partial class Stock
    {
        // Used by the job parts pages (022): the bundle, tax code, documents and the stock type's name.
        public Nullable<Guid> BundleID { get; set; }
        /// <summary>
        /// TaxCodesID and the TaxCodes navigation describe the same link but are set separately, so
        /// changing one does not change the other.
        /// </summary>
        public Nullable<int> TaxCodesID { get; set; }
        public virtual TaxCodes TaxCodes { get; set; }
        /// <summary>
        /// Child collections start empty, so a new item can be enumerated or added to without a
        /// null check.
        /// </summary>
        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();
        /// <summary>
        /// Matches StockType against each entry's ID and returns the Text of the first match. A
        /// code with no entry gives null instead of throwing. For example, StockType 2 returns the
        /// Text of the entry whose ID is 2.
        /// </summary>
        public string StockTypeT => new mibetix.shared.ModelsEx.MiniEntities.StockType().StockTypeItemsAI.FirstOrDefault(x => x.ID == StockType)?.Text;
        // Used by the inventory pages (016): codes, costs, suppliers, prices, the item's alternates, suppliers and
        // quote lines, the stock types it offers, its hierarchy links, the purchase tax code and the spare fields.
        public string StockCode { get; set; }
        public string FormatID { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public string ERPStockNumber { get; set; }
        public Nullable<decimal> Cost { get; set; }
        public Nullable<decimal> Cost2Average { get; set; }
        /// <summary>
        /// These counts are stored values, not sums: CountAllocatedStockOnJobs,
        /// CountStockInWarehouses, CountStockOnOrder and Available are never derived in this class.
        /// </summary>
        public decimal CountAllocatedStockOnJobs { get; set; }
        public virtual Stock_Prices DefaultStockPrice { get; set; }
        public decimal readonlyStockPrice { get; set; }
        public Nullable<decimal> newStockPrice { get; set; }
        public Nullable<decimal> newstandardMarginPrice { get; set; }
        /// <summary>
        /// DefaultSupplier is a Customers navigation, while DefaultSupplierID further down is an
        /// int?, and each is set independently of the other.
        /// </summary>
        public virtual Customers DefaultSupplier { get; set; }
        public Nullable<int> ManufacturerSup { get; set; }
        public virtual Customers ManufacturerSupNavigation { get; set; }
        public Nullable<int> PurchaseTaxCodeID { get; set; }
        public Nullable<bool> IsCustomerOnly { get; set; }
        public string brand { get; set; }
        public string colour { get; set; }
        public string material { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();
        public virtual ICollection<Stock_Alternates> Stock_AlternatesParentStock { get; set; } = new List<Stock_Alternates>();
        public virtual ICollection<Stock_Supplier> Stock_Supplier { get; set; } = new List<Stock_Supplier>();
        /// <summary>The stock types an item can take (a new list on each read), Traceable included.</summary>
        public System.Collections.ObjectModel.ObservableCollection<mibetix.shared.ModelsEx.MiniEntities.StockTypeL> StockTypesCollection => new mibetix.shared.ModelsEx.MiniEntities.StockType().StockTypeItemsAI;
        /// <summary>
        /// The Spare fields are typed free slots with no meaning in this class; whatever a screen
        /// stores in them is only kept and returned.
        /// </summary>
        public string SpareText1 { get; set; }
        public string SpareText2 { get; set; }
        public string SpareText3 { get; set; }
        public string SpareText4 { get; set; }
        public string SpareText5 { get; set; }
        public string SpareText6 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareDatetime1 { get; set; }
        public Nullable<DateTime> SpareDatetime2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public string StockName { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// This is the code that StockTypeT and the stock type list match against. Because it is a
        /// non-null int, a new item starts with 0.
        /// </summary>
        public int StockType { get; set; }
        public Nullable<decimal> Cost2 { get; set; }
        public Nullable<Int64> DefaultStockPriceID { get; set; }
        public decimal CountStockInWarehouses { get; set; }
        public Nullable<decimal> AverageTraceableCost { get; set; }

        public virtual TaxCodes PurchaseTaxCode { get; set; }
        public virtual ICollection<Stock_Prices> Stock_Prices { get; set; } = new List<Stock_Prices>();
        public Int64 StockID { get; set; }
        public string StockDescription { get; set; }
        public string catalogueNumber { get; set; }
        public string UnitNameTemp { get; set; }
        public decimal Available { get; set; }
        public decimal AvailableTraceable { get; set; }
        public decimal CountStockOnOrder { get; set; }
        /// <summary>
        /// Sizes and weight are nullable, so any one of them can be left unset while the others
        /// hold values.
        /// </summary>
        public Nullable<long> DimensionMeasure { get; set; }
        public Nullable<decimal> Weight { get; set; }
        public Nullable<decimal> coverage { get; set; }
        public Nullable<decimal> itemWidth { get; set; }
        public Nullable<decimal> itemHeight { get; set; }
        public Nullable<decimal> itemDepth { get; set; }
        public Nullable<decimal> packageWidth { get; set; }
        public Nullable<decimal> packageHeight { get; set; }
        public Nullable<decimal> packageDepth { get; set; }
        /// <summary>
        /// Unlike the collections, it has no initializer, so it is null until something assigns it.
        /// </summary>
        public List<string> imageURLs { get; set; }
        public Nullable<long> NominalCodeID { get; set; }
        public Nullable<long> PurchaseNominalCodeID { get; set; }
        public virtual NominalCodes NominalCode { get; set; }
        public virtual NominalCodes PurchaseNominalCode { get; set; }
        public string YourID { get; set; }
        public string BuildersCategory { get; set; }
        public string ListCategory { get; set; }
        public string SubListCategory { get; set; }
        public string UnitOfMeasureString { get; set; }
        /// <summary>
        /// These flags are bool?, so null is a third state beside true and false, and callers must
        /// choose how to treat it.
        /// </summary>
        public Nullable<bool> InActive { get; set; }
        public Nullable<decimal> AverageCost { get; set; }
        public Nullable<DateTime> LastUpdated { get; set; }
        public Nullable<bool> BuyingAllowed { get; set; }
        public Nullable<bool> SellingAllowed { get; set; }
        public Nullable<int> StockPriceListID { get; set; }
        // Read by the Products list (016): the name of the price list the item was imported into, and its default supplier's lead time.
        public string PriceListName { get; set; }
        public Nullable<decimal> SupplierLeadTimeDays { get; set; }
        public Nullable<decimal> ItemMargin { get; set; }
        public Nullable<decimal> tempPrice { get; set; }
        public Nullable<decimal> tempQuan { get; set; }
        public Nullable<decimal> OverallMinimumLevel { get; set; }
        public virtual ICollection<Warehouse_BinItems> Warehouse_BinItems { get; set; } = new List<Warehouse_BinItems>();
        /// <summary>
        /// Category ids and the StockCategory text are stored side by side; nothing here derives
        /// one from the other.
        /// </summary>
        public Nullable<int> StockCategoryID { get; set; }
        public string StockCategory { get; set; }
        public Nullable<int> StockListCategoryID { get; set; }
        public Nullable<int> StockListSubCategoryID { get; set; }
        public string DefaultSupplierYourID { get; set; }
        public Nullable<int> DefaultSupplierID { get; set; }
        public string DefaultAltSupplierYourID1 { get; set; }
        public string DefaultAltSupplierYourID2 { get; set; }
        /// <summary>
        /// The two alternate suppliers are kept as bare ids with their own YourID strings and have
        /// no navigations.
        /// </summary>
        public Nullable<int> AltSup1 { get; set; }
        public Nullable<int> AltSup2 { get; set; }
        public string ImageUri { get; set; }
        public string datasheetUri { get; set; }
        public string instructionsUri { get; set; }
    }
}
