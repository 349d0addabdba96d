/*
 * Request and result for the charge and cost update. Both carry an activity item and a timesheet
 * list, and the request adds two message flags and an optional user ID.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class updateChargeCostbyTDataRet
    {
        public Activities_Items act { get; set; }
        public List<Activities_Items_Timesheet> ts { get; set; }
    }

    public class updateChargeCostbyTData
    {
        public Activities_Items act { get; set; }
        public List<Activities_Items_Timesheet> ts { get; set; }
        public bool showMessage { get; set; }
        public bool showErrorMessage { get; set; }
        public Guid? otherUserId { get; set; }
    }
}
