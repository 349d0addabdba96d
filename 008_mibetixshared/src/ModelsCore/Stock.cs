using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An inventory item; StockType holds the stock type code (see ModelsEx.MiniEntities.StockType).
    /// </summary>
    public partial class Stock
    {
        public string StockName { get; set; }
        public string Barcode { get; set; }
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
        public Nullable<long> DimensionMeasure { get; set; }
        public Nullable<decimal> Weight { get; set; }
        public Nullable<decimal> coverage { get; set; }
        public Nullable<decimal> itemWidth { get; set; }
        public Nullable<decimal> itemHeight { get; set; }
        public Nullable<decimal> itemDepth { get; set; }
        public Nullable<decimal> packageWidth { get; set; }
        public Nullable<decimal> packageHeight { get; set; }
        public Nullable<decimal> packageDepth { get; set; }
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
        public Nullable<bool> InActive { get; set; }
        public Nullable<decimal> AverageCost { get; set; }
        public Nullable<DateTime> LastUpdated { get; set; }
        public Nullable<bool> BuyingAllowed { get; set; }
        public Nullable<bool> SellingAllowed { get; set; }
        public Nullable<int> StockPriceListID { get; set; }
        public Nullable<decimal> ItemMargin { get; set; }
        public Nullable<decimal> tempPrice { get; set; }
        public Nullable<decimal> tempQuan { get; set; }
        public Nullable<decimal> OverallMinimumLevel { get; set; }
        public virtual ICollection<Warehouse_BinItems> Warehouse_BinItems { get; set; } = new List<Warehouse_BinItems>();
        public Nullable<int> StockCategoryID { get; set; }
        public string StockCategory { get; set; }
        public Nullable<int> StockListCategoryID { get; set; }
        public Nullable<int> StockListSubCategoryID { get; set; }
        public string DefaultSupplierYourID { get; set; }
        public Nullable<int> DefaultSupplierID { get; set; }
        public string DefaultAltSupplierYourID1 { get; set; }
        public string DefaultAltSupplierYourID2 { get; set; }
        public Nullable<int> AltSup1 { get; set; }
        public Nullable<int> AltSup2 { get; set; }
        public string ImageUri { get; set; }
        public string datasheetUri { get; set; }
        public string instructionsUri { get; set; }
    }
}
