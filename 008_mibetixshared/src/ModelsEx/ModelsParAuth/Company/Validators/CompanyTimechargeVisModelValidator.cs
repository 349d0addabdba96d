/*
 * A FluentValidation validator for Companies_TimeChargeVis whose only rules are maximum lengths
 * from the server. The constructor sets AppContext3.loadedPropsCompanies_TimeChargeVis and calls
 * the async void setRules. That call returns at its first await, so the validator starts with no
 * rules and gains them once /GetEntityLengthPropsCompaniesTimeChargeVis replies. The reply is
 * stored in AppContext3.allPropertiesCompanies_TimeChargeVis, and each string property with a
 * maxLength gets a MaximumLength rule. Unlike the Companies validator, this one adds no fixed
 * rules.
 */
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using FluentValidation;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx.ModelsParAuth.Company.Validators;

public class CompanyTimechargeVisModelValidator : AbstractValidator<ModelsAuthCore.Companies_TimeChargeVis>, IDisposable, IAsyncDisposable
{
    private readonly HttpService httpService;
    private readonly HttpClient _httpClient;

    /// <summary>
    /// Neither dispose method releases anything.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
       
    }

    public async void Dispose()
    {
    }

    public CompanyTimechargeVisModelValidator(HttpService _httpService, HttpClient httpClient)
    {
        _httpClient = httpClient;
        httpService = _httpService;

        // The shared flag is set even if loading later fails.
        AppContext3.loadedPropsCompanies_TimeChargeVis = true;
        {
            try
            {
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
            typess = "mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis",
            spare = ""
        };

        try
        {
            // A default token that never cancels.
            CancellationToken cantok = new CancellationToken();

            JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // Relative path, so the injected client must carry a BaseAddress.
            var response = await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCompaniesTimeChargeVis", data, options, cantok);
            AppContext3.allPropertiesCompanies_TimeChargeVis = (await response!.Content.ReadFromJsonAsync<List<validationEntsRet>>(options));

            // ToList iterates over a copy, so replacing the shared list during the loop does not
            // affect it.
            foreach (var v in AppContext3.allPropertiesCompanies_TimeChargeVis.ToList())
            {
                try
                {
                    var propertyName = v.name;


                    // Builds x => x.<name> over Companies_TimeChargeVis. Unknown or non-string
                    // properties throw, and only that entry is skipped.
                    var parameter = Expression.Parameter(typeof(ModelsAuthCore.Companies_TimeChargeVis), "x");
                    var property = Expression.Property(parameter, propertyName);
                    var lambda = Expression.Lambda<Func<ModelsAuthCore.Companies_TimeChargeVis, string>>(property, parameter);


                    // An entry with null maxLength adds no rule.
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
        }
        catch (Exception ex)
        {

        }
    }
}
