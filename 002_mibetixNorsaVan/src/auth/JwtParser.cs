using System.Collections.Generic;
using System.Security.Claims;
using Microsoft.IdentityModel.JsonWebTokens;

namespace mibetix.auth
{
    /// <summary>
    /// Reads the claims the back end put in a sign-in token (the token is not validated here; the back
    /// end validates it on every call).
    /// </summary>
    public static class JwtParser
    {
        public static IEnumerable<Claim> ParseClaimsFromJwt(string jwt)
        {
            return new JsonWebToken(jwt).Claims;
        }
    }
}
