/*
 * Service-list row tying one activity item to one asset part. It records whether the part was
 * serviced or replaced, its original and replacement serials, the service date and fault details.
 * IsFaulty and InActive are nullable, so they can be unset as well as true or false.
 */
using System;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_ServiceListItems
{
    public long ServiceListID { get; set; }

    public long ActivityItemID { get; set; }

    public long AssetPartID { get; set; }

    public bool Serviced { get; set; }

    public bool Replaced { get; set; }

    public string ReplacementSerial { get; set; }

    public string OriginalSerial { get; set; }

    public DateTime? DateServiced { get; set; }

    public bool? IsFaulty { get; set; }

    public string FaultDescription { get; set; }

    public bool? InActive { get; set; }

    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Assets_Parts AssetPart { get; set; }
}
