using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A movement of stock into or out of a warehouse bin. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Transactions
    {
    }
}
