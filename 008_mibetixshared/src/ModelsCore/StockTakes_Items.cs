using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One counted line of a stock take. Its members come with the code that uses them.
    /// </summary>
    public partial class StockTakes_Items
    {
    }
}
