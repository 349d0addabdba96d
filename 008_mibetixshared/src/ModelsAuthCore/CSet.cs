/*
 * Carries a flat bundle of company settings as plain properties with no logic, so any defaulting
 * or checking happens in calling code. Most flags and numbers are nullable, so an unset value
 * stays null and can be told apart from false or zero.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class CSet
    {
        public string ccat { get; set; } = null!;
        public bool? IsFreemium { get; set; }
        public string CPrJid { get; set; } = null!;
        public string CSfJid { get; set; } = null!;
        public int? DefaultFilterJobsAssets { get; set; }
        public string ServiceLinkCompany { get; set; } = null!;
        public bool? Job_UseSiteMailPhone { get; set; }
        public bool? Job_UseCustomerMailPhone { get; set; }
        public bool? IsPaidForGPS { get; set; }
        public int? DefaultJobTypeID { get; set; }
        public long? CountryID { get; set; }
        public bool? IsTi { get; set; }
        public int? CTC { get; set; }
        public int? DefaultChargingRates { get; set; }
        public bool? AAssT { get; set; }
        /// <summary>
        /// Unlike the nullable ids around it, pcid is a plain long and reads 0 when never assigned.
        /// </summary>
        public long pcid { get; set; }
        public bool? OUJ { get; set; }
        public bool? UseAvCost { get; set; }
        public bool? TexTax { get; set; }
        public bool? QBDesktopSyncEnabled { get; set; }
        public bool? JobUseSiteCont { get; set; }
        public bool? JobUseCustCont { get; set; }

    }
}
