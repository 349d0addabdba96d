/*
 * Region with an id and a name, linked to collections of customers, contacts, suppliers and
 * HierarchyCompanyLookup rows. It raises change notification only when FireChanges is set.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class Regions : INotifyPropertyChanged
{
    public int RegionID { get; set; }
    public string Name { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void NotifyPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Reading this always gives an empty string. Assigning any value raises PropertyChanged for
    /// "Name", which lets a caller refresh Name bindings, since setting Name itself raises nothing.
    /// </summary>
    public string FireChanges
    {
        get
        {
            return "";
        }
        set
        {
            NotifyPropertyChanged("Name");
        }
    }

    public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();
    public virtual ICollection<Customers_Contacts> Customers_Contacts { get; set; } = new List<Customers_Contacts>();
    public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    public virtual ICollection<Suppliers> Suppliers { get; set; } = new List<Suppliers>();
}
