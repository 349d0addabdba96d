using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A category of a stock list. Its members come with the code that uses them.
    /// </summary>
    public partial class StockListCategory
    {
        public int StockCategoryID { get; set; }
        public string Name { get; set; }
        public virtual ICollection<StockListSubCategory> StockListSubCategory { get; set; } = new List<StockListSubCategory>();
    }
}
