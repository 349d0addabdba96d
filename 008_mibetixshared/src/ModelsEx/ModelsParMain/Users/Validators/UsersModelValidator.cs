/*
 * Validates ProfileData with FluentValidation: fixed rules for first name and user name, plus
 * maximum-length rules built at run time from a property list fetched from the API. The list and a
 * loaded flag live in AppContext3, so every validator instance shares them. The first instance
 * posts the request, and later ones reuse what it stored.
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
    public class UsersModelValidator : AbstractValidator<ProfileData>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;

        public async ValueTask DisposeAsync()
        {

        }

        public async void Dispose()
        {

        }

        public UsersModelValidator(HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            RuleFor(x => x.Firstname).NotEmpty().WithMessage("Please specify a first name");
            RuleFor(x => x.UserName).EmailAddress().WithMessage("Must be a valid email address");
            RuleFor(x => x.UserName).NotEmpty().WithMessage("Please specify an Email Address");
            // setRules is async void, so it returns at its first await and the constructor
            // finishes without the length rules; they are added when the reply arrives.
            try
            {
                setRules();
            }
            catch { }
        }

        public async void setRules()
        {
            validationEntsData ved = new validationEntsData();
            ved.typess = "mibetix.shared.ModelsAuthCore.ProfileData";
            ved.spare = "";

            try
            {
                CancellationToken cancellationToken = new CancellationToken();
                // The same options are used to post and to read, so reference metadata is written
                // and expected, and JSON names must match property names in exact case.
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                    
                };

                // The flag is set before the request starts, so an instance created while the
                // reply is pending skips the fetch. It may find the list still null and add no
                // length rules.
                if (!AppContext3.loadedPropsProfileData)
                {
                AppContext3.loadedPropsProfileData = true;
                System.Net.Http.HttpResponseMessage reply = await _httpClient.PostAsJsonAsync("/GetEntityLengthPropsProfileData", ved, options, cancellationToken);
                

                AppContext3.allPropertiesProfileData = await reply.Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
                }
                if (AppContext3.allPropertiesProfileData != null)
                foreach (var prop in AppContext3.allPropertiesProfileData.ToList())
                {
                    try
                    {
                        // x =>
                        var parameter = Expression.Parameter(typeof(ProfileData), "x");

                        // x.Firstname
                        var member = Expression.Property(parameter, prop.name);
                        // Expression.Property throws when the name is not a ProfileData property,
                        // and Expression.Lambda throws when its type isn't string. Either way the
                        // inner catch skips only that entry.
                        Expression<Func<ProfileData, string>> exp = Expression.Lambda<Func<ProfileData, string>>(member, parameter);

                        // A maxLength of 50, for example, adds MaximumLength(50) with the message
                        // "Max length is 50"; a null maxLength adds nothing.
                        if (prop.maxLength != null)
                            RuleFor(exp).MaximumLength((int)prop.maxLength).WithMessage("Max length is " + prop.maxLength); ;
                    }
                    catch (Exception ex)
                    {
                    }
                }


            }
            catch (Exception ex)
            {
                // The flag is reset only while no list was stored, which lets a later instance try
                // the fetch again.
                if (AppContext3.allPropertiesProfileData == null)
                    AppContext3.loadedPropsProfileData = false;
            }
        }
    } 
}
