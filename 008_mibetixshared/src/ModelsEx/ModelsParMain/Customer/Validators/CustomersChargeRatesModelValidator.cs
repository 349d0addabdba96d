/*
 * Fetches maximum lengths for Customer_ChargeRates from a server endpoint and turns them into
 * FluentValidation rules. setRules posts on each construction and overwrites the static
 * AppContext3 list with the reply. Every instance therefore makes one request, and the shared list
 * holds the latest reply. Each entry with a length becomes a MaximumLength rule on the named
 * string property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FluentValidation;
using mibetix.shared.ModelsCore;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.Helpers;
using System.Threading;
using System.Threading.Tasks;

namespace mibetix.shared.ModelsEx.ModelsParMain.Customer.Validators
{
    public class CustomersChargeRatesModelValidator : AbstractValidator<Customer_ChargeRates>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public CustomersChargeRatesModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// The static flag records that rules were requested; every instance still fetches and adds
		// its own rules.
		if(!AppContext3.loadedPropsCustomer_ChargeRates)
		{
		// The flag is set before the fetch; later instances request their own rules below.
		AppContext3.loadedPropsCustomer_ChargeRates = true;
		}
		
		
		try{
		// setRules is async void, so the constructor returns at the first await and this instance
		// has no length rules until the reply is read. A failure after that point is handled only
		// by setRules' own catch.
		setRules();
		} catch { }
        }

		
		public async void setRules()
		{

		
var cancellationToken = default(CancellationToken);
validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.Customer_ChargeRates",
	spare = ""
};

try{

					JsonSerializerOptions option = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                        
                    };
					
			 // If the reply body deserializes to null, the static list is left null and ToList
			 // then throws into the outer catch, so no length rules are added.
			 AppContext3.allPropertiesCustomer_ChargeRates = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCustomerChargeRates", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesCustomer_ChargeRates.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(Customer_ChargeRates), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   var expression = Expression.Lambda<Func<Customer_ChargeRates, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     // Two entries with the same name add two separate rules, each checking its own limit.
     RuleFor(expression).MaximumLength((int)prop.maxLength).WithMessage("Max length is " + prop.maxLength);
	   }     
		}catch(Exception ex)
		{}			
   
}	

}catch(Exception ex)
{ }
		}
    }
}
