/*
 * Validates Customers_Contacts with two fixed rules, a required first name and an email format
 * check on the work email, plus maximum-length rules fetched from the server. The constructor
 * registers the fixed rules, raises the loadedProps flag in AppContext3 and starts setRules.
 * setRules POSTs the type name, stores the reply in AppContext3 and adds one length rule per
 * string property that has a limit. A failed fetch clears the flag again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Metadata.Profiles.Exif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParMain.Contacts.Validators
{
	public class ContactsModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Customers_Contacts>, IDisposable, IAsyncDisposable
	{
		private readonly mibetix.shared.ModelsEx.HttpService httpService;
		private readonly System.Net.Http.HttpClient _httpClient;


		public async System.Threading.Tasks.ValueTask DisposeAsync()
		{
		}
		public async void Dispose()
		{
		}
		/// <summary>
		/// The static flag is set before the rules are fetched. Every instance runs setRules, so
		/// each one adds the length rules of its own.
		/// </summary>
		public ContactsModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			// These two rules are registered before setRules starts, so they apply from
			// construction on; NotEmpty rejects null, an empty string and whitespace only.
			RuleFor(x => x.Firstname).NotEmpty().WithMessage("Please specify a first name");
			// AspNetCoreCompatible only checks for a single @ with text on both sides, so a@b
			// passes; a null WorkEmail passes too, because the rule does not demand a value.
			RuleFor(x => x.WorkEmail).EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithMessage("Must be a valid email address");
			{
				AppContext3.loadedPropsCustomers_Contacts = true;
				try
				{
					setRules();
				}
				catch { }
			}
		}
		/// <summary>
		/// Fetches the server's length limits for Customers_Contacts and adds one MaximumLength
		/// rule for each property that has a limit.
		/// </summary>
		public async void setRules()
		{
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsCore.Customers_Contacts",
				spare = ""
			};
			try
			{
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				AppContext3.allPropertiesCustomers_Contacts = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsCustomersContacts", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				foreach(var x in AppContext3.allPropertiesCustomers_Contacts.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Customers_Contacts), "x");
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Customers_Contacts, string>>(prop, param);
						
						if (x.maxLength.HasValue)
						{
						RuleFor(lambda).MaximumLength(x.maxLength.Value).WithMessage("Max length is " + x.maxLength.Value);
						}
					}
					catch (Exception ex)
					{
					}
				}
				

			}
			catch (Exception ex) { AppContext3.loadedPropsCustomers_Contacts = false; }
		}
	}

}
