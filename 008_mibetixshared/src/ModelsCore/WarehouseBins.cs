/*
 * Storage bin inside one warehouse, with its name, active flag and last-update time, plus
 * collections of company lookups, bin items and two sets of stock transactions. PropertyChanged is
 * raised only from the BinName2 setter, which gives a bindable name that refuses to rename a bin
 * called Default. RecentFormatString builds a short label from the warehouse and bin names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsCore
{
    public class WarehouseBins : INotifyPropertyChanged
    {
        public WarehouseBins()
        {
            HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            Stock_TransactionsFromBin = new List<Stock_Transactions>();
            Stock_TransactionsToBin = new List<Stock_Transactions>();
            Warehouse_BinItems = new List<Warehouse_BinItems>();
        }

        public long BinID { get; set; }
        public string BinName { get; set; }
        public long WarehouseID { get; set; }
        public bool? InActive { get; set; }
        public DateTime? LastUpdated { get; set; }

        public virtual Warehouses Warehouse { get; set; }

     public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate first, so a handler removed on another thread between the check
            // and the call cannot cause a null invocation.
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
                // Empty when Warehouse is not loaded; otherwise, for example, warehouse Main and
                // bin A1 give "w: Main bin: A1".
                return this.Warehouse != null ? "w: " + this.Warehouse.WarehouseName + " bin: " + this.BinName : "";
            }
        }

        public decimal? tempQuan { get; set; }

        public string BinName2
        {
            get
            {
                return this.BinName;
            }
            set
            {
                // A bin whose current name is exactly Default keeps that name. The notification
                // still fires, so a bound view re-reads and shows the unchanged name.
                if (this.BinName != "Default")
                {
                    this.BinName = value;
                }
                OnPropertyChanged("BinName2");
            }
        }

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }

        public virtual ICollection<Stock_Transactions> Stock_TransactionsFromBin { get; set; }

        public virtual ICollection<Stock_Transactions> Stock_TransactionsToBin { get; set; }

        public virtual ICollection<Warehouse_BinItems> Warehouse_BinItems { get; set; }
    }
}
