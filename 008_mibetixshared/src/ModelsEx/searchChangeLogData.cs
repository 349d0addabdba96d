using System;
using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class searchChangeLogData
    {
        public string ParentID { get; set; }

        public DateTime? fromDate { get; set; }

        public DateTime? toDate { get; set; }

        /// <summary>
        /// MaxResults is a plain int, so an unset value arrives as zero.
        /// </summary>
        public int MaxResults { get; set; }

        public string SearchText { get; set; }
        public string objectTypetext { get; set; }
    }
}
