/*
 * Validates CustomFormDetails with one fixed rule, a non-empty TitleText, and with maximum-length
 * rules built from lengths fetched from a server endpoint. The constructor sets the static loaded
 * flag and starts setRules. setRules adds the fixed rule synchronously before its first await,
 * then posts the model's full type name on each construction. It overwrites the static AppContext3
 * list with the reply and turns each entry that has a length into a MaximumLength rule.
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

namespace mibetix.shared.ModelsEx.ModelsParMain.Forms.Validators
{
    public class FormsModelValidator : AbstractValidator<CustomFormDetails>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public FormsModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// Every instance fetches and adds its own rules; the static flag only records the load.
		{
		// The flag is set before the fetch.
		AppContext3.loadedPropsCustomFormDetails = true;
		
		
		try{
		// setRules is async void, so the constructor returns before the length rules exist and this catch
		// only sees synchronous failures.
		setRules();
		} catch { }
		}
        }

		
		public async void setRules()
		{

		// This rule is added before the request, so it stays in force even when the fetch fails
		// and the outer catch drops every length rule.
		RuleFor(x => x.TitleText).NotEmpty().WithMessage("Please specify a form name");

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.CustomFormDetails",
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
					
			 // No error status is checked here; the body is still read, and a body that is not a
			 // JSON list throws into the outer catch.
			 AppContext3.allPropertiesCustomFormDetails = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsCustomFormDetails", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesCustomFormDetails.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(CustomFormDetails), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   // The lambda is typed to return string, so an entry naming a property of another type
	   // throws here and the inner catch skips it.
	   var expression = Expression.Lambda<Func<CustomFormDetails, string>>(propertyAccess, parameter);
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
