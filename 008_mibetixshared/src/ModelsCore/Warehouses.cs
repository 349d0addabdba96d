/*
 * Warehouse record with a name, active flag, ERP reference and number, and last-update time, plus
 * collections of its assets, bins, bin items, traceable items, user assignments and company
 * lookups. The constructor starts every collection as an empty list, so a new instance can be
 * filled or enumerated without null checks. WarehouseBins and Warehouse_BinItems rows each carry a
 * WarehouseID, the key this record holds.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Warehouses
    {
        public Warehouses()
        {
            Assets = new List<Assets>();
            HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            Users_Warehouses_Mapping = new List<Users_Warehouses_Mapping>();
            WarehouseBins = new List<WarehouseBins>();
            Warehouse_BinItems = new List<Warehouse_BinItems>();
            Warehouse_TraceableItem = new List<Warehouse_TraceableItem>();
        }

        public long WarehouseID { get; set; }
        public string WarehouseName { get; set; }
        public bool? InActive { get; set; }
        public Guid? ERPref { get; set; }
        public DateTime? LastUpdated { get; set; }
        public string ERPWarehouseNumber { get; set; }

        public virtual ICollection<Assets> Assets { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
        public virtual ICollection<Users_Warehouses_Mapping> Users_Warehouses_Mapping { get; set; }
        public virtual ICollection<WarehouseBins> WarehouseBins { get; set; }
        public virtual ICollection<Warehouse_BinItems> Warehouse_BinItems { get; set; }
        public virtual ICollection<Warehouse_TraceableItem> Warehouse_TraceableItem { get; set; }
    }
}
