using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A stock take (a count of stock in warehouses). Its members come with the code that uses them.
    /// </summary>
    public partial class StockTakes
    {
    }
}
