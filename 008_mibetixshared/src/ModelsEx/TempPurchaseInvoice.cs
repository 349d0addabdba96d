/*
 * Holds a draft purchase invoice as a customer, the linked purchase orders and the invoice lines.
 * Replacing any of the three through its setter raises PropertyChanged. Adding to the
 * PurchaseOrders list raises nothing, while the ObservableCollection of items raises its own
 * CollectionChanged event.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx;

public class TempPurchaseInvoice : INotifyPropertyChanged
{
    /// <summary>
    /// Both collections start empty, so the getters do not return null on a new instance unless a
    /// caller assigns null.
    /// </summary>
    private List<PurchaseOrders> purchaseOrders = new();
    private ObservableCollection<PurchaseOrders_Items> purchaseInvoiceItems = new();
    private Customers c;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public Customers Customer
    {
        get => c;
        set
        {
            c = value;
            OnPropertyChanged("Customer");
        }
    }

    public List<PurchaseOrders> PurchaseOrders
    {
        get => purchaseOrders;
        set
        {
            purchaseOrders = value;
            OnPropertyChanged("PurchaseOrders");
        }
    }

    public ObservableCollection<PurchaseOrders_Items> PurchaseInvoiceItems
    {
        get => purchaseInvoiceItems;
        set
        {
            purchaseInvoiceItems = value;
            OnPropertyChanged("PurchaseInvoiceItems");
        }
    }
}
