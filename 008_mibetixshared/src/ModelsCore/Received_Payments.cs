/*
 * Payment record with an amount, a discount, a posting state and optional links to a customer,
 * sales invoice, project, nominal code and payment type. It also holds credit note and
 * HierarchyCompanyLookup collections, which start empty rather than null. UserDefinedID builds a
 * display id from Reference or PaymentID. Setting UserDefinedID writes Reference and raises
 * PropertyChanged through OnPropertyChanged.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class Received_Payments
{
    public long PaymentID { get; set; }
    public DateTime? Date { get; set; }
    public string Reference { get; set; }
    public long? PaymentTypeID { get; set; }
    public long? NominalCodeID { get; set; }
    public decimal? Amount { get; set; }
    public long? Sales_InvoiceID { get; set; }
    public string Notes { get; set; }
    public Guid? ERPRef { get; set; }
    public DateTime? LastUpdated { get; set; }
    public bool? IsPosted { get; set; }
    public int? CustomerID { get; set; }
    public bool? ReadyToPost { get; set; }
    public decimal? PaymentDiscount { get; set; }
    public int? ProjectID { get; set; }
    public bool? InActive { get; set; }
    public int? percentage { get; set; }

    public virtual Customers Customer { get; set; }
    public virtual ICollection<Credit_Notes> Credit_Notes { get; set; } = new List<Credit_Notes>();
    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    public virtual NominalCodes NominalCode { get; set; }
    public virtual Payment_Types PaymentType { get; set; }
    public virtual Projects Project { get; set; }
    public virtual Sales_Invoices Sales_Invoice { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        // The handler is copied to a local first, so a subscriber removed between the null check
        // and the call cannot cause a null invocation.
        PropertyChangedEventHandler propertyChanged = PropertyChanged;
        if (propertyChanged != null)
        {
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Reference wins when non-empty, so a payment with an empty Reference and PaymentID 42 shows
    /// "42". Only a negative PaymentID gives "New". The setter raises the change under the name
    /// "UserDefinedID", not "Reference".
    /// </summary>
    public string UserDefinedID
    {
        get
        {
            if (!string.IsNullOrEmpty(Reference))
                return Reference;
            else if (PaymentID >= 0)
                return PaymentID.ToString();
            return "New";
        }
        set
        {
            Reference = value;
            OnPropertyChanged("UserDefinedID");
        }
    }

    public bool isEven { get; set; }
}
