/*
 * Represents a department lookup entry with the contacts and hierarchy lookups that reference it.
 * It raises INotifyPropertyChanged notifications so bound views can refresh the Department text.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public class Departments : INotifyPropertyChanged
    {
        public int DepartmentID { get; set; }
        public string Department { get; set; }
        public virtual ICollection<Customers_Contacts> Customers_Contacts { get; set; } = new List<Customers_Contacts>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no subscribers the call
        /// does nothing.
        /// </summary>
        void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Assigning any value, even the same one, fires a change notice for Department rather than
        /// for this property. Reading it always yields an empty string, so it serves only as a
        /// trigger.
        /// </summary>
        public string FireChanges
        {
            get
            {
                return "";
            }
            set
            {
                NotifyPropertyChanged(nameof(Department));
            }
        }
    }
}
