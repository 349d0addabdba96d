/*
 * Two plain property bags of identical shape, each holding a text status, a decimal amount and a
 * total kept as text rather than a number.
 */
using System;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.ChartsPages
{
    public class Statistics
    {
        public String Status { get; set; }
        public decimal Amount { get; set; }
        public String Total { get; set; }
    }

    public class FunnelData
    {
        public String Status { get; set; }
        public decimal Amount { get; set; }
        public String Total { get; set; }

    }

}
