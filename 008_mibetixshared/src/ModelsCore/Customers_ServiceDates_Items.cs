/*
 * One stock or free-text line on a service date: price, quantity, description, tax code, bin,
 * expenses flag, unit text, traceable item, serial number and barcode, plus references to the
 * related objects.
 */
namespace mibetix.shared.ModelsCore;

public class Customers_ServiceDates_Items
{
    public Customers_ServiceDates_Items() 
    {
        
    }
    public long CustomerSDItemID { get; set; }

    public long CustomerScheduleID { get; set; }

    public long? StockID { get; set; }

    /// <summary>
    /// Not nullable here, unlike ItemPrice on contract picklist lines, so every line has a price, 0
    /// by default.
    /// </summary>
    public decimal ItemPrice { get; set; }

    public bool PriceOverride { get; set; }

    public decimal Quantity { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// The foreign key is named TaxCodesID and the reference TaxCodes, while picklist lines use
    /// TaxCodeID and TaxCode.
    /// </summary>
    public int? TaxCodesID { get; set; }

    public long? BinID { get; set; }

    public bool? IsExpensesItem { get; set; }

    public string UnitOfMeasureString { get; set; }

    public decimal? OriginalItemPrice { get; set; }

    public long? TraceableItemId { get; set; }

    public string? SerialNumber { get; set; }
    public string? Barcode { get; set; }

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

    public virtual Customers_ServiceDates CustomerSchedule { get; set; }

    public virtual Stock Stock { get; set; }

    public virtual TaxCodes TaxCodes { get; set; }
}
