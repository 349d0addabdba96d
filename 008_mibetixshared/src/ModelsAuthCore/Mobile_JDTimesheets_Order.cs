/*
 * Plain data record holding an integer identifier, a profile link and nineteen optional integer
 * fields, with no logic of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class Mobile_JDTimesheets_Order
    {
        public Mobile_JDTimesheets_Order()
        {
        }

        /// <summary>
        /// A plain int, so an unassigned value reads as 0, while every field after ProfileData can
        /// be null.
        /// </summary>
        public int ControlsOrderId { get; set; }

        public virtual ProfileData ProfileData { get; set; }

        public int? ProfileDataId { get; set; }

        public int? jtst { get; set; }

        public int? jtet { get; set; }

        /// <summary>
        /// This property and the sixteen after it reuse names that Mobile_JobDetails_Order also
        /// has, but the two are separate types, so nothing copies values between them.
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

        public int? vDepT { get; set; }
    }
}
