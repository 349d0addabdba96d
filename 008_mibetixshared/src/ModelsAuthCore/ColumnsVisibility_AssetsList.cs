/*
 * Holds one record of show or hide flags for the columns of an assets list, identified by
 * ColumnVisibilityId and tied to a profile through ProfileDataId. Every column flag is a nullable
 * bool, so each can be true, false or unset. Code that reads a flag must decide what null means.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class ColumnsVisibility_AssetsList
{
    public int ColumnVisibilityId { get; set; }

    /// <summary>
    /// Nullable, so a record can exist with no ProfileDataId set.
    /// </summary>
    public int? ProfileDataId { get; set; }

    public bool? NameColumn { get; set; }

    public bool? SerialColumn { get; set; }

    public bool? TypeColumn { get; set; }

    public bool? SubTypeColumn { get; set; }

    public bool? CurrentlyAtColumn { get; set; }

    public bool? PreviouslyAtColumn { get; set; }

    public bool? BelongsToColumn { get; set; }

    public bool? AddressColumn { get; set; }

    public bool? WarantyStartColumn { get; set; }

    public bool? WarrantyEndColumn { get; set; }

    public bool? OtherWarrantyStartColumn { get; set; }

    public bool? OtherWarrantyEndColumn { get; set; }

    public bool? OnRepairColumn { get; set; }

    public bool? OnSiteColumn { get; set; }

    public bool? OnHireColumn { get; set; }

    public bool? IsVehicleColumn { get; set; }

    public bool? IsEquipmentColumn { get; set; }

    /// <summary>
    /// Spare date, time, numeric and dropdown flags come in numbered groups. Each number is a
    /// separate flag with its own three states.
    /// </summary>
    public bool? SpareDate1Column { get; set; }

    public bool? SpareDate2Column { get; set; }

    public bool? SpareTime1Column { get; set; }

    public bool? SpareTime2Column { get; set; }

    public bool? SpareNumeric1Column { get; set; }

    public bool? SpareNumeric2Column { get; set; }

    public bool? SpareNumeric3Column { get; set; }

    public bool? SpareNumeric4Column { get; set; }

    public bool? SpareDropdown1Column { get; set; }

    public bool? SpareDropdown2Column { get; set; }

    public bool? SpareDropdown3Column { get; set; }

    public bool? SpareDropdown4Column { get; set; }

    public bool? DetailsColumn { get; set; }

    public bool? SiteLocaleColumn { get; set; }

    public bool? DateAddedColumn { get; set; }

    public bool? LastUpdatedColumn { get; set; }

    public bool? Spare1Column { get; set; }

    public bool? Spare2Column { get; set; }

    public bool? Spare3Column { get; set; }

    public bool? Spare4Column { get; set; }

    public bool? Spare5Column { get; set; }

    public bool? Spare6Column { get; set; }

    /// <summary>
    /// Virtual and set to a new list, so a new instance starts with an empty collection rather than
    /// null, and a derived type may override it.
    /// </summary>
    public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
}
