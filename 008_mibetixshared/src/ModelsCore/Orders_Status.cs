/*
 * Lookup of order status names keyed by an int, with the orders that carry each status.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Status
    {

        public int OrderItemStatusID { get; set; }

        public string Name { get; set; }

        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();
    }
}
