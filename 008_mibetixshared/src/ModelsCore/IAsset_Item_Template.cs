/*
 * Describes an asset line item: its stock, bin, tax code, quantity, part number and pricing. The
 * current and original prices are nullable decimals, and a flag marks a price override.
 */
namespace mibetix.shared.ModelsCore
{
    public interface IAsset_Item_Template
    {
        long? BinID { get; set; }

    public string Description { get; set; }

    public Stock Stock { get; set; }
    public decimal? ItemPrice { get; set; }
    public decimal? OriginalItemPrice { get; set; }

    public string UnitOfMeasureString { get; set; }
    public int? TaxCodeID { get; set; }
    public decimal Quantity { get; set; }
    public bool PriceOverride { get; set; }
    public long PicklistItemID { get; set; }

    public Warehouse_BinItems Bin { get; set; }
    public TaxCodes TaxCode { get; set; }
        public string PartNumber { get; set; }
    }
}
