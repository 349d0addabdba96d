using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A stored document attached to a job, invoice, order or other record. Its members come with the code that uses them.
    /// </summary>
    public partial class Documents
    {
    }
}
