/*
 * Holds one order item type record: its name, icon and icon colour text, default job text,
 * description, an optional stock category link, an ERPRef GUID and a last-updated time. Both
 * collections start as empty lists on each instance, so a new type can take orders or category
 * mappings with no null check. Orders_Items_Category_Mapping links back to a type through its
 * OrderType property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Item_Types
    {

        public int EstimateItemTypeID { get; set; }

        public string Name { get; set; }

        public string icon { get; set; }

        public string iconColor { get; set; }

        public string DefaultJobText { get; set; }

        public string Description { get; set; }

        public Nullable<System.DateTime> LastUpdated { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public Nullable<int> StockCategoryID { get; set; }

        public virtual StockCategory StockCategory { get; set; }

        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();

        public virtual ICollection<Orders_Items_Category_Mapping> Orders_Items_Category_Mapping { get; set; } = new List<Orders_Items_Category_Mapping>();
    }
}
