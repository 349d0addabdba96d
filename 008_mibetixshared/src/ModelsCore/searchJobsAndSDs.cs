/*
 * Filter set and paged result for job searches. searchJobsAndSDs carries text, project, type,
 * status, skill and region filters, along with several date ranges. searchJobsAndSDsRet returns a
 * list of JobSimplified together with pageN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public class searchJobsAndSDsRet
    {
        public List<JobSimplified> jobsList { get; set; }
        public long pageN { get; set; }
    }

    public class searchJobsAndSDs
    {
        public string searchText { get; set; }
        public bool isWithoutContractsFilter { get; set; }
        public bool enableHasContract { get; set; }
        public int searchMode { get; set; }
        public string letterNumFilter { get; set; }
        /// <summary>
        /// Three separate optional ranges follow: from/to, createdDateFrom/createdDateTo and
        /// fromCompleted/toCompleted. Any bound may be null.
        /// </summary>
        public DateTime? from { get; set; }
        public DateTime? to { get; set; }
        public DateTime? createdDateFrom { get; set; }
        public DateTime? createdDateTo { get; set; }
        public DateTime? fromCompleted { get; set; }
        public DateTime? toCompleted { get; set; }
        public int MaxResults { get; set; }
        public bool showTotals { get; set; }
        public Guid? userID { get; set; }
        public HierarchyDefinitions hds { get; set; }
        public List<Projects>? projects { get; set; }
        public List<Activities_Items_Types>? actitemtypes { get; set; }
        public List<Activities_Items_Status>? actitemstatus { get; set; }
        public List<Users_Skillsets>? userSkills { get; set; }
        /// <summary>
        /// Two separate region lists, regions1 and regions2, each of which may be null.
        /// </summary>
        public List<Regions>? regions1 { get; set; }
        public List<Regions>? regions2 { get; set; }
        /// <summary>
        /// Optional list of job IDs passed as long values.
        /// </summary>
        public List<long>? deletedJobIDS { get; set; }
        public string workToBeDone { get; set; }
        public string workCompleted { get; set; }
        public bool isRecents { get; set; }
        public int? pageNumber { get; set; }
    }
}
