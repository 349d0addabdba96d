/*
 * Keeps one record of show or hide flags for the columns of a contact list. The flags run from
 * name, address and phone through the created and updated audit columns to numbered spares. All
 * flags are nullable bools, leaving each one true, false or unset. Here ProfileDataId is declared
 * after the flags, but it still behaves as an optional link to a profile.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class ColumnsVisibility_ContactList
{
    public int ColumnVisibilityId { get; set; }

    public bool? NameColumn { get; set; }

    public bool? AddressColumn { get; set; }

    public bool? PhoneColumn { get; set; }

    public bool? MobilePhoneColumn { get; set; }

    public bool? EmailColumn { get; set; }

    public bool? JobTitleColumn { get; set; }

    public bool? DateAddedColumn { get; set; }

    public bool? CityColumn { get; set; }

    public bool? StateColumn { get; set; }

    public bool? ZipCodeColumn { get; set; }

    public bool? CountryColumn { get; set; }

    public bool? WorkFaxColumn { get; set; }

    public bool? Spare1Column { get; set; }

    public bool? Spare2Column { get; set; }

    public bool? Spare3Column { get; set; }

    public bool? Spare4Column { get; set; }

    public bool? Spare5Column { get; set; }

    public bool? Spare6Column { get; set; }

    /// <summary>
    /// LastupdatedByColumn, CreatedByColumn and LastUpdatedColumn are three distinct flags, so who
    /// changed a contact and when can be shown separately.
    /// </summary>
    public bool? LastupdatedByColumn { get; set; }

    public bool? CreatedByColumn { get; set; }

    public bool? LastUpdatedColumn { get; set; }

    public bool? SpareDate1Column { get; set; }

    public bool? SpareDate2Column { get; set; }

    public bool? SpareDatetime1Column { get; set; }

    public bool? SpareDatetime2Column { get; set; }

    public bool? SpareTime1Column { get; set; }

    public bool? SpareTime2Column { get; set; }

    public bool? SpareNum1Column { get; set; }

    public bool? SpareNum2Column { get; set; }

    public bool? SpareNum3Column { get; set; }

    public bool? SpareNum4Column { get; set; }

    public bool? SpareBool1Column { get; set; }

    public bool? SpareBool2Column { get; set; }

    public bool? SpareBool3Column { get; set; }

    public bool? SpareBool4Column { get; set; }

    public bool? SpareDropDown1Column { get; set; }

    public bool? SpareDropDown2Column { get; set; }

    public bool? SpareDropDown3Column { get; set; }

    public bool? SpareDropDown4Column { get; set; }

    /// <summary>
    /// Nullable, so a visibility record may carry no ProfileDataId.
    /// </summary>
    public int? ProfileDataId { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
}
