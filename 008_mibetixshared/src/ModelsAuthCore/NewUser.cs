using System;

using System.ComponentModel;
using System.Runtime.Serialization;
using mibetix.shared.Helpers;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Sign-up data for a company user. Every string field starts as empty rather than null, so
    /// bindings and validation see "" until a value is set.
    /// </summary>
    [DataContract]
    public class NewUser : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by every property setter below with the property's own name, including when the
        /// new value equals the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing fields are public, so writing them directly skips the PropertyChanged
        /// notification that the matching property raises.
        /// </summary>
        public long companyID;
        /// <summary>
        /// Copies nothing and does nothing when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string proprtyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(proprtyName));
            }
        } // END
        /// <summary>
        /// The property exposing this field is named isCompanyAdmin with a lower-case first letter,
        /// and that is the name sent in PropertyChanged.
        /// </summary>
        public bool iscompanyAdmin;        
        public string vatNo = "";
        public string workPhone = "";
        public string workMobile = "";
        public string workFax = "";
        public string adminEmail = "";
        public string adminFirstname = "";
        public string adminSurname = "";
        public string adminPassword = "";
        public string address1 = "";
        public string address2 = "";
        public string address3 = "";
        public string address4 = "";
        public string city = "";
        public string state = "";
        public string zipCode = "";
        public string country = "";
        /// <summary>
        /// New users start as engineers unless IsEngineer is cleared.
        /// </summary>
        public bool isengineer = true;
        /// <summary>
        /// Goes through the CompanyID property, so PropertyChanged fires during construction,
        /// before any caller can have attached a handler.
        /// </summary>
        public NewUser(long CompanyID)
        {
            this.CompanyID = CompanyID;
        }
        public long CompanyID
        {
            get { return companyID; }
            set { companyID = value; OnPropertyChanged("CompanyID"); }
        }
        public string WorkPhone
        {
            get { return workPhone; }
            set
            {
                workPhone = value;
                 OnPropertyChanged("WorkPhone");
            }
        }
        public string WorkMobile
        {
            get { return workMobile; }
            set
            {
                workMobile = value;
                 OnPropertyChanged("WorkMobile");
            }
        }
        public string WorkFax
        {
            get { return workFax; }
            set
            {
                workFax = value;
                OnPropertyChanged("WorkFax");
            }
        }

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings by default, so the "" initial
        /// value fails validation until an email is entered.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Email.")]
        [Email(ErrorMessage = "Please provide a valid email address")]
        public string Email
        {
            // Email reads and writes adminEmail, so the notified name differs from the field name.
            get { return adminEmail; }
            set
            {
                adminEmail = value;
                OnPropertyChanged("Email");
            }
        }
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Firstname.")]
        public string Firstname
        {
            get { return adminFirstname; }
            set
            {
                adminFirstname = value;
                OnPropertyChanged("Firstname");
            }
        }
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Surname.")]
        public string Surname
        {
            get { return adminSurname; }
            set
            {
                adminSurname = value;
                OnPropertyChanged("Surname");
            }
        }
        /// <summary>
        /// Password is kept as plain text in adminPassword and is exposed through a public field as
        /// well as this property.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Password.")]
        public string Password
        {
            get { return adminPassword; }
            set
            {
                adminPassword = value;
                OnPropertyChanged("Password");
            }
        }
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                OnPropertyChanged("Address3");
            }
        }
        public string Address4
        {
            get { return address4; }
            set
            {
                address4 = value;
                OnPropertyChanged("Address4");
            }
        }
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                OnPropertyChanged("City");
            }
        }
        public string State
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }
        public string ZipCode
        {
            get { return zipCode; }
            set
            {
                zipCode = value;
                OnPropertyChanged("ZipCode");
            }
        }
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                OnPropertyChanged("Country");
            }
        }
        public bool IsEngineer
        {
            get { return isengineer; }
            set
            {
                isengineer = value;
                OnPropertyChanged("IsEngineer");
            }
        }
        /// <summary>
        /// Lower-case property name differs from the PascalCase style of the others; bindings must
        /// use "isCompanyAdmin" exactly.
        /// </summary>
        public bool isCompanyAdmin
        {
            get { return iscompanyAdmin; }
            set
            {
                iscompanyAdmin = value;
                OnPropertyChanged("isCompanyAdmin");
            }
        }
    }
    /// <summary>
    /// Holds the same sign-up fields as NewUser, plus UserSubscriptionType, in private fields. It
    /// declares PropertyChanged but does not implement INotifyPropertyChanged, so binding code that
    /// looks for the interface will not subscribe.
    /// </summary>
    public class NewUserViewModel
    {
        /// <summary>
        /// These fields are only read by SaveExecute and CancelExecute.
        /// </summary>
        private readonly Action _closeSuccessAction;
        private readonly Action _closeCancelAction;
        private readonly NewUser _newUser;

        private long _companyID;
        private bool _iscompanyAdmin;
        private int _userSubscriptionType;       
        private string _workPhone = string.Empty;
        private string _workMobile = string.Empty;
        private string _workFax = string.Empty;
        private string _adminEmail = string.Empty;
        private string _adminFirstname = string.Empty;
        private string _adminSurname = string.Empty;
        private string _adminPassword = string.Empty;
        private string _address1 = string.Empty;
        private string _address2 = string.Empty;
        private string _address3 = string.Empty;
        private string _address4 = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _zipCode = string.Empty;
        private string _country = string.Empty;
        /// <summary>
        /// Matches NewUser, where new users also default to engineers.
        /// </summary>
        private bool _isengineer = true;

        /// <summary>
        /// closeSuccessAction and closeCancelAction are accepted but not stored, so
        /// _closeSuccessAction and _closeCancelAction remain null.
        /// </summary>
        public NewUserViewModel(long companyId, Action closeSuccessAction = null, Action closeCancelAction = null)
        {
            CompanyID = companyId;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed on another thread between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }        
        public long CompanyID
        {
            get { return _companyID; }
            set
            {
                _companyID = value;
                OnPropertyChanged("CompanyID");
            }
        }
        public string WorkPhone
        {
            get { return _workPhone; }
            set
            {
                _workPhone = value;
                OnPropertyChanged("WorkPhone");
            }
        }
        public string WorkMobile
        {
            get { return _workMobile; }
            set
            {
                _workMobile = value;
                OnPropertyChanged("WorkMobile");
            }
        }
        public string WorkFax
        {
            get { return _workFax; }
            set
            {
                _workFax = value;
                OnPropertyChanged("WorkFax");
            }
        }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Email.")]
        [Email(ErrorMessage = "Please provide a valid email address")]
        public string Email
        {
            get { return _adminEmail; }
            set
            {
                _adminEmail = value;
                OnPropertyChanged("Email");
            }
        }
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Firstname.")]
        public string Firstname
        {
            get { return _adminFirstname; }
            set
            {
                _adminFirstname = value;
                OnPropertyChanged("Firstname");
            }
        }
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Surname.")]
        public string Surname
        {
            get { return _adminSurname; }
            set
            {
                _adminSurname = value;
                OnPropertyChanged("Surname");
            }
        }
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Please specify an Password.")]
        public string Password
        {
            get { return _adminPassword; }
            set
            {
                _adminPassword = value;
                OnPropertyChanged("Password");
            }
        }
        public string Address1
        {
            get { return _address1; }
            set
            {
                _address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return _address2; }
            set
            {
                _address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get { return _address3; }
            set
            {
                _address3 = value;
                OnPropertyChanged("Address3");
            }
        }
        public string Address4
        {
            get { return _address4; }
            set
            {
                _address4 = value;
                OnPropertyChanged("Address4");
            }
        }
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                OnPropertyChanged("City");
            }
        }
        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                _zipCode = value;
                OnPropertyChanged("ZipCode");
            }
        }
        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                OnPropertyChanged("Country");
            }
        }
        public bool IsEngineer
        {
            get { return _isengineer; }
            set
            {
                _isengineer = value;
                OnPropertyChanged("IsEngineer");
            }
        }

        public bool isCompanyAdmin
        {
            get { return _iscompanyAdmin; }
            set
            {
                _iscompanyAdmin = value;
                OnPropertyChanged("isCompanyAdmin");
            }
        }
        /// <summary>
        /// Defaults to 0 until set; no range is enforced here.
        /// </summary>
        public int UserSubscriptionType
        {
            get { return _userSubscriptionType; }
            set
            {
                _userSubscriptionType = value;
                OnPropertyChanged("UserSubscriptionType");
            }
        }
        private void SaveExecute(object obj)
        {
            // Throws NullReferenceException while _closeSuccessAction is null, which the
            // constructor always leaves it.
            _closeSuccessAction();
        }
        private bool CancelCanExecute(object obj)
        {
            return true;
        }
        private void CancelExecute(object obj)
        {
            // Throws NullReferenceException for the same reason, because the constructor never
            // assigns _closeCancelAction.
            _closeCancelAction();
        }
    }
}
