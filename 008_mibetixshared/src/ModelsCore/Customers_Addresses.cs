/*
 * Address row that can belong to a customer, supplier or site, carrying coordinates and
 * navigations to related activity items, assets and service dates. The ...Geocoded properties wrap
 * the plain address fields and clear Latitude and Longitude on every write. An edit made through
 * them therefore drops coordinates that may no longer match, while writes to the plain fields keep
 * the old pair. FullAddress builds a fixed-slot one-line summary. Change notices come only through
 * UpdateProp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
    public class Customers_Addresses : INotifyPropertyChanged
    {
        public int AddressID { get; set; }
        public string PostalName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int? CustomerID { get; set; }
        public int? SupplierID { get; set; }
        public Guid? ERPDeliveryAddressRef { get; set; }
        public bool? InActive { get; set; }
        public string ERPAddressNumber { get; set; }
        public int? SiteID { get; set; }
        public bool? IsDefault { get; set; }
        public string PhoneExt { get; set; }
        public string Phone { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// The collection navigations start as empty lists, so a new address can be enumerated or
        /// added to without a null check. Customer and Site are both typed as Customers and start
        /// null.
        /// </summary>
        public virtual ICollection<Activities_Items> Activities_Items { get; set; } = new System.Collections.Generic.List<Activities_Items>();
        public virtual ICollection<Assets> Assets { get; set; } = new System.Collections.Generic.List<Assets>();
        public virtual Customers Customer { get; set; }
        public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; } = new System.Collections.Generic.List<Customers_ServiceDates>();
        public virtual Customers Site { get; set; }


        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lets outside code raise a change notice for any property name.
        /// </summary>
        public void UpdateProp(string propName)
        {
            OnPropertyChanged(propName);
        }
               
        public string Address1Geocoded
        {
            get { return this.Address1; }
            // Both coordinates are cleared on every write, even when the value is unchanged, so a
            // pair from the old address cannot survive an edit. No change notice is raised here.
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

        public string FullAddress
        {
            get 
            { 
                // A null IsDefault counts as not default.
                if ( IsDefault != null && IsDefault.Value == true)
                {
                    // Slots are fixed, so empty fields still leave their separators. ZipCode
                    // "AB1", Address1 "1 Road", no Address2, City "Town" and Country "X" give
                    // "AB1, 1 Road, , Town, X". PostalName, Address3, Address4 and State are left
                    // out, and a default row gains a trailing ", Default".
                    return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", this.ZipCode, this.Address1, this.Address2, this.City, this.Country, "Default");
                }
                else
                {
                    return string.Format("{0}, {1}, {2}, {3}, {4}", this.ZipCode, this.Address1, this.Address2, this.City, this.Country);
                }
            }
        }

    }
}
