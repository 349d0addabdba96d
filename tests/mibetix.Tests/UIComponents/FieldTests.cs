/*
 * Tests the generic input fields, pickers and helper components under bUnit. Simple fields are
 * rendered with parameters, and their inputs are driven while the test checks the callbacks they
 * report through. The picker tests use AddPageServices and a PageApi route table keyed by path.
 * SlowApi holds every reply until the test opens a gate, so RenderBeforeTheAnswer can check that a
 * field's first render returns before its look-up is answered. The last tests call helpers
 * directly: the grid adaptor's Read method and a map wrapper over a JS module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Blazored.LocalStorage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using Bunit;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.DataAdapter;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// The generic fields, pickers and helpers of part 010.
    /// </summary>
    public class FieldTests : BunitContext
    {
        public FieldTests()
        {
            // In loose mode, JS interop calls that were not set up return default values, so
            // Syncfusion's interop does not fail the tests.
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        /// <summary>
        /// Registers what HttpService resolves, with a plain HttpClient. The tests that use it
        /// check only rendering and callbacks.
        /// </summary>
        private void AddHttpService()
        {
            var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1/") };
            Services.AddSingleton(client);
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
        }

        [Fact]
        public void CubeLoader_covers_the_page_with_the_folding_cube()
        {
            var cut = Render<CubeLoader>();
            // The folding cube is drawn with four cube elements.
            Assert.Equal(4, cut.FindAll(".sk-folding-cube .sk-cube").Count);
        }

        [Fact]
        public void NumericFieldDecimal_shows_its_value_and_reports_a_typed_one()
        {
            AddHttpService();
            decimal? reported = null;
            var cut = Render<NumericFieldDecimal>(p => p
                .Add(c => c.CustomNumericValue, 12.5m)
                .Add(c => c.CustomNumericValueChanged, v => reported = v));
            var input = cut.Find("input");
            // The value attribute is parsed with the current culture so the decimal separator
            // matches the rendered text.
            Assert.Equal(12.5m, decimal.Parse(input.GetAttribute("value"), System.Globalization.CultureInfo.CurrentCulture));
            // Changing the text to "7" raises the value-changed callback with 7.
            input.Change("7");
            Assert.Equal(7m, reported);
        }

        [Fact]
        public void CheckBoxField_can_be_ticked_when_the_caller_gives_the_edit_right_and_not_without_it()
        {
            AddHttpService();
            bool? reported = null;
            var cut = Render<CheckBoxField>(p => p
                .Add(c => c.Disabled, true)
                .Add(c => c.CustomCheckBoxValueChanged, v => reported = v));
            // Here Disabled carries the edit right: true leaves the input enabled, and the tick is
            // reported as true.
            Assert.False(cut.Find("input").HasAttribute("disabled"));
            cut.Find("input").Change(true);
            Assert.True(reported);
            // With Disabled false the input carries the disabled attribute.
            cut = Render<CheckBoxField>(p => p.Add(c => c.Disabled, false));
            Assert.True(cut.Find("input").HasAttribute("disabled"));
        }

        [Fact]
        public void FormsMultiSelectField_reports_the_ticked_forms()
        {
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();
            Guid?[] bound = null, set = null;
            // SyncValue starts with the first form ticked, so its checkbox renders as checked.
            var cut = Render<FormsMultiSelectField<Guid?[]>>(p => p
                .Add(c => c.DataSource, new List<MiniForm> { new MiniForm { FormID = first, FormName = "Safety" }, new MiniForm { FormID = second, FormName = "Handover" } })
                .Add(c => c.SyncValue, new Guid?[] { first })
                .Add(c => c.SyncValueChanged, v => bound = v)
                .Add(c => c.formsSet, (Action<Guid?[]>)(v => set = v)));
            Assert.True(cut.FindAll("input")[0].HasAttribute("checked"));
            // Ticking the second form raises SyncValueChanged with both IDs, first then second.
            cut.FindAll("input")[1].Change(true);
            Assert.Equal(new Guid?[] { first, second }, bound);
            // formsSet receives the same array as SyncValueChanged.
            Assert.Equal(bound, set);
        }

        [Fact]
        public void SkillsMultiSelectField_ticks_for_a_user_with_the_edit_permission()
        {
            int?[] set = null;
            // As with the checkbox field, Disabled true leaves the skill tickable.
            var cut = Render<SkillsMultiSelectField<int?[]>>(p => p
                .Add(c => c.Disabled, true)
                .Add(c => c.DataSource, new List<Users_Skillsets> { new Users_Skillsets { SkillsetID = 4, Name = "Gas" } })
                .Add(c => c.skillsSet, (Action<int?[]>)(v => set = v)));
            Assert.False(cut.Find("input").HasAttribute("disabled"));
            cut.Find("input").Change(true);
            // The only skill is ticked, so the array holds just its ID, 4.
            Assert.Equal(new int?[] { 4 }, set);
        }

        [Fact]
        public void ContractDropDownListField_lists_the_contracts_found_for_the_typed_text()
        {
            // A separate context, so the page services and route table are not added to this
            // class's own container.
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            // The search path returns one contract. The route handler ignores its argument.
            api.Routes["/SimpleContractsSearchMini"] = _ => new[] { new MiniContract { CustomerContractID = 1, Decsription = "Annual boiler cover" } };
            var cut = ctx.Render<ContractDropDownListField>(p => p.Add(c => c.pageData, new Activities_Items()));
            // Clicking opens the popup. Typing into its filter input sends the search.
            cut.Find("input").Click();
            cut.WaitForElement("input.e-input-filter").Input("boiler");
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Contains("Annual boiler cover")));
        }

        /// <summary>
        /// The page back end, answering only once Open is set: a server that takes its time. A
        /// route it doesn't hold answers an empty list (the pickers' filter lists).
        /// </summary>
        class SlowApi : PageApi
        {
            /// <summary>
            /// RunContinuationsAsynchronously means SetResult does not resume the parked requests
            /// inline on the thread that opens the gate.
            /// </summary>
            public readonly TaskCompletionSource Open = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Every request waits here until the test sets Open.
                await Open.Task.ConfigureAwait(false);
                // TryAdd keeps the routes the test set and gives any other path an empty list.
                Routes.TryAdd(request.RequestUri.AbsolutePath, _ => new object[0]);
                return await base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// Renders a field on a slow back end: the render must come back before the server answers
        /// (the value's setter waited for its look-up on the render thread). Then the answer is let through.
        /// </summary>
        static IRenderedComponent<T> RenderBeforeTheAnswer<T>(BunitContext ctx, SlowApi api, Action<ComponentParameterCollectionBuilder<T>> parameters) where T : Microsoft.AspNetCore.Components.IComponent
        {
            // The page services come first. The slow client is registered after them, and it is
            // the one resolved because the last registration of a service type wins.
            ctx.AddPageServices();
            ctx.Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://api.test/") });
            // Rendering runs on a thread-pool task, so a render that blocks on the server cannot
            // block the test thread.
            var rendering = Task.Run(() => ctx.Render(parameters));
            // rendered is false if the render was still waiting after five seconds.
            bool rendered = rendering.Wait(TimeSpan.FromSeconds(5));
            // The gate opens before the assertion, so a render that waited can still finish
            // instead of staying parked.
            api.Open.SetResult();
            Assert.True(rendered);
            // The rendered component, available once the task has completed.
            return rendering.Result;
        }

        [Fact]
        public void ContractDropDownListField_shows_a_given_contract_without_holding_the_render_for_the_server()
        {
            using var ctx = new BunitContext();
            var api = new SlowApi();
            api.Routes["/GetContractByIdMiniNoAsync"] = _ => new MiniContract { CustomerContractID = 1, Decsription = "Annual boiler cover" };
            // The contract ID is given as a long value, 1L, which the field looks up by ID.
            var cut = RenderBeforeTheAnswer<ContractDropDownListField>(ctx, api, p => p.Add(c => c.pageData, new Activities_Items()).Add(c => c.CustomContractDropValue, 1L));
            cut.WaitForAssertion(() => Assert.Equal("Annual boiler cover", cut.Find("input").GetAttribute("value")));
            // TTVis turns true once the looked-up contract arrives.
            cut.WaitForAssertion(() => Assert.True(cut.Instance.TTVis));
        }

        [Fact]
        public void ContactAutoListField_fills_a_given_contact_without_holding_the_render_for_the_server()
        {
            using var ctx = new BunitContext();
            var api = new SlowApi();
            api.Routes["/GetContactByNameNA"] = _ => new MiniContact { CustomerContactID = 3, FullName = "Jane Smith", Email = "jane@example.test" };
            var cut = RenderBeforeTheAnswer<ContactAutoListField>(ctx, api, p => p.Add(c => c.CustomContactDropValue, "Jane Smith"));
            // The email and the ID (checked next) come from the contact looked up by name.
            cut.WaitForAssertion(() => Assert.Equal("jane@example.test", cut.Instance.TTEmail));
            Assert.Equal(3, cut.Instance.TTContID);
        }

        [Fact]
        public void The_other_pickers_fill_a_given_record_without_holding_the_render_for_the_server()
        {
            // The same asset ID serves as both the route's answer and the field's value.
            var asset = Guid.NewGuid();
            // Each picker gets its own context and SlowApi, so each has a separate gate and
            // container.
            using (var ctx = new BunitContext())
            {
                var api = new SlowApi();
                api.Routes["/getSingleJobMiniNA"] = _ => new MiniJob { ActivityItemID = 8, ActivityItemName = "Roof job" };
                var cut = RenderBeforeTheAnswer<JobDropDownListField>(ctx, api, p => p.Add(c => c.CustomJobDropValue, 8L));
                cut.WaitForAssertion(() => Assert.Equal("Roof job", cut.Instance.DataSourceObs.SingleOrDefault()?.ActivityItemName));
            }
            using (var ctx = new BunitContext())
            {
                var api = new SlowApi();
                api.Routes["/GetAssetByIdNAS"] = _ => new MiniAsset { AssetID = asset, Name = "Boiler A1" };
                var cut = RenderBeforeTheAnswer<AssetDropDownListField>(ctx, api, p => p.Add(c => c.pageData, new ToDoListItems()).Add(c => c.CustomAssDropValue, asset));
                cut.WaitForAssertion(() => Assert.Equal("Boiler A1", cut.Instance.DataSourceObs.SingleOrDefault()?.Name));
            }
            using (var ctx = new BunitContext())
            {
                var api = new SlowApi();
                api.Routes["/GetContactByIdNA"] = _ => new MiniContact { CustomerContactID = 3, FullName = "Jane Smith", Email = "jane@example.test" };
                // The contact count route answers 1.
                api.Routes["/GetContactsCount"] = _ => 1;
                var cut = RenderBeforeTheAnswer<ContactDropDownListField>(ctx, api, p => p.Add(c => c.CustomContactDropValue, 3));
                cut.WaitForAssertion(() => Assert.Equal(("jane@example.test", "Jane Smith"), (cut.Instance.TTEmail, cut.Instance.DataSourceObs.SingleOrDefault()?.FullName)));
            }
            using (var ctx = new BunitContext())
            {
                var api = new SlowApi();
                api.Routes["/GetCustomerByNameMini"] = _ => new MiniCustomer { CustomerID = 1, CustomerName = "Acme Roofing", BillingEmail = "office@acme.test" };
                var cut = RenderBeforeTheAnswer<CustSupAutoCompleteField>(ctx, api, p => p.Add(c => c.CustomCustDropValue, "Acme Roofing"));
                cut.WaitForAssertion(() => Assert.Equal(("office@acme.test", "Acme Roofing"), (cut.Instance.TTEmail, cut.Instance.DataSourceObs.SingleOrDefault()?.CustomerName)));
            }
            using (var ctx = new BunitContext())
            {
                var api = new SlowApi();
                api.Routes["/GetStockByIDBasicDDpop"] = _ => new MiniStock { StockID = 12, Name = "Copper pipe" };
                // Chained assignment gives both routes the same handler, a country with ID 3.
                api.Routes["/GetCompanyCountry"] = api.Routes["/GetAllCompany"] = _ => new mibetix.shared.ModelsAuthCore.Countries { CountryID = 3 };
                api.Routes["/GetIsEnterprise"] = _ => false;
                api.Routes["/GetCatalog"] = _ => "catalog";
                var cut = RenderBeforeTheAnswer<StockDropDownListField>(ctx, api, p => p.Add(c => c.CustomStockDropValue, 12L));
                // The name appears both in the tooltip field and in the single data-source item.
                cut.WaitForAssertion(() => Assert.Equal(("Copper pipe", "Copper pipe"), (cut.Instance.TTStockName, cut.Instance.DataSourceObs.SingleOrDefault()?.Name)));
            }
        }

        [Fact]
        public void JobDropDownListField_takes_a_picked_job_when_the_parent_gives_no_CValueChanged()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            api.Routes["/SimpleJobsSearchMini"] = _ => new[] { new MiniJob { ActivityItemID = 8, ActivityItemName = "Roof job" } };
            api.Routes["/getSingleJobMiniNA"] = _ => new MiniJob { ActivityItemID = 8, ActivityItemName = "Roof job" };
            long? picked = null;
            // Holds whatever exception the dispatcher reports, and stays null if none is reported.
            object thrown = null;
            // The dispatcher's unhandled-exception event (internal): what a circuit reports as its crash.
            typeof(Microsoft.AspNetCore.Components.Dispatcher).GetEvent("UnhandledException", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetAddMethod(true).Invoke(ctx.Renderer.Dispatcher, new object[] { (UnhandledExceptionEventHandler)((_, e) => thrown = e.ExceptionObject) });
            // Only CustomJobDropValueChanged is bound. No CValueChanged is given.
            var cut = ctx.Render<JobDropDownListField>(p => p.Add(c => c.pageData, new tempTS()).Add(c => c.CustomJobDropValueChanged, v => picked = v));
            cut.Find("input").Click();
            cut.WaitForElement("input.e-input-filter").Input("roof");
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Contains("Roof job")));
            // Clicking the list item picks the job, which is reported as ID 8.
            cut.FindAll("li").First(li => li.TextContent.Contains("Roof job")).Click();
            cut.WaitForAssertion(() => Assert.Equal(8L, picked));
            // An empty call on the dispatcher, waited on, lets any queued dispatcher work run
            // before thrown is checked.
            cut.InvokeAsync(() => { }).Wait();
            Assert.Null(thrown);
        }

        [Fact]
        public void NumericFieldDouble_shows_a_changed_Disabled_while_its_value_stays()
        {
            AddHttpService();
            var cut = Render<NumericFieldDouble>(p => p.Add(c => c.CustomNumericValue, 3.5).Add(c => c.Disabled, true));
            // Re-rendering with the same parameters leaves the input enabled, since Disabled true
            // means editable here.
            cut.Render(p => p.Add(c => c.CustomNumericValue, 3.5).Add(c => c.Disabled, true));
            Assert.False(cut.Find("input").HasAttribute("disabled"));
            // Only Disabled changes, to false, and the input becomes disabled while the value
            // stays 3.5.
            cut.Render(p => p.Add(c => c.CustomNumericValue, 3.5).Add(c => c.Disabled, false));
            Assert.True(cut.Find("input").HasAttribute("disabled"));
        }

        [Fact]
        public void GuideNotification_records_the_guide_as_completed_when_dismissed()
        {
            // GuideMethods makes its own HttpClient to the API address, so that address is pointed
            // at a listener on this machine that holds one guide not yet completed.
            using var guides = new ApiAddressListener(path => path == "/getGuidePopup" ? "{\"id\":\"g1\",\"guideMessage\":\"Add your first job\",\"hasCompleted\":\"0\",\"waitflag\":\"0\"}" : "true");
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            // The company category lookup answers "1".
            api.Routes["/GetAllCompanyCatId"] = _ => "1";
            var cut = ctx.Render<GuideNotification>(p => p.Add(c => c.id, "g1").Add(c => c.targetID, "#jobsAdd"));
            // styleCol turns false once the guide has loaded.
            cut.WaitForAssertion(() => Assert.False(cut.Instance.styleCol));
            // triggerOpen is awaited so the guide's button is rendered before the test looks for
            // it.
            cut.InvokeAsync(() => cut.Instance.triggerOpen()).Wait();
            cut.WaitForElement("button").Click();
            // The listener recorded the dismissal, which carries the guide ID and hasCompleted "1"
            // where the served guide had "0".
            cut.WaitForAssertion(() => Assert.Contains(guides.Sent, r => r.Path == "/uncompleteGuidePopups" && r.Body.Contains("\"id\":\"g1\"") && r.Body.Contains("\"hasCompleted\":\"1\"")));
        }

        [Fact]
        public void AssetDropDownListField_lists_the_assets_found_for_the_typed_text()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            api.Routes["/SimpleAssetsSearchMini"] = _ => new[] { new MiniAsset { AssetID = Guid.NewGuid(), Name = "Boiler A1" } };
            var cut = ctx.Render<AssetDropDownListField>(p => p.Add(c => c.pageData, new ToDoListItems()));
            cut.Find("input").Click();
            cut.WaitForElement("input.e-input-filter").Input("boiler");
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Contains("Boiler A1")));
        }

        [Fact]
        public void CategoryMultiSelectField_reports_untick_and_asks_for_the_edit()
        {
            int?[] set = null;
            string edit = null;
            // Category 3 starts ticked. nameOfString is the text the edit request reports.
            var cut = Render<CategoryMultiSelectField<int?[]>>(p => p
                .Add(c => c.DataSource, new List<StockCategory> { new StockCategory { StockCategoryID = 3, Name = "Timber" } })
                .Add(c => c.SyncValue, new int?[] { 3 })
                .Add(c => c.nameOfString, "StockCategoryID")
                .Add(c => c.categoriesSet, (Action<int?[]>)(v => set = v))
                .Add(c => c.editCalleding, (Action<string>)(s => edit = s)));
            // Unticking the only category reports an empty array.
            cut.Find("input").Change(false);
            Assert.Empty(set);
            // The button asks for the edit and passes nameOfString back.
            cut.Find("button").Click();
            Assert.Equal("StockCategoryID", edit);
        }

        [Fact]
        public void ProductComponent_hands_back_the_picked_item()
        {
            MiniBrowseStock picked = null;
            var item = new MiniBrowseStock { StockID = 12, Name = "Copper pipe", SellingPrice = "4.50" };
            var cut = Render<ProductComponent>(p => p.Add(c => c.dataPass, item).Add(c => c.pickItemRet, (Action<MiniBrowseStock>)(s => picked = s)));
            Assert.Contains("Copper pipe", cut.Markup);
            cut.Find("button").Click();
            // The callback receives the very instance that was passed in, not a copy.
            Assert.Same(item, picked);
        }

        [Fact]
        public void CustomAdaptorComponent_counts_all_matches_and_returns_one_page()
        {
            // GridData is static, so the data set here is shared by every use of the adaptor in
            // the process. Odd rows E1, E3 and E5 are "Jones".
            CustomAdaptorComponent.GridData = Enumerable.Range(1, 5)
                .Select(i => new EstimateSimplified { UserDefinedID = "E" + i, CustomerName = i % 2 == 0 ? "Smith" : "Jones" }).ToList();
            // The lowercase key matches "Jones", giving three rows. Sorting descending gives E5,
            // E3, E1, and skipping one then taking one leaves E3.
            var request = new DataManagerRequest
            {
                Search = new List<SearchFilter> { new SearchFilter { Fields = new List<string> { "CustomerName" }, Key = "jones" } },
                Sorted = new List<Sort> { new Sort { Name = "UserDefinedID", Direction = "descending" } },
                Skip = 1, Take = 1, RequiresCounts = true
            };
            var result = (DataResult)new CustomAdaptorComponent().Read(request);
            // Count is every match before paging, so it is 3 even though one row is returned.
            Assert.Equal(3, result.Count);
            Assert.Equal("E3", result.Result.Cast<EstimateSimplified>().Single().UserDefinedID);
        }

        [Fact]
        public async Task GoogleMapImage_returns_the_scale_of_the_started_map()
        {
            // startMap is set up for exactly these coordinates and returns 2.5.
            var module = JSInterop.SetupModule("./_content/mibetix.UIComponents/GoogleMapImage.min.js");
            module.Setup<double>("startMap", 51.5, -0.12).SetResult(2.5);
            // The wrapper is built directly on bUnit's JS runtime, so it imports the module set up
            // above.
            var map = new GoogleMapImage(JSInterop.JSRuntime);
            Assert.Equal(2.5, await map.startMap(51.5, -0.12));
        }
    }
}
