/*
 * Holds a per-user association with an activity item: the user's ID, email and mobile, a start
 * time, duration, a series of nullable DateTime time fields, and distances in miles and km.
 * IsScheduleRate is the only property that raises PropertyChanged when set; all others are plain
 * auto-properties. RealVisits gives the attached day records sorted by date, then start time,
 * rebuilt from the Activities_Items_Day collection on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsCore
{
    public class Activities_Items_UserAssociations : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsScheduleRate, needed because its setter must raise a notification.
        /// </summary>
        private bool _IsScheduleRate;

        public long ItemAssociationID { get; set; }
        public Guid UserID { get; set; }
        public long ActivityItemID { get; set; }
        public string Name { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? Duration { get; set; }
        public bool? WasOnSite { get; set; }
        public DateTime? Overtime { get; set; }
        public DateTime? Doubletime { get; set; }
        public string UserEmail { get; set; }
        public string AssignedUserMobile { get; set; }
        public DateTime? TravelTime { get; set; }
        public DateTime? BreakTime { get; set; }
        public DateTime? CalloutTime { get; set; }
        public DateTime? MilesTime { get; set; }
        public DateTime? KmTime { get; set; }
        public DateTime? Time1_25 { get; set; }
        public DateTime? Time1_5 { get; set; }
        public DateTime? Time1_75 { get; set; }
        public DateTime? Time2_0 { get; set; }
        public DateTime? Time2_25 { get; set; }
        public DateTime? Time2_5 { get; set; }
        public decimal? Miles { get; set; }
        public decimal? KM { get; set; }


        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips the raise when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsScheduleRate
        {
            get => _IsScheduleRate;
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                _IsScheduleRate = value;
                OnPropertyChanged(nameof(IsScheduleRate));
            }
        }

        /// <summary>
        /// Same-date visits are ordered by StartTime, e.g. two visits on one day at 14:00 and 09:00
        /// come out 09:00 first. Accessing it throws if Activities_Items_Day has been set to null.
        /// </summary>
        public IEnumerable<Activities_Items_Day> RealVisits =>
            this.Activities_Items_Day.OrderBy(x => x.DayItemDate).ThenBy(x => x.StartTime);

        public virtual Activities_Items ActivityItem { get; set; }

        public virtual ICollection<Activities_Items_Day> Activities_Items_Day { get; set; } = new List<Activities_Items_Day>();
        public virtual ICollection<Activities_Items_Timesheet> Activities_Items_Timesheet { get; set; } = new List<Activities_Items_Timesheet>();
    }
}
