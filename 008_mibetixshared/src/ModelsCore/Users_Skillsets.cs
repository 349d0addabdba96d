/*
 * Skillset record holding an ID, a name and two pending flags, plus collections of related
 * activity items, activity-item, asset, asset-type and user mapping rows, and company lookups. The
 * constructor fills every collection with an empty list, so a new instance can be added to or
 * enumerated without a null check.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Users_Skillsets
    {
        /// <summary>
        /// PendingSkillsetUserMapping only stores and returns this field, adding no logic or change
        /// notification of its own.
        /// </summary>
        private bool _pendingSkillsetUserMapping;

        public Users_Skillsets()
        {
            Activities_Items = new List<Activities_Items>();
            Activities_Items_Skillsets_Mapping = new List<Activities_Items_Skillsets_Mapping>();
            Assets_Skillsets_Mapping = new List<Assets_Skillsets_Mapping>();
            Assets_Types_Skillset_Mapping = new List<Assets_Types_Skillset_Mapping>();
            HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            Users_Skillsets_Mapping = new List<Users_Skillsets_Mapping>();
        }

        public int SkillsetID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so it can hold no value, unlike PendingSkillsetUserMapping, which is a plain
        /// bool that defaults to false.
        /// </summary>
        public bool? Pending { get; set; }
        public bool PendingSkillsetUserMapping
        {
            get
            {
                return _pendingSkillsetUserMapping;
            }
            set
            {
                _pendingSkillsetUserMapping = value;
            }
        }

        public virtual ICollection<Activities_Items> Activities_Items { get; set; }
        public virtual ICollection<Activities_Items_Skillsets_Mapping> Activities_Items_Skillsets_Mapping { get; set; }
        public virtual ICollection<Assets_Skillsets_Mapping> Assets_Skillsets_Mapping { get; set; }
        public virtual ICollection<Assets_Types_Skillset_Mapping> Assets_Types_Skillset_Mapping { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
        public virtual ICollection<Users_Skillsets_Mapping> Users_Skillsets_Mapping { get; set; }
    }
}
