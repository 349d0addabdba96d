/*
 * Defines four FluentValidation validators for asset entities (location history, assets, sub-types
 * and types) that share one pattern. Each constructor stores the injected HttpClient, raises the
 * entity's loadedProps flag in AppContext3 and starts setRules. setRules POSTs the entity's full
 * type name to that entity's own GetEntityLengthProps endpoint and stores the returned list in the
 * matching AppContext3 field. It then adds a MaximumLength rule for each listed string property
 * that carries a length. The classes differ only in entity type, endpoint and AppContext3 members.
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

namespace mibetix.shared.ModelsEx.ModelsParMain.Asset.Validators
{
	public class AssetsLocationModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Assets_LocationHistory>, IDisposable, IAsyncDisposable
	{
		private readonly mibetix.shared.ModelsEx.HttpService httpService;
		private readonly System.Net.Http.HttpClient _httpClient;


		/// <summary>
		/// Both dispose methods are empty, so disposing the validator leaves the injected
		/// HttpClient and HttpService untouched.
		/// </summary>
		public async System.Threading.Tasks.ValueTask DisposeAsync()
		{
		}
		public async void Dispose()
		{
		}
		/// <summary>
		/// The static flag is set before fetching; every instance registers its own rules.
		/// </summary>
		public AssetsLocationModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			{
				AppContext3.loadedPropsAssets_LocationHistory = true;
				try
				{
					// The call comes back at setRules' first await, so the constructor finishes
					// before any length rule exists; a validation run before the response arrives
					// checks none of them.
					setRules();
				}
				catch { }
			}
		}
		public async void setRules()
		{
			// typess carries the same full type name that the generic argument names; spare is
			// sent empty.
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsCore.Assets_LocationHistory",
				spare = ""
			};
			try
			{
				// The same options serialize the request and parse the reply: with Preserve,
				// System.Text.Json writes and reads $id/$ref metadata, and names in the reply are
				// matched to validationEntsRet members case-sensitively.
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				// The relative path is resolved against the HttpClient's BaseAddress; a send
				// failure, a non-JSON body or a JSON null reply lands in the outer catch, and then
				// no length rules are added.
				AppContext3.allPropertiesAssets_LocationHistory = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsAssetsLocationHistory", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				foreach(var x in AppContext3.allPropertiesAssets_LocationHistory.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Assets_LocationHistory), "x");
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Assets_LocationHistory, string>>(prop, param);
						
						if (x.maxLength.HasValue)
						{
						// The message is fixed text with the limit appended, so maxLength 255
						// gives "Max length is 255"; it does not name the property.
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
	public class AssetsModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Assets>, IDisposable, IAsyncDisposable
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
		/// Every instance runs setRules; the flag is set before the fetch.
		/// </summary>
		public AssetsModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			{
				AppContext3.loadedPropsAssets = true;
				try
				{
					setRules();
				}
				catch { }
			}
		}
		public async void setRules()
		{
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsCore.Assets",
				spare = ""
			};
			try
			{
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				// The list is stored in AppContext3 before any rule is built, so it stays set
				// there even if every entry is later skipped.
				AppContext3.allPropertiesAssets = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsAssets", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				foreach(var x in AppContext3.allPropertiesAssets.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Assets), "x");
						// Expression.Property throws ArgumentException when Assets has no property
						// with that name, and the catch below then skips only this entry.
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Assets, string>>(prop, param);
						
						if (x.maxLength.HasValue)
						{
						// For an entry naming a string property with maxLength 20, a 20-character
						// value passes and a 21-character value fails with "Max length is 20"; a
						// null value passes, and an entry whose maxLength is null adds nothing.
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
	public class AssetsSubTypesModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Assets_SubTypes>, IDisposable, IAsyncDisposable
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
		/// Every instance runs setRules; the flag is set before the fetch.
		/// </summary>
		public AssetsSubTypesModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			{
				AppContext3.loadedPropsAssets_SubTypes = true;
				try
				{
					setRules();
				}
				catch { }
			}
		}
		public async void setRules()
		{
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsCore.Assets_SubTypes",
				spare = ""
			};
			try
			{
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				AppContext3.allPropertiesAssets_SubTypes = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsAssetsSubTypes", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				// ToList copies the shared list, so the loop walks a snapshot even if another
				// instance assigns a new list to allPropertiesAssets_SubTypes meanwhile.
				foreach(var x in AppContext3.allPropertiesAssets_SubTypes.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Assets_SubTypes), "x");
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						// Func<Assets_SubTypes, string> requires the property to be of type
						// string; for an int or DateTime property Expression.Lambda throws and the
						// entry adds no rule.
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Assets_SubTypes, string>>(prop, param);
						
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
	public class AssetsTypesModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Assets_Types>, IDisposable, IAsyncDisposable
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
		/// Every instance runs setRules; the flag is set before the fetch.
		/// </summary>
		public AssetsTypesModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
		{
			this._httpClient = httpClient;
			this.httpService = _httpService;
			{
				AppContext3.loadedPropsAssets_Types = true;
				try
				{
					setRules();
				}
				catch { }
			}
		}
		public async void setRules()
		{
			var cn = new validationEntsData
			{
				typess = "mibetix.shared.ModelsCore.Assets_Types",
				spare = ""
			};
			try
			{
				System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
				options.PropertyNameCaseInsensitive = false;
				options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
				options.MaxDepth = 128;
				// An empty list completes without error and leaves this validator with no rules at
				// all, since it declares none in code.
				AppContext3.allPropertiesAssets_Types = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsAssetsTypes", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
				foreach(var x in AppContext3.allPropertiesAssets_Types.ToList())
				{
					try
					{
						var propertyName = x.name;
						var uP = "x => x." + propertyName;
						var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Assets_Types), "x");
						var prop = Expression.Property(param, propertyName);
						var cnX = Expression.Constant("test");
						var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Assets_Types, string>>(prop, param);
						
						if (x.maxLength.HasValue)
						{
						// Each call adds a separate rule, so a property listed twice gets two
						// rules and can report the message twice.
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
