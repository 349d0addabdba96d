/*
 * Adds maximum-length rules for Customers, with lengths supplied by a server endpoint and cached
 * in a static AppContext3 list for the process. The constructor marks the static flag and starts
 * setRules. setRules posts the model's full type name only while the cached list is null or empty.
 * It then builds a string property-access expression for each cached entry and attaches
 * MaximumLength with a matching message.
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
    public class CustomersModelValidator : AbstractValidator<Customers>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public CustomersModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// The static flag records that the rule lengths have been requested in this process; every
		// instance adds its own rules from the shared list.
		if(!AppContext3.loadedPropsCustomers)
		{
		// The flag is set before the fetch; an instance that finds the shared list empty fetches again.
		AppContext3.loadedPropsCustomers = true;
		}
		
		
		try{
		setRules();
		} catch { }
        }

		
		public async void setRules()
		{



// typess carries the model's full type name as the request body; spare is sent empty.
validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.Customers",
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
					
			 // Two instances created before the first reply arrives both see an empty list and
			 // both post; the later reply replaces the earlier one in the shared field.
			 if(AppContext3.allPropertiesCustomers == null || !AppContext3.allPropertiesCustomers.Any())
			 AppContext3.allPropertiesCustomers = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCustomers", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesCustomers.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
	var parameter = Expression.Parameter(typeof(Customers), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
   var expression = Expression.Lambda<Func<Customers, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     // For an entry with maxLength 40, values longer than 40 characters fail with "Max length is
     // 40"; FluentValidation's MaximumLength lets a null string pass.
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
