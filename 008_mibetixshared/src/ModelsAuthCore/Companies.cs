/*
 * Holds one subscribing company as a single record: identity, contact and address, subscription
 * and trial state, sync switches and portal permissions. It also holds the job, quote and order
 * numbering and charging options, and the option lists the settings drop-downs draw on. It has no
 * behaviour, so every rule about these values is kept by whatever reads and writes it. Most
 * settings are nullable, so a setting that was never saved reads as null. Each caller decides
 * whether null counts as off.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// The subscribing company: its name, address and country, and its subscription state.
    /// </summary>
    public partial class Companies
    {
        // The company's job settings that the job pages (022) read.
        public Nullable<int> DefaultJobTypeID { get; set; }
        public string PrefixJobId { get; set; }
        public string SuffixJobId { get; set; }
        public Nullable<bool> Job_CopyJobTypeDetails { get; set; }
        public Nullable<bool> Job_CopyFaultDetails { get; set; }
        /// <summary>
        /// A nullable bool: a caller testing == true treats null as off, while one testing != false
        /// treats it as on.
        /// </summary>
        public Nullable<bool> EnableSalesPerson { get; set; }
        // 0: the salesperson is taken from the customer.
        public Nullable<byte> SalesPersonFrom { get; set; }
        public Nullable<bool> UseAvCost { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// CountryID, the Country text and CompanyCountry are separate members, and nothing here
        /// keeps them in step when one of them changes.
        /// </summary>
        public Nullable<long> CountryID { get; set; }
        public Nullable<bool> EnableTexasTax { get; set; }
        /// <summary>
        /// Non-nullable, so a company never given a status reads 0.
        /// </summary>
        public int SubscriptionStatus { get; set; }
        // Used by the CRM lists (013): a company on a subscription keeps its lists after the trial date.
        public bool? isSub { get; set; }
        // Null: the company has stated no preference; true: it prefers a mix of subscription types (021's user create/delete
        // recompute the plan's add-ons then).
        public Nullable<bool> IsMixedTypeOfSubscriptionPreferred { get; set; }
        // Set from the subscription's plan code when users are added or removed: true for one of the standard plans.
        public bool IsOneOfStandardSubscriptionTypeSelected { get; set; }
        /// <summary>
        /// Non-nullable: an unset date is DateTime.MinValue, which is earlier than any real date,
        /// so any comparison with today treats the trial as over.
        /// </summary>
        public DateTime TrialEndDate { get; set; }
        public string Industry { get; set; }
        public string CompanyCatalog { get; set; }
        /// <summary>
        /// Latitude and Longitude are independent nullables, so one can be set without the other;
        /// placing the company needs both.
        /// </summary>
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public virtual Countries CompanyCountry { get; set; }
        /// <summary>
        /// The three sync switches are independent; nothing here stops more than one from being on.
        /// </summary>
        public Nullable<bool> QBOnlineSyncEnabled { get; set; }
        public Nullable<bool> QBDesktopSyncEnabled { get; set; }
        public Nullable<bool> XeroSyncEnabled { get; set; }

        // The company's settings that the admin settings pages (001) show and save.
        public string ContactFirstname { get; set; }
        public string ContactSurname { get; set; }
        public string WorkPhone { get; set; }
        public string Fax { get; set; }
        public string VATNo { get; set; }
        public string Website { get; set; }
        public string SafeLocalDiallingCode { get; set; }
        public Nullable<bool> isEnterprise { get; set; }
        public Nullable<bool> APIEnabled { get; set; }
        /// <summary>
        /// Portal permissions are separate flags with nothing tying them together, so a Can… flag
        /// may be true while its View… flag is false or null.
        /// </summary>
        public Nullable<bool> CustomerPortalEnabled { get; set; }
        public Nullable<bool> ViewSites { get; set; }
        public Nullable<bool> CanEditSites { get; set; }
        public Nullable<bool> CanAddSites { get; set; }
        public Nullable<bool> ViewAssets { get; set; }
        public Nullable<bool> CanEditAssets { get; set; }
        public Nullable<bool> CanAddAssets { get; set; }
        public Nullable<bool> ViewAssetDocs { get; set; }
        public Nullable<bool> ViewAssetHistory { get; set; }
        public Nullable<bool> ViewJobs { get; set; }
        public Nullable<bool> ViewJobDocs { get; set; }
        public Nullable<bool> ViewJobHistory { get; set; }
        public Nullable<bool> ViewRequests { get; set; }
        public Nullable<bool> AllowSearchAllCustomerSites { get; set; }
        public Nullable<bool> AllowSearchAllSiteCustomers { get; set; }
        public Nullable<bool> EnableFPriceForCustomer { get; set; }
        public Nullable<bool> Job_TaxCodeRequired { get; set; }
        public Nullable<bool> AutoInvoice { get; set; }
        public Nullable<bool> AllowZeroStockOnDevice { get; set; }
        public Nullable<bool> ShowOUJobsOnMobile { get; set; }
        public Nullable<bool> MergeProjOnCompletion { get; set; }
        public Nullable<bool> AutoLoadCalendar { get; set; }
        public Nullable<bool> Cal_ShowWH { get; set; }
        public Nullable<bool> Cal_ShowCostings { get; set; }
        public Nullable<bool> Cal_ShowTimeUtil { get; set; }
        public Nullable<bool> NotifyOnJobOverlap { get; set; }
        public Nullable<bool> NotifyJobCustomerOnHold { get; set; }
        public Nullable<bool> IsAutoScheduleEnabled { get; set; }
        public Nullable<bool> ShowAssetsOnMap { get; set; }
        /// <summary>
        /// A count with no range set here, so zero or negative values pass through unchanged.
        /// </summary>
        public Nullable<int> DaysToCleanGPSData { get; set; }
        public Nullable<int> DefaultQuoteTypeID { get; set; }
        public string PrefixQuoteId { get; set; }
        public string SuffixQuoteId { get; set; }
        public Nullable<bool> EnableQuoteSalesPerson { get; set; }
        public Nullable<bool> UseStagedInvoice { get; set; }
        public Nullable<bool> UseCostsFromPO { get; set; }
        public Nullable<bool> CopySpareTextF { get; set; }
        public Nullable<bool> EnableTimeSheetNotes { get; set; }
        public Nullable<bool> Order_CheckForContracts { get; set; }
        public Nullable<bool> Order_ChargeParts { get; set; }
        public Nullable<bool> Order_ChargeLabour { get; set; }
        public Nullable<bool> Order_ChargeExpenses { get; set; }
        public Nullable<bool> Order_ConsolQuantities { get; set; }
        /// <summary>
        /// The consolidation flags on these lines are separate; nothing here makes them exclusive,
        /// so several can be true together.
        /// </summary>
        public Nullable<bool> Order_ConsolTotalPriceForJob { get; set; }
        public Nullable<bool> Order_ConsolTotalPriceSeperateLabour { get; set; }
        public Nullable<bool> Order_ConsolTotalPriceSeperatePartsLabour { get; set; }
        public Nullable<bool> Order_IncFurtherWork { get; set; }
        public Nullable<bool> Order_IncJobAssetDetails { get; set; }
        public Nullable<bool> Order_IncJobDate { get; set; }
        public Nullable<bool> Order_IncJobID { get; set; }
        public Nullable<bool> Order_IncJobUser { get; set; }
        public Nullable<bool> Order_IncWorkDone { get; set; }
        public Nullable<bool> Order_IncWorkToBeDone { get; set; }
        public Nullable<bool> Order_ShowContractDesc { get; set; }
        /// <summary>
        /// Nominal codes are long keys and are null when unset.
        /// </summary>
        public Nullable<long> Order_TextItemNominalCode { get; set; }
        public Nullable<long> Order_CarriageNominalCode { get; set; }
        public Nullable<int> TaxCodeId { get; set; }
        public Nullable<int> DefaultPhone { get; set; }
        public Nullable<int> DefaultEmail { get; set; }
        public string CustomersDropdown { get; set; }
        public Nullable<int> JobCostsCalculationType { get; set; }
        public Nullable<int> UsedJobRevenueType { get; set; }
        public Nullable<int> DefaultChargingRates { get; set; }
        public Nullable<int> DefaultChargingCost { get; set; }
        // The order of the rate sources the charge rate is inherited from, as the server returns it.
        public string ChargeRateInheritanceOrder { get; set; }
        /// <summary>
        /// Non-nullable, so it always carries a value, and that value is 0 when never set.
        /// </summary>
        public int ReduceStockIndex { get; set; }
        // Sales tax settings, pipe-joined as "rate|service taxed|origin or destination".
        public string itemUnspecified { get; set; }
        // The job sheet email template, zipped JSON.
        public string JobSheetEmailHTML { get; set; }
        // The choices the settings drop-downs offer, sent with the company record.
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.ProCalcMethods> CalcType { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.JobCostMethods> JobCostType { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.SellingRateMethods> SellingRateType { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.CostRateMethods> CostRateType { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.ReduceInvMethods> ReduceType { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.AssignSalesMethods> SalesFrom { get; set; }
        public List<mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes.DefaultContractsForMethods> DefaultContractsFor { get; set; }
        /// <summary>
        /// Non-nullable long; it reads 0 until assigned.
        /// </summary>
        public long ProfileCompanyID { get; set; }
    }
}
