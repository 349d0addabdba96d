/*
 * Holds the display state of one calendar day. Most setters raise PropertyChanged with a
 * hard-coded string name. IsAvailable does not raise the event, and Id, day and the four public
 * lists are plain fields with no notification. Changes made to any of those are therefore
 * invisible to bound views until something else triggers a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class Day : INotifyPropertyChanged
    {
        /// <summary>
        /// Public fields, not properties, so assigning them raises no change event.
        /// </summary>
        public int Id;
        public int day;
        private DateTime date;
        private string notes;
        private bool enabled;
        private bool isTargetMonth;
        private bool isToday;
        /// <summary>
        /// Backing field for IsAvailable, whose setter raises no event.
        /// </summary>
        private bool isAvailable;
        private int morningStatus;
        private int afternoonStatus;
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsToday
        {
            get
            {
                return isToday;
            }
            set
            {
                isToday = value;
                // The null check skips raising when nothing is subscribed. The event names are
                // literal strings, so renaming a property also means editing its string.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("IsToday"));
                }
            }
        }
        public int MorningStatus
        {
            get
            {
                return morningStatus;
            }
            set
            {
                morningStatus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("MorningStatus"));
                }
            }
        }
        public int AfternoonStatus
        {
            get
            {
                return afternoonStatus;
            }
            set
            {
                afternoonStatus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("AfternoonStatus"));
                }
            }
        }
        public bool IsTargetMonth
        {
            get
            {
                return isTargetMonth;
            }
            set
            {
                isTargetMonth = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("IsTargetMonth"));
                }
            }
        }
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("Enabled"));
                }
            }
        }
        public string Notes
        {
            get
            {
                return notes;
            }
            set
            {
                notes = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("Notes"));
                }
            }
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,
                        new PropertyChangedEventArgs("Date"));
                }
            }
        }
        /// <summary>
        /// The only property here that stores a value without notifying listeners.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }
            set
            {
                isAvailable = value;
            }
        }
        /// <summary>
        /// Four public lists, each starting empty. Nothing in this class keeps their lengths in
        /// step, so anyone reading them by shared index must fill all four together.
        /// </summary>
        public List<TimeSpan?> GapStarttime = new List<TimeSpan?>();
        public List<TimeSpan?> GapEndtime = new List<TimeSpan?>();
        public List<Guid?> userID = new List<Guid?>();
        public List<bool?> morningoraft = new List<bool?>();
    }
}
