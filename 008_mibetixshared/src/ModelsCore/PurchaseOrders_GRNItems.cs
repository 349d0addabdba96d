using System;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One line of a goods received note: how much of a purchase-order line the note received (or, on a return note,
    /// sent back).
    /// </summary>
    public partial class PurchaseOrders_GRNItems
    {
        public decimal QuantityReceived { get; set; }
        public virtual PurchaseOrders_GRN GRN { get; set; }
    }
}
