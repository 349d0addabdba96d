// Stand-in for the MAUI host (MainPage's BlazorWebView on a device): serves the app's Routes to a browser over Blazor Server.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Server;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using mibetix.NorsaVan;

var builder = WebApplication.CreateBuilder(args);
// The app's own registrations (MauiProgram's list); the web host keeps its own hosting, logging and configuration.
var hostTypes = new HashSet<System.Type>(builder.Services.Select(d => d.ServiceType));
foreach (var service in MauiProgram.CreateMauiAppBuilder().Services.Where(d => !hostTypes.Contains(d.ServiceType)))
{
    // On the device the BlazorWebView has one scope for the app's life; here each browser circuit has its own. The
    // FluentValidation validators load their rules once a process, so they are kept app-wide, as on the device.
    bool validator = service.Lifetime == ServiceLifetime.Scoped && service.ImplementationType != null && service.ServiceType.IsGenericType
        && service.ServiceType.GetGenericTypeDefinition() == typeof(FluentValidation.IValidator<>);
    builder.Services.Add(validator ? new ServiceDescriptor(service.ServiceType, service.ImplementationType, ServiceLifetime.Singleton) : service);
}
// MainPage's BlazorWebView renders Routes into #app of wwwroot/index.html; here index.html adds it by this name.
builder.Services.Configure<CircuitOptions>(options => options.RootComponents.RegisterForJavaScript<Routes>("routes"));
// The BlazorWebView passes messages of any size (a PDF made in the page comes back whole); Blazor Server's hub takes
// 32 KB unless told otherwise.
builder.Services.Configure<Microsoft.AspNetCore.SignalR.HubOptions>(o => o.MaximumReceiveMessageSize = null);
builder.WebHost.UseStaticWebAssets();

var app = builder.Build();
app.UseStaticFiles();
app.MapBlazorHub();
app.MapFallbackToFile("index.html");
app.Run();
