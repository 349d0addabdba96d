/*
 * Holds a nominal code with its name, description, debit and credit flags, update time and ERP
 * reference, and builds a combined label.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniNominal
    {
        public long NominalCodeID { get; set; }

        public string Code { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Joins Code and Name with " - ", e.g. "4000" and "Sales" give "4000 - Sales". A null part
        /// becomes empty, so a null Code gives " - Sales".
        /// </summary>
        public String RecentFormatString
        {
            get
            {
                return Code + " - " + Name;
            }

        }

        public string? Description { get; set; }

        public bool? Debit { get; set; }

        public bool? Credit { get; set; }

        public DateTime? LastUpdated { get; set; }

        public Guid? ERPRef { get; set; }
    }
}
