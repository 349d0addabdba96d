/*
 * Holds the header of a goods return note: return date, who returned it, an identifier, the
 * supplier's number, five spare text fields and the purchase order it came from, plus an
 * observable list of returned lines. Header setters store the value and raise PropertyChanged so
 * bound views refresh. HasReturnedItems scans the lines to tell whether any quantity is being sent
 * back.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Linq;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class TempGRuturnedNote : INotifyPropertyChanged

    {

        /// <summary>
        /// Nullable so the note can exist before a return date is picked.
        /// </summary>
        private DateTime? dateReturned;
        private string returnedBy;

        private string id;
        private string supplierGRN;
        private string sp1;
        private string sp2;
        private string sp3;
        private string sp4;
        private string sp5;
        /// <summary>
        /// Created once, with no setter on Items. Lines are added to this one instance, so views
        /// bound to it keep receiving its change events.
        /// </summary>
        private ObservableCollection<TempGReturnedNItem> items = new ObservableCollection<TempGReturnedNItem>();
        public DateTime? DateReturned
        {
            get
            { return dateReturned; }
            set
            {
                dateReturned = value;
                OnPropertyChanged("DateReturned");
            }
        }
        public string ReturnedBy
        {
            get
            { return returnedBy; }
            set
            {
                returnedBy = value;
                OnPropertyChanged("ReturnedBy");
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
        public ObservableCollection<TempGReturnedNItem> Items { get => items; }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// An empty list gives false. Otherwise the loop stops at the first line with Returned
        /// above zero: lines returning 0, 0 and 2 give true, and all zero gives false. No event is
        /// raised for this property when lines change.
        /// </summary>
        public bool HasReturnedItems
        {
            get
            {
                if (items.Count < 1)
                {
                    return false;

                }
                else
                {
                    foreach (var item in items)
                    {
                        if (item.Returned > 0)
                            return true;
                    }
                    return false;

                }

            }



        }
        /// <summary>
        /// Plain auto-property; setting it raises no change event.
        /// </summary>
        public PurchaseOrders OriginalPO { get; set; }

    }

}
