/*
 * Holds sixteen yes/no switches for copying a quote, from making a new project through job type,
 * users, assets, parts and charges, custom forms, expenses and timesheet items. Every switch
 * starts true, so all of them are on until a caller turns some off. Each setter stores the value
 * first and then raises PropertyChanged with nameof of the property, so a handler reading it sees
 * the new value. No switch reads or changes another.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class CloneQuoteSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Each field backs one public property below. The properties are declared in a different
        /// order from the fields, so match them by name.
        /// </summary>
        private bool createNewProject = true;
        private bool cloneJobType = true;
        private bool cloneUserStatus = true;
        private bool cloneOrderNumber = true;
        private bool cloneSkillset = true;
        private bool cloneChargeability = true;
        private bool cloneTimeAssignment = true;
        private bool cloneOtherUsers = true;
        private bool cloneDetails = true;
        private bool cloneAssets = true;
        private bool cloneAssetParts = true;
        /// <summary>
        /// Backs ClonePartsCharges. The field and property names differ, so bindings and nameof
        /// must use ClonePartsCharges.
        /// </summary>
        private bool clonePartsandCharges = true;
        private bool cloneCustomForms = true;
        private bool cloneExpenses = true;
        private bool cloneFWItems = true;
        private bool cloneTimesheetItems = true;

        public bool CreateNewProject
        {
            get
            {
                return createNewProject;
            }
            set
            {
                createNewProject = value;
                OnPropertyChanged(nameof(CreateNewProject));
            }
        }
        public bool CloneJobType
        {
            get
            {
                return cloneJobType;
            }
            set
            {
                cloneJobType = value;
                OnPropertyChanged(nameof(CloneJobType));
            }
        }
        public bool CloneUserStatus
        {
            get
            {
                return cloneUserStatus;
            }
            set
            {
                cloneUserStatus = value;
                OnPropertyChanged(nameof(CloneUserStatus));
            }
        }
        public bool CloneOrderNumber
        {
            get
            {
                return cloneOrderNumber;
            }
            set
            {
                cloneOrderNumber = value;
                OnPropertyChanged(nameof(CloneOrderNumber));
            }
        }

        /// <summary>
        /// Setting the same value again still raises PropertyChanged, because no setter compares
        /// the old and new values; a bound view may redraw on every assignment.
        /// </summary>
        public bool CloneSkillset
        {
            get
            {
                return cloneSkillset;
            }
            set
            {
                cloneSkillset = value;
                OnPropertyChanged(nameof(CloneSkillset));
            }
        }
        public bool CloneChargeability
        {
            get
            {
                return cloneChargeability;
            }
            set
            {
                cloneChargeability = value;
                OnPropertyChanged(nameof(CloneChargeability));
            }
        }
        public bool CloneTimeAssignment
        {
            get
            {
                return cloneTimeAssignment;
            }
            set
            {
                cloneTimeAssignment = value;
                OnPropertyChanged(nameof(CloneTimeAssignment));
            }
        }
        /// <summary>
        /// Changing this, like every switch here, touches only its own field; nothing in this class
        /// enforces combinations, such as asset parts without assets.
        /// </summary>
        public bool CloneOtherUsers
        {
            get
            {
                return cloneOtherUsers;
            }
            set
            {
                cloneOtherUsers = value;
                OnPropertyChanged(nameof(CloneOtherUsers));
            }
        }
        /// <summary>
        /// This CloneDetails is separate from ClonePurchaseOrderSettings.CloneDetails; the two
        /// classes share no state.
        /// </summary>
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
        public bool CloneAssets
        {
            get
            {
                return cloneAssets;
            }
            set
            {
                cloneAssets = value;
                OnPropertyChanged(nameof(CloneAssets));
            }
        }

        public bool CloneAssetParts
        {
            get
            {
                return cloneAssetParts;
            }
            set
            {
                cloneAssetParts = value;
                OnPropertyChanged(nameof(CloneAssetParts));
            }
        }
        public bool ClonePartsCharges
        {
            get
            {
                return clonePartsandCharges;
            }
            set
            {
                clonePartsandCharges = value;
                OnPropertyChanged(nameof(ClonePartsCharges));
            }
        }
        public bool CloneFWItems
        {
            get
            {
                return cloneFWItems;
            }
            set
            {
                cloneFWItems = value;
                OnPropertyChanged(nameof(CloneFWItems));
            }
        }

        public bool CloneTimesheetItems
        {
            get
            {
                return cloneTimesheetItems;
            }
            set
            {
                cloneTimesheetItems = value;
                OnPropertyChanged(nameof(CloneTimesheetItems));
            }
        }

        public bool CloneCustomForms
        {
            get
            {
                return cloneCustomForms;
            }
            set
            {
                cloneCustomForms = value;
                OnPropertyChanged(nameof(CloneCustomForms));
            }
        }

        public bool CloneExpenses
        {
            get
            {
                return cloneExpenses;
            }
            set
            {
                cloneExpenses = value;
                OnPropertyChanged(nameof(CloneExpenses));
            }
        }

        /// <summary>
        /// Shared by all sixteen setters. A subclass overriding it must still raise
        /// PropertyChanged, or bound views stop updating.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Null until a handler subscribes, and OnPropertyChanged then skips the call, so settings
        /// can be filled in before any view binds.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

    }
}
