/*
 * Drives NoteCreate and TaxCodesDDDialog the way pages open them, with Api playing the back end.
 * Api answers every request from Replies by path, defaulting to true, and records any request that
 * has a body in Sent. The constructor registers that handler behind the HttpClient together with
 * the services these dialogs inject, so each test only adds its replies before rendering. One test
 * checks that a note without a subject is refused and a complete one is posted. The other checks
 * that duplicate tax code references are refused without sending the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// A note added to a record (NoteCreate) and a lookup list edited in its drop-down editor (TaxCodesDDDialog),
    /// through the dialogs as the pages open them.
    /// </summary>
    public class NoteAndLookupTests : BunitContext
    {
        /// <summary>Answers GET routes from a table and records each POST or PUT with its path and body.</summary>
        class Api : HttpMessageHandler
        {
            public readonly Dictionary<string, string> Replies = new() { ["/testToken"] = "1" };
            public readonly List<(string Path, string Body)> Sent = new();
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (request.Content != null)
                    Sent.Add((request.RequestUri.AbsolutePath, await request.Content.ReadAsStringAsync(cancellationToken)));
                string reply = Replies.TryGetValue(request.RequestUri.AbsolutePath, out var r) ? r : "true";
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        /// <summary>
        /// xUnit builds the class afresh for every test, so each test gets a new Api whose Sent
        /// list starts empty.
        /// </summary>
        private readonly Api api = new Api();

        public NoteAndLookupTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
        }

        [Fact]
        public void A_customer_note_needs_a_subject_and_is_posted_for_that_customer_by_the_signed_in_user()
        {
            // The profile reply supplies the first name and surname that the note's addedBy is
            // built from.
            api.Replies["/getProfileData"] = "{\"ProfileDataID\":1,\"Firstname\":\"Ann\",\"Surname\":\"Lee\"}";
            bool created = false;
            var cut = Render<NoteCreate<HistoryNotes>>(p => p.Add(c => c.noteCreated, (Action<bool>)(b => created = b)));
            // The note's parent is a Customers record with ID 5, which the request carries as
            // parentType and parentID.
            var customer = new GenericPass { Type = typeof(Customers), ID = 5 };

            // The fourth argument, the subject, is empty, so the first save must be refused.
            cut.InvokeAsync(() => cut.Instance.openDialog(customer, "<p>Gutter cleared</p>", null, "", true));
            // The form replaces its skeleton 1.5 s after the first render.
            cut.WaitForAssertion(() => Assert.Contains("Create Note", cut.Markup), TimeSpan.FromSeconds(5));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.Contains("Subject field is missing", cut.Markup));
            Assert.DoesNotContain(api.Sent, s => s.Path == "/AddCCXNoteHistory");

            // The dialog is reopened with a subject. Waiting for that text confirms the new form
            // has loaded.
            cut.InvokeAsync(() => cut.Instance.openDialog(customer, "<p>Gutter cleared</p>", null, "Visit 3 May", true));
            cut.WaitForAssertion(() => Assert.Contains("Visit 3 May", cut.Markup), TimeSpan.FromSeconds(5));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.Path == "/AddCCXNoteHistory"));
            var body = api.Sent.Single(s => s.Path == "/AddCCXNoteHistory").Body;
            // parentID is sent as the string 5, not a number, and addedBy joins the first name and
            // surname with a space.
            Assert.Contains("\"parentID\":\"5\"", body);
            Assert.Contains("\"parentType\":\"Customers\"", body);
            Assert.Contains("\"subject\":\"Visit 3 May\"", body);
            Assert.Contains("\"addedBy\":\"Ann Lee\"", body);
            cut.WaitForAssertion(() => Assert.True(created));
        }

        [Fact]
        public void A_duplicate_tax_code_reference_is_refused_before_the_list_is_sent()
        {
            // Two active codes share one reference with different values, which the dialog must
            // refuse on save.
            api.Replies["/GetTaxCodes"] = "[{\"TaxCodeID\":1,\"reference\":\"VAT\",\"value\":20,\"active\":true},{\"TaxCodeID\":2,\"reference\":\"VAT\",\"value\":5,\"active\":true}]";
            var cut = Render<TaxCodesDDDialog<TaxCodes>>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // The rows shown come from /GetTaxCodes, not from the empty collection passed in.
            cut.InvokeAsync(() => cut.Instance.openDialog(1, new ObservableCollection<MiniTaxCodes>()));
            cut.WaitForAssertion(() => Assert.Contains("VAT", cut.Markup), TimeSpan.FromSeconds(5));
            // The list's own Save (the tax code edit dialog inside it has one too).
            cut.FindAll("button").Last(b => b.TextContent.Trim() == "Save").Click();
            cut.WaitForAssertion(() => Assert.Contains("Cannot have duplicate references for tax codes", cut.Markup));
            // No request to the update path shows the duplicate check runs before the list is
            // sent.
            Assert.DoesNotContain(api.Sent, s => s.Path == "/updateTaxCodesValues");
        }
    }
}
