/*
 * Further-work line on an activity item, with price, quantity, description and unit. It can be
 * tied to a stock item, warehouse bin and tax code. OriginalItemPrice and PriceOverride sit beside
 * ItemPrice.
 */
namespace mibetix.shared.ModelsCore;

public class Activities_Items_FurtherItems
{
    public long FurtherWorkID { get; set; }

    public long? ActivityItemID { get; set; }

    public long? StockID { get; set; }

    public decimal ItemPrice { get; set; }

    public decimal Quantity { get; set; }

    public string Description { get; set; }

    public string UnitOfMeasureString { get; set; }

    public bool PriceOverride { get; set; }

    public int? TaxCodeID { get; set; }

    public long? BinID { get; set; }
    public decimal? OriginalItemPrice { get; set; }



    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Warehouse_BinItems Bin { get; set; }

    public virtual Stock Stock { get; set; }
    public virtual TaxCodes TaxCode { get; set; }

    /// <summary>
    /// Read-only and fixed at "N/A"; it reads no other field of the line.
    /// </summary>
    public string NotCalculatedExpressinColumnText
    {
        get
        {
            return "N/A";
        }
    }
}
