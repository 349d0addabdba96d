/*
 * An expense search request and its paged result, plus small shapes for a date range, a list
 * result, a plan page and a signup option.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class expensesGetData
    {
        public string searchText { get; set; }
        public HierarchyDefinitions HierarchyVal { get; set; }
        public int searchMode { get; set; }
        public string letterNumFilter { get; set; }
        /// <summary>
        /// searchMode and MaxResults are plain ints, so unset values read as 0. fromDate, toDate
        /// and pageNumber are nullable.
        /// </summary>
        public int MaxResults { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        /// <summary>
        /// IsPaid is a string rather than a bool, so reading its filter text is left to the reader.
        /// </summary>
        public string IsPaid { get; set; }
        public int? pageNumber { get; set; }
    }

    public class expensesGetDataRet
    {
        public List<Expenses> expns { get; set; }
        /// <summary>
        /// PageN is a long while the request's pageNumber is an int?, so moving a page number
        /// between them needs a cast.
        /// </summary>
        public long PageN { get; set; }
    }

    public class forSageData
    {
        public DateTime from { get; set; }
        public DateTime to { get; set; }
    }

    public class genListRetData
    {
        public bool value { get; set; }
        public string data { get; set; }
    }

    public class getPlanData
    {
        public int pageN { get; set; }
        public long docID { get; set; }
        public bool isDroid { get; set; }
        public bool isIOS { get; set; }
    }

    public class signupTypeData
    {
        public string name { get; set; }
        public string id { get; set; }
    }
}
