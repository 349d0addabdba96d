/*
 * Holds a purchase invoice's Net, VAT and Gross as stored values that UpdateTotals recomputes from
 * its lines. Only that method raises PropertyChanged; setting the totals directly notifies no one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A purchase invoice and its lines (Purchase_Invoice_Items).
    /// </summary>
    public partial class Purchase_Invoices : INotifyPropertyChanged
    {
        public decimal Net { get; set; }
        public decimal VAT { get; set; }
        public decimal Gross { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets Net, VAT and Gross from the lines and tells listeners they moved.
        /// </summary>
        public void UpdateTotals()
        {
            // With no lines, all three totals come out 0, since the collection starts as an empty
            // list and summing nothing gives 0.
            this.Net = this.Purchase_Invoice_Items.Sum(x => x.Net);
            this.VAT = this.Purchase_Invoice_Items.Sum(x => x.VAT);
            // Gross uses the two sums just set, so it must come after them; net 100 and VAT 20
            // give 120.
            this.Gross = this.Net + this.VAT;
            OnPropertyChanged("Net");
            OnPropertyChanged("VAT");
            OnPropertyChanged("Gross");
        }

        public virtual ICollection<Purchase_Invoice_Items> Purchase_Invoice_Items { get; set; } = new List<Purchase_Invoice_Items>();
        public long InvoiceID { get; set; }
    }
}
