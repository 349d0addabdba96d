/*
 * Query shapes for change orders: item search by category; document, note and reminder queries
 * keyed by a long ParentID; category search; and item deletion. The document, note and reminder
 * types repeat the fields of their invoice counterparts, and isImage appears only on the documents
 * shape.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class searchChangeOrdersItems
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public long ChangeOrderCatID { get; set; }
        /// <summary>
        /// countCats is nullable and may be left unset, unlike the required ChangeOrderCatID above
        /// it.
        /// </summary>
        public int? countCats { get; set; }

    }
    public class getChangeOrdersDocumentsModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }
    public class getChangeOrdersNotesModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    public class getChangeOrdersRemindersModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    public class searchchangecats
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
    /// <summary>
    /// Carries the whole Change_Orders object alongside the numeric item ID.
    /// </summary>
    public class delChangeOrderItem
    {
        public long changeorderitid { get; set; }
        public Change_Orders change { get; set; }
    }
}
