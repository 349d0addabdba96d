using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An entry on the scheduler for a job type. Its members come with the code that uses them.
    /// </summary>
    public partial class Scheduler_Items
    {
    }
}
