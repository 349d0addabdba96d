/*
 * Gathers what an order needs while it is being put together: customer, delivery and billing
 * address lines, who took it, four spare text fields, line items, and lists of linked quotes,
 * contracts, consolidations and jobs. The address, customer, spare, override-flag, item-collection
 * and contract setters raise PropertyChanged through PropertyChange. The tax-code fields, the
 * free-hours count, Mode and the related lists do not, so a bound view refreshes only for the
 * first group. The related contract is stored together with a flag that records it was assigned.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

/// <summary>
/// Draft order holding delivery and billing addresses, line items and links to related quotes,
/// contracts, consolidations and jobs. It declares a PropertyChanged event, and the class does
/// list INotifyPropertyChanged, so binding frameworks that look for that interface will see its
/// change events.
/// </summary>
public class TempOrder : INotifyPropertyChanged
{
    /// <summary>
    /// These are public fields rather than properties, so assigning them raises no change event;
    /// both start null until a caller sets them.
    /// </summary>
    public TaxCodes DefaultTaxCode = null;
    public TaxCodes CarriageTaxCode = null;

    /// <summary>
    /// These fields back the address, spare and billing properties below. Writing the fields
    /// directly skips PropertyChange, so a bound view would not refresh.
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

    private Customers c;

    /// <summary>
    /// Backs RealtedContractFreeHoursTaken and starts at 0.
    /// </summary>
    private int freeHoursTaken;

    /// <summary>
    /// Created up front so OrderItems is not null on a new instance.
    /// </summary>
    private ObservableCollection<TempOrderItem> orderItems = new();
    private bool _hasOrderAnyOverrideItem;

    /// <summary>
    /// Public, so code can write _relatedContract directly; doing so bypasses the setter and leaves
    /// _isrelatedContractInitialized unchanged.
    /// </summary>
    public Customers_Contracts _relatedContract;
    /// <summary>
    /// Becomes true on any assignment through RelatedContract, including null, so readers can tell
    /// an explicit null from a contract that was never set; nothing here resets it to false.
    /// </summary>
    public bool _isrelatedContractInitialized;

    /// <summary>
    ///     Related Quotes
    /// </summary>
    public List<Quotes> RelatedQuotes = new();

    /// <summary>
    ///     Related Contracts
    /// </summary>
    public List<Customers_Contracts> RelatedContracts = new();

    /// <summary>
    ///     Related Consolidations
    /// </summary>
    public List<ConsolidateQuote> RelatedConsolidations = new();

    /// <summary>
    /// RelatedJobs is created here, while the other related lists use field initialisers; all four
    /// lists start empty, not null.
    /// </summary>
    public TempOrder()
    {
        RelatedJobs = new List<Activities_Items>();
    }

    /// <summary>
    /// Raises PropertyChanged only when at least one handler is attached; every notifying setter in
    /// this class calls it after storing the new value.
    /// </summary>
    private void PropertyChange(string propertyName)
    {
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }


    /// <summary>
    /// A plain get and set with no notification, so views bound to it do not refresh when it
    /// changes.
    /// </summary>
    public int RealtedContractFreeHoursTaken
    {
        get => freeHoursTaken;
        set => freeHoursTaken = value;
    }

    public string PostalName
    {
        get => pn;
        set
        {
            pn = value;
            PropertyChange("PostalName");
        }
    }

    public string Address1
    {
        get => a1;
        set
        {
            a1 = value;
            PropertyChange("Address1");
        }
    }

    public Customers Customer
    {
        get => c;
        set
        {
            c = value;
            PropertyChange("Customer");
        }
    }

    public string Address2
    {
        get => a2;
        set
        {
            a2 = value;
            PropertyChange("Address2");
        }
    }

    public string Address3
    {
        get => a3;
        set
        {
            a3 = value;
            PropertyChange("Address3");
        }
    }

    public string Address4
    {
        get => a4;
        set
        {
            a4 = value;
            PropertyChange("Address4");
        }
    }

    public string City
    {
        get => cty;
        set
        {
            cty = value;
            PropertyChange("City");
        }
    }

    public string State
    {
        get => ste;
        set
        {
            ste = value;
            PropertyChange("State");
        }
    }

    public string Postcode
    {
        get => pc;
        set
        {
            pc = value;
            PropertyChange("Postcode");
        }
    }

    public string Country
    {
        get => cntry;
        set
        {
            cntry = value;
            PropertyChange("Country");
        }
    }

    public string BillingPostalName
    {
        get => bpn;
        set
        {
            bpn = value;
            PropertyChange("BillingPostalName");
        }
    }

    public string BillingAddress1
    {
        get => ba1;
        set
        {
            ba1 = value;
            PropertyChange("BillingAddress1");
        }
    }

    public string BillingAddress2
    {
        get => ba2;
        set
        {
            ba2 = value;
            PropertyChange("BillingAddress2");
        }
    }

    public string BillingAddress3
    {
        get => ba3;
        set
        {
            ba3 = value;
            PropertyChange("BillingAddress3");
        }
    }

    public string BillingAddress4
    {
        get => ba4;
        set
        {
            ba4 = value;
            PropertyChange("BillingAddress4");
        }
    }

    public string BillingCity
    {
        get => bcty;
        set
        {
            bcty = value;
            PropertyChange("BillingCity");
        }
    }

    public string BillingState
    {
        get => bste;
        set
        {
            bste = value;
            PropertyChange("BillingState");
        }
    }

    public string BillingPostcode
    {
        get => bpc;
        set
        {
            bpc = value;
            PropertyChange("BillingPostcode");
        }
    }

    public string BillingCountry
    {
        get => bcntry;
        set
        {
            bcntry = value;
            PropertyChange("BillingCountry");
        }
    }

    public string OrderTakenBy
    {
        get => otb;
        set
        {
            otb = value;
            PropertyChange("OrderTakenBy");
        }
    }

    public string Spare1
    {
        get => sp1;
        set
        {
            sp1 = value;
            PropertyChange("Spare1");
        }
    }

    public string Spare2
    {
        get => sp2;
        set
        {
            sp2 = value;
            PropertyChange("Spare2");
        }
    }

    public string Spare3
    {
        get => sp3;
        set
        {
            sp3 = value;
            PropertyChange("Spare3");
        }
    }

    public string Spare4
    {
        get => sp4;
        set
        {
            sp4 = value;
            PropertyChange("Spare4");
        }
    }

    /// <summary>
    /// A stored flag set by callers; nothing in this class derives it from the PriceOverride values
    /// of OrderItems.
    /// </summary>
    public bool HasOrderAnyOverrideItem
    {
        get => _hasOrderAnyOverrideItem;
        set
        {
            _hasOrderAnyOverrideItem = value;
            PropertyChange("HasOrderAnyOverrideItem");
        }
    }

    public ObservableCollection<TempOrderItem> OrderItems
    {
        get => orderItems;
        // Replacing the collection raises PropertyChanged for OrderItems so bindings move to the
        // new instance; edits inside the collection rely on its own CollectionChanged event.
        set
        {
            orderItems = value;
            PropertyChange("OrderItems");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged = null;
    public Customers_Contracts RelatedContract
    {
        get => _relatedContract;
        // The flag is set before the event is raised, so handlers already see
        // _isrelatedContractInitialized as true.
        set
        {
            _relatedContract = value;
            _isrelatedContractInitialized = true;
            PropertyChange("RelatedContract");
        }
    }

    /// <summary>
    /// An unconstrained int with no notification; this class gives its values no meaning.
    /// </summary>
    public int Mode { get; set; }

    /// <summary>
    ///     Related Jobs
    /// </summary>
    public List<Activities_Items> RelatedJobs { get; set; }
}
