using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using System.Linq;

namespace mibetix.shared.Helpers
{
    /// <summary>
    /// Gives static access to the current HttpContext. On first access in a session, it copies the
    /// signed-in user's claims into session storage.
    /// </summary>
    public static class AppContext2
    {
        private static IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// Must run at startup. Until it does, Current returns null.
        /// </summary>
        public static void Configure(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public static HttpContext Current
        {
            get
            {
                if (_httpContextAccessor != null)
                {
                    // This array is discarded, because TryGetValue's out parameter overwrites it.
                    var abyte = new byte[500];
                    // NameId acts as the marker: while it is present in the session, none of the
                    // claims are copied again.
                    _httpContextAccessor.HttpContext.Session.TryGetValue("NameId", out abyte);
                    // When NameId is missing and the user has every listed claim, the session is filled,
                    // so every later read in the session uses the stored values even if the claims change.
                    if (abyte == null && new[] { "NameId", "Email", "MinsNot", "SecsNot", "enTEX", "ProfileDataID", "CompanyID", "CompanyCatalog", "CompanyCountry", "IsAdmin", "IsEnterprise", "IsFreemium", "UseAvCost", "CurrencyCharacter", "EnableFPriceForCustomer", "IsMixedTypeOfSubscriptionPreferred", "PermissionsID", "Modules", "TypeOfRates", "Jti" }.All(t => _httpContextAccessor.HttpContext.User.Claims.Any(c => c.Type == t)))
                    {
                        // Every claim listed below must be present: FirstOrDefault returns null
                        // for a missing type, and .Value then throws. Each value is passed through
                        // ZippingService.Unzip before being stored as session bytes.
                        _httpContextAccessor.HttpContext.Session.Set("NameId"                       , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "NameId").Value));
                        _httpContextAccessor.HttpContext.Session.Set("Email"                        , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "Email").Value));
                        _httpContextAccessor.HttpContext.Session.Set("MinsNot"                      , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "MinsNot").Value));
                        _httpContextAccessor.HttpContext.Session.Set("SecsNot"                      , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "SecsNot").Value));
                        _httpContextAccessor.HttpContext.Session.Set("enTEX"                        , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "enTEX").Value));
                        _httpContextAccessor.HttpContext.Session.Set("ProfileDataID"                , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "ProfileDataID").Value));
                        _httpContextAccessor.HttpContext.Session.Set("CompanyID"                    , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "CompanyID").Value));
                        _httpContextAccessor.HttpContext.Session.Set("CompanyCatalog"               , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "CompanyCatalog").Value));
                        _httpContextAccessor.HttpContext.Session.Set("CompanyCountry"               , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "CompanyCountry").Value));
                        _httpContextAccessor.HttpContext.Session.Set("IsAdmin"                      , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "IsAdmin").Value));
                        _httpContextAccessor.HttpContext.Session.Set("IsEnterprise"                 , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "IsEnterprise").Value));
                        _httpContextAccessor.HttpContext.Session.Set("IsFreemium"                   , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "IsFreemium").Value));
                        _httpContextAccessor.HttpContext.Session.Set("UseAvCost"                    , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "UseAvCost").Value));
                        _httpContextAccessor.HttpContext.Session.Set("CurrencyCharacter"            , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "CurrencyCharacter").Value));
                        _httpContextAccessor.HttpContext.Session.Set("EnableFPriceForCustomer"      , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "EnableFPriceForCustomer").Value));
                        _httpContextAccessor.HttpContext.Session.Set("IsMixedTypeOfSubscriptionPreferred", ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "IsMixedTypeOfSubscriptionPreferred").Value));
                        _httpContextAccessor.HttpContext.Session.Set("PermissionsID"                , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "PermissionsID").Value));
                        _httpContextAccessor.HttpContext.Session.Set("Modules"                      , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "Modules").Value));
                        _httpContextAccessor.HttpContext.Session.Set("TypeOfRates"                  , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "TypeOfRates").Value));
                        _httpContextAccessor.HttpContext.Session.Set("Jti"                          , ZippingService.Unzip(_httpContextAccessor.HttpContext.User.Claims.FirstOrDefault(x => x.Type == "Jti").Value));
                    }
                    // Throws if Configure was given an accessor but no request is in progress,
                    // because HttpContext is then null.
                    return _httpContextAccessor.HttpContext;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
