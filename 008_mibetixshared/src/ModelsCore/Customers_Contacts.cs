/*
 * Contact person belonging to a customer, holding name, postal address, coordinates, several phone
 * and email fields, and navigations to the records that reference the contact. Computed properties
 * build display text: three address formats that differ in which parts they include and how they
 * separate them, a full name from prefix, first name and surname, and the phone number chosen by
 * DefaultPhone. The ...Geocoded setters clear Latitude and Longitude whenever an address part is
 * written through them. Change notices are raised only by SafeInActive, the Firstname2 and
 * Surname2 setters, and UpdateProp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace mibetix.shared.ModelsCore
{
    public class Customers_Contacts : INotifyPropertyChanged
    {
        public bool? isDefaultCustomerContacts;

        public int ContactID { get; set; }
        public int? CustomerID { get; set; }
        public string Prefix { get; set; }
        public string Firstname { get; set; }
        public string Surname { get; set; }
        public int? JobTitleID { get; set; }
        public int? DepartmentID { get; set; }    
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Website { get; set; }
        public string Facebook { get; set; }
        public string Linkedin { get; set; }
        public string Twitter { get; set; }
        public string RSS { get; set; }
        public string SkypeID { get; set; }
        public string SkypeNo { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool Active { get; set; }
        public bool IsPrimary { get; set; }
        public string WorkEmail { get; set; }
        public string PersonalEmail { get; set; }
        public string WorkPhone { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string HomeMobilePhone { get; set; }
        public string WorkFax { get; set; }
        public string HomeFax { get; set; }
        public int? DefaultContactMethod { get; set; }
        public int? RegionID { get; set; }
        public int? Groups { get; set; }
        public string Spare1 { get; set; }
        public string Spare2 { get; set; }
        public string Spare3 { get; set; }
        public string Spare4 { get; set; }
        public string Spare5 { get; set; }
        public string Spare6 { get; set; }
        public string LastupdatedBy { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? DateAdded { get; set; }
        public Guid? ERPContactRef { get; set; }
        public string ContactRef { get; set; }
        public string EmailContactRef { get; set; }
        public bool? InActive { get; set; }
        public Guid? ERPRef { get; set; }
        public DateTime? SpareDate1 { get; set; }
        public DateTime? SpareDate2 { get; set; }
        public DateTime? SpareDatetime1 { get; set; }
        public DateTime? SpareDatetime2 { get; set; }
        public DateTime? SpareTime1 { get; set; }
        public DateTime? SpareTime2 { get; set; }
        public long? SpareNum1 { get; set; }
        public long? SpareNum2 { get; set; }
        public bool? SpareBool1 { get; set; }
        public bool? SpareBool2 { get; set; }
        public bool? SpareBool3 { get; set; }
        public bool? SpareBool4 { get; set; }
        public int? SpareDropDown1 { get; set; }
        public int? SpareDropDown2 { get; set; }
        public int? SpareDropDown3 { get; set; }
        public int? SpareDropDown4 { get; set; }
        public long? SpareNum3 { get; set; }
        public long? SpareNum4 { get; set; }
        /// <summary>
        /// Selects which number DefPhone returns, as the int of a Global.Phones value. Null falls
        /// back to the work phone.
        /// </summary>
        public int? DefaultPhone { get; set; }
        public int? DefaultEmail { get; set; }
        public Guid? QRIdentifier { get; set; }
        public string YourID { get; set; }
        /// <summary>
        /// Unlike the other collection navigations, this one has no initializer, so it is null on a
        /// new instance until assigned.
        /// </summary>
        public virtual ICollection<Activities_Items> Activities_Items { get; set; }
        public virtual ICollection<Activities> ActivitiesContactCrefNavigation { get; set; } = new System.Collections.Generic.List<Activities>();
        public virtual ICollection<Activities> ActivitiesSiteContactCrefNavigation { get; set; } = new System.Collections.Generic.List<Activities>();
        public virtual ICollection<Change_Orders> Change_Orders { get; set; } = new System.Collections.Generic.List<Change_Orders>();
        public virtual Customers Customer { get; set; }
        public virtual ICollection<Documents> Documents { get; set; } = new System.Collections.Generic.List<Documents>();
        public virtual DefaultContactMethods DefaultContactMethodNavigation { get; set; }
        public virtual Departments Department { get; set; }
        public virtual Groups GroupsNavigation { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new System.Collections.Generic.List<HierarchyCompanyLookup>();
        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new System.Collections.Generic.List<HistoryNotes>();
        public virtual Job_Titles JobTitle { get; set; }
        public virtual ICollection<Orders> Orders { get; set; } = new System.Collections.Generic.List<Orders>();
        public virtual Regions Region { get; set; }
        public virtual ICollection<Reminders> Reminders { get; set; } = new System.Collections.Generic.List<Reminders>();
        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new System.Collections.Generic.List<Sales_Invoices>();
        /// <summary>
        /// No plain property raises this event; only SafeInActive, Firstname2, Surname2 and
        /// UpdateProp do.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local so an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //Include Zipcode
        public string FullAddress
        {
            get
            {
                // Each non-empty part, ZipCode and Country included, is followed by ", ", then the
                // trailing space and comma are trimmed. Example: Address1 "1 Road" and ZipCode
                // "AB1" give "1 Road, AB1"; all parts empty give an empty string.
                String AddressString = "";

                AddressString += String.IsNullOrEmpty(PostalName) ? "" : PostalName + ", ";
                AddressString += String.IsNullOrEmpty(Address1) ? "" : Address1 + ", ";
                AddressString += String.IsNullOrEmpty(Address2) ? "" : Address2 + ", ";
                AddressString += String.IsNullOrEmpty(Address3) ? "" : Address3 + ", ";
                AddressString += String.IsNullOrEmpty(Address4) ? "" : Address4 + ", ";
                AddressString += String.IsNullOrEmpty(City) ? "" : City + ", ";
                AddressString += String.IsNullOrEmpty(State) ? "" : State + ", ";
                AddressString += String.IsNullOrEmpty(ZipCode) ? "" : ZipCode + ", ";
                AddressString += String.IsNullOrEmpty(Country) ? "" : Country + ", ";

                return AddressString.Trim().TrimEnd(',');
            }
        }

        public string FullAddressGeo
        {
            get
            {
                // Same join as FullAddress but stopping after State, so neither ZipCode nor
                // Country appears. Address1 "1 Road" and City "Town" give "1 Road, Town".
                String AddressString = "";

                AddressString += String.IsNullOrEmpty(PostalName) ? "" : PostalName + ", ";
                AddressString += String.IsNullOrEmpty(Address1) ? "" : Address1 + ", ";
                AddressString += String.IsNullOrEmpty(Address2) ? "" : Address2 + ", ";
                AddressString += String.IsNullOrEmpty(Address3) ? "" : Address3 + ", ";
                AddressString += String.IsNullOrEmpty(Address4) ? "" : Address4 + ", ";
                AddressString += String.IsNullOrEmpty(City) ? "" : City + ", ";
                AddressString += String.IsNullOrEmpty(State) ? "" : State + ", ";

                return AddressString.Trim().TrimEnd(',');
            }
        }

        public string FullMultiLineAddress
        {
            get
            {
                // Each present part ends with Environment.NewLine except Country, and nothing is
                // trimmed. With Country empty, the text therefore ends in a line break, and all
                // parts empty give an empty string.
                String AddressString = "";

                AddressString += String.IsNullOrEmpty(PostalName) ? "" : PostalName + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(Address1) ? "" : Address1 + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(Address2) ? "" : Address2 + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(Address3) ? "" : Address3 + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(Address4) ? "" : Address4 + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(City) ? "" : City + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(State) ? "" : State + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(ZipCode) ? "" : ZipCode + Environment.NewLine;
                AddressString += String.IsNullOrEmpty(Country) ? "" : Country;

                return AddressString;

            }
        }


        public string ParentCustomerYourID { get; set; }
        public string Fullname
        {
            get
            {
                // Reads the names through Firstname2 and Surname2, which return Firstname and
                // Surname. Prefix gets a trailing space only when non-empty, and an empty first
                // name leaves just the surname. Example: Prefix "Ms", Firstname "A" and Surname
                // "B" give "Ms A B", and with no first name "Ms B".
                return (string.IsNullOrEmpty(Prefix) ? "" : Prefix + " ") + (string.IsNullOrEmpty(Firstname2) ? Surname2 : Firstname2 + " " + Surname2);
            }
        }

        public string Firstname2
        {
            get { return this.Firstname; }
            set
            {
                OnPropertyChanged("Fullname");
            }
        }
   
        public string Surname2
        {
            get { return this.Surname; }
            set
            {
                OnPropertyChanged("Fullname");
            }
        }

        public bool SafeInActive //Customer Contacts Display Deactivated
        {
            // A null InActive reads as false. The setter always stores a non-null value and raises
            // a notice under this property's own name.
            get { return InActive != null && InActive.Value; }
            set
            {
                InActive = value;
                OnPropertyChanged("SafeInActive");
            }
        }

        public string RecentFormatString
        {
            // Follows Fullname, so the same prefix and first-name rules apply.
            get { return Fullname; }
        }

        /// <summary>
        /// Writing any address part through a ...Geocoded property clears both coordinates, so a
        /// pair computed for the old text is not kept. No change notice is raised.
        /// </summary>
        public string Address1Geocoded
        {
            get { return this.Address1; }
            set
            {
                Address1 = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string Address2Geocoded
        {
            get { return this.Address2; }
            set
            {
                Address2 = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string Address3Geocoded
        {
            get { return this.Address3; }
            set
            {
                Address3 = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string Address4Geocoded
        {
            get { return this.Address4; }
            set
            {
                Address4 = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string CityGeocoded
        {
            get { return this.City; }
            set
            {
                City = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string StateGeocoded
        {
            get { return this.State; }
            set
            {
                State = value;
                Longitude = null;
                Latitude = null;
            }
        }
        /// <summary>
        /// Changing the zip code here also clears the coordinates, even though FullAddressGeo
        /// leaves the zip code out.
        /// </summary>
        public string ZipCodeGeocoded
        {
            get { return this.ZipCode; }
            set
            {
                ZipCode = value;
                Longitude = null;
                Latitude = null;
            }
        }
        public string CountryGeocoded
        {
            get { return Country; }
            set
            {
                Country = value;
                Longitude = null;
                Latitude = null;
            }
        }

        public string DefPhone
        {
            get
            {
                // Work, Home, Mobile and HomeMobile each pick the matching number. Null or any
                // other value falls back to WorkPhone, so the result can still be null or empty
                // when that number is unset.
                if (this.DefaultPhone != null)
                {
                    switch (this.DefaultPhone)
                    {
                        case (int)Global.Phones.Work:
                            return this.WorkPhone;
                        case (int)Global.Phones.Home:
                            return this.HomePhone;
                        case (int)Global.Phones.Mobile:
                            return this.MobilePhone;
                        case (int)Global.Phones.HomeMobile:
                            return this.HomeMobilePhone;
                        default:
                            return this.WorkPhone;
                    }

                }
                else
                {
                    return this.WorkPhone;
                }
            }
        }

        /// <summary>
        /// Lets callers raise a change notice under any property name, for example after setting
        /// plain properties that raise none themselves.
        /// </summary>
        public void UpdateProp(string propName)
        {
            OnPropertyChanged(propName);
        }
    }
}
