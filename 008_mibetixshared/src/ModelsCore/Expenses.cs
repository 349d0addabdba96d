/*
 * Records one expense line, optionally tied to an activity item, with its cost, optional quantity
 * and sell price, payment status and date, who added and paid it, and an optional image as bytes.
 * The paid and inactive flags are nullable, so null means unset rather than false.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Expenses
    {
        public long ExpenseID { get; set; }
        public long? ActivityItemID { get; set; }
        public string Description { get; set; }
        public DateTime DateAdded { get; set; }
        public string AddedBy { get; set; }
        public decimal Cost { get; set; }
        public decimal? Quantity { get; set; }
        public string Reference { get; set; }
        public DateTime? DatePaid { get; set; }
        public bool? InActive { get; set; }
        public string Username { get; set; }
        public bool? Paid { get; set; }
        public string PaidBy { get; set; }
        public Guid? UserID { get; set; }
        public byte[] ImageData { get; set; }
        public decimal? Sell { get; set; }
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    }
}
