using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A goods received note against a purchase order. Its members come with the code that uses them.
    /// </summary>
    public partial class PurchaseOrders_GRN
    {
    }
}
