/*
 * Request shapes for creating a job or quote with custom fields and estimate selections. There is
 * also a request for cloning a job from a set of optional source objects, IDs and text.
 */
using System;
using System.Collections.Generic;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class createJobQuoteCSData
    {
        public Activities_Items act { get; set; }
        public List<Activities_Items_CustomFieldDetailsNID> customfnid { get; set; }
        public List<QuickEstimateItemSelection> datacq { get; set; }
        public long? orderID { get; set; }
        public int? projectID { get; set; }
    }

    public class createJobCloneData
    {
        public CloneJobQuoteSettings clonejsettings { get; set; }
        public Activities? act { get; set; }
        public Activities_Items? actitem { get; set; }
        public Activities_Items_Types? acttypes { get; set; }
        public Customers? cust { get; set; }
        public Customers? cust2 { get; set; }
        public int? fc { get; set; }
        public int? fc2 { get; set; }
        public int? fc3 { get; set; }
        public int? fc4 { get; set; }
        /// <summary>
        /// isQuote is a required flag, while every other clone input apart from clonejsettings is
        /// nullable.
        /// </summary>
        public bool isQuote { get; set; }
        public Guid? assignedUser { get; set; }
        public string? summary { get; set; }
        public string? details { get; set; }
    }
}
