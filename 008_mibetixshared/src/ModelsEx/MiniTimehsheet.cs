using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniTimehsheet
    {
        public long TimesheetItemId { get; set; }

        public TimeSpan? ActualDuration { get; set; }

        public TimeSpan? Overtime { get; set; }

        public TimeSpan? DoubleTime { get; set; }

        public TimeSpan? TravelTime { get; set; }

        public TimeSpan? BreakTime { get; set; }

        /// <summary>
        /// The rate buckets are named by multiplier, for example Time1_5 holds time at 1.5. This
        /// class does not sum them.
        /// </summary>
        public TimeSpan? Time1_25 { get; set; }

        public TimeSpan? Time1_5 { get; set; }

        public TimeSpan? Time1_75 { get; set; }

        public TimeSpan? Time2_0 { get; set; }

        public TimeSpan? Time2_25 { get; set; }

        public TimeSpan? Time2_5 { get; set; }
    }
}
