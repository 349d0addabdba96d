/*
 * Four lightweight shapes: a stock row with traceability links and warranty dates, an asset
 * summary tied to activity item IDs, a browsable stock row with display fields, and a building
 * address. Only MiniAllStock has logic. It turns its integer StockType into a label through
 * StockTypeT and exposes the same value as a nullable integer through StockValueT.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniAllStock
    {
        public long StockID { get; set; }
        public long WhBinTraceableItemId { get; set; }
        public long? StockBundleId { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }        
        public string? Barcode { get; set; }
        public string? QRCode { get; set; }
        public string? DataMatrix { get; set; }
        public string? SerialNumber { get; set; }
        /// <summary>
        /// This is the stored stock type, and StockType and StockValueT both read and write this
        /// one value.
        /// </summary>
        private int _stockType { get; set; }
        public int StockType
        {
            get { return _stockType; } 
            set { _stockType = value; } 
        }
        public bool? IsPicked { get; set; }
        public Guid? OriginatingAssetID { get; set; }
        public DateTime? Warranty1StartT { get; set; }
        public DateTime? Warranty2StartT { get; set; }
        public DateTime? Warranty1EndT { get; set; }
        public DateTime? Warranty2EndT { get; set; }
        public DateTime? DateReceived { get; set; }

        /// <summary>
        /// Maps 0 to 4 to fixed labels and every other value, negatives included, to "Service
        /// Rate". For example, 3 gives "Bundle" and 7 gives "Service Rate".
        /// </summary>
        public string StockTypeT
        {
            get
            {
                if (StockType == 0) return "Inventory";
                if (StockType == 1) return "Labour";
                if (StockType == 2) return "Material";
                if (StockType == 3) return "Bundle";
                if (StockType == 4) return "Traceable";                
                return "Service Rate";
            }
            
        }

        /// <summary>
        /// A nullable view of StockType: a null write is ignored and keeps the current type, and a
        /// read never returns null.
        /// </summary>
        public int? StockValueT
        {
            get { return StockType; }
            set { if(value != null) StockType = (int)value; }        
        }
    }

    public class MiniAsset
    {
        public Guid AssetID { get; set; }
        /// <summary>
        /// Activities_Items_ID and Activities_Items_Assets_ID are non-nullable longs, so unset
        /// values read as 0.
        /// </summary>
        public long Activities_Items_ID { get; set; }
        public String Name { get; set; }
        public String Type { get; set; }
        public String SerialNumber { get; set; }
        public bool? IsComplete { get; set; }
        public bool? IsEquipment { get; set; }
        public long Activities_Items_Assets_ID { get; set; }
        public bool? IsVehicle { get; set; }
    }

    /// <summary>
    /// Unlike in MiniAllStock, the prices and the stock type are strings here, so no numeric check
    /// applies to them. margin and isEven are plain values with no logic attached.
    /// </summary>
    public class MiniBrowseStock
    {
        public long StockID { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? SellingPrice { get; set; }
        public string? CostPrice { get; set; }
        public string? StockType { get; set; }
        public string? StockTypeT { get; set; }
        public string? imageData { get; set; }
        public string imageURL { get; set; }
        public string? store { get; set; }
        public string? storeSKU { get; set; }
        public string? storeItemLink { get; set; }
        public int margin { get; set; }
        public bool isEven { get; set; }
    }

    public class MiniBuilding
    {
        public int AddressID { get; set; }
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Phone { get; set; }
        public string Country { get; set; }
    }
}
