/*
 * Holds one line of a goods return: description, returned and received quantities, free-text
 * details and the purchase-order item it came from. Each setter stores the value as given, with no
 * range check or rounding, and raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class TempGReturnedNItem : INotifyPropertyChanged
    {
        private string description;
        private decimal returned;
        private decimal received;
        private string details;
        public string Description
        {
            get
            { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// Not capped by Received; the owning note only checks whether it is above zero.
        /// </summary>
        public decimal Returned
        {
            get
            { return returned; }
            set
            {
                returned = value;
                OnPropertyChanged("Returned");
            }
        }
        public decimal Received
        {
            get
            { return received; }
            set
            {
                received = value;
                OnPropertyChanged("Received");
            }
        }
        public string Details
        {
            get
            { return details; }
            set
            {
                details = value;
                OnPropertyChanged("Details");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Plain auto-property; setting it raises no change event.
        /// </summary>
        public ModelsCore.PurchaseOrders_Items OriginalItem { get; set; }
    }
}
