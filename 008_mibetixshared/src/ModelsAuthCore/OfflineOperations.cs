/*
 * Plain data record keyed by an integer and holding five free-text strings, with no logic or
 * validation of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsAuthCore
{
    public class OfflineOperations
    {
        public OfflineOperations()
        {
        }

        /// <summary>
        /// [Key] marks this as the record's primary key for tools that read data annotations.
        /// </summary>
        [Key]
        public int OfflineOperationID { get; set; }

        public string DisplayName { get; set; }

        public string DomainContext { get; set; }

        public string DomainEntityType { get; set; }

        public string QueryName { get; set; }

        public string DisplayIcon { get; set; }

    }
}
