/*
 * Holds one piece of text for a company with visible and enabled flags and an optional user group.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    public class Companies_GroupVocab
    {
        public long SpecificVocabID { get; set; }
        public long ProfileCompanyID { get; set; }
        public Guid GUID { get; set; }
        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        public string Text { get; set; } = null!;
        public int? UserGroupID { get; set; }

        public virtual Companies ProfileCompany { get; set; } = null!;

        /// <summary>
        /// Nullable to match UserGroupID being int?, whereas ProfileCompany is declared non-null.
        /// </summary>
        public virtual Users_GroupsAuth? UserGroup { get; set; }
    }
}
