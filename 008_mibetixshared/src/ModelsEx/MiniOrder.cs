/*
 * A flat order record with billing and delivery address lines, key dates, totals, carriage,
 * request and completion flags, spare slots and ready-formatted name and address strings, all held
 * as settable properties with no logic. Non-nullable members such as the dates, Status, Net, VAT,
 * Gross and orderItemsCount fall back to their type defaults when left unset. Nullable members can
 * tell a missing value apart from a real one. Nothing in the class keeps the two address sets, the
 * totals or the Status and StatusID pair in step, so whoever fills it owns that consistency.
 */
using Microsoft.AspNetCore.Components.Forms;
using System;

namespace mibetix.shared.ModelsEx
{
    public class MiniOrder
    {
        /// <summary>
        /// OrderID is a non-nullable long, so an order built without one carries 0 rather than
        /// null.
        /// </summary>
        public long OrderID { get; set; }

        /// <summary>
        /// CustomerID is nullable, so an order can exist with no customer link.
        /// </summary>
        public int? CustomerID { get; set; }
        public string? BillingPostalName { get; set; }

        public string? BillingAddress1 { get; set; }

        public string? BillingAddress2 { get; set; }

        public string? BillingAddress3 { get; set; }

        public string? BillingAddress4 { get; set; }

        public string? BillingCity { get; set; }

        public string? BillingState { get; set; }

        public string? BillingZipCode { get; set; }

        public string? BillingCountry { get; set; }

        /// <summary>
        /// These unprefixed address members are a second set beside the Billing ones;
        /// UseBillingAddress and ManualAddress are plain flags, and nothing here copies one set
        /// into the other.
        /// </summary>
        public string? PostalName { get; set; }
        public string? Address1 { get; set; }

        public string? Address2 { get; set; }

        public string? Address3 { get; set; }

        public string? Address4 { get; set; }

        public string? ZipCode { get; set; }

        public string? City { get; set; }

        public string? State { get; set; }

        public string? Country { get; set; }

        public bool UseBillingAddress { get; set; }

        public string? CustomerDocNo { get; set; }

        /// <summary>
        /// DeliveryDate, OrderDate and RequestedDate are non-nullable and read as DateTime.MinValue
        /// when unset, while InvoiceDate stays null until it is set.
        /// </summary>
        public DateTime DeliveryDate { get; set; }

        public DateTime OrderDate { get; set; }

        public DateTime RequestedDate { get; set; }

        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Status is a plain int, separate from the nullable StatusID further down, and the class
        /// keeps no link between them.
        /// </summary>
        public int Status { get; set; }

        public int? InvoiceNo { get; set; }

        public int PaymentTermDays { get; set; }

        /// <summary>
        /// Net, VAT and Gross are independent decimals that default to 0; none is computed from the
        /// others, so whoever sets one must set the rest to match.
        /// </summary>
        public decimal Net { get; set; }

        public decimal VAT { get; set; }

        public decimal Gross { get; set; }

        public string? Note { get; set; }

        public DateTime UpdatedDate { get; set; }

        public string? LastUpdatedBy { get; set; }

        public string? CreatedBy { get; set; }

        public long? QuoteNo { get; set; }

        public string? Spare1 { get; set; }

        public string? Spare2 { get; set; }

        public string? Spare3 { get; set; }

        public string? Spare4 { get; set; }

        public string? Spare5 { get; set; }
        public string? ERPOrderNumber { get; set; }

        public int? DefaultTaxCodeID { get; set; }

        public string? OrderTakenBy { get; set; }

        /// <summary>
        /// CarriageNet is nullable, unlike Net, so a missing carriage charge reads as null rather
        /// than 0.
        /// </summary>
        public decimal? CarriageNet { get; set; }

        public int? CarriageTaxCodeID { get; set; }

        public string? CarriageConsignmentNumber { get; set; }

        public bool? InActive { get; set; }

        public long? GeneratedInvoiceID { get; set; }

        public string? UserDefinedReference { get; set; }

        public bool? ReadyForPosting { get; set; }

        public bool? PostedToERP { get; set; }

        public Guid? ERPRef { get; set; }

        public long? Sales_InvoiceID { get; set; }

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

        public DateTime? SpareDate1 { get; set; }

        public DateTime? SpareDate2 { get; set; }

        public DateTime? SpareDatetime1 { get; set; }

        public DateTime? SpareDatetime2 { get; set; }
        public int? ProjectID { get; set; }

        public string? OrderTakenByEmail { get; set; }

        public int? ActivitiesItemTypeID { get; set; }

        public int? StatusID { get; set; }

        public int? ContactID { get; set; }

        public string? ContactTel { get; set; }

        public string? ContactEmail { get; set; }

        public bool? ManualAddress { get; set; }
        public string? OrderName { get; set; }

        public Guid? SalesPersonUserID { get; set; }

        public string? SalesPersonUserName { get; set; }

        /// <summary>
        /// Latitude and Longitude are nullable doubles, so an order without coordinates carries
        /// null for both.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public bool? IsComplete { get; set; }

        public bool? IsCancelled { get; set; }

        public DateTime? OrderCompletionTime { get; set; }

        public int? OrdersItemTypeID { get; set; }

        public long? OrdersItemCatID { get; set; }

        public long? DisplayOrder { get; set; }

        /// <summary>
        /// Discount is a nullable long, so it holds whole numbers only, unlike the decimal money
        /// fields.
        /// </summary>
        public long? Discount { get; set; }

        public bool? isRequest { get; set; }

        public bool? includeTO { get; set; }

        public int? RequesterProfileID { get; set; }

        public string? RequesterProfileName { get; set; }

        public string? RequesterCompanyName { get; set; }

        public long? RequesterCompanyID { get; set; }

        public string? RequestNotes { get; set; }

        public bool? AcceptDeclineRequest { get; set; }

        public bool? SubmittedRequest { get; set; }

        public bool? DeclinedRequest { get; set; }

        public bool? wonRequest { get; set; }

        public bool? cancelRequest { get; set; }

        public DateTime? requestExpires { get; set; }

        public long? TemplateIDRef { get; set; }

        public bool? Pending { get; set; }

        public bool? clientAccepted { get; set; }

        public DateTime? clientAcceptedDate { get; set; }

        public long? TemplateQuoteIDRef { get; set; }

        public bool? IsProp { get; set; }

        public decimal? perItemCost { get; set; }
        /// <summary>
        /// These display strings are plain properties that nothing here builds from the name and
        /// address fields, so they stay null unless a producer fills them.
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
        /// orderItemsCount is a non-nullable int and reads 0 when no count was supplied.
        /// </summary>
        public int orderItemsCount { get; set; }
    }
}
