/*
 * Describes how one layout part is placed for a company: its order, panel, minimised and visible
 * state, and columns to hide.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Companies_LayoutInfo
    {
        public long LayoutPartID { get; set; }
        // which layout we are searching for
        public string LayoutID { get; set; } = null!;
        /// <summary>
        /// The Company reference below stands for the same company as an object; nothing in this
        /// class keeps the id and the reference in step.
        /// </summary>
        public long CompanyID { get; set; }
        // what order does it appear
        public int LayoutOrder { get; set; }
        // where is the panel to show this
        public int PanelID { get; set; }
        // is the panel min or maximized
        public bool? IsMinimised { get; set; }
        // if there is a table - splitting up the "users" allowed columns
        // comma separated
        public string? DisabledColumns { get; set; }
        // is it visible
        public bool? IsVisible { get; set; }

        public virtual Companies Company { get; set; } = null!;

    }
}
