/*
 * Seven plain data classes, one per list named in its class name, each pairing an integer key and
 * an optional profile id with a set of nullable bool flags, one flag per column of that list, plus
 * a ProfileData collection. There are no methods, no shared static state and no required call
 * order. Each instance is filled property by property and read back by callers to decide which
 * columns to show. The classes share the key, profile id and collection shape but carry different
 * column flags, and no common base type or interface ties them together, so code that handles
 * several lists must deal with each class separately. This using directive supplies ICollection
 * and List for the collection properties.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the invoice list. Every flag is a bool? and so has three states, and null
    /// is distinct from false. This class does not say what null means; the reading code decides.
    /// For a null ReferenceColumn, `ReferenceColumn == true` evaluates to false and would hide the
    /// column, while `ReferenceColumn != false` evaluates to true and would show it. All readers of
    /// these classes should therefore keep to one convention.
    /// </summary>
    public class ColumnsVisibility_InvoiceList
    {
        /// <summary>
        /// Non-nullable key, present under the same name in all seven classes; a newly constructed
        /// instance holds 0 here until a value is assigned.
        /// </summary>
        public int ColumnVisibilityId { get; set; }
        /// <summary>
        /// Nullable, so a record can exist with no profile id set. It is a separate member from the
        /// ProfileData collection below, and nothing in this class keeps the two consistent.
        /// </summary>
        public int? ProfileDataId { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? DateColumn { get; set; }
        public bool? BilledToColumn { get; set; }
        public bool? AddressColumn { get; set; }
        public bool? DeliveryAddressColumn { get; set; }
        public bool? InvoicePrintColumn { get; set; }
        public bool? ReadyToPostColumn { get; set; }
        public bool? PostedColumn { get; set; }
        public bool? ERPRefColumn { get; set; }
        public bool? ValueInvoicedColumn { get; set; }
        public bool? AmountRemainingColumn { get; set; }
        /// <summary>
        /// The numbered Spare groups (Spare, SpareDate, SpareTime, SpareDateTime, SpareSelection,
        /// SpareNum, SpareBool) are plain flags like the rest. Nothing here gives them labels, so
        /// the group name is the only hint to the kind of column each one controls.
        /// </summary>
        public bool? Spare1Column { get; set; }
        public bool? Spare2Column { get; set; }
        public bool? Spare3Column { get; set; }
        public bool? Spare4Column { get; set; }
        public bool? Spare5Column { get; set; }
        public bool? InvoiceMessageColumn { get; set; }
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

        public bool? ERPInvoiceNoColumn { get; set; }
        public bool? StatementMemoColumn { get; set; }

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
        public bool? TakenByColumn { get; set; }
        public bool? RequestedDateColumn { get; set; }
        public bool? DeliveryDateColumn { get; set; }
        public bool? LastupdatedByColumn { get; set; }
        public bool? UpdatedDateColumn { get; set; }
        public bool? CreatedByColumn { get; set; }

        /// <summary>
        /// Starts as an empty List, so items can be added to a new instance without a null check,
        /// though the public setter still lets a caller assign null. Because the property is
        /// virtual, a derived class can override its getter and setter.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the jobs list, read with the same three-state bool? convention as the
    /// invoice list. It adds site, customer, totals and contact flags. Its spare groups are spelled
    /// SpareDatetime, SpareNumeric and SpareDropdown rather than SpareDateTime, SpareNum and
    /// SpareSelection, so any code that matches flags by property name across classes must use each
    /// class's own names.
    /// </summary>
    public class ColumnsVisibility_JobsList
    {
        public int ColumnVisibilityId { get; set; }
        /// <summary>
        /// Same nullable profile id as the other classes; a job-list record may have no profile id
        /// set.
        /// </summary>
        public int? ProfileDataId { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? ScheduledColumn { get; set; }
        public bool? DurationColumn { get; set; }
        public bool? ProgressColumn { get; set; }
        public bool? SiteNameColumn { get; set; }
        public bool? SitePhoneColumn { get; set; }
        public bool? SitePostcodeColumn { get; set; }
        public bool? SiteRegionColumn { get; set; }
        public bool? CustomerNameColumn { get; set; }
        public bool? CustomerPostcodeColumn { get; set; }
        public bool? CustomerRegionColumn { get; set; }
        public bool? ProjectNameColumn { get; set; }
        public bool? TypeColumn { get; set; }
        public bool? StatusColumn { get; set; }
        public bool? WorkToBeDoneColumn { get; set; }
        public bool? WorkDoneColumn { get; set; }
        public bool? AssignedUserNameColumn { get; set; }
        public bool? TotalProfitColumn { get; set; }
        public bool? LastServiceDateColumn { get; set; }
        public bool? DueByColumn { get; set; }
        public bool? CreatedByColumn { get; set; }
        public bool? CreatedOnColumn { get; set; }
        public bool? LastServiceColumn { get; set; }
        public bool? ServiceRenewalDateColumn { get; set; }
        public bool? JobCompletedDateColumn { get; set; }
        public bool? JobReviewedColumn { get; set; }
        public bool? SpareDate1Column { get; set; }
        public bool? SpareDate2Column { get; set; }

        public bool? SpareTime1Column { get; set; }
        public bool? SpareTime2Column { get; set; }

        public bool? SpareDatetime1Column { get; set; }
        public bool? SpareDatetime2Column { get; set; }


        public bool? SpareNumeric1Column { get; set; }
        public bool? SpareNumeric2Column { get; set; }
        public bool? SpareNumeric3Column { get; set; }
        public bool? SpareNumeric4Column { get; set; }

        public bool? SpareBool1Column { get; set; }
        public bool? SpareBool2Column { get; set; }
        public bool? SpareBool3Column { get; set; }
        public bool? SpareBool4Column { get; set; }

        public bool? SpareDropdown1Column { get; set; }
        public bool? SpareDropdown2Column { get; set; }
        public bool? SpareDropdown3Column { get; set; }
        public bool? SpareDropdown4Column { get; set; }
        public bool? SiteCityColumn { get; set; }
        public bool? SiteCountyColumn { get; set; }
        public bool? EndColumn { get; set; }
        public bool? InvoiceStatusColumn { get; set; }
        public bool? TotalNetColumn { get; set; }
        public bool? TotalTaxColumn { get; set; }
        public bool? TotalGrossColumn { get; set; }
        public bool? TotalPartsColumn { get; set; }
        public bool? TotalLaborColumn { get; set; }

        /// <summary>
        /// These seven flags carry no Column suffix, unlike the rest of the class. Code that builds
        /// a property name by appending "Column" to a key, such as "Spare1" + "Column", will not
        /// find them here.
        /// </summary>
        public bool? ReadyToPost { get; set; }
        public bool? Skillset { get; set; }
        public bool? Spare1 { get; set; }
        public bool? Spare2 { get; set; }
        public bool? Spare3 { get; set; }
        public bool? Spare4 { get; set; }
        public bool? Spare5 { get; set; }

        public bool? CustomerContactColumn { get; set; }
        public bool? CustomerContactTelColumn { get; set; }

        public bool? SiteContactColumn { get; set; }
        public bool? SiteContactTelColumn { get; set; }


        /// <summary>
        /// Initialized to an empty list in the same way as the other classes, so it is non-null
        /// until a caller assigns something else.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();

    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the order list. It shares many names with the invoice list, including
    /// Reference, Date, BilledTo, the address flags, ERPRef and the spare groups. It also has
    /// order-specific flags such as OrderPrintColumn, ERPOrderNoColumn, GrossColumn and
    /// ProfitColumn, so one class cannot stand in for the other.
    /// </summary>
    public class ColumnsVisibility_OrderList
    {
        public int ColumnVisibilityId { get; set; }
        public int? ProfileDataId { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? DateColumn { get; set; }
        public bool? BilledToColumn { get; set; }
        public bool? AddressColumn { get; set; }
        public bool? DeliveryAddressColumn { get; set; }
        public bool? OrderPrintColumn { get; set; }
        public bool? ReadyToPostColumn { get; set; }

        public bool? PostedColumn { get; set; }

        public bool? ERPRefColumn { get; set; }
        public bool? TotalInvoicedColumn { get; set; }
        public bool? CustomerColumn { get; set; }
        public bool? CustomerDocNoColumn { get; set; }
        public bool? TakenByColumn { get; set; }
        /// <summary>
        /// OrderDateColumn is a separate property from DateColumn above; setting one leaves the
        /// other unchanged.
        /// </summary>
        public bool? OrderDateColumn { get; set; }
        public bool? RequestedDateColumn { get; set; }
        public bool? DeliveryDateColumn { get; set; }
        public bool? InvoiceDateColumn { get; set; }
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

        /// <summary>
        /// Same name as the flag in the purchase-order class, but each class holds its own
        /// independent value.
        /// </summary>
        public bool? ERPOrderNoColumn { get; set; }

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
        public bool? LastupdatedByColumn { get; set; }
        public bool? UpdatedDateColumn { get; set; }
        public bool? CreatedByColumn { get; set; }
        public bool? GrossColumn { get; set; }
        public bool? ProfitColumn { get; set; }
        public bool? StatusColumn { get; set; }
        public bool? TypeColumn { get; set; }

        /// <summary>
        /// Empty by default, matching the other classes; replaced only if a caller assigns a new
        /// collection.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the purchase-order list. Supplier and delivery addresses each get their own
    /// City, State and PostCode flags, using the Supp and Del prefixes, instead of the single
    /// CityColumn, StateColumn and PostCodeColumn set found in the order and invoice classes.
    /// </summary>
    public class ColumnsVisibility_POList
    {
        public int ColumnVisibilityId { get; set; }
        public int? ProfileDataId { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? SupplierColumn { get; set; }
        public bool? AddressColumn { get; set; }
        /// <summary>
        /// This flag has no Column suffix, unlike its neighbours, so a lookup by name that expects
        /// the suffix will not reach it.
        /// </summary>
        public bool? DeliveryAddress { get; set; }
        public bool? POPrintColumn { get; set; }
        /// <summary>
        /// This class names the flag ReadyForPostColumn, while the invoice, order and projects
        /// classes name it ReadyToPostColumn. Shared code must address each class by its own name.
        /// </summary>
        public bool? ReadyForPostColumn { get; set; }
        public bool? PostedColumn { get; set; }
        public bool? FullyReceivedColumn { get; set; }

        public bool? ERPRefColumn { get; set; }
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

        public bool? ERPOrderNoColumn { get; set; }

        /// <summary>
        /// The first spare numeric flag is named SpareNum1Colimn, while the next three end in
        /// Column. A loop that builds "SpareNum{i}Column" for i from 1 to 4 therefore finds only
        /// numbers 2 to 4 in this class.
        /// </summary>
        public bool? SpareNum1Colimn { get; set; }
        public bool? SpareNum2Column { get; set; }
        public bool? SpareNum3Column { get; set; }
        public bool? SpareNum4Column { get; set; }

        public bool? SpareBool1Column { get; set; }
        public bool? SpareBool2Column { get; set; }
        public bool? SpareBool3Column { get; set; }
        public bool? SpareBool4Column { get; set; }
        public bool? PaymentTermColumn { get; set; }
        public bool? SupplierOrderNoColumn { get; set; }
        public bool? TakenByColumn { get; set; }
        public bool? OverallTaxColumn { get; set; }
        public bool? OrderDateColumn { get; set; }
        public bool? RequestedDateColumn { get; set; }
        public bool? EstimatedDeliveryDateColumn { get; set; }
        public bool? SuppCityColumn { get; set; }
        public bool? SuppStateColumn { get; set; }
        public bool? SuppPostCodeColumn { get; set; }
        public bool? DelCityColumn { get; set; }
        public bool? DelStateColumn { get; set; }
        public bool? DelPostCodeColumn { get; set; }
        /// <summary>
        /// CurrentPaymentTermColumn is separate from PaymentTermColumn above; each is toggled on
        /// its own.
        /// </summary>
        public bool? CurrentPaymentTermColumn { get; set; }
        public bool? SupplierRefColumn { get; set; }

        /// <summary>
        /// Empty on construction, as in the other classes.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the projects list. It is the smallest of the seven classes, with eight
    /// flags and no spare groups, so code that assumes every list has spare flags must handle this
    /// class separately.
    /// </summary>
    public class ColumnsVisibility_ProjectsList
    {
        public int ColumnVisibilityId { get; set; }
        public int? ProfileDataId { get; set; }
        public bool? UserDefinedIdColumn { get; set; }
        public bool? StartDateColumn { get; set; }
        public bool? EndDateColumn { get; set; }
        public bool? NameColumn { get; set; }
        public bool? PriorityColumn { get; set; }
        public bool? CustomerNameColumn { get; set; }
        public bool? StatusColumn { get; set; }
        public bool? ReadyToPostColumn { get; set; }

        // Navigation properties
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the site list. It has 68 flags, the largest set of the seven, and combines
    /// address, contact, sales-pipeline, tax, payment and spare flags.
    /// </summary>
    public class ColumnsVisibility_SiteList
    {
        public int ColumnVisibilityId { get; set; }
        public int? ProfileDataId { get; set; }
        public bool? IDColumn { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? NameColumn { get; set; }
        public bool? AddressColumn { get; set; }
        public bool? CityColumn { get; set; }
        public bool? StateColumn { get; set; }
        public bool? PostcodeColumn { get; set; }
        public bool? PhoneColumn { get; set; }
        public bool? EmailColumn { get; set; }
        public bool? UserColumn { get; set; }
        public bool? PotentialColumn { get; set; }
        public bool? LeadColumn { get; set; }
        public bool? AccountColumn { get; set; }
        public bool? ProbabilityColumn { get; set; }
        public bool? ExpectedRevenueColumn { get; set; }
        public bool? ClosingDateColumn { get; set; }
        public bool? CreatedDateColumn { get; set; }
        public bool? ModifiedDateColumn { get; set; }
        public bool? StageColumn { get; set; }
        public bool? LeadSourceColumn { get; set; }
        public bool? LeadStatusColumn { get; set; }
        public bool? PotentialStatusColumn { get; set; }
        public bool? FaxColumn { get; set; }
        public bool? WebSiteColumn { get; set; }
        public bool? MobileColumn { get; set; }
        public bool? SalesTaxCodeColumn { get; set; }
        public bool? TaxIDNumberColumn { get; set; }
        public bool? DefaultParentColumn { get; set; }
        public bool? PaymentTermColumn { get; set; }
        public bool? PaymentTypeColumn { get; set; }
        public bool? OnHoldColumn { get; set; }
        public bool? OnHoldStatusColumn { get; set; }
        public bool? AltFaxColumn { get; set; }
        public bool? AltEmailColumn { get; set; }
        public bool? RegionColumn { get; set; }
        public bool? SiteTypeColumn { get; set; }
        public bool? DefaultContractColumn { get; set; }
        /// <summary>
        /// The numbered Spare slots run to Spare10Column, but slot six is JobNotesColumn and there
        /// is no Spare6Column. A loop over Spare1Column to Spare10Column by name finds nine
        /// properties.
        /// </summary>
        public bool? Spare1Column { get; set; }
        public bool? Spare2Column { get; set; }
        public bool? Spare3Column { get; set; }
        public bool? Spare4Column { get; set; }
        public bool? Spare5Column { get; set; }
        public bool? JobNotesColumn { get; set; }
        public bool? Spare7Column { get; set; }
        public bool? Spare8Column { get; set; }
        public bool? Spare9Column { get; set; }
        public bool? Spare10Column { get; set; }
        public bool? ERPSiteNoColumn { get; set; }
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
        /// ContactColumn and ContactTelColumn are the site list's only contact flags, whereas the
        /// jobs list has separate customer and site contact pairs.
        /// </summary>
        public bool? ContactColumn { get; set; }
        public bool? ContactTelColumn { get; set; }

        /// <summary>
        /// Empty by default, like the other classes.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();



    }
}


namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Column flags for the stock list. Besides single flags for name, price and quantity columns,
    /// it has Alternative1 and Alternative2, three AltSup flags and three AltStockID flags. Each of
    /// these is independent, so showing one alternative-supplier column does not show the others.
    /// </summary>
    public class ColumnsVisibility_StockList
    {
        public int ColumnVisibilityId { get; set; }
        public int? ProfileDataId { get; set; }
        public bool? IDColumn { get; set; }
        public bool? ReferenceColumn { get; set; }
        public bool? NameColumn { get; set; }
        public bool? DescriptionColumn { get; set; }
        public bool? CategoryColumn { get; set; }
        public bool? CatalogueNumberColumn { get; set; }
        public bool? StockTypeColumn { get; set; }
        public bool? DefaultSupplierColumn { get; set; }
        public bool? Alternative1Column { get; set; }
        public bool? Alternative2Column { get; set; }
        public bool? StockPriceColumn { get; set; }
        public bool? BuyingAllowedColumn { get; set; }
        public bool? SellingAllowedColumn { get; set; }
        /// <summary>
        /// AllocatedColumn, TotalColumn and OnOrderColumn are separate from the
        /// CountAllocatedColumn, CountInWarehouseColumn and CountOnOrderColumn flags further down;
        /// the two sets are toggled independently.
        /// </summary>
        public bool? AllocatedColumn { get; set; }
        public bool? TotalColumn { get; set; }
        public bool? OnOrderColumn { get; set; }
        public bool? LeadTimeColumn { get; set; }
        public bool? ManufacturerColumn { get; set; }
        public bool? ManufactuerReferenceColumn { get; set; }
        public bool? DefaultSellingPriceColumn { get; set; }
        public bool? BarcodeColumn { get; set; }
        public bool? Spare1Column { get; set; }
        public bool? Spare2Column { get; set; }
        public bool? Spare3Column { get; set; }
        public bool? Spare4Column { get; set; }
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
        /// CostColumn is separate from StockPriceColumn and DefaultSellingPriceColumn above, and
        /// each price-related column is controlled by its own flag.
        /// </summary>
        public bool? CostColumn { get; set; }
        public bool? Category1Column { get; set; }
        public bool? AltSup1Column { get; set; }
        public bool? AltSup2Column { get; set; }
        public bool? AltSup3Column { get; set; }
        public bool? AltStockID1Column { get; set; }
        public bool? AltStockID2Column { get; set; }
        public bool? AltStockID3Column { get; set; }
        public bool? AvailbleColumn { get; set; }
        public bool? CountAllocatedColumn { get; set; }
        public bool? CountInWarehouseColumn { get; set; }
        public bool? CountOnOrderColumn { get; set; }
        public bool? DateAddedColumn { get; set; }
        public bool? AddedByColumn { get; set; }
        public bool? LastUpdatedColumn { get; set; }
        public bool? SupplierColumn { get; set; }
        public bool? UnitsColumn { get; set; }
        /// <summary>
        /// CategoryListColumn, CategorySubListColumn and PriceListColumn are separate from
        /// CategoryColumn and Category1Column, so each category-related column can be shown or
        /// hidden independently.
        /// </summary>
        public bool? CategoryListColumn { get; set; }

        public bool? CategorySubListColumn { get; set; }
        public bool? PriceListColumn { get; set; }

        /// <summary>
        /// Empty on construction, matching the other six classes.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();
    }



}
