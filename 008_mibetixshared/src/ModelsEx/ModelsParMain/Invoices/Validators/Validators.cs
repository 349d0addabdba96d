/*
 * Defines FluentValidation validators for Change_Orders and Sales_Invoices whose maximum-length
 * rules come from the server. Each constructor stores the HttpClient, sets
 * AppContext3.loadedPropsOrders and starts setRules. setRules POSTs the entity's type name to that
 * entity's endpoint, stores the reply in AppContext3.allPropertiesOrders and adds a MaximumLength
 * rule for each string property with a limit. Both classes write the same two AppContext3 members,
 * so whichever response arrives last decides what allPropertiesOrders holds.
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

namespace mibetix.shared.ModelsEx.ModelsParMain.Invoices.Validators
{
    public class ChangeOrdersModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Change_Orders>, IDisposable, IAsyncDisposable
    {
        private readonly mibetix.shared.ModelsEx.HttpService httpService;
        private readonly System.Net.Http.HttpClient _httpClient;
        private readonly IHttpContextAccessor _httpContextAccessor;


        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        /// <summary>
        /// Every construction sets loadedPropsOrders and starts setRules.
        /// </summary>
        public ChangeOrdersModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
        {
            this._httpClient = httpClient;
            this.httpService = _httpService;
            {
                // loadedPropsOrders is raised before the request and stays true even when the
                // fetch fails.
                AppContext3.loadedPropsOrders = true;
                try
                {
                    // setRules yields at its first await, so the constructor returns before the
                    // response; until then this validator has no rules.
                    setRules();
                }
                catch { }
            }
        }
        public async void setRules()
        {
            var cn = new validationEntsData
            {
                typess = "mibetix.shared.ModelsCore.Change_Orders",
                spare = ""
            };
            try
            {
                System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                // The reply is read with the same case-sensitive, reference-preserving options
                // used for the request; a body that is not JSON or does not fit
                // List<validationEntsRet> throws JsonException into the outer catch.
                AppContext3.allPropertiesOrders = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsChangeOrders", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
                foreach (var x in AppContext3.allPropertiesOrders.ToList())
                {
                    try
                    {
                        var propertyName = x.name;
                        var uP = "x => x." + propertyName;
                        var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Change_Orders), "x");
                        var prop = Expression.Property(param, propertyName);
                        var cnX = Expression.Constant("test");
                        // Expression.Property throws for a name Change_Orders lacks, and
                        // Expression.Lambda throws for a property that is not a string; either way
                        // only this entry is dropped.
                        var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Change_Orders, string>>(prop, param);

                        if (x.maxLength.HasValue)
                        {
                            // Entries without a maxLength add nothing, so the server decides which
                            // properties are limited; with maxLength 50, a 50-character value
                            // passes and a 51-character value fails.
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
    /// <summary>
    /// Validates Sales_Invoices the same way, with its own endpoint but the order members of
    /// AppContext3.
    /// </summary>
    public class InvoicesModelValidator : AbstractValidator<mibetix.shared.ModelsCore.Sales_Invoices>, IDisposable, IAsyncDisposable
    {
        private readonly mibetix.shared.ModelsEx.HttpService httpService;
        private readonly System.Net.Http.HttpClient _httpClient;
        private readonly IHttpContextAccessor _httpContextAccessor;


        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
        }
        public async void Dispose()
        {
        }
        public InvoicesModelValidator(IServiceProvider SP, mibetix.shared.ModelsEx.HttpService _httpService, System.Net.Http.HttpClient httpClient)
        {
            this._httpClient = httpClient;
            this.httpService = _httpService;
            // This sets loadedPropsOrders, the same flag ChangeOrdersModelValidator uses; every
            // instance runs setRules.
            {
                AppContext3.loadedPropsOrders = true;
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
                typess = "mibetix.shared.ModelsCore.Sales_Invoices",
                spare = ""
            };
            try
            {
                System.Text.Json.JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                // Assigning here replaces any list a ChangeOrdersModelValidator stored, so
                // afterwards its entries describe Sales_Invoices properties.
                AppContext3.allPropertiesOrders = await (await this._httpClient.PostAsJsonAsync("/GetEntityLengthPropsInvoices", cn, options)).Content.ReadFromJsonAsync<List<validationEntsRet>>(options);
                // ToList copies the list, so later replacements of the shared field do not change
                // the entries this loop visits.
                foreach (var x in AppContext3.allPropertiesOrders.ToList())
                {
                    try
                    {
                        var propertyName = x.name;
                        var uP = "x => x." + propertyName;
                        var param = Expression.Parameter(typeof(mibetix.shared.ModelsCore.Sales_Invoices), "x");
                        var prop = Expression.Property(param, propertyName);
                        var cnX = Expression.Constant("test");
                        var lambda = Expression.Lambda<Func<mibetix.shared.ModelsCore.Sales_Invoices, string>>(prop, param);

                        if (x.maxLength.HasValue)
                        {
                            // The limit is appended to the message, so maxLength 200 yields "Max
                            // length is 200" without the property name; a null value passes this
                            // check.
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
