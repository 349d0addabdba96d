/*
 * Requests for creating a contact from ProfileData under an optional parent, cloning a contact
 * with a timestamp, and creating several contacts in one call.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class createNewContactsData
    {
        public ProfileData profileData { get; set; }
        public int? parentID { get; set; }
    }

    public class cloneContactsData
    {
        public DateTime now { get; set; }
        public Customers_Contacts? c { get; set; }
        public MiniCustomerContactSearch? cc { get; set; }
    }

    public class builkCreateContactsData {
        public List<Customers_Contacts> cl { get; set; }
    }
}
