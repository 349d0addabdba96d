/*
 * Builds a FluentValidation validator for Companies_Notifications whose maximum-length rules are
 * fetched from the server at run time instead of being written in code. The constructor stores the
 * injected HttpClient, raises the loadedProps flag in AppContext3 and starts setRules. setRules
 * POSTs the entity's full type name, keeps the returned property list in AppContext3 and turns
 * each entry that carries a length into a MaximumLength rule on a string property.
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
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx.ModelsParAuth.CompanyNotification.Validators
{
	public class CompanyNotificationModelValidator : AbstractValidator<mibetix.shared.ModelsAuthCore.Companies_Notifications>, IDisposable, IAsyncDisposable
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
		/// Unlike the other validators, this one takes no IServiceProvider. Every instance runs
		/// setRules.
		/// </summary>
		public CompanyNotificationModelValidator(mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			{
				AppContext3.loadedPropsCompanies_Notifications = true;
				try
				{
					// setRules returns here at its first await, so construction ends while the
					// request is still open and the length rules join this instance only once the
					// response arrives.
					setRules();
				}
				catch { }
			}
		}
		public async void setRules()
		{
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsAuthCore.Companies_Notifications",
				spare = ""
			};
			try
			{
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				// The reply replaces the shared list in AppContext3; a JSON null body makes the
				// ToList below throw, and the outer catch then leaves this validator with no
				// rules.
				AppContext3.allPropertiesCompanies_Notifications = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsCompaniesNotifications", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				foreach(var x in AppContext3.allPropertiesCompanies_Notifications.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsAuthCore.Companies_Notifications), "x");
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						// The lambda is typed Func<T, string>, so Expression.Lambda throws for a
						// non-string property and Expression.Property throws for a name the type
						// lacks; the inner catch drops only that entry.
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsAuthCore.Companies_Notifications, string>>(prop, param);
						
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
			catch (Exception ex) { }
		}
	}

}
