/*
 * Builds a test context holding the app's own service registrations, then renders the router at a
 * given address and checks which page appears. Only registrations whose service types the test
 * context lacks are copied, except that authorization types always come from the app. Everything
 * is set up before Render so the first render already sees the final services and address.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.NorsaVan;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.App
{
    public class RoutesTests
    {
        [Fact]
        public void LoginRouteShowsTheSignInForm()
        {
            using var ctx = new BunitContext();
            // Loose mode answers every script call with a default result instead of failing on
            // calls the test has not set up.
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            // The app's own registrations (MauiProgram's), sign-in included; the test keeps its renderer, navigation and script runtime.
            var testTypes = new HashSet<System.Type>(ctx.Services.Select(d => d.ServiceType).Where(t => !t.Namespace.Contains("Authorization")));
            // Authorization types are left out of the set, so the app's registrations for them are
            // added after the test's own. With Microsoft dependency injection, the last
            // registration of a type is the one resolved.
            foreach (var service in MauiProgram.CreateMauiAppBuilder().Services.Where(d => !testTypes.Contains(d.ServiceType)))
            {
                ctx.Services.Add(service);
            }
            // The address is set before rendering, so the router's first render already matches
            // /login.
            ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/login");

            var cut = ctx.Render<Routes>();
            cut.WaitForAssertion(() => Assert.Contains("Already have an account?", cut.Markup));
            // The landing markup offers a Log In span, and clicking it leads to the sign-in form.
            cut.FindAll("span").First(s => s.TextContent == "Log In").Click();

            cut.WaitForAssertion(() => Assert.NotNull(cut.Find("form input#email")));
            Assert.Contains("Sign In", cut.Find("form").TextContent + cut.Find("form").InnerHtml);
            Assert.Contains("Forgotten password?", cut.Find("form").TextContent);
        }

        [Fact]
        public void ActivationLinkOpensItsPageSignedOut()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var testTypes = new HashSet<System.Type>(ctx.Services.Select(d => d.ServiceType).Where(t => !t.Namespace.Contains("Authorization")));
            foreach (var service in MauiProgram.CreateMauiAppBuilder().Services.Where(d => !testTypes.Contains(d.ServiceType)))
            {
                ctx.Services.Add(service);
            }
            // Both routes answer false. The client is registered after the app's services, so
            // under last-registration-wins it is the HttpClient the pages resolve.
            var api = new PageApi();
            api.Routes["/testUniqueProfileD"] = _ => false;
            api.Routes["/IsSubTempemail"] = _ => false;
            ctx.Services.AddSingleton(new System.Net.Http.HttpClient(api) { BaseAddress = new System.Uri("http://api.test/") });
            var nav = ctx.Services.GetRequiredService<NavigationManager>();
            nav.NavigateTo("/Admin/activate?u=ada%40example.com");

            var cut = ctx.Render<Routes>();

            cut.WaitForAssertion(() => Assert.Contains("Account already active", cut.Markup));
            // The address still holds the activation path, so the page was shown signed out rather
            // than redirected away.
            Assert.Contains("/Admin/activate", nav.Uri);
        }
    }
}
