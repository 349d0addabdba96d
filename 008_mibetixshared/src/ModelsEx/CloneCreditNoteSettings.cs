/*
 * Holds three boolean options for cloning a credit note. Each setter stores its value and raises
 * PropertyChanged under the property's own name. CloneDates starts false, while CloneOrderItems
 * and CloneDetails start true.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class CloneCreditNoteSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false, so dates are not carried over unless a caller asks for them.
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
        /// The backing field is named cloneItems, but the event carries the name "CloneOrderItems",
        /// which is the name listeners must watch for.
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
