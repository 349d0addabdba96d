using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One part of a bundle inventory item. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Bundle
    {
    }
}
