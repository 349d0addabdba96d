/*
 * Builds the MAUI Blazor app: MAUI and toolkit setup, fonts, a per-activity Firebase init hook,
 * and many DI registrations with singleton or scoped lifetimes. Building the builder also sets
 * process-wide statics as a side effect. These are the default thread cultures, Newtonsoft JSON
 * defaults, the Syncfusion license, AppContext3 configuration and the FluentValidation cascade
 * mode. They take effect whenever CreateMauiAppBuilder runs, even if Build is never called.
 * Services registered here are resolved only after Build, so the order of registrations among
 * themselves does not matter.
 */
using System.Globalization;
using Blazored.LocalStorage;
using CommunityToolkit.Maui;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.LifecycleEvents;
using Newtonsoft.Json;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using SendGrid.Helpers.Mail;
using Syncfusion.Blazor;
using Syncfusion.Licensing;
using Tewr.Blazor.FileReader;
using mibetix.auth;
using mibetix.NorsaVan;
using mibetix.NorsaVan.Platforms.Android.Services;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.Helpers;
using Helpers = mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Admin.Emailers;


namespace mibetix.NorsaVan
{
    public static class MauiProgram
    {
        /// <summary>
        /// Hooks Android's activity OnCreate so FirebaseApp.InitializeApp runs with that activity
        /// each time an activity is created, including recreation after a configuration change.
        /// </summary>
        private static MauiAppBuilder RegisterFirebase(this MauiAppBuilder builder)
        {
            builder.ConfigureLifecycleEvents(events =>
            {
                events.AddAndroid(android => android.OnCreate((activity, bundle) =>
                    Firebase.FirebaseApp.InitializeApp(activity)));
            });

            return builder;
        }
        public static MauiApp CreateMauiApp() => CreateMauiAppBuilder().Build();

        /// <summary>
        /// The app's builder with every registration made; CreateMauiApp builds it, a host without MAUI
        /// takes its services.
        /// </summary>
        public static MauiAppBuilder CreateMauiAppBuilder()
        {
            // All services must be added to b before Build is called; after Build the service
            // collection can no longer be changed.
            var b = MauiApp.CreateBuilder();
            b
     .UseMauiApp<App>()
     .UseMauiCommunityToolkit()
     .ConfigureFonts(fonts =>
     {
         // The second argument is the alias that styles and XAML use to refer to the font file
         // named first.
         fonts.AddFont("OpenSans-Bold.ttf", "OpenSansBold");
         fonts.AddFont("OpenSans-BoldItalic.ttf", "OpenSansBoldItalic");
         fonts.AddFont("OpenSans-Italic.ttf", "OpenSansItalic");
         fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
         fonts.AddFont("Arial-Bold.ttf", "ArialBold");
         fonts.AddFont("Arial-BoldItalic.ttf", "ArialBoldItalic");
         fonts.AddFont("Arial-Italic.ttf", "ArialItalic");
         fonts.AddFont("Arial-Regular.ttf", "ArialRegular");
         fonts.AddFont("Roboto-Medium.ttf", "RobotoMedium");
         fonts.AddFont("Roboto-Regular.ttf", "RobotoRegular");
     });

            b.Services.AddMauiBlazorWebView();
            b.RegisterFirebase();


            // This applies to every thread that has not set its own culture, so formatting ignores
            // the device locale. For example, 1234.5 with "N2" gives "1,234.50" even on a device
            // set to a comma-decimal locale.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");

            // The HttpClient factory below reads ApiDomain from its own new GlobalVariable, not
            // from this singleton.
            b.Services.AddSingleton<GlobalVariable>();
            b.Services.AddFileReaderService(options => options.InitializeOnFirstCall = true);
            b.Services.AddBlazoredLocalStorage();
            b.Services.AddAuthorizationCore();



            // Scoped services have one instance per DI scope; within one scope, every consumer
            // gets the same authentication service and state provider.
            b.Services.AddScoped<IAuthenticationService, AuthenticationService>();
            b.Services.AddScoped<AuthenticationStateProvider, AuthStateProvider>();


            b.Services.AddScoped<TokenProvider>();
            b.Services.AddScoped<HttpService>();

            // The factory runs once per scope. new Uri throws if ApiDomain is not an absolute URI,
            // so resolving HttpClient fails at that point.
            b.Services.AddScoped<HttpClient>(x =>
            {
                var GbVar = new GlobalVariable();
                Uri BaseUri = new Uri(GbVar.ApiDomain);

                // Five minutes replaces HttpClient's 100-second default timeout, so long requests
                // are not cancelled early.
                var requestHandler = new HttpClient
                {
                    BaseAddress = BaseUri,
                    Timeout = TimeSpan.FromMinutes(5)
                };


                return requestHandler;
            });

            b.Services.AddScoped<CalcTotalsInvoice>();
            b.Services.AddScoped<CalcTotalsChangeOrder>();
            b.Services.AddScoped<CalcTotals>();
            b.Services.AddScoped<PermissionsMethodsClient>();
            b.Services.AddScoped<MelbeVik.TimeSheetCard.TSPopup>();
            // The contracts alerts page (001) injects its ScreenSizeJSInterop; nothing else registered it.
            b.Services.AddScoped<mibetix.Administration.ScreenSizeJSInterop>();

            b.Services.AddScoped<shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            b.Services.AddScoped<shared.Services.ZipTaxService>();

            //Guide Methods
            b.Services.AddScoped<Helpers.GuideMethodsStart>();
            b.Services.AddScoped<Helpers.GuideMethodsInvStart>();


            b.Services.AddScoped<Helpers.GuideMethodsMeasurements>();
            b.Services.AddScoped<Helpers.GuideMethodsQuotePreview>();

            b.Services.AddScoped<Helpers.GuideMethodsTrades>();

            b.Services.AddScoped<Helpers.GuideMethodsMaterials>();
            b.Services.AddScoped<Helpers.GuideMethodsMaterialsCost>();
            b.Services.AddScoped<Helpers.GuideMethods>();
            b.Services.AddScoped<Helpers.GuideMethodsMatList>();
            b.Services.AddScoped<Helpers.GuideMethodsMatInvList>();
            b.Services.AddScoped<Helpers.GuideMethodsMatEdit>();
            b.Services.AddScoped<Helpers.GuideMethodsMatInvEdit>();


            b.Services.AddScoped<Helpers.GuideMethodsMaps>();

            b.Services.AddScoped<Helpers.GuideMethodsTakeOffs>();
            b.Services.AddScoped<Helpers.GuideMethodsTakeOffsMeasure>();
            b.Services.AddScoped<Helpers.GuideMethodsTakeOffsMeasurements>();
            b.Services.AddScoped<Helpers.GuideMethodsTakeOffsPlansPage>();



            b.Services.AddScoped<Helpers.GuideMethodsCoverage>();

            b.Services.AddScoped<Helpers.GuideMethodsEstimateDetails>();
            b.Services.AddScoped<shared.Helpers.GuideMethodsInvoiceDetails>();
            b.Services.AddScoped<Helpers.GuideMethodsEstimateLocation>();

            b.Services.AddScoped<Helpers.GuideMethodsLogDocs>();
            b.Services.AddScoped<Helpers.GuideMethodsLogQR>();
            b.Services.AddScoped<Helpers.GuideMethodsSupplierCreate>();
            b.Services.AddScoped<Helpers.GuideMethodsLogCustomerCreate>();
            b.Services.AddScoped<Helpers.GuideMethodsLogProductCreate>();
            b.Services.AddScoped<Helpers.GuideMethodsLogProductDetails>();
            b.Services.AddScoped<Helpers.GuideMethodsLogProductCosting>();



            // Singletons live for the whole process and are shared across all scopes.
            b.Services.AddSingleton<IFireBaseService, FireBaseService>();


            // Three separate foreground-service interfaces, each bound to its own Android
            // implementation.
            b.Services.AddSingleton<IForegroundService, startServiceAndroid>();
            b.Services.AddSingleton<IForegroundServiceMain, startServiceAndroidMain>();
            b.Services.AddSingleton<IForegroundServiceCost, startServiceAndroidCost>();



            b.Services.AddSingleton<ICameraServiceInterface, CameraService>();
            b.Services.AddSingleton<ITextSpeechServiceInterface, TextSpeechService>();
            b.Services.AddSingleton<ILauncherServiceInterface, LauncherService>();

            // Newtonsoft calls this factory whenever JsonConvert serializes without explicit
            // settings. Ignore drops a property that would loop back to an object already being
            // written, instead of throwing. Indented adds line breaks and spacing to the output.
            JsonConvert.DefaultSettings = () =>
            {
                return new JsonSerializerSettings()
                {
                   Formatting = Formatting.Indented,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                };
            };

            b.Services.AddScoped<sendMethod>();

            b.Services.AddScoped<AppContext3>();


            //Validators for shared models
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Contacts.Validators.ContactsModelValidator>();
            // Each call scans the whole assembly that contains the named type and registers every
            // validator found there, not only that one.
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.StocksModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.StocksPricesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.StocksWarehouseBinItemsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.TraceableBinItemsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.StocksAlternatesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators.StocksAlternateSuppliersModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Reminders.Validators.ReminderTempModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParAuth.Company.Validators.CompanyModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParAuth.CompanyNotification.Validators.CompanyNotificationModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParAuth.Company.Validators.CompanyTimechargeVisModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Users.Validators.UsersModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Users.Validators.UsersUsersModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Customer.Validators.CustomersModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Customer.Validators.CustomersChargeRatesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Customer.Validators.CustomersActTypesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Customer.Validators.CustomersAddressesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Asset.Validators.AssetsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Asset.Validators.AssetsTypesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Asset.Validators.AssetsSubTypesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Asset.Validators.AssetsLocationModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators.ToDoListItemsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators.ActivitiesItemsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators.JobRequestsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Jobs.Validators.ActivitiesItemsDaysModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Forms.Validators.FormsModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Orders.Validators.OrdersModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Invoices.Validators.InvoicesModelValidator>();
            b.Services.AddValidatorsFromAssemblyContaining<mibetix.shared.ModelsEx.ModelsParMain.Invoices.Validators.ChangeOrdersModelValidator>();

            
            //Syncfusion License
            b.Services.AddSyncfusionBlazor(options => { options.Animation = GlobalAnimationMode.Disable; });
            // MatBlazor is registered next to Syncfusion, so components from both libraries can be
            // injected.
            b.Services.AddMatBlazor();

            // The license is registered during builder setup, before any Syncfusion component
            // renders.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            // Tells AppContext3 it runs in a Blazor app.
            AppContext3.Configure(isblazor: true);

            // At least within each rule chain, validation of a property stops at the first
            // failure. For example, an empty value checked by NotEmpty().EmailAddress() reports
            // one error, not two.
            ValidatorOptions.Global.CascadeMode = CascadeMode.Stop;

            // This adds the Xam.Plugins.Fingerprint to maui framework
            b.Services.AddSingleton<IFingerprint>(CrossFingerprint.Current);

            // The builder is returned unbuilt; CreateMauiApp builds it, while other callers can
            // take its Services.
            return b;

        }

    }
}
