/*
 * Describes a company user's profile: login name, name, postal address, phone numbers, role and
 * account flags, audit dates and user and team IDs. Its stored properties carry validation,
 * binding and display attributes. Three read-only properties derive text from them: a role label,
 * a full name and a single-line address. EntityPropertyNames holds string constants for most of
 * the stored property names.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Company user profile with address, role flags and audit dates. Address2 to Address4 are
    /// optional (null or empty), matching FullAddress, which skips empty lines.
    /// </summary>
    [ComplexType]
    public class CompanyUserData
    {

        /// <summary>
        /// A non-nullable int always has a value, so Required cannot fail for it and 0 is accepted.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "ProfileDataID", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_ProfileDataID")]
        public int ProfileDataID { get; set; }


        /// <summary>
        /// Required rejects null, empty and whitespace-only values, and MaxLength allows up to 300
        /// characters.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "UserName", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_UserName")]
        [MaxLength(300, ErrorMessageResourceName = "CompanyUserData_UserName")]
        public string UserName { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Firstname", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_Firstname")]
        [MaxLength(120, ErrorMessageResourceName = "CompanyUserData_Firstname")]
        public string Firstname { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Surname", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_Surname")]
        [MaxLength(120, ErrorMessageResourceName = "CompanyUserData_Surname")]
        public string Surname { get; set; }


        /// <summary>
        /// Address1 is the only address line that must be filled; MaxLength ignores null, so the
        /// later lines may be left null.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Address1", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_Address1")]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_Address1")]
        public string Address1 { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Address2", AutoGenerateField = true)]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_Address2")]
        public string Address2 { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Address3", AutoGenerateField = true)]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_Address3")]
        public string Address3 { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Address4", AutoGenerateField = true)]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_Address4")]
        public string Address4 { get; set; }


        /// <summary>
        /// City, State, ZipCode and Country are each required and each limited to 128 characters.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "City", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_City")]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_City")]
        public string City { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "State", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_State")]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_State")]
        public string State { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "ZipCode", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_ZipCode")]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_ZipCode")]
        public string ZipCode { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Country", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_Country")]
        [MaxLength(128, ErrorMessageResourceName = "CompanyUserData_Country")]
        public string Country { get; set; }


        /// <summary>
        /// Both phone numbers must be present and no longer than 50 characters.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "WorkPhone", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_WorkPhone")]
        [MaxLength(50, ErrorMessageResourceName = "CompanyUserData_WorkPhone")]
        public string WorkPhone { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "WorkMobile", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CompanyUserData_WorkMobile")]
        [MaxLength(50, ErrorMessageResourceName = "CompanyUserData_WorkMobile")]
        public string WorkMobile { get; set; }


        /// <summary>
        /// These role flags are nullable, and UserType compares them with true, so null counts the
        /// same as false; IsTeamLeader plays no part in UserType.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "isCompanyAdmin", AutoGenerateField = true)]
        public bool? isCompanyAdmin { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsEngineer", AutoGenerateField = true)]
        public bool? IsEngineer { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsTeamLeader", AutoGenerateField = true)]
        public bool? IsTeamLeader { get; set; }


        /// <summary>
        /// IsApproved, IsLockedOut, CreatedDate and ModifiedDate have no constant in
        /// EntityPropertyNames, and nothing in this class sets the two dates.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsApproved", AutoGenerateField = true)]
        public bool? IsApproved { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsLockedOut", AutoGenerateField = true)]
        public bool? IsLockedOut { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "CreatedDate", AutoGenerateField = true)]
        public DateTime? CreatedDate { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "ModifiedDate", AutoGenerateField = true)]
        public DateTime? ModifiedDate { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "UserID", AutoGenerateField = true)]
        public Guid? UserID { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "TeamID", AutoGenerateField = true)]
        public long? TeamID { get; set; }

        /// <summary>
        /// The admin check comes first, so a user with both isCompanyAdmin and IsEngineer true gets
        /// "Default Admin"; with both false or null the result is "Office User".
        /// </summary>
        public string UserType =>
            isCompanyAdmin == true ? "Default Admin" :
            IsEngineer == true ? "Mobile User" : "Office User";


        /// <summary>
        /// Null parts become empty text, so Firstname "A" with Surname null gives "A " with a
        /// trailing space.
        /// </summary>
        public string Fullname => $"{Firstname} {Surname}";

        /// <summary>
        /// Every non-empty part gets ", " appended, so Address1 "1 High St", City "Leeds" and
        /// Country "UK" give "1 High St, Leeds, UK, ". Trim must run first to remove the final
        /// space, because TrimEnd(',') stops at a space. The result is "1 High St, Leeds, UK", and
        /// all-empty parts give "". A line of only spaces is not empty, so it is kept.
        /// </summary>
        public string FullAddress => ($"{""}" +
            $"{(string.IsNullOrEmpty(Address1) ? "" : Address1 + ", ")}" +
            $"{(string.IsNullOrEmpty(Address2) ? "" : Address2 + ", ")}" +
            $"{(string.IsNullOrEmpty(Address3) ? "" : Address3 + ", ")}" +
            $"{(string.IsNullOrEmpty(Address4) ? "" : Address4 + ", ")}" +
            $"{(string.IsNullOrEmpty(City) ? "" : City + ", ")}" +
            $"{(string.IsNullOrEmpty(State) ? "" : State + ", ")}" +
            $"{(string.IsNullOrEmpty(ZipCode) ? "" : ZipCode + ", ")}" +
            $"{(string.IsNullOrEmpty(Country) ? "" : Country + ", ")}")
            .Trim().TrimEnd(',');//Means End charter should be comma "," and not white space " "


        /// <summary>
        /// Each constant's value equals the matching property name, but nothing ties the two
        /// together at compile time, so a renamed property needs its constant edited too; the
        /// derived properties have no constant.
        /// </summary>
        public class EntityPropertyNames
        {
            public const string ProfileDataID = "ProfileDataID";
            public const string UserName = "UserName";
            public const string Firstname = "Firstname";
            public const string Surname = "Surname";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string Address3 = "Address3";
            public const string Address4 = "Address4";
            public const string City = "City";
            public const string State = "State";
            public const string ZipCode = "ZipCode";
            public const string Country = "Country";
            public const string WorkPhone = "WorkPhone";
            public const string WorkMobile = "WorkMobile";
            public const string isCompanyAdmin = "isCompanyAdmin";
            public const string IsEngineer = "IsEngineer";
            public const string IsTeamLeader = "IsTeamLeader";
            public const string UserID = "UserID";
            public const string TeamID = "TeamID";
        }
    }
}
