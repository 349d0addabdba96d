/*
 * Holds one invoice as flat settable data: billing and delivery addresses, dates, status, totals,
 * payment details, ERP links, spare fields, and customer and contact names. Nothing here is
 * computed: FullAddress, Fullname and the other display strings at the end are plain properties
 * that stay null unless whoever builds the object fills them. Value-type members that are not
 * nullable get the language defaults when unset, so Status is 0, totals are 0, the flags are false
 * and DeliveryDate, RequestedDate and UpdatedDate are DateTime.MinValue.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class MiniInvoice
    {
        public long InvoiceID { get; set; }

        /// <summary>
        /// The Billing fields form one address and the unprefixed fields below form a second;
        /// UseBillingAddress is only a flag, and no property here picks between the two.
        /// </summary>
        public string? BillingPostalName { get; set; }

        public string? BillingAddress1 { get; set; }

        public string? BillingAddress2 { get; set; }

        public string? BillingAddress3 { get; set; }

        public string? BillingAddress4 { get; set; }

        public string? BillingCity { get; set; }

        public string? BillingState { get; set; }

        public string? BillingZipCode { get; set; }

        public string? BillingCountry { get; set; }

        public string? PostalName { get; set; }

        public string? Address1 { get; set; }

        public string? Address2 { get; set; }

        public string? Address3 { get; set; }

        public string? Address4 { get; set; }

        public string? ZipCode { get; set; }

        public string? City { get; set; }

        public string? State { get; set; }

        public string? Country { get; set; }

        /// <summary>
        /// Non-nullable, so it reads false unless it is set.
        /// </summary>
        public bool UseBillingAddress { get; set; }

        public string? CustomerDocNo { get; set; }

        /// <summary>
        /// Non-nullable: an unset DeliveryDate is DateTime.MinValue, not null, so "no date" cannot
        /// be told apart from that value.
        /// </summary>
        public DateTime DeliveryDate { get; set; }

        public DateTime? OrderDate { get; set; }

        public DateTime RequestedDate { get; set; }

        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// A plain int with no enum here; unset reads 0.
        /// </summary>
        public int Status { get; set; }

        public int? InvoiceNo { get; set; }

        /// <summary>
        /// PaymentTermDays is a separate value from PaymentTermID further down; neither is derived
        /// from the other.
        /// </summary>
        public int PaymentTermDays { get; set; }

        /// <summary>
        /// Net, VAT and Gross are independent settable values; this class does not calculate or
        /// check one from the others.
        /// </summary>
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

        public string? ERPInvoiceNumber { get; set; }

        public string? InvoiceTakenBy { get; set; }

        public decimal? CarriageNet { get; set; }

        public string? CarriageConsignmentNumber { get; set; }

        public bool? InActive { get; set; }

        public string? UserDefinedReference { get; set; }

        public bool? ReadyForPosting { get; set; }

        public bool? PostedToERP { get; set; }

        public Guid? ERPRef { get; set; }

        public int? CustomerID { get; set; }

        public int? DefaultTaxCodeID { get; set; }

        public int? CarriageTaxCodeID { get; set; }

        /// <summary>
        /// IsPaid and AmountReceived are stored separately; nothing here compares AmountReceived
        /// with Gross.
        /// </summary>
        public bool IsPaid { get; set; }

        public string? MessageDisplayed { get; set; }

        public string? StatementMemo { get; set; }

        public decimal AmountReceived { get; set; }

        public long? PaymentTermID { get; set; }

        public bool? IsComplete { get; set; }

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

        public string? TaxNumber { get; set; }

        public long? InvPaymentTypeID { get; set; }

        public long? PaymentTypeID { get; set; }

        public int? ProjectID { get; set; }

        public bool? AutoInvoice { get; set; }

        public bool? AutoInvoiceFromMobile { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public long? DisplayOrder { get; set; }

        public long? TemplateIDRef { get; set; }

        /// <summary>
        /// ChangeOrderParentID and IsChangeOrder are separate fields, and neither is set from the
        /// other.
        /// </summary>
        public long? ChangeOrderParentID { get; set; }

        public bool? IsChangeOrder { get; set; }

        public Guid? SalesPersonUserID { get; set; }

        public string? SalesPersonUserName { get; set; }

        public bool? ManualAddress { get; set; }

        public string? ContactTel { get; set; }

        public string? ContactEmail { get; set; }

        public string? InvoiceName { get; set; }

        public int? ContactID { get; set; }

        public bool? isProp { get; set; }

        public bool? Pending { get; set; }

        public bool? IsCancelled { get; set; }

        public DateTime? InvoiceCompletionTime { get; set; }

        /// <summary>
        /// Discount is a nullable long, so it holds whole numbers only.
        /// </summary>
        public long? Discount { get; set; }

        public long? OriginatingOrderID { get; set; }

        public long? InvoicesItemCatID { get; set; }

        /// <summary>
        /// These display strings are filled from outside, not built from the address and name
        /// fields above.
        /// </summary>
        public string? CustomerNameFull { get; set; }
        public string? Prefix { get; set; }
        public string? Fullname { get; set; }
        public string? Firstname { get; set; }
        public string? Surname { get; set; }
        public string? FullMultiLineAddress { get; set; }
        public string? FullDeliveryAddress { get; set; }
        public string? FullAddress { get; set; }
        /// <summary>
        /// A plain count that defaults to 0 and is not tied to any item list in this class.
        /// </summary>
        public int invoiceItemsCount { get; set; }
    }
}
