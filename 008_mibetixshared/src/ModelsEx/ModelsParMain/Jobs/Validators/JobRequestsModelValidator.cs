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
		// The static flag lets only the first instance in the process fetch and add rules; later
		// instances get no rules at all.
		if(!AppContext3.loadedPropsJobRequests)
		{
		// The flag is set before the fetch, so a failed fetch is never retried.
		AppContext3.loadedPropsJobRequests = true;
		
		
		try{
		// setRules is async void, so the constructor returns before any rule exists and this catch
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
					
			 AppContext3.allPropertiesJobRequests = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsJobRequests", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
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


        // This rule is only added after the fetch succeeds; if the request or parsing fails, it is
        // skipped too.
        RuleFor(x => x.Details).NotEmpty().WithMessage("Job must have details");

}catch(Exception ex)
{ }
		}

    }
}
