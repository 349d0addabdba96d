/*
 * Renders AssetsCreate over an HttpClient whose requests pass through SerialText to CrmFakeApi. It
 * submits a serial the uniqueness check reports as used, then one it reports as free. The field
 * serialUsedOn decides the check's plain-text answer, so changing it between submits flips the
 * result. Session values are set once in the static constructor, and per-test services in the
 * instance constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.Pages.Objects.AssetPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Xunit;

namespace mibetix.Tests.Objects
{
    /// <summary>The asset list's create form: a serial already held by another asset is refused before anything is stored.</summary>
    public class AssetCreateTests : BunitContext
    {
        private readonly CrmFakeApi Api = new CrmFakeApi();
        /// <summary>
        /// Text that /BeUniqueSerial answers; a non-empty value names the asset holding the serial.
        /// </summary>
        private string serialUsedOn = "Boiler A1";

        /// <summary>/BeUniqueSerial answers plain text (empty = free), as the form reads it.</summary>
        private sealed class SerialText : DelegatingHandler
        {
            private readonly AssetCreateTests owner;
            public SerialText(AssetCreateTests owner, HttpMessageHandler inner) : base(inner) { this.owner = owner; }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Sent on first so Api still records the request in Api.Calls; only the answer is
                // then replaced.
                var answer = await base.SendAsync(request, cancellationToken);
                if (request.RequestUri!.AbsolutePath == "/BeUniqueSerial")
                {
                    // The field is read at request time, so a change made during the test applies
                    // to the next check.
                    answer = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(owner.serialUsedOn, Encoding.UTF8, "text/plain") };
                }
                return answer;
            }
        }

        /// <summary>The signed-in session that the fields read (the company), as the app keeps it.</summary>
        static AssetCreateTests()
        {
            // Runs once before the first instance; the company and profile ids are stored as the
            // UTF-8 bytes of the text 1.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["CompanyID"] = Encoding.UTF8.GetBytes("1");
            mibetix.shared.Helpers.AppContext3.Current["ProfileDataID"] = Encoding.UTF8.GetBytes("1");
        }

        public AssetCreateTests()
        {
            mibetix.shared.Helpers.AppContext3.isBlazor = true;
            // Loose mode gives default results for JS calls that were not set up instead of
            // failing.
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton(new HttpClient(new SerialText(this, Api)) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
            foreach (var s in new[] { "/GetInvoicingStatus", "/GetEstimatesStatus", "/GetProjectsStatus", "/GetAssetsStatus", "/GetAIStatus", "/GetPSStatus", "/GetTSStatus", "/GetSOStatus" })
            {
                Api.On(s, true);
            }
            // The JSON stub for /BeUniqueSerial is recorded, but its body never reaches the form
            // because SerialText replaces it. /CreateAsset returns the same asset whatever is
            // posted.
            Api.On("/CreateNewAsset", new Assets { Active = true }).On("/GetAssetTypes", new List<Assets_Types>()).On("/GetAssetSubTypes", new List<Assets_SubTypes>()).On("/BeUniqueSerial", "")
               .On("/CreateAsset", (_, body) => new Assets { Name = "Boiler B2", SerialNumber = "SN-2002" });
        }

        [Fact]
        public void AssetsCreate_refuses_a_serial_in_use_and_stores_a_free_one()
        {
            Assets created = null;
            var cut = Render<AssetsCreate>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>())
                .AddCascadingValue("regionalVocab", new List<mibetix.shared.ModelsAuthCore.RegionalVocab>())
                .Add(c => c.contactCreated, (Action<bool, Assets>)((_, a) => created = a)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(Api.Calls("/GetAssetTypes")));
            cut.WaitForAssertion(() => Assert.NotNull(cut.Find("input[placeholder='Serial Number']")));
            cut.Find("input[placeholder='Name']").Change("Boiler B2");
            cut.Find("input[placeholder='Serial Number']").Change("SN-1001");
            cut.Find("form").Submit();
            // The first check answers with the used asset's name, which the form shows as its
            // refusal.
            cut.WaitForAssertion(() => Assert.Contains("Serial number already used on - Boiler A1", cut.Markup));
            Assert.Empty(Api.Calls("/CreateAsset"));
            // Exactly one check was sent, carrying the serial typed.
            Assert.Contains("SN-1001", Assert.Single(Api.Calls("/BeUniqueSerial")).Body);

            // An empty answer means the serial is free.
            serialUsedOn = "";
            cut.Find("input[placeholder='Serial Number']").Change("SN-2002");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Equal("SN-2002", created?.SerialNumber));
            // Single confirms the refused submit stored nothing: the one /CreateAsset call comes
            // from the second submit.
            string stored = Assert.Single(Api.Calls("/CreateAsset")).Body;
            Assert.Contains("Boiler B2", stored);
            Assert.Contains("SN-2002", stored);
        }
    }
}
