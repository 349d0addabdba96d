/*
 * Holds one dropdown entry (ID, optional parent, value and name) and lets callers raise a change
 * notice for Value through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public class SpareDropdownValues : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public long SpareDropdownValueID { get; set; }

        public int? ParentID { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }

        public string FireChanges
        {
            get { return ""; }
            // Any assignment, even null, is discarded and only raises PropertyChanged for "Value";
            // the auto-properties never raise it themselves.
            set
            {
                NotifyPropertyChanged("Value");
            }
        }
    }
}
