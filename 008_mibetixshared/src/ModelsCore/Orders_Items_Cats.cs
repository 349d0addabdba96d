/*
 * Stored columns of an order item category: name, notes, display position, owning order, item
 * index and a Discount held as a nullable long. The partial declaration in Orders_Items.cs adds
 * change notification and grid totals. Orders_Items link back through OrderCat.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Items_Cats
    {

        public long OrderCatID { get; set; }

        public string Name { get; set; }

        public string Notes { get; set; }

        public Nullable<long> DisplayOrder { get; set; }

        public Nullable<long> OrderID { get; set; }

        public Nullable<int> ItemIndex { get; set; }

        public Nullable<long> Discount { get; set; }

        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();

        public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();
    }
}
