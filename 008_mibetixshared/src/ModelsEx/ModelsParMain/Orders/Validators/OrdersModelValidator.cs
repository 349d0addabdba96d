using FluentValidation;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Orders.Validators
{
    /// <summary>
    /// Validates Orders with maximum lengths that the server sends for each property.
    /// </summary>
    public class OrdersModelValidator : AbstractValidator<ModelsCore.Orders>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;
        private readonly IHttpContextAccessor _httpContextAccessor;
        public async ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public OrdersModelValidator(IServiceProvider? SP, HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            // The static flag is set before the rules load. Every instance calls setRules, so
            // each one adds rules of its own.
            if (!AppContext3.loadedPropsOrders)
            {
                AppContext3.loadedPropsOrders = true;
            }
            try { setRules(); }
            catch { }
        }

        /// <summary>
        /// The caller is not awaited, so the constructor returns before any rule is added. Any
        /// failure is swallowed here, and the validator then has no rules.
        /// </summary>
        public async void setRules()
        {
            var submitData = new validationEntsData()
            {
                typess = "mibetix.shared.ModelsCore.Orders",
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
                // Fetched on every call: the invoice and change order validators store their own
                // lengths in the same list.
                var _httpResponse0 = await _httpClient.PostAsJsonAsync("/GetEntityLengthPropsOrders", submitData, options, cancellationToken);
                AppContext3.allPropertiesOrders = await _httpResponse0.Content.ReadFromJsonAsync<List<validationEntsRet>>(options);


                // A null reply makes ToList throw. The outer catch then leaves the validator with
                // no rules.
                foreach (validationEntsRet row in AppContext3.allPropertiesOrders.ToList())
                {
                    //start of try-catch
                    try
                    {
                        // Get the name of the current property.
                        var propName = row.name;

                        // Create a parameter expression for the lambda expression.
                        var parameter = Expression.Parameter(typeof(ModelsCore.Orders), "x");

                        // Create a member expression for the property being validated.
                        var memberExpression = Expression.Property(parameter, propName);

                        // Create the lambda expression.
                        var lambda = Expression.Lambda<Func<ModelsCore.Orders, string>>(memberExpression, parameter);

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
