/*
 * Links one asset, keyed by a Guid, to a service date, with details and an inactive flag.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_ServiceDates_Assets
{
    public Customers_ServiceDates_Assets() 
    {
        
    }
    public long ServiceDateAssetID { get; set; }

    public Guid AssetID { get; set; }

    public string Details { get; set; }

    /// <summary>
    /// Points at Customers_ServiceDates.CustomerScheduleID, the key of the parent service date.
    /// </summary>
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
    public virtual Assets Asset { get; set; }

    public virtual Customers_ServiceDates CustomerSchedule { get; set; }
}
