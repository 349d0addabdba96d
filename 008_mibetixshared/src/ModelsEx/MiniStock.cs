using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniStock
    {
        public long StockID { get; set; }

        public string? Name { get; set; }

        public string? Description { get; set; }

        public string? SellingPrice { get; set; }
        public string? StockType { get; set; }

        public string? StockTypeT { get; set; }


    }
}
