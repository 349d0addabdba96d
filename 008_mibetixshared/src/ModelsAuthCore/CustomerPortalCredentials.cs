/*
 * Ties a customer's email and name to a company. CompanyGuid is a string, so matching compares
 * text rather than Guid values.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class CustomerPortalCredentials
    {
        public int CustomerPortalCredentialId { get; set; }
        public string CompanyName { get; set; } = null!;
        public string CompanyGuid { get; set; } = null!;
        public string CustomerEmail { get; set; } = null!;
        public string CustomerName { get; set; } = null!;
        public int? CustomerID { get; set; }
        public bool? InActive { get; set; }
    }
}
