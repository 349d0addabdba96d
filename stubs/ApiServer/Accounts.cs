// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
extern alias app;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>
    /// Accounts: sign-up (/accounts/registration makes a company and its first, admin, user;
    /// /SetupNewUser adds users to the caller's company), sign-in (/TokenController), and the
    /// password-reset steps. Passwords are kept only as salted PBKDF2 hashes.
    /// </summary>
    public static class Accounts
    {
        public static JsonObject Find(Store store, string email)
        {
            if (string.IsNullOrEmpty(email)) { return null; }
            lock (store.Gate)
            {
                return store.Users.OfType<JsonObject>().FirstOrDefault(u => string.Equals(u["Email"]?.GetValue<string>(), email, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>A field of a posted object as text, whatever the casing of its name (a body sent with the web defaults spells it camelCase).</summary>
        public static string Field(JsonNode body, params string[] names)
        {
            if (body is not JsonObject o) { return null; }
            foreach (var n in names)
            {
                var p = o.FirstOrDefault(x => string.Equals(x.Key, n, StringComparison.OrdinalIgnoreCase));
                if (p.Value is JsonValue v) { return v.ToString(); }
            }
            return null;
        }

        public static IResult Register(Store store, JsonNode body)
        {
            string email = Field(body, "Email", "UserName");
            string password = Field(body, "Password");
            string confirm = Field(body, "ConfirmPassword");
            var errors = new List<string>();
            if (!IsEmail(email)) { errors.Add("A valid email is required."); }
            if (string.IsNullOrEmpty(password)) { errors.Add("Password is required."); }
            if (confirm != null && confirm != password) { errors.Add("The password and confirmation password do not match."); }
            lock (store.Gate)
            {
                if (errors.Count == 0 && Find(store, email) != null) { errors.Add($"Username '{email}' is already taken."); }
                if (errors.Count > 0)
                {
                    return Results.Json(new { IsSuccessfulRegistration = false, Errors = errors }, statusCode: 400);
                }
                string first = Field(body, "FirstName", "Firstname");
                string last = Field(body, "LastName", "Surname");
                long companyId = store.Next("company");
                var now = DateTime.UtcNow;
                // No trial and no paid plan: the company starts unpaid (SubscriptionStatus 0, trial ending now).
                store.List(companyId, "company").Add(new JsonObject
                {
                    ["ProfileCompanyID"] = companyId,
                    ["CompanyName"] = Field(body, "CompanyName", "BusinessName"),
                    ["Email"] = email,
                    ["ContactFirstname"] = first,
                    ["ContactSurname"] = last,
                    ["SubscriptionStatus"] = 0,
                    ["isSub"] = false,
                    ["TrialEndDate"] = now,
                    ["CompanyCatalog"] = Guid.NewGuid().ToString(),
                    // The country the app itself falls back on when a company has none (British formats, CountryID 4 with "£"),
                    // until the company picks its own in its settings (CompanyEstimateSettings).
                    ["CompanyCountry"] = new JsonObject { ["CountryID"] = 4, ["Name"] = "United Kingdom", ["CountryCurrencyCharacter"] = "£", ["DialingCode"] = "+44", ["CultureInfo"] = "en-GB" },
                    // The sign-up form asks no industry (the activation link's "i" sets it there); a field-service firm is a trade.
                    ["Industry"] = Field(body, "Industry") ?? "Trade",
                });
                store.List(companyId, "companynotification").Add(new JsonObject { ["NotificationsID"] = 1 });
                Inventory.Defaults(store, companyId);
                // The system units of measure, in the order the take-off's unit dialog (010 TakeoffUnitMissing) reads them:
                // metric length, area, volume (IDs 1-3, unit m = 2), each (ID 4, 014's enUnitofMeasureObjectTypes.Each),
                // then the imperial ones it offers US companies (IDs 10-12, unit f = 1). measureType: 0 length, 1 area, 2 volume, 3 quantity.
                foreach (var (id, name, type, unit) in new (int, string, int, int?)[] { (1, "m", 0, 2), (2, "m²", 1, 2), (3, "m³", 2, 2), (4, "ea", 3, null), (10, "ft", 0, 1), (11, "sq ft", 1, 1), (12, "cu ft", 2, 1) })
                {
                    store.List(companyId, "unitofmeasure").Add(new JsonObject { ["MeasureID"] = id, ["Name"] = name, ["isSystem"] = true, ["measureType"] = type, ["measureUnit"] = unit });
                }
                // Which time types the time clock and the charge-rate pages offer (Companies_TimeChargeVis): the five plain
                // types on, idle time and the multiplied rates off until the company turns them on in its settings.
                store.List(companyId, "timechargevi").Add(new JsonObject
                {
                    ["CompanyTimeChargeID"] = companyId, ["ProfileCompanyID"] = companyId,
                    ["NormalTimeVis"] = true, ["OvertimeVis"] = true, ["DoubleTimeVis"] = true, ["TravelTimeVis"] = true, ["BreakTimeVis"] = true,
                    ["IdleTimeVis"] = false, ["Time125Vis"] = false, ["Time15Vis"] = false, ["Time2Vis"] = false, ["Time225Vis"] = false, ["time25Vis"] = false,
                });
                CreateUser(store, companyId, email, password, new JsonObject { ["Firstname"] = first, ["Surname"] = last }, true);
                store.Save();
            }
            return Results.Json(new { IsSuccessfulRegistration = true }, statusCode: 201);
        }

        /// <summary>Adds a user, its profile record and its permissions record to a company. Call under the lock.</summary>
        public static JsonObject CreateUser(Store store, long companyId, string email, string password, JsonObject profile, bool isAdmin)
        {
            var now = DateTime.UtcNow;
            // The company's first admin starts with the app's office rights (every right but exporting).
            // Other users start with the rights their creator chose (the user type's template on the posted profile).
            var perms = isAdmin ? (JsonObject)System.Text.Json.JsonSerializer.SerializeToNode(new app::mibetix.shared.PermissionTemplates.OfficeTemplate())
                : profile["Permissions"]?.DeepClone() as JsonObject ?? new JsonObject();
            // A right the template leaves unset is stored off, as the app's readers take each right's value.
            foreach (var right in typeof(app::mibetix.shared.ModelsAuthCore.Permissions).GetProperties())
            {
                if (right.PropertyType == typeof(bool?) && Field(perms, right.Name) == null) { perms[right.Name] = false; }
            }
            perms["PermissionsID"] = 0;
            perms["LastUpdated"] = now;
            store.AssignKey(companyId, "permission", store.KeyOf("permission", perms), perms);
            store.List(companyId, "permission").Add(perms);

            profile = (JsonObject)profile.DeepClone();
            profile["ProfileDataID"] = 0;
            store.AssignKey(companyId, "profiledata", store.KeyOf("profiledata", profile), profile);
            profile["ProfileID"] = profile["ProfileDataID"]!.DeepClone();
            profile["UserName"] = email;
            profile["ProfileCompanyID"] = companyId;
            profile["PermissionsID"] = perms["PermissionsID"]!.DeepClone();
            profile["isCompanyAdmin"] = isAdmin;
            profile["CreatedDate"] = now;
            store.List(companyId, "profiledata").Add(profile);

            var salt = RandomNumberGenerator.GetBytes(16);
            string display = string.Join(" ", new[] { profile["Firstname"]?.ToString(), profile["Surname"]?.ToString() }.Where(s => !string.IsNullOrEmpty(s)));
            var user = new JsonObject
            {
                ["Email"] = email,
                ["Salt"] = Convert.ToBase64String(salt),
                ["Hash"] = Tokens.HashPassword(password, salt),
                ["UserID"] = Guid.NewGuid().ToString(),
                ["CompanyID"] = companyId,
                ["ProfileDataID"] = profile["ProfileDataID"]!.DeepClone(),
                ["PermissionsID"] = perms["PermissionsID"]!.DeepClone(),
                ["DisplayName"] = display.Length > 0 ? display : email,
                ["IsAdmin"] = isAdmin,
                ["Google"] = false,
            };
            store.Users.Add(user);
            return user;
        }

        /// <summary>/SetupNewUser: {pd: ProfileData, password}; the new user joins the caller's company.</summary>
        public static IResult SetupNewUser(Store store, JsonObject caller, long companyId, JsonNode body)
        {
            var pd = body?["pd"] as JsonObject;
            string email = pd?["UserName"]?.ToString();
            string password = body?["password"]?.ToString();
            lock (store.Gate)
            {
                if (caller["IsAdmin"]?.GetValue<bool>() != true || !IsEmail(email) || string.IsNullOrEmpty(password) || Find(store, email) != null)
                {
                    return Results.Json(false);
                }
                CreateUser(store, companyId, email, password, pd, false);
                store.Save();
            }
            return Results.Json(true);
        }

        public static IResult Login(Store store, Tokens tokens, string email, string password)
        {
            var user = Find(store, email);
            if (user == null || !Tokens.CheckPassword(password, user["Salt"]?.ToString(), user["Hash"]?.ToString()))
            {
                return Results.Json(new { success = false, error = "Invalid username or password" });
            }
            Dictionary<string, string> claims;
            bool paid;
            lock (store.Gate)
            {
                claims = Claims(store, user);
                paid = store.Company(user["CompanyID"].GetValue<long>())?["SubscriptionStatus"]?.ToString() is string s && s != "0";
            }
            string token = tokens.Create(claims, out _);
            return Results.Json(new
            {
                token2 = token,
                refreshToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
                displayName = user["DisplayName"]?.ToString(),
                subscriptionStatus = paid,
                error = (string)null,
                success = true,
            });
        }

        /// <summary>The claims the app copies into AppContext3.Current, from the user and the company record.</summary>
        private static Dictionary<string, string> Claims(Store store, JsonObject user)
        {
            long companyId = user["CompanyID"].GetValue<long>();
            var company = store.Company(companyId) ?? new JsonObject();
            var notes = store.List(companyId, "companynotification").FirstOrDefault() as JsonObject;
            var country = company["CompanyCountry"] as JsonObject;
            string Flag(string name) => (company[name]?.ToString() is string s && bool.TryParse(s, out var b) && b) ? "True" : "False";
            bool paid = company["SubscriptionStatus"]?.ToString() is string st && st != "0";
            return new Dictionary<string, string>
            {
                ["Email"] = user["Email"].ToString(),
                ["NameId"] = user["UserID"].ToString(),
                ["MinsNot"] = notes?["MinsNot"]?.ToString() ?? "0",
                ["SecsNot"] = notes?["SecsNot"]?.ToString() ?? "0",
                ["enTEX"] = Flag("EnableTexasTax"),
                ["ProfileDataID"] = user["ProfileDataID"].ToString(),
                ["CompanyID"] = companyId.ToString(),
                ["CompanyCatalog"] = company["CompanyCatalog"]?.ToString() ?? "",
                ["CompanyCountry"] = CountryXml(country),
                ["IsAdmin"] = user["IsAdmin"]?.GetValue<bool>() == true ? "True" : "False",
                ["IsFreemium"] = paid ? "False" : "True",
                ["IsEnterprise"] = Flag("isEnterprise"),
                ["IsMixedTypeOfSubscriptionPreferred"] = Flag("IsMixedTypeOfSubscriptionPreferred"),
                ["UseAvCost"] = Flag("UseAvCost"),
                ["CurrencyCharacter"] = country?["CountryCurrencyCharacter"]?.ToString() ?? "",
                ["EnableFPriceForCustomer"] = Flag("EnableFPriceForCustomer"),
                ["PermissionsID"] = user["PermissionsID"]?.ToString() ?? "",
                ["Modules"] = string.Join(",", Start.ModuleStatuses(company).Where(m => m.Value).Select(m => m.Key)),
                ["TypeOfRates"] = company["DefaultChargingRates"]?.ToString() ?? "0",
            };
        }

        /// <summary>The company's country as the app's CountryXMLHelper reads it: &lt;Countries&gt; with one element a value.</summary>
        private static string CountryXml(JsonObject country)
        {
            var x = new System.Xml.Linq.XElement("Countries");
            foreach (var p in country ?? new JsonObject())
            {
                if (p.Value is JsonValue) { x.Add(new System.Xml.Linq.XElement(p.Key, p.Value.ToString())); }
            }
            return x.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
        }

        public static IResult Forgot(Store store, string email)
        {
            var user = Find(store, email);
            if (user == null) { return Results.NotFound(); }
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
            lock (store.Gate)
            {
                user["ResetToken"] = token;
                user["ResetExpires"] = DateTime.UtcNow.AddHours(1);
                store.Save();
            }
            // There is no mail service here: the code the user would be mailed goes to the console.
            Console.WriteLine($"Password reset code for {email}: {token}");
            return Results.Text("Reset code issued");
        }

        public static bool ResetTokenMatches(Store store, string email, string token)
        {
            var user = Find(store, email);
            lock (store.Gate)
            {
                return user != null && !string.IsNullOrEmpty(token) && user["ResetToken"]?.ToString() == token
                    && user["ResetExpires"]?.GetValue<DateTime>() > DateTime.UtcNow;
            }
        }

        public static IResult ChangePassword(Store store, string email, string token, string password)
        {
            if (string.IsNullOrEmpty(password) || !ResetTokenMatches(store, email, token)) { return Results.Json(false); }
            return SetPassword(store, Find(store, email), password, "ResetToken", "ResetExpires");
        }

        /// <summary>The Activate page's {username, password}: the first password of a sub-contractor's admin that has none yet.</summary>
        public static IResult SetFirstPassword(Store store, string email, string password)
        {
            var user = Find(store, email);
            if (string.IsNullOrEmpty(password) || user?["FirstPasswordUnset"]?.GetValue<bool>() != true) { return Results.Json(false); }
            return SetPassword(store, user, password, "FirstPasswordUnset");
        }

        /// <summary>Keeps the new password's salted hash and drops the marks that allowed the change.</summary>
        private static IResult SetPassword(Store store, JsonObject user, string password, params string[] spent)
        {
            lock (store.Gate)
            {
                var salt = RandomNumberGenerator.GetBytes(16);
                user["Salt"] = Convert.ToBase64String(salt);
                user["Hash"] = Tokens.HashPassword(password, salt);
                foreach (var mark in spent) { user.Remove(mark); }
                store.Save();
            }
            return Results.Json(true);
        }

        private static bool IsEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && MailAddress.TryCreate(email, out var a) && a.Address == email;
        }
    }
}
