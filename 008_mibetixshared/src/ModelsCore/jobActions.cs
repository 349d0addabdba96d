/*
 * Small request shapes for job actions: downloading an asset form by a Guid and a long, creating a
 * job from an optional Activities object, changing status with three flags, and fetching invoice
 * status text.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class downloadJobAssetFormData
    {
        /// <summary>
        /// Despite the plural name, assetIDs holds a single Guid.
        /// </summary>
        public Guid assetIDs { get; set; }
        public long FormIDs { get; set; }
    }

    public class createJobNosaveData
    {
        public Activities? act { get; set; }
    }

    public class changeStatusText {
        public List<Activities_Items>? si { get; set; }
        public bool iscomplete { get; set; }
        public bool isreviewed { get; set; }
        public bool ispencilled { get; set; }
    }

    public class getInvoiceStatustext {
        public JobSimplified item { get; set; }
        public int qvi { get; set; }
    }
}
