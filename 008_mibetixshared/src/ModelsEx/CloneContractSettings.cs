/*
 * Holds nine boolean options, each named for a part of a contract to copy when cloning. Every
 * setter stores the value and then raises PropertyChanged with that property's name, so bound
 * views refresh. The event is raised even when the new value equals the old one. CloneContractType
 * starts false, while the other eight start true, so a fresh instance copies everything except
 * that one part until a caller changes it.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class CloneContractSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Left at the default false, unlike every other flag here, so this option stays off unless
        /// a caller turns it on.
        /// </summary>
        private bool cloneContractType;
        public bool CloneContractType
        {
            get => cloneContractType;
            set
            {
                cloneContractType = value;
                OnPropertyChanged(nameof(CloneContractType));
            }
        }
        /// <summary>
        /// Initialised to true, as are the seven flags below it.
        /// </summary>
        private bool cloneJobType = true;
        public bool CloneJobType
        {
            get => cloneJobType;
            set
            {
                cloneJobType = value;
                OnPropertyChanged(nameof(CloneJobType));
            }
        }
        private bool cloneDiscounts = true;
        public bool CloneDiscounts
        {
            get => cloneDiscounts;
            set
            {
                cloneDiscounts = value;
                OnPropertyChanged(nameof(CloneDiscounts));
            }
        }
        private bool cloneBilling = true;
        public bool CloneBilling
        {
            get => cloneBilling;
            set
            {
                cloneBilling = value;
                OnPropertyChanged(nameof(CloneBilling));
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
        private bool cloneAssets = true;
        public bool CloneAssets
        {
            get => cloneAssets;
            set
            {
                cloneAssets = value;
                OnPropertyChanged(nameof(CloneAssets));
            }
        }
        private bool cloneCriteria = true;
        public bool CloneCriteria
        {
            get => cloneCriteria;
            set
            {
                cloneCriteria = value;
                OnPropertyChanged(nameof(CloneCriteria));
            }
        }
        private bool cloneNominals = true;
        public bool CloneNominals
        {
            get => cloneNominals;
            set
            {
                cloneNominals = value;
                OnPropertyChanged(nameof(CloneNominals));
            }
        }
        private bool cloneItems = true;
        public bool CloneItems
        {
            get => cloneItems;
            set
            {
                cloneItems = value;
                OnPropertyChanged(nameof(CloneItems));
            }
        }
        /// <summary>
        /// The null-conditional call skips raising when nobody has subscribed. A subclass can
        /// override it to act on every flag change, because all nine setters route through it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raised once per setter call, with the property name from nameof, so renaming a property
        /// keeps the event name in step.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }

}
