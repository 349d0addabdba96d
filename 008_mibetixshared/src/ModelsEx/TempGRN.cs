/*
 * Holds the header of a goods receipt: receipt date, supplier number, who received it, an
 * identifier, five spare text fields, posting flags and the purchase order it belongs to, plus an
 * observable list of TempGRNItem lines. Header setters store the value and raise PropertyChanged
 * so bound views refresh. The Items collection raises its own events when lines are added or
 * removed. Two read-only checks scan the lines to say whether anything was received.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;


using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempGRN : INotifyPropertyChanged
    {

        /// <summary>
        /// Nullable so a receipt can exist before a date is picked.
        /// </summary>
        private DateTime? dateReceived;
        private string supplierGRN;
        private string receivedBy;
        private string id;
        private string sp1;
        private string sp2;
        private string sp3;
        private string sp4;
        private string sp5;
        private bool isPostedtoERP;
        private string ERPrefID;
        private bool readyToPost;
        /// <summary>
        /// Created once and exposed through a getter with no setter. Callers add or remove lines on
        /// this instance, and views bound to it keep receiving its change events.
        /// </summary>
        private ObservableCollection<TempGRNItem> items = new ObservableCollection<TempGRNItem>();
        public DateTime? DateReceived
        {
            get
            { return dateReceived; }
            set
            {
                dateReceived = value;
                OnPropertyChanged("DateReceived");
            }
        }
        public string SupplierGRNNumber
        {
            get
            { return supplierGRN; }
            set
            {
                supplierGRN = value;
                OnPropertyChanged("SupplierGRNNumber");
            }
        }
        public string ReceivedBy
        {
            get
            { return receivedBy; }
            set
            {
                receivedBy = value;
                OnPropertyChanged("ReceivedBy");
            }
        }
        /// <summary>
        /// Only null yields the placeholder &lt;Auto&gt;. Any set string is returned unchanged, and
        /// setting null again brings the placeholder back.
        /// </summary>
        public string UserDefinedID
        {
            get
            {

                if (id != null)
                {
                    return id;
                }
                else
                { return "<Auto>"; }
            }
            set
            {
                id = value;
                OnPropertyChanged("UserDefinedID");
            }
        }
        public string Spare1
        {
            get
            { return sp1; }
            set
            {
                sp1 = value;
                OnPropertyChanged("Spare1");
            }
        }
        public string Spare2
        {
            get
            { return sp2; }
            set
            {
                sp2 = value;
                OnPropertyChanged("Spare2");
            }
        }
        public string Spare3
        {
            get
            { return sp3; }
            set
            {
                sp3 = value;
                OnPropertyChanged("Spare3");
            }
        }
        public string Spare4
        {
            get
            { return sp4; }
            set
            {
                sp4 = value;
                OnPropertyChanged("Spare4");
            }
        }
        public string Spare5
        {
            get
            { return sp5; }
            set
            {
                sp5 = value;
                OnPropertyChanged("Spare5");
            }
        }
        public bool postedToERP
        {
            get
            { return isPostedtoERP; }
            set
            {
                isPostedtoERP = value;
                OnPropertyChanged("isPostedtoERP");
            }
        }
        public string refID
        {
            get
            { return ERPrefID; }
            set
            {
                ERPrefID = value;
                OnPropertyChanged("ERPRefID");
            }
        }
        public bool redToPost
        {
            get
            { return readyToPost; }
            set
            {
                readyToPost = value;
                OnPropertyChanged("readyToPost");
            }
        }
        public ObservableCollection<TempGRNItem> Items { get => items; }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// An empty list gives false at once. Otherwise the result is true as soon as one line has
        /// ReceivedTraceable above zero, so lines of 0, 3 and 0 give true. No change event is
        /// raised for this property, so views must read it again after lines change.
        /// </summary>
        public bool HasReceivedItemsTraceable
        {
            get
            {
                if (items.Count < 1)
                {
                    return false;
                }
                else
                {
                    return Items.Any(item => item.ReceivedTraceable > 0);
                }
            }

        }
        /// <summary>
        /// Same test through Received. Both properties read one field on TempGRNItem, so this and
        /// HasReceivedItemsTraceable always agree.
        /// </summary>
        public bool HasReceivedItems
        {
            get
            {
                if (items.Count < 1)
                {
                    return false;
                }
                else
                {
                    return Items.Any(item => item.Received > 0);
                }
            }

        }
        /// <summary>
        /// Plain auto-property; setting it raises no change event.
        /// </summary>
        public PurchaseOrders OriginalPO { get; set; }
    }

}
