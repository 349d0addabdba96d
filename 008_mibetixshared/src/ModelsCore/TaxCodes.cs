/*
 * A tax code entity with a rate, a reference and sale or purchase flags, plus inverse collections
 * for every row type that points at a tax code. It adds formatted display strings built from
 * reference and value, and change notifications for binding. Only the FireChanges setter and the
 * IsPurchaseTaxCode2 and IsSaleTaxCode2 setters raise PropertyChanged. The plain auto-properties
 * raise nothing when set.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class TaxCodes: INotifyPropertyChanged
{
    public int TaxCodeID { get; set; }

    public bool? active { get; set; }

    public string? reference { get; set; }

    public string? reference2 { get; set; }

    public string? type { get; set; }

    public string? taxationCountry { get; set; }

    public string? taxationLocale { get; set; }

    /// <summary>
    /// A percentage number. The percent formatters below divide it by 100 before applying P, so 20
    /// shows as 20.00 percent in the current culture's layout.
    /// </summary>
    public decimal? value { get; set; }

    public string? valueText { get; set; }

    public bool? primacyIndicator { get; set; }

    public string? orderOfPrecedence { get; set; }

    public Guid? ERPRef { get; set; }

    public DateTime? DateAdded { get; set; }

    public DateTime? LastUpdated { get; set; }

    public string? CreatedBy { get; set; }

    public bool? IsSaleTaxCode { get; set; }

    public bool? IsPurchaseTaxCode { get; set; }

    /// <summary>
    /// Every collection starts empty. Where two collections share an element type and differ only
    /// by suffix, such as CarriageTaxCode and DefaultTaxCode, each holds the rows that point here
    /// through a different one of that type's tax code references.
    /// </summary>
    public virtual ICollection<Activities_Items_FurtherItems> Activities_Items_FurtherItems { get; set; } = new List<Activities_Items_FurtherItems>();

    public virtual ICollection<Activities_Items_Types> Activities_Items_Types { get; set; } = new List<Activities_Items_Types>();

    public virtual ICollection<Assets_Parts_ServiceDates_Items> Assets_Parts_ServiceDates_Items { get; set; } = new List<Assets_Parts_ServiceDates_Items>();

    public virtual ICollection<Assets_PicklistItems> Assets_PicklistItems { get; set; } = new List<Assets_PicklistItems>();

    public virtual ICollection<Assets_ServiceDates_Items> Assets_ServiceDates_Items { get; set; } = new List<Assets_ServiceDates_Items>();

    public virtual ICollection<Assets_Templates_PicklistItems> Assets_Templates_PicklistItems { get; set; } = new List<Assets_Templates_PicklistItems>();

    public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; } = new List<Change_Order_Items>();

    public virtual ICollection<Change_Orders> Change_OrdersCarriageTaxCode { get; set; } = new List<Change_Orders>();

    public virtual ICollection<Change_Orders> Change_OrdersDefaultTaxCode { get; set; } = new List<Change_Orders>();

    public virtual ICollection<Credit_Note_Items> Credit_Note_Items { get; set; } = new List<Credit_Note_Items>();

    public virtual ICollection<Credit_Notes> Credit_NotesCarriageTaxCode { get; set; } = new List<Credit_Notes>();

    public virtual ICollection<Credit_Notes> Credit_NotesDefaultTaxCode { get; set; } = new List<Credit_Notes>();

    public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

    public virtual ICollection<Customers_Contracts_PicklistItems> Customers_Contracts_PicklistItems { get; set; } = new List<Customers_Contracts_PicklistItems>();

    public virtual ICollection<Customers_ServiceDates_Items> Customers_ServiceDates_Items { get; set; } = new List<Customers_ServiceDates_Items>();

    public virtual ICollection<Customers_Templates_Items> Customers_Templates_Items { get; set; } = new List<Customers_Templates_Items>();

    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

    public virtual ICollection<Invoice_Items> Invoice_Items { get; set; } = new List<Invoice_Items>();

    public virtual ICollection<Orders> OrdersCarriageTaxCode { get; set; } = new List<Orders>();

    public virtual ICollection<Orders> OrdersDefaultTaxCode { get; set; } = new List<Orders>();

    public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();

    public virtual ICollection<PurchaseOrders> PurchaseOrdersCarriageTaxCode { get; set; } = new List<PurchaseOrders>();

    public virtual ICollection<PurchaseOrders> PurchaseOrdersDefaultTaxCode { get; set; } = new List<PurchaseOrders>();

    public virtual ICollection<PurchaseOrders_Items> PurchaseOrders_Items { get; set; } = new List<PurchaseOrders_Items>();

    public virtual ICollection<Purchase_Invoice_Items> Purchase_Invoice_Items { get; set; } = new List<Purchase_Invoice_Items>();

    public virtual ICollection<Purchase_Invoices> Purchase_InvoicesCarriageTaxCode { get; set; } = new List<Purchase_Invoices>();

    public virtual ICollection<Purchase_Invoices> Purchase_InvoicesDefaultTaxCode { get; set; } = new List<Purchase_Invoices>();

    public virtual ICollection<Quotes_Items> Quotes_Items { get; set; } = new List<Quotes_Items>();

    public virtual ICollection<Sales_Invoices> Sales_InvoicesCarriageTaxCode { get; set; } = new List<Sales_Invoices>();

    public virtual ICollection<Sales_Invoices> Sales_InvoicesDefaultTaxCode { get; set; } = new List<Sales_Invoices>();

    public virtual ICollection<Stock> StockPurchaseTaxCode { get; set; } = new List<Stock>();

    public virtual ICollection<Stock> StockTaxCodes { get; set; } = new List<Stock>();

    public virtual ICollection<Suppliers> Suppliers { get; set; } = new List<Suppliers>();

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged through a null-conditional call, so nothing happens when there are no
    /// subscribers. Subclasses can override it.
    /// </summary>
    protected virtual  void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Does the same as OnPropertyChanged with an explicit null check. Only FireChanges uses it.
    /// </summary>
    private void NotifyPropertyChanged(string propertyName)
    {

        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The getter always returns an empty string. Setting any value, which is ignored, raises
    /// change events for reference and value only, not for the derived text properties.
    /// </summary>
    public string FireChanges
    {
        get => "";
        set
        {
            NotifyPropertyChanged("reference");
            NotifyPropertyChanged("value");
        }
    }

    /// <summary>
    /// With a rate it gives reference, a dash, and the raw rate rounded to 3 places by
    /// Decimal.Round, with midpoints to even. Reference A with 12.3456 gives A - 12.346, with no
    /// division by 100. A null reference concatenates as empty.
    /// </summary>
    public string ExtendedValueText
    {
        get
        {
            if (value != null)
            {
                return reference + " - " + Decimal.Round((decimal)value, 3);
            }
            else
            {
                // Without a rate it returns reference as is, which may be null despite the string
                // type.
                return reference;
            }
        }
    }

    /// <summary>
    /// Reference A with 17.5 gives A - 17.50 % in invariant layout, because 17.5 / 100 = 0.175 is
    /// formatted with P2. An empty reference still keeps the leading dash.
    /// </summary>
    public string TaxCodeMainData
    {
        get
        {
            if (!value.HasValue)
            {
                return reference;
            }

            return String.Format(reference + " - {0:P2}", value.Value / 100);
        }
    }

    /// <summary>
    /// Three cases. With a rate and an empty reference it returns the percentage alone with P3, so
    /// 5 gives 5.000 %. With both, it puts the reference on one line and a P2 percentage on the
    /// next, using Environment.NewLine. With no rate it returns the reference.
    /// </summary>
    public string FormatTaxCodeValue
    {
        get
        {
            if(value.HasValue == true)
            {
                if(string.IsNullOrEmpty(reference) == true)
                {
                    return String.Format("{0:P3}", value.Value / 100);
                }
                else
                {
                    return String.Format(reference + Environment.NewLine + "{0:P2}", value.Value / 100);
                }
            }
            else
            {
                return reference;
            }
        }
    }

    /// <summary>
    /// Matches FormatTaxCodeValue, but the reference and the P2 percentage share a line joined by a
    /// dash. An empty reference gives only the P3 percentage, with no leading dash, unlike
    /// TaxCodeMainData.
    /// </summary>
    public string FormatTaxCodeValueOneLine
    {
        get
        {
           if(value.HasValue == true)
            {
                if(string.IsNullOrEmpty(reference) == true)
                {
                   return String.Format("{0:P3}", value.Value / 100);
                }
                else
                {
                    return String.Format(reference + " - {0:P2}", value.Value / 100);
                }
            }
        else
            {
                return reference;
            }
        }
    }

    /// <summary>
    /// A bindable wrapper over IsPurchaseTaxCode. Inside the setter, value is the bool? parameter
    /// and not the decimal rate property. Setting true forces IsSaleTaxCode to false because !true
    /// is false. Setting false or null leaves IsSaleTaxCode unchanged.
    /// </summary>
    public bool? IsPurchaseTaxCode2
    {
        get
        {
            return this.IsPurchaseTaxCode;
        }
        set
        {
            this.IsPurchaseTaxCode = value;

            if (value.HasValue == true && value.Value == true)
            {
                this.IsSaleTaxCode = !value;
            }

            // Both wrapper names are raised, so a bound control for the sale flag refreshes after
            // it was cleared here.
            this.OnPropertyChanged("IsPurchaseTaxCode2");
            this.OnPropertyChanged("IsSaleTaxCode2");
        }

    }


    /// <summary>
    /// The mirror of IsPurchaseTaxCode2. Setting true clears IsPurchaseTaxCode, so at most one flag
    /// is set to true through these wrappers. Direct sets on the base properties skip this rule.
    /// </summary>
    public bool? IsSaleTaxCode2
    {
        get
        {
            return this.IsSaleTaxCode;
        }
        set
        {
            this.IsSaleTaxCode = value;

            if (value.HasValue == true && value.Value == true)
            {
                this.IsPurchaseTaxCode = !value;
            }

            this.OnPropertyChanged("IsSaleTaxCode2");
            this.OnPropertyChanged("IsPurchaseTaxCode2");
        }

    }


    public string? ERPTaxCodeNumber { get; set; }

    public string? TaxAgencies { get; set; }
}
