/*
 * Joins an order item type to a stock category. OrderTypeID and CategoryID hold the keys,
 * OrderType and Category hold the linked rows, and Description is free text. Both keys are
 * nullable, so a row may fill only one side.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public partial class Orders_Items_Category_Mapping
    {

        public long StockCatOrderTypeID { get; set; }

        public Nullable<int> OrderTypeID { get; set; }

        public Nullable<int> CategoryID { get; set; }

        public string Description { get; set; }

        public virtual StockCategory Category { get; set; }

        public virtual Orders_Item_Types OrderType { get; set; }
    }
}
