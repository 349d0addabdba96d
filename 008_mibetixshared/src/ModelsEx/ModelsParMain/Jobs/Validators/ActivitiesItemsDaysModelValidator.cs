using FluentValidation;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators
{
    /// <summary>
    /// Validates Activities_Items_Day with maximum lengths from the server, and requires Title.
    /// </summary>
    public class ActivitiesItemsDaysModelValidator : AbstractValidator<Activities_Items_Day>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;
        public async ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public ActivitiesItemsDaysModelValidator(IServiceProvider? SP, HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            // The static flag records that a load was started. Every instance calls setRules,
            // so each one adds rules of its own.
            if (!AppContext3.loadedPropsActivities_Items_Day)
            {
                AppContext3.loadedPropsActivities_Items_Day = true;
            }
            try { setRules(); }
            catch { }
        }

        /// <summary>
        /// The caller is not awaited, so the constructor returns before the length rules are added. Any
        /// failure is swallowed here, and the validator then has only the Title rule.
        /// </summary>
        public async void setRules()
        {
            RuleFor(x => x.Title).NotEmpty().WithMessage("Please specify a title to easily identify this visit.");
            var submitData = new validationEntsData()
            {
                typess = "mibetix.shared.ModelsCore.Activities_Items_Day",
                spare = "",
            };
            try
            {
                var cancellationToken = new CancellationToken();
                // Property names are matched case-sensitively, and Preserve reads $id/$ref
                // metadata, so the server reply must use the same naming and reference handling.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                if (AppContext3.allPropertiesActivities_Items_Day is null || !AppContext3.allPropertiesActivities_Items_Day.Any())
                {
                    var _httpResponse0 = await _httpClient.PostAsJsonAsync("/GetEntityLengthPropsActivitiesItemsDay", submitData, options, cancellationToken);
                    _httpResponse0.EnsureSuccessStatusCode();
                    AppContext3.allPropertiesActivities_Items_Day = await _httpResponse0.
                        Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
                }


                foreach (validationEntsRet row in AppContext3.allPropertiesActivities_Items_Day.ToList())
                {
                    //start of try-catch
                    try
                    {
                        // Get the name of the current property.
                        var propName = row.name;

                        // Create a parameter expression for the lambda expression.
                        var parameter = Expression.Parameter(typeof(Activities_Items_Day), "x");

                        // Create a member expression for the property being validated.
                        var memberExpression = Expression.Property(parameter, propName);

                        // Create the lambda expression.
                        var lambda = Expression.Lambda<Func<Activities_Items_Day, string>>(memberExpression, parameter);

                        // Add a validation for maxlength for the current property.
                        if (row.maxLength is not null)
                        {
                            // A row with no maxLength gets no rule. For example, maxLength 50
                            // gives "Max length is 50". A row naming a missing or non-string
                            // property throws while the lambda is built and is skipped alone.
                            RuleFor(lambda).MaximumLength(row.maxLength.Value)
                            .WithMessage("Max length is " + row.maxLength.Value);
                        }
                    }
                    catch (Exception) { }
                    //end of try-catch
                }
            }
            catch (Exception) { }
        }
    }
}
