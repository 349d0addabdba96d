/*
 * Holds three switches for copying an order. Dates start off and items and details start on, so a
 * default copy keeps items and details but not dates. Each setter raises PropertyChanged with the
 * public property name on every assignment.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx;

public class CloneOrderSettings : INotifyPropertyChanged
{
    private bool cloneDates;
    /// <summary>
    /// Backs CloneOrderItems; the event carries that property name, not this field's.
    /// </summary>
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
