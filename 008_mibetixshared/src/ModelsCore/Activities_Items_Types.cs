/*
 * Holds an activity item type's name, description, icon, default text, optional fixed price, tax
 * code and a set of nullable stock IDs, each paired with a Stock navigation property. The proposed
 * duration is kept twice: as a nullable DateTime and as a tick count in ProposedDurationTS, which
 * ProposedDurationTS2 exposes as a TimeSpan. Setting FireChanges is the only path that raises
 * PropertyChanged here; the auto-properties notify nobody. Collection navigations start as empty
 * lists, so new instances can be added to without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public class Activities_Items_Types : INotifyPropertyChanged
    {
        public int ActivityItemTypeID { get; set; }
        public string Name { get; set; }
        public DateTime? ProposedDuration { get; set; }
        public Guid? LayoutGuid { get; set; }
        public string icon { get; set; }
        public string iconColor { get; set; }
        public string DefaultJobText { get; set; }
        public long? NormalLabourChargeStockID { get; set; }
        public long? TravelChargeStockID { get; set; }
        public long? OutOfHoursLabourChargeStockID { get; set; }
        public long? CalloutChargeStockID { get; set; }
        public decimal? FixedPrice { get; set; }
        public long? MilesChargeStockID { get; set; }
        public long? KmChargeStockID { get; set; }
        public long? Charge1_25StockID { get; set; }
        public long? Charge1_5StockID { get; set; }
        public long? Charge1_75StockID { get; set; }
        public long? Charge2_0StockID { get; set; }
        public long? Charge2_25StockID { get; set; }
        public long? Charge2_5StockID { get; set; }
        public int? TaxCodeId { get; set; }
        public long? ProposedDurationTS { get; set; }
        public long? BreakChargeStockID { get; set; }
        public string Description { get; set; }
        public DateTime? LastUpdated { get; set; }
        public Guid? ERPRef { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name; the null check skips the raise when no
        /// handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Write-only trigger: the assigned value is discarded and listeners are told that Name
        /// changed, since Name's own auto-property setter does not notify. Reading it always
        /// returns an empty string.
        /// </summary>
        public string FireChanges { get { return ""; } set { NotifyPropertyChanged("Name"); } }

        public TimeSpan? ProposedDurationTS2
        {
            get
            {
                // A null tick count maps to a null TimeSpan; otherwise the ticks become the span,
                // e.g. 18000000000 ticks gives 30 minutes.
                if (ProposedDurationTS == null)
                    return null;
                else
                    return new TimeSpan((long)ProposedDurationTS); ;
            }
            set
            {
                // Assigning null leaves ProposedDurationTS unchanged rather than clearing it, so
                // the getter keeps returning the previous span.
                if (value != null)
                    ProposedDurationTS = ((TimeSpan)value).Ticks;
            }
        }

        /// <summary>
        /// Each Stock reference pairs with the same-named StockID field above; they are separate
        /// properties, so setting one does not update the other within this class.
        /// </summary>
        public virtual Stock BreakChargeStock { get; set; }
        public virtual Stock CalloutChargeStock { get; set; }
        public virtual Stock Charge1_25Stock { get; set; }
        public virtual Stock Charge1_5Stock { get; set; }
        public virtual Stock Charge1_75Stock { get; set; }
        public virtual Stock Charge2_0Stock { get; set; }
        public virtual Stock Charge2_25Stock { get; set; }
        public virtual Stock Charge2_5Stock { get; set; }
        public virtual Stock KmChargeStock { get; set; }
        public virtual Stock MilesChargeStock { get; set; }
        public virtual Stock NormalLabourChargeStock { get; set; }
        public virtual Stock OutOfHoursLabourChargeStock { get; set; }
        public virtual TaxCodes TaxCode { get; set; }
        public virtual Stock TravelChargeStock { get; set; }

        /// <summary>
        /// Initialised to empty lists, so each collection is non-null on a newly constructed object
        /// even before anything is added.
        /// </summary>
        public virtual ICollection<Activities_Items> Activities_Items { get; set; } = new List<Activities_Items>();
        public virtual ICollection<Assets_Parts_ServiceDates> Assets_Parts_ServiceDates { get; set; } = new List<Assets_Parts_ServiceDates>();
        public virtual ICollection<Assets_ServiceDates> Assets_ServiceDates { get; set; } = new List<Assets_ServiceDates>();
        public virtual ICollection<CustomFormAssociations> CustomFormAssociations { get; set; } = new List<CustomFormAssociations>();
        public virtual ICollection<Customers_Activities_Items_Types_Mapping> Customers_Activities_Items_Types_Mapping { get; set; } = new List<Customers_Activities_Items_Types_Mapping>();
        public virtual ICollection<Customers_Contracts> Customers_Contracts { get; set; } = new List<Customers_Contracts>();
        public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; } = new List<Customers_ServiceDates>();
        public virtual ICollection<Customers_Templates> Customers_Templates { get; set; } = new List<Customers_Templates>();
        public virtual ICollection<JobRequests> JobRequests { get; set; } = new List<JobRequests>();
        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();
        public virtual ICollection<Scheduler_Items> Scheduler_Items { get; set; } = new List<Scheduler_Items>();
        public virtual ICollection<Users_Activities_Items_Types_Mapping> Users_Activities_Items_Types_Mapping { get; set; } = new List<Users_Activities_Items_Types_Mapping>();
    }
}
