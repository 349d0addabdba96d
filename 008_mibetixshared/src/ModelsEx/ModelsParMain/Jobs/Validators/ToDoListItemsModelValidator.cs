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
    public class ToDoListItemsModelValidator : AbstractValidator<ToDoListItems>, IAsyncDisposable, IDisposable
	{
	private readonly HttpService httpService;
	private readonly HttpClient _httpClient;
	private readonly IHttpContextAccessor _httpContextAccessor;
	 
	 public async ValueTask DisposeAsync()
	 {	 }
	 
	 public async void Dispose()
	 {	 }

        public ToDoListItemsModelValidator(IServiceProvider SP, HttpService _httpService, HttpClient httpClient)
		
		{        
		_httpClient = httpClient;
        httpService = _httpService;
		// The static flag marks that the property list has been requested; every instance adds
		// rules from the shared list, fetching it only while it is not yet loaded.
		if(!AppContext3.loadedPropsToDoListItems)
		{
		// The flag is set before the fetch; a failed fetch leaves the shared list unset, so a later
		// instance fetches it again.
		AppContext3.loadedPropsToDoListItems = true;
		}
		
		
		try{
		// With the list already cached, no await is reached, so the rules exist when the
		// constructor returns. Otherwise they appear once the reply is read, and a validation run
		// before then checks no lengths.
		setRules();
		} catch { }
        }

		
		public async void setRules()
		{

		

validationEntsData entDT = new validationEntsData()
{
	typess = "mibetix.shared.ModelsCore.ToDoListItems",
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
					
			 if(AppContext3.allPropertiesToDoListItems == null || !AppContext3.allPropertiesToDoListItems.Any())
			 AppContext3.allPropertiesToDoListItems = await (await _httpClient.PostAsJsonAsync($"/GetEntityLengthPropsToDoListItems", entDT, option, cancellationToken)).Content.ReadFromJsonAsync<List<validationEntsRet>>(option); 
foreach(var prop in AppContext3.allPropertiesToDoListItems.ToList()){
				try{
				var name = prop.name;
				var expressionString = "x => x." + name;
var parameter = Expression.Parameter(typeof(ToDoListItems), "x");
var propertyAccess = Expression.Property(parameter, name);
var constant = Expression.Constant("test");
	   var expression = Expression.Lambda<Func<ToDoListItems, string>>(propertyAccess, parameter);
	   if(prop.maxLength !=  null){   
     // Each rule's message carries the limit from the reply; for example, maxLength 255 gives "Max
     // length is 255".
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
