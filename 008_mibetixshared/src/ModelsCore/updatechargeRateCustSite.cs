/*
 * Request and result for the charge-rate update by customer and site. The request carries an
 * activity item, customer, contract and ProfileData, and the result carries an activity item with
 * timesheets.
 */
using System.Collections.Generic;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsCore
{
    public class updatechargeRateCustSiteRet
    {
        public Activities_Items act { get; set; }
        public List<Activities_Items_Timesheet> ts { get; set; }
    }

    public class updatechargeRateCustSite
    {
        public Activities_Items act { get; set; }
        public Customers cust { get; set; }
        public Customers_Contracts contract { get; set; }
        public ProfileData profiled { get; set; }
    }
}
