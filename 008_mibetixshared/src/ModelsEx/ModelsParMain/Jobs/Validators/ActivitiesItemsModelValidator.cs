/*
 * Validates Activities_Items with a required UserDefinedReference and with maximum-length rules
 * whose lengths come from a server endpoint. The constructor adds the fixed rule and then starts
 * setRules. setRules posts the model's full type name only while the static AppContext3 list is
 * null or empty, stores the reply there and sets the loaded flag. It then builds one MaximumLength
 * rule for each entry with a non-null length.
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

namespace mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators
{
    public class ActivitiesItemsModelValidator : AbstractValidator<Activities_Items>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public ActivitiesItemsModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// Every instance adds the required reference rule and the length rules; the length data is
		// fetched once per process and fetched again if an earlier fetch failed.
		RuleFor(x => x.UserDefinedReference).NotEmpty().WithMessage("Job must have a valid reference");
		{
		
		
		try{
		// setRules is async void, so the constructor can return before the length rules exist and
		// this catch only sees synchronous failures.
		setRules();
		} catch { }
		}
        }

		
		public async void setRules()
		{

		

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.Activities_Items",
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
					
			 if(AppContext3.allPropertiesActivities_Items == null || !AppContext3.allPropertiesActivities_Items.Any())
			 {
			 // EnsureSuccessStatusCode throws on a non-success status before the body is read. An
			 // error reply therefore leaves the cached list and the loaded flag unchanged, and the
			 // next instance posts again.
			 AppContext3.allPropertiesActivities_Items = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsActivitiesItems", entDT, option, cancellationToken)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
			 AppContext3.loadedPropsActivities_Items = true;
			 }
// If the reply body is JSON null, the stored list is null and ToList throws into the outer catch;
// the null list also makes the next instance post again.
foreach(var prop in AppContext3.allPropertiesActivities_Items.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(Activities_Items), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   var expression = Expression.Lambda<Func<Activities_Items, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     // Example: an entry with maxLength 20 makes a 21-character value fail with "Max length is
     // 20", while a 20-character value passes.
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
