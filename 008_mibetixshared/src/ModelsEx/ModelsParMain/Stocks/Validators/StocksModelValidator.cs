using FluentValidation;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators
{
    /// <summary>
    /// Validates Stock with maximum lengths from the server, and requires StockName.
    /// </summary>
    public class StocksModelValidator : AbstractValidator<Stock>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;
        public async ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public StocksModelValidator(IServiceProvider? SP, HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            // The static flag is set before the rules load. Every instance calls setRules, so
            // each one adds rules of its own.
            {
                AppContext3.loadedPropsStock = true;
                try { setRules(); }
                catch { }
            }
        }

        /// <summary>
        /// The caller is not awaited, so the constructor returns before the length rules are added. Any
        /// failure is swallowed here, and the validator then has only the StockName rule.
        /// </summary>
        public async void setRules()
        {
            RuleFor(x => x.StockName).NotEmpty().WithMessage("Please specify an inventory name");
            var submitData = new validationEntsData()
            {
                typess = "mibetix.shared.ModelsCore.Stock",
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
                var _httpResponse0 = await _httpClient.PostAsJsonAsync("/GetEntityLengthPropsStock", submitData, options, cancellationToken);
                AppContext3.allPropertiesStock = await _httpResponse0.Content
                    .ReadFromJsonAsync<List<validationEntsRet>>(options);

                // Loop through the AppContext3.allPropertiesStock and set the rule for each property.
                foreach (validationEntsRet row in AppContext3.allPropertiesStock.ToList())
                {
                    //start of try-catch
                    try
                    {
                        // Get the name of the current property.
                        var propName = row.name;

                        // Create a parameter expression for the lambda expression.
                        var parameter = Expression.Parameter(typeof(Stock), "x");

                        // Create a member expression for the property being validated.
                        var memberExpression = Expression.Property(parameter, propName);

                        // Create the lambda expression.
                        var lambda = Expression.Lambda<Func<Stock, string>>(memberExpression, parameter);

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
