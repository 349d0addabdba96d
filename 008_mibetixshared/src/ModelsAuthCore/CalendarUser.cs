/*
 * Describes a user for calendar use: position, name, role flags, photo, region, team, contact
 * number, user ID and a start and end time for each weekday's first shift. Each stored property
 * carries data-contract, two-way binding, editing and display attributes, and some also carry
 * length and required checks. Fullname is computed from the two name parts. UserDistanceToJob and
 * NextUserAvailability carry no attributes at all. The nested EntityPropertyNames class repeats
 * the names of the attributed properties as string constants.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// ComplexType tells Entity Framework to map the class as a complex type, stored as part of an
    /// owning entity rather than as its own keyed table; no property here is marked as a key.
    /// </summary>
    [ComplexType]
    public class CalendarUser
    {

        /// <summary>
        /// Longitude and Latitude are separate nullable values, so one can be set while the other
        /// is null, and a missing position is null rather than 0.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Longitude", AutoGenerateField = true)]
        public double? Longitude { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Latitude", AutoGenerateField = true)]
        public double? Latitude { get; set; }


        /// <summary>
        /// Required rejects null, empty and whitespace-only names, and MaxLength counts characters,
        /// so a 120-character name passes and a 121-character name fails.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "FirstName", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CalendarUser_FirstName")]
        [MaxLength(120, ErrorMessageResourceName = "CalendarUser_FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// A null part is formatted as empty text, so FirstName "A" with SurName null gives "A "
        /// with a trailing space, and both null give a single space; having no attributes, it is
        /// skipped by validation and has no constant.
        /// </summary>
        public string Fullname => $"{FirstName} {SurName}";


        /// <summary>
        /// Like the other flags here, this is a nullable bool, so null is a third state besides
        /// true and false.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsonCall", AutoGenerateField = true)]
        public bool? IsonCall { get; set; }



        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "IsTeamLeader", AutoGenerateField = true)]
        public bool? IsTeamLeader { get; set; }


        /// <summary>
        /// The photo is kept as raw bytes with no size limit applied by this class.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Photo", AutoGenerateField = true)]
        public byte[]? Photo { get; set; }


        /// <summary>
        /// An int always holds a value, so Required can never fail here, and 0 passes validation.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "ProfileDataID", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CalendarUser_ProfileDataID")]
        public int ProfileDataID { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "RegionID", AutoGenerateField = true)]
        public int? RegionID { get; set; }


        /// <summary>
        /// The fourteen Shift1 properties form one start and end pair per weekday, each nullable,
        /// and no attribute ties a start to its end or requires the end to come later.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1FriEnd", AutoGenerateField = true)]
        public DateTime? Shift1FriEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1Fristart", AutoGenerateField = true)]
        public DateTime? Shift1Fristart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1MonEnd", AutoGenerateField = true)]
        public DateTime? Shift1MonEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1MonStart", AutoGenerateField = true)]
        public DateTime? Shift1MonStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1SatEnd", AutoGenerateField = true)]
        public DateTime? Shift1SatEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1SatStart", AutoGenerateField = true)]
        public DateTime? Shift1SatStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1SunEnd", AutoGenerateField = true)]
        public DateTime? Shift1SunEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1SunStart", AutoGenerateField = true)]
        public DateTime? Shift1SunStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1ThuEnd", AutoGenerateField = true)]
        public DateTime? Shift1ThuEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1ThuStart", AutoGenerateField = true)]
        public DateTime? Shift1ThuStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1TueEnd", AutoGenerateField = true)]
        public DateTime? Shift1TueEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1TueStart", AutoGenerateField = true)]
        public DateTime? Shift1TueStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1WedEnd", AutoGenerateField = true)]
        public DateTime? Shift1WedEnd { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "Shift1WedStart", AutoGenerateField = true)]
        public DateTime? Shift1WedStart { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "SurName", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CalendarUser_SurName")]
        [MaxLength(120, ErrorMessageResourceName = "CalendarUser_SurName")]
        public string SurName { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "TeamID", AutoGenerateField = true)]
        public long? TeamID { get; set; }


        /// <summary>
        /// The type allows null, but Required still fails validation when the value is null, empty
        /// or whitespace; MaxLength allows up to 300 characters.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "UserName", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CalendarUser_SurName")]
        [MaxLength(300, ErrorMessageResourceName = "CalendarUser_UserName")]
        public string? UserName { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "WorkingHoursEnabled", AutoGenerateField = true)]
        public bool? WorkingHoursEnabled { get; set; }


        /// <summary>
        /// A work mobile must be present and at most 50 characters long.
        /// </summary>
        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "WorkMobile", AutoGenerateField = true)]
        [Required(ErrorMessageResourceName = "CalendarUser_WorkMobile")]
        [MaxLength(50, ErrorMessageResourceName = "CalendarUser_WorkMobile")]
        public string? WorkMobile { get; set; }


        [DataMember]
        [Bindable(true, BindingDirection.TwoWay)]
        [Editable(true)]
        [Display(Name = "UserID", AutoGenerateField = true)]
        public Guid? UserID { get; set; }

        /// <summary>
        /// These two are non-nullable, so until they are set they read as 0 and TimeSpan.Zero,
        /// which cannot be told apart from a real zero distance or zero wait.
        /// </summary>
        public double UserDistanceToJob { get; set; }
        public TimeSpan NextUserAvailability { get; set; }


        /// <summary>
        /// Each constant's value equals the matching property name, but the compiler does not link
        /// them, so renaming a property leaves its constant stale until it is edited by hand; the
        /// 28 constants cover exactly the attributed properties and not Fullname or the two
        /// unattributed values.
        /// </summary>
        public class EntityPropertyNames
        {
            public const string Longitude = "Longitude";
            public const string Latitude = "Latitude";
            public const string FirstName = "FirstName";
            public const string IsonCall = "IsonCall";
            public const string IsTeamLeader = "IsTeamLeader";
            public const string Photo = "Photo";
            public const string ProfileDataID = "ProfileDataID";
            public const string RegionID = "RegionID";
            public const string Shift1FriEnd = "Shift1FriEnd";
            public const string Shift1Fristart = "Shift1Fristart";
            public const string Shift1MonEnd = "Shift1MonEnd";
            public const string Shift1MonStart = "Shift1MonStart";
            public const string Shift1SatEnd = "Shift1SatEnd";
            public const string Shift1SatStart = "Shift1SatStart";
            public const string Shift1SunEnd = "Shift1SunEnd";
            public const string Shift1SunStart = "Shift1SunStart";
            public const string Shift1ThuEnd = "Shift1ThuEnd";
            public const string Shift1ThuStart = "Shift1ThuStart";
            public const string Shift1TueEnd = "Shift1TueEnd";
            public const string Shift1TueStart = "Shift1TueStart";
            public const string Shift1WedEnd = "Shift1WedEnd";
            public const string Shift1WedStart = "Shift1WedStart";
            public const string SurName = "SurName";
            public const string TeamID = "TeamID";
            public const string UserName = "UserName";
            public const string WorkingHoursEnabled = "WorkingHoursEnabled";
            public const string WorkMobile = "WorkMobile";
            public const string UserID = "UserID";
        }
    }
}
