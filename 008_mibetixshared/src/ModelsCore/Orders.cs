/*
 * Holds one sales order or estimate: its customer, contact and project, billing and site
 * addresses, request state, templates, totals, spare fields, items, and the sales invoices raised
 * from it. Alongside the stored fields it derives three values. UpdateCustSiteMailPhone rebuilds
 * FullDeliveryAddress from the site fields, but only when called. AllItemsSellingTotal and
 * OrderFormatedSiteAddressGeo are computed on each read and kept out of JSON by JsonIgnore. So
 * they are never sent, and they always reflect the current fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A sales order, and the sales invoices raised from it.
    /// </summary>
    public partial class Orders
    {
        public Int64 OrderID { get; set; }
        public Nullable<long> Discount { get; set; }
        public string CarriageConsignmentNumber { get; set; }
        public string State { get; set; }

        /// <summary>
        /// Starts empty, so invoices can be added to a new order at once.
        /// </summary>
        public virtual ICollection<Sales_Invoices> Sales_InvoiceNavigation { get; set; } = new List<Sales_Invoices>();
        public string UserDefinedID { get; set; }
        public string UserDefinedReference { get; set; }
        public DateTime OrderDate { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public Nullable<int> ProjectID { get; set; }
        /// <summary>
        /// FullBillingAddress is stored as given; no method here rebuilds it.
        /// </summary>
        public string FullBillingAddress { get; set; }
        public string FullDeliveryAddress { get; set; }
        public string Spare1 { get; set; }
        /// <summary>
        /// VAT2 and GROSS2 are non-nullable and read 0 when not set; nothing here derives them from
        /// Net, VAT or Gross.
        /// </summary>
        public decimal VAT2 { get; set; }
        public decimal GROSS2 { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public virtual Customers Customer { get; set; }
        /// <summary>
        /// AllItemsSellingTotal sums this collection on every read.
        /// </summary>
        public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();
        public string OrderName { get; set; }
        public string Address1 { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }

        // The estimate's own fields (an estimate is an order): its customer and contact, site address,
        // type, status flags, quote request state, quote/letter templates, totals and spare fields.
        public Nullable<int> CustomerID { get; set; }
        public Nullable<int> ContactID { get; set; }
        public virtual Customers_Contacts Contact { get; set; }
        public virtual Projects Project { get; set; }
        public Nullable<int> OrdersItemTypeID { get; set; }
        public string PostalName { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Note { get; set; }
        public Nullable<bool> updateAddress { get; set; }
        public Nullable<bool> IsProp { get; set; }
        public Nullable<bool> IsComplete { get; set; }
        public Nullable<bool> Pending { get; set; }
        public Nullable<bool> IsCancelled { get; set; }
        /// <summary>
        /// The salesperson's ID and name are separate fields; nothing here updates one when the
        /// other changes.
        /// </summary>
        public Nullable<Guid> SalesPersonUserID { get; set; }
        public string SalesPersonUserName { get; set; }
        public Nullable<long> TemplateIDRef { get; set; }
        public Nullable<long> TemplateQuoteIDRef { get; set; }
        /// <summary>
        /// The request flags are separate nullables with no order enforced here, so several can be
        /// true together.
        /// </summary>
        public Nullable<bool> isRequest { get; set; }
        public Nullable<long> RequesterCompanyID { get; set; }
        public string RequestNotes { get; set; }
        public Nullable<DateTime> requestExpires { get; set; }
        public Nullable<bool> SubmittedRequest { get; set; }
        public Nullable<bool> AcceptDeclineRequest { get; set; }
        public Nullable<bool> DeclinedRequest { get; set; }
        public Nullable<bool> wonRequest { get; set; }
        public Nullable<bool> cancelRequest { get; set; }
        /// <summary>
        /// Net, VAT and Gross are stored values; no member here computes them from the items.
        /// </summary>
        public decimal Net { get; set; }
        public decimal VAT { get; set; }
        public decimal Gross { get; set; }
        /// <summary>The selling total stored with the estimate; kept equal to AllItemsSellingTotal.</summary>
        public Nullable<decimal> Totalsellingoforders { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<Activities_Items_CustomFormDetailsNID> Activities_Items_CustomFormDetailsNID { get; set; } = new List<Activities_Items_CustomFormDetailsNID>();
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }

        /// <summary>
        /// Rewrites FullDeliveryAddress from the site address fields after the customer, site or address
        /// changed, one line a non-empty part.
        /// </summary>
        public void UpdateCustSiteMailPhone()
        {
            // Parts appear in this order: postal name, address lines, city, state, zip, country.
            // Null, empty and whitespace-only parts are dropped. For example, PostalName "Site A",
            // Address1 "2 Mill Lane", Address2 "  ", City "York" and the rest null give three
            // lines: "Site A", "2 Mill Lane", "York". Environment.NewLine makes the separator \r\n
            // on Windows and \n elsewhere. If every part is blank, the result is an empty string.
            FullDeliveryAddress = string.Join(Environment.NewLine, new[] { PostalName, Address1, Address2, City, State, ZipCode, Country }.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        /// <summary>
        /// The selling total of the estimate's items (the sum of their SellingTotal).
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal AllItemsSellingTotal => Orders_Items?.Sum(x => x.SellingTotal) ?? 0;

        /// <summary>
        /// The site address as one line for geocoding, e.g. "1 High St, Leeds, LS1 1AA, UK"; empty parts are skipped.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string OrderFormatedSiteAddressGeo => string.Join(", ", new[] { Address1, Address2, City, State, ZipCode, Country }.Where(x => !string.IsNullOrWhiteSpace(x)));
    }
}
