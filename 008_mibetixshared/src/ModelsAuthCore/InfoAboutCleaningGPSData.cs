/*
 * Holds login and last-saved times with optional profile and company ids; CompanyID is int? here,
 * while other types here use long.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    public class InfoAboutCleaningGPSData
    {
        public long LoginId { get; set; }
        public int? ProfileDataID { get; set; }
        public int? CompanyID { get; set; }
        public DateTime? LastSavedDate { get; set; }
        public DateTime? DatetimeOfLogin { get; set; }
    }
}
