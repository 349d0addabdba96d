/*
 * Pairs a purchase order with its chosen items and an all-items flag. The constructor starts the
 * item list empty so callers can add to it at once.
 */
using System.Collections.Generic;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class ConsolidatePurchaseOrder
    {
        bool consolAllItems;
        public PurchaseOrders POrder { get; set; }
        public List<PurchaseOrders_Items> SelectedPOrderItems { get; set; }
        public bool ConsolAllItems
        {
            get { return consolAllItems; }
            set { consolAllItems = value;}
        }
        public ConsolidatePurchaseOrder()
        {
            SelectedPOrderItems = new List<PurchaseOrders_Items>();
        }
    }
}
