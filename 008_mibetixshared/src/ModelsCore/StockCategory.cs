using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A category of inventory items. Its members come with the code that uses them.
    /// </summary>
    public partial class StockCategory
    {
        public int StockCategoryID { get; set; }
        public string Name { get; set; }
    }
}
