/*
 * Holds an integer identifier and a name as settable properties.
 */
using System.Net.Http;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public class custsiteAss
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
