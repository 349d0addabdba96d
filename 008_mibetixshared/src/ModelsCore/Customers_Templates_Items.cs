/*
 * One line of a customer template: an optional stock item, price, quantity, discount, tax code,
 * supplier, bin and flags, plus references to the related objects.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Templates_Items
{
    public Customers_Templates_Items() 
    {
        
    }
    public long CustomerTemplateItemID { get; set; }

    public long CustomerTemplateID { get; set; }

    public long? StockID { get; set; }

    public decimal ItemPrice { get; set; }

    public bool PriceOverride { get; set; }

    public decimal Quantity { get; set; }

    public string Description { get; set; }

    public int? TaxCodesID { get; set; }

    public decimal? Discount { get; set; }

    /// <summary>
    /// Discount and DiscountQuantity are only stored here; no pricing is computed in this class.
    /// </summary>
    public decimal? DiscountQuantity { get; set; }

    /// <summary>
    /// Suppliers are held as Customers rows, through the Supplier reference below.
    /// </summary>
    public int? SupplierID { get; set; }

    public bool? IsExpensesItem { get; set; }

    public bool? BaseQuantOnActDuration { get; set; }

    public long? BinID { get; set; }

    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Warehouse_BinItems Bin { get; set; }

    public virtual Customers_Templates CustomerTemplate { get; set; }

    public virtual Stock Stock { get; set; }

    public virtual Customers Supplier { get; set; }

    public virtual TaxCodes TaxCodes { get; set; }
}
