/*
 * Holds one customer contact as a search result: address parts, several phones and emails, audit
 * dates and many spare fields. It also has read-only properties that build display text from those
 * values when they are read. FullAddress joins the non-empty address parts. Fullname joins prefix,
 * first name and surname through the Firstname2 and Surname2 pass-throughs. DefPhone picks a
 * number by the DefaultPhone code, matched against ContactMethodEnum from the imported Customers
 * model. None of the derived properties store anything, so every read recomputes from the current
 * fields.
 */
using static mibetix.shared.ModelsCore.Customers;

namespace mibetix.shared.ModelsEx
{
    public class MiniCustomerContactSearch
    {
        public int ContactID { get; set; }
        public int? CustomerID { get; set; }
        public string? Prefix { get; set; }
        public string? Firstname { get; set; }
        public string? Surname { get; set; }
        public int? JobTitleID { get; set; }
        public int? DepartmentID { get; set; }
        public string? PostalName { get; set; }
        public string? Address1 { get; set; }
        public string? Address2 { get; set; }
        public string? Address3 { get; set; }
        public string? Address4 { get; set; }
        public string? ZipCode { get; set; }
        public string? City { get; set; }
        public string? State { get; set; }
        public string? Country { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool Active { get; set; }
        public bool IsPrimary { get; set; }
        public string? WorkEmail { get; set; }
        public string? PersonalEmail { get; set; }
        public string? WorkPhone { get; set; }
        public string? HomePhone { get; set; }
        public string? MobilePhone { get; set; }
        public string? HomeMobilePhone { get; set; }
        public string? WorkFax { get; set; }
        /// <summary>
        /// DefaultContactMethod is a separate value; DefPhone reads only DefaultPhone.
        /// </summary>
        public int? DefaultContactMethod { get; set; }
        public int? RegionID { get; set; }
        public string? Spare1 { get; set; }
        public string? Spare2 { get; set; }
        public string? Spare3 { get; set; }
        public string? Spare4 { get; set; }
        public string? Spare5 { get; set; }
        public string? Spare6 { get; set; }
        public string? LastupdatedBy { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? DateAdded { get; set; }
        public string? ContactRef { get; set; }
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
        public int? DefaultPhone { get; set; }
        public int? DefaultEmail { get; set; }
        /// <summary>
        /// Each SpareDropDownNv string sits beside the integer SpareDropDownN with the same number;
        /// neither is derived from the other here.
        /// </summary>
        public string? SpareDropDown1v { get; set; }
        public string? SpareDropDown2v { get; set; }
        public string? SpareDropDown3v { get; set; }
        public string? SpareDropDown4v { get; set; }
        public bool? isDefaultCustomerContacts { get; set; }


        /// <summary>
        /// Each non-empty part gets ", " appended, and null or empty parts are skipped. Trim runs
        /// before TrimEnd(',') so that the trailing space is gone and the last comma becomes
        /// removable. Example: PostalName "Acme", Address1 "1 High St", City "Leeds" gives "Acme, 1
        /// High St, Leeds, ", then "Acme, 1 High St, Leeds,", then "Acme, 1 High St, Leeds". With
        /// every part empty the result is "".
        /// </summary>
        public string FullAddress
        {
            get
            {
                return (""
                    + (string.IsNullOrEmpty(PostalName) ? "" : PostalName + ", ")
                    + (string.IsNullOrEmpty(Address1) ? "" : Address1 + ", ")
                    + (string.IsNullOrEmpty(Address2) ? "" : Address2 + ", ")
                    + (string.IsNullOrEmpty(Address3) ? "" : Address3 + ", ")
                    + (string.IsNullOrEmpty(Address4) ? "" : Address4 + ", ")
                    + (string.IsNullOrEmpty(City) ? "" : City + ", ")
                    + (string.IsNullOrEmpty(State) ? "" : State + ", ")
                    + (string.IsNullOrEmpty(ZipCode) ? "" : ZipCode + ", ")
                    + (string.IsNullOrEmpty(Country) ? "" : Country + ", "))
                    .Trim().TrimEnd(',');
            }
        }

        /// <summary>
        /// Reads through to Firstname, and a value written here is discarded, so callers must
        /// assign Firstname to change the name.
        /// </summary>
        public string? Firstname2
        {
            get
            {
                return Firstname;
            }
            set
            {
                // no op, just assignment not supported but needed as blazored is broken
            }

        }
        /// <summary>
        /// Same pass-through for Surname: reads return Surname, and writes are dropped.
        /// </summary>
        public string? Surname2
        {
            get
            {
                return Surname;
            }
            set
            {
                // no op, just assignment not supported but needed as blazored is broken
            }

        }

        /// <summary>
        /// A non-empty Prefix is followed by a space. An empty first name leaves only the surname;
        /// otherwise the result is the first name, a space, then the surname. Example: "Dr", "Ann",
        /// "Lee" gives "Dr Ann Lee", and "Dr", null, "Lee" gives "Dr Lee". A null surname with
        /// first name "Ann" gives "Ann " with a trailing space. Because the expression concatenates
        /// strings, all-null input yields "" rather than null.
        /// </summary>
        public string Fullname
        {
            get
            {
                return
                (string.IsNullOrEmpty(Prefix) ? "" : Prefix + " ") +
                (string.IsNullOrEmpty(Firstname2) ? Surname2 : Firstname2 + " " + Surname2);
            }
        }

        /// <summary>
        /// Matches DefaultPhone against four ContactMethodEnum values and returns the matching
        /// phone field. A null code, or a code matching none of the four, falls through to
        /// WorkPhone. The chosen field may itself be null, and no other number is tried in that
        /// case.
        /// </summary>
        public String? DefPhone
        {
            get
            {
                if (DefaultPhone != null)
                {

                    switch (DefaultPhone)
                    {
                        case (int)ContactMethodEnum.WorkPhone: return WorkPhone;
                        case (int)ContactMethodEnum.HomePhone: return HomePhone;
                        case (int)ContactMethodEnum.MobilePhone: return MobilePhone;
                        case (int)ContactMethodEnum.HomeMobilePhone: return HomeMobilePhone;
                    }
                }
                return WorkPhone;
            }
        }

    }
}
