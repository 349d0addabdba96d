/*
 * Adds FluentValidation maximum-length rules for Customers_Addresses, taking the lengths from a
 * server endpoint. setRules posts the model's full type name and stores the reply in a static
 * AppContext3 list shared by all instances. For each entry it builds a typed property-access
 * expression and hangs a MaximumLength rule on it. The constructor sets the loaded flag in
 * AppContext3, and the outer catch in setRules resets it to false when the fetch or parsing
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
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
    public class CustomersAddressesModelValidator : AbstractValidator<Customers_Addresses>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	private readonly IHttpContextAccessor _httpContextAccessor;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public CustomersAddressesModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// The static flag marks that a fetch has been started; every instance adds its own rules,
		// reusing the fetched list once it exists.
		if(!AppContext3.loadedPropsCustomers_Addresses)
		{
		// The flag is set before the fetch and cleared again if the fetch fails.
		AppContext3.loadedPropsCustomers_Addresses = true;
		}
		
		
		try{
		setRules();
		} catch { }
        }

		
		public async void setRules()
		{

		

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.Customers_Addresses",
	spare = ""
};

try{

	var cancellationToken = default(CancellationToken);
					JsonSerializerOptions option = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                        
                    };
					
			 // A null or empty cached list triggers a new post, so if the endpoint returns an
			 // empty list, each new instance asks again.
			 if(AppContext3.allPropertiesCustomers_Addresses == null || !AppContext3.allPropertiesCustomers_Addresses.Any())
			 AppContext3.allPropertiesCustomers_Addresses = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCustomersAddresses", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesCustomers_Addresses.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(Customers_Addresses), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   var expression = Expression.Lambda<Func<Customers_Addresses, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     // Example: an entry with maxLength 60 yields MaximumLength(60) and the message "Max length is
     // 60"; an entry with a null maxLength adds no rule.
     RuleFor(expression).MaximumLength((int)prop.maxLength).WithMessage("Max length is " + prop.maxLength);
	   }     
		}catch(Exception ex)
		{}			
   
}	




}catch(Exception ex)
{ AppContext3.loadedPropsCustomers_Addresses = false; }
		}
    }
}
