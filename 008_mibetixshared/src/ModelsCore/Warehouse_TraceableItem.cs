/*
 * Pairs a serial number with one stock item in one warehouse, by StockID and WarehouseID, with
 * navigation objects for both. Unlike Warehouse_Bin_TraceableItems, it carries no bin, cost or
 * pick state.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Services;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;

namespace mibetix.shared.ModelsCore
{
    public class Warehouse_TraceableItem
    {
        public long TraceableWarehouseItemID { get; set; }
        public long WarehouseID { get; set; }
        public long StockID { get; set; }
        public string SerialNumber { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Warehouses Warehouse { get; set; }
    }
}
