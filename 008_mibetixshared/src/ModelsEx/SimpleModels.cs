/*
 * Defines flat row models for change orders, cost estimate lines, estimates and estimate searches.
 * Three of the four implement INotifyPropertyChanged, but their properties are auto-properties
 * that raise nothing, so a change is announced only when code calls OnPropertyChanged, which
 * derived classes can override. CostEstSimplified has no change notification at all.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsEx
{
    public class ChangeOrderSimplified : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the null-conditional invoke, so calling it with no subscribers does nothing; being
        /// protected and virtual, a subclass can add behaviour around each notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public Int64 ChangeID { get; set; }
        public string UserDefinedID { get; set; }
        public DateTime? ChangeOrderDate { get; set; }
        public string CustomerName { get; set; }
        public int? CustomerTaxCodeID { get; set; }
        public string FullBillingAddress { get; set; }
        public string FullDeliveryAddress { get; set; }
        public bool? ReadyForPosting { get; set; }
        public bool? PostedToERP { get; set; }
        public string ERPInvoiceNumber { get; set; }
        /// <summary>
        /// Stored separately from the Gross total further down; nothing in this class keeps the two
        /// in step.
        /// </summary>
        public decimal? GROSS2 { get; set; }
        public decimal? AmountOutstanding { get; set; }
        public string ChangeOrderTakenBy { get; set; }
        public DateTime? RequestedDate { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipCode { get; set; }
        public string LastUpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string CreatedBy { get; set; }
        public string StatementMemo { get; set; }
        public string MessageDisplayed { get; set; }
        public int? CustomerID { get; set; }
        public decimal? CarriageNET { get; set; }
        public int? CarriageTaxCodeID { get; set; }
        public decimal? AmountReceived { get; set; }
        public DateTime? SpareDate1 { get; set; }
        public DateTime? SpareDate2 { get; set; }
        public DateTime? SpareDatetime1 { get; set; }
        public DateTime? SpareDatetime2 { get; set; }
        public DateTime? SpareTime1 { get; set; }
        public DateTime? SpareTime2 { get; set; }
        public long? SpareNum1 { get; set; }
        public long? SpareNum2 { get; set; }
        public bool? SpareBool1 { get; set; }
        public bool? SpareBool2 { get; set; }
        public bool? SpareBool3 { get; set; }
        public bool? SpareBool4 { get; set; }
        public int? SpareDropDown1 { get; set; }
        public int? SpareDropDown2 { get; set; }
        public int? SpareDropDown3 { get; set; }
        public int? SpareDropDown4 { get; set; }
        public long? SpareNum3 { get; set; }
        public long? SpareNum4 { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        //total net vat gross costs from change order item list
        public decimal Net { get; set; }
        /// <summary>
        /// Like Net above, VAT and Gross are non-nullable and read 0 until assigned, while the
        /// header amounts above are nullable and start as null.
        /// </summary>
        public decimal VAT { get; set; }
        public decimal Gross { get; set; }

        /// <summary>
        /// Grouping key held as free text; its format is set wherever it is assigned, not here.
        /// </summary>
        public string groupChangeOrderByMonthYear { get; set; }
    }

    /// <summary>
    /// Plain data with no change notification; isSelected starts true, so a newly created line
    /// counts as selected until cleared.
    /// </summary>
    public class CostEstSimplified {
        public string Description { get; set; }
        /// <summary>
        /// catID is long and quoteitemID Int64, which are the same 64-bit type.
        /// </summary>
        public long catID { get; set; }
        public Int64 quoteitemID { get; set; }
        /// <summary>
        /// Cost, Price and Discount are nullable decimals, so a missing value stays null rather
        /// than 0.
        /// </summary>
        public Decimal? Cost { get; set; }
        public Decimal? Price { get; set; }
        public Decimal? Discount { get; set; }
        public int? UnitofMeasureID { get; set; }
        public bool isSelected { get; set; } = true;
        public int? TaxCodeID { get; set; }
        public bool istempN { get; set; }
    }
    
    /// <summary>
    /// Nullable money fields here (Gross, VAT, NET, Profit) start as null, unlike the non-nullable
    /// totals on ChangeOrderSimplified.
    /// </summary>
    public class EstimateSimplified : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public Int64 OrderID { get; set; }
        public string UserDefinedID { get; set; }
        public DateTime? OrderDate { get; set; }
        public string CustomerName { get; set; }
        public string FullBillingAddress { get; set; }
        public string FullDeliveryAddress { get; set; }
        public int? CustomerTaxCodeID { get; set; }
        public bool? ReadyForPosting { get; set; }
        public bool? PostedToERP { get; set; }
        public string ERPOrderNumber { get; set; }
        public decimal? TotalInvoiced { get; set; }
        public decimal? Gross { get; set; }
        public decimal? Profit { get; set; }
        public decimal? VAT { get; set; }
        public decimal? NET { get; set; }
        public string CustomerDocNo { get; set; }
        public string OrderTakenBy { get; set; }
        public DateTime? RequestedDate { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public decimal? CarriageNET { get; set; }
        public int? CarriageTaxCodeID { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipCode { get; set; }
        public string LastUpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? SpareDate1 { get; set; }
        public DateTime? SpareDate2 { get; set; }
        public DateTime? SpareDatetime1 { get; set; }
        public DateTime? SpareDatetime2 { get; set; }
        public DateTime? SpareTime1 { get; set; }
        public DateTime? SpareTime2 { get; set; }
        public long? SpareNum1 { get; set; }
        public long? SpareNum2 { get; set; }
        public bool? SpareBool1 { get; set; }
        public bool? SpareBool2 { get; set; }
        public bool? SpareBool3 { get; set; }
        public bool? SpareBool4 { get; set; }
        public int? SpareDropDown1 { get; set; }
        public int? SpareDropDown2 { get; set; }
        public int? SpareDropDown3 { get; set; }
        public int? SpareDropDown4 { get; set; }
        public long? SpareNum3 { get; set; }
        public long? SpareNum4 { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }

        /// <summary>
        /// Nullable, so null is distinct from false; callers testing it should handle all three
        /// states.
        /// </summary>
        public bool? isRequest { get; set; }
        /// <summary>
        /// Requeststatus, groupByMonthYear and orderStatus carry nullable annotations, so the
        /// compiler expects null checks before use when nullable analysis is enabled.
        /// </summary>
        public string? Requeststatus { get; set; }
        public string? groupByMonthYear { get; set; }
        public string? orderStatus { get; set; }
        /// <summary>
        /// OrderTypeID and OrderTypeName are separate properties with no link enforced here.
        /// </summary>
        public int? OrderTypeID { get; set; }
        public string OrderTypeName { get; set; }
        /// <summary>
        /// Text counterparts of the int? SpareDropDown fields above; they are set independently and
        /// can disagree.
        /// </summary>
        public string SpareDropDown1v { get; set; }
        public string SpareDropDown2v { get; set; }
        public string SpareDropDown3v { get; set; }
        public string SpareDropDown4v { get; set; }
    }

    /// <summary>
    /// Lean search row carrying request outcome flags plus the order's id and reference.
    /// </summary>
    public class EstimateSearchSimplified : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the same event as OnPropertyChanged but is private, so subclasses cannot reach
        /// it.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        //order request information
        public bool? cancelRequest { get; set; }
        /// <summary>
        /// Each request flag is nullable, so an unset outcome reads as null rather than false.
        /// </summary>
        public bool? wonRequest { get; set; }
        /// <summary>
        /// Nullable, so it stays null until a search result assigns an expiry.
        /// </summary>
        public DateTime? requestExpires { get; set; }
        public bool? DeclinedRequest { get; set; }


        /// <summary>
        /// Non-nullable, so a new instance reports 0 until the search result fills it.
        /// </summary>
        public Int64 OrderID { get; set; }
        public string UserDefinedReference { get; set; }

        public bool? isRequest { get; set; }
    }
}
