/*
 * guideMessageData raises PropertyChanged for hasCompleted and show only when a set actually
 * changes the value, so listeners hear of each change once. The public underscore properties hold
 * those values, and writing them directly changes the value with no notification. The other
 * classes are plain shapes: a base64 image file, an industry choice, a group category link, an
 * invoice flag pair and an invoice state string.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx
{
    public class guideMessageData : INotifyPropertyChanged
    {
        public string guideMessage { get; set; }
        public string id { get; set; }
        public string companyIDStr { get; set; }
        public string _hasCompleted { get; set; }

        public string hasCompleted
        {
            get { return _hasCompleted; }
            set
            {
                // Checking first means that assigning the same string raises nothing, and strings
                // are compared here by value.
                if (_hasCompleted != value)
                {
                    _hasCompleted = value;
                    OnPropertyChanged("hasCompleted");
                }
            }
        }

        public string waitflag { get; set; }
        public string tableName { get; set; }
        public bool _show { get; set; }

        public bool show
        {
            get { return _show; }
            set
            {
                if (_show != value)
                {
                    _show = value;
                    OnPropertyChanged("show");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers PropertyChanged is null, so the call is skipped.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class imageFile
    {
        public string base64data { get; set; }
        public string contentType { get; set; }
        public string fileName { get; set; }
    }

    public class industrySelSignupData
    {
        public int indID { get; set; }
        public string industry { get; set; }
        public string Category { get; set; }
    }

    public class insertGroupCats
    {
        public long ProfileCompanyID { get; set; }
        public int GroupID { get; set; }
    }

    public class invoiceComplCanData
    {
        public long a { get; set; }
        public bool isCancelled { get; set; }
    }

    public class invoiceState
    {
        public string state { get; set; }
    }
}
