/*
 * Groups sales invoice items under a named, ordered category with notes, a discount and display
 * state. It holds the category's items and invoices as collections. Totals are kept as strings,
 * and three nullable flags, isNew, isUpdated and isDeleted, travel with each category.
 * PropertyChanged is raised only through OnPropertyChanged, never by the auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace mibetix.shared.ModelsCore
{
    public partial class Invoices_Items_Cats : INotifyPropertyChanged, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {

        }
        public async void Dispose()
        {

        }

        public long InvoiceCatID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public Nullable<long> DisplayOrder { get; set; }
        public Nullable<long> InvoiceID { get; set; }
        public Nullable<int> ItemIndex { get; set; }
        /// <summary>
        /// totalAmount, totalCost and totalTax are strings, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        public string totalAmount { get; set; }
        public string totalCost { get; set; }
        public string totalTax { get; set; }
        public Nullable<bool> isNew { get; set; }
        public Nullable<bool> isUpdated { get; set; }
        public Nullable<bool> isDeleted { get; set; }
        public Nullable<long> Discount { get; set; }
        public bool cathasJobs { get; set; }
        public bool cathasQR { get; set; }
        public bool isExpanded { get; set; }
        public long tempIDCat { get; set; }
        public Nullable<decimal> catVarTotal { get; set; }

        public virtual ICollection<Invoice_Items> Invoice_Items { get; set; } = new List<Invoice_Items>();
        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new List<Sales_Invoices>();
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A public field rather than a property. It is created per instance as an empty
        /// ObservableCollection, so it is not null unless reassigned.
        /// </summary>
        public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();

    }
}
