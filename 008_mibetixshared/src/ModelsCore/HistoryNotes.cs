/*
 * Records one note or history entry, using IsNote to tell the two apart. Nullable keys attach it
 * to whichever records it concerns: customer, asset, part, contact, activity, stock, contract,
 * order, project, invoices and others. Beside the text it keeps who added it and when, three
 * tracked-field strings and three spare numbers. It also holds call fields for incoming and
 * outgoing phone and whether the call was answered.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class HistoryNotes
    {
        public Int64 HistoryNoteID { get; set; }
        public bool IsNote { get; set; }
        public Nullable<int> CustomerID { get; set; }
        public Nullable<Guid> AssetID { get; set; }
        public Nullable<Int64> PartID { get; set; }
        public Nullable<int> ContactID { get; set; }
        public Nullable<Int64> ActivityID { get; set; }
        public Nullable<Int64> ActivityItemID { get; set; }
        public Nullable<Int64> StockID { get; set; }
        public Nullable<Int64> InvoiceID { get; set; }

        public Nullable<Guid> UserID { get; set; }
        /// <summary>
        /// DateAdded is not nullable, so every entry carries a date; ModifiedDate below is
        /// nullable.
        /// </summary>
        public DateTime DateAdded { get; set; }
        public string AddedBy { get; set; }
        public string Description { get; set; }
        public Nullable<bool> VisibleInPortal { get; set; }
        public string TrackedField1Value { get; set; }
        public string TrackedField2Value { get; set; }
        public string TrackedField3Value { get; set; }
        public Nullable<Int64> ContractID { get; set; }
        public Nullable<Int64> OrderID { get; set; }
        public Nullable<Int64> PurchaseOrderID { get; set; }
        /// <summary>
        /// Content has no setter and always returns null.
        /// </summary>
        public string Content => null;
        public Nullable<Int64> SpareInt1Value { get; set; }
        public Nullable<Int64> SpareInt2Value { get; set; }
        public Nullable<Int64> SpareInt3Value { get; set; }
        /// <summary>
        /// Three separate keys cover sales invoices, credit notes and purchase invoices, each with
        /// its own navigation. InvoiceID is separate again, and its navigation is of type Invoices.
        /// </summary>
        public Nullable<Int64> Sales_InvoiceID { get; set; }
        public Nullable<Int64> Credit_NoteID { get; set; }
        public Nullable<Int64> Purchase_InvoiceID { get; set; }
        public string Subject { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public Nullable<decimal> Rating { get; set; }
        public Nullable<bool> InActive { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
        public string IncomingPhone { get; set; }
        public string OutgoingPhone { get; set; }
        public Nullable<bool> Answered { get; set; }
        private bool isNew;
        /// <summary>
        /// IsNew is a plain wrapper over the isNew field and raises no change notification.
        /// </summary>
        public bool IsNew { get { return isNew; } set { isNew = value; } }
        public virtual Activities Activity { get; set; }
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual Sales_Invoices Sales_Invoice { get; set; }
        public virtual Credit_Notes Credit_Note { get; set; }
        public virtual Purchase_Invoices Purchase_Invoice { get; set; }

        public virtual Assets Asset { get; set; }
        /// <summary>
        /// Contract is typed Customers_Contracts, not Contracts.
        /// </summary>
        public virtual Customers_Contracts Contract { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual Customers_Contacts Contact { get; set; }
        public virtual Invoices Invoice { get; set; }
        public virtual Orders Order { get; set; }
        public virtual Projects Project { get; set; }
        public virtual PurchaseOrders PurchaseOrder { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Assets_Parts Part { get; set; }
    }
}
