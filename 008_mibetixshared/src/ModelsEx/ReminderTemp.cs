/*
 * Holds one reminder's fields for display and editing: subject, due date, priority, owner,
 * notification and completion flags, optional IDs and navigation objects for many kinds of related
 * record, and strings describing the current related item and navigation. Only OwnerProfileDataID
 * and OwnerFullName raise PropertyChanged. Every other property is a plain auto-property, so a
 * bound view sees changes to those two alone unless it re-reads the object.
 */
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{

    public class ReminderTemp : INotifyPropertyChanged
    {
        private int? _ownerProfileDataId;
        private string? _ownerFullName;
        public int ReminderItemID { get; set; }
        /// <summary>
        /// The null! initializer only silences the nullable warning; a new instance still has a
        /// null Subject until a caller assigns one.
        /// </summary>
        public string Subject { get; set; } = null!;
        public DateTime? DueDate { get; set; }
        public string? Priority { get; set; }
        public int? OwnerProfileDataID
        {
            get => _ownerProfileDataId;
            // Raises PropertyChanged on each assignment, even when the new value equals the old
            // one.
            set { _ownerProfileDataId = value; OnPropertyChanged(nameof(OwnerProfileDataID)); }
        }
        public string? OwnerFullName
        {
            get => _ownerFullName;
            set { _ownerFullName = value; OnPropertyChanged(nameof(OwnerFullName)); }
        }
        public bool? EmailNotification { get; set; }
        public bool? SMSNotification { get; set; }
        public bool? IsCompleted { get; set; }
        public DateTime? CompletedDate { get; set; }
        public bool? SentEmail { get; set; }
        public DateTime? SentEmailDate { get; set; }
        public bool? SentSMS { get; set; }
        public DateTime? SentSMSDate { get; set; }
        public long? ActivityItemID { get; set; }
        public long? ServiceDateID { get; set; }
        /// <summary>
        /// The ID properties and the navigation objects below are independent. Setting an ID does
        /// not load or clear the matching object, and setting an object does not change the ID.
        /// </summary>
        public int? CustomerID { get; set; }
        public int? ContactID { get; set; }
        public long? StockID { get; set; }
        public Guid? AssetID { get; set; }
        public long? POID { get; set; }
        public long? PIID { get; set; }
        public long? CNID { get; set; }
        public long? OrderID { get; set; }
        public long? InvoiceID { get; set; }
        public long? ContractID { get; set; }
        public Activities_Items? Activities_Items { get; set; }
        public Assets? Asset { get; set; }
        public Credit_Notes? Credit_Notes { get; set; }
        public Customers? Customer { get; set; }
        public Customers_Contacts? Customers_Contacts { get; set; }
        public Customers_Contracts? Customers_Contracts { get; set; }
        public Customers_ServiceDates? Customers_ServiceDates { get; set; }
        public Orders? Order { get; set; }
        public Purchase_Invoices? Purchase_Invoices { get; set; }
        public PurchaseOrders? PurchaseOrder { get; set; }
        public Sales_Invoices? Sales_Invoices { get; set; }
        public Stock? Stock { get; set; }
        public bool RepeatOption { get; set; }
        public string? CurrentNavigateButtonHighlightLink { get; set; }
        public string? CurrentNavigateLink { get; set; }
        public object? CurrentRelatedItem { get; set; }
        public string? CurrentRelatedEntityTypeName { get; set; }
        public string? CurrentRelatedItemId { get; set; }
        public string? ResultNotificationText { get; set; }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// With no subscribers the ?. call skips the invocation, so owner properties can be set
        /// before any view has attached a handler.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
