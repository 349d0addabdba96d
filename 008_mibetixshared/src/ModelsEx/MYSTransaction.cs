/*
 * Holds one transaction record for data-contract serialization and UI binding: each setter stores
 * its value and raises PropertyChanged with the matching property name, and AmountFormatted
 * derives a display string from Amount.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx
{
    [Serializable]
    [DataContract]
    public class MYSTransaction : INotifyPropertyChanged
    {
        private String accCode = "";
        [DataMember]
        public String Status
        {
            get { return accCode; }
            set { accCode = value; OnPropertyChanged("Status"); }
        }

        private String date = "";
        [DataMember]
        public String Date
        {
            get { return date; }
            set { date = value; OnPropertyChanged("Date"); }
        }
        private String ttype = "";
        [DataMember]
        public String TranType
        {
            get { return ttype; }
            set { ttype = value; OnPropertyChanged("TranType"); }
        }
        private Boolean success = true;
        [DataMember]
        public Boolean Success
        {
            get { return success; }
            set { success = value; OnPropertyChanged("Success"); }
        }
        private String id = "";
        [Key]
        [DataMember]
        public String Id
        {
            get { return id; }
            set { id = value; OnPropertyChanged("Id"); }
        }
        /// <summary>
        /// Defaults to -1 until set; a null here makes AmountFormatted return an empty string.
        /// </summary>
        private Single? number = -1;
        [DataMember]
        public Single? Amount
        {
            get { return number; }
            set { number = value; OnPropertyChanged("Amount"); }
        }
        /// <summary>
        /// Treats Amount as hundredths: 1234 becomes 12.34 and prints as "12.34", and the default
        /// -1 prints as "-0.01". It is left out of serialization and raises no change event of its
        /// own, so bindings are not told when Amount changes it.
        /// </summary>
        [IgnoreDataMember]
        public String AmountFormatted
        {
            get { return number.HasValue ? String.Format("{0:0.00}", ((decimal)number.Value / 100)) : ""; }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String propertyName)
        {
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }
}
