/*
 * Validates ModelsAuthCore.Users with FluentValidation using only maximum-length rules, built from
 * a property list fetched from the API and cached in AppContext3. The fetch runs whenever the
 * cached list is null or empty, so each new instance asks again until a non-empty list is stored,
 * and later instances reuse that list. A private helper checks that a password holds an upper-case
 * letter and a digit.
 */
using FluentValidation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx.ModelsParMain.Users;

namespace mibetix.shared.ModelsEx.ModelsParMain.Users.Validators
{
    public class UsersUsersModelValidator : AbstractValidator<ModelsAuthCore.Users>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;
        public async ValueTask DisposeAsync()
        {

        }

        public async void Dispose()
        {

        }

        public UsersUsersModelValidator(HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            // The flag is set here, but whether the fetch below runs depends on the cached list,
            // not on this flag.
            if (!AppContext3.loadedPropsUsers)
            {
                AppContext3.loadedPropsUsers = true;
            }
            try
            {
                // setRules is async void, so the constructor returns before the length rules
                // exist; they are added once the reply is read.
                setRules();
            }
            catch { }
        }

        /// <summary>
        /// Do not delete
        /// </summary>
        public async void setRules()
        {
            validationEntsData ved = new validationEntsData();
            ved.typess = "mibetix.shared.ModelsAuthCore.Users";
            ved.spare = "";

            try
            {
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // Testing for an empty list as well as null means an empty reply is fetched again
                // by the next instance.
                if (AppContext3.allPropertiesUsers == null || !AppContext3.allPropertiesUsers.Any())
                {
                    System.Net.Http.HttpResponseMessage reply = await _httpClient.PostAsJsonAsync("/GetEntityLengthPropsUsers", ved, options, cancellationToken);

                    AppContext3.allPropertiesUsers = await reply.Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
                }
                // If the reply body is JSON null, the list stays null, ToList throws, and the
                // outer catch ends with no rules added.
                foreach (var prop in AppContext3.allPropertiesUsers.ToList())
                {
                    try
                    {
                        // x =>
                        var parameter = Expression.Parameter(typeof(ModelsAuthCore.Users), "x");

                        // x.Firstname
                        var member = Expression.Property(parameter, prop.name);
                        // Property lookup throws for a name Users lacks, and the lambda throws for
                        // a non-string property; the inner catch skips just that entry.
                        Expression<Func<ModelsAuthCore.Users, string>> exp = Expression.Lambda<Func<ModelsAuthCore.Users, string>>(member, parameter);

                        if (prop.maxLength != null)
                            RuleFor(exp).MaximumLength((int)prop.maxLength).WithMessage("Max length is " + prop.maxLength); ;
                    }
                    catch (Exception ex)
                    {
                    }
                }


            }
            catch
            {
            }
        }



        /// <summary>
        /// Do not delete
        /// </summary>
        /// <param name="newPass"></param>
        /// <returns></returns>
        private bool PasswordAuth(string newPass)
        {
            //Password validation:
            //at least one upper case letter and one number
            if (newPass.Any(char.IsUpper))
            {

                // Both checks must pass. "Password1" returns true, "password1" fails the
                // upper-case test and "Password" fails the digit test; a null argument makes Any
                // throw.
                if (newPass.Any(char.IsDigit))
                {
                    return true;
                }
            }
            return false;
        }
    } 
}
