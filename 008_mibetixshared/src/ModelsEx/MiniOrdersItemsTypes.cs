using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniOrdersItemsTypes
    {
        public int EstimateItemTypeID { get; set; }
        public string Name { get; set; }
        public string icon { get; set; }
        public string iconColor { get; set; }
        public string DefaultJobText { get; set; }

        public string Description { get; set; }

        public DateTime? LastUpdated { get; set; }

        public Guid? ERPRef { get; set; }
        public int? StockCategoryID { get; set; }
    }
}
