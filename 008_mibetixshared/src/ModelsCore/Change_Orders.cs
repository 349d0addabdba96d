/*
 * Holds one change order: its dates, status, money totals, ERP posting flags, customer and contact
 * links, spare fields, and child collections of nominal lines and items. Most members are plain
 * auto-properties. UserDefinedID gives the reference to display, preferring the user-entered
 * UserDefinedReference and falling back to the numeric ChangeID. RecentFormatString builds a label
 * from that reference. Non-nullable DateTime, int and decimal members always hold a value, so
 * callers cannot use null to tell an unset one from a set one.
 */
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Change_Orders
    {
        /// <summary>
        /// Does nothing; the child collections get their empty lists from the initialisers below.
        /// </summary>
        public Change_Orders()
        {
        }

        public long ChangeID { get; set; }
        public string? CustomerDocNo { get; set; }
        /// <summary>
        /// DeliveryDate and RequestedDate are non-nullable, unlike OrderDate and InvoiceDate, so
        /// they hold DateTime's default until assigned.
        /// </summary>
        public DateTime DeliveryDate { get; set; }
        public Nullable<DateTime> OrderDate { get; set; }
        public DateTime RequestedDate { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        /// <summary>
        /// Status is an int with no range check and no named values here.
        /// </summary>
        public int Status { get; set; }
        public Nullable<int> ChangeNo { get; set; }
        /// <summary>
        /// PaymentTermDays is a plain int beside the nullable PaymentTermID; nothing here ties the
        /// two together.
        /// </summary>
        public int PaymentTermDays { get; set; }
        public decimal Net { get; set; }
        public decimal VAT { get; set; }
        public decimal Gross { get; set; }
        public string? Note { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string? LastUpdatedBy { get; set; }
        public string? CreatedBy { get; set; }
        public string? Spare1 { get; set; }
        public string? Spare2 { get; set; }
        public string? Spare3 { get; set; }
        public string? Spare4 { get; set; }
        public string? Spare5 { get; set; }
        public string? ERPChangeNumber { get; set; }
        public string? ChangeTakenBy { get; set; }
        public Nullable<decimal> CarriageNet { get; set; }
        public string? CarriageConsignmentNumber { get; set; }
        public Nullable<bool> InActive { get; set; }
        public string? UserDefinedReference { get; set; }
        /// <summary>
        /// ReadyForPosting and PostedToERP are separate nullable flags; nothing here stops
        /// PostedToERP being true while ReadyForPosting is false or null.
        /// </summary>
        public Nullable<bool> ReadyForPosting { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public Nullable<int> CustomerID { get; set; }
        public Nullable<int> DefaultTaxCodeID { get; set; }
        public Nullable<int> CarriageTaxCodeID { get; set; }
        public string? MessageDisplayed { get; set; }
        public string? StatementMemo { get; set; }
        public Nullable<long> PaymentTermID { get; set; }
        public Nullable<bool> IsComplete { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareDatetime1 { get; set; }
        public Nullable<DateTime> SpareDatetime2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public string? TaxNumber { get; set; }
        public Nullable<long> InvPaymentTypeID { get; set; }
        public Nullable<long> PaymentTypeID { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public Nullable<long> DisplayOrder { get; set; }
        public Nullable<long> TemplateIDRef { get; set; }
        public Nullable<long> InvoiceIDRef { get; set; }
        public Nullable<long> ChangeOrderParentID { get; set; }
        public Nullable<Guid> SalesPersonUserID { get; set; }
        public string? SalesPersonUserName { get; set; }
        public Nullable<bool> ManualAddress { get; set; }
        public string? ContactTel { get; set; }
        public string? ContactEmail { get; set; }
        public string? InvoiceName { get; set; }
        public Nullable<int> ContactID { get; set; }
        public Nullable<bool> isProp { get; set; }
        public Nullable<bool> Pending { get; set; }
        public Nullable<bool> IsCancelled { get; set; }
        public Nullable<DateTime> InvoiceCompletionTime { get; set; }
        /// <summary>
        /// An integer type, so a discount with a fractional part cannot be stored as is.
        /// </summary>
        public Nullable<long> Discount { get; set; }

        /// <summary>
        /// CarriageTaxCode and DefaultTaxCode are two separate references of the same TaxCodes
        /// type.
        /// </summary>
        public virtual TaxCodes CarriageTaxCode { get; set; }
        public virtual Customers_Contacts Contact { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual TaxCodes DefaultTaxCode { get; set; }
        public virtual Invoice_Payment_Types InvPaymentType { get; set; }
        public virtual Sales_Invoices InvoiceIDRefNavigation { get; set; }
        public virtual Payment_Terms PaymentTerm { get; set; }
        public virtual Payment_Types PaymentType { get; set; }

        public string UserDefinedID
        {
            get
            {
                // IsNullOrEmpty sends both null and "" to the ChangeID fallback. Example: a
                // reference of "CO-7" returns "CO-7", while a null reference with ChangeID 42
                // returns "42".
                if (!string.IsNullOrEmpty(UserDefinedReference))
                {
                    return UserDefinedReference;
                }
                else
                {
                    return ChangeID.ToString();
                }
            }
            set
            {
                // Writes the reference as given, so setting null or "" makes the getter fall back
                // to ChangeID again.
                UserDefinedReference = value;
            }
        }
        public string RecentFormatString
        {
            get
            {
                // Example: with no reference and ChangeID 42, this gives "Change Order: 42".
                return "Change Order: " + UserDefinedID;
            }
        }

        public void UpdateTotals(Companies c)
        {
    
        }

        /// <summary>
        /// Both collections start empty, so a new order can be enumerated or added to without a
        /// null check.
        /// </summary>
        public virtual ICollection<ChangeOrders_Nominals> ChangeOrders_Nominals { get; set; } = new List<ChangeOrders_Nominals>();
        public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; } = new List<Change_Order_Items>();
    }
}
