/*
 * Holds twelve monthly Total targets and twelve monthly exCost targets as nullable decimals, plus
 * a collection of related company objects; it computes nothing itself.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Companies_Targets
    {
        public long TargetsID { get; set; }
        /// <summary>
        /// Null is not zero here. C# lifted addition gives null if either side is null, so
        /// TotalJanTarget 100 plus TotalFebTarget null yields null, while LINQ Sum over decimal?
        /// skips nulls and gives 100.
        /// </summary>
        public decimal? TotalJanTarget { get; set; }
        public decimal? TotalFebTarget { get; set; }
        public decimal? TotalMarTarget { get; set; }
        public decimal? TotalAprTarget { get; set; }
        public decimal? TotalMayTarget { get; set; }
        public decimal? TotalJunTarget { get; set; }
        public decimal? TotalJulTarget { get; set; }
        public decimal? TotalAugTarget { get; set; }
        public decimal? TotalSepTarget { get; set; }
        public decimal? TotalOctTarget { get; set; }
        public decimal? TotalNovTarget { get; set; }
        public decimal? TotalDecTarget { get; set; }
        public decimal? exCostJanTarget { get; set; }
        public decimal? exCostFebTarget { get; set; }
        public decimal? exCostMarTarget { get; set; }
        public decimal? exCostAprTarget { get; set; }
        public decimal? exCostMayTarget { get; set; }
        public decimal? exCostJunTarget { get; set; }
        public decimal? exCostJulTarget { get; set; }
        public decimal? exCostAugTarget { get; set; }
        public decimal? exCostSepTarget { get; set; }
        public decimal? exCostOctTarget { get; set; }
        public decimal? exCostNovTarget { get; set; }
        public decimal? exCostDecTarget { get; set; }

        /// <summary>
        /// Starts as an empty List, so it can be enumerated on a new instance.
        /// </summary>
        public virtual ICollection<Companies> Companies { get; set; } = new List<Companies>();
    }
}
