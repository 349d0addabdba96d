using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Kind of a service date (customer and asset service dates, asset templates). Its members come with the code that uses them.
    /// </summary>
    public partial class ServiceDates_Types
    {
    }
}
