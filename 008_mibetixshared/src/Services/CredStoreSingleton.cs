/*
 * Keeps one login credential model and the signed-in user's profile together; setProfileData
 * stores the profile and puts the same reference on credential.CurrentLoggedInUser, so both point
 * at one object.
 */
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Services
{
    public class CredStoreSingleton
    {

        public LoginCredentialModel credential = new LoginCredentialModel();

        private ProfileData? _currentLoggedInUser;

        public CredStoreSingleton()
        {

        }

        public void setProfileData(ProfileData currentLoggedInUser)
        {
            _currentLoggedInUser = currentLoggedInUser;
            credential.CurrentLoggedInUser = _currentLoggedInUser;
        }
    }
}
