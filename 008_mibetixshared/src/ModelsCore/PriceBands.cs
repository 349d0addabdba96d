/*
 * Holds a price band: its name, standard and tax-inclusive flags, optional markup settings and
 * ERPRef identifiers, plus the customers, company lookups, stock prices and suppliers that use it.
 * It implements change notification, but its plain properties raise nothing. FireChanges is the
 * only member that sends an event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public partial class PriceBands : INotifyPropertyChanged
    {

        public long PriceBandID { get; set; }

        public string BandName { get; set; }

        public bool IsStandard { get; set; }

        public bool IncludesTax { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public string ERPBandNumber { get; set; }

        public Nullable<bool> UseMarkup { get; set; }

        public Nullable<decimal> JobMarkup { get; set; }

        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<Stock_Prices> Stock_Prices { get; set; } = new List<Stock_Prices>();

        public virtual ICollection<Suppliers> Suppliers { get; set; } = new List<Suppliers>();

        // Event declaration
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached. With none attached,
        /// the call does nothing.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Setting this to any value stores nothing and raises a change for BandName. A caller can
        /// use it to refresh BandName bindings after assigning BandName directly.
        /// </summary>
        public string FireChanges
        {
            get { return ""; }
            set
            {
                NotifyPropertyChanged("BandName");
            }
        }
    }

}
