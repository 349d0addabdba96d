/*
 * Holds show or hide flags for the columns of a contract list, covering customers, dates, billing,
 * order numbers, prices and numbered spares. Each flag is a nullable bool with three possible
 * states, and ProfileDataId is optional.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class ColumnsVisibility_ContractList
{
    public int ColumnVisibilityId { get; set; }

    public int? ProfileDataId { get; set; }

    public bool? ReferenceColumn { get; set; }

    public bool? SiteCustomerColumn { get; set; }

    public bool? ParentCustomerColumn { get; set; }

    public bool? DescriptionColumn { get; set; }

    public bool? TypeColumn { get; set; }

    public bool? StartDateColumn { get; set; }

    public bool? EndDateColumn { get; set; }

    /// <summary>
    /// NextBillDateColumn and LastBillDateColumn are separate flags, so either date column can be
    /// shown on its own.
    /// </summary>
    public bool? NextBillDateColumn { get; set; }

    public bool? LastBillDateColumn { get; set; }

    public bool? TotalProfitColumn { get; set; }

    public bool? OrderNumberColumn { get; set; }

    public bool? NextOrderNumberColumn { get; set; }

    public bool? ApplicableJobTypeColumn { get; set; }

    /// <summary>
    /// Current and new contract price each get their own flag.
    /// </summary>
    public bool? CurrentContractPriceColumn { get; set; }

    public bool? NewContractPriceColumn { get; set; }

    /// <summary>
    /// EstContractValue has no Column suffix but is a column flag like the rest. Any lookup of
    /// flags by name must use it as spelled.
    /// </summary>
    public bool? EstContractValue { get; set; }

    public bool? Spare1Column { get; set; }

    public bool? Spare2Column { get; set; }

    public bool? Spare3Column { get; set; }

    public bool? Spare4Column { get; set; }

    public bool? Spare5Column { get; set; }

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

    public bool? SpareNum1Column { get; set; }

    public bool? SpareNum2Column { get; set; }

    public bool? SpareNum3Column { get; set; }

    public bool? SpareNum4Column { get; set; }

    public bool? SpareBool1Column { get; set; }

    public bool? SpareBool2Column { get; set; }

    public bool? SpareBool3Column { get; set; }

    public bool? SpareBool4Column { get; set; }

    /// <summary>
    /// A new record starts with this collection as an empty list, not null.
    /// </summary>
    public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
}
