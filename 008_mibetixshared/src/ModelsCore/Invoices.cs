/*
 * Holds a stored invoice with its date, creator, number, PDF bytes and an optional user reference,
 * plus the documents, history notes and orders linked to it.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Invoices
    {
        public Int64 InvoiceID { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string CreatedBy { get; set; }
        public string InvoiceNo { get; set; }
        public byte[] InvoicePDF { get; set; }
        public Nullable<bool> InActive { get; set; }
        public string UserDefinedReference { get; set; }

        /// <summary>
        /// Returns UserDefinedReference when it is non-empty, otherwise the numeric InvoiceID as
        /// text, so setting null or an empty string makes reads fall back to the ID. Example:
        /// InvoiceID 42 with no reference reads as "42", and RecentFormatString gives "Invoice:
        /// 42".
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                if (!string.IsNullOrEmpty(this.UserDefinedReference))
                {
                    return this.UserDefinedReference;
                }
                else
                {
                    return this.InvoiceID.ToString();
                }
            }
            set
            {
                this.UserDefinedReference = value;
            }
        }

        public string RecentFormatString
        {
            get
            {
                return "Invoice: " + this.UserDefinedID;
            }
        }

        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();
        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new List<HistoryNotes>();
        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();
    }
}
