/*
 * One picklist line on a customer contract: an optional stock item, description, price, quantity,
 * tax code, bin, unit text, traceable item, serial number and barcode, plus references to the
 * related objects.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Contracts_PicklistItems
{
    public Customers_Contracts_PicklistItems() 
    {
        
    }
    public long CustomerContractPickListItemID { get; set; }

    public long CustomerContractID { get; set; }

    /// <summary>
    /// Nullable, so a line need not point at a Stock row; Description is stored independently of
    /// it.
    /// </summary>
    public long? StockID { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// ItemPrice is nullable here, while Quantity is not, so a line always carries a quantity even
    /// without a price.
    /// </summary>
    public decimal? ItemPrice { get; set; }

    public bool PriceOverride { get; set; }

    public decimal Quantity { get; set; }

    public int? TaxCodeID { get; set; }

    public long? BinID { get; set; }

    public string UnitOfMeasureString { get; set; }

    public decimal? OriginalItemPrice { get; set; }

    public long? TraceableItemId { get; set; }

    public string? SerialNumber { get; set; }
    public string? Barcode { get; set; }

    /**
     * 
     * 
     * Non db fields
     * 
     */
    public virtual Warehouse_BinItems Bin { get; set; }

    public virtual Customers_Contracts CustomerContract { get; set; }

    public virtual Stock Stock { get; set; }

    public virtual TaxCodes TaxCode { get; set; }
}
