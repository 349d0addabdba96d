/*
 * Models one dated day entry of an activity item. It holds the entry's date and times of day,
 * travel and arrival/departure details with coordinates, status flags, signatures and notes. It
 * also has navigations to the parent activity item, a user association, a supplier customer, a
 * to-do item and its mapped tasks. Within this class only the three TimeSpan proxy setters raise
 * PropertyChanged; plain auto-properties raise nothing. Equals compares only date and start/end
 * times, and kanbanNotes builds text from the mapped tasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_Day : INotifyPropertyChanged
{
    public long DayItemId { get; set; }

    public long? ActivityItemId { get; set; }

    public DateOnly? DayItemDate { get; set; }

    public TimeOnly? ArrivalTime { get; set; }

    public TimeOnly? ActualDuration { get; set; }

    public int? Miles { get; set; }

    public int? KM { get; set; }

    public long? ItemAssociationID { get; set; }

    public TimeOnly? StartTime { get; set; }

    public TimeOnly? EndTime { get; set; }

    public TimeOnly? DepartureTime { get; set; }

    public Guid? ERPRef { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public bool? isPosted { get; set; }

    public string Signature { get; set; }

    public Guid? UserID { get; set; }

    public bool? IsReviewed { get; set; }

    public string Notes { get; set; }

    public int? SupplierID { get; set; }

    public string Signature1 { get; set; }

    public string Signature2 { get; set; }

    public TimeOnly? TravelStartTime { get; set; }

    public TimeOnly? TravelEndTime { get; set; }

    public bool? InActive { get; set; }

    public DateTime? ArrivalDate { get; set; }

    public double? ArrivalLong { get; set; }

    public double? ArrivalLat { get; set; }

    public DateTime? DepartDate { get; set; }

    public double? DepartLong { get; set; }

    public double? DepartLat { get; set; }

    public int? ToDoListItemId { get; set; }

    public bool? Complete { get; set; }

    public bool? InProgress { get; set; }

    public bool? NotStarted { get; set; }

    public bool? OnHold { get; set; }

    public string Title { get; set; }

    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Activities_Items_UserAssociations ItemAssociation { get; set; }

    public virtual Customers Supplier { get; set; }

    public virtual ToDoListItems ToDoListItem { get; set; }

    public double travelDuration { get; set; }

    public bool isTempForTeamUsers { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// An overload rather than an override of object.Equals. Two entries match when DayItemDate,
    /// StartTime and EndTime agree, and IDs and all other fields are ignored.
    /// </summary>
    public bool Equals(Activities_Items_Day o)
    {
        if (o == null) return false;
        // Lifted nullable comparison: two nulls count as equal, but a null and a value do not.
        if (DayItemDate == o.DayItemDate && StartTime == o.StartTime && EndTime == o.EndTime) return true;
        return false;
    }

    /// <summary>
    /// Starts as an empty list, so kanbanNotes can iterate a new object without a null check.
    /// </summary>
    public virtual ICollection<Activities_Items_Day_Task_Mapping> Activities_Items_Day_Task_Mapping { get; set; } = new List<Activities_Items_Day_Task_Mapping>();

    /// <summary>
    /// Appends "Name - Description" for each mapped task with no separator between tasks. For
    /// example, (A, d1) and (B, d2) give "A - d1B - d2", and an empty collection gives "". Each
    /// mapping's Task must be loaded, or reading Name throws.
    /// </summary>
    public string kanbanNotes
    {
        get
        {
            string returnedString = "";

            foreach (Activities_Items_Day_Task_Mapping task in this.Activities_Items_Day_Task_Mapping)
            {
                returnedString = returnedString + task.Task.Name + " - ";
                returnedString += task.Task.Description;

            }

            return returnedString;

        }
    }

    #region Strongly Typed TimeSpan proxies — use in the UI instead of raw TimeOnly properties.

    /// <summary>
    /// Setting null clears StartTime. TimeOnly.FromTimeSpan throws for a span that is negative or
    /// 24 hours or more, so 09:30 maps to 09:30 but 25:00 fails. The event names the proxy, not
    /// StartTime.
    /// </summary>
    public TimeSpan? StartTimeDirect
    {
        get => StartTime?.ToTimeSpan();
        set
        {
            StartTime = value.HasValue ? TimeOnly.FromTimeSpan(value.Value) : null;
            OnPropertyChanged(nameof(StartTimeDirect));
        }
    }

    /// <summary>
    /// Same conversion rules as StartTimeDirect, applied to EndTime.
    /// </summary>
    public TimeSpan? EndTimeDirect
    {
        get => EndTime?.ToTimeSpan();
        set
        {
            EndTime = value.HasValue ? TimeOnly.FromTimeSpan(value.Value) : null;
            OnPropertyChanged(nameof(EndTimeDirect));
        }
    }

    /// <summary>
    /// Same conversion rules, applied to DepartureTime and notifying under DepTimeExt.
    /// </summary>
    public TimeSpan? DepTimeExt
    {
        get => DepartureTime?.ToTimeSpan();
        set
        {
            DepartureTime = value.HasValue ? TimeOnly.FromTimeSpan(value.Value) : null;
            OnPropertyChanged(nameof(DepTimeExt));
        }
    }
    #endregion
}
