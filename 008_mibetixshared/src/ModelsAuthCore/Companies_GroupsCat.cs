/*
 * Links one company to one group category, holding both key values and both object references;
 * nothing here keeps them in step.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Companies_GroupsCat
    {
        public long CompanyGroupdID { get; set; }
        public long CompanyID { get; set; }
        public int GroupID { get; set; }

        public virtual Companies Company { get; set; } = null!;
        public virtual GroupsCat Group { get; set; } = null!;
    }
}
