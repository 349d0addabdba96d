using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A supplier that an inventory item can be bought from. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Supplier
    {
    }
}
