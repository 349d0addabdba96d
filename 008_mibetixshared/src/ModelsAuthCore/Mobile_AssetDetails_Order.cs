/*
 * Plain data record holding an integer identifier, a profile link and fourteen optional integer
 * fields, with no logic of its own, so any checks fall to its callers.
 */
using System.ComponentModel.DataAnnotations.Schema;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class Mobile_AssetDetails_Order
    {
        public Mobile_AssetDetails_Order()
        {
        }

        /// <summary>
        /// A plain int, unlike the fields below it, so an unassigned value reads as 0 rather than
        /// null.
        /// </summary>
        public int ControlsOrderId { get; set; }

        public virtual ProfileData ProfileData { get; set; }

        /// <summary>
        /// Nullable, so a record can exist with no profile id, and nothing here keeps this value
        /// matching the ProfileData object.
        /// </summary>
        public int? ProfileDataId { get; set; }

        public int? assn { get; set; }

        public int? asssn { get; set; }

        public int? assd { get; set; }

        public int? asscn { get; set; }

        public int? astparts { get; set; }

        public int? assvn { get; set; }

        public int? assvh { get; set; }

        public int? asssl { get; set; }

        public int? asst { get; set; }

        public int? assst { get; set; }

        public int? assaa { get; set; }

        public int? assdims { get; set; }

        public int? assspec { get; set; }

        public int? asssp { get; set; }
    }
}
