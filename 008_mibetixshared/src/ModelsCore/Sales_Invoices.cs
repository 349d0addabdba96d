/*
 * Holds a sales invoice with its lines, customer, addresses and ERP posting flag, and keeps its
 * money totals in step with the lines. UpdateTotals sums the lines' Net and VAT, derives Gross
 * from them, then raises PropertyChanged for each total so that bound views refresh. Setting Net,
 * VAT or Gross directly raises nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A sales invoice and its lines (Invoice_Items).
    /// </summary>
    public partial class Sales_Invoices : INotifyPropertyChanged
    {
        public Int64 InvoiceID { get; set; }
        public string InvoiceNo { get; set; }
        public Nullable<long> Discount { get; set; }
        public string CarriageConsignmentNumber { get; set; }
        public string State { get; set; }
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
        public void UpdateTotals(Companies c)
        {
            // Summing an empty line list gives zero, so an invoice with no lines gets 0 for all
            // three totals. For example, lines with Net 10 and 20 and VAT 2 and 4 give Net 30, VAT
            // 6 and Gross 36.
            this.Net = this.Invoice_Items.Sum(x => x.Net);
            this.VAT = this.Invoice_Items.Sum(x => x.VAT);
            this.Gross = this.Net + this.VAT;
            // The events are raised only after all three totals are set, so a listener that reads
            // any total sees the new values.
            OnPropertyChanged("Net");
            OnPropertyChanged("VAT");
            OnPropertyChanged("Gross");
        }

        public virtual ICollection<Invoice_Items> Invoice_Items { get; set; } = new List<Invoice_Items>();
        public string UserDefinedID { get; set; }
        public string UserDefinedReference { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public string FullBillingAddress { get; set; }
        public string FullDeliveryAddress { get; set; }
        public string Spare1 { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public virtual Customers Customer { get; set; }
    }
}
