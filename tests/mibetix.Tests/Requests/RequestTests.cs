/*
 * Tests the quote request dialogs with bUnit and a CrmFakeApi route table standing in for the
 * server: viewing a request, accepting an estimate, listing invitations, and opening and filling a
 * new quote request. The constructor registers the services these dialogs resolve, and each test
 * registers the routes it needs before it drives the dialog. A test then opens the dialog through
 * openDialog, reads the markup and the component's PageData, and checks the recorded calls.
 * OpenQuoteRequest is the shared set-up for opening EstimatesQuoteRequest, and it returns only
 * after the dialog has reported itself open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Xunit;

namespace mibetix.Tests.Requests
{
    /// <summary>
    /// The quote request jobs of part 020, with the back end played by the test's own routes.
    /// </summary>
    public class RequestTests : BunitContext
    {
        /// <summary>
        /// A new route table for each test, since xUnit builds a new instance for each.
        /// </summary>
        private readonly CrmFakeApi Api = new CrmFakeApi();

        public RequestTests()
        {
            // Loose mode lets JS interop calls no test set up return defaults instead of failing.
            JSInterop.Mode = JSRuntimeMode.Loose;
            // Every request the dialogs make is answered by the fake handler; the base address
            // only resolves relative paths.
            Services.AddSingleton(new HttpClient(Api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
        }

        [Fact]
        public void EstimatesRequestView_shows_who_sent_the_request()
        {
            Api.On("/GetCustomerByIdMini", new MiniCustomer { CustomerID = 9, CustomerName = "Acme Plumbing", CustomerNameFull = "Acme Plumbing", Phone = "0400 111 222" });
            // A callback that does nothing, so closing the dialog does not fail.
            var cut = Render<EstimatesRequestView>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => { })));
            var rec = new JobRequests_Rec { CustomerID = 9, EmailTo = "quotes@acme.test" };
            // The customer to look up comes from the request's CustomerID.
            cut.InvokeAsync(() => cut.Instance.openDialog(rec, new Orders()));
            cut.WaitForAssertion(() => Assert.Contains("Acme Plumbing", cut.Markup));
            Assert.Contains("quotes@acme.test", cut.Markup);
            // The customer id reaches the server as the id query value.
            Assert.Equal("/GetCustomerByIdMini?id=9", Api.Calls("/GetCustomerByIdMini").Single().PathAndQuery);
        }

        [Fact]
        public void EstimatesRequestView_accepts_a_submitted_estimate_after_the_confirm()
        {
            Api.On("/GetCustomerByIdMini", new MiniCustomer { CustomerID = 9, CustomerName = "Acme Plumbing" });
            JobRequests_Rec accepted = null;
            var cut = Render<EstimatesRequestView>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => { }))
                .Add(c => c.acceptRequest, (Action<JobRequests_Rec, Orders>)((rec, _) => accepted = rec)));
            // Submitted is set, and one priced part line is added, so the view has an estimate to
            // accept.
            var submitted = new JobRequests_Rec { RecID = 31, CustomerID = 9, Submitted = true };
            submitted.JobRequest_Parts.Add(new JobRequest_Parts { Details = "Copper pipe", Quantity = 10, Price = 5.5m, TotalPrice = 55m });
            cut.InvokeAsync(() => cut.Instance.openDialog(submitted, new Orders()));
            cut.WaitForAssertion(() => Assert.Contains("Copper pipe", cut.Markup));
            // Accept acts on mousedown, so Click would not reach it.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Accept").MouseDown();
            // Clicking inside the wait retries until the confirm's Ok exists, because First throws
            // while it is missing.
            cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Trim() == "Ok").Click());
            // Assert.Same demands the very instance passed to openDialog, not an equal copy.
            cut.WaitForAssertion(() => Assert.Same(submitted, accepted));
        }

        [Fact]
        public void EstimatesRequestRec_lists_the_invitations_of_the_estimate_items()
        {
            var request = new JobRequests { RequestID = 12, Details = "Plumbing Request" };
            Api.On("/GetJobRequestRecinReq", new List<JobRequests_Rec>
            {
                new JobRequests_Rec { RecID = 31, RequestID = 12, Request = request, EmailTo = "quotes@acme.test", FullName = "Acme Plumbing" },
            });
            var cut = Render<EstimatesRequestRec>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => { })));
            var items = new List<QuickEstimateItemSelection> { new QuickEstimateItemSelection { OrderItemID = 5 } };
            // The selected estimate items go to the server so it can return only the invitations
            // for those items.
            cut.InvokeAsync(() => cut.Instance.openDialog(new Orders(), null, items));
            cut.WaitForAssertion(() => Assert.Contains("Subject: Plumbing Request", cut.Markup));
            Assert.Contains("quotes@acme.test", cut.Markup);
            // The invitation has never been opened, so its status reads Unopened.
            Assert.Contains("Unopened", cut.Markup);
            // The selected item's id is serialized into the search body.
            Assert.Contains("\"OrderItemID\":5", Api.Calls("/GetJobRequestRecinReq").Single().Body);
            // The row's View (an @onmousedown handler) loads the invitation for its view.
            Api.On("/GetJobRequestRecByID", new JobRequests_Rec { RecID = 31, CustomerID = 9, EmailTo = "quotes@acme.test" })
               .On("/GetCustomerByIdMini", new MiniCustomer { CustomerID = 9, CustomerName = "Acme Plumbing" });
            // These routes are added after the render; the route table answers requests made from
            // then on.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "View").MouseDown();
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/GetJobRequestRecByID")));
        }

        [Fact]
        public void EstimatesQuoteRequest_opens_a_new_request_for_the_selected_items()
        {
            var cut = OpenQuoteRequest();
            // Opening the dialog creates the request on the server once.
            Assert.Single(Api.Calls("/CreateNewQuoteRequest"));
            // The created request comes back without Details, so "Plumbing Request" is built from
            // the "Plumbing " argument followed by Request.
            Assert.Equal("Plumbing Request", cut.Instance.PageData.Details);
            // Once opened, the form (not only its loading skeleton) is shown, starting at its subject.
            cut.WaitForAssertion(() => Assert.Contains("id=\"subqr\"", cut.Markup));
        }

        [Fact]
        public void EstimatesQuoteRequest_picking_a_contractor_the_server_no_longer_has_leaves_the_request_without_one()
        {
            // Routes the contractor and contact pickers call, with the customer look-up answered
            // by a handler that returns null.
            Api.On("/GetAllowSearchAllCustomerSites", false)
               .On("/GetCustomersCount", 1)
               .On("/GetCompanyCountry", new mibetix.shared.ModelsAuthCore.Countries { CountryID = 1 })
               .On("/GetCatalog", "cat25")
               .On("/GetIsEnterprise", false)
               .On("/GetCustomerById", (_, _) => null);
            var cut = OpenQuoteRequest();
            // Clicking inside the wait retries until Send has rendered.
            cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Trim() == "Send").Click());
            // The contractor picker reports the picked id; the server answers null (the supplier was deleted meanwhile).
            var picker = cut.WaitForComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField>();
            // Calls the picker's change handler directly, as a pick would.
            cut.InvokeAsync(() => picker.Instance.CValueChanged(9));
            // After the lookup the handler goes on to scope the contact picker, with the request left without a contractor.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/GetAllowSearchAllCustomerSites")));
            // Neither the id nor the customer object is kept from the pick the server could not
            // confirm.
            Assert.Null(cut.Instance.PageData.CustomerID);
            Assert.Null(cut.Instance.PageData.Customer);
        }

        /// <summary>
        /// Opens EstimatesQuoteRequest for one selected line of the estimate "Kitchen", as the estimate's
        /// Request quotes does, and waits until it reports itself open.
        /// </summary>
        private IRenderedComponent<EstimatesQuoteRequest> OpenQuoteRequest()
        {
            // Registered before Render, since bUnit's container cannot take new services once it
            // has been used.
            Services.AddSingleton<mibetix.Global.GlobalVariable>();
            Services.AddScoped<mibetix.MelbeVik.Pages.Admin.Emailers.sendMethod>();
            Services.AddScoped<mibetix.shared.Helpers.GuideMethodsLogQR>();
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            // The created request is marked as a quote request; the other routes answer the calls
            // the dialog makes while opening.
            Api.On("/CreateNewQuoteRequest", new JobRequests { IsQuoteRequest = true })
               .On("/GetGroupsMini", new List<miniGroup>())
               .On("/GetAllCompany", new mibetix.shared.ModelsAuthCore.Companies { CompanyName = "A25 Co" })
               .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>())
               .On("/GetAllCompanyCatId", "cat25");
            // Set by dialogFinishedOpen, and null until the dialog reports it.
            bool? opened = null;
            var cut = Render<EstimatesQuoteRequest>(p => p
                .Add(c => c.dialogFinishedOpen, (Action<bool>)(b => opened = b))
                .Add(c => c.dialogClosed, (Action<JobRequests, System.Collections.ObjectModel.ObservableCollection<QuickEstimateItemSelection>>)((_, _) => { })));
            // One selected item with quantity 2, from the order passed next.
            var items = new List<QuickEstimateItemSelection> { new QuickEstimateItemSelection { OrderItemID = 5, isSelected = true, Quantity = 2 } };
            cut.InvokeAsync(() => cut.Instance.openDialog(items, new Orders { OrderID = 1, OrderName = "Kitchen" }, null, "Plumbing "));
            // Returns only once the dialog reports it has finished opening, so callers see loaded
            // state.
            cut.WaitForAssertion(() => Assert.True(opened));
            return cut;
        }
    }
}
