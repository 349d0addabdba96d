/*
 * Holds a purchase order in editable form: delivery and billing addresses, the person taking the
 * order, a spare field, an estimated delivery date, a customer, two tax codes and an observable
 * list of TempPOrderItem lines. Address, customer and spare setters raise PropertyChanged through
 * PropertyChange. EstimatedDeliveryDate and OrderItems change without notice. TempPOrderItem is a
 * plain data line carrying cost, quantity, stock, tax and nominal codes, a description and links
 * to its quote item and customer.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempPOrder : INotifyPropertyChanged

    {
        string pn;
        string a1;
        string a2;
        string a3;
        string a4;
        string cty;
        string ste;
        string pc;
        string cntry;
        string otb;
        /// <summary>
        /// Taken from DateTimeProvider.Now once, when the order object is constructed.
        /// </summary>
        DateTime estDelDate = DateTimeProvider.Now;
        string sp1;

        string bpn;
        string ba1;
        string ba2;
        string ba3;
        string ba4;
        string bcty;
        string bste;
        string bpc;
        string bcntry;

        ObservableCollection<TempPOrderItem> orderItems = new ObservableCollection<TempPOrderItem>();



        Customers c;
        int? customerID;
        double _minutesForNotifications = 30;
        double _secondsForNotifications = 30;
        /// <summary>
        /// Public fields rather than properties; assigning them raises no change event.
        /// </summary>
        public TaxCodes DefaultTaxCode;
        public TaxCodes CarriageTaxCode;

        public TempPOrder()
        { }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. Every address, customer,
        /// order-taker and spare setter goes through here.
        /// </summary>
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public string PostalName { get => pn; set { pn = value; PropertyChange("PostalName"); } }
        public string Address1 { get => a1; set { a1 = value; PropertyChange("Address1"); } }
        public Customers Customer
        {
            get
            {
                // c and CustomerID are held apart. When no object is held but an id is,
                // getCustomer is called before c is returned, so the result may still be null.
                if (c == null && customerID != null)
                {
                    getCustomer();
                    return c;
                }
                else
                {
                    return c;
                }
            }
            // Setting Customer leaves CustomerID as it was.
            set { c = value; PropertyChange("Customer"); }
        }
        /// <summary>
        /// Reads Customer, so it can trigger the call above, and is null when no customer is held.
        /// No event is raised for it when Customer changes.
        /// </summary>
        public string CustomerNameForTabHeader { get => Customer?.CustomerNameFull; }
        async void getCustomer()
        {
        }
        public int? CustomerID { get => customerID; set { customerID = value; PropertyChange("CustomerID"); } }
        public string Address2 { get => a2; set { a2 = value; PropertyChange("Address2"); } }
        public string Address3 { get => a3; set { a3 = value; PropertyChange("Address3"); } }
        public string Address4 { get => a4; set { a4 = value; PropertyChange("Address4"); } }
        public string City { get => cty; set { cty = value; PropertyChange("City"); } }
        public string State { get => ste; set { ste = value; PropertyChange("State"); } }
        public string Postcode { get => pc; set { pc = value; PropertyChange("Postcode"); } }
        public string Country { get => cntry; set { cntry = value; PropertyChange("Country"); } }

        public string BillingPostalName { get => bpn; set { bpn = value; PropertyChange("BillingPostalName"); } }
        public string BillingAddress1 { get => ba1; set { ba1 = value; PropertyChange("BillingAddress1"); } }
        public string BillingAddress2 { get => ba2; set { ba2 = value; PropertyChange("BillingAddress2"); } }
        public string BillingAddress3 { get => ba3; set { ba3 = value; PropertyChange("BillingAddress3"); } }
        public string BillingAddress4 { get => ba4; set { ba4 = value; PropertyChange("BillingAddress4"); } }
        public string BillingCity { get => bcty; set { bcty = value; PropertyChange("BillingCity"); } }
        public string BillingState { get => bste; set { bste = value; PropertyChange("BillingState"); } }
        public string BillingPostcode { get => bpc; set { bpc = value; PropertyChange("BillingPostcode"); } }
        public string BillingCountry { get => bcntry; set { bcntry = value; PropertyChange("BillingCountry"); } }



        public string OrderTakenBy { get => otb; set { otb = value; PropertyChange("OrderTakenBy"); } }
        public string Spare1 { get => sp1; set { sp1 = value; PropertyChange("Spare1"); } }

        /// <summary>
        /// Unlike the address setters, this setter raises no event.
        /// </summary>
        public DateTime EstimatedDeliveryDate { get => estDelDate; set => estDelDate = value; }


        /// <summary>
        /// Swapping the collection raises no event, so views bound to the old list keep showing it.
        /// </summary>
        public ObservableCollection<TempPOrderItem> OrderItems { get => orderItems; set => orderItems = value; }

        public event PropertyChangedEventHandler? PropertyChanged;
    }

    /// <summary>
    /// Plain line data with auto-properties and no change notification; in-place edits do not
    /// refresh bound views.
    /// </summary>
    public class TempPOrderItem
    {

        private readonly Microsoft.AspNetCore.Http.IHttpContextAccessor _httpContextAccessor;
        double _minutesForNotifications = 30;
        double _secondsForNotifications = 30;
        public TempPOrderItem()
        { }
        public decimal CostPrice { get; set; }
        public int itemIndex { get; set; }
        public bool PriceOverride { get; set; }
        public decimal Quantity { get; set; }

        public Stock Stock { get; set; }

        public bool? GoodsFullyReceived { get; set; }

        public bool? OnOrder { get; set; }
        public long StockID { get; set; }
        public TaxCodes TaxCode { get; set; }

        public NominalCodes NominalCode { get; set; }
        public string Description { get; set; }
        public Guid ERPRef { get; set; }

        public string UnitOfMeasureString { get; set; }

        /// <summary>
        /// Links to a quote line, whereas TempGRNItem.OriginalItem links to a purchase order item.
        /// </summary>
        public Quotes_Items OriginalItem { get; set; }

        public Customers POrderItemCustomer { get; set;}



    }
}
