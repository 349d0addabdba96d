/*
 * Records one contractor lead: contact and address text, optional country, logo bytes,
 * coordinates, call and request flags, and group links.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class ContractorLeads
    {
        public long ContractorLeadID { get; set; }
        public string CompanyName { get; set; } = null!;
        public string Email { get; set; } = null!;
        public string WorkPhone { get; set; } = null!;
        public string MobilePhone { get; set; } = null!;
        public string Address1 { get; set; } = null!;
        public string Address2 { get; set; } = null!;
        public string City { get; set; } = null!;
        public string State { get; set; } = null!;
        public string ZipCode { get; set; } = null!;
        public long? CountryID { get; set; }
        /// <summary>
        /// Null means no logo; the bytes are held as given, with no size or format check.
        /// </summary>
        public byte[]? Logo { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? LastModified { get; set; }
        public bool? Called { get; set; }
        public bool? ReceivedRequest { get; set; }
        /// <summary>
        /// Latitude and longitude are separate nullable doubles, so a lead can have one without the
        /// other.
        /// </summary>
        public double? latitude { get; set; }
        public double? longitude { get; set; }

        public virtual ICollection<ContractorLeads_GroupsCat> ContractorLeads_GroupsCat { get; set; } = new List<ContractorLeads_GroupsCat>();
    }
}
