/*
 * A FluentValidation validator for Companies whose maximum-length rules come from the server. The
 * constructor sets the shared AppContext3.loadedPropsCompanies flag and then calls setRules.
 * Because setRules is async void, it returns at its first await, so the constructor finishes
 * before any rule exists, and a validation run in that window checks nothing. setRules posts the
 * type name to /GetEntityLengthPropsCompanies and stores the reply in
 * AppContext3.allPropertiesCustomers. It adds a MaximumLength rule for each named string property,
 * then adds the fixed name and email rules. Every exception is caught inside setRules.
 */
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using FluentValidation;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx.ModelsParAuth.Company.Validators;

public class CompanyModelValidator : AbstractValidator<ModelsAuthCore.Companies>, IDisposable, IAsyncDisposable
{
    private readonly HttpService httpService;
    private readonly HttpClient _httpClient;

    /// <summary>
    /// Both dispose methods do nothing, and the HttpClient passed in is not disposed here.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
       
    }

    public async void Dispose()
    {
    }

    public CompanyModelValidator(HttpService _httpService,HttpClient httpClient)
    {
        _httpClient = httpClient;
        httpService = _httpService;

        // The shared flag is set before loading starts; every instance calls setRules.
        {
            AppContext3.loadedPropsCompanies = true;
            try
            {
                // This catch sees only exceptions thrown before setRules reaches its first await.
                setRules();
            }
            catch
            {
            }
        }
    }

    public async void setRules()
    {
        validationEntsData data = new validationEntsData
        {
            typess = "mibetix.shared.ModelsAuthCore.Companies",
            spare = ""
        };

        try
        {
            // A default token that never cancels, so the post runs until it completes or fails.
            CancellationToken cantok = new CancellationToken();

            // Preserve makes the serializer write and expect $id/$ref metadata, so the server must
            // use the same setting.
            JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // The path is relative, so _httpClient needs a BaseAddress; without one the call
            // throws, and the outer catch leaves the validator with no rules at all.
            var response = await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCompanies", data, options, cantok);
            // Overwrites the shared list each time a validator is constructed, so the newest reply
            // wins.
            AppContext3.allPropertiesCustomers = (await response!.Content.ReadFromJsonAsync<List<validationEntsRet>>(options));

            foreach (var v in AppContext3.allPropertiesCustomers.ToList())
            {
                try
                {
                    var propertyName = v.name;
                    

                    // Builds x => x.<name>, for example x => x.CompanyName. A name that is not a
                    // property of Companies, or a property that is not a string, throws here, and
                    // the inner catch skips only that entry.
                    var parameter = Expression.Parameter(typeof(ModelsAuthCore.Companies), "x");
                    var property = Expression.Property(parameter, propertyName);
                    var lambda = Expression.Lambda<Func<ModelsAuthCore.Companies, string>>(property, parameter);


                    // Entries with no maxLength add no rule. A maxLength of 50 gives the message
                    // "Max length is 50".
                    if (v.maxLength != null )
                    {
                        RuleFor(lambda)
                        .MaximumLength(v.maxLength.Value).WithMessage($"Max length is {v.maxLength.Value}");
                    }
                }
                catch(Exception ex)
                {

                }
            }

            // Added after the server rules, so this rule is also missing until the post completes,
            // and is never added if the post fails.
            RuleFor(customer => customer.CompanyName)
                .NotEmpty().WithMessage("Please specify a company name")
                ;

            // AspNetCoreCompatible mode checks only for an '@' that is neither first nor last. An
            // empty Email passes, because the empty string is not checked by this validator.
            RuleFor(customer => customer.Email)
                .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage("Must be a valid email address")
                ;
        }
        catch (Exception ex)
        {

        }
    }
}
