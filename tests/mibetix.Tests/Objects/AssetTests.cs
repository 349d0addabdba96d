/*
 * Renders the asset and contract dialogs and detail pages with bUnit, with every HTTP request
 * answered by a CrmFakeApi route table. A test registers the routes it needs and renders the
 * component. It then calls openDialog through InvokeAsync, clicks or submits, and waits for the
 * component's callback. Last it reads the recorded request (body or path and query) to check what
 * was sent. The static constructor fills the shared AppContext3 session once for the class. The
 * instance constructor registers the HTTP, storage, configuration, token and permission services
 * each component resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.Pages.Objects.AssetPages;
using mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages;
using mibetix.MelbeVik.Pages.Objects.ContractPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Objects
{
    /// <summary>
    /// The asset and contract jobs of part 017 (clone, delete, movement, barcode), with the back end played by the
    /// test's own routes.
    /// </summary>
    public class AssetTests : BunitContext
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own route table
        /// and its own list of recorded calls.
        /// </summary>
        private readonly CrmFakeApi Api = new CrmFakeApi();
        /// <summary>
        /// A fixed id so request bodies can be searched for its text form.
        /// </summary>
        private static readonly Guid PumpID = Guid.Parse("6f1c7c1e-1d2b-4d3c-9a55-0a3c2f1b7e01");

        /// <summary>The signed-in session that the fields read (the company), as the app keeps it.</summary>
        static AssetTests()
        {
            // Runs once, before the first test of the class, so every test sees the same session
            // with company 1.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["CompanyID"] = System.Text.Encoding.UTF8.GetBytes("1");
        }

        public AssetTests()
        {
            // Set per instance because other test classes may change this shared flag.
            mibetix.shared.Helpers.AppContext3.isBlazor = true;
            // Loose mode lets JS interop calls that no test set up return default values instead
            // of failing the render.
            JSInterop.Mode = JSRuntimeMode.Loose;
            // Every request the components make goes through the fake handler; the loopback base
            // address only lets relative route paths resolve.
            Services.AddSingleton(new HttpClient(Api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
        }

        /// <summary>
        /// Matches on trimmed text so whitespace in the markup does not matter; First throws when
        /// no button has the label, which fails the test.
        /// </summary>
        private static void ClickButton<T>(IRenderedComponent<T> cut, string label) where T : Microsoft.AspNetCore.Components.IComponent =>
            cut.FindAll("button").First(b => b.TextContent.Trim() == label).Click();

        [Fact]
        public void AssetsClone_clones_the_asset_it_was_opened_for()
        {
            Api.On("/GetAssetById", new Assets { AssetID = PumpID, Name = "Pump 7" }).On("/CloneAsset", new Assets());
            // Stays null until dialogClosed fires, so the later Assert.True fails while the dialog
            // is still open.
            bool? closed = null;
            // An empty selection, so the dialog has only the id given to openDialog to clone.
            var cut = Render<AssetsClone>(p => p.AddCascadingValue("selectedConts", new List<Assets>())
                .Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // openDialog changes component state, so it runs on the renderer's dispatcher.
            cut.InvokeAsync(() => cut.Instance.openDialog(PumpID));
            cut.WaitForAssertion(() => Assert.Contains("Clone Assets", cut.Markup));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.True(closed));
            // The asset name comes from the GetAssetById answer, so finding it in the single clone
            // body shows the clone posts the asset it loaded, not a blank one.
            Assert.Contains("Pump 7", Assert.Single(Api.Calls("/CloneAsset")).Body);
        }

        [Fact]
        public void AssetsClone_opened_without_an_id_after_a_row_clone_clones_the_selected_assets()
        {
            Api.On("/GetAssetById", new Assets { AssetID = PumpID, Name = "Pump 7" }).On("/CloneAsset", new Assets());
            // A counter rather than a flag, so the wait after the second Yes can tell the second
            // close from the first.
            int closed = 0;
            var cut = Render<AssetsClone>(p => p.AddCascadingValue("selectedConts", new List<Assets> { new Assets { AssetID = Guid.NewGuid(), Name = "Valve 3" } })
                .Add(c => c.dialogClosed, (Action<bool>)(b => closed++)));
            cut.InvokeAsync(() => cut.Instance.openDialog(PumpID));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Equal(1, closed));
            // With no id the dialog falls back to the cascaded selection, whose only asset is
            // named Valve 3.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Equal(2, closed));
            // Last() picks the second clone request; the first carried the asset loaded by id.
            Assert.Contains("Valve 3", Api.Calls("/CloneAsset").Last().Body);
        }

        [Fact]
        public void AssetsSpareFieldsPage_lets_a_user_who_may_edit_assets_edit_the_spare_fields()
        {
            // Uses a separate CrmTestContext with its own services and routes; the using disposes
            // it when the test ends.
            using var ctx = new CrmTestContext();
            // This user may edit assets but not sites.
            ctx.Services.AddSingleton(sp =>
            {
                // Built by a factory so the client can be seeded with this user's permissions
                // before any component resolves it.
                var perms = new PermissionsMethodsClient(sp, sp.GetRequiredService<HttpService>(), sp.GetRequiredService<HttpClient>());
                // Wait blocks until the async permission setter has finished, so the singleton is
                // never handed out half-filled.
                perms.setInitialPermissions(new mibetix.shared.ModelsAuthCore.PermissionsMini { ViewAssets = true, EditAssets = true }).Wait();
                return perms;
            });
            ctx.Api.On("/GetAssetWithDetails", new Assets { AssetID = PumpID, Name = "Pump 7", SpareText1 = "Blue casing" })
                   .On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>());
            var cut = ctx.Render<AssetsSpareFieldsPage>(p => p.Add(x => x.selContact, PumpID).Add(x => x.ExpanderChangedd, true));
            // Waits until the loaded spare text is shown, so the field checked next is the one
            // that holds it.
            ctx.WaitForValue(cut, "Blue casing");
            // An enabled input is what shows an asset editor may edit, even though this user may
            // not edit sites.
            Assert.False(cut.FindAll("input").First(i => i.GetAttribute("value") == "Blue casing").HasAttribute("disabled"));
        }

        [Fact]
        public void AssetsFormsPage_shows_the_PDF_of_the_form_whose_View_is_clicked()
        {
            Api.On("/GetAssetWithDetails", new Assets { AssetID = PumpID, Name = "Pump 7" })
               .On("/GetCustomFormsMini", new List<MiniForm>())
               .On("/SearchAllAssetCustomForms", new[] { new { FormID = 7, TitleText = "Pump service record" } })
               .On("/DownloadJobsheetAssetEmail2", new byte[] { 0x25, 0x50, 0x44, 0x46 });
            // Services this render needs beyond those the constructor registers.
            Services.AddFileReaderService();
            Services.AddSingleton(new mibetix.MelbeVik.TimeSheetCard.TSPopup());
            var cut = Render<AssetsFormsPage>(p => p.Add(c => c.selContact, PumpID).Add(c => c.ExpanderChangedd, true));
            cut.WaitForAssertion(() => Assert.Contains("Pump service record", cut.Markup), TimeSpan.FromSeconds(5));
            // The View button acts on mouseup, so Click would not reach it.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "View").MouseUp();
            // The embed's source must be a PDF data URL whose base64 payload is exactly the four
            // bytes the download route returned.
            cut.WaitForAssertion(() => Assert.Equal("data:application/pdf;base64,JVBERg==", cut.Find("embed").GetAttribute("src")), TimeSpan.FromSeconds(5));
            // The id of the row whose View was clicked travels as the JSON number FormIDs.
            Assert.Contains("\"FormIDs\":7", Assert.Single(Api.Calls("/DownloadJobsheetAssetEmail2")).Body);
        }

        [Fact]
        public void AssetsDelete_deletes_the_selected_assets()
        {
            Api.On("/DeleteAssets", true);
            var selected = new List<Assets> { new Assets { AssetID = PumpID }, new Assets { AssetID = Guid.NewGuid() } };
            List<Assets> deleted = null;
            // The selection reaches the dialog as a cascading value, and dialogClosed hands back
            // the list that was deleted.
            var cut = Render<AssetsDelete>(p => p.AddCascadingValue("selectedConts", selected)
                .Add(c => c.dialogClosed, (Action<List<Assets>>)(l => deleted = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Delete Assets", cut.Markup));
            ClickButton(cut, "Yes");
            // Count is null until the callback fires, so the assertion keeps retrying until both
            // assets come back.
            cut.WaitForAssertion(() => Assert.Equal(2, deleted?.Count));
            // The single delete request must name the selected asset's id.
            Assert.Contains(PumpID.ToString(), Assert.Single(Api.Calls("/DeleteAssets")).Body);
        }

        [Fact]
        public void ContractsDelete_deletes_the_selected_contracts()
        {
            Api.On("/DeleteContracts", true);
            var selected = new List<Customers_Contracts> { new Customers_Contracts { CustomerContractID = 42 } };
            List<Customers_Contracts> deleted = null;
            var cut = Render<ContractsDelete>(p => p.AddCascadingValue("selectedConts", selected)
                .Add(c => c.dialogClosed, (Action<List<Customers_Contracts>>)(l => deleted = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Delete Contracts", cut.Markup));
            ClickButton(cut, "Yes");
            // Before the callback the empty fallback list makes Single fail, so the wait retries
            // instead of throwing on null.
            cut.WaitForAssertion(() => Assert.Single(deleted ?? new List<Customers_Contracts>()));
            Assert.Contains("42", Assert.Single(Api.Calls("/DeleteContracts")).Body);
        }

        [Fact]
        public void ContractsClone_opens_and_clones_the_contract_after_the_confirm()
        {
            Api.On("/GetContractByIDAsync", new Customers_Contracts { CustomerContractID = 42, CustomerID = 9 })
               .On("/cloneContracts", new List<Customers_Contracts>());
            bool? closed = null;
            var cut = Render<ContractsClone>(p => p.AddCascadingValue("selectedConts", new List<Customers_Contracts>())
                .Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // Opening by contract id makes the dialog fetch that contract first.
            cut.InvokeAsync(() => cut.Instance.openDialog(42));
            cut.WaitForAssertion(() => Assert.Contains("Clone Contracts", cut.Markup));
            ClickButton(cut, "Yes");
            // Cloning a contract takes a second confirm after Yes, and only its Ok runs the clone.
            cut.WaitForAssertion(() => Assert.Contains("Confirm Clone", cut.Markup));
            ClickButton(cut, "Ok");
            cut.WaitForAssertion(() => Assert.True(closed));
            // The id reaches the look-up as the contractID query value, not in a body.
            Assert.Equal("/GetContractByIDAsync?contractID=42", Api.Calls("/GetContractByIDAsync").Single().PathAndQuery);
            Assert.Contains("42", Assert.Single(Api.Calls("/cloneContracts")).Body);
        }

        [Fact]
        public void AssetsMovementDetailsPage_lists_the_asset_movements()
        {
            Api.On("/GetActivityItemTypes", new List<Activities_Items_Types>());
            // One movement row for the asset, at a named depot.
            Api.On("/SearchAssetLocationHistoryBasic", new List<Assets_LocationHistory>
            {
                new Assets_LocationHistory { LocationID = 3, AssetID = PumpID, PostalName = "North Depot", InstallationDate = new DateTime(2024, 5, 1) },
            });
            var cut = Render<AssetsMovementDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(new Assets { AssetID = PumpID, Name = "Pump 7" }));
            // Waits for the history search first, since the dialog title alone does not show that
            // the search was sent.
            cut.WaitForAssertion(() => Assert.NotEmpty(Api.Calls("/SearchAssetLocationHistoryBasic")));
            cut.WaitForAssertion(() => Assert.Contains("Movement History", cut.Markup));
            // The search body is the asset id alone, as a JSON string, not an object that holds
            // it.
            Assert.Equal(PumpID.ToString(), System.Text.Json.JsonDocument.Parse(Api.Calls("/SearchAssetLocationHistoryBasic").First().Body).RootElement.GetString());
        }

        [Fact]
        public void AssetsMovementDetailsEditPage_adds_a_movement_for_the_asset()
        {
            Api.On("/AddLocationHistory", true);
            bool? created = null;
            var cut = Render<AssetsMovementDetailsEditPage>(p => p.Add(c => c.additionalDetailsCreated, (Action<bool>)(b => created = b)));
            // The null second argument opens the form to add a new movement.
            cut.InvokeAsync(() => cut.Instance.openDialog(new Assets { AssetID = PumpID }, null));
            cut.WaitForAssertion(() => Assert.Contains("Move Asset", cut.Markup));
            // Change raises the input's change event, which is what binds the value into the model
            // before the submit.
            cut.Find("#PostalName").Change("South Yard");
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.True(created));
            // Exactly one add request, and it must carry both the typed postal name and the
            // asset's id.
            string body = Assert.Single(Api.Calls("/AddLocationHistory")).Body;
            Assert.Contains("South Yard", body);
            Assert.Contains(PumpID.ToString(), body);
        }

        [Fact]
        public void AssetBarCodeDetailsPage_shows_the_asset_QR_code()
        {
            // No routes are registered, so the QR code is built without any request.
            var cut = Render<AssetBarCodeDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(new Assets { AssetID = PumpID, Name = "Pump 7", SerialNumber = "SN-1" }));
            // The src must be a PNG data URL.
            cut.WaitForAssertion(() => Assert.StartsWith("data:image/png;base64,", cut.Find("#assetQRCode").GetAttribute("src")));
            // The serial number is shown beside the code.
            Assert.Contains("SN-1", cut.Markup);
        }

        [Fact]
        public void AssetWarrantyDetailsPage_opens_on_the_asset_warranty()
        {
            // The page reads rename fields and regional vocabulary as cascading values; empty
            // lists give it its default labels.
            var cut = Render<AssetWarrantyDetailsPage>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>())
                .AddCascadingValue("regionalVocab", new List<mibetix.shared.ModelsAuthCore.RegionalVocab>()));
            var pump = new Assets { AssetID = PumpID, Name = "Pump 7", Warranty1Start = new DateTime(2024, 1, 1), Warranty1End = new DateTime(2026, 1, 1) };
            cut.InvokeAsync(() => cut.Instance.openDialog(pump));
            cut.WaitForAssertion(() => Assert.Contains("Warranty Details", cut.Markup));
            // Waits longer for the warranty fields, which appear after the dialog title.
            cut.WaitForAssertion(() => Assert.Contains("Warranty Start", cut.Markup), TimeSpan.FromSeconds(5));
        }
    }
}
