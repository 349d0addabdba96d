using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Total of a purchase order per nominal code. Its members come with the code that uses them.
    /// </summary>
    public partial class PurchaseOrders_Nominals
    {
    }
}
