/*
 * Plain data record holding an integer identifier, a profile link and seven optional integer
 * fields, with no logic of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class Mobile_CustomerDetails_Order
    {
        public Mobile_CustomerDetails_Order()
        {
        }

        public int ControlsOrderId { get; set; }

        public virtual ProfileData ProfileData { get; set; }

        /// <summary>
        /// Nullable, so a record may have no profile id, and nothing in this class keeps it in step
        /// with ProfileData.
        /// </summary>
        public int? ProfileDataId { get; set; }

        public int? alljobs { get; set; }

        public int? custcj { get; set; }

        public int? custva { get; set; }

        public int? custba { get; set; }

        public int? custcd { get; set; }

        public int? custocd { get; set; }

        public int? custsp { get; set; }
    }
}
