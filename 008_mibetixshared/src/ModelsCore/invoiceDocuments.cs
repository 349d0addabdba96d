/*
 * Query shapes for listing an invoice's documents, notes and reminders and for searching its
 * categories. Each is keyed by a numeric ParentID and carries a result cap and search text.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Both date bounds are nullable and may be left unset; isImage is the only field that sets
    /// this shape apart from the notes and reminders ones.
    /// </summary>
    public class getInvoicesDocumentsModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
        public bool isImage { get; set; }
    }

    /// <summary>
    /// Same fields as the reminders shape below, kept as a separate type.
    /// </summary>
    public class getInvoicesNotesModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    public class getInvoicesRemindersModel
    {
        public long ParentID { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }

    public class searchinvcats
    {
        public long ParentID { get; set; }
        public int MaxResults { get; set; }
        public string SearchText { get; set; }
    }
}
