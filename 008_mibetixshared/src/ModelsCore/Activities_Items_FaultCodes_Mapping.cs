/*
 * Join row that links one activity item to one fault code by their IDs, with navigations to both.
 */
namespace mibetix.shared.ModelsCore;

public class Activities_Items_FaultCodes_Mapping
{
    public long ActivityFaultCodeMappingID { get; set; }

    public int FaultCodeID { get; set; }

    public long ActivitiesItemID { get; set; }

    public virtual Activities_Items ActivitiesItem { get; set; }

    public virtual FaultCodes FaultCode { get; set; }
}
