/*
 * Holds three switches for copying a purchase invoice, with the same property names, event names
 * and defaults as CloneOrderSettings: dates off, items and details on. Each setter raises
 * PropertyChanged on every assignment.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx;

public class ClonePurchaseInvoiceSettings : INotifyPropertyChanged
{
    private bool cloneDates;
    private bool cloneItems = true;
    private bool cloneDetails = true;

    public bool CloneDates
    {
        get => cloneDates;
        set
        {
            cloneDates = value;
            OnPropertyChanged("CloneDates");
        }
    }

    /// <summary>
    /// Named CloneOrderItems here too, and that is the name the change event reports.
    /// </summary>
    public bool CloneOrderItems
    {
        get => cloneItems;
        set
        {
            cloneItems = value;
            OnPropertyChanged("CloneOrderItems");
        }
    }

    public bool CloneDetails
    {
        get => cloneDetails;
        set
        {
            cloneDetails = value;
            OnPropertyChanged("CloneDetails");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}
