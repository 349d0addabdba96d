using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One line of a change order (Change_Orders). Its members come with the code that uses them.
    /// </summary>
    public partial class Change_Order_Items
    {
    }
}
