using FluentValidation;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators
{
    /// <summary>
    /// Validates Warehouse_Bin_TraceableItems with maximum lengths from the server, and requires
    /// SerialNumber.
    /// </summary>
    public class TraceableBinItemsModelValidator : AbstractValidator<Warehouse_Bin_TraceableItems>, IDisposable, IAsyncDisposable
    {
        private readonly HttpService httpService;
        private readonly HttpClient _httpClient;
        public async ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public TraceableBinItemsModelValidator(IServiceProvider? SP, HttpService _httpService, HttpClient httpClient)
        {
            _httpClient = httpClient;
            httpService = _httpService;
            // The static flag is set before the rules load. Every instance calls setRules, so
            // each one adds rules of its own.
            {
                AppContext3.loadedPropsWarehouse_Bin_TraceableItems = true;
                try { setRules(); }
                catch { }
            }
        }

        /// <summary>
        /// The caller is not awaited, so the constructor returns before the length rules are added. Any
        /// failure is swallowed here, and the validator then has only the SerialNumber rule.
        /// </summary>
        public async void setRules()
        {
            RuleFor(x => x.SerialNumber).NotEmpty().WithMessage("Please specify a serial number");
            var submitData = new validationEntsData()
            {
                typess = "mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems",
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
                var _httpResponse0
                    = await _httpClient
                    .PostAsJsonAsync("/GetEntityLengthPropsWarehouseBinTraceableItems", submitData, options, cancellationToken);
                AppContext3.allPropertiesWarehouse_Bin_TraceableItems = await _httpResponse0.Content
                    .ReadFromJsonAsync<List<validationEntsRet>>(options);

                // Loop through the AppContext3.allPropertiesWarehouse_Bin_TraceableItems and set the rule for each property.
                foreach (validationEntsRet row in AppContext3.allPropertiesWarehouse_Bin_TraceableItems.ToList())
                {
                    //start of try-catch
                    try
                    {
                        // Get the name of the current property.
                        var propName = row.name;

                        // Create a parameter expression for the lambda expression.
                        var parameter = Expression.Parameter(typeof(Warehouse_Bin_TraceableItems), "x");

                        // Create a member expression for the property being validated.
                        var memberExpression = Expression.Property(parameter, propName);

                        // Create the lambda expression.
                        var lambda = Expression.Lambda<Func<Warehouse_Bin_TraceableItems, string>>(memberExpression, parameter);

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
