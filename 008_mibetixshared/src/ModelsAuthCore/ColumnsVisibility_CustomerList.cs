/*
 * Records which columns of a customer list are shown, with one nullable bool per column. The
 * columns run from identity and contact details through sales pipeline, tax, hold status and
 * pricing to balances and numbered spares. A null flag is distinct from false, so readers must
 * pick a default for it. ColumnVisibilityId identifies the record, and ProfileDataId may be absent
 * because it is nullable. Of the column records shown, this one has the most flags, including ten
 * untyped spares.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class ColumnsVisibility_CustomerList
{
    public int ColumnVisibilityId { get; set; }

    public int? ProfileDataId { get; set; }

    /// <summary>
    /// IDColumn and ReferenceColumn are separate flags, so the record id and the reference can be
    /// shown or hidden independently.
    /// </summary>
    public bool? IDColumn { get; set; }

    public bool? ReferenceColumn { get; set; }

    public bool? NameColumn { get; set; }

    public bool? AddressColumn { get; set; }

    public bool? PhoneColumn { get; set; }

    public bool? EmailColumn { get; set; }

    public bool? PotentialColumn { get; set; }

    /// <summary>
    /// Lead, potential, status and stage flags are each independent; showing LeadColumn does not
    /// show LeadStatusColumn.
    /// </summary>
    public bool? LeadColumn { get; set; }

    public bool? AccountColumn { get; set; }

    public bool? ProbabilityColumn { get; set; }

    public bool? UserColumn { get; set; }

    public bool? ExpectedRevenueColumn { get; set; }

    public bool? ClosingDateColumn { get; set; }

    public bool? CreatedDateColumn { get; set; }

    public bool? ModifiedDateColumn { get; set; }

    public bool? StageColumn { get; set; }

    public bool? LeadSourceColumn { get; set; }

    public bool? LeadStatusColumn { get; set; }

    public bool? PotentialStatusColumn { get; set; }

    public bool? SalesPersonColumn { get; set; }

    public bool? FaxColumn { get; set; }

    public bool? WebsiteColumn { get; set; }

    public bool? SalesTaxCodeColumn { get; set; }

    public bool? TaxIDNumberColumn { get; set; }

    /// <summary>
    /// OnHoldColumn and OnHoldStatusColumn are two flags, so the hold marker and its status can
    /// differ in visibility.
    /// </summary>
    public bool? OnHoldColumn { get; set; }

    public bool? OnHoldStatusColumn { get; set; }

    public bool? AltFaxColumn { get; set; }

    public bool? AltEmailColumn { get; set; }

    public bool? PriceBandColumn { get; set; }

    public bool? RegionColumn { get; set; }

    public bool? CustomerTypeColumn { get; set; }

    public bool? DefaultContractColumn { get; set; }

    public bool? Spare1Column { get; set; }

    public bool? Spare2Column { get; set; }

    public bool? Spare3Column { get; set; }

    public bool? Spare4Column { get; set; }

    public bool? Spare5Column { get; set; }

    /// <summary>
    /// JobNotesColumn sits between Spare5Column and Spare6Column, and the spare numbering continues
    /// past it to Spare10Column.
    /// </summary>
    public bool? JobNotesColumn { get; set; }

    public bool? Spare6Column { get; set; }

    public bool? Spare7Column { get; set; }

    public bool? Spare8Column { get; set; }

    public bool? Spare9Column { get; set; }

    public bool? Spare10Column { get; set; }

    public bool? ERPCustomerNoColumn { get; set; }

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

    public bool? CityColumn { get; set; }

    public bool? StateColumn { get; set; }

    public bool? PostCodeColumn { get; set; }

    /// <summary>
    /// The last flags cover credit limit, expected contract revenue, contract period, current
    /// balance, and the contact with its phone.
    /// </summary>
    public bool? CreditLimitColumn { get; set; }

    public bool? ExpectedContractRevColumn { get; set; }

    public bool? ContractPeriodColumn { get; set; }

    public bool? CurrentBalanceColumn { get; set; }

    public bool? ContactColumn { get; set; }

    public bool? ContactTelColumn { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new record holds no null here unless it is reassigned.
    /// </summary>
    public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
}
