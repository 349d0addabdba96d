/*
 * Stores, per company, a nullable visibility switch for each kind of time charge, from normal time
 * through time25Vis.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Companies_TimeChargeVis
    {
        public long CompanyTimeChargeID { get; set; }
        public long ProfileCompanyID { get; set; }
        /// <summary>
        /// Each flag is bool?, so null is a third state beside true and false; nothing here turns
        /// null into visible or hidden.
        /// </summary>
        public bool? NormalTimeVis { get; set; }
        public bool? OvertimeVis { get; set; }
        public bool? DoubleTimeVis { get; set; }
        public bool? TravelTimeVis { get; set; }
        public bool? BreakTimeVis { get; set; }
        public bool? IdleTimeVis { get; set; }
        public bool? Time125Vis { get; set; }
        public bool? Time15Vis { get; set; }
        public bool? Time2Vis { get; set; }
        public bool? Time225Vis { get; set; }
        public bool? time25Vis { get; set; }

        public virtual Companies ProfileCompany { get; set; } = null!;
    }
}
