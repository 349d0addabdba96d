/*
 * Stores one set of show or hide flags for the columns of a list. The column names cover
 * references, dates, billing and delivery addresses, posting state and ERP numbers. Each flag is a
 * nullable bool, so true, false and null are all possible, and a reader has to decide how null is
 * treated. ColumnVisibilityId identifies the record, ProfileDataId is optional, and the
 * ProfileData collection starts empty.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class ColumnsVisibility_CNList
{
    public int ColumnVisibilityId { get; set; }

    public int? ProfileDataId { get; set; }

    public bool? ReferenceColumn { get; set; }

    public bool? DateColumn { get; set; }

    public bool? BilledToColumn { get; set; }

    public bool? AddressColumn { get; set; }

    public bool? DeliveryAddressColumn { get; set; }

    public bool? CNPrintColumn { get; set; }

    /// <summary>
    /// ReadyToPostColumn and PostedColumn are two separate flags; setting one does not change the
    /// other.
    /// </summary>
    public bool? ReadyToPostColumn { get; set; }

    public bool? PostedColumn { get; set; }

    public bool? ERPRefColumn { get; set; }

    public bool? TakenByColumn { get; set; }

    public bool? OriginalSaleAmountColumn { get; set; }

    public bool? CompleteColumn { get; set; }

    public bool? CustomerDocNoColumn { get; set; }

    public bool? CustomerColumn { get; set; }

    public bool? IsPurchaseColumn { get; set; }

    public bool? CNDateColumn { get; set; }

    public bool? RequestedDateColumn { get; set; }

    public bool? DeliveryDateColumn { get; set; }

    public bool? OrderDateColumn { get; set; }

    public bool? Spare1Column { get; set; }

    public bool? Spare2Column { get; set; }

    public bool? Spare3Column { get; set; }

    public bool? Spare4Column { get; set; }

    public bool? Spare5Column { get; set; }

    /// <summary>
    /// Spare flags are grouped by kind (date, time, date-time, selection, number and bool) with
    /// numbered members in each group, alongside the untyped Spare1 to Spare5.
    /// </summary>
    public bool? SpareDate1Column { get; set; }

    public bool? SpareDate2Column { get; set; }

    public bool? SpareTime1Column { get; set; }

    public bool? SpareTime2Column { get; set; }

    public bool? SpareDateTime1Column { get; set; }

    public bool? SpareDateTime2Column { get; set; }

    public bool? SpareSelection1Column { get; set; }

    public bool? SpareSelection2Column { get; set; }

    public bool? SpareSelection3Column { get; set; }

    public bool? SpareSelection4Column { get; set; }

    public bool? ERPCNNoColumn { get; set; }

    public bool? SpareNum1Column { get; set; }

    public bool? SpareNum2Column { get; set; }

    public bool? SpareNum3Column { get; set; }

    public bool? SpareNum4Column { get; set; }

    public bool? SpareBool1Column { get; set; }

    public bool? SpareBool2Column { get; set; }

    public bool? SpareBool3Column { get; set; }

    public bool? SpareBool4Column { get; set; }

    public bool? CityColumn { get; set; }

    public bool? StateColumn { get; set; }

    public bool? PostCodeColumn { get; set; }

    /// <summary>
    /// Initialised to an empty list, so items can be added to a new record without a null check.
    /// </summary>
    public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
}
