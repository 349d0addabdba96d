/*
 * Assigns a user Guid to a warehouse by WarehouseID, with Warehouse as the navigation object.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class Users_Warehouses_Mapping
    {
        public long WarehouseMappingID { get; set; }
        public long WarehouseID { get; set; }
        public Guid UserID { get; set; }

        public virtual Warehouses Warehouse { get; set; }
    }
}
