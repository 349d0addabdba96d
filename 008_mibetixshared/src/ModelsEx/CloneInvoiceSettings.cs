/*
 * Holds three boolean options for cloning an invoice. Each setter stores its value and raises
 * PropertyChanged under the property's own name. CloneDates starts false, while CloneOrderItems
 * and CloneDetails start true.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class CloneInvoiceSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false, so dates are off unless a caller sets this.
        /// </summary>
        private bool cloneDates;
        public bool CloneDates
        {
            get => cloneDates;
            set
            {
                cloneDates = value;
                OnPropertyChanged(nameof(CloneDates));
            }
        }

        /// <summary>
        /// The field is cloneItems, but the event name is "CloneOrderItems", so listeners must
        /// match that name.
        /// </summary>
        private bool cloneItems = true;
        public bool CloneOrderItems
        {
            get => cloneItems;
            set
            {
                cloneItems = value;
                OnPropertyChanged(nameof(CloneOrderItems));
            }
        }

        private bool cloneDetails = true;
        public bool CloneDetails
        {
            get => cloneDetails;
            set
            {
                cloneDetails = value;
                OnPropertyChanged(nameof(CloneDetails));
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers; subclasses may override it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }


}
