/*
 * Describes one named definition within a hierarchy, carrying an account code, a nominal code
 * link, a postal address, contact details, a logo image as raw bytes, map coordinates and a Guid
 * ERP reference. HierarchyID links it to its Hierarchy, and two collections hold the lookup rows
 * and user associations that point back at it.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class HierarchyDefinitions
    {
        public int HierarchyDefinitionID { get; set; }

        public Nullable<int> HierarchyID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string AccountCode { get; set; }

        public Nullable<Int64> NominalCodeID { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string ZipCode { get; set; }

        public string Email { get; set; }

        public string WorkPhone { get; set; }

        public string Website { get; set; }

        /// <summary>
        /// Stored as raw bytes, with no image format recorded alongside.
        /// </summary>
        public byte[] Logo { get; set; }

        public string Fax { get; set; }

        public Nullable<System.DateTime> CreationDate { get; set; }

        public Nullable<DateTime> LastModified { get; set; }

        public Nullable<double> Latitude { get; set; }

        public Nullable<double> Longitude { get; set; }

        public Nullable<Guid> ERPRef { get; set; }

        public virtual Hierarchy Hierarchy { get; set; }
        public virtual NominalCodes NominalCode { get; set; }

        /// <summary>
        /// Both collections start as empty lists, so callers can add to them or enumerate them on a
        /// new instance without a null check.
        /// </summary>
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<HierarchyDefinitions_UserAssociations> HierarchyDefinitions_UserAssociations { get; set; } = new List<HierarchyDefinitions_UserAssociations>();
    }
}
