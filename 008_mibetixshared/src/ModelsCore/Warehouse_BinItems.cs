/*
 * Stock held for one item in one bin of one warehouse, with quantity, min, max and reorder levels,
 * and collections of the document lines and traceable units that point at it. Derived getters
 * compute what is left and what is claimed. NotSoldWarehouseBinTraceableItems filters the
 * traceable units, Quantity2Traceable counts them, and Quantity2 adds that count to Quantity,
 * while Allocated sums matching quote lines. None of these cache, so each read re-evaluates the
 * loaded collections. UpdateProperty lets callers raise PropertyChanged for any of them after
 * changing the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsCore
{
    public class Warehouse_BinItems : INotifyPropertyChanged
    {
        public Warehouse_BinItems()
        {
            Activities_Items_FurtherItems = new List<Activities_Items_FurtherItems>();
            Assets_Parts_ServiceDates_Items = new List<Assets_Parts_ServiceDates_Items>();
            Assets_PicklistItems = new List<Assets_PicklistItems>();
            Assets_ServiceDates_Items = new List<Assets_ServiceDates_Items>();
            Assets_Templates_PicklistItems = new List<Assets_Templates_PicklistItems>();
            Change_Order_Items = new List<Change_Order_Items>();
            Credit_Note_Items = new List<Credit_Note_Items>();
            Customers_Contracts_PicklistItems = new List<Customers_Contracts_PicklistItems>();
            Customers_ServiceDates_Items = new List<Customers_ServiceDates_Items>();
            Customers_Templates_Items = new List<Customers_Templates_Items>();
            Invoice_Items = new List<Invoice_Items>();
            Orders_Items = new List<Orders_Items>();
            Purchase_Invoice_Items = new List<Purchase_Invoice_Items>();
            Quotes_Items = new List<Quotes_Items>();
            StockTakes_Items = new List<StockTakes_Items>();
            Warehouse_Bin_TraceableItems = new List<Warehouse_Bin_TraceableItems>();
        }

        public long WarehouseBinItemID { get; set; }
        public long WarehouseID { get; set; }
        public long BinID { get; set; }
        public long StockID { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? MinLevel { get; set; }
        public decimal? MaxLevel { get; set; }
        public bool? InActive { get; set; }
        public decimal? ReorderLevel { get; set; }
        public DateTime? LastUpdated { get; set; }

        public virtual WarehouseBins Bin { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Warehouses Warehouse { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string RecentFormatString
        {
            get
            {
                // A null on either navigation gives an empty string. Otherwise, Main, A1 and
                // Quantity 3.5 give "w: Main bin: A1 (3.50)", and a null Quantity leaves the
                // brackets empty.
                return this.Warehouse != null && this.Bin != null ? "w: " + this.Warehouse.WarehouseName + " bin: " + this.Bin.BinName + " (" + string.Format("{0:0.00}", this.Quantity) + ")" : "";
            }
        }

        public string FullName
        {
            get
            {
                return this.Warehouse != null && this.Bin != null ? this.Warehouse.WarehouseName + " " + this.Bin.BinName : "";
            }
        }


        public decimal Allocated {
            get
            {
                long sid = this.WarehouseBinItemID;
                // Sums Quantity over quote lines whose BinID equals this row's WarehouseBinItemID,
                // that have no OrderItemID, and whose activity item has an AssignedUser.
                // ActivitiesItem must be loaded on every line that has an ActivitiesItemID. The
                // cast to decimal? makes Sum skip nulls and return 0 when nothing matches, so
                // Value does not throw; lines of 2 and 1.5 give 3.5.
                return this.Quotes_Items.Where(y => (y.BinID == sid && y.OrderItemID == null && y.ActivitiesItemID != null && y.ActivitiesItem.AssignedUser != null)).Select(o => (decimal?)o.Quantity).Sum().Value;
            }
        }

        public decimal Quantity2
        {
            get
            {

                // A null Quantity counts as 0, so Quantity 5 with two unsold traceable units gives
                // 7.
                return (this.Quantity.HasValue ? this.Quantity.Value : 0) + this.Quantity2Traceable;

            }
        }

        public decimal Quantity2Traceable
        {
            get
            {
                // Each unsold unit counts as one, whatever its own Quantity holds.
                return this.NotSoldWarehouseBinTraceableItems.Count();
            }
        }


        public List<Warehouse_Bin_TraceableItems> NotSoldWarehouseBinTraceableItems
        {
            get
            {
                // Keeps units whose IsPicked is false or null and whose WhBinItem has no quote
                // line pointing at the unit's ID. WhBinItem must be loaded on every unit, and a
                // new list is built on every read.
                return this.Warehouse_Bin_TraceableItems.Where(i => ((i.IsPicked != null && i.IsPicked == false) || i.IsPicked == null) && !i.WhBinItem.Quotes_Items.Any(q => q.TraceableItemId == i.WhBinTraceableItemId)).ToList();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, because the derived getters have no setters
        /// that could raise it themselves.
        /// </summary>
        public void UpdateProperty(string name)
        {
            OnPropertyChanged(name);
        }

        public virtual ICollection<Activities_Items_FurtherItems> Activities_Items_FurtherItems { get; set; }
        public virtual ICollection<Assets_Parts_ServiceDates_Items> Assets_Parts_ServiceDates_Items { get; set; }
        public virtual ICollection<Assets_PicklistItems> Assets_PicklistItems { get; set; }
        public virtual ICollection<Assets_ServiceDates_Items> Assets_ServiceDates_Items { get; set; }
        public virtual ICollection<Assets_Templates_PicklistItems> Assets_Templates_PicklistItems { get; set; }
        public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; }
        public virtual ICollection<Credit_Note_Items> Credit_Note_Items { get; set; }
        public virtual ICollection<Customers_Contracts_PicklistItems> Customers_Contracts_PicklistItems { get; set; }
        public virtual ICollection<Customers_ServiceDates_Items> Customers_ServiceDates_Items { get; set; }
        public virtual ICollection<Customers_Templates_Items> Customers_Templates_Items { get; set; }
        public virtual ICollection<Invoice_Items> Invoice_Items { get; set; }
        public virtual ICollection<Orders_Items> Orders_Items { get; set; }
        public virtual ICollection<Purchase_Invoice_Items> Purchase_Invoice_Items { get; set; }
        public virtual ICollection<Quotes_Items> Quotes_Items { get; set; }
        public virtual ICollection<StockTakes_Items> StockTakes_Items { get; set; }
        public virtual ICollection<Warehouse_Bin_TraceableItems> Warehouse_Bin_TraceableItems { get; set; }
    }
}
