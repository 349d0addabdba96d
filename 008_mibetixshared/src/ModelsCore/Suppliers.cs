using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A supplier. Its members come with the code that uses them.
    /// </summary>
    public partial class Suppliers
    {
    }
}
