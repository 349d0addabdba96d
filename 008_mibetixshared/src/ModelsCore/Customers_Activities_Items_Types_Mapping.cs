/*
 * Link record tying one customer to one activity item type by both IDs, with an optional fixed
 * price and description and navigations to both sides.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public class Customers_Activities_Items_Types_Mapping 
    {
        public long CustomerActivityItemTypeID { get; set; }
        public int ActivityItemTypeID { get; set; }
        public int CustomerID { get; set; }
        public decimal? FixedPrice { get; set; }
        public string Description { get; set; }

        public virtual Activities_Items_Types ActivityItemType { get; set; }
        public virtual Customers Customer { get; set; }

    }
}
