
/*
 * Carries an error message, its stack text and a company ID string.
 */
namespace mibetix.shared.ModelsEx
{
    public class logMessageData
    {
        public string errorMessage { get; set; }
        public string stack { get; set; }
        public string companyIDStr { get; set; }
    }
}
