/*
 * Holds one project record: identity and naming, cost and schedule fields, generic spare columns,
 * audit stamps, links to a parent customer and a status, and collections of related activities,
 * documents, orders, invoices, payments and notes. It implements INotifyPropertyChanged, but only
 * the UserDefinedID setter raises the event; every other setter assigns silently. Three read-only
 * or computed properties at the end derive display text from the stored fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsCore
{
    public class Projects: INotifyPropertyChanged
    {
        public int ProjectID { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// Nullable, so an unknown estimated cost stays distinct from a cost of zero.
        /// </summary>
        public decimal? EstJobCost { get; set; }

        public string Spare1 { get; set; }

        public string Spare2 { get; set; }

        public string Spare3 { get; set; }

        public string Spare4 { get; set; }

        public DateTime? SpateDT1 { get; set; }

        public DateTime? SpareDT2 { get; set; }

        public DateTime? SpareDT3 { get; set; }

        public DateTime? SpareDT4 { get; set; }

        public int? SpareInt1 { get; set; }

        public int? SpareInt2 { get; set; }

        public int? SpareInt3 { get; set; }

        public int? SpareInt4 { get; set; }

        public bool? SpareBool1 { get; set; }

        public bool? SpareBool2 { get; set; }

        public bool? SpareBool3 { get; set; }

        public bool? SpareBool4 { get; set; }

        public int? Priority { get; set; }

        /// <summary>
        /// DateAdded and LastUpdated are non-nullable, so an object that never had them set carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DateAdded { get; set; }

        public string AddedBy { get; set; }

        public DateTime LastUpdated { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public bool? InActive { get; set; }

        public bool? Complete { get; set; }

        public bool? MergeProjOnCompletion { get; set; }

        public DateTime? SpareDate1 { get; set; }

        public DateTime? SpareDate2 { get; set; }

        public DateTime? SpareDatetime1 { get; set; }

        public DateTime? SpareDatetime2 { get; set; }

        public DateTime? SpareTime1 { get; set; }

        public DateTime? SpareTime2 { get; set; }

        public long? SpareNum1 { get; set; }

        public long? SpareNum2 { get; set; }

        public bool? SpareBool11 { get; set; }

        public bool? SpareBool21 { get; set; }

        public bool? SpareBool31 { get; set; }

        public bool? SpareBool41 { get; set; }

        public int? SpareDropDown1 { get; set; }

        public int? SpareDropDown2 { get; set; }

        public int? SpareDropDown3 { get; set; }

        public int? SpareDropDown4 { get; set; }

        public long? SpareNum3 { get; set; }

        public long? SpareNum4 { get; set; }

        /// <summary>
        /// Nullable, so a project may exist without a parent customer.
        /// </summary>
        public int? ParentCustomerId { get; set; }

        public int? StatusId { get; set; }

        public Guid? ERPRef { get; set; }

        public bool? ReadyToPost { get; set; }

        /// <summary>
        /// Each child collection starts as an empty list, so new instances can be added to at once
        /// without a null check, unless a caller later assigns null.
        /// </summary>
        public virtual ICollection<Activities> Activities { get; set; } = new List<Activities>();

        public virtual ICollection<Credit_Notes> Credit_Notes { get; set; } = new List<Credit_Notes>();

        public virtual ICollection<Documents> Documents { get; set; } = new List<Documents>();

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<HistoryNotes> HistoryNotes { get; set; } = new List<HistoryNotes>();

        public virtual ICollection<Orders> Orders { get; set; } = new List<Orders>();

        public virtual ICollection<Received_Payments> Received_Payments { get; set; } = new List<Received_Payments>();

        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new List<Sales_Invoices>();

        public virtual Customers ParentCustomer { get; set; }

        public virtual Statuses Status { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional invoke makes raising the event a no-op when nobody has subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Prefers Alias, then the numeric ID, then "New": Alias "P-7" gives "P-7"; empty Alias
        /// with ProjectID 12 gives "12"; empty Alias with ProjectID -1 gives "New". Setting it
        /// writes Alias, so assigning an empty string makes the getter fall back to the ID, and the
        /// event names UserDefinedID rather than Alias.
        /// </summary>
        public string UserDefinedID
        {
            get => !string.IsNullOrEmpty(Alias) ? Alias : (ProjectID >= 0 ? ProjectID.ToString() : "New");
            set { Alias = value; OnPropertyChanged(nameof(UserDefinedID)); }
        }

        /// <summary>
        /// The getter always returns null.
        /// </summary>
        public string RecentFormatString
        {
            get {
                return null;
            }
        }

        /// <summary>
        /// Joins ID and name with a hyphen, e.g. ProjectID 12 and Name "Roof" give "12-Roof"; a
        /// null Name gives "12-".
        /// </summary>
        public string listString
        {
            get => this.ProjectID + "-" + Name;
        }
    }
}
