using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A customer contract, as linked from HierarchyCompanyLookup. Its members come with the code that uses them.
    /// </summary>
    public partial class Contracts
    {
    }
}
