/*
 * Stores, as one record, a profile's choice of which columns a supplier list shows. Each nullable
 * bool stands for one column, and null leaves that choice unset, separate from false.
 * ProfileDataId and the ProfileData collection link the record to profile records. The class holds
 * no logic, so code that reads it decides how unset flags are shown.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace mibetix.shared.ModelsAuthCore
{
   public class ColumnsVisibility_SupplierList
    {
        /// <summary>
        /// [Key] makes ColumnVisibilityId the primary key, and it is the only value-type property
        /// here that can't hold null.
        /// </summary>
        [Key]
        public int ColumnVisibilityId { get; set; }
        /// <summary>
        /// Nullable, so a record can exist without pointing at any profile.
        /// </summary>
        public int? ProfileDataId { get; set; }
        /// <summary>
        /// Every flag has three states (true, false and null), and nothing here sets a default, so
        /// each flag on a new instance starts as null.
        /// </summary>
        public bool? ReferenceColumn { get; set; }
        public bool? NameColumn { get; set; }
        public bool? AddressColumn { get; set; }
        public bool? CityColumn { get; set; }
        public bool? StateColumn { get; set; }
        public bool? PostCodeColumn { get; set; }
        public bool? PhoneColumn { get; set; }
        public bool? EmailColumn { get; set; }
        public bool? CreatedDateColumn { get; set; }
        public bool? ModifiedDateColumn { get; set; }
        public bool? UserColumn { get; set; }
        public bool? FaxColumn { get; set; }
        public bool? TaxIDNumberColumn { get; set; }
        public bool? WebSiteColumn { get; set; }
        public bool? AltPhoneColumn { get; set; }
        public bool? AltFaxColumn { get; set; }
        public bool? AltEmailColumn { get; set; }
        public bool? RegionColumn { get; set; }
        public bool? PurchaseTaxCodeColumn { get; set; }
        public bool? PaymentTermColumn { get; set; }
        public bool? Spare1Column { get; set; }
        public bool? Spare2Column { get; set; }
        public bool? Spare3Column { get; set; }
        public bool? Spare4Column { get; set; }
        public bool? Spare5Column { get; set; }
        /// <summary>
        /// This flag sits among the numbered spare flags, and this list has no Spare6Column, unlike
        /// the users list.
        /// </summary>
        public bool? JobNotesColumn { get; set; }
        public bool? Spare7Column { get; set; }
        public bool? Spare8Column { get; set; }
        public bool? Spare9Column { get; set; }
        public bool? Spare10Column { get; set; }
        /// <summary>
        /// This flag lacks the Column suffix the others share, so code that refers to it must use
        /// this exact name.
        /// </summary>
        public bool? ERPSupplierNO { get; set; }
        public bool? SpareDate1Column { get; set; }
        public bool? SpareDate2Column { get; set; }
        public bool? SpareTime1Column { get; set; }
        public bool? SpareTime2Column { get; set; }
        public bool? SpareDateTime1Column { get; set; }
        public bool? SpareDateTime2Column { get; set; }
        public bool? SpareSelection1Column { get; set; }
        public bool? SpareSelection2Column { get; set; }
        public bool? SpareSelection3Column { get; set; }
        public bool? SpareSelection4Column { get; set; }
        public bool? SpareNum1Column { get; set; }
        public bool? SpareNum2Column { get; set; }
        public bool? SpareNum3Column { get; set; }
        public bool? SpareNum4Column { get; set; }
        public bool? SpareBool1Column { get; set; }
        public bool? SpareBool2Column { get; set; }
        public bool? SpareBool3Column { get; set; }
        public bool? SpareBool4Column { get; set; }

        /// <summary>
        /// Starts as an empty List, so a new instance can be iterated or added to without a null
        /// check.
        /// </summary>
        public virtual ICollection<ProfileData> ProfileData { get; set; } = new List<ProfileData>();

    }


}
