/*
 * Plain data record holding an integer identifier, a profile link and thirty-seven optional
 * integer fields, with no logic of its own, so any checks fall to its callers.
 */
using System.ComponentModel.DataAnnotations.Schema;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class Mobile_JobDetails_Order
    {
        public Mobile_JobDetails_Order()
        {
        }

        /// <summary>
        /// A plain int, so an unassigned value reads as 0 rather than null.
        /// </summary>
        public int ControlsOrderId { get; set; }

        public virtual ProfileData ProfileData { get; set; }

        /// <summary>
        /// Nullable and set separately from ProfileData, so nothing in this class keeps the two in
        /// step.
        /// </summary>
        public int? ProfileDataId { get; set; }

        public int? jd { get; set; }

        public int? jst { get; set; }

        public int? s { get; set; }

        public int? jds { get; set; }

        public int? vFws { get; set; }

        public int? jt { get; set; }

        public int? js { get; set; }

        public int? ja { get; set; }

        public int? vas { get; set; }

        public int? vpc { get; set; }

        public int? vti { get; set; }

        public int? vfti { get; set; }

        public int? imageCaptureInJobButtonDiv { get; set; }

        public int? ba { get; set; }

        /// <summary>
        /// A property cannot be named plain char, because char is a reserved C# keyword unless it
        /// is written with @.
        /// </summary>
        public int? _char { get; set; }

        public int? jet { get; set; }

        public int? jed { get; set; }

        /// <summary>
        /// From here to t2_5, and again at vDepT, the names match properties of
        /// Mobile_JDTimesheets_Order, but the types are unrelated and share no values.
        /// </summary>
        public int? vDb { get; set; }

        public int? vCoT { get; set; }

        public int? vArT { get; set; }

        public int? d { get; set; }

        public int? tt { get; set; }

        public int? bt { get; set; }

        public int? vOvT { get; set; }

        public int? vDbT { get; set; }

        public int? mt { get; set; }

        public int? kt { get; set; }

        public int? t1_25 { get; set; }

        public int? t1_5 { get; set; }

        public int? t1_75 { get; set; }

        public int? t2_0 { get; set; }

        public int? t2_25 { get; set; }

        public int? t2_5 { get; set; }

        public int? vts { get; set; }

        public int? vou { get; set; }

        public int? estDurDiv { get; set; }

        public int? vDepT { get; set; }
    }
}
