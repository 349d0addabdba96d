/*
 * One scheduled service entry for a customer: the schedule date, details and status flags, plus
 * optional links to an activity item, contract, tracked asset field, template, service type, sales
 * person and address. It also holds child collections of assets, items, parts, reminders and to-do
 * items. It implements INotifyPropertyChanged, but no member in this class calls
 * OnPropertyChanged, so setting any property here raises no event.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class Customers_ServiceDates : INotifyPropertyChanged
{
    public Customers_ServiceDates() 
    {
        
    }
    public long CustomerScheduleID { get; set; }

    public DateTime ScheduleDate { get; set; }

    /// <summary>
    /// CustomerID and ClientID both refer to Customers, through the separate Customer and Client
    /// references.
    /// </summary>
    public int? CustomerID { get; set; }

    public string Details { get; set; }

    public bool Scheduled { get; set; }

    public long? ActivityItemID { get; set; }

    public DateTime? ProposedDuration { get; set; }

    public int? ActivityItemTypeID { get; set; }
    public string ServiceName { get; set; }

    public bool? InActive { get; set; }

    public DateTime? DateAdded { get; set; }

    public string AddedBy { get; set; }

    public int? ClientID { get; set; }

    public bool? IsLastDate { get; set; }

    public DateTime? RenewalDate { get; set; }

    public int? TrackingType { get; set; }

    /// <summary>
    /// Nullable, so a service date may stand alone or belong to a contract; Customers_Contracts
    /// lists its service dates through Customers_ServiceDates.
    /// </summary>
    public long? ContractID { get; set; }

    public long? AssetsTrackedFieldsID { get; set; }

    public int? AppearDaysBefore { get; set; }

    public DateTime? TriggerDate { get; set; }

    public bool? IsConditionsMet { get; set; }

    public int? ServiceDateTemplateID { get; set; }

    public string DropboxLink1 { get; set; }

    public string DropboxLink2 { get; set; }

    public string DropboxLink3 { get; set; }

    public string DropboxLink4 { get; set; }

    public int? ServiceTypeID { get; set; }

    /// <summary>
    /// The user ID and the user name are stored side by side, and nothing here keeps them matched.
    /// </summary>
    public Guid? SalesPersonUserID { get; set; }

    public string SalesPersonUserName { get; set; }
    public int? CustomerAddressId { get; set; }

    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */

    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Activities_Items_Types ActivityItemType { get; set; }

    public virtual Assets_TrackedFields AssetsTrackedFields { get; set; }

    public virtual Customers Client { get; set; }

    public virtual Customers_Contracts Contract { get; set; }

    public virtual Customers Customer { get; set; }

    public virtual Customers_Addresses CustomerAddress { get; set; }
    public virtual Assets_Templates ServiceDateTemplate { get; set; }

    public virtual ServiceDates_Types ServiceType { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// Protected and virtual, so only this class or a subclass can raise the event.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Each collection starts empty rather than null.
    /// </summary>
    public virtual ICollection<Customers_ServiceDates_Assets> Customers_ServiceDates_Assets { get; set; } = new List<Customers_ServiceDates_Assets>();

    public virtual ICollection<Customers_ServiceDates_Items> Customers_ServiceDates_Items { get; set; } = new List<Customers_ServiceDates_Items>();

    public virtual ICollection<Customers_ServiceDates_Parts> Customers_ServiceDates_Parts { get; set; } = new List<Customers_ServiceDates_Parts>();

    public virtual ICollection<Reminders> Reminders { get; set; } = new List<Reminders>();

    public virtual ICollection<ToDoListItems> ToDoListItems { get; set; } = new List<ToDoListItems>();
}
