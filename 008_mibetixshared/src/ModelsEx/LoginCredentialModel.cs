/*
 * Holds one sign-in's API address, email, connection string, database catalog and logged-in user
 * profile.
 */
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    public class LoginCredentialModel
    {
        public string? APIUrl { get; set; }
        public string Email { get; set; }
        public string? ConnString { get; set; }
        public string? CompanyCatalog { get; set; } // DB
        public ProfileData? CurrentLoggedInUser { get; set; }
    }
}
