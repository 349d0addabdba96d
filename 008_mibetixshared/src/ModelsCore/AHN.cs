/*
 * Plain property bag with no logic: a long, a bool, a nullable Guid and int, a DateTime and five
 * strings, all freely settable.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class AHN
    {
        public long I { get; set; }
        public bool N { get; set; }
        public Guid? Ai { get; set; }
        public int? Ci { get; set; }
        public string A { get; set;}
        public DateTime D { get; set; }
        public string F1 { get; set; }
        public string F2 { get; set; }
        public string F3 { get; set; }
        public string Dt { get; set; }

    }
}
