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
    /// <summary>
    /// Validates JobRequests with maximum-length rules fetched from the server plus required job
    /// details.
    /// </summary>
    public class JobRequestsModelValidator : AbstractValidator<JobRequests>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public JobRequestsModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// Every instance adds its own rules; the length properties are fetched until one fetch
		// succeeds and are then taken from the cached list.
		RuleFor(x => x.Details).NotEmpty().WithMessage("Job must have details");
		{
		
		
		try{
		// setRules is async void, so the constructor returns before the length rules exist and this catch
		// only sees synchronous failures.
		setRules();
		} catch { }
		}
        }

		
		public async void setRules()
		{

		

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.JobRequests",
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
					
			 if(!AppContext3.loadedPropsJobRequests)
			 {
			 AppContext3.allPropertiesJobRequests = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsJobRequests", entDT, option, cancellationToken)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
			 }
// A property that does not exist or is not a string throws while the lambda is built, and that
// entry is skipped.
foreach(var prop in AppContext3.allPropertiesJobRequests.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(JobRequests), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   var expression = Expression.Lambda<Func<JobRequests, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     RuleFor(expression).MaximumLength((int)prop.maxLength).WithMessage("Max length is " + prop.maxLength);
	   }     
		}catch(Exception ex)
		{}			
   
}	


        // The flag is only set after the fetch and parsing succeed, so a failed fetch is retried.
        AppContext3.loadedPropsJobRequests = true;

}catch(Exception ex)
{ }
		}

    }
}
