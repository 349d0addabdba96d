using System;
using System.Collections.Generic;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsAuthCore;
using RenameField = mibetix.shared.ModelsCore.RenameField;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.UsersMods
{
    /// <summary>The users and timesheet tests set the signed-in session (AppContext3) and so run on their own.</summary>
    [CollectionDefinition("UsersMods", DisableParallelization = true)]
    public class UsersModsCollection { }

    /// <summary>
    /// The services the users and timesheet pages inject, over a fake back end (CrmFakeApi) that each test fills.
    /// </summary>
    [Collection("UsersMods")]
    public abstract class UsersModsContext : BunitContext
    {
        protected readonly CrmFakeApi Api = new CrmFakeApi();

        protected UsersModsContext()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            // A signed-in admin, as the login leaves it: the fields read the profile's id before wording their labels.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["ProfileDataID"] = System.Text.Encoding.UTF8.GetBytes("1");
            mibetix.shared.Helpers.AppContext3.Current["IsAdmin"] = System.Text.Encoding.UTF8.GetBytes("True");
            mibetix.shared.Helpers.AppContext3.Current["CompanyID"] = System.Text.Encoding.UTF8.GetBytes("1");
            mibetix.shared.Helpers.AppContext3.Current["CompanyCountry"] = System.Text.Encoding.UTF8.GetBytes("<Countries><CountryID>4</CountryID></Countries>");
            Services.AddSingleton(new HttpClient(Api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            Services.AddFileReaderService();
            Services.AddSingleton(new mibetix.MelbeVik.TimeSheetCard.TSPopup());
        }

        protected override void Dispose(bool disposing)
        {
            foreach (var key in new[] { "ProfileDataID", "IsAdmin", "CompanyID", "CompanyCountry" })
                mibetix.shared.Helpers.AppContext3.Current[key] = null;
            base.Dispose(disposing);
        }

        /// <summary>Renders a tab with the cascading values the details tabs read (renames, regional wording, layout, edit state).</summary>
        protected IRenderedComponent<TComponent> RenderTab<TComponent>(Action<ComponentParameterCollectionBuilder<TComponent>> parameters = null)
            where TComponent : IComponent
        {
            return Render<TComponent>(p =>
            {
                p.AddCascadingValue("renameFields", new List<RenameField>());
                p.AddCascadingValue("regionalVocab", new List<RegionalVocab>());
                p.AddCascadingValue("layoutID", string.Empty);
                p.AddCascadingValue("_isEditing", false);
                p.AddCascadingValue("configItems", new controlsConfigTemp());
                parameters?.Invoke(p);
            });
        }
    }
}
