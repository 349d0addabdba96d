/*
 * Links one activity item to one asset and records completion, fault and inactive flags for that
 * pairing, with child timesheet and quote-item collections. The read-only Asset helpers return an
 * empty string instead of throwing when the Asset navigation is not loaded.
 */
#nullable disable
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_Assets
{
    public long ActivitiesItemsAssetID { get; set; }

    public long ActivityItemID { get; set; }

    public Guid AssetID { get; set; }

    public bool Completed { get; set; }

    public string Details { get; set; }

    public bool? IsFaulty { get; set; }

    public string FaultDescription { get; set; }

    public bool? InActive { get; set; }

    public bool? isCompleted { get; set; }

    public virtual ICollection<Activities_Items_Timesheet> Activities_Items_Timesheet { get; set; } = new List<Activities_Items_Timesheet>();

    public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();

    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Assets Asset { get; set; }
    /// <summary>
    /// Always returns the fixed text "N/A", whatever the row holds.
    /// </summary>
    public string NotCalculatedExpressinColumnText => "N/A";
    public string AssetName => Asset != null ? Asset.Name : string.Empty;
    public string AssetSerial => Asset != null ? Asset.SerialNumber : string.Empty;
    /// <summary>
    /// Puts the serial first and the name second, with one space between them. For example, serial
    /// "S1" and name "Pump" give "S1 Pump". A null Asset gives an empty string, not a lone space.
    /// </summary>
    public string AssetDesc => Asset != null ? Asset.SerialNumber + " " + Asset.Name : string.Empty;
}
