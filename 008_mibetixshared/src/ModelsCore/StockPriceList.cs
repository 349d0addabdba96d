using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A price list that inventory items belong to. Its members come with the code that uses them.
    /// </summary>
    public partial class StockPriceList
    {
        public int StockPriceListID { get; set; }
        public string PriceListName { get; set; }
        public string FileName { get; set; }
        public Nullable<DateTime> LastImportDate { get; set; }
    }
}
