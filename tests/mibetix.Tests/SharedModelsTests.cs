/*
 * Checks shared client code that needs no renderer: HttpService's sign-in and password calls, a
 * job's timesheet notes, the entity validators, the running average cost of received traceable
 * units, and the completion flag of service-date rows. Recorder answers every request with a fixed
 * JSON reply and keeps what was sent, and Unanswered holds requests until released. The validators
 * fetch their length limits over HTTP and add them later, so WaitForError polls until they take
 * effect. The timesheet test fills the shared AppContext3 session for its run and clears it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.Contacts.Validators;
using mibetix.shared.ModelsEx.ModelsParMain.Forms.Validators;
using mibetix.shared.ModelsEx.ModelsParMain.Stocks.Validators;
using Xunit;

namespace mibetix.Tests
{
    /// <summary>
    /// Part 008's sign-in and password calls, a job's timesheet notes for forms, the entity validators, and
    /// the average cost of traceable units being received.
    /// </summary>
    public class SharedModelsTests
    {
        /// <summary>Keeps each request (method, address, body) and answers every one with the same JSON.</summary>
        class Recorder : HttpMessageHandler
        {
            /// <summary>
            /// Calls are kept in the order sent, which the password test indexes into.
            /// </summary>
            public readonly List<(HttpMethod Method, string Uri, string Body)> Calls = new();
            readonly string reply;
            public Recorder(string reply) { this.reply = reply; }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // A request with no content is logged with an empty body, so tests can search Body
                // without a null check.
                Calls.Add((request.Method, request.RequestUri.ToString(), request.Content == null ? "" : await request.Content.ReadAsStringAsync(cancellationToken)));
                // Each request gets a 200 reply with the same JSON, whatever route it names.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        [Fact]
        public async Task SignInResetCheckAndPasswordChangeSendTheirSecretsInThePostedBodyNotTheAddress()
        {
            var signIn = new Recorder("{\"success\":true}");
            var reset = new Recorder("true");
            // Only the client is given; the other four dependencies are null, and these three
            // calls run with them.
            HttpService Service(Recorder api) => new HttpService(new HttpClient(api) { BaseAddress = new Uri("http://api.test/") }, null, null, null, null);

            // The sign-in reply only needs success set for Login to report true.
            Assert.True((await Service(signIn).Login<loginReturnData>("/TokenController", "ann@example.test", "Secret#123")).success);
            // One recorder answers both the reset check and the change, so its calls are second
            // and third once joined.
            Assert.True(await Service(reset).resetTokenVal<bool>("/ResetTokenVal", "ann@example.test", "837A3150"));
            Assert.True(await Service(reset).changePassword<bool>("/ChangePassword", "ann@example.test", "837A3150", "Secret#456"));

            // Concat keeps the order sign-in, reset check, change, which is what the indexes below
            // rely on.
            var calls = signIn.Calls.Concat(reset.Calls).ToList();
            Assert.All(calls, c => Assert.Equal(HttpMethod.Post, c.Method));
            // The password must travel in the POST body; neither it nor the token may appear in
            // any address.
            Assert.All(calls, c => Assert.DoesNotContain("Secret", c.Uri));
            Assert.All(calls, c => Assert.DoesNotContain("837A3150", c.Uri));
            Assert.Contains("\"password\":\"Secret#123\"", calls[0].Body);
            Assert.Contains("\"token\":\"837A3150\"", calls[1].Body);
            Assert.Contains("\"password\":\"Secret#456\"", calls[2].Body);
        }

        [Fact]
        public void TimesheetNotesForFormsStartEachNoteWithItsWorkersName()
        {
            var ann = Guid.NewGuid();
            var job = new Activities_Items();
            job.Activities_Items_Timesheet.Add(new Activities_Items_Timesheet { UserID = ann, UserName = "Ann Smith", Notes = "Fitted the pump", TimesheetItemDate = new DateOnly(2024, 3, 5) });
            var wasBlazor = AppContext3.isBlazor;
            // Fills a session whose user id is the timesheet worker's, whose company is 1 and
            // whose country gives the en-GB culture that formats the note date.
            AppContext3.Configure(true);
            AppContext3.Current["NameId"] = Encoding.UTF8.GetBytes(ann.ToString());
            AppContext3.Current["CompanyID"] = Encoding.UTF8.GetBytes("1");
            AppContext3.Current["CompanyCountry"] = Encoding.UTF8.GetBytes("<Countries><CountryID>4</CountryID><CultureInfo>en-GB</CultureInfo></Countries>");
            try
            {
                // The expected note is the worker's name and the date day first, a colon, CRLF,
                // then the note.
                Assert.Equal("Ann Smith 05/03/2024:\r\nFitted the pump", job.TimesheetNotesForForms);
            }
            finally
            {
                // Clears the session keys and restores the flag, so later tests do not see this
                // session.
                AppContext3.Current["NameId"] = null;
                AppContext3.Current["CompanyID"] = null;
                AppContext3.Current["CompanyCountry"] = null;
                AppContext3.isBlazor = wasBlazor;
            }
        }

        /// <summary>Validates the model with the validator until its rules (added once the length limits arrive) report the expected error.</summary>
        static void WaitForError<T>(IValidator<T> validator, T model, string message)
        {
            // The limits come from an HTTP call the validator makes itself, so the check is polled
            // every 50 ms for up to five seconds.
            var end = DateTime.UtcNow.AddSeconds(5);
            while (!validator.Validate(model).Errors.Any(e => e.ErrorMessage == message) && DateTime.UtcNow < end) Thread.Sleep(50);
            // Validates once more so a failure reports the errors actually found.
            Assert.Contains(validator.Validate(model).Errors, e => e.ErrorMessage == message);
        }

        [Fact]
        public void ASecondStockOrContactValidatorHasTheRulesOfTheFirst()
        {
            // Limits of 5 for StockName and 3 for Surname: "Boiler" has six characters and "Smith"
            // five, so both break them.
            var limits = "[{\"name\":\"StockName\",\"maxLength\":5},{\"name\":\"Surname\",\"maxLength\":3}]";
            // The second round builds new validators on a new client and must get the same rules
            // as the first.
            foreach (var round in new[] { 1, 2 })
            {
                var client = new HttpClient(new Recorder(limits)) { BaseAddress = new Uri("http://api.test/") };
                WaitForError(new StocksModelValidator(null, null, client), new Stock(), "Please specify an inventory name");
                WaitForError(new StocksModelValidator(null, null, client), new Stock { StockName = "Boiler" }, "Max length is 5");
                WaitForError(new ContactsModelValidator(null, null, client), new Customers_Contacts { Firstname = "Ann", Surname = "Smith" }, "Max length is 3");
            }
        }

        /// <summary>Holds every request until released, as a server that has not answered yet.</summary>
        class Unanswered : HttpMessageHandler
        {
            /// <summary>
            /// Requests wait on this until the test calls SetResult.
            /// </summary>
            public readonly TaskCompletionSource Released = new TaskCompletionSource();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                await Released.Task;
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("[]", Encoding.UTF8, "application/json") };
            }
        }

        [Fact]
        public void AProductSerialOrFormValidatorUsedAtOnceRequiresItsNameBeforeTheLengthLimitsArrive()
        {
            var api = new Unanswered();
            var client = new HttpClient(api) { BaseAddress = new Uri("http://api.test/") };
            try
            {
                // The limits request is held, so only rules that exist without it can report here.
                Assert.Contains(new StocksModelValidator(null, null, client).Validate(new Stock()).Errors, e => e.ErrorMessage == "Please specify an inventory name");
                Assert.Contains(new TraceableBinItemsModelValidator(null, null, client).Validate(new Warehouse_Bin_TraceableItems()).Errors, e => e.ErrorMessage == "Please specify a serial number");
                Assert.Contains(new FormsModelValidator(null, null, client).Validate(new CustomFormDetails()).Errors, e => e.ErrorMessage == "Please specify a form name");
            }
            finally
            {
                // Released in finally, so the held requests finish even if an assertion fails.
                api.Released.SetResult();
            }
        }

        [Fact]
        public void ReceivingTraceableUnitsFoldsEachIntoTheAverageCostOnceAndDroppingThemTakesThemOut()
        {
            var stock = new Stock { CountStockInWarehouses = 4, AverageTraceableCost = 10 };
            var line = new TempGRNItem { Remaining = 5, StockID = 3, OriginalItem = new PurchaseOrders_Items { ItemPrice = 15, Stock = stock } };

            // 4 in stock at 10.00 and 2 received at 15.00: 70 / 6.
            line.ReceivedTraceable = 2;
            // Compared to ten decimal places, since 70 / 6 does not come out exact.
            Assert.Equal(70m / 6, stock.AverageTraceableCost.Value, 10);
            // Back to 1 received: 55 / 5.
            line.ReceivedTraceable = 1;
            Assert.Equal(11m, stock.AverageTraceableCost.Value, 10);
            // Up to 2 again: 70 / 6, as before.
            line.ReceivedTraceable = 2;
            Assert.Equal(70m / 6, stock.AverageTraceableCost.Value, 10);
            // One temporary item per received unit: dropping to 1 removed one and raising to 2
            // added one, so two remain and not three.
            Assert.Equal(2, line.TempTraceableItems.Count);
        }

        [Fact]
        public void AServiceDateRowShowsAsCompleteOnlyOnceTheServiceDateIsComplete()
        {
            var serviceDate = new Activities_Items { isServiceDate = true };
            // A row wraps the service date as it is when the row is built, so each check builds a
            // new row.
            Assert.False(new JobSDEntity(serviceDate).IsComplete);
            serviceDate.IsComplete = true;
            Assert.True(new JobSDEntity(serviceDate).IsComplete);
        }
    }
}
