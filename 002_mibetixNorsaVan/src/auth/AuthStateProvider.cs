/*
 * Supplies Blazor with the current user's authentication state, built from a bearer token.
 * GetAuthenticationStateAsync takes the token from the shared TokenProvider and, when that is
 * empty and JS interop is usable, falls back to browser local storage. With no usable token it
 * broadcasts a logout and returns an anonymous principal. Otherwise it sets the token as the
 * HttpClient's default bearer header, builds claims from the JWT, and on first use copies selected
 * claims through ZippingService.Unzip into AppContext3.Current. The two Notify methods push a new
 * state to subscribers through NotifyAuthenticationStateChanged.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using System.Net.Http;
using mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using System.Linq;

namespace mibetix.auth
{
    public class AuthStateProvider : AuthenticationStateProvider
    {
        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorage;
	    /// <summary>
	    /// A single reusable state whose identity has no authentication type, so IsAuthenticated is
	    /// false; it is returned and broadcast whenever no token is found.
	    /// </summary>
	    private readonly AuthenticationState _anonymous;
        private readonly TokenProvider _tokenP;
        private IJSRuntime _jsRuntime;


        public AuthStateProvider(HttpClient httpClient, ILocalStorageService localStorage, TokenProvider tokenP, IJSRuntime jsRuntime)
        {
            _tokenP = tokenP;
            _httpClient = httpClient;
            _localStorage = localStorage;
            _anonymous = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
            _jsRuntime = jsRuntime;
        }


        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            // The in-memory token takes precedence; local storage is read only when it is null or
            // exactly empty.
            var token = _tokenP.AccessToken;

            if (token == "" || token == null)
            {

                // Local storage is reached through JS interop, so the read is skipped while
                // TokenProvider reports interop as unavailable.
                if (_tokenP.canAccessJSInterop)
                {
                    try
                    {
                        token = await _localStorage.GetItemAsStringAsync("authToken");
                        var email = await _localStorage.GetItemAsStringAsync("authEmail");
                        var name = await _localStorage.GetItemAsStringAsync("authName");

                        // The stored user is announced only before any context has been built and
                        // only if an email was stored. If the email exists but the token does not,
                        // subscribers first get this user and then, from the whitespace check
                        // below, a logout.
                        if (!_tokenP.hasContext && email != null)
                        {
                            NotifyUserAuthentication(email, token, name);
                        }
                    }
                    catch (System.InvalidOperationException)
                    {
                        // JSInterop is not available yet, so the local storage cannot be read.
                    }
                }

            }

            // This also catches tokens the earlier check let through: a token of "  " skips the
            // storage read and still ends here as anonymous.
            if (string.IsNullOrWhiteSpace(token))
            {

                NotifyUserLogout();
                return _anonymous;
            }

            // This is set on the injected client, so later requests through it carry the token
            // until the header is replaced.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);


            // The non-empty authentication type makes IsAuthenticated true for the returned
            // principal.
            var authState = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(JwtParser.ParseClaimsFromJwt(token), "jwtAuthType")));

            // Claims are copied only when the context is empty or has no email. Once filled, later
            // calls keep the stored values even if a different token arrives.
            if (AppContext3.Current.Count == 0 || AppContext3.Current["Email"] == null)
            {
                // Each claim is found by exact type, and the first one wins if it repeats. A
                // missing claim yields null through the conditional access, and that null is what
                // gets passed to Unzip.
                AppContext3.Current["Email"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Email")?.Value.ToString());
                AppContext3.Current["NameId"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "NameId")?.Value.ToString());
                AppContext3.Current["MinsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "MinsNot")?.Value.ToString());
                AppContext3.Current["SecsNot"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "SecsNot")?.Value.ToString());
                AppContext3.Current["enTEX"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "enTEX")?.Value.ToString());
                AppContext3.Current["ProfileDataID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "ProfileDataID")?.Value.ToString());
                AppContext3.Current["CompanyID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyID")?.Value.ToString());
                AppContext3.Current["CompanyCatalog"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCatalog")?.Value.ToString());
                AppContext3.Current["CompanyCountry"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CompanyCountry")?.Value.ToString());
                AppContext3.Current["IsAdmin"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsAdmin")?.Value.ToString());
                AppContext3.Current["IsFreemium"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsFreemium")?.Value.ToString());
                AppContext3.Current["IsEnterprise"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsEnterprise")?.Value.ToString());
                AppContext3.Current["IsMixedTypeOfSubscriptionPreferred"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "IsMixedTypeOfSubscriptionPreferred")?.Value.ToString());
                AppContext3.Current["UseAvCost"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "UseAvCost")?.Value.ToString());
                AppContext3.Current["CurrencyCharacter"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "CurrencyCharacter")?.Value.ToString());
                AppContext3.Current["EnableFPriceForCustomer"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "EnableFPriceForCustomer")?.Value.ToString());
                AppContext3.Current["PermissionsID"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "PermissionsID")?.Value.ToString());
                AppContext3.Current["Modules"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Modules")?.Value.ToString());
                AppContext3.Current["TypeOfRates"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "TypeOfRates")?.Value.ToString());
                AppContext3.Current["Jti"] = ZippingService.Unzip(authState.User.Claims.FirstOrDefault(x => x.Type == "Jti")?.Value.ToString());


                // Both branches set hasContext, which stops the storage-based announcement on
                // later calls.
                _tokenP.hasContext = true;
            }
            else
            {
                _tokenP.hasContext = true;
            }

            return authState;
        }


        /// <summary>
        /// Builds a principal from just the email and name, using the standard WS claim type URIs,
        /// and broadcasts it as an already completed task.
        /// </summary>
        public void NotifyUserAuthentication(string email, string token, string name)
        {
            var authenticatedUser = new ClaimsPrincipal(new ClaimsIdentity(
                new Claim[] {
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress", email),
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", name)
                }

                , "jwtAuthType"));


            var authState = Task.FromResult(new AuthenticationState(authenticatedUser));
            NotifyAuthenticationStateChanged(authState);
        }

        /// <summary>
        /// Broadcasts the shared anonymous state as an already completed task; it does not touch
        /// the token, storage or HTTP header.
        /// </summary>
        public void NotifyUserLogout()
        {
            var authState = Task.FromResult(_anonymous);
            NotifyAuthenticationStateChanged(authState);
        }
    }
}
