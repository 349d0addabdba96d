/*
 * Plain data record that pairs a Guid key with a linked profile, an integer order type and a text
 * payload, with no logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using mibetix.Global;

namespace mibetix.shared.ModelsAuthCore
{
    public class MobileOrders
    {
        public MobileOrders()
        {
        }

        /// <summary>
        /// A Guid is never null, so an instance nobody assigns keeps Guid.Empty here.
        /// </summary>
        [Key]
        public Guid MobileOrderId { get; set; }

        public virtual ProfileData ProfileData { get; set; }

        public int ProfileDataId { get; set; }

        public int OrderType { get; set; }

        /// <summary>
        /// Stored exactly as given, since nothing in this class parses or checks it.
        /// </summary>
        public string JsonString { get; set; }
    }
}
