/*
 * Keeps a profile's choice of which columns the users management list shows or hides, one nullable
 * bool per column. Null is kept apart from false, and no defaults are set. ProfileDataId and the
 * ProfileData collection tie the record to profile records. The class has no behaviour of its own.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Tabel for users list columns visibilty. this table constains fileds related to users management columns that needs to display or hide
    /// </summary>
    public class ColumnsVisibility_UsersList
    {
        /// <summary>
        /// [Key] marks this as the primary key and is the only non-nullable value-type property.
        /// </summary>
        [Key]
        public int ColumnVisibilityId { get; set; }
        /// <summary>
        /// May be null, so a record need not belong to a profile.
        /// </summary>
        public int? ProfileDataId { get; set; }
        /// <summary>
        /// Each flag starts as null on a new instance, and readers must choose what an unset flag
        /// means.
        /// </summary>
        public bool? UserNameColumn { get; set; }
        public bool? FullNameColumn { get; set; }
        public bool? FullAddressColumn { get; set; }
        public bool? WorkPhoneColumn { get; set; }
        public bool? WorkMobileColumn { get; set; }
        public bool? UserTypeColumn { get; set; }
        public bool? UserTeamNameColumn { get; set; }
        public bool? IsTeamLeaderColumn { get; set; }
        public bool? HierarchyColumn { get; set; }

        public bool? EmailColumn { get; set; }

        public bool? SpareDate1Column { get; set; }
        public bool? SpareDate2Column { get; set; }


        public bool? SpareTime1Column { get; set; }

        public bool? SpareTime2Column { get; set; }

        public bool? SpareNumeric1Column { get; set; }
        public bool? SpareNumeric2Column { get; set; }
        public bool? SpareNumeric3Column { get; set; }
        public bool? SpareNumeric4Column { get; set; }

        public bool? SpareDropdown1Column { get; set; }
        public bool? SpareDropdown2Column { get; set; }
        public bool? SpareDropdown3Column { get; set; }
        public bool? SpareDropdown4Column { get; set; }


        public bool? Spare1Column { get; set; }
        public bool? Spare2Column { get; set; }
        public bool? Spare3Column { get; set; }
        public bool? Spare4Column { get; set; }
        public bool? Spare5Column { get; set; }
        public bool? Spare6Column { get; set; }
        public bool? ModifiedDateColumn { get; set; }
        public bool? CreatedDateColumn { get; set; }

        public bool? IsLockedOutColumn { get; set; }
        public bool? IsApprovedColumn { get; set; }

        /// <summary>
        /// Initialised to an empty List, so adding or looping works on a new instance without a
        /// null check.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();

    }
}
