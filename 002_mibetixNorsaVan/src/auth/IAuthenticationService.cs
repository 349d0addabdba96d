using System.Threading.Tasks;
using mibetix.shared.ModelsEx;

namespace mibetix.auth
{
    /// <summary>
    /// The sign-in service the pages inject; AuthenticationService serves it against the back end.
    /// </summary>
    public interface IAuthenticationService
    {
        Task<RegistrationResponseDto> RegisterUser(UserForRegistrationDto userForRegistration);
        Task<string> forgotPassword(string Email);
        Task<bool> CheckUserExists(LoginModel userForAuthentication);
        Task<bool> CheckIfGoogle(LoginModel userForAuthentication);
        Task<loginReturnData> SocialPostLogin(loginReturnData ret, string email);
        Task<bool> ExistsStorageToken();
        Task<bool> LoginBio();
        Task<loginReturnData> Login(LoginModel userForAuthentication);
        Task Logout();
    }
}
