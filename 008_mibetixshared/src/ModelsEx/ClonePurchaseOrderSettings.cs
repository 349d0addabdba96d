/*
 * Holds three yes/no switches for copying a purchase order: dates, order items and details. Each
 * setter stores the value and then raises PropertyChanged with its property's name, so bound views
 * refresh. Dates start off; items and details start on.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class ClonePurchaseOrderSettings : INotifyPropertyChanged
    {
        private bool cloneDates = false;
        private bool cloneItems = true;

        private bool cloneDetails = true;
        
        public bool CloneDates
        {
            get
            {
                return cloneDates;
            }
            set
            {
                cloneDates = value;
                OnPropertyChanged(nameof(CloneDates));
            }
        }
        /// <summary>
        /// The field is cloneItems but the bound name is CloneOrderItems, so bindings must use the
        /// property name.
        /// </summary>
        public bool CloneOrderItems
        {
            get
            {
                return cloneItems;
            }
            set
            {
                cloneItems = value;
                OnPropertyChanged(nameof(CloneOrderItems));
            }
        }
        public bool CloneDetails
        {
            get
            {
                return cloneDetails;
            }
            set
            {
                cloneDetails = value;
                OnPropertyChanged(nameof(CloneDetails));
            }
        }
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null and the call is skipped.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
