using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A sub-category of a stock list. Its members come with the code that uses them.
    /// </summary>
    public partial class StockListSubCategory
    {
        public int StockCategoryID { get; set; }
        public string Name { get; set; }
    }
}
