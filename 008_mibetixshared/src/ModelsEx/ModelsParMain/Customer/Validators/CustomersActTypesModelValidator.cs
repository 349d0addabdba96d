/*
 * Builds maximum-length rules for Customers_Activities_Items_Types_Mapping from property lengths
 * that a server endpoint supplies. The constructor stores the injected HttpClient and starts
 * setRules. setRules posts the model's full type name, caches the returned list of names and
 * lengths in a static AppContext3 field, and turns each entry into a FluentValidation rule. The
 * cached list is static, so only the first instance, or one created after an empty or failed
 * fetch, goes to the server; later instances build their rules from the cached list.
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
    public class CustomersActTypesModelValidator : AbstractValidator<Customers_Activities_Items_Types_Mapping>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public CustomersActTypesModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// The static flag records that a fetch has been started; every instance adds rules, reusing
		// the fetched list once it is available.
		if(!AppContext3.loadedPropsCustomers_Activities_Items_Types_Mapping)
		{
		// The flag is set before the fetch; a failed fetch leaves no list, so the next instance
		// fetches again.
		AppContext3.loadedPropsCustomers_Activities_Items_Types_Mapping = true;
		}
		
		
		// When the cached list is already filled, setRules reaches no await, so the rules are in
		// place before the constructor returns; otherwise they are added after the response
		// arrives.
		try{
		setRules();
		} catch { }
        }

		
		public async void setRules()
		{

		

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.Customers_Activities_Items_Types_Mapping",
	spare = ""
};

try{

	var cancellationToken = default(CancellationToken);
					// Preserve and case-sensitive names apply to both the request body and the
					// reply, so the reply's field names must match the validationEntsRet member
					// names in case as well.
					JsonSerializerOptions option = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                        
                    };
					
			 if(AppContext3.allPropertiesCustomers_Activities_Items_Types_Mapping == null || !AppContext3.allPropertiesCustomers_Activities_Items_Types_Mapping.Any())
			 AppContext3.allPropertiesCustomers_Activities_Items_Types_Mapping = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCustomersActivitiesItemsTypesMapping", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesCustomers_Activities_Items_Types_Mapping.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(Customers_Activities_Items_Types_Mapping), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   // An entry whose name is not a property of the model, or whose property is not a string,
	   // throws here, and the inner catch skips it.
	   var expression = Expression.Lambda<Func<Customers_Activities_Items_Types_Mapping, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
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
