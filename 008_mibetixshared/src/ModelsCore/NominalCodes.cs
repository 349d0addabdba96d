/*
 * Holds one nominal code record and exposes it to bound views through property-change
 * notifications. The plain properties raise no notifications. The two verification wrappers read a
 * null flag as false, stop debit and credit from both being true when both are set, and then
 * announce both wrappers through UpdateCreditDebit. Writing any value to FireChanges announces
 * Code and Name. The related-record collections start empty.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsCore;

public class NominalCodes : INotifyPropertyChanged
{
    public long NominalCodeID { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public bool? Debit { get; set; }
    public bool? Credit { get; set; }
    public DateTime? LastUpdated { get; set; }
    public Guid? ERPRef { get; set; }

    /// <summary>
    /// Null parts concatenate as empty text, so Code "4000" with Name null gives "4000 - ".
    /// </summary>
    public string? RecentFormatString => Code + " - " + Name;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Copies the delegate to a local before invoking, so a handler removed between the null check
    /// and the call cannot cause a null dereference.
    /// </summary>
    protected virtual void OnPropertyChanged(string? propertyName)
    {
        PropertyChangedEventHandler? handler = PropertyChanged;
        handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void NotifyPropertyChanged(string? propertyName)
    {
        if (PropertyChanged is not null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Acts only as a trigger: reading yields an empty string and the assigned value is discarded,
    /// while assigning anything raises change notifications for Code and Name.
    /// </summary>
    public string FireChanges
    {
        get { return ""; }
        set {
            NotifyPropertyChanged("Code");
            NotifyPropertyChanged("Name");
        }
    }

    public bool? CreditWithVerification
    {
        get
        {
            if(Credit==null)
                return false;
            return Credit;
        }
        set
        {
            // Exclusion applies only when both the new value and Debit are non-null: true sets
            // Credit and clears Debit, while false clears only Credit and leaves Debit as it was.
            // For example, with Debit true, assigning true gives Credit true and Debit false; with
            // Debit null, the value is stored as given, null included.
            if (value != null && Debit!=null)               
            { 
                if (value == true)
                {
                    Credit = true;
                    Debit = false;
                }
                else
                {
                    Credit = false;
                }
            }
            else
            {
                Credit = value;
            }

            // Both wrappers are announced because a true assignment can change Debit as well as
            // Credit.
            UpdateCreditDebit();
        }
    }

    public bool? DebitWithVerification
    {
        get
        {
            if (Debit == null)
                return false;
            return Debit;
        }
        set
        {
            // Mirrors the credit setter with the roles swapped: true clears Credit only when
            // Credit is already non-null.
            if (value != null && Credit != null)
            {
                if (value == true)
                {
                    Debit = true;
                    Credit = false;
                }
                else
                {
                    Debit = false;
                }
            }
            else
            {
                Debit = value;
            }

            UpdateCreditDebit();
        }
    }

    /// <summary>
    /// Raises notifications for the wrapper properties only, not for Credit or Debit themselves.
    /// </summary>
    public void UpdateCreditDebit()
    {
        OnPropertyChanged("CreditWithVerification");
        OnPropertyChanged("DebitWithVerification");
    }

    #region Navigation
    /// <summary>
    /// Each collection starts as an empty list, so a new instance can be enumerated or added to
    /// without a null check.
    /// </summary>
    public virtual ICollection<ChangeOrders_Nominals> ChangeOrders_Nominals { get; set; }  = new List<ChangeOrders_Nominals>();
    public virtual ICollection<Change_Order_Items> Change_Order_Items { get; set; }  = new List<Change_Order_Items>();
    public virtual ICollection<Credit_Note_Items> Credit_Note_Items { get; set; }  = new List<Credit_Note_Items>();
    public virtual ICollection<Credit_Notes_Nominals> Credit_Notes_Nominals { get; set; }  = new List<Credit_Notes_Nominals>();
    public virtual ICollection<Customers_Contracts_Nominals> Customers_Contracts_Nominals { get; set; }  = new List<Customers_Contracts_Nominals>();
    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }  = new List<HierarchyCompanyLookup>();
    public virtual ICollection<HierarchyDefinitions> HierarchyDefinitions { get; set; }  = new List<HierarchyDefinitions>();
    public virtual ICollection<Invoice_Items> Invoice_Items { get; set; }  = new List<Invoice_Items>();
    public virtual ICollection<Invoices_Nominals> Invoices_Nominals { get; set; }  = new List<Invoices_Nominals>();
    public virtual ICollection<Orders_Items> Orders_Items { get; set; }  = new List<Orders_Items>();
    public virtual ICollection<Orders_Nominals> Orders_Nominals { get; set; }  = new List<Orders_Nominals>();
    public virtual ICollection<Payroll_References> Payroll_References { get; set; }  = new List<Payroll_References>();
    public virtual ICollection<PurchaseOrders_Nominals> PurchaseOrders_Nominals { get; set; }  = new List<PurchaseOrders_Nominals>();
    public virtual ICollection<Purchase_Invoice_Items> Purchase_Invoice_Items { get; set; }  = new List<Purchase_Invoice_Items>();
    public virtual ICollection<Purchase_Invoices_Nominals> Purchase_Invoices_Nominals { get; set; }  = new List<Purchase_Invoices_Nominals>();
    public virtual ICollection<Received_Payments> Received_Payments { get; set; }  = new List<Received_Payments>();
    public virtual ICollection<Stock> StockNominalCode { get; set; }  = new List<Stock>();
    public virtual ICollection<Stock> StockPurchaseNominalCode { get; set; }  = new List<Stock>();
    #endregion
}
