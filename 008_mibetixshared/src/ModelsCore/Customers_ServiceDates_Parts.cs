/*
 * Links one asset part to a service date, with an inactive flag.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_ServiceDates_Parts
{
    public Customers_ServiceDates_Parts() 
    {
        
    }
    /// <summary>
    /// The key of this link row, not an item ID, despite its name.
    /// </summary>
    public long ServiceDateItemID { get; set; }

    public long AssetPartID { get; set; }

    public long CustomerScheduleID { get; set; }

    public bool? InActive { get; set; }


    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Assets_Parts AssetPart { get; set; }

    public virtual Customers_ServiceDates CustomerSchedule { get; set; }
}
