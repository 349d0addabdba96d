/*
 * Change-notifying model for entering a customer: each settable member except Type stores a
 * private field and raises PropertyChanged through one helper. It holds free-text address data
 * alongside references to a Customers record, a TaxCodes entry, a ProfileData user and a
 * customer-type value. Clear resets most of this. RaiseValidationFields re-announces Name and
 * TaxCode so listeners can re-check them without the values changing.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tools;

namespace mibetix.shared.ModelsEx
{
    public class QuickCustomer : INotifyPropertyChanged
    {
        private string code, name, a1, a2, a3, a4, cty, ste, pc, cntry, ph, em;
        /// <summary>
        /// Backing field for CurrentCustomerType; as an enum it holds its zero value until set, and
        /// Clear puts it to None.
        /// </summary>
        private mibetix.shared.ModelsCore.Customers.CustomerTypeEnum cct;
        /// <summary>
        /// Auto-property, so changing it raises no event, and Clear leaves it as it was.
        /// </summary>
        public MYSEntityType Type { get; set; }

        public QuickCustomer()
        {
        }

        /// <summary>
        /// Email is set on its own line first, then the chain runs right to left from Phone back to
        /// Code, so events fire in that order before the type, Customer and TaxCode resets. User
        /// and Type keep their values.
        /// </summary>
        public void Clear()
        {
            Email = null;
            Code = Name = Address1 = Address2 = Address3 = Address4 = City = State = Postcode = Country = Phone = null;
            CurrentCustomerType = mibetix.shared.ModelsCore.Customers.CustomerTypeEnum.None;
            Customer = null;
            TaxCode = null;

        }

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                PropertyChange("Code");
            }
        }
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises change events for Name and TaxCode without changing either, so a listener can
        /// re-run checks such as the Required rule on Name on demand.
        /// </summary>
        public void RaiseValidationFields()
        {
            PropertyChange("Name");
            PropertyChange("TaxCode");
        }

        [Required(ErrorMessage = "Name is Required")]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                PropertyChange("Name");
            }
        }

        public string Address1
        {
            get { return a1; }
            set
            {
                a1 = value;
                PropertyChange("Address1");
            }
        }

        private Customers? c;
        /// <summary>
        /// Unlike the asset model, setting Customer here copies nothing into the address members;
        /// they stay independent of the referenced record.
        /// </summary>
        public Customers? Customer
        {
            get { return c; }
            set
            {
                c = value;
                PropertyChange("Customer");
            }
        }
        public string Address2
        {
            get { return a2; }
            set
            {
                a2 = value;
                PropertyChange("Address2");
            }
        }
        public string Address3
        {
            get { return a3; }
            set
            {
                a3 = value;
                PropertyChange("Address3");
            }
        }
        public string Address4
        {
            get { return a4; }
            set
            {
                a4 = value;
                PropertyChange("Address4");
            }
        }

        public string City
        {
            get { return cty; }
            set
            {
                cty = value;
                PropertyChange("City");
            }
        }

        public string State
        {
            get { return ste; }
            set
            {
                ste = value;
                PropertyChange("State");
            }
        }

        public string Postcode
        {
            get { return pc; }
            set
            {
                pc = value;
                PropertyChange("Postcode");
            }
        }

        public string Country
        {
            get { return cntry; }
            set
            {
                cntry = value;
                PropertyChange("Country");
            }
        }

        public string Phone
        {
            get { return ph; }
            set
            {
                ph = value;
                PropertyChange("Phone");
            }
        }

        public string Email
        {
            get { return em; }
            set
            {
                em = value;
                PropertyChange("Email");
            }
        }

        private TaxCodes? _taxCode;
        /// <summary>
        /// Reference to a tax-code record; Clear sets it to null, and RaiseValidationFields
        /// announces it together with Name.
        /// </summary>
        public TaxCodes? TaxCode
        {
            get { return _taxCode; }
            set
            {
                _taxCode = value;
                PropertyChange("TaxCode");
            }
        }

        private ProfileData? _user;
        public ProfileData? User
        {
            get { return _user; }
            set
            {
                _user = value;
                PropertyChange("User");
            }
        }

        public mibetix.shared.ModelsCore.Customers.CustomerTypeEnum CurrentCustomerType
        {
            get { return cct; }
            set
            {
                cct = value;
                PropertyChange("CurrentCustomerType");
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
