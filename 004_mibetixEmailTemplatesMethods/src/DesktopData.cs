/*
 * Holds a contact form's data, with DataAnnotations requiring phone and email and leaving the
 * other fields optional.
 */
using System.ComponentModel.DataAnnotations;

namespace mibetix.EmailTemplatesMethods
{
    public class DesktopData
    {
        public string firstName { get; set; }
        public string emailBody { get; set; }
        public string title { get; set; }
        public string lastName { get; set; }

        /// <summary>
        /// RequiredAttribute reports this message for a null, empty or whitespace phone.
        /// </summary>
        [Required(ErrorMessage = "Please enter a valid phone number")]
        public string phone { get; set; }

        [Required(ErrorMessage = "Enter your email address above")]
        public string email { get; set; }
        public string Industry { get; set; }
        public long? estID { get; set; }
    }
}
