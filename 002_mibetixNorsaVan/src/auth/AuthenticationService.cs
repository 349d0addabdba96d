/*
 * Signs users in and out of a Blazor client and keeps several pieces of client state in step with
 * the session. Each sign-in path (a password login, a social login result passed in, or a token
 * kept in browser local storage for biometric login) does the same steps in order. It stores the
 * bearer token in TokenProvider, tells AuthStateProvider about the user, sets the Authorization
 * header on the shared HttpClient, then reads the resulting claims into the shared
 * AppContext3.Current store. Logout undoes these steps but keeps the three biometric keys in local
 * storage. Registration calls HttpClient directly; the other account calls go through HttpService.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.auth
{
    /// <summary>
    /// Several methods cast the injected AuthenticationStateProvider to AuthStateProvider, so
    /// registering any other provider type makes those methods throw InvalidCastException.
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// Shared HttpClient that sends registration requests directly; its default Authorization
        /// header is set on every successful sign-in and set back to null on Logout.
        /// </summary>
        private readonly HttpClient _client;
        private readonly HttpService _httpService;
        /// <summary>
        /// Case-insensitive property matching lets RegisterUser read error bodies whose JSON names
        /// differ in case from the DTO's properties.
        /// </summary>
        private readonly JsonSerializerOptions _options;
        private readonly AuthenticationStateProvider _authStateProvider;
        private readonly ILocalStorageService _localStorage;
        /// <summary>
        /// Holds the session's AccessToken and the hasContext flag, which is set only after
        /// AppContext3.Current has been filled; Logout resets both and also clears
        /// canAccessJSInterop.
        /// </summary>
        private readonly TokenProvider _tokenP;

        public AuthenticationService(
            HttpClient client, 
            HttpService httpService,
            AuthenticationStateProvider authStateProvider,
            ILocalStorageService localStorage,
            TokenProvider tokenP)
        {
            _tokenP = tokenP;
            _client = client;
            _httpService = httpService;
            _options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            _authStateProvider = authStateProvider;
            _localStorage = localStorage;
        }

        /// <summary>
        /// Posts the registration DTO as UTF-8 JSON to accounts/registration and builds the result
        /// from the HTTP status.
        /// </summary>
        public async Task<RegistrationResponseDto> RegisterUser(UserForRegistrationDto userForRegistration)
        {
            var content = new StringContent(JsonSerializer.Serialize(userForRegistration), Encoding.UTF8, "application/json");
            var registrationResult = await _client.PostAsync("accounts/registration", content);
            var registrationContent = await registrationResult.Content.ReadAsStringAsync();
            // Only a failed response has its body read into the result; a success returns a fresh
            // DTO with IsSuccessfulRegistration true, whatever the body held.
            if (!registrationResult.IsSuccessStatusCode)
                return JsonSerializer.Deserialize<RegistrationResponseDto>(registrationContent, _options);

            return new RegistrationResponseDto { IsSuccessfulRegistration = true };
        }

        /// <summary>
        /// Asks the provider to work out the authentication state again and discards that state;
        /// returns true once the call completes.
        /// </summary>
        public async Task<bool> RefGet()
        {
            await ((AuthStateProvider)_authStateProvider).GetAuthenticationStateAsync();
            return true;
        }
                
        /// <summary>
        /// The value from HttpService is not passed on: the method returns true whenever the
        /// awaited call finishes without throwing.
        /// </summary>
        public async Task<bool> ChangePassword(string email, string token, string password)
        {
            await _httpService.changePassword<bool>("/ChangePassword", email, token, password);
            return true;
        }

        /// <summary>
        /// Passes through whatever string HttpService returns for Google sign-in.
        /// </summary>
        public async Task<string> GoogleSignIn()
        {
           return await _httpService.GoogleSignIn<bool>();
        }

        /// <summary>
        /// Returns the string from HttpService unchanged for the given email.
        /// </summary>
        public async Task<string> forgotPassword(string Email)
        {
            return await _httpService.forgotPassword<string>("/forgot-password", Email);
        }

        /// <summary>
        /// Like ChangePassword, returns true whenever the call completes without throwing; the
        /// endpoint's own answer is dropped.
        /// </summary>
        public async Task<bool> ResetTokenVal(string Email, string Token)
        {
            await _httpService.resetTokenVal<bool>("/ResetTokenVal", Email, Token);
            return true;
        }

        /// <summary>
        /// Only the model's email reaches HttpService; the password is not sent by this check.
        /// </summary>
        public async Task<bool> CheckUserExists(LoginModel userForAuthentication)
        {
            var data = new StringContent(JsonSerializer.Serialize(userForAuthentication), Encoding.UTF8, "application/json");
            return await _httpService.checkUserExists<bool>("/CheckUserExistsController", userForAuthentication.email);
        }

        /// <summary>
        /// Uses the same HttpService helper as CheckUserExists, pointed at a different path, so the
        /// bool it returns comes from that endpoint.
        /// </summary>
        public async Task<bool> CheckIfGoogle(LoginModel userForAuthentication)
        {
            var data = new StringContent(JsonSerializer.Serialize(userForAuthentication), Encoding.UTF8, "application/json");
            return await _httpService.checkUserExists<bool>("/CheckIfGoogleController", userForAuthentication.email);
        }

        /// <summary>
        /// Completes a sign-in whose token and display name were obtained elsewhere. The email
        /// argument, not a claim, identifies the user to AuthStateProvider. The steps run in the
        /// same order as in Login and LoginBio.
        /// </summary>
        public async Task<loginReturnData> SocialPostLogin(loginReturnData ret, string email)
        {
            _tokenP.AccessToken = ret.token2;
            ((AuthStateProvider)_authStateProvider).NotifyUserAuthentication(email, ret.token2, ret.displayName);
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", ret.token2);
            var authState = await _authStateProvider.GetAuthenticationStateAsync();

            // Short-circuit evaluation means the Email entry is read only when the store is not
            // empty. If a non-null Email is already present, no claims are copied, so values from
            // an earlier session stay until Logout clears the store.
            if (AppContext3.Current.Count == 0 || AppContext3.Current["Email"] == null)
            {
                // Each claim is found by exact, case-sensitive type name. A missing claim makes
                // FirstOrDefault return null, and ?.Value then hands null to ZippingService.Unzip.
                AppContext3.Current["Email"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Email")?.Value);
                AppContext3.Current["NameId"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "NameId")?.Value);
                AppContext3.Current["MinsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "MinsNot")?.Value);
                AppContext3.Current["SecsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "SecsNot")?.Value);
                AppContext3.Current["enTEX"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "enTEX")?.Value);
                AppContext3.Current["ProfileDataID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "ProfileDataID")?.Value);
                AppContext3.Current["CompanyID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyID")?.Value);
                AppContext3.Current["CompanyCatalog"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCatalog")?.Value);
                AppContext3.Current["CompanyCountry"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCountry")?.Value);
                AppContext3.Current["IsAdmin"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsAdmin")?.Value);
                AppContext3.Current["IsFreemium"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsFreemium")?.Value);
                AppContext3.Current["IsEnterprise"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsEnterprise")?.Value);
                AppContext3.Current["IsMixedTypeOfSubscriptionPreferred"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsMixedTypeOfSubscriptionPreferred")?.Value);
                AppContext3.Current["UseAvCost"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "UseAvCost")?.Value);
                AppContext3.Current["CurrencyCharacter"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CurrencyCharacter")?.Value);
                AppContext3.Current["EnableFPriceForCustomer"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "EnableFPriceForCustomer")?.Value);
                AppContext3.Current["PermissionsID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "PermissionsID")?.Value);
                AppContext3.Current["Modules"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Modules")?.Value);
                AppContext3.Current["TypeOfRates"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "TypeOfRates")?.Value);
                AppContext3.Current["Jti"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Jti")?.Value);
                // The flag is raised only in this branch, so it stays as it was when the copy is
                // skipped.
                _tokenP.hasContext = true;
            }

            // The caller's result object is marked successful and returned, so any success value
            // it arrived with is overwritten.
            ret.success = true;
            return ret;
        }
        /// <summary>
        /// True when the biometric token key exists in local storage; its content is not checked.
        /// </summary>
        public async Task<bool> ExistsStorageToken()
        {
            var token = await _localStorage.GetItemAsStringAsync("authTokenBio");
            if (token == null) { return false; }
            return true;
        }
        /// <summary>
        /// Signs in from the token, email and display name saved under the three Bio keys, without
        /// contacting the server here.
        /// </summary>
        public async Task<bool> LoginBio()
        {
            var token = await _localStorage.GetItemAsStringAsync("authTokenBio");
            var email = await _localStorage.GetItemAsStringAsync("authEmailBio");
            var displayName = await _localStorage.GetItemAsStringAsync("authNameBio");

            // Only the token is required; a missing email or display name is passed on as null to
            // NotifyUserAuthentication.
            if (token == null) { return false; }
            _tokenP.AccessToken = token;

            ((AuthStateProvider)_authStateProvider).NotifyUserAuthentication(email, token, displayName);

            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
            var authState = await _authStateProvider.GetAuthenticationStateAsync();

            // Same guard as in SocialPostLogin: the claims are copied only into an empty store or
            // one with no Email value.
            if (AppContext3.Current.Count == 0 || AppContext3.Current["Email"] == null)
            {
                AppContext3.Current["Email"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Email")?.Value);
                AppContext3.Current["NameId"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "NameId")?.Value);
                AppContext3.Current["MinsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "MinsNot")?.Value);
                AppContext3.Current["SecsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "SecsNot")?.Value);
                AppContext3.Current["enTEX"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "enTEX")?.Value);
                AppContext3.Current["ProfileDataID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "ProfileDataID")?.Value);
                AppContext3.Current["CompanyID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyID")?.Value);
                AppContext3.Current["CompanyCatalog"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCatalog")?.Value);
                AppContext3.Current["CompanyCountry"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCountry")?.Value);
                AppContext3.Current["IsAdmin"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsAdmin")?.Value);
                AppContext3.Current["IsFreemium"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsFreemium")?.Value);
                AppContext3.Current["IsEnterprise"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsEnterprise")?.Value);
                AppContext3.Current["IsMixedTypeOfSubscriptionPreferred"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsMixedTypeOfSubscriptionPreferred")?.Value);
                AppContext3.Current["UseAvCost"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "UseAvCost")?.Value);
                AppContext3.Current["CurrencyCharacter"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CurrencyCharacter")?.Value);
                AppContext3.Current["EnableFPriceForCustomer"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "EnableFPriceForCustomer")?.Value);
                AppContext3.Current["PermissionsID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "PermissionsID")?.Value);
                AppContext3.Current["Modules"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Modules")?.Value);
                AppContext3.Current["TypeOfRates"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "TypeOfRates")?.Value);
                AppContext3.Current["Jti"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Jti")?.Value);
                _tokenP.hasContext = true;
            }

            // Returns true whenever a stored token was found, whether or not the claims were
            // copied.
            return true;
        }
        /// <summary>
        /// Logs in through HttpService with the model's email and password. On success it applies
        /// the returned token2 and display name to the session.
        /// </summary>
        public async Task<loginReturnData> Login(LoginModel userForAuthentication)
        {
            var data = new StringContent(JsonSerializer.Serialize(userForAuthentication), Encoding.UTF8, "application/json");
            var ret = await _httpService.Login<loginReturnData>("/TokenController", userForAuthentication.email, userForAuthentication.password);
            // A failed login returns the server's result at once, leaving the token, auth state,
            // header and AppContext3 untouched.
            if(!ret.success) { return ret; }
            _tokenP.AccessToken = ret.token2;
            ((AuthStateProvider)_authStateProvider).NotifyUserAuthentication(userForAuthentication.email, ret.token2, ret.displayName);
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", ret.token2);
            var authState = await _authStateProvider.GetAuthenticationStateAsync();

            // Same guard as the other sign-in paths, so the order of logins decides which claims
            // stay in the shared store.
            if (AppContext3.Current.Count == 0 || AppContext3.Current["Email"] == null)
            {
                AppContext3.Current["Email"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Email")?.Value);
                AppContext3.Current["NameId"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "NameId")?.Value);
                AppContext3.Current["MinsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "MinsNot")?.Value);
                AppContext3.Current["SecsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "SecsNot")?.Value);
                AppContext3.Current["enTEX"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "enTEX")?.Value);
                AppContext3.Current["ProfileDataID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "ProfileDataID")?.Value);
                AppContext3.Current["CompanyID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyID")?.Value);
                AppContext3.Current["CompanyCatalog"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCatalog")?.Value);
                AppContext3.Current["CompanyCountry"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCountry")?.Value);
                AppContext3.Current["IsAdmin"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsAdmin")?.Value);
                AppContext3.Current["IsFreemium"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsFreemium")?.Value);
                AppContext3.Current["IsEnterprise"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsEnterprise")?.Value);
                AppContext3.Current["IsMixedTypeOfSubscriptionPreferred"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsMixedTypeOfSubscriptionPreferred")?.Value);
                AppContext3.Current["UseAvCost"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "UseAvCost")?.Value);
                AppContext3.Current["CurrencyCharacter"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CurrencyCharacter")?.Value);
                AppContext3.Current["EnableFPriceForCustomer"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "EnableFPriceForCustomer")?.Value);
                AppContext3.Current["PermissionsID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "PermissionsID")?.Value);
                AppContext3.Current["Modules"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Modules")?.Value);
                AppContext3.Current["TypeOfRates"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "TypeOfRates")?.Value);
                AppContext3.Current["Jti"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Jti")?.Value);
                _tokenP.hasContext = true;
            }
            
            ret.success = true;
            return ret;
        }

        /// <summary>
        /// Clears the in-memory session flags first, then local storage, then the auth state, HTTP
        /// header and shared context.
        /// </summary>
        public async Task Logout()
        {
            _tokenP.AccessToken = "";
            _tokenP.hasContext = false;
            _tokenP.canAccessJSInterop = false;

            // The Bio values must be read before ClearAsync, since that call removes them along
            // with every other key.
            var token = await _localStorage.GetItemAsStringAsync("authTokenBio");
            var email = await _localStorage.GetItemAsStringAsync("authEmailBio");
            var displayName = await _localStorage.GetItemAsStringAsync("authNameBio");

            await _localStorage.RemoveItemAsync("authToken");
            await _localStorage.RemoveItemAsync("authEmail");
            await _localStorage.RemoveItemAsync("authName");
            // Removes every local storage key, including any the three removals above did not
            // name.
            await _localStorage.ClearAsync();

            // Puts back each Bio value that existed. For example, with authToken and authTokenBio
            // both stored, after Logout only authTokenBio remains, so ExistsStorageToken and
            // LoginBio still work.
            if(token != null) { await _localStorage.SetItemAsStringAsync("authTokenBio", token); }

            if (email != null) { await _localStorage.SetItemAsStringAsync("authEmailBio", email); }

            if (displayName != null) { await _localStorage.SetItemAsStringAsync("authNameBio", displayName); }

            ((AuthStateProvider)_authStateProvider).NotifyUserLogout();
            // Later requests from the shared HttpClient carry no bearer token.
            _client.DefaultRequestHeaders.Authorization = null;
            // Emptying the store lets the next sign-in pass the Count == 0 check and copy fresh
            // claims.
            AppContext3.Current.Clear();
        }
    }
}
