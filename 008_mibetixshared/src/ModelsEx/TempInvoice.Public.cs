/*
 * Holds a draft invoice header: customer, delivery and billing address fields, related contract,
 * quotes, jobs and consolidations, and an observable collection of TempInvoiceItem lines. Two
 * helpers raise the same PropertyChanged event. The virtual OnPropertyChanged serves Customer,
 * Invoices and InvoiceItems, while the private PropertyChange serves RelatedContract, the address
 * fields and HasOrderAnyOverrideItem. Several members are bare fields or plain properties that
 * raise nothing. Anything bound to those members will not refresh on assignment.
 */
using System.Collections.Generic;
using System.ComponentModel;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;

namespace mibetix.shared.ModelsEx
{
    public class TempInvoice : INotifyPropertyChanged
    {
        /// <summary>
        /// Public fields with no notification. Assigning them does not refresh bound views.
        /// </summary>
        public TaxCodes DefaultTaxCode;

        public TaxCodes CarriageTaxCode;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private Customers c;
        /// <summary>
        /// Has the same effect as OnPropertyChanged but cannot be overridden. A subclass overriding
        /// OnPropertyChanged will therefore not see changes to the address fields, RelatedContract
        /// or HasOrderAnyOverrideItem.
        /// </summary>
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public Customers Customer
        {
            get
            {
                return c;
            }
            set
            {
                c = value;
                OnPropertyChanged(nameof(Customer));
            }
        }

        /// <summary>
        /// Public, so callers can bypass the property. Writing here directly skips both the event
        /// and the initialised flag.
        /// </summary>
        public Customers_Contracts? _relatedContract;
        /// <summary>
        /// Lets callers tell "assigned null" apart from "never assigned", since every assignment
        /// through RelatedContract, null included, sets this to true.
        /// </summary>
        public bool _isrelatedContractInitialized = false;
        public Customers_Contracts? RelatedContract
        {
            get { return _relatedContract; }
            set
            {
                _relatedContract = value;
                _isrelatedContractInitialized = true;
                PropertyChange(nameof(RelatedContract));
            }
        }

        /// <summary>
        /// These two lists start empty, but RelatedJobs below has no initialiser and stays null
        /// until assigned.
        /// </summary>
        public List<Customers_Contracts> RelatedContracts = new List<Customers_Contracts>();
        public List<Quotes> RelatedQuotes = new List<Quotes>();
        public List<Activities_Items> RelatedJobs { get; set; }
        /// <summary>
        /// Starts as an empty collection. Adding or removing lines raises only the collection's own
        /// CollectionChanged, not PropertyChanged on this object.
        /// </summary>
        private ObservableCollection<TempInvoiceItem> invoiceItems = new ObservableCollection<TempInvoiceItem>();

        private int freeHoursTaken;
        /// <summary>
        /// A plain stored int. Its setter raises no event.
        /// </summary>
        public int RealtedContractFreeHoursTaken
        {
            get
            {
                return freeHoursTaken;
            }
            set
            {
                freeHoursTaken = value;
            }
        }
        public List<ConsolidateQuote> RelatedConsolidations = new List<ConsolidateQuote>();
        /// <summary>
        /// The delivery address properties that follow are backed by short private fields declared
        /// further down. Each setter raises an event under its own name.
        /// </summary>
        public string PostalName
        {
            get { return pn; }
            set
            {
                pn = value;
                PropertyChange(nameof(PostalName));
            }
        }

        public string Address1
        {
            get { return a1; }
            set
            {
                a1 = value;
                PropertyChange(nameof(Address1));
            }
        }

        public string Address2
        {
            get { return a2; }
            set
            {
                a2 = value;
                PropertyChange(nameof(Address2));
            }
        }

        public string Address3
        {
            get { return a3; }
            set
            {
                a3 = value;
                PropertyChange(nameof(Address3));
            }
        }

        public string Address4
        {
            get { return a4; }
            set
            {
                a4 = value;
                PropertyChange(nameof(Address4));
            }
        }

        public string City
        {
            get { return cty; }
            set
            {
                cty = value;
                PropertyChange(nameof(City));
            }
        }

        public string State
        {
            get { return ste; }
            set
            {
                ste = value;
                PropertyChange(nameof(State));
            }
        }

        public string Postcode
        {
            get { return pc; }
            set
            {
                pc = value;
                PropertyChange(nameof(Postcode));
            }
        }

        public string Country
        {
            get { return cntry; }
            set
            {
                cntry = value;
                PropertyChange(nameof(Country));
            }
        }
        public string OrderTakenBy
        {
            get { return otb; }
            set
            {
                otb = value;
                PropertyChange(nameof(OrderTakenBy));
            }
        }

        public string Spare1
        {
            get { return sp1; }
            set
            {
                sp1 = value;
                PropertyChange(nameof(Spare1));
            }
        }

        public string Spare2
        {
            get { return sp2; }
            set
            {
                sp2 = value;
                PropertyChange(nameof(Spare2));
            }
        }

        public string Spare3
        {
            get { return sp3; }
            set
            {
                sp3 = value;
                PropertyChange(nameof(Spare3));
            }
        }

        public string Spare4
        {
            get { return sp4; }
            set
            {
                sp4 = value;
                PropertyChange(nameof(Spare4));
            }
        }

        /// <summary>
        /// Billing address properties mirror the delivery set. Nothing here copies values between
        /// the two groups.
        /// </summary>
        public string BillingPostalName
        {
            get { return bpn; }
            set
            {
                bpn = value;
                PropertyChange(nameof(BillingPostalName));
            }
        }

        public string BillingAddress1
        {
            get { return ba1; }
            set
            {
                ba1 = value;
                PropertyChange(nameof(BillingAddress1));
            }
        }

        public string BillingAddress2
        {
            get { return ba2; }
            set
            {
                ba2 = value;
                PropertyChange(nameof(BillingAddress2));
            }
        }

        public string BillingAddress3
        {
            get { return ba3; }
            set
            {
                ba3 = value;
                PropertyChange(nameof(BillingAddress3));
            }
        }

        public string BillingAddress4
        {
            get { return ba4; }
            set
            {
                ba4 = value;
                PropertyChange(nameof(BillingAddress4));
            }
        }

        public string BillingCity
        {
            get { return bcty; }
            set
            {
                bcty = value;
                PropertyChange(nameof(BillingCity));
            }
        }

        public string BillingState
        {
            get { return bste; }
            set
            {
                bste = value;
                PropertyChange(nameof(BillingState));
            }
        }

        public string BillingPostcode
        {
            get { return bpc; }
            set
            {
                bpc = value;
                PropertyChange(nameof(BillingPostcode));
            }
        }

        public string BillingCountry
        {
            get { return bcntry; }
            set
            {
                bcntry = value;
                PropertyChange(nameof(BillingCountry));
            }
        }

        /// <summary>
        /// Backing fields for the address, order-taker and spare properties above, in the same
        /// order.
        /// </summary>
        private string pn;
        private string a1;
        private string a2;
        private string a3;
        private string a4;
        private string cty;
        private string ste;
        private string pc;
        private string cntry;
        private string otb;
        private string sp1;
        private string sp2;
        private string sp3;
        private string sp4;
        private string bpn;
        private string ba1;
        private string ba2;
        private string ba3;
        private string ba4;
        private string bcty;
        private string bste;
        private string bpc;
        private string bcntry;
        /// <summary>
        /// A plain auto-property with no change event.
        /// </summary>
        public int Mode { get; set; }
        /// <summary>
        /// Starts as an empty list. The setter replaces it, and adding to the current list raises
        /// nothing.
        /// </summary>
        private List<Sales_Invoices> invoices = new List<Sales_Invoices>();
        public List<Sales_Invoices> Invoices
        {
            get
            {
                return invoices;
            }
            set
            {
                invoices = value;
                // Raises the event under the name "Invoices", so
                // listeners watching the Invoices name see this change.
                OnPropertyChanged(nameof(Invoices));
            }
        }

        /// <summary>
        /// Replacing the whole collection raises InvoiceItems. Any handler attached to the old
        /// collection's CollectionChanged stays on the old instance.
        /// </summary>
        public ObservableCollection<TempInvoiceItem> InvoiceItems
        {
            get
            {
                return invoiceItems;
            }
            set
            {
                invoiceItems = value;
                OnPropertyChanged(nameof(InvoiceItems));
            }
        }

        /// <summary>
        /// Stored only when set. Nothing here derives it from the items' PriceOverride flags.
        /// </summary>
        private bool _hasOrderAnyOverrideItem;
        public bool HasOrderAnyOverrideItem
        {
            get { return _hasOrderAnyOverrideItem; }
            set
            {
                _hasOrderAnyOverrideItem = value;
                PropertyChange(nameof(HasOrderAnyOverrideItem));
            }
        }
    }
}
