/*
 * Plain settings holder with a nullable array of job IDs, boolean send and PDF flags, and an
 * otherEmails string, with no logic.
 */
namespace mibetix.shared.ModelsEx
{
    public class sendEmailProcessData
    {
        public long[]? jobIDs { get; set; }
        public bool sendToUser { get; set; }
        public bool sendToCustomer { get; set; }
        public bool sendToSite { get; set; }
        public bool emailOthers { get; set; }
        public string otherEmails { get; set; }
        public bool sendAsPDF { get; set; }
    }
}
