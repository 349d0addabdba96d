/*
 * Change-notifying model for entering a contact: every settable member stores into a private field
 * and raises PropertyChanged with its own name through one helper. Clear resets all thirteen text
 * members, and Active and IsPrimary return fixed values. Name carries a Required rule that applies
 * only when a validator runs.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsEx
{
    public class QuickContact : INotifyPropertyChanged
    {
        /// <summary>
        /// Prefix is stored in pre and Surname in sname; the other fields match their properties.
        /// </summary>
        private string pre, name, sname, a1, a2, a3, a4, cty, ste, pc, cntry, ph, em;
        public QuickContact()
        {
        }

        /// <summary>
        /// The chained assignment runs right to left, so Email is set first and Prefix last, and
        /// the change events fire in that order; afterwards every text member is null.
        /// </summary>
        public void Clear()
        {
            Prefix = Name =Surname= Address1 = Address2 = Address3 = Address4 = City = State = Postcode = Country = Phone = Email = null;
        }

        public bool Active
        {
            get
            {
                return true;
            }
        }

        public bool IsPrimary
        {
            get { return false; }
        }

        public string Prefix
        {
            get { return pre; }
            set
            {
                pre = value;
                PropertyChange("Prefix");
            }
        }
        /// <summary>
        /// Raises the event whenever a setter runs, with no check that the value changed. The names
        /// are string literals, so a renamed property needs its literal updated or listeners will
        /// miss it.
        /// </summary>
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Required fails for null and, by default, for empty or whitespace-only text, but the
        /// setter never blocks such a value.
        /// </summary>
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

        public string Surname
        {
            get { return sname; }
            set
            {
                sname = value;
                PropertyChange("Surname");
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

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
