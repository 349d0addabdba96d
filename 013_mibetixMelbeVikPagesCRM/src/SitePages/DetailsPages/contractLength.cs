/*
 * Holds a contract length as a display name paired with an integer ID.
 */
namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    public class contractLength
    {
        public string Name { get; set; }
        public int ID { get; set; }
    }
}
