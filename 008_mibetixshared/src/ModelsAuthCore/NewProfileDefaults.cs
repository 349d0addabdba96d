/*
 * Plain data record holding an integer id, a trial day count and an application name, with no
 * logic of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsAuthCore
{
    public class NewProfileDefaults
    {
        public NewProfileDefaults()
        {
        }

        public int id { get; set; }

        /// <summary>
        /// A plain int, so an unassigned value reads as 0 days.
        /// </summary>
        public int DefaultTrialDays { get; set; }

        public string ApplicationName { get; set; }
        
    }
}
