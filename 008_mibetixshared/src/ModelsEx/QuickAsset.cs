/*
 * Change-notifying model for entering an asset; every settable member raises PropertyChanged
 * through one helper, so a bound view sees each edit. Assigning Customer copies that customer's
 * billing postal name and address into the address members. Each of those raises its own change
 * event before the Customer event fires. Clear resets the entry, and Active and IsPrimary are
 * fixed read-only values. Name carries a Required rule that only takes effect when a validator
 * runs over the object.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class QuickAsset : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields: Serial is stored in pre, Details in sname and PostalName in pn, and the
        /// rest match their properties.
        /// </summary>
        private string pre, name, sname, a1, a2, a3, a4, cty, ste, pc, cntry, ph, em, pn;
        public QuickAsset()
        {
        }

        /// <summary>
        /// Sets Customer to null first, which leaves the address alone because SetAddress skips
        /// null, then blanks PostalName and every text member explicitly. The chained assignment
        /// runs right to left, so change events go from Email back to Serial.
        /// </summary>
        public void Clear()
        {
            Customer = null;
            PostalName = null;
            Serial = Name = Details = Address1 = Address2 = Address3 = Address4 = City = State = Postcode = Country = Phone = Email = null;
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

        public string Serial
        {
            get { return pre; }
            set
            {
                pre = value;
                PropertyChange("Serial");
            }
        }
        /// <summary>
        /// Raises the event on every assignment, even when the new value equals the old one. Each
        /// setter passes its own name as a string literal, so renaming a property means updating
        /// that literal as well.
        /// </summary>
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private Customers? c;
        public Customers? Customer
        {
            get { return c; }
            set
            {
                c = value;
                // The copy happens on every non-null assignment and overwrites any address typed
                // by hand; for example, a customer with BillingCity filled in puts that value into
                // City.
                SetAddress(c);
                PropertyChange("Customer");
            }
        }

        /// <summary>
        /// Does nothing for null, so clearing Customer keeps the last copied address; Name,
        /// Details, Serial, Phone and Email are never touched here.
        /// </summary>
        private void SetAddress(Customers? c)
        {
            if (c != null)
            {
                PostalName = c.BillingPostalName;
                Address1 = c.BillingAddress1;
                Address2 = c.BillingAddress2;
                Address3 = c.BillingAddress3;
                Address4 = c.BillingAddress4;
                City = c.BillingCity;
                State = c.BillingState;
                Country = c.BillingCountry;
                Postcode = c.BillingZipCode;

            }
        }

        /// <summary>
        /// RequiredAttribute rejects null and, by default, empty or whitespace-only strings, but
        /// the setter itself accepts any value.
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

        public string Details
        {
            get { return sname; }
            set
            {
                sname = value;
                PropertyChange("Details");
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

        public string PostalName
        {
            get { return pn; }
            set
            {
                pn = value;
                PropertyChange("PostalName");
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
