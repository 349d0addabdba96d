using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An alternate item for an inventory item. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Alternates
    {
    }
}
