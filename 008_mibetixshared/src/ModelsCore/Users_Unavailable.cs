/*
 * Marks a profile unavailable on an optional date, with nullable AM and PM flags, free-text
 * details and optional start and end times held as int tick values.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class Users_Unavailable
    {
        public long UnavailableID { get; set; }
        public int ProfileDataID { get; set; }
        public bool? AM { get; set; }
        public bool? PM { get; set; }
        public string Details { get; set; }
        public DateTime? Date { get; set; }
        public int? StartTimeTicks { get; set; }
        public int? EndTimeTicks { get; set; }
    }
}
