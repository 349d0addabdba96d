using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A goods received note against a purchase order. Its members come with the code that uses them.
    /// </summary>
    public partial class PurchaseOrders_GRN
    {
        // A return note sends goods back, so its lines count against what was received.
        public Nullable<bool> IsReturnNote { get; set; }
    }
}
